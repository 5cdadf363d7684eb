/*
 * Fills the sync settings dialog's lists, writes the chosen activity and contact settings to the
 * stored configuration, and clears the Outlook calendar on a background task. Saving reads each
 * list's selected index and maps the interval and date-range lists through the two static tables,
 * so the order of the entries added in LoadControlDefaults must match those tables. Clearing
 * starts a cold task with a fresh cancellation token and puts the form into a busy state. A
 * continuation on the UI thread then reports the outcome and restores the controls.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.Shared;
using DevExpress.XtraEditors;

namespace BrataVik.OutlookAddin.Forms
{
	public partial class SyncSettingsForm : XtraForm
    {
		// The minutes and days the entries of the interval and date-range lists name, in their order.
		private static readonly int[] IntervalMinutes = { 5, 10, 30, 60, 120, 240, 360, 480, 720, 1440 };
		/// <summary>
		/// Both tables are indexed by a list's SelectedIndex. For example, index 3 gives 60 minutes
		/// ("1 hours") and 30 days ("1 months").
		/// </summary>
		private static readonly int[] RangeDays = { 1, 7, 14, 30, 60, 180, 365 };

		private void LoadControlDefaults()
		{
			//	Prepare some data
			string[] modeOptions = new string[]
							   {
								   LangStrings.SyncSettingsForm_LoadCombos_Outlook_to_Act_,
								   LangStrings.SyncSettingsForm_LoadCombos_Act__to_Outlook,
								   LangStrings.SyncSettingsForm_LoadCombos__2_way_sync
							   };
			// rangeOptions holds the ten interval entries that match IntervalMinutes, while
			// intervalOptions below holds the seven day ranges that match RangeDays.
			string[] rangeOptions = new string[]
							   {
								   LangStrings.SyncSettingsForm_LoadCombos__5_minutes,
								   LangStrings.SyncSettingsForm_LoadCombos__10_minutes,
								   LangStrings.SyncSettingsForm_LoadCombos__30_minutes,
								   LangStrings.SyncSettingsForm_LoadCombos__1_hours,
								   LangStrings.SyncSettingsForm_LoadCombos__2_hours,
								   LangStrings.SyncSettingsForm_LoadCombos__4_hours,
								   LangStrings.SyncSettingsForm_LoadCombos__6_hours,
								   LangStrings.SyncSettingsForm_LoadCombos__8_hours,
								   LangStrings.SyncSettingsForm_LoadCombos__12_hours,
								   LangStrings.SyncSettingsForm_LoadCombos__24_hours
							   };
			string[] intervalOptions = new string[]
							   {
								   LangStrings.SyncSettingsForm_LoadCombos__1_day,
								   LangStrings.SyncSettingsForm_LoadCombos__7_days,
								   LangStrings.SyncSettingsForm_LoadCombos__14_days,
								   LangStrings.SyncSettingsForm_LoadCombos__1_months,
								   LangStrings.SyncSettingsForm_LoadCombos__2_months,
								   LangStrings.SyncSettingsForm_LoadCombos__6_months,
								   LangStrings.SyncSettingsForm_LoadCombos__1_year
							   };

			calendarCombo.Properties.Items.AddRange( modeOptions );
			// Both direction lists share the same three entries, so the selected index is the
			// direction value that gets saved.
			calendarCombo.SelectedIndex = SyncSettings.OutlookToAct;
			contactDirectionCombo.Properties.Items.AddRange( modeOptions );
			contactDirectionCombo.SelectedIndex = SyncSettings.OutlookToAct;

			activityIntervalCombo.Properties.Items.AddRange( rangeOptions );
			// Index 1 makes 10 minutes the default interval.
			activityIntervalCombo.SelectedIndex = 1;
			contactIntervalCombo.Properties.Items.AddRange( rangeOptions );
			contactIntervalCombo.SelectedIndex = 1;

			pastDaysCombo.Properties.Items.AddRange( intervalOptions );
			// Index 1 makes 7 days the default for both date ranges.
			pastDaysCombo.SelectedIndex = 1;
			futureDaysCombo.Properties.Items.AddRange( intervalOptions );
			futureDaysCombo.SelectedIndex = 1;
		}

		private void SaveSettingsClick( object sender, EventArgs e )
		{
			try
			{
                // A group is required only when the second tab is open. Returning here keeps the
                // dialog open, saves nothing and leaves DialogResult unchanged.
                if (settingsTabs.SelectedTabPageIndex == 1
                    && string.IsNullOrEmpty(groupCombo.EditValue as string))
                {
                    MessageBox.Show(LangStrings.SyncSettingsForm_btnSave_Click_Please_select_a_valid_Act__Group_before_saving_,
                        InterfaceDictionary.GetDictionary(38),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return;
                }

                ConfigManager configManager = new ConfigManager();
                // If no configuration can be loaded, a new default item is filled and saved
                // instead.
                ConfigurationItem configuration = configManager.LoadConfig() ?? new ConfigurationItem();

				// ACTIVITIES
				configuration.ActivitySyncSettings.Enabled = enableSyncCheck.Checked;
				// The direction is stored as its list index, the interval and the date ranges as
				// the minutes and days their entries name.
				configuration.ActivitySyncSettings.SyncDirection = calendarCombo.SelectedIndex;
				// A list with nothing selected has index -1, which throws here. The catch below
				// then shows the error, and nothing is saved.
				configuration.ActivitySyncSettings.SyncIntervalMinutes = IntervalMinutes[activityIntervalCombo.SelectedIndex];
				configuration.ActivitySyncSettings.FutureDays = RangeDays[futureDaysCombo.SelectedIndex];
				configuration.ActivitySyncSettings.PastDays = RangeDays[pastDaysCombo.SelectedIndex];
				configuration.ActivitySyncSettings.SyncNewRecordsOnly = activityNewRecordsOnlyCheck.Checked;

				// CONTACTS
				configuration.ContactSyncSettings.Enabled = contactEnableSyncCheck.Checked;
				configuration.ContactSyncSettings.SyncDirection = contactDirectionCombo.SelectedIndex;
				configuration.ContactSyncSettings.SyncIntervalMinutes = IntervalMinutes[contactIntervalCombo.SelectedIndex];
				configuration.ContactSyncSettings.SyncNewRecordsOnly = contactNewRecordsOnlyCheck.Checked;
				// The group is written whatever tab is open, so it may be null when the second tab
				// was not selected.
				configuration.ContactSyncSettings.GroupName = groupCombo.EditValue as string;

				// If saving throws, the success message and DialogResult below are skipped.
				configManager.SaveConfig(configuration);

                MessageBox.Show(LangStrings.SyncSettingsForm_btnSave_Click_Settings_saved_successfully__Please_restart_Outlook_to_apply_the_changes_,
                    InterfaceDictionary.GetDictionary(38),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                // For a form shown with ShowDialog, setting DialogResult closes it.
                DialogResult = DialogResult.OK;
            }
			catch( Exception ex )
			{
				// The full exception goes to the log, while the user sees only its message. The
				// dialog stays open for another try.
				Logger.Instance.Log( ex.ToString(), LogLevel.Error );
				MessageBox.Show( ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
        }

		private void OnClearCalendarClick( object sender, EventArgs e)
		{
            // The default button is No, and any answer other than Yes leaves the calendar
            // untouched.
            if (MessageBox.Show(LangStrings.SyncSettingsForm_btnClearCalendar_Click_Do_you_really_wish_to_delete_all_Calendar_entries_in_Outlook_,
                    InterfaceDictionary.GetDictionary(38),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2)
                != DialogResult.Yes)
                return;

            // Each click creates a new source and replaces the stored one, so only the latest task
            // can be cancelled through it.
            cancellationTokenSource = new CancellationTokenSource();

            // The task is created cold. If the token is cancelled before it runs, it ends as
            // Canceled without calling ClearCalendarItems.
            Task clearTask = new Task(ClearCalendarItems, cancellationTokenSource.Token);
            // With no continuation options, this runs after success, fault or cancellation alike.
            // Because the scheduler is taken from the UI context of this click handler, the
            // continuation can touch controls.
            clearTask.ContinueWith(OnClearCalendarCompleted, TaskScheduler.FromCurrentSynchronizationContext());

            BeginClearUi();
            // The task starts only after the busy state is shown, so the UI is locked before any
            // work begins.
            clearTask.Start();
		}

        private void BeginClearUi()
        {
            // Disabling the bottom panel keeps its controls unusable until EndClearUi runs.
            bottomPanel.Enabled = false;
            loadingPanel.Visible = true;
            cancelClearButton.Visible = true;
            progressTimer.Start();
        }

        private void EndClearUi()
        {
            bottomPanel.Enabled = true;
            loadingPanel.Visible = false;
            cancelClearButton.Visible = false;
            progressTimer.Stop();
        }

		/// <summary>
		/// Exactly one message is shown for the task's final state, and the busy state is then
		/// undone in every case.
		/// </summary>
		private void OnClearCalendarCompleted(Task task)
		{
            if (task.IsFaulted)
            {
                Exception error;
                // The message comes from the first inner exception. If error is null, only the
                // text prefix is shown.
                if (task.Exception.InnerExceptions != null)
                    error = task.Exception.InnerException;
                else
                    error = task.Exception;

                MessageBox.Show(InterfaceDictionary.GetDictionary(26732) + error?.Message,
                    InterfaceDictionary.GetDictionary(38),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
            else if (task.IsCanceled)
            {
                MessageBox.Show(LangStrings.SyncSettingsForm_ClearCalendarFinish_Clearing_of_data_has_been_cancelled_,
                    InterfaceDictionary.GetDictionary(38),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(InterfaceDictionary.GetDictionary(2788),
                    InterfaceDictionary.GetDictionary(38),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            // This runs after each of the three branches, so the form never stays locked once the
            // task has finished.
            EndClearUi();
		}
    }
}
