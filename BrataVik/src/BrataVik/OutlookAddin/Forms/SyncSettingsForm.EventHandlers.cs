using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Microsoft.Office.Tools.Outlook;

using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.DataStruct;
using BrataVik.Shared;
using BrataVik.Lang;
using DevExpress.XtraTab;
using Outlook = Microsoft.Office.Interop.Outlook;

/// <summary>
/// Outlook add-in voor ACT! ver. 21
/// </summary>
namespace BrataVik.OutlookAddin.Forms
{
    /// <summary>
    /// Synchronisatieconfiguratieformulierklasse
    /// </summary>
    public partial class SyncSettingsForm : DevExpress.XtraEditors.XtraForm
    {
		#region Secundaire synchronisatiemethode

		/// <summary>
		/// Methode om alle afspraken uit de standaardagenda van Outlook te verwijderen
		/// </summary>
		private void ClearCalendarItems()
		{
			Outlook.NameSpace outlookNS = null;
			Outlook.MAPIFolder outlookFolder = null;
			Outlook.Items olItems = null;

			try
			{
                outlookNS = this.OutlookApp.GetNamespace("MAPI");
                outlookFolder = outlookNS.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderCalendar);
                olItems = outlookFolder.Items;
                if (olItems == null)
                {
                    return;
                }

                // itemIndex counts the items processed in this run, so it is reset before the loop
                // starts.
                itemIndex = 0;

                dynamic vItem = null;
                int olItemsLast = 0;
                olItemsLast = olItems.Count;
                while (olItems.Count > 0)
                {
                    // Cancellation is checked once per item. Items deleted before the request stay
                    // deleted, and the rest remain in the folder.
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        throw new OperationCanceledException(cancellationTokenSource.Token);
                    }

                    ++itemIndex;
                    // Items are taken from the end because the Outlook Items collection is 1-based
                    // and renumbers after each Delete. Removing the last item never shifts the
                    // ones still to be visited. With 3 items, the loop deletes indices 3, 2 and 1,
                    // and Count falls to 0.
                    vItem = olItems[olItemsLast];
                    vItem.Delete();
                    // Each item is released right after Delete so that no COM reference to a
                    // deleted item stays held while the loop runs on.
                    OutlookHelper.ReleaseComObject(vItem);
                    olItemsLast--;
                }
            }
			finally
			{
				// COM objects are released in the reverse order they were obtained: items, then
				// folder, then namespace. Each one is released only if it was actually acquired
				// before an exception or early return.
				if (olItems != null)
				{
					OutlookHelper.ReleaseComObject(olItems);
					olItems = null;
				}
				if (outlookFolder != null)
				{
					OutlookHelper.ReleaseComObject(outlookFolder);
					outlookFolder = null;
				}
				if (outlookNS != null)
				{
					OutlookHelper.ReleaseComObject(outlookNS);
					outlookNS = null;
				}
			}
		}

		/// <summary>
		/// Methode om alle contactpersonen uit de standaardmap van Outlook te verwijderen
		/// </summary>
		private void ClearContacts()
		{
			Outlook.NameSpace outlookNS = null;
			Outlook.MAPIFolder outlookFolder = null;
			Outlook.Items olItems = null;

			try
			{
                outlookNS = this.OutlookApp.GetNamespace("MAPI");
                outlookFolder = outlookNS.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
                olItems = outlookFolder.Items;
                if (olItems == null)
                {
                    return;
                }

                itemIndex = 0;

                int olItemsLast = 0;
                olItemsLast = olItems.Count;
                while (olItems.Count > 0)
                {
                    // Cancellation is checked once per item. Contacts deleted before the request
                    // stay deleted.
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        throw new OperationCanceledException(cancellationTokenSource.Token);
                    }

                    ++itemIndex;
                    // Items are deleted from the end for the same reason as the calendar loop.
                    // With Count 3, indices 3, 2 and 1 are removed in turn. Taken as dynamic, as
                    // there, so a contact group in the folder is deleted too.
                    dynamic contact = olItems[olItemsLast];
                    contact.Delete();
                    OutlookHelper.ReleaseComObject(contact);
                   olItemsLast--;
                }
            }
			finally
			{
				if (olItems != null)
				{
					OutlookHelper.ReleaseComObject(olItems);
					olItems = null;
				}
				if (outlookFolder != null)
				{
					OutlookHelper.ReleaseComObject(outlookFolder);
					outlookFolder = null;
				}
				if (outlookNS != null)
				{
					OutlookHelper.ReleaseComObject(outlookNS);
					outlookNS = null;
				}
			}
		}

		#endregion
		#region Gebeurtenisafhandelingsmethoden

		/// <summary>
		/// Gebeurtenishandler voor het annuleren van de lopende synchronisatie
		/// </summary>
		/// <param name="sender">Activeert gebeurteniseigenaar</param>
		/// <param name="e">Gebeurtenisargumenten activeren</param>
		private void OnCancelClick(object sender, EventArgs e)
		{
			cancellationTokenSource.Cancel();
		}

		/// <summary>
		/// Gebeurtenishandler Click van de sluitknop
		/// </summary>
		/// <param name="sender">Activeert gebeurteniseigenaar</param>
		/// <param name="e">Gebeurtenisargumenten activeren</param>
		private void OnCloseButtonClick(object sender, EventArgs e)
		{
			Activate();
		}

		/// <summary>
		/// Activeren gebeurtenishandler FormClosing
		/// </summary>
		/// <param name="sender">Activeert gebeurteniseigenaar</param>
		/// <param name="e">Gebeurtenisargumenten activeren</param>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// The field is copied to a local before the null check and Cancel, so the check and
			// the call use the same instance.
			CancellationTokenSource source = cancellationTokenSource;
			if (source != null)
			{
				source.Cancel();
			}

			source = backgroundCancellation;
			if (source != null)
			{
				source.Cancel();
			}
		}

		/// <summary>
		/// Gebeurtenishandler die na bevestiging de synchronisatie op de achtergrond start
		/// </summary>
		/// <param name="sender">Activeert gebeurteniseigenaar</param>
		/// <param name="e">Gebeurtenisargumenten activeren</param>
		private void OnClearContactsClick(object sender, EventArgs e)
		{
			// The second button, No, is the default, so pressing Enter does not start the bulk
			// deletion.
			if (MessageBox.Show(LangStrings.SyncSettingsForm_btnClearContacts_Click_Do_you_really_wish_to_delete_all_Contact_entries_in_Outlook_, InterfaceDictionary.GetDictionary(38),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}

			cancellationTokenSource = new CancellationTokenSource();
			Task clearTask = new Task(ClearContacts, cancellationTokenSource.Token,
				TaskCreationOptions.RunContinuationsAsynchronously);
			// The continuation is attached before Start and bound to the UI synchronization
			// context. This is captured here on the UI thread, so OnClearContactsCompleted can touch
			// controls and show message boxes.
			clearTask.ContinueWith(OnClearContactsCompleted, TaskScheduler.FromCurrentSynchronizationContext());
			// The UI is switched to its busy state before the task starts, so the task can never
			// finish before the form enters that state.
			BeginClearUi();
			clearTask.Start();
		}

		/// <summary>
		/// Wordt uitgevoerd nadat de synchronisatietaak is beëindigd
		/// </summary>
		/// <param name="task">Beëindigde synchronisatietaak</param>
		private void OnClearContactsCompleted(Task task)
		{
			if (task.IsFaulted)
			{
				// A fault is reported with the first inner exception when there is one, rather
				// than the AggregateException wrapper.
				Exception error = task.Exception.InnerExceptions != null
					? task.Exception.InnerException
					: task.Exception;
				MessageBox.Show(string.Format("Synchronization failed: {0}", error != null ? error.Message : null),
					InterfaceDictionary.GetDictionary(38), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (task.IsCanceled)
			{
				MessageBox.Show(LangStrings.SyncSettingsForm_ClearCalendarFinish_Clearing_of_data_has_been_cancelled_, InterfaceDictionary.GetDictionary(38),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				MessageBox.Show(LangStrings.SyncSettingsForm_ClearContactsFinish_Data_cleared_successfully_, InterfaceDictionary.GetDictionary(38),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			EndClearUi();
		}

		/// <summary>
		/// Gebeurtenishandler voor het verwijderen van het configuratiebestand
		/// </summary>
		/// <param name="sender">Activeert gebeurteniseigenaar</param>
		/// <param name="e">Gebeurtenisargumenten activeren</param>
		private void OnResetConfigClick(object sender, EventArgs e)
        {
            try
            {
                ContactSyncConfigManager csConfig = new ContactSyncConfigManager();
                // The confirmation is shown only when a file was actually deleted. If there is no
                // file, nothing is shown.
                if (File.Exists(csConfig.sConfigPath))
                {
                    File.Delete(csConfig.sConfigPath);
                    MessageBox.Show(LangStrings.SyncSettingsForm_btnClearLastSyncContact_Click_Last_sync_date_has_been_cleared__Your_next_sync_will_sync_all_available_records_, InterfaceDictionary.GetDictionary(38),
						MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, InterfaceDictionary.GetDictionary(38),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
        }

		/// <summary>
		/// Gebeurtenishandler voor het direct synchroniseren van contactpersonen
		/// </summary>
		/// <param name="sender">Activeert gebeurteniseigenaar</param>
		/// <param name="e">Gebeurtenisargumenten activeren</param>
		private void OnContactSyncNowClick(object sender, EventArgs e)
		{
			// Index 1 means ACT to Outlook and 2 both ways. Any other index, including 0 and -1,
			// opens the dialog in the Outlook to ACT direction.
			SyncNowForm frmSync = new SyncNowForm(
								contactDirectionCombo.SelectedIndex == SyncSettings.ActToOutlook ? SyncType.ContactSyncActToOutlook : contactDirectionCombo.SelectedIndex == SyncSettings.BothDirections ? SyncType.TwoWayContactSync : SyncType.ContactSyncOutlookToAct,
								config.ContactSyncSettings.SyncNewRecordsOnly);

			// The dialog is disposed in finally, so its handle is freed even when setting options
			// or ShowDialog throws.
			try
			{
				frmSync.ContactFieldMap = config.ContactMap;
				frmSync.OverwriteAction = config.OverwriteAction;
				frmSync.FieldsToDupeCheck = config.FieldsToDupeCheck;
				frmSync.GroupName = config.ContactSyncSettings.GroupName;
				frmSync.ShowDialog();
			}
			finally
			{
				if (frmSync != null)
				{
					frmSync.Dispose();
				}
			}
		}

		/// <summary>
		/// Gebeurtenishandler voor het synchroniseren van de agenda binnen de ingestelde periode
		/// </summary>
		/// <param name="sender">Activeert gebeurteniseigenaar</param>
		/// <param name="e">Gebeurtenisargumenten activeren</param>
		private void OnActivitySyncNowClick(object sender, EventArgs e)
		{
			DateTime dateFrom = config.ActivitySyncSettings.GetPastActivityDate();
			DateTime dateTo = config.ActivitySyncSettings.GetFutureActivityDate();
			// Index 1 means ACT to Outlook and 2 both ways. Any other index opens the calendar
			// dialog in the Outlook to ACT direction.
			SyncNowForm frmSync = new SyncNowForm(
								calendarCombo.SelectedIndex == SyncSettings.ActToOutlook ? SyncType.ActivitySyncActToOutlook : calendarCombo.SelectedIndex == SyncSettings.BothDirections ? SyncType.TwoWayActivitySync : SyncType.ActivitySyncOutlookToAct,
								config.ActivitySyncSettings.SyncNewRecordsOnly);

			try
			{
				frmSync.FromDate = dateFrom;
				frmSync.ToDate = dateTo;
				frmSync.ActivityType = config.ActivityType;
				frmSync.ShowDialog();
			}
			finally
			{
				if (frmSync != null)
				{
					frmSync.Dispose();
				}
			}
		}

		/// <summary>
		/// Controleert de gekozen synchronisatierichting van de agenda
		/// </summary>
		/// <param name="sender">Activeert gebeurteniseigenaar</param>
		/// <param name="e">Gebeurtenisargumenten activeren</param>
		private void OnCalendarDirectionChanged(object sender, EventArgs e)
		{
			// GetLoaded keeps this warning from firing while the form is still filling its
			// controls. Index 2 is the calendar direction choice that gets the warning.
			if (calendarCombo.SelectedIndex == SyncSettings.BothDirections && GetLoaded())
			{
				MessageBox.Show(LangStrings.SyncSettingsForm_cbSyncDirection_SelectedIndexChanged_You_have_selected_2_way_sync__To_ensure_BrataVik_does_not_create_duplicates__please_ensure_either_Act__or_Outlook_Calendar_is_cleared_prior_to_the_first_sync_, InterfaceDictionary.GetDictionary(38),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Gebeurtenishandler voor een gewijzigde keuze; toont het bijbehorende tabblad
		/// </summary>
		/// <param name="sender">Activeert gebeurteniseigenaar</param>
		/// <param name="e">Gebeurtenisargumenten activeren</param>
		private void OnContactDirectionChanged(object sender, EventArgs e)
		{
			// The warning for index 2 is shown only once loading has finished, so setting stored
			// values does not trigger it.
			if (contactDirectionCombo.SelectedIndex == SyncSettings.BothDirections && GetLoaded())
			{
				MessageBox.Show(LangStrings.SyncSettingsForm_cbSyncDirection_SelectedIndexChanged_You_have_selected_2_way_sync__To_ensure_BrataVik_does_not_create_duplicates__please_ensure_either_Act__or_Outlook_Contacts_list_is_cleared_prior_to_the_first_sync_, InterfaceDictionary.GetDictionary(38),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// Indices 1 and 2 show tab 1 (the Act! group). Every other index, including 0 and -1
			// with no selection, shows tab 0.
			if (contactDirectionCombo.SelectedIndex == SyncSettings.ActToOutlook || contactDirectionCombo.SelectedIndex == SyncSettings.BothDirections)
			{
				settingsTabs.SelectedTabPageIndex = 1;
			}
			else
			{
				settingsTabs.SelectedTabPageIndex = 0;
			}
		}

		#endregion

		/// <summary>
		/// Formulier resources opschonen die in gebruik zijn
		/// </summary>
		/// <param name="disposing"> Als true is beheerde resources moeten worden verwijderd; anders false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// components holds the designer-created components and is disposed only on an explicit
			// Dispose, not from the finalizer.
			if (disposing && (components != null))
			{
			    components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
