/*
 * Builds a settings dialog for syncing Outlook with Act!, with localized text, activity and
 * contact sync options, and a list of group names fetched in the background. On load, OnFormLoad
 * localizes the controls, sets up the progress timer and cancellation source, and fills the
 * controls from the saved configuration. It then starts a task that reads group names from
 * ActProcessor. That task's continuation runs on the UI thread, fills the group combo and then
 * applies the saved group name. The config field must be set before that continuation runs, which
 * is why the task is started only after LoadConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.DataStruct;
using BrataVik.Lang;
using BrataVik.Shared;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraWaitForm;
using OutlookApp = Microsoft.Office.Interop.Outlook.Application;
using BrataVik.Lic;

namespace BrataVik.OutlookAddin.Forms
{
    public partial class SyncSettingsForm : XtraForm
    {
        private OutlookApp                          outlookApp;
        /// <summary>
        /// Counter shown in the loading panel's description on each progress tick.
        /// </summary>
        private int                                 itemIndex = 0;
        /// <summary>
        /// UI-thread timer. Its Tick refreshes the loading panel text once per second.
        /// </summary>
        private System.Windows.Forms.Timer          progressTimer;
        /// <summary>
        /// Created fresh in OnFormLoad each time the form loads.
        /// </summary>
        private System.Threading.CancellationTokenSource backgroundCancellation    = null;
        /// <summary>
        /// Becomes true only after OnFormLoad has finished, so it reads false while controls are
        /// being filled from configuration.
        /// </summary>
        private bool                                isLoaded                   = false;
        private System.Threading.CancellationTokenSource cancellationTokenSource       = null;
        /// <summary>
        /// Written by the background task and read by its continuation. The continuation runs after
        /// the task ends, so the UI thread sees the completed list.
        /// </summary>
        private List<string>                        groupNames                 = null;
        /// <summary>
        /// Loaded configuration. Reading ContactSyncSettings.GroupName in OnGroupsLoaded depends on
        /// this being set first.
        /// </summary>
        private ConfigurationItem config;

        private System.ComponentModel.IContainer components;
        private FormAssistant formAssistant;
        private LabelControl headerLabel;
        private XtraTabControl mainTabs;
        private XtraTabPage generalTab;
        private XtraTabPage advancedTab;
        private SimpleButton applyButton;
        private SimpleButton cancelButton;
        private CheckEdit enableSyncCheck;
        private ComboBoxEdit calendarCombo;
        private LabelControl statusLabel;
        private ComboBoxEdit activityIntervalCombo;
        private LabelControl hintLabel;
        private GroupControl generalGroup;
        private GroupControl syncGroup;
        private ComboBoxEdit futureDaysCombo;
        private LabelControl lookupLabel;
        private LabelControl filterLabel;
        private LabelControl scheduleLabel;
        private ComboBoxEdit pastDaysCombo;
        private CheckEdit activityNewRecordsOnlyCheck;
        private GroupControl outlookGroup;
        private CheckEdit contactNewRecordsOnlyCheck;
        private CheckEdit contactEnableSyncCheck;
        private LabelControl timeoutLabel;
        private ComboBoxEdit contactIntervalCombo;
        private ComboBoxEdit contactDirectionCombo;
        private LabelControl pathLabel;
        private XtraTabPage logTab;
        private GroupControl buttonGroup;
        private SimpleButton clearContactsButton;
        private LabelControl logInfoLabel;
        private GroupControl footerGroup;
        private SimpleButton clearCalendarButton;
        private PanelControl bottomPanel;
        private ProgressPanel loadingPanel;
        private SimpleButton cancelClearButton;
        private XtraTabControl settingsTabs;
        private XtraTabPage optionsTab;
        private XtraTabPage filterTab;
        private GroupControl filterGroup;
        private LabelControl groupLabel;
        private ComboBoxEdit groupCombo;
        private LabelControl emptyLabel;
        private SimpleButton resetConfigButton;
        private MarqueeProgressBarControl loadingBar;
        private MarqueeProgressBarControl progressBar;
        private SimpleButton resetButton;
        private SimpleButton scheduleSyncButton;
        private LabelControl versionLabel;

        /// <summary>
        /// Outlook application instance supplied by the caller. This form only stores it.
        /// </summary>
        public OutlookApp OutlookApp
        {
            get { return outlookApp; }
            set { outlookApp = value; }
        }

        /// <summary>
        /// Accessor pair for isLoaded.
        /// </summary>
        private bool GetLoaded()
        {
            return isLoaded;
        }

        private void SetLoaded(bool value)
        {
            isLoaded = value;
        }

        /// <summary>
        /// Applies the ribbon's skin name to the default look and feel. If the name is null or
        /// empty, the current default skin is kept.
        /// </summary>
        public SyncSettingsForm()
        {
            InitializeComponent();
            string skinName = Ribbon1.SKIN_NAME;
            if (!string.IsNullOrEmpty(skinName))
            {
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(skinName);
            }
        }

        /// <summary>
        /// Runs the load sequence in order: texts, timer, cancellation source, control defaults,
        /// configuration, then the group fetch. An exception is logged and shown in a message box,
        /// and isLoaded is still set to true afterwards.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            try
            {
                BindControls();

                // 프로그레스바 초기화
                progressTimer = new System.Windows.Forms.Timer();
                // Interval is in milliseconds, so the panel text updates every second.
                progressTimer.Interval = 1000;
                progressTimer.Tick += OnProgressTick;

                backgroundCancellation = new System.Threading.CancellationTokenSource();

                // Hides the inner tab strip, so its pages can only be switched from code.
                settingsTabs.ShowTabHeader = DefaultBoolean.False;
                progressBar.BringToFront();

                LoadControlDefaults();
                LoadConfiguration();

                // The task is created and its continuation is attached before Start, so the
                // continuation cannot miss the task's completion.
                var task = new Task(LoadGroupNames);
                // FromCurrentSynchronizationContext captures the form's UI context, so
                // OnGroupsLoaded may touch controls directly.
                task.ContinueWith(OnGroupsLoaded, TaskScheduler.FromCurrentSynchronizationContext());
                task.Start();
            }
            catch (Exception ex)
            {
                Logger.Instance.Log(ex.ToString(), LogLevel.Error);
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Reached on both success and failure, because it sits after the catch.
            SetLoaded(true);
        }

        /// <summary>
        /// Looks up each caption by key in the language table. Some controls share a key and so
        /// show the same text.
        /// </summary>
        private void BindControls()
        {
            // 언어 설정
            this.Text = "APPKEY_007".GetLanguageString();

            // LabelControl 언어 설정
            pathLabel.Text = "APPKEY_213".GetLanguageString();
            groupLabel.Text = "APPKEY_147".GetLanguageString();
            emptyLabel.Text = "APPKEY_151".GetLanguageString();
            filterLabel.Text = "APPKEY_155".GetLanguageString();
            scheduleLabel.Text = "APPKEY_157".GetLanguageString();
            lookupLabel.Text = "APPKEY_126".GetLanguageString();
            timeoutLabel.Text = "APPKEY_211".GetLanguageString();
            statusLabel.Text = "APPKEY_211".GetLanguageString();
            hintLabel.Text = "APPKEY_213".GetLanguageString();
            logInfoLabel.Text = "APPKEY_227".GetLanguageString();
            headerLabel.Text = "APPKEY_425".GetLanguageString();
            // GroupControl 언어 설정
            syncGroup.Text = "APPKEY_212".GetLanguageString();
            generalGroup.Text = "APPKEY_127".GetLanguageString();
            outlookGroup.Text = "APPKEY_414".GetLanguageString();
            filterGroup.Text = "APPKEY_415".GetLanguageString();
            footerGroup.Text = "APPKEY_469".GetLanguageString();

            // TabPage 언어 설정
            logTab.Text = "APPKEY_148".GetLanguageString();
            generalTab.Text = "APPKEY_140".GetLanguageString();
            advancedTab.Text = "APPKEY_231".GetLanguageString();

            // SimpleButton 언어 설정
            resetConfigButton.Text = "APPKEY_232".GetLanguageString();
            scheduleSyncButton.Text = "APPKEY_233".GetLanguageString();
            resetButton.Text = "APPKEY_233".GetLanguageString();
            clearCalendarButton.Text = "APPKEY_123".GetLanguageString();
            clearContactsButton.Text = "APPKEY_017".GetLanguageString();
            cancelClearButton.Text = "APPKEY_374".GetLanguageString();

            // CheckEdit 언어 설정
            enableSyncCheck.Text = "APPKEY_269".GetLanguageString();
            contactEnableSyncCheck.Text = "APPKEY_270".GetLanguageString();
            contactNewRecordsOnlyCheck.Text = "APPKEY_314".GetLanguageString();
            activityNewRecordsOnlyCheck.Text = "APPKEY_261".GetLanguageString();
        }

        /// <summary>
        /// Fills the localized template with itemIndex, for example a count of 5 replaces the first
        /// placeholder with 5. Any exception while formatting or assigning the text is dropped, so
        /// a tick never raises.
        /// </summary>
        private void OnProgressTick(object sender, EventArgs e)
        {
            try
            {
                loadingPanel.Description = string.Format("APPKEY_343".GetLanguageString(), itemIndex);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. An exception thrown here faults the task, and groupNames
        /// keeps its earlier value.
        /// </summary>
        private void LoadGroupNames()
        {
            groupNames = ActProcessor.GetInstance.GetAllGroupNames();
        }

        /// <summary>
        /// Always hides both progress bars and enables the group combo, whether or not the fetch
        /// succeeded.
        /// </summary>
        private void OnGroupsLoaded(Task task)
        {
            loadingBar.Visible = false;
            groupCombo.Enabled = true;
            progressBar.Visible = false;

            // A failed fetch (Act! unreachable) is logged and shown, so the empty list is not
            // taken for a database without groups.
            if (task.IsFaulted)
            {
                Logger.Instance.Log(task.Exception.ToString(), LogLevel.Error);
                // The message comes from the first inner exception of the task's
                // AggregateException.
                MessageBox.Show(task.Exception.InnerException.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // A null or empty list leaves the combo items untouched. Otherwise the first name is
            // preselected.
            if (groupNames != null && groupNames.Count > 0)
            {
                groupCombo.Properties.Items.AddRange(groupNames.ToArray());
                groupCombo.SelectedIndex = 0;
            }

            // With no saved group name, the first-item selection from above stays in place.
            if (string.IsNullOrEmpty(config.ContactSyncSettings.GroupName))
                return;

            // The saved name is applied last, so it replaces the first-item default. It is
            // assigned through Text, so it is shown even if the fetched list does not contain it.
            groupCombo.Text = config.ContactSyncSettings.GroupName;
        }

        /// <summary>
        /// Copies saved settings into the controls. Check boxes take the booleans directly, and the
        /// direction combos take the stored number directly as their index.
        /// </summary>
        private void LoadConfiguration()
        {
            var configManager = new ConfigManager();
            // If LoadConfig returns null, a new ConfigurationItem with its own defaults is used
            // instead.
            config = configManager.LoadConfig() ?? new ConfigurationItem();
            enableSyncCheck.Checked = config.ActivitySyncSettings.Enabled;

            // The directions are list indexes (SyncSettings.OutlookToAct, ActToOutlook,
            // BothDirections); intervals and date ranges are found in their lists by value, and
            // a value no list has leaves its combo without a selection.
            futureDaysCombo.SelectedIndex = Array.IndexOf(RangeDays, config.ActivitySyncSettings.FutureDays);
            // A stored direction of 1 selects the second entry of the calendar combo.
            calendarCombo.SelectedIndex = config.ActivitySyncSettings.SyncDirection;
            contactIntervalCombo.SelectedIndex = Array.IndexOf(IntervalMinutes, config.ContactSyncSettings.SyncIntervalMinutes);
            pastDaysCombo.SelectedIndex = Array.IndexOf(RangeDays, config.ActivitySyncSettings.PastDays);
            activityNewRecordsOnlyCheck.Checked = config.ActivitySyncSettings.SyncNewRecordsOnly;
            activityIntervalCombo.SelectedIndex = Array.IndexOf(IntervalMinutes, config.ActivitySyncSettings.SyncIntervalMinutes);
            contactNewRecordsOnlyCheck.Checked = config.ContactSyncSettings.SyncNewRecordsOnly;
            contactEnableSyncCheck.Checked = config.ContactSyncSettings.Enabled;
            contactDirectionCombo.SelectedIndex = config.ContactSyncSettings.SyncDirection;
        }
    }
}
