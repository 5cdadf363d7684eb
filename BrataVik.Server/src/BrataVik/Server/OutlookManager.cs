/*
 * Copies an activity into the current user's Outlook calendar through COM interop. The constructor
 * calls IsRunning, which looks for a mail-client process owned by the current user, using
 * GetProcessOwner to read each owner through WMI. Only when one is found does it create the
 * Application object and set _outlookRunning, and the public send path checks that flag first.
 * SendActivityToOutlook uses GetAppointments to look for an appointment tagged with the activity's
 * id within seven days of its start. If none is found it creates and tags a new one, then copies
 * the activity's fields and saves. Dispose only marks the instance as disposed.
 */
#region

using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using Activity = Act.Framework.Activities.Activity;

#endregion

namespace BrataVik.Server
{
	#region OutlookManager

	public class OutlookManager : IDisposable
	{
		#region Fields

		private bool _outlookRunning;
		private Application _outlookApplication;
		private bool _disposed;

		#endregion

		#region Constructors and Destructors

		public OutlookManager()
		{
			// When no matching process is found, the application field stays unset and nothing
			// is read from or sent to the mail client.
			IsRunning();
		}

		#endregion

		#region Public Methods

		public void Dispose()
		{
			Dispose(true);
		}

		#region Methods

		private bool IsRunning()
		{
			var
				processIsRunning = false;

			try
			{
				var
					processes = Process.GetProcessesByName("<OutlookProcessName>");
				string
					currentUserAccountName =
						Environment.UserDomainName.ToLower() + @"\" +
						Environment.UserName.ToLower();

				if (processes != null && processes.Count() > 0)
				{
					for (
						var i = 0;
						i < processes.Length;
						i++)
					{
						var
							process =
								processes[i];

						// GetProcessOwner returns an empty string when no owner can be read, so
						// such a process never matches.
						if (string.Equals(
								GetProcessOwner(process.Id).ToLower(),
								currentUserAccountName))
						{
							processIsRunning = true;

							break;
						}
					}
				}

				if (processIsRunning == false)
				{
					return
						false;
				}

				this._outlookRunning = true;

				this._outlookApplication =
					new Application();

				return true;
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(
					"<OutlookErrorMessage>" +
					ex.Message);

				return false;
			}
		}

		/// <summary>
		/// Matches the account display name without regard to case. Returns null for an empty name,
		/// when no client was found, or when nothing matches.
		/// </summary>
		private Account FindOutlookAccount(string
			account)
		{
			if (string.IsNullOrEmpty(account) || !this._outlookRunning)
			{
				return
					null;
			}

			foreach (Account outlookAccount in
					this._outlookApplication.Session
						.Accounts)
			{
				if (string.Equals(
						outlookAccount.DisplayName.ToLower(), account.ToLower()))
				{
					return
						outlookAccount;
				}
			}

			return
				null;
		}

		/// <summary>
		/// Runs a WMI query for the process id and invokes a method on each result, passing the
		/// two-element array as its argument list so WMI writes the outputs back into it. A nonzero
		/// return code skips that object. A success joins element 1, a backslash and element 0, the
		/// same shape IsRunning builds. Returns an empty string if no object succeeds.
		/// </summary>
		public string GetProcessOwner(
			int processId)
		{
			var
				managementSearcher =
					new
						ManagementObjectSearcher(
						"<ProcessQuery>" + processId);

			foreach (ManagementObject
				managementObject in
					managementSearcher
						.Get())
			{
				var
					ownerInfo =
						new[]
						{
							string.Empty,
							string.Empty
						};

				if (Convert.ToInt32(
						managementObject.InvokeMethod(
							"<OwnerMethodName>",
							ownerInfo)) !=
					0)
				{
					continue;
				}

				return
					ownerInfo[1] + @"\" + ownerInfo[0];
			}

			return
				"";
		}

		private
			void
			KillProcesses()
		{
			var
				processes =
					Process.GetProcessesByName(
						"<ProcessNameToClose>");

			for (
				var i = 0;
				i < processes.Length;
				i++)
			{
				processes[i]
					.Kill();
			}
		}

		private void ReleaseResources()
		{
		}

		/// <summary>
		/// The guard makes repeated calls do nothing; the disposing argument is not consulted.
		/// </summary>
		protected
			virtual
			void
			Dispose(bool
		disposing)
		{
			if (this._disposed)
			{
				return;
			}

			ReleaseResources();

			this._disposed =
				true;
		}

