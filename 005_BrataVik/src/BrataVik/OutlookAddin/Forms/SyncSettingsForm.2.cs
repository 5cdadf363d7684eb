using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrataVik.Act;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.Shared;
using DevExpress.XtraEditors;

namespace BrataVik.OutlookAddin.Forms
{
	public partial class SyncSettingsForm : XtraForm
    {
		/// <summary>
		/// Each pair of combos shares one option list, so both combos in a pair offer the same
		/// choices in the same order.
		/// </summary>
		private void LoadControlDefaults()
		{
			//	Prepare some data
			string[] modeOptions = new string[]
							   {
								   Localization.ModeOption1,
								   Localization.ModeOption2,
								   Localization.ModeOption3
							   };
			string[] rangeOptions = new string[]
							   {
								   Localization.RangeOption1,
								   Localization.RangeOption2,
								   Localization.RangeOption3,
								   Localization.RangeOption4,
								   Localization.RangeOption5,
								   Localization.RangeOption6,
								   Localization.RangeOption7,
								   Localization.RangeOption8,
								   Localization.RangeOption9,
								   Localization.RangeOption10
							   };
			string[] intervalOptions = new string[]
							   {
								   Localization.IntervalOption1,
								   Localization.IntervalOption2,
								   Localization.IntervalOption3,
								   Localization.IntervalOption4,
								   Localization.IntervalOption5,
								   Localization.IntervalOption6,
								   Localization.IntervalOption7
							   };

			calendarCombo.Properties.Items.AddRange( modeOptions );
			calendarCombo.SelectedIndex = 0;
			dateRangeCombo.Properties.Items.AddRange( modeOptions );
			dateRangeCombo.SelectedIndex = 0;

			calendarCombo2.Properties.Items.AddRange( rangeOptions );
			// Index 1 selects the second entry; this relies on the lists above holding at least
			// two items.
			calendarCombo2.SelectedIndex = 1;
			languageCombo.Properties.Items.AddRange( rangeOptions );
			languageCombo.SelectedIndex = 1;

			logCombo.Properties.Items.AddRange( intervalOptions );
			logCombo.SelectedIndex = 1;
			intervalCombo.Properties.Items.AddRange( intervalOptions );
			intervalCombo.SelectedIndex = 1;
		}

		private void SaveSettingsClick( object sender, EventArgs e )
		{
			try
			{
                // A mailbox is required only when the second tab is open. Returning here keeps the
                // dialog open, saves nothing and leaves DialogResult unchanged.
                if (settingsTabs.SelectedTabPageIndex == 1
                    && string.IsNullOrEmpty(mailboxCombo.EditValue as string))
                {
                    MessageBox.Show(Localization.IErrSettingsSave,
                        InterfaceDictionary.GetDictionary(38),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return;
                }

                ConfigManager configManager = new ConfigManager();
                // When no configuration is stored yet, a fresh item is filled and saved instead.
                ConfigurationItem configuration = configManager.GetConfigurationItem() ?? new ConfigurationItem();

				// OUTGOING DB
				configuration.OwsClient.SyncLockOnDbOpen = ACZOW5tRqO.Checked;
				// The combo Text is stored, not the index, so the saved value is the localized
				// display string.
				configuration.OwsClient.MainDatabaseOperation = calendarCombo.Text;
				configuration.OwsClient.MainDatabaseID = calendarCombo2.Text;
				configuration.OwsClient.MainDatabaseUserName = intervalCombo.Text;
				configuration.OwsClient.MainDatabaseUserPassword = logCombo.Text;
				configuration.OwsClient.MainDatabaseSyncConfig = autoStartCheck.Checked;

				// INCOMING DB
				configuration.OwsClient_EMailIN.SyncLockOnDbOpen = confirmCheck.Checked;
				configuration.OwsClient_EMailIN.MainDatabaseOperation = dateRangeCombo.Text;
				configuration.OwsClient_EMailIN.MainDatabaseID = languageCombo.Text;
				configuration.OwsClient_EMailIN.MainDatabaseSyncConfig = includeArchivedCheck.Checked;
				configuration.OwsClient_EMailIN.MainDatabaseUserApplicationID = mailboxCombo.EditValue as string;

				configManager.SaveConfigurationItem(configuration);

                MessageBox.Show(Localization.ISettingsSaved,
                    InterfaceDictionary.GetDictionary(38),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                // Setting DialogResult closes a modal form. This is reached only after a
                // successful save; on an exception the form stays open.
                DialogResult = DialogResult.OK;
            }
			catch( Exception ex )
			{
				LogManager.GetLogger().Log( ex.ToString(), LogLevel.Error );
				MessageBox.Show( ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
        }

		private void btnSync_Click( object sender, EventArgs e)
		{
            // No is the default button, so pressing Enter does not start a sync.
            if (MessageBox.Show(Localization.IQuestionStartSync,
                    InterfaceDictionary.GetDictionary(38),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2)
                != DialogResult.Yes)
                return;

            cancellationTokenSource = new CancellationTokenSource();

            // The task is created cold. If the token is cancelled before it runs, it ends as
            // Canceled without calling SyncCalendarItems.
            Task syncTask = new Task(SyncCalendarItems, cancellationTokenSource.Token);
            // The scheduler is captured here on the UI thread, so the continuation may touch
            // controls. The continuation runs whether the task succeeds, faults or is cancelled.
            syncTask.ContinueWith(OnSyncCompleted, TaskScheduler.FromCurrentSynchronizationContext());

            // The UI is locked before Start so the buttons cannot launch a second sync while this
            // one runs.
            BeginSyncUi();
            syncTask.Start();
		}

        private void BeginSyncUi()
        {
            bottomPanel.Enabled = false;
            loadingPanel.Visible = true;
            refreshButton.Visible = true;
            progressTimer.Start();
        }

        private void EndSyncUi()
        {
            bottomPanel.Enabled = true;
            loadingPanel.Visible = false;
            refreshButton.Visible = false;
            progressTimer.Stop();
        }

		/// <summary>
		/// Runs on the UI thread through the continuation scheduler.
		/// </summary>
		private void OnSyncCompleted(Task task)
		{
            if (task.IsFaulted)
            {
                Exception error;
                if (task.Exception.InnerExceptions != null)
                    error = task.Exception.InnerException;
                else
                    error = task.Exception;

                MessageBox.Show(InterfaceDictionary.GetDictionary(26732) + error?.Message,
                    InterfaceDictionary.GetDictionary(38),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }

            if (task.IsCanceled)
            {
                MessageBox.Show(Localization.ISyncCancelled,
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

            // Runs after the message boxes, so the panel stays disabled until the user dismisses
            // them.
            EndSyncUi();
		}
    }
}
