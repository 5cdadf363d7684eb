/*
 * Reacts to Outlook items by filing them with the contact store reached through actProcessor. Sent
 * mails are filed in SentItems_ItemAdd. Incoming unread mails are queued by EnqueueEmail and filed
 * one per timer tick by ProcessEmailsQueue through ProcessIncomingEmail. Added appointments open a
 * prefilled activity form. ThisAddIn_Sending records a key from GetUniqueMessage in
 * skippedMailHashes or markedMailHashes, and SentItems_ItemAdd later consumes that key, so both
 * must compute the same key for a mail. The filing paths check the license and call
 * EnsureLoggedIn, which shows a LoaderForm while a login runs.
 */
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
		/// <summary>
		/// Returns true when the folder directly contains at least one file; files inside
		/// subfolders are not counted, and a missing folder makes GetFiles throw.
		/// </summary>
		private static bool DirectoryHasFiles(string path)
		{
			return Directory.GetFiles(path).Any<string>();
		}

		/// <summary>
		/// Only a ContactItem has its reminder turned off; any other item and the cancel flag are
		/// left untouched.
		/// </summary>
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
				ResolveEventHandler resolver = null;
				new Version(Str(19224));
				string sWindowsDir = Environment.GetEnvironmentVariable(Str(19248));
				string filePath = "";
				// The resolver answers only for three assembly names and returns null for every
				// other request, so the runtime goes on as if no resolver existed. For a matching
				// name it builds a folder from sWindowsDir, a fixed text and the name, then picks
				// the first subfolder that directly holds files. filePath is captured and shared
				// by all calls, but each matching call rebuilds it from the start.
				resolver = (resolveSender, args) =>
				{
					AssemblyName assemblyName = new AssemblyName(args.Name);
					if (assemblyName.Name != Str(30146) && assemblyName.Name != Str(30176) && assemblyName.Name != Str(30224))
					{
						return null;
					}
					filePath = Path.Combine(sWindowsDir, Str(30278) + assemblyName.Name + Str(1772));
					// GetDirectories returns full paths, and Path.Combine returns its second
					// argument when that argument is rooted, so the combine below yields the
					// chosen subfolder itself; if no subfolder has files, filePath stays at the
					// parent folder.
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
					// LoadFrom throws when the built file does not exist, and that exception
					// surfaces from the load that raised AssemblyResolve.
					return Assembly.LoadFrom(filePath);
				};
				// The resolver is attached before the initialization task starts, so loads made by
				// that task can already reach it; it is never detached here.
				AppDomain.CurrentDomain.AssemblyResolve += resolver;
				// InitializeAddinAsync runs on a thread-pool thread and its task is not awaited,
				// so its exceptions never reach the catch below and startup returns at once.
				Task.Run(new Func<Task>(InitializeAddinAsync));
			}
			catch (Exception ex)
			{
				// Only failures while setting up the resolver or starting the task arrive here;
				// they are logged and shown, and startup does not rethrow.
				string message = Str(19264) + ex.ToString();
				logger.Log(message, LogLevel.Error);
				XtraMessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Files a mail that has reached sent items. It applies the skip and mark rules that
		/// ThisAddIn_Sending set up, saves the mail to a temporary file, matches contacts by
		/// address, hands the file to AttachEmailToAct and then deletes it. Any exception is logged
		/// and shown in a message box.
		/// </summary>
		private void SentItems_ItemAdd(object item)
		{
			// With an inactive license the method returns before the key is built, so any skip or
			// mark entry for this mail stays in its collection.
			if (!QLicenseManager.GetInstance.IsLicenseActivated())
			{
				logger.Log(Str(23880), LogLevel.Debug);
				return;
			}
			try
			{
				if (item != null)
				{
					if (item is Outlook.MailItem)
					{
						Outlook.MailItem mailItem = (Outlook.MailItem)item;
						// The key is the subject followed by a body hash, so two mails with the
						// same subject and body share one key.
						string id = GetUniqueMessage(mailItem);
						// Keys in skippedMailHashes come from ThisAddIn_Sending when bSendingManually was
						// set. Such a mail is skipped once and its key is consumed, so a later
						// mail with the same key is processed normally.
						if (skippedMailHashes.Contains(id))
						{
							skippedMailHashes.Remove(id);
							return;
						}
						// When AttachAllSentItems is off, only mails whose key ThisAddIn_Sending
						// recorded in markedMailHashes are filed. The key is removed on use, so each
						// recorded send files at most one sent item.
						if (!configItem.AttachAllSentItems)
						{
							bool selected = false;
							logger.Log(Str(23928) + id);
							if (markedMailHashes.Contains(id))
							{
								selected = true;
								markedMailHashes.Remove(id);
								logger.Log(Str(23974));
							}
							if (!selected)
							{
								logger.Log(Str(24028));
								return;
							}
						}
						// Login is tried only after the skip and mark checks, so skipped or
						// unmarked mails never start a login.
						if (!EnsureLoggedIn())
						{
							return;
						}
						logger.Log(Str(22704) + mailItem.Subject);
						string tempPath = Path.GetTempPath();
						// Path.Combine with a single element returns it unchanged, so path is just
						// the temp folder, a fixed text, the cleaned subject and a fixed suffix.
						// Mails with the same subject map to the same file, which is why an
						// existing file is deleted first.
						string path = Path.Combine(new string[]
						{
							tempPath + Str(1772) + Helpers.MakeValidFileName(mailItem.Subject) + Str(12912)
						});
						bool hasAttachment = false;
						// hasAttachment records whether the mail has attachments and is passed to
						// AttachEmailToAct.
						if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
						{
							hasAttachment = true;
						}
						if (File.Exists(path))
						{
							File.Delete(path);
						}
						// Type.Missing leaves the save format to Outlook's default.
						mailItem.SaveAs(path, Type.Missing);
						// The sender address is lower-cased for this test but the own-address list
						// is used as returned, so a match needs that list to hold lower-case
						// entries.
						string mailbox = OutlookHelper.GetSMTPAddress(mailItem);
						List<string> myEmailAddresses = OutlookHelper.GetMyEmailAddresses(_outlookApplication);
						List<string> actEmail = new List<string>();
						bool skipLinkByCompany = false;
						// If the sender is not one of the user's own addresses, only the sender is
						// matched and skipLinkByCompany is set. Otherwise every recipient is matched. The
						// create-contact prompt below runs only when skipLinkByCompany is false.
						if (!myEmailAddresses.Contains(mailbox.ToLower()))
						{
							actEmail.Add(mailbox);
							skipLinkByCompany = true;
						}
						else
						{
							skipLinkByCompany = false;
							foreach (string address in GetRecipientEmailAddresses(mailItem))
							{
								actEmail.Add(address);
							}
						}
						if (configItem.DomainsToIgnore != null)
						{
							foreach (string domain in configItem.DomainsToIgnore)
							{
								// This is a case-sensitive suffix test on the whole address.
								actEmail.RemoveAll(x => x.EndsWith(domain));
							}
						}
						if (actEmail.Count == 0)
						{
							logger.Log(Str(24146));
							return;
						}
						bool ignoreAllNotFound = false;
						// This lookup passes AttachToUsers, while the per-address check in the
						// prompt loop always passes true.
						List<object> contactsList = actProcessor.GetContactsListByEmails(actEmail, configItem.AttachToUsers, configItem.ActExclusionField, configItem.ActExclusionValue);
						// The lookup above is repeated at the end of this block, because contacts
						// created through the prompts must be included in contactsList.
						if (configItem.PromptToCreateContact && !skipLinkByCompany)
						{
							foreach (string current in actEmail)
							{
								bool bFoundIgnoreDomain = false;
								// This second domain test lower-cases both sides, so it also
								// catches addresses that differ only in case and survived the
								// case-sensitive removal above.
								foreach (string ignoreDomainsEntry in configItem.DomainsToIgnore ?? new List<string>())
								{
									if (current.ToLower().EndsWith(ignoreDomainsEntry.ToLower()))
									{
										logger.Log(current + Str(24278));
										bFoundIgnoreDomain = true;
										break;
									}
								}
								if (!bFoundIgnoreDomain)
								{
									// Each address is looked up on its own to decide whether it
									// needs a prompt.
									List<object> contactsTmpList = actProcessor.GetContactsListByEmails(new List<string>
									{
										current
									}, true, configItem.ActExclusionField, configItem.ActExclusionValue);
									if (contactsTmpList == null || contactsTmpList.Count == 0)
									{
										// An address that IsContactIgnored reports is skipped
										// without a prompt, as is every address once
										// ignoreAllNotFound is set.
										if (!ignoreAllNotFound && !actProcessor.IsContactIgnored(current, configItem.ActExclusionField, configItem.ActExclusionValue))
										{
											ContactCheckSkipForm contactCheckSkipForm = new ContactCheckSkipForm();
											contactCheckSkipForm.lblPrompt.Text = string.Format(Str(22456), current);
											// A result other than Abort, OK or Retry, such as
											// Cancel, just moves on to the next address.
											DialogResult dialogResult = contactCheckSkipForm.ShowDialog();
											// Abort sets ignoreAllNotFound, which suppresses prompts for the
											// remaining addresses. The loop itself still runs to
											// the end.
											if (dialogResult == DialogResult.Abort)
											{
												ignoreAllNotFound = true;
											}
											else if (dialogResult == DialogResult.OK)
											{
												CreateContactForm createContactForm = new CreateContactForm
												{
													_act = actProcessor,
													conf_Item = configItem
												};
												createContactForm.ContactEmailAddress = current;
												createContactForm.ContactName = "";
												// ShowDialog blocks until the form closes, so
												// whatever it saves is in place before the next
												// address and the final lookup.
												createContactForm.ShowDialog();
											}
											else if (dialogResult == DialogResult.Retry)
											{
												// Retry hands this mail to the manual send form and
												// ends automatic filing for it.
												SendEmailToAct(mailItem);
												return;
											}
										}
									}
								}
							}
							contactsList = actProcessor.GetContactsListByEmails(actEmail, configItem.AttachToUsers, configItem.ActExclusionField, configItem.ActExclusionValue);
						}
						// Nothing is filed when no contact matched, even after prompting.
						if (contactsList == null || contactsList.Count == 0)
						{
							logger.Log(Str(24422));
							return;
						}
						// This call passes three empty lists and false in the positions where
						// ProcessIncomingEmail passes null and true.
						actProcessor.AttachEmailToAct(path, mailItem.Subject, mailItem.Body, mailItem.SentOn, contactsList, new List<object>(), new List<object>(), new List<object>(), configItem.HistoryRecordType, hasAttachment, false, configItem.MakeHistoryPrivate, configItem.LinkEmailsToCompanies, configItem.LinkEmailsToOpps);
						if (configItem.ChangeMailIcon)
						{
							OutlookHelper.ChangeMailIcon(mailItem);
						}
						// The file is removed only after a successful attach; an exception above
						// skips this delete.
						File.Delete(path);
					}
					else
					{
						// Items that are not a MailItem are only logged.
						logger.Log(Str(24572), LogLevel.Debug);
					}
				}
			}
			catch (Exception ex)
			{
				logger.Log(ex.ToString(), LogLevel.Error);
				XtraMessageBox.Show(ex.Message, Str(418), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Opens the modal send form for one mail, with five history-type entries each looked up
		/// through languageSelector by key. The form is disposed when it closes. Errors are shown
		/// to the user but not logged.
		/// </summary>
		public void SendEmailToAct(Outlook.MailItem mail)
		{
			try
			{
				SendToActForm sendToActForm = new SendToActForm();
				try
				{
					sendToActForm.config = configItem;
					sendToActForm.SelectedRecords = new List<object>
					{
						mail
					};
					sendToActForm.IsImportingMail = true;
					sendToActForm._act = actProcessor;
					sendToActForm.OutlookApp = _outlookApplication;
					sendToActForm.historyTypeComboBox.Items.Add(languageSelector.GetString(Str(22226)));
					sendToActForm.historyTypeComboBox.Items.Add(languageSelector.GetString(Str(22242)));
					sendToActForm.historyTypeComboBox.Items.Add(languageSelector.GetString(Str(22258)));
					sendToActForm.historyTypeComboBox.Items.Add(languageSelector.GetString(Str(22274)));
					sendToActForm.historyTypeComboBox.Items.Add(languageSelector.GetString(Str(22290)));
					sendToActForm.ShowDialog();
				}
				finally
				{
					// This finally works like a using block: the form is disposed even when setup
					// or ShowDialog throws.
					if (sendToActForm != null)
					{
						((IDisposable)sendToActForm).Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(Str(22120) + ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void ThisAddIn_Shutdown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Loads settings into configItem. If no stored configuration exists, a new one is created
		/// with a seeded contact map.
		/// </summary>
		private void LoadConfiguration()
		{
			ConfigurationItem configurationItem = null;
			try
			{
				// Besides the settings, this sets configManager, actProcessor, languageSelector
				// and a fresh pendingItems list, so it must run before any method here that uses
				// them.
				configManager = new ConfigManager();
				actProcessor = ActProcessor.GetInstance;
				languageSelector = LanguageSelector.GetInstance();
				pendingItems = new List<object>();
				configItem = configManager.LoadConfig();
				if (configItem == null)
				{
					configItem = new ConfigurationItem();
					configItem.SeedContactMap();
				}
				// A stored configuration without a contact map gets an empty ContactFieldMap
				// rather than the seeded one, so later reads of ContactMap do not see null.
				if (configItem.ContactMap == null)
				{
					configItem.ContactMap = new ContactFieldMap();
				}
				// The configuration is loaded a second time so the password can be overwritten
				// before logging. This leaves the password held in configItem unchanged.
				configurationItem = configManager.LoadConfig();
				if (configurationItem != null)
				{
					configurationItem.Password = Str(24628);
					logger.Log(Str(24644) + configurationItem.ToJson());
				}
			}
			catch (Exception ex)
			{
				// Failures are shown in message boxes, not logged, and configItem keeps whatever
				// value it had when the exception was thrown.
				XtraMessageBox.Show(Str(19576) + ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// The inner exception gets a second message box with its full text.
				if (ex.InnerException != null)
				{
					XtraMessageBox.Show(Str(24664) + ex.InnerException.ToString(), messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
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
				// A non-mail item returns silently, before any logging or license check.
				if (emailItem == null)
				{
					return;
				}
				logger.Log(Str(24702) + emailItem.Subject);
				if (!QLicenseManager.GetInstance.IsLicenseActivated())
				{
					logger.Log(Str(24770), LogLevel.Debug);
					return;
				}
				if (!EnsureLoggedIn())
				{
					return;
				}
				string user = OutlookHelper.GetSMTPAddress(emailItem);
				logger.Log(Str(24898) + user);
				// A sender whose address ends in an ignored domain, compared in lower case,
				// returns before anything is saved.
				foreach (string domainToIgnore in configItem.DomainsToIgnore ?? new List<string>())
				{
					if (user.ToLower().EndsWith(domainToIgnore.ToLower()))
					{
						logger.Log(Str(24918));
						return;
					}
				}
				// Only the sender is looked up; recipients are not considered for incoming mail,
				// and no prompt offers to create a missing contact.
				List<string> emailAddresses = new List<string>() { user };
				logger.Log(Str(22704) + emailItem.Subject);
				string tempPath = Path.GetTempPath();
				// The temporary file uses the same naming as in SentItems_ItemAdd, so an existing
				// file with the same subject is deleted first.
				string path = Path.Combine(new string[]
				{
					tempPath + Str(1772) + Helpers.MakeValidFileName(emailItem.Subject) + Str(12912)
				});
				bool hasAttachment = false;
				if (emailItem.Attachments != null && emailItem.Attachments.Count > 0)
				{
					hasAttachment = true;
				}
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				emailItem.SaveAs(path, Type.Missing);
				List<object> contactsList = actProcessor.GetContactsListByEmails(emailAddresses, configItem.AttachToUsers, configItem.ActExclusionField, configItem.ActExclusionValue);
				if (contactsList == null || contactsList.Count == 0)
				{
					logger.Log(Str(22766));
					return;
				}
				// Here null lists and true are passed where the sent path passes empty lists and
				// false.
				actProcessor.AttachEmailToAct(path, emailItem.Subject, emailItem.Body, emailItem.SentOn, contactsList, null, null, null, configItem.HistoryRecordType, hasAttachment, true, configItem.MakeHistoryPrivate, configItem.LinkEmailsToCompanies, configItem.LinkEmailsToOpps);
				if (configItem.ChangeMailIcon)
				{
					OutlookHelper.ChangeMailIcon(emailItem);
				}
				// The delete is reached only after a successful attach; on an exception the catch
				// below logs and the file remains.
				File.Delete(path);
			}
			catch (Exception ex)
			{
				logger.Log("Error while filing incoming email: " + ex.ToString(), LogLevel.Error);
			}
		}

		/// <summary>
		/// Handles an added item. Only appointments continue; a received meeting request that has
		/// not been accepted is skipped, and so is any appointment with a user property whose name
		/// starts with a fixed prefix. The rest, after license and login checks, open the activity
		/// form. Every exception is swallowed without logging.
		/// </summary>
		private void OutlookUp_NewAppoint(object arg)
		{
			try
			{
				Outlook.AppointmentItem appointmentItem = null;
				Outlook.AppointmentItem addedAppointment = arg as Outlook.AppointmentItem;
				if (addedAppointment != null)
				{
					appointmentItem = addedAppointment;
				}
				// The null-conditional makes this test false for a null item, which then passes to
				// the next check and does nothing.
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
						object userProperties = appointmentItem.UserProperties;
					}
					catch
					{
					}
					if (appointmentItem.UserProperties != null)
					{
						// UserProperties is a COM collection indexed from 1, so the loop runs from
						// 1 to Count inclusive; one matching name is enough to return.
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
		/// Fills a CreateActivityForm from an appointment: the regarding text from the subject,
		/// contacts from recipient SMTP addresses, details from the body, dates, the all-day flag,
		/// privacy and reminder values. Errors while filling the form are shown in a message box.
		/// </summary>
		public void CreateActivityInActFromMeetingItem(Outlook.AppointmentItem appointment)
		{
			QLicenseManager licenseManager = QLicenseManager.GetInstance;
			CreateActivityForm createActivityForm = new CreateActivityForm(configItem);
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
				createActivityForm._act = actProcessor;
				createActivityForm.InitialRegarding = appointment.Subject;
				List<string> emailAddresses = new List<string>();
				if (appointment.Recipients != null)
				{
					foreach (Outlook.Recipient recipient in appointment.Recipients)
					{
						emailAddresses.Add(OutlookHelper.GetSMTPAddressFromRecipient(recipient));
					}
				}
				// Recipients are looked up with true in place of AttachToUsers; an appointment
				// with no recipients gives an empty address list.
				List<object> contactsList = actProcessor.GetContactsListByEmails(emailAddresses, true, configItem.ActExclusionField, configItem.ActExclusionValue);
				createActivityForm.SelectedContacts = contactsList;
				createActivityForm.txtDetails.Text = appointment.Body;
				createActivityForm.dtpEndTime.Value = appointment.StartInStartTimeZone;
				createActivityForm.dtpEndDate.Value = appointment.EndInEndTimeZone;
				createActivityForm.dtpStartDate.Value = appointment.StartInStartTimeZone;
				createActivityForm.dtpStartTime.Value = appointment.EndInEndTimeZone;
				createActivityForm.chkTimeless.Checked = appointment.AllDayEvent;
				// Private or confidential items make the activity private.
				if (appointment.Sensitivity == Outlook.OlSensitivity.olPrivate || appointment.Sensitivity == Outlook.OlSensitivity.olConfidential)
				{
					createActivityForm.chkPrivate.Checked = true;
				}
				createActivityForm.chkAttachEmail.Checked = appointment.ReminderSet;
				// The reminder lead time is copied even when no reminder is set.
				createActivityForm.numAlarmMinutes.Value = appointment.ReminderMinutesBeforeStart;
				// Show is non-modal, so the method returns while the form stays open for the user.
				createActivityForm.Show();
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(Str(23208) + ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Timer handler. isQueueProcessing stops overlapping ticks from running at the same time, and
		/// each tick dequeues at most one mail.
		/// </summary>
		private void ProcessEmailsQueue(object sender, ElapsedEventArgs e)
		{
			// mailQueue also serves as the lock object; the flag is tested and set under that lock
			// so only one tick enters the body at a time.
			lock (mailQueue)
			{
				if (isQueueProcessing)
				{
					return;
				}
				isQueueProcessing = true;
			}
			try
			{
				// Count is read outside the lock; a mail queued after this check waits for a later
				// tick.
				if (mailQueue.Count <= 0)
				{
					return;
				}
				// Waits in one-second steps while another login runs, which blocks this timer
				// thread, then logs in itself if still not logged in.
				while (actProcessor.IsLoggingIn)
				{
					Thread.Sleep(1000);
				}
				if (!actProcessor.IsLoggedIn)
				{
					ShowLoader();
					try
					{
						// The stored password is decrypted with SimpleAES; a login failure goes to
						// the catch below before anything is dequeued, so the mail stays for a
						// later tick.
						actProcessor.LogIn(configItem.DatabaseName, configItem.Username, new SimpleAES().DecryptString(configItem.Password));
					}
					finally
					{
						HideLoader();
					}
				}
				object queued;
				lock (mailQueue)
				{
					queued = mailQueue.Dequeue();
				}
				// ProcessIncomingEmail catches its own errors, so a mail that fails there is
				// dropped rather than queued again.
				ProcessIncomingEmail(queued);
			}
			catch (Exception ex)
			{
				logger.Log(Str(25038) + ex.Message, LogLevel.Error);
			}
			finally
			{
				// The flag is cleared in finally, also on the early return for an empty queue, so
				// later ticks can run.
				isQueueProcessing = false;
			}
		}

		/// <summary>
		/// Returns true at once when already logged in. Otherwise it shows the loader, waits in
		/// one-second steps while another login runs, then calls LogIn once and returns IsLoggedIn.
		/// A login exception is shown in a message box and gives false. The finally runs on every
		/// pass, including each continue after a wait, so HideLoader is called once per pass.
		/// </summary>
		private bool EnsureLoggedIn()
		{
			if (actProcessor.IsLoggedIn)
			{
				return true;
			}
			ShowLoader();
			while (true)
			{
				try
				{
					if (actProcessor.IsLoggingIn)
					{
						Thread.Sleep(1000);
						continue;
					}
					actProcessor.LogIn(configItem.DatabaseName, configItem.Username, new SimpleAES().DecryptString(configItem.Password));
					return actProcessor.IsLoggedIn;
				}
				catch (Exception ex)
				{
					HideLoader();
					XtraMessageBox.Show(ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				finally
				{
					HideLoader();
				}
			}
		}

		/// <summary>
		/// Only unread mails are queued, and only when AttachIncomingEmails is set and login
		/// succeeds. A mail is dropped if its key equals the last one queued (lastQueuedHash) or
		/// matches any mail already waiting in the queue.
		/// </summary>
		private void EnqueueEmail(object item)
		{
			try
			{
				if (!configItem.AttachIncomingEmails)
				{
					return;
				}
				// Once AttachIncomingEmails is on, login is tried for every arriving item, before
				// the item is checked to be an unread mail.
				if (!EnsureLoggedIn())
				{
					return;
				}
				Outlook.MailItem mailItem = item as Outlook.MailItem;
				if (mailItem != null)
				{
					if (!mailItem.UnRead)
					{
						return;
					}
					// lastQueuedHash is compared outside the lock and set after it; it stops the
					// same key from being queued twice in a row, even after the first copy has
					// left the queue.
					string hash = GetUniqueMessage(mailItem);
					if (lastQueuedHash == hash)
					{
						return;
					}
					string newHash = GetUniqueMessage(mailItem);
					lock (mailQueue)
					{
						// Each waiting mail's key is rebuilt here, reading its body again, so the
						// scan grows with the queue length.
						foreach (object queued in mailQueue)
						{
							Outlook.MailItem mail = queued as Outlook.MailItem;
							string queuedHash = GetUniqueMessage(mail);
							if (queuedHash == newHash)
							{
								logger.Log(Str(25108) + queuedHash);
								return;
							}
						}
						mailQueue.Enqueue(mailItem);
					}
					logger.Log(Str(25188) + newHash);
					lastQueuedHash = hash;
				}
			}
			catch (Exception ex)
			{
				logger.Log(Str(25258) + ex.ToString(), LogLevel.Error);
			}
		}

		/// <summary>
		/// When bSendingManually is set, the flag is cleared and the mail's key goes into
		/// skippedMailHashes, so SentItems_ItemAdd skips that mail once; this branch casts sender
		/// to MailItem directly. Otherwise, with an active license, a successful login and
		/// AttachAllSentItems off, the key goes into markedMailHashes. cancel is never set, so the
		/// send always goes ahead.
		/// </summary>
		private void ThisAddIn_Sending(object sender, ref bool cancel)
		{
			if (bSendingManually)
			{
				bSendingManually = false;
				Outlook.MailItem mailItem = (Outlook.MailItem)sender;
				// The key taken now must equal the key built when the sent copy arrives; a change
				// to subject or body in between means no match.
				string hash = GetUniqueMessage(mailItem);
				skippedMailHashes.Add(hash);
				return;
			}
			try
			{
				if (sender is Outlook.MailItem)
				{
					logger.Log(Str(25316));
					if (!QLicenseManager.GetInstance.IsLicenseActivated())
					{
						logger.Log(Str(23880), LogLevel.Debug);
						return;
					}
					if (!EnsureLoggedIn())
					{
						return;
					}
					if (!configItem.AttachAllSentItems)
					{
						Outlook.MailItem mail = (Outlook.MailItem)sender;
						string hash = GetUniqueMessage(mail);
						logger.Log(Str(25364) + hash);
						markedMailHashes.Add(hash);
					}
				}
			}
			catch (Exception ex)
			{
				logger.Log(ex.ToString(), LogLevel.Error);
				XtraMessageBox.Show(Str(25406) + ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Builds the key from the subject and the hash string of the first non-empty body form:
		/// plain text, then HTML, then the RTF bytes read as ASCII. A mail with no body hashes the
		/// empty string, so mails with equal subjects and no body share a key. A null subject
		/// simply adds nothing to the result.
		/// </summary>
		private string GetUniqueMessage(Outlook.MailItem mail)
		{
			string body = mail.Body;
			if (string.IsNullOrEmpty(body))
			{
				body = mail.HTMLBody;
			}
			if (string.IsNullOrEmpty(body))
			{
				// RTFBody is used only when it is a byte array; any other value leaves body null,
				// which the next check turns into an empty string.
				byte[] rtfBody = mail.RTFBody as byte[];
				body = rtfBody != null ? Encoding.ASCII.GetString(rtfBody) : null;
			}
			if (string.IsNullOrEmpty(body))
			{
				body = "";
			}
			return mail.Subject + GetHashString(body);
		}

		/// <summary>
		/// MD5 over the UTF-8 bytes always yields 16 bytes, including for the empty string.
		/// </summary>
		public static byte[] GetHash(string inputString)
		{
			return MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(inputString));
		}

		/// <summary>
		/// Appends the 16 hash bytes in order, each formatted with one fixed format string, so the
		/// length of the result depends on that format.
		/// </summary>
		public static string GetHashString(string inputString)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (byte b in GetHash(inputString))
			{
				stringBuilder.Append(b.ToString(Str(25538)));
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Casts to MailItem, so any other item type throws InvalidCastException. One SMTP address
		/// is added per recipient, in collection order, with duplicates kept.
		/// </summary>
		private static List<string> GetRecipientEmailAddresses(object mail)
		{
			List<string> list = new List<string>();
			Outlook.MailItem mailItem = (Outlook.MailItem)mail;
			foreach (Outlook.Recipient recipient in mailItem.Recipients)
			{
				list.Add(OutlookHelper.GetSMTPAddressFromRecipient(recipient));
			}
			return list;
		}

		/// <summary>
		/// Stops the current loader if there is one, then processes pending window messages and
		/// forces a garbage collection. loader is not cleared, so a later call stops the same form
		/// again. Any exception is swallowed, so callers can call this from finally blocks.
		/// </summary>
		private void HideLoader()
		{
			try
			{
				LoaderForm loaderForm = loader;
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

		/// <summary>
		/// Each call replaces loader with a new LoaderForm and starts it; a previous instance is
		/// not stopped here, so each ShowLoader relies on a later HideLoader. Exceptions are
		/// swallowed.
		/// </summary>
		private void ShowLoader()
		{
			try
			{
				loader = new LoaderForm();
				loader.Start();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Closes the ribbon when Outlook quits; any error, including one from a ribbon that was
		/// never created, is ignored.
		/// </summary>
		private void Application_Quit()
		{
			try
			{
				ribbon.OnClose();
			}
			catch
			{
			}
		}

		/// <summary>
		/// The created Ribbon1 is kept in ribbon so Application_Quit can reach it.
		/// </summary>
		protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
		{
			ribbon = new Ribbon1();
			return ribbon;
		}

		#region VSTO generated code

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		protected override void Initialize()
		{
			// Order matters: Application and Globals.ThisAddIn are set before cached data,
			// controls and components are initialized.
			base.Initialize();
			this.Application = this.GetHostItem<Outlook.Application>(typeof(Outlook.Application), Str(25594));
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
			this.InternalStartup();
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
			// Without a DataHost there is no cache; with one, cached data is filled only once the
			// cache is initialized.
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
			// CTPs begins after this object and ends before it in EndInitialization, so the two
			// calls nest.
			this.BeginInit();
			this.CTPs.BeginInit();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void EndInitialization()
		{
			this.CTPs.EndInit();
			this.EndInit();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		private void InitializeControls()
		{
			// CTPs is created here and disposed in OnShutdown.
			this.CTPs = Globals.Factory.CreateCustomTaskPaneCollection(null, null, Str(25620), Str(25620), this);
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
			// The task pane collection is disposed before the base shutdown runs.
			this.CTPs.Dispose();
			base.OnShutdown();
		}

		#endregion

		/// <summary>
		/// Sets the shared static defaults once per AppDomain, before any instance member runs;
		/// LoadConfiguration later replaces pendingItems with a new list.
		/// </summary>
		static ThisAddIn()
		{
			_outlookApplication = null;
			messageBoxCaption = Str(418);
			pendingItems = new List<object>();
			bSendingManually = false;
			defaultFolderName = Str(25654);
		}

		/// <summary>
		/// Returns the text stored under a numeric id; most messages, captions and names in this
		/// class come through here.
		/// </summary>
		private static string Str(int id)
		{
			return (string)global::AFj5svm72nu3NK5tX5.FK4cWyNnA6BrGAfoEC.BcLTAaxqrB(id);
		}
	}
}
