using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Norreren.Utilities.Outlook;

using Microsoft.Office.Tools.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

using Outlook = Microsoft.Office.Interop.Outlook;

using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.Lic;
using BrataVik.OutlookPlugin;
using BrataVik.Shared;

namespace BrataVik.OutlookAddin
{
	[StartupObject(0)]
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public sealed partial class ThisAddIn : OutlookAddInBase
	{
		private static bool DirectoryHasFiles(string path)
		{
			return Directory.GetFiles(path).Any<string>();
		}

		private void ClearContactReminder(object item, ref bool cancel)
		{
			if (item is Outlook.ContactItem)
			{
				((Outlook.ContactItem)item).ReminderSet = false;
			}
		}

		private void ThisAddIn_Startup(object sender, EventArgs e)
		{
			try
			{
				ResolveEventHandler value = null;
				// The result is never stored, so this line only has an effect if Str(19224) cannot
				// be parsed as a version, in which case the exception reaches the catch below and
				// the resolver is never registered.
				new Version(Str(19224));
				string sWindowsDir = Environment.GetEnvironmentVariable(Str(19248));
				string filePath = "";
				// Assembly resolver for three specific assembly names. For any other name it
				// returns null, so the runtime's normal failure handling for that load applies.
				value = (resolveSender, args) =>
				{
					AssemblyName assemblyName = new AssemblyName(args.Name);
					if (assemblyName.Name != Str(30146) && assemblyName.Name != Str(30176) && assemblyName.Name != Str(30224))
					{
						return null;
					}
					filePath = Path.Combine(sWindowsDir, Str(30278) + assemblyName.Name + Str(1772));
					// Picks the first subdirectory that directly contains files. If none does,
					// filePath stays at the parent folder and the load below is attempted from
					// there.
					string[] directories = Directory.GetDirectories(filePath);
					for (int i = 0; i < directories.Length; i++)
					{
						if (DirectoryHasFiles(directories[i]))
						{
							filePath = Path.Combine(filePath, directories[i]);
							break;
						}
					}
					filePath = Path.Combine(filePath, assemblyName.Name + Str(30346));
					return Assembly.LoadFrom(filePath);
				};
				// The resolver must be registered before the add-in initialisation starts, so that
				// types from these assemblies can be resolved when first used.
				AppDomain.CurrentDomain.AssemblyResolve += value;
				// Initialisation runs on a thread-pool task, so startup returns at once.
				// Exceptions inside that task are not caught by the handler below.
				Task.Run(new Func<Task>(InitializeAddinAsync));
			}
			catch (Exception ex)
			{
				string str = Str(19264) + ex.ToString();
				nnNNSdr7el.Log(str, LogLevel.Error);
				XtraMessageBox.Show(str, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void SentItems_ItemAdd(object item)
		{
			if (!QLicenseManager.GetInstance.IsLicenseActivated())
			{
				nnNNSdr7el.Log(Str(23880), LogLevel.Debug);
				return;
			}
			try
			{
				if (item != null)
				{
					if (item is Outlook.MailItem)
					{
						Outlook.MailItem mailItem = (Outlook.MailItem)item;
						// Key is the subject plus a body hash (see GetUniqueMessage). Two
						// different mails with the same subject and body get the same key.
						string str = GetUniqueMessage(mailItem);
						// Keys in IqDNoQWWXv come from ThisAddIn_Sending when bSendingManually was
						// set. Such a mail is skipped once and its key is consumed, so a later
						// mail with the same key is processed normally.
						if (IqDNoQWWXv.Contains(str))
						{
							IqDNoQWWXv.Remove(str);
							return;
						}
						// When AttachAllSentItems is off, only mails whose key ThisAddIn_Sending
						// recorded in fR9NkYc6Zj are filed. The key is removed on use, so each
						// recorded send files at most one sent item.
						if (!dLINUbxg1k.AttachAllSentItems)
						{
							bool flag = false;
							nnNNSdr7el.Log(Str(23928) + str);
							if (fR9NkYc6Zj.Contains(str))
							{
								flag = true;
								fR9NkYc6Zj.Remove(str);
								nnNNSdr7el.Log(Str(23974));
							}
							if (!flag)
							{
								nnNNSdr7el.Log(Str(24028));
								return;
							}
						}
						if (!EnsureLoggedIn())
						{
							return;
						}
						nnNNSdr7el.Log(Str(22704) + mailItem.Subject);
						string tempPath = Path.GetTempPath();
						// The temp file name comes from the subject alone. Two mails with the same
						// subject map to the same path, so any stale file is deleted before SaveAs
						// writes it.
						string str2 = Path.Combine(new string[]
						{
							tempPath + Str(1772) + Helpers.MakeValidFileName(mailItem.Subject) + Str(12912)
						});
						bool flag2 = false;
						// flag2 records whether the mail has attachments and is passed to
						// AttachEmailToAct.
						if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
						{
							flag2 = true;
						}
						if (File.Exists(str2))
						{
							File.Delete(str2);
						}
						mailItem.SaveAs(str2, Type.Missing);
						string mailbox = OutlookHelper.GetSMTPAddress(mailItem);
						List<string> myEmailAddresses = OutlookHelper.GetMyEmailAddresses(_outlookApplication);
						List<string> list = new List<string>();
						bool flag3 = false;
						// If the sender is not one of the user's own addresses, only the sender is
						// matched and flag3 is set. Otherwise every recipient is matched. The
						// create-contact prompt below runs only when flag3 is false.
						if (!myEmailAddresses.Contains(mailbox.ToLower()))
						{
							list.Add(mailbox);
							flag3 = true;
						}
						else
						{
							flag3 = false;
							foreach (string address in GetRecipientEmailAddresses(mailItem))
							{
								list.Add(address);
							}
						}
						if (dLINUbxg1k.DomainsToIgnore != null)
						{
							foreach (string domain in dLINUbxg1k.DomainsToIgnore)
							{
								list.RemoveAll(x => x.EndsWith(domain));
							}
						}
						// If every address was removed by the ignored-domain filter, nothing is
						// filed.
						if (list.Count == 0)
						{
							nnNNSdr7el.Log(Str(24146));
							return;
						}
						bool flag4 = false;
						List<object> list2 = SRrNjOOeR2.GetContactsListByEmails(list, dLINUbxg1k.AttachToUsers, dLINUbxg1k.ActExclusionField, dLINUbxg1k.ActExclusionValue);
						// The lookup above is repeated at the end of this block, because contacts
						// created through the prompts must be included in list2.
						if (dLINUbxg1k.PromptToCreateContact && !flag3)
						{
							foreach (string current in list)
							{
								bool flag5 = false;
								foreach (string text in dLINUbxg1k.DomainsToIgnore ?? new List<string>())
								{
									if (current.ToLower().EndsWith(text.ToLower()))
									{
										nnNNSdr7el.Log(current + Str(24278));
										flag5 = true;
										break;
									}
								}
								if (!flag5)
								{
									// Each address is looked up on its own, with the second
									// argument set to true, to decide whether a contact for it
									// exists.
									List<object> list3 = SRrNjOOeR2.GetContactsListByEmails(new List<string>
									{
										current
									}, true, dLINUbxg1k.ActExclusionField, dLINUbxg1k.ActExclusionValue);
									if (list3 == null || list3.Count == 0)
									{
										if (!flag4 && !SRrNjOOeR2.IsContactIgnored(current, dLINUbxg1k.ActExclusionField, dLINUbxg1k.ActExclusionValue))
										{
											ContactCheckSkipForm contactCheckSkipForm = new ContactCheckSkipForm();
											contactCheckSkipForm.lblPrompt.Text = string.Format(Str(22456), current);
											DialogResult dialogResult = contactCheckSkipForm.ShowDialog();
											// Abort sets flag4, which suppresses prompts for the
											// remaining addresses. The loop itself still runs to
											// the end.
											if (dialogResult == DialogResult.Abort)
											{
												flag4 = true;
											}
											else if (dialogResult == DialogResult.OK)
											{
												CreateContactForm createContactForm = new CreateContactForm
												{
													_act = SRrNjOOeR2,
													conf_Item = dLINUbxg1k
												};
												createContactForm.ContactEmailAddress = current;
												createContactForm.ContactName = "";
												createContactForm.ShowDialog();
											}
											else if (dialogResult == DialogResult.Retry)
											{
												SendEmailToAct(mailItem);
												return;
											}
										}
									}
								}
							}
							list2 = SRrNjOOeR2.GetContactsListByEmails(list, dLINUbxg1k.AttachToUsers, dLINUbxg1k.ActExclusionField, dLINUbxg1k.ActExclusionValue);
						}
						if (list2 == null || list2.Count == 0)
						{
							nnNNSdr7el.Log(Str(24422));
							return;
						}
						// The eleventh argument is false here and true for incoming mail.
						SRrNjOOeR2.AttachEmailToAct(str2, mailItem.Subject, mailItem.Body, mailItem.SentOn, list2, new List<object>(), new List<object>(), new List<object>(), dLINUbxg1k.HistoryRecordType, flag2, false, dLINUbxg1k.MakeHistoryPrivate, dLINUbxg1k.LinkEmailsToCompanies, dLINUbxg1k.LinkEmailsToOpps);
						if (dLINUbxg1k.ChangeMailIcon)
						{
							OutlookHelper.ChangeMailIcon(mailItem);
						}
						File.Delete(str2);
					}
					else
					{
						nnNNSdr7el.Log(Str(24572), LogLevel.Debug);
					}
				}
			}
			catch (Exception ex)
			{
				nnNNSdr7el.Log(ex.ToString(), LogLevel.Error);
				XtraMessageBox.Show(ex.Message, Str(418), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		public void SendEmailToAct(Outlook.MailItem mail)
		{
			try
			{
				SendToActForm sendToActForm = new SendToActForm();
				try
				{
					// Populates the manual send form and disposes it after the modal dialog
					// closes.
					sendToActForm.config = dLINUbxg1k;
					sendToActForm.SelectedRecords = new List<object>
					{
						mail
					};
					sendToActForm.IsImportingMail = true;
					sendToActForm._act = SRrNjOOeR2;
					sendToActForm.OutlookApp = _outlookApplication;
					sendToActForm.historyTypeComboBox.Items.Add(PIqN19IkeO.GetString(Str(22226)));
					sendToActForm.historyTypeComboBox.Items.Add(PIqN19IkeO.GetString(Str(22242)));
					sendToActForm.historyTypeComboBox.Items.Add(PIqN19IkeO.GetString(Str(22258)));
					sendToActForm.historyTypeComboBox.Items.Add(PIqN19IkeO.GetString(Str(22274)));
					sendToActForm.historyTypeComboBox.Items.Add(PIqN19IkeO.GetString(Str(22290)));
					sendToActForm.ShowDialog();
				}
				finally
				{
					if (sendToActForm != null)
					{
						((IDisposable)sendToActForm).Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(Str(22120) + ex.Message, X0uNEdpwh7, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void ThisAddIn_Shutdown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Loads settings into dLINUbxg1k. If no stored configuration exists, a new one is created
		/// with a seeded contact map.
		/// </summary>
		private void LoadConfiguration()
		{
			ConfigurationItem configurationItem = null;
			try
			{
				Bp1NquL53W = new ConfigManager();
				SRrNjOOeR2 = ActProcessor.GetInstance;
				PIqN19IkeO = LanguageSelector.GetInstance();
				d6ANPMIvAp = new List<object>();
				dLINUbxg1k = Bp1NquL53W.LoadConfig();
				if (dLINUbxg1k == null)
				{
					dLINUbxg1k = new ConfigurationItem();
					dLINUbxg1k.SeedContactMap();
				}
				if (dLINUbxg1k.ContactMap == null)
				{
					dLINUbxg1k.ContactMap = new ContactFieldMap();
				}
				// The configuration is loaded a second time so the password can be overwritten
				// before logging. This leaves the password held in dLINUbxg1k unchanged.
				configurationItem = Bp1NquL53W.LoadConfig();
				if (configurationItem != null)
				{
					configurationItem.Password = Str(24628);
					nnNNSdr7el.Log(Str(24644) + configurationItem.ToJson());
				}
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(Str(19576) + ex.Message, X0uNEdpwh7, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				if (ex.InnerException != null)
				{
					XtraMessageBox.Show(Str(24664) + ex.InnerException.ToString(), X0uNEdpwh7, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		/// <summary>
		/// Files one unread incoming mail on the contacts matched by its sender. Every failure,
		/// including those from SaveAs and AttachEmailToAct, is logged.
		/// </summary>
		private void ProcessIncomingEmail(object item)
		{
			try
			{
				Outlook.MailItem emailItem = item as Outlook.MailItem;
				if (emailItem == null)
				{
					return;
				}
				nnNNSdr7el.Log(Str(24702) + emailItem.Subject);
				if (!QLicenseManager.GetInstance.IsLicenseActivated())
				{
					nnNNSdr7el.Log(Str(24770), LogLevel.Debug);
					return;
				}
				if (!EnsureLoggedIn())
				{
					return;
				}
				string str1 = OutlookHelper.GetSMTPAddress(emailItem);
				nnNNSdr7el.Log(Str(24898) + str1);
				// Ignored domains are compared case-insensitively against the end of the sender
				// address.
				foreach (string domainToIgnore in dLINUbxg1k.DomainsToIgnore ?? new List<string>())
				{
					if (str1.ToLower().EndsWith(domainToIgnore.ToLower()))
					{
						nnNNSdr7el.Log(Str(24918));
						return;
					}
				}
				List<string> strArray = new List<string>() { str1 };
				nnNNSdr7el.Log(Str(22704) + emailItem.Subject);
				string tempPath = Path.GetTempPath();
				string str2 = Path.Combine(new string[]
				{
					tempPath + Str(1772) + Helpers.MakeValidFileName(emailItem.Subject) + Str(12912)
				});
				bool flag = false;
				if (emailItem.Attachments != null && emailItem.Attachments.Count > 0)
				{
					flag = true;
				}
				if (File.Exists(str2))
				{
					File.Delete(str2);
				}
				emailItem.SaveAs(str2, Type.Missing);
				List<object> orCreateByEmails = SRrNjOOeR2.GetContactsListByEmails(strArray, dLINUbxg1k.AttachToUsers, dLINUbxg1k.ActExclusionField, dLINUbxg1k.ActExclusionValue);
				if (orCreateByEmails == null || orCreateByEmails.Count == 0)
				{
					nnNNSdr7el.Log(Str(22766));
					return;
				}
				SRrNjOOeR2.AttachEmailToAct(str2, emailItem.Subject, emailItem.Body, emailItem.SentOn, orCreateByEmails, null, null, null, dLINUbxg1k.HistoryRecordType, flag, true, dLINUbxg1k.MakeHistoryPrivate, dLINUbxg1k.LinkEmailsToCompanies, dLINUbxg1k.LinkEmailsToOpps);
				if (dLINUbxg1k.ChangeMailIcon)
				{
					OutlookHelper.ChangeMailIcon(emailItem);
				}
				File.Delete(str2);
			}
			catch (Exception ex)
			{
				nnNNSdr7el.Log("Error while filing incoming email: " + ex.ToString(), LogLevel.Error);
			}
		}

		private void OutlookUp_NewAppoint(object arg)
		{
			try
			{
				Outlook.AppointmentItem appointmentItem = null;
				Outlook.AppointmentItem appointmentItem2 = arg as Outlook.AppointmentItem;
				if (appointmentItem2 != null)
				{
					appointmentItem = appointmentItem2;
				}
				// A received meeting request is only processed once it has been accepted.
				// Organised meetings and other appointments pass this check.
				if (appointmentItem?.MeetingStatus == Outlook.OlMeetingStatus.olMeetingReceived && appointmentItem.ResponseStatus != Outlook.OlResponseStatus.olResponseAccepted)
				{
					return;
				}
				if (appointmentItem != null)
				{
					if (!QLicenseManager.GetInstance.IsLicenseActivated())
					{
						return;
					}
					try
					{
						object obj = appointmentItem.UserProperties;
					}
					catch
					{
					}
					if (appointmentItem.UserProperties != null)
					{
						// UserProperties indexes from 1. A property whose name starts with
						// Str(23340) causes the item to be skipped.
						for (int i = 1; i <= appointmentItem.UserProperties.Count; i++)
						{
							if (appointmentItem.UserProperties[i].Name.StartsWith(Str(23340)))
							{
								return;
							}
						}
					}
					if (!EnsureLoggedIn())
					{
						return;
					}
					CreateActivityInActFromMeetingItem(appointmentItem);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Fills CreateActivityForm from the appointment and shows it without blocking. The form is
		/// created before the licence and login checks, so it is also created when those checks
		/// return early.
		/// </summary>
		public void CreateActivityInActFromMeetingItem(Outlook.AppointmentItem appointment)
		{
			QLicenseManager licenseManager = QLicenseManager.GetInstance;
			CreateActivityForm createActivityForm = new CreateActivityForm(dLINUbxg1k);
			if (!licenseManager.IsLicenseActivated())
			{
				return;
			}
			if (!EnsureLoggedIn())
			{
				return;
			}
			try
			{
				createActivityForm.IsLoading = true;
				createActivityForm._act = SRrNjOOeR2;
				createActivityForm.InitialRegarding = appointment.Subject;
				List<string> list = new List<string>();
				if (appointment.Recipients != null)
				{
					foreach (Outlook.Recipient recipient in appointment.Recipients)
					{
						list.Add(OutlookHelper.GetSMTPAddressFromRecipient(recipient));
					}
				}
				List<object> list2 = SRrNjOOeR2.GetContactsListByEmails(list, true, dLINUbxg1k.ActExclusionField, dLINUbxg1k.ActExclusionValue);
				createActivityForm.SelectedContacts = list2;
				createActivityForm.vHvBZgAuDq.Text = appointment.Body;
				createActivityForm.lGjBM7yPoO.Value = appointment.StartInStartTimeZone;
				createActivityForm.gf3BnXGFqq.Value = appointment.EndInEndTimeZone;
				createActivityForm.gk9B4cecxQ.Value = appointment.StartInStartTimeZone;
				createActivityForm.F54BiHykxf.Value = appointment.EndInEndTimeZone;
				createActivityForm.egwBl8YZeH.Checked = appointment.AllDayEvent;
				// Private or confidential items make the activity private.
				if (appointment.Sensitivity == Outlook.OlSensitivity.olPrivate || appointment.Sensitivity == Outlook.OlSensitivity.olConfidential)
				{
					createActivityForm.chkPrivate.Checked = true;
				}
				createActivityForm.rCNBeSKkfN.Checked = appointment.ReminderSet;
				createActivityForm.teHB0lg3dw.Value = appointment.ReminderMinutesBeforeStart;
				createActivityForm.Show();
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(Str(23208) + ex.Message, X0uNEdpwh7, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Timer handler. boTNXyIMTk stops overlapping ticks from running at the same time, and
		/// each tick dequeues at most one mail.
		/// </summary>
		private void ProcessEmailsQueue(object sender, ElapsedEventArgs e)
		{
			lock (r7PNwhbEEF)
			{
				if (boTNXyIMTk)
				{
					return;
				}
				boTNXyIMTk = true;
			}
			try
			{
				if (r7PNwhbEEF.Count <= 0)
				{
					return;
				}
				// Polls once per second until any login in progress finishes, then logs in if
				// still needed.
				while (SRrNjOOeR2.IsLoggingIn)
				{
					Thread.Sleep(1000);
				}
				if (!SRrNjOOeR2.IsLoggedIn)
				{
					ShowLoader();
					try
					{
						SRrNjOOeR2.LogIn(dLINUbxg1k.DatabaseName, dLINUbxg1k.Username, new SimpleAES().DecryptString(dLINUbxg1k.Password));
					}
					finally
					{
						HideLoader();
					}
				}
				object obj;
				lock (r7PNwhbEEF)
				{
					obj = r7PNwhbEEF.Dequeue();
				}
				ProcessIncomingEmail(obj);
			}
			catch (Exception ex)
			{
				nnNNSdr7el.Log(Str(25038) + ex.Message, LogLevel.Error);
			}
			finally
			{
				boTNXyIMTk = false;
			}
		}

		/// <summary>
		/// Returns true straight away if already logged in. The loop repeats only while another
		/// login is in progress. Otherwise the result is IsLoggedIn after one LogIn attempt, and
		/// false if that attempt throws.
		/// </summary>
		private bool EnsureLoggedIn()
		{
			if (SRrNjOOeR2.IsLoggedIn)
			{
				return true;
			}
			ShowLoader();
			while (true)
			{
				try
				{
					if (SRrNjOOeR2.IsLoggingIn)
					{
						Thread.Sleep(1000);
						continue;
					}
					SRrNjOOeR2.LogIn(dLINUbxg1k.DatabaseName, dLINUbxg1k.Username, new SimpleAES().DecryptString(dLINUbxg1k.Password));
					return SRrNjOOeR2.IsLoggedIn;
				}
				catch (Exception ex)
				{
					HideLoader();
					XtraMessageBox.Show(ex.Message, X0uNEdpwh7, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				finally
				{
					// This also runs after the catch branch, so HideLoader is called twice on
					// failure. Both calls are wrapped in try/catch.
					HideLoader();
				}
			}
		}

		/// <summary>
		/// Only unread mails are queued, and only when AttachIncomingEmails is set and login
		/// succeeds. A mail is dropped if its key equals the last one queued (GtlNGNhdXx) or
		/// matches any mail already waiting in the queue.
		/// </summary>
		private void EnqueueEmail(object a)
		{
			try
			{
				if (!dLINUbxg1k.AttachIncomingEmails)
				{
					return;
				}
				if (!EnsureLoggedIn())
				{
					return;
				}
				Outlook.MailItem mailItem = a as Outlook.MailItem;
				if (mailItem != null)
				{
					if (!mailItem.UnRead)
					{
						return;
					}
					string b = GetUniqueMessage(mailItem);
					if (GtlNGNhdXx == b)
					{
						return;
					}
					string b2 = GetUniqueMessage(mailItem);
					lock (r7PNwhbEEF)
					{
						foreach (object obj in r7PNwhbEEF)
						{
							Outlook.MailItem mailItem2 = obj as Outlook.MailItem;
							string text = GetUniqueMessage(mailItem2);
							if (text == b2)
							{
								nnNNSdr7el.Log(Str(25108) + text);
								return;
							}
						}
						r7PNwhbEEF.Enqueue(mailItem);
					}
					nnNNSdr7el.Log(Str(25188) + b2);
					GtlNGNhdXx = b;
				}
			}
			catch (Exception ex)
			{
				nnNNSdr7el.Log(Str(25258) + ex.ToString(), LogLevel.Error);
			}
		}

		private void ThisAddIn_Sending(object sender, ref bool cancel)
		{
			// A send flagged as manual is consumed here: the flag is reset, and the mail's key is
			// recorded so that SentItems_ItemAdd skips it once.
			if (bSendingManually)
			{
				bSendingManually = false;
				Outlook.MailItem mailItem = (Outlook.MailItem)sender;
				string item = GetUniqueMessage(mailItem);
				IqDNoQWWXv.Add(item);
				return;
			}
			try
			{
				if (sender is Outlook.MailItem)
				{
					nnNNSdr7el.Log(Str(25316));
					if (!QLicenseManager.GetInstance.IsLicenseActivated())
					{
						nnNNSdr7el.Log(Str(23880), LogLevel.Debug);
						return;
					}
					if (!EnsureLoggedIn())
					{
						return;
					}
					// With AttachAllSentItems off, the mail's key is recorded so that only mails
					// sent through this path are filed later.
					if (!dLINUbxg1k.AttachAllSentItems)
					{
						Outlook.MailItem mailItem2 = (Outlook.MailItem)sender;
						string arg = GetUniqueMessage(mailItem2);
						nnNNSdr7el.Log(Str(25364) + arg);
						fR9NkYc6Zj.Add(arg);
					}
				}
			}
			catch (Exception ex)
			{
				nnNNSdr7el.Log(ex.ToString(), LogLevel.Error);
				XtraMessageBox.Show(Str(25406) + ex.Message, X0uNEdpwh7, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Builds the dedupe key. The body text is taken from Body, then HTMLBody, then the RTF
		/// bytes read as ASCII, falling back to an empty string. Mails with the same subject and no
		/// body therefore share a key.
		/// </summary>
		private string GetUniqueMessage(Outlook.MailItem a)
		{
			string str = a.Body;
			if (string.IsNullOrEmpty(str))
			{
				str = a.HTMLBody;
			}
			if (string.IsNullOrEmpty(str))
			{
				byte[] rtfBody = a.RTFBody as byte[];
				str = rtfBody != null ? Encoding.ASCII.GetString(rtfBody) : null;
			}
			if (string.IsNullOrEmpty(str))
			{
				str = "";
			}
			return a.Subject + GetHashString(str);
		}

		public static byte[] GetHash(string inputString)
		{
			// MD5 always yields 16 bytes. Each byte is formatted with Str(25538), and the results
			// are concatenated.
			return MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(inputString));
		}

		public static string GetHashString(string inputString)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (byte b in GetHash(inputString))
			{
				stringBuilder.Append(b.ToString(Str(25538)));
			}
			return stringBuilder.ToString();
		}

		private static List<string> GetRecipientEmailAddresses(object a)
		{
			List<string> list = new List<string>();
			Outlook.MailItem mailItem = (Outlook.MailItem)a;
			foreach (Outlook.Recipient recipient in mailItem.Recipients)
			{
				list.Add(OutlookHelper.GetSMTPAddressFromRecipient(recipient));
			}
			return list;
		}

		/// <summary>
		/// DoEvents pumps pending window messages so the loader's stop takes effect while the
		/// caller is still busy.
		/// </summary>
		private void HideLoader()
		{
			try
			{
				LoaderForm loaderForm = yWINJnbavV;
				if (loaderForm != null)
				{
					loaderForm.Stop();
				}
				System.Windows.Forms.Application.DoEvents();
				GC.Collect();
			}
			catch
			{
			}
		}

		private void ShowLoader()
		{
			try
			{
				yWINJnbavV = new LoaderForm();
				yWINJnbavV.Start();
			}
			catch
			{
			}
		}

		private void Application_Quit()
		{
			try
			{
				MOhNH9soV1.OnClose();
			}
			catch
			{
			}
		}

		protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
		{
			// The ribbon instance is kept so that Application_Quit can call its OnClose.
			MOhNH9soV1 = new Ribbon1();
			return MOhNH9soV1;
		}

		#region VSTO generated code

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		protected override void Initialize()
		{
			base.Initialize();
			this.rmENe9KmI0 = this.GetHostItem<Outlook.Application>(typeof(Outlook.Application), Str(25594));
			Globals.ThisAddIn = this;
			global::System.Windows.Forms.Application.EnableVisualStyles();
			this.InitializeCachedData();
			this.InitializeControls();
			this.InitializeComponents();
			this.InitializeData();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		protected override void FinishInitialization()
		{
			this.Fc7NAbkOL9();
			this.OnStartup();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		protected override void InitializeDataBindings()
		{
			this.BeginInitialization();
			this.BindToData();
			this.EndInitialization();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void InitializeCachedData()
		{
			if (this.DataHost == null)
			{
				return;
			}
			if (this.DataHost.IsCacheInitialized)
			{
				this.DataHost.FillCachedData(this);
			}
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void InitializeData()
		{
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void BindToData()
		{
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void StartCaching(string propertyName)
		{
			this.DataHost.StartCaching(this, propertyName);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void StopCaching(string propertyName)
		{
			this.DataHost.StopCaching(this, propertyName);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private bool IsCached(string propertyName)
		{
			return this.DataHost.IsCached(this, propertyName);
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void BeginInitialization()
		{
			this.BeginInit();
			this.XVgNZHlX1G.BeginInit();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void EndInitialization()
		{
			this.XVgNZHlX1G.EndInit();
			this.EndInit();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void InitializeControls()
		{
			this.XVgNZHlX1G = Globals.Factory.CreateCustomTaskPaneCollection(null, null, Str(25620), Str(25620), this);
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponents()
		{
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private bool NeedsFill(string propertyName)
		{
			return this.DataHost.NeedsFill(this, propertyName);
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		protected override void OnShutdown()
		{
			// The custom task pane collection is disposed before the base class shuts down.
			this.XVgNZHlX1G.Dispose();
			base.OnShutdown();
		}

		#endregion

		static ThisAddIn()
		{
			_outlookApplication = null;
			X0uNEdpwh7 = Str(418);
			d6ANPMIvAp = new List<object>();
			bSendingManually = false;
			UJkN31Ffli = Str(25654);
		}

		private static string Str(int id)
		{
			return (string)global::AFj5svm72nu3NK5tX5.FK4cWyNnA6BrGAfoEC.BcLTAaxqrB(id);
		}
	}
}
