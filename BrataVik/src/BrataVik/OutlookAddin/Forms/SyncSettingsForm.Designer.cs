namespace BrataVik.OutlookAddin.Forms {
    using System;

    public partial class SyncSettingsForm : DevExpress.XtraEditors.XtraForm
    {

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncSettingsForm));
            this.formAssistant = new DevExpress.XtraBars.FormAssistant();
            this.headerLabel = new DevExpress.XtraEditors.LabelControl();
            this.mainTabs = new DevExpress.XtraTab.XtraTabControl();
            this.generalTab = new DevExpress.XtraTab.XtraTabPage();
            this.generalGroup = new DevExpress.XtraEditors.GroupControl();
            this.versionLabel = new DevExpress.XtraEditors.LabelControl();
            this.scheduleSyncButton = new DevExpress.XtraEditors.SimpleButton();
            this.activityNewRecordsOnlyCheck = new DevExpress.XtraEditors.CheckEdit();
            this.enableSyncCheck = new DevExpress.XtraEditors.CheckEdit();
            this.statusLabel = new DevExpress.XtraEditors.LabelControl();
            this.activityIntervalCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.calendarCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.hintLabel = new DevExpress.XtraEditors.LabelControl();
            this.syncGroup = new DevExpress.XtraEditors.GroupControl();
            this.futureDaysCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lookupLabel = new DevExpress.XtraEditors.LabelControl();
            this.filterLabel = new DevExpress.XtraEditors.LabelControl();
            this.scheduleLabel = new DevExpress.XtraEditors.LabelControl();
            this.pastDaysCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.advancedTab = new DevExpress.XtraTab.XtraTabPage();
            this.settingsTabs = new DevExpress.XtraTab.XtraTabControl();
            this.optionsTab = new DevExpress.XtraTab.XtraTabPage();
            this.filterTab = new DevExpress.XtraTab.XtraTabPage();
            this.filterGroup = new DevExpress.XtraEditors.GroupControl();
            this.loadingBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.emptyLabel = new DevExpress.XtraEditors.LabelControl();
            this.resetConfigButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupLabel = new DevExpress.XtraEditors.LabelControl();
            this.groupCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.outlookGroup = new DevExpress.XtraEditors.GroupControl();
            this.resetButton = new DevExpress.XtraEditors.SimpleButton();
            this.contactNewRecordsOnlyCheck = new DevExpress.XtraEditors.CheckEdit();
            this.contactEnableSyncCheck = new DevExpress.XtraEditors.CheckEdit();
            this.timeoutLabel = new DevExpress.XtraEditors.LabelControl();
            this.contactIntervalCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.contactDirectionCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pathLabel = new DevExpress.XtraEditors.LabelControl();
            this.logTab = new DevExpress.XtraTab.XtraTabPage();
            this.cancelClearButton = new DevExpress.XtraEditors.SimpleButton();
            this.bottomPanel = new DevExpress.XtraEditors.PanelControl();
            this.footerGroup = new DevExpress.XtraEditors.GroupControl();
            this.clearCalendarButton = new DevExpress.XtraEditors.SimpleButton();
            this.buttonGroup = new DevExpress.XtraEditors.GroupControl();
            this.clearContactsButton = new DevExpress.XtraEditors.SimpleButton();
            this.loadingPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.logInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.applyButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.progressBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabs)).BeginInit();
            this.mainTabs.SuspendLayout();
            this.generalTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.generalGroup)).BeginInit();
            this.generalGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityNewRecordsOnlyCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enableSyncCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityIntervalCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calendarCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.syncGroup)).BeginInit();
            this.syncGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.futureDaysCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pastDaysCombo.Properties)).BeginInit();
            this.advancedTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settingsTabs)).BeginInit();
            this.settingsTabs.SuspendLayout();
            this.filterTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterGroup)).BeginInit();
            this.filterGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outlookGroup)).BeginInit();
            this.outlookGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contactNewRecordsOnlyCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactEnableSyncCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactIntervalCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactDirectionCombo.Properties)).BeginInit();
            this.logTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.footerGroup)).BeginInit();
            this.footerGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonGroup)).BeginInit();
            this.buttonGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // headerLabel
            // 
            this.headerLabel.AllowHtmlString = true;
            this.headerLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.headerLabel.Location = new System.Drawing.Point(16, 12);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(514, 13);
            this.headerLabel.TabIndex = 21;
            this.headerLabel.Text = "Synchronization settings";
            // 
            // mainTabs
            // 
            this.mainTabs.Location = new System.Drawing.Point(12, 40);
            this.mainTabs.Name = "mainTabs";
            this.mainTabs.SelectedTabPage = this.generalTab;
            this.mainTabs.Size = new System.Drawing.Size(522, 535);
            this.mainTabs.TabIndex = 22;
            this.mainTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.generalTab,
            this.advancedTab,
            this.logTab});
            // 
            // generalTab
            // 
            this.generalTab.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.generalTab.Appearance.PageClient.Options.UseBackColor = true;
            this.generalTab.Controls.Add(this.generalGroup);
            this.generalTab.Controls.Add(this.syncGroup);
            this.generalTab.Name = "generalTab";
            this.generalTab.Size = new System.Drawing.Size(520, 510);
            this.generalTab.Text = "General";
            // 
            // generalGroup
            // 
            this.generalGroup.Controls.Add(this.versionLabel);
            this.generalGroup.Controls.Add(this.scheduleSyncButton);
            this.generalGroup.Controls.Add(this.activityNewRecordsOnlyCheck);
            this.generalGroup.Controls.Add(this.enableSyncCheck);
            this.generalGroup.Controls.Add(this.statusLabel);
            this.generalGroup.Controls.Add(this.activityIntervalCombo);
            this.generalGroup.Controls.Add(this.calendarCombo);
            this.generalGroup.Controls.Add(this.hintLabel);
            this.generalGroup.Location = new System.Drawing.Point(3, 11);
            this.generalGroup.Name = "generalGroup";
            this.generalGroup.Size = new System.Drawing.Size(514, 206);
            this.generalGroup.TabIndex = 4;
            this.generalGroup.Text = "Settings";
            // 
            // versionLabel
            // 
            this.versionLabel.AllowHtmlString = true;
            this.versionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.versionLabel.Location = new System.Drawing.Point(9, 174);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(493, 13);
            this.versionLabel.TabIndex = 22;
            this.versionLabel.Text = "Version";
            // 
            // scheduleSyncButton
            // 
            this.scheduleSyncButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("scheduleSyncButton.ImageOptions.Image")));
            this.scheduleSyncButton.Location = new System.Drawing.Point(343, 29);
            this.scheduleSyncButton.Name = "scheduleSyncButton";
            this.scheduleSyncButton.Size = new System.Drawing.Size(159, 23);
            this.scheduleSyncButton.TabIndex = 5;
            this.scheduleSyncButton.Text = "Sync now";
            this.scheduleSyncButton.Click += new System.EventHandler(this.OnActivitySyncNowClick);
            // 
            // activityNewRecordsOnlyCheck
            // 
            this.activityNewRecordsOnlyCheck.Location = new System.Drawing.Point(5, 52);
            this.activityNewRecordsOnlyCheck.Name = "activityNewRecordsOnlyCheck";
            this.activityNewRecordsOnlyCheck.Properties.Caption = "Start synchronization automatically";
            this.activityNewRecordsOnlyCheck.Size = new System.Drawing.Size(449, 20);
            this.activityNewRecordsOnlyCheck.TabIndex = 3;
            // 
            // enableSyncCheck
            // 
            this.enableSyncCheck.Location = new System.Drawing.Point(5, 26);
            this.enableSyncCheck.Name = "enableSyncCheck";
            this.enableSyncCheck.Properties.Caption = "Enable synchronization";
            this.enableSyncCheck.Size = new System.Drawing.Size(195, 20);
            this.enableSyncCheck.TabIndex = 0;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(7, 81);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(69, 13);
            this.statusLabel.TabIndex = 1;
            this.statusLabel.Text = "Interval:";
            // 
            // activityIntervalCombo
            // 
            this.activityIntervalCombo.Location = new System.Drawing.Point(9, 145);
            this.activityIntervalCombo.Name = "activityIntervalCombo";
            this.activityIntervalCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.activityIntervalCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.activityIntervalCombo.Size = new System.Drawing.Size(214, 20);
            this.activityIntervalCombo.TabIndex = 2;
            // 
            // calendarCombo
            // 
            this.calendarCombo.Location = new System.Drawing.Point(7, 100);
            this.calendarCombo.Name = "calendarCombo";
            this.calendarCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.calendarCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.calendarCombo.Size = new System.Drawing.Size(214, 20);
            this.calendarCombo.TabIndex = 2;
            this.calendarCombo.SelectedIndexChanged += new System.EventHandler(this.OnCalendarDirectionChanged);
            // 
            // hintLabel
            // 
            this.hintLabel.Location = new System.Drawing.Point(7, 126);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new System.Drawing.Size(35, 13);
            this.hintLabel.TabIndex = 1;
            this.hintLabel.Text = "Folder:";
            // 
            // syncGroup
            // 
            this.syncGroup.Controls.Add(this.futureDaysCombo);
            this.syncGroup.Controls.Add(this.lookupLabel);
            this.syncGroup.Controls.Add(this.filterLabel);
            this.syncGroup.Controls.Add(this.scheduleLabel);
            this.syncGroup.Controls.Add(this.pastDaysCombo);
            this.syncGroup.Location = new System.Drawing.Point(3, 223);
            this.syncGroup.Name = "syncGroup";
            this.syncGroup.Size = new System.Drawing.Size(514, 115);
            this.syncGroup.TabIndex = 3;
            this.syncGroup.Text = "Synchronization";
            // 
            // futureDaysCombo
            // 
            this.futureDaysCombo.Location = new System.Drawing.Point(109, 81);
            this.futureDaysCombo.Name = "futureDaysCombo";
            this.futureDaysCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.futureDaysCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.futureDaysCombo.Size = new System.Drawing.Size(214, 20);
            this.futureDaysCombo.TabIndex = 5;
            // 
            // lookupLabel
            // 
            this.lookupLabel.Location = new System.Drawing.Point(7, 84);
            this.lookupLabel.Name = "lookupLabel";
            this.lookupLabel.Size = new System.Drawing.Size(75, 13);
            this.lookupLabel.TabIndex = 4;
            this.lookupLabel.Text = "Lookup:";
            // 
            // filterLabel
            // 
            this.filterLabel.Location = new System.Drawing.Point(7, 58);
            this.filterLabel.Name = "filterLabel";
            this.filterLabel.Size = new System.Drawing.Size(66, 13);
            this.filterLabel.TabIndex = 3;
            this.filterLabel.Text = "Filter:";
            // 
            // scheduleLabel
            // 
            this.scheduleLabel.Location = new System.Drawing.Point(7, 32);
            this.scheduleLabel.Name = "scheduleLabel";
            this.scheduleLabel.Size = new System.Drawing.Size(159, 13);
            this.scheduleLabel.TabIndex = 2;
            this.scheduleLabel.Text = "Schedule:";
            // 
            // pastDaysCombo
            // 
            this.pastDaysCombo.Location = new System.Drawing.Point(109, 55);
            this.pastDaysCombo.Name = "pastDaysCombo";
            this.pastDaysCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.pastDaysCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.pastDaysCombo.Size = new System.Drawing.Size(214, 20);
            this.pastDaysCombo.TabIndex = 0;
            // 
            // advancedTab
            // 
            this.advancedTab.Controls.Add(this.settingsTabs);
            this.advancedTab.Controls.Add(this.outlookGroup);
            this.advancedTab.Name = "advancedTab";
            this.advancedTab.Size = new System.Drawing.Size(520, 510);
            this.advancedTab.Text = "Advanced";
            // 
            // settingsTabs
            // 
            this.settingsTabs.Location = new System.Drawing.Point(3, 191);
            this.settingsTabs.Name = "settingsTabs";
            this.settingsTabs.SelectedTabPage = this.optionsTab;
            this.settingsTabs.Size = new System.Drawing.Size(513, 316);
            this.settingsTabs.TabIndex = 6;
            this.settingsTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.optionsTab,
            this.filterTab});
            // 
            // optionsTab
            // 
            this.optionsTab.Name = "optionsTab";
            this.optionsTab.Size = new System.Drawing.Size(511, 291);
            this.optionsTab.Text = "Options";
            // 
            // filterTab
            // 
            this.filterTab.Controls.Add(this.filterGroup);
            this.filterTab.Name = "filterTab";
            this.filterTab.Size = new System.Drawing.Size(511, 291);
            this.filterTab.Text = "Filter";
            // 
            // filterGroup
            // 
            this.filterGroup.Controls.Add(this.loadingBar);
            this.filterGroup.Controls.Add(this.emptyLabel);
            this.filterGroup.Controls.Add(this.resetConfigButton);
            this.filterGroup.Controls.Add(this.groupLabel);
            this.filterGroup.Controls.Add(this.groupCombo);
            this.filterGroup.Location = new System.Drawing.Point(3, 3);
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Size = new System.Drawing.Size(508, 306);
            this.filterGroup.TabIndex = 2;
            this.filterGroup.Text = "Mailbox";
            // 
            // loadingBar
            // 
            this.loadingBar.EditValue = 0;
            this.loadingBar.Location = new System.Drawing.Point(85, 51);
            this.loadingBar.Name = "loadingBar";
            this.loadingBar.Size = new System.Drawing.Size(352, 10);
            this.loadingBar.TabIndex = 5;
            // 
            // emptyLabel
            // 
            this.emptyLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.emptyLabel.Location = new System.Drawing.Point(12, 118);
            this.emptyLabel.Name = "emptyLabel";
            this.emptyLabel.Size = new System.Drawing.Size(486, 39);
            this.emptyLabel.TabIndex = 3;
            this.emptyLabel.Text = resources.GetString("emptyLabel.Text");
            // 
            // resetConfigButton
            // 
            this.resetConfigButton.Location = new System.Drawing.Point(12, 169);
            this.resetConfigButton.Name = "resetConfigButton";
            this.resetConfigButton.Size = new System.Drawing.Size(236, 23);
            this.resetConfigButton.TabIndex = 2;
            this.resetConfigButton.Text = "Reset configuration";
            this.resetConfigButton.Click += new System.EventHandler(this.OnResetConfigClick);
            // 
            // groupLabel
            // 
            this.groupLabel.Location = new System.Drawing.Point(10, 26);
            this.groupLabel.Name = "groupLabel";
            this.groupLabel.Size = new System.Drawing.Size(282, 13);
            this.groupLabel.TabIndex = 0;
            this.groupLabel.Text = "Mailbox:";
            // 
            // groupCombo
            // 
            this.groupCombo.Enabled = false;
            this.groupCombo.Location = new System.Drawing.Point(10, 45);
            this.groupCombo.Name = "groupCombo";
            this.groupCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupCombo.Properties.Sorted = true;
            this.groupCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.groupCombo.Size = new System.Drawing.Size(488, 20);
            this.groupCombo.TabIndex = 1;
            // 
            // outlookGroup
            // 
            this.outlookGroup.Controls.Add(this.resetButton);
            this.outlookGroup.Controls.Add(this.contactNewRecordsOnlyCheck);
            this.outlookGroup.Controls.Add(this.contactEnableSyncCheck);
            this.outlookGroup.Controls.Add(this.timeoutLabel);
            this.outlookGroup.Controls.Add(this.contactIntervalCombo);
            this.outlookGroup.Controls.Add(this.contactDirectionCombo);
            this.outlookGroup.Controls.Add(this.pathLabel);
            this.outlookGroup.Location = new System.Drawing.Point(2, 11);
            this.outlookGroup.Name = "outlookGroup";
            this.outlookGroup.Size = new System.Drawing.Size(514, 174);
            this.outlookGroup.TabIndex = 5;
            this.outlookGroup.Text = "Settings";
            // 
            // resetButton
            // 
            this.resetButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("resetButton.ImageOptions.Image")));
            this.resetButton.Location = new System.Drawing.Point(344, 29);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(159, 23);
            this.resetButton.TabIndex = 4;
            this.resetButton.Text = "Sync now";
            this.resetButton.Click += new System.EventHandler(this.OnContactSyncNowClick);
            // 
            // contactNewRecordsOnlyCheck
            // 
            this.contactNewRecordsOnlyCheck.Location = new System.Drawing.Point(5, 52);
            this.contactNewRecordsOnlyCheck.Name = "contactNewRecordsOnlyCheck";
            this.contactNewRecordsOnlyCheck.Properties.Caption = "Include archived items";
            this.contactNewRecordsOnlyCheck.Size = new System.Drawing.Size(449, 20);
            this.contactNewRecordsOnlyCheck.TabIndex = 3;
            // 
            // contactEnableSyncCheck
            // 
            this.contactEnableSyncCheck.Location = new System.Drawing.Point(5, 26);
            this.contactEnableSyncCheck.Name = "contactEnableSyncCheck";
            this.contactEnableSyncCheck.Properties.Caption = "Ask for confirmation";
            this.contactEnableSyncCheck.Size = new System.Drawing.Size(195, 20);
            this.contactEnableSyncCheck.TabIndex = 0;
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.Location = new System.Drawing.Point(5, 78);
            this.timeoutLabel.Name = "timeoutLabel";
            this.timeoutLabel.Size = new System.Drawing.Size(69, 13);
            this.timeoutLabel.TabIndex = 1;
            this.timeoutLabel.Text = "Interval:";
            // 
            // contactIntervalCombo
            // 
            this.contactIntervalCombo.Location = new System.Drawing.Point(5, 142);
            this.contactIntervalCombo.Name = "contactIntervalCombo";
            this.contactIntervalCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.contactIntervalCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.contactIntervalCombo.Size = new System.Drawing.Size(214, 20);
            this.contactIntervalCombo.TabIndex = 2;
            // 
            // contactDirectionCombo
            // 
            this.contactDirectionCombo.Location = new System.Drawing.Point(5, 97);
            this.contactDirectionCombo.Name = "contactDirectionCombo";
            this.contactDirectionCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.contactDirectionCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.contactDirectionCombo.Size = new System.Drawing.Size(214, 20);
            this.contactDirectionCombo.TabIndex = 2;
            this.contactDirectionCombo.SelectedIndexChanged += new System.EventHandler(this.OnContactDirectionChanged);
            // 
            // pathLabel
            // 
            this.pathLabel.Location = new System.Drawing.Point(5, 123);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new System.Drawing.Size(35, 13);
            this.pathLabel.TabIndex = 1;
            this.pathLabel.Text = "Folder:";
            // 
            // logTab
            // 
            this.logTab.Controls.Add(this.cancelClearButton);
            this.logTab.Controls.Add(this.bottomPanel);
            this.logTab.Controls.Add(this.loadingPanel);
            this.logTab.Controls.Add(this.logInfoLabel);
            this.logTab.Name = "logTab";
            this.logTab.Size = new System.Drawing.Size(520, 510);
            this.logTab.Text = "Log";
            // 
            // cancelClearButton
            // 
            this.cancelClearButton.Location = new System.Drawing.Point(201, 277);
            this.cancelClearButton.Name = "cancelClearButton";
            this.cancelClearButton.Size = new System.Drawing.Size(75, 23);
            this.cancelClearButton.TabIndex = 5;
            this.cancelClearButton.Text = "Close";
            this.cancelClearButton.Visible = false;
            this.cancelClearButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // bottomPanel
            // 
            this.bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bottomPanel.Controls.Add(this.footerGroup);
            this.bottomPanel.Controls.Add(this.buttonGroup);
            this.bottomPanel.Location = new System.Drawing.Point(70, 73);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(369, 115);
            this.bottomPanel.TabIndex = 4;
            // 
            // footerGroup
            // 
            this.footerGroup.Controls.Add(this.clearCalendarButton);
            this.footerGroup.Location = new System.Drawing.Point(10, 5);
            this.footerGroup.Name = "footerGroup";
            this.footerGroup.Size = new System.Drawing.Size(170, 100);
            this.footerGroup.TabIndex = 0;
            this.footerGroup.Text = "Files";
            // 
            // clearCalendarButton
            // 
            this.clearCalendarButton.Location = new System.Drawing.Point(5, 44);
            this.clearCalendarButton.Name = "clearCalendarButton";
            this.clearCalendarButton.Size = new System.Drawing.Size(160, 23);
            this.clearCalendarButton.TabIndex = 0;
            this.clearCalendarButton.Text = "Browse...";
            this.clearCalendarButton.Click += new System.EventHandler(this.OnClearCalendarClick);
            // 
            // buttonGroup
            // 
            this.buttonGroup.Controls.Add(this.clearContactsButton);
            this.buttonGroup.Location = new System.Drawing.Point(186, 5);
            this.buttonGroup.Name = "buttonGroup";
            this.buttonGroup.Size = new System.Drawing.Size(172, 100);
            this.buttonGroup.TabIndex = 2;
            this.buttonGroup.Text = "Test";
            // 
            // clearContactsButton
            // 
            this.clearContactsButton.Location = new System.Drawing.Point(5, 44);
            this.clearContactsButton.Name = "clearContactsButton";
            this.clearContactsButton.Size = new System.Drawing.Size(162, 23);
            this.clearContactsButton.TabIndex = 0;
            this.clearContactsButton.Text = "Run test";
            this.clearContactsButton.Click += new System.EventHandler(this.OnClearContactsClick);
            // 
            // loadingPanel
            // 
            this.loadingPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.loadingPanel.Appearance.Options.UseBackColor = true;
            this.loadingPanel.Caption = "Please wait";
            this.loadingPanel.Description = "Loading...";
            this.loadingPanel.Location = new System.Drawing.Point(147, 205);
            this.loadingPanel.Name = "loadingPanel";
            this.loadingPanel.Size = new System.Drawing.Size(246, 66);
            this.loadingPanel.TabIndex = 3;
            this.loadingPanel.Text = "loadingPanel";
            this.loadingPanel.Visible = false;
            // 
            // logInfoLabel
            // 
            this.logInfoLabel.AllowHtmlString = true;
            this.logInfoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.logInfoLabel.Location = new System.Drawing.Point(3, 16);
            this.logInfoLabel.Name = "logInfoLabel";
            this.logInfoLabel.Size = new System.Drawing.Size(514, 26);
            this.logInfoLabel.TabIndex = 1;
            this.logInfoLabel.Text = "Log";
            // 
            // applyButton
            // 
            this.applyButton.Appearance.BackColor = System.Drawing.Color.LightGreen;
            this.applyButton.Appearance.Options.UseBackColor = true;
            this.applyButton.Location = new System.Drawing.Point(377, 581);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 23;
            this.applyButton.Text = "OK";
            this.applyButton.Click += new System.EventHandler(this.SaveSettingsClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(458, 581);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 24;
            this.cancelButton.Text = "Close";
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Click += new System.EventHandler(this.OnCloseButtonClick);
            // 
            // progressBar
            // 
            this.progressBar.EditValue = 0;
            this.progressBar.Location = new System.Drawing.Point(13, 580);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(514, 24);
            this.progressBar.TabIndex = 6;
            // 
            // SyncSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 616);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.mainTabs);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Image = global::BrataVik.OutlookAddin.Properties.Resources.AppIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sync settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabs)).EndInit();
            this.mainTabs.ResumeLayout(false);
            this.generalTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.generalGroup)).EndInit();
            this.generalGroup.ResumeLayout(false);
            this.generalGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityNewRecordsOnlyCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enableSyncCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityIntervalCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calendarCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.syncGroup)).EndInit();
            this.syncGroup.ResumeLayout(false);
            this.syncGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.futureDaysCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pastDaysCombo.Properties)).EndInit();
            this.advancedTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.settingsTabs)).EndInit();
            this.settingsTabs.ResumeLayout(false);
            this.filterTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.filterGroup)).EndInit();
            this.filterGroup.ResumeLayout(false);
            this.filterGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outlookGroup)).EndInit();
            this.outlookGroup.ResumeLayout(false);
            this.outlookGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contactNewRecordsOnlyCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactEnableSyncCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactIntervalCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactDirectionCombo.Properties)).EndInit();
            this.logTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.footerGroup)).EndInit();
            this.footerGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonGroup)).EndInit();
            this.buttonGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
