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
            this.autoStartCheck = new DevExpress.XtraEditors.CheckEdit();
            this.enableSyncCheck = new DevExpress.XtraEditors.CheckEdit();
            this.statusLabel = new DevExpress.XtraEditors.LabelControl();
            this.calendarCombo2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.calendarCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.hintLabel = new DevExpress.XtraEditors.LabelControl();
            this.syncGroup = new DevExpress.XtraEditors.GroupControl();
            this.intervalCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lookupLabel = new DevExpress.XtraEditors.LabelControl();
            this.filterLabel = new DevExpress.XtraEditors.LabelControl();
            this.scheduleLabel = new DevExpress.XtraEditors.LabelControl();
            this.logCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.advancedTab = new DevExpress.XtraTab.XtraTabPage();
            this.settingsTabs = new DevExpress.XtraTab.XtraTabControl();
            this.optionsTab = new DevExpress.XtraTab.XtraTabPage();
            this.filterTab = new DevExpress.XtraTab.XtraTabPage();
            this.filterGroup = new DevExpress.XtraEditors.GroupControl();
            this.loadingBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.emptyLabel = new DevExpress.XtraEditors.LabelControl();
            this.resetConfigButton = new DevExpress.XtraEditors.SimpleButton();
            this.mailboxLabel = new DevExpress.XtraEditors.LabelControl();
            this.mailboxCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.outlookGroup = new DevExpress.XtraEditors.GroupControl();
            this.resetButton = new DevExpress.XtraEditors.SimpleButton();
            this.includeArchivedCheck = new DevExpress.XtraEditors.CheckEdit();
            this.confirmCheck = new DevExpress.XtraEditors.CheckEdit();
            this.timeoutLabel = new DevExpress.XtraEditors.LabelControl();
            this.languageCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dateRangeCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pathLabel = new DevExpress.XtraEditors.LabelControl();
            this.logTab = new DevExpress.XtraTab.XtraTabPage();
            this.refreshButton = new DevExpress.XtraEditors.SimpleButton();
            this.bottomPanel = new DevExpress.XtraEditors.PanelControl();
            this.footerGroup = new DevExpress.XtraEditors.GroupControl();
            this.browseButton = new DevExpress.XtraEditors.SimpleButton();
            this.buttonGroup = new DevExpress.XtraEditors.GroupControl();
            this.testButton = new DevExpress.XtraEditors.SimpleButton();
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
            ((System.ComponentModel.ISupportInitialize)(this.autoStartCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enableSyncCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calendarCombo2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calendarCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.syncGroup)).BeginInit();
            this.syncGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.intervalCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logCombo.Properties)).BeginInit();
            this.advancedTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settingsTabs)).BeginInit();
            this.settingsTabs.SuspendLayout();
            this.filterTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterGroup)).BeginInit();
            this.filterGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mailboxCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outlookGroup)).BeginInit();
            this.outlookGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.includeArchivedCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.languageCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCombo.Properties)).BeginInit();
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
            this.generalGroup.Controls.Add(this.autoStartCheck);
            this.generalGroup.Controls.Add(this.enableSyncCheck);
            this.generalGroup.Controls.Add(this.statusLabel);
            this.generalGroup.Controls.Add(this.calendarCombo2);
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
            this.scheduleSyncButton.Click += new System.EventHandler(this.OnScheduleSyncClick);
            // 
            // autoStartCheck
            // 
            this.autoStartCheck.Location = new System.Drawing.Point(5, 52);
            this.autoStartCheck.Name = "autoStartCheck";
            this.autoStartCheck.Properties.Caption = "Start synchronization automatically";
            this.autoStartCheck.Size = new System.Drawing.Size(449, 20);
            this.autoStartCheck.TabIndex = 3;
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
            // calendarCombo2
            // 
            this.calendarCombo2.Location = new System.Drawing.Point(9, 145);
            this.calendarCombo2.Name = "calendarCombo2";
            this.calendarCombo2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.calendarCombo2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.calendarCombo2.Size = new System.Drawing.Size(214, 20);
            this.calendarCombo2.TabIndex = 2;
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
            this.calendarCombo.SelectedIndexChanged += new System.EventHandler(this.OnValidateSettings);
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
            this.syncGroup.Controls.Add(this.intervalCombo);
            this.syncGroup.Controls.Add(this.lookupLabel);
            this.syncGroup.Controls.Add(this.filterLabel);
            this.syncGroup.Controls.Add(this.scheduleLabel);
            this.syncGroup.Controls.Add(this.logCombo);
            this.syncGroup.Location = new System.Drawing.Point(3, 223);
            this.syncGroup.Name = "syncGroup";
            this.syncGroup.Size = new System.Drawing.Size(514, 115);
            this.syncGroup.TabIndex = 3;
            this.syncGroup.Text = "Synchronization";
            // 
            // intervalCombo
            // 
            this.intervalCombo.Location = new System.Drawing.Point(109, 81);
            this.intervalCombo.Name = "intervalCombo";
            this.intervalCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.intervalCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.intervalCombo.Size = new System.Drawing.Size(214, 20);
            this.intervalCombo.TabIndex = 5;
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
            // logCombo
            // 
            this.logCombo.Location = new System.Drawing.Point(109, 55);
            this.logCombo.Name = "logCombo";
            this.logCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.logCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.logCombo.Size = new System.Drawing.Size(214, 20);
            this.logCombo.TabIndex = 0;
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
            this.filterGroup.Controls.Add(this.mailboxLabel);
            this.filterGroup.Controls.Add(this.mailboxCombo);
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
            // mailboxLabel
            // 
            this.mailboxLabel.Location = new System.Drawing.Point(10, 26);
            this.mailboxLabel.Name = "mailboxLabel";
            this.mailboxLabel.Size = new System.Drawing.Size(282, 13);
            this.mailboxLabel.TabIndex = 0;
            this.mailboxLabel.Text = "Mailbox:";
            // 
            // mailboxCombo
            // 
            this.mailboxCombo.Enabled = false;
            this.mailboxCombo.Location = new System.Drawing.Point(10, 45);
            this.mailboxCombo.Name = "mailboxCombo";
            this.mailboxCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.mailboxCombo.Properties.Sorted = true;
            this.mailboxCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.mailboxCombo.Size = new System.Drawing.Size(488, 20);
            this.mailboxCombo.TabIndex = 1;
            // 
            // outlookGroup
            // 
            this.outlookGroup.Controls.Add(this.resetButton);
            this.outlookGroup.Controls.Add(this.includeArchivedCheck);
            this.outlookGroup.Controls.Add(this.confirmCheck);
            this.outlookGroup.Controls.Add(this.timeoutLabel);
            this.outlookGroup.Controls.Add(this.languageCombo);
            this.outlookGroup.Controls.Add(this.dateRangeCombo);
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
            this.resetButton.Click += new System.EventHandler(this.OnSyncNowClick);
            // 
            // includeArchivedCheck
            // 
            this.includeArchivedCheck.Location = new System.Drawing.Point(5, 52);
            this.includeArchivedCheck.Name = "includeArchivedCheck";
            this.includeArchivedCheck.Properties.Caption = "Include archived items";
            this.includeArchivedCheck.Size = new System.Drawing.Size(449, 20);
            this.includeArchivedCheck.TabIndex = 3;
            // 
            // confirmCheck
            // 
            this.confirmCheck.Location = new System.Drawing.Point(5, 26);
            this.confirmCheck.Name = "confirmCheck";
            this.confirmCheck.Properties.Caption = "Ask for confirmation";
            this.confirmCheck.Size = new System.Drawing.Size(195, 20);
            this.confirmCheck.TabIndex = 0;
            // 
            // timeoutLabel
            // 
            this.timeoutLabel.Location = new System.Drawing.Point(5, 78);
            this.timeoutLabel.Name = "timeoutLabel";
            this.timeoutLabel.Size = new System.Drawing.Size(69, 13);
            this.timeoutLabel.TabIndex = 1;
            this.timeoutLabel.Text = "Interval:";
            // 
            // languageCombo
            // 
            this.languageCombo.Location = new System.Drawing.Point(5, 142);
            this.languageCombo.Name = "languageCombo";
            this.languageCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.languageCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.languageCombo.Size = new System.Drawing.Size(214, 20);
            this.languageCombo.TabIndex = 2;
            // 
            // dateRangeCombo
            // 
            this.dateRangeCombo.Location = new System.Drawing.Point(5, 97);
            this.dateRangeCombo.Name = "dateRangeCombo";
            this.dateRangeCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateRangeCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.dateRangeCombo.Size = new System.Drawing.Size(214, 20);
            this.dateRangeCombo.TabIndex = 2;
            this.dateRangeCombo.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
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
            this.logTab.Controls.Add(this.refreshButton);
            this.logTab.Controls.Add(this.bottomPanel);
            this.logTab.Controls.Add(this.loadingPanel);
            this.logTab.Controls.Add(this.logInfoLabel);
            this.logTab.Name = "logTab";
            this.logTab.Size = new System.Drawing.Size(520, 510);
            this.logTab.Text = "Log";
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(201, 277);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 5;
            this.refreshButton.Text = "Close";
            this.refreshButton.Visible = false;
            this.refreshButton.Click += new System.EventHandler(this.OnCancelClick);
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
            this.footerGroup.Controls.Add(this.browseButton);
            this.footerGroup.Location = new System.Drawing.Point(10, 5);
            this.footerGroup.Name = "footerGroup";
            this.footerGroup.Size = new System.Drawing.Size(170, 100);
            this.footerGroup.TabIndex = 0;
            this.footerGroup.Text = "Files";
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(5, 44);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(160, 23);
            this.browseButton.TabIndex = 0;
            this.browseButton.Text = "Browse...";
            this.browseButton.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // buttonGroup
            // 
            this.buttonGroup.Controls.Add(this.testButton);
            this.buttonGroup.Location = new System.Drawing.Point(186, 5);
            this.buttonGroup.Name = "buttonGroup";
            this.buttonGroup.Size = new System.Drawing.Size(172, 100);
            this.buttonGroup.TabIndex = 2;
            this.buttonGroup.Text = "Test";
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(5, 44);
            this.testButton.Name = "testButton";
            this.testButton.Size = new System.Drawing.Size(162, 23);
            this.testButton.TabIndex = 0;
            this.testButton.Text = "Run test";
            this.testButton.Click += new System.EventHandler(this.OnStartSyncClick);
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
            this.cancelButton.Click += new System.EventHandler(this.OnFormLoad);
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
            this.Load += new System.EventHandler(this.OnFormLoad2);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabs)).EndInit();
            this.mainTabs.ResumeLayout(false);
            this.generalTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.generalGroup)).EndInit();
            this.generalGroup.ResumeLayout(false);
            this.generalGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoStartCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enableSyncCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calendarCombo2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calendarCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.syncGroup)).EndInit();
            this.syncGroup.ResumeLayout(false);
            this.syncGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.intervalCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logCombo.Properties)).EndInit();
            this.advancedTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.settingsTabs)).EndInit();
            this.settingsTabs.ResumeLayout(false);
            this.filterTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.filterGroup)).EndInit();
            this.filterGroup.ResumeLayout(false);
            this.filterGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mailboxCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outlookGroup)).EndInit();
            this.outlookGroup.ResumeLayout(false);
            this.outlookGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.includeArchivedCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.languageCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeCombo.Properties)).EndInit();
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