		/// <summary>
		/// IncludeRecurrences is set and the items sorted before Restrict, so the restricted set
		/// includes recurring occurrences. Returns null both when nothing matches and on any
		/// exception, so the caller treats both as no existing appointment.
		/// </summary>
		private Items GetAppointments(Folder
				folder,
			DateTime
				beginDate,
			DateTime
				endDate)
		{
			var
				filter =
					"<FilterStart>" +
					beginDate.ToString("<DateFormat>") +
					"<FilterMiddle>" +
					endDate.ToString("<DateFormat>") +
					"<FilterEnd>";

			try
			{
				var
					calendarItems =
						folder.Items;
				calendarItems
						.IncludeRecurrences =
					true;

				calendarItems.Sort(
					"<SortProperty>",
					Type.Missing);

				var
					restrictItems =
						calendarItems.Restrict(
							filter);

				if (restrictItems.Count <= 0)
				{
					return
						null;
				}

				return
					restrictItems;
			}
			catch
			{
				return null;
			}
		}

		public void SendActivityToOutlook(Activity
			activity)
		{
			if (!this._outlookRunning)
			{
				return;
			}

			AppointmentItem
				appointment =
					null;

			var
				calendarFolder =
					this._outlookApplication.Session
						.GetDefaultFolder(
							OlDefaultFolders.olFolderCalendar) as Folder;

			// Searches a fourteen-day window centred on the start; a start on the 10th searches
			// from the 3rd to the 17th.
			DateTime
				startDate =
					activity.StartTime - TimeSpan.FromDays(7);

			DateTime
				endDate =
					activity.StartTime + TimeSpan.FromDays(7);

			var
				result =
					GetAppointments(
						calendarFolder,
						startDate,
						endDate);

			if (result != null)
			{
				foreach (AppointmentItem
					calendarItem in
					result)
				{
					// UserProperties is indexed from 1, so the loop runs from 1 to Count
					// inclusive.
					for (var i = 1;
						i <=
						calendarItem.UserProperties.Count;
						i++)
					{
						UserProperty
							property =
								calendarItem
									.UserProperties[i];

						if (
							!property.Name.StartsWith(
								"<ActivityIdProperty>"))
						{
							continue;
						}

						var
							propertyValue =
								property.Value;

						string
							systemId =
								propertyValue == null
									? null
									: propertyValue.ToString();

						if (string.IsNullOrEmpty(systemId))
						{
							continue;
						}

						string
							activityId =
								activity
									.ActivityId
									.ToString();

						// Ids are compared without regard to case.
						if (
							!string.Equals(
								activityId.ToLower(),
								systemId.ToLower()))
						{
							continue;
						}

						appointment =
							calendarItem;

						break;
					}

					// Stops at the first tagged appointment, so only one item is updated.
					if (appointment != null)
					{
						break;
					}
				}
			}

			// The new item is tagged with the activity id so later calls find and update it
			// instead of creating another.
			if (appointment == null)
			{
				appointment =
					this._outlookApplication.CreateItem(
						OlItemType.olAppointmentItem) as AppointmentItem;

				UserProperty
					idProperty =
						appointment
							.UserProperties
							.Add(
								"<ActivityIdProperty>",
								OlUserPropertyType.olText,
								Type.Missing,
								Type.Missing);

				idProperty.Value =
					activity
						.ActivityId
						.ToString();
			}

			appointment.Start =
				activity.StartTime;

			appointment.End =
				activity.EndTime;

			appointment.AllDayEvent =
				activity.UseAllDayBanner;

			appointment.ReminderSet =
				activity.IsAlarmed;

			appointment
					.ReminderMinutesBeforeStart =
				activity.LeadMinutes;

			appointment.Body =
				activity.Details;

			appointment.Subject =
				activity.Regarding;

			appointment.Location =
				activity.Location;

			if (
				activity
					.ActivityContacts !=
				null)
			{
				foreach (object
					activityContact in
					activity
						.ActivityContacts)
				{
					appointment
						.Recipients.Add(
							activityContact
								.ToString());
				}
			}

			// Save commits both newly created and updated appointments.
			appointment.Save();
		}

		#endregion

		#endregion

		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "ShowWindow")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
	}

	#endregion
}
