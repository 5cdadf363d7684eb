using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace BrataVik.OutlookPlugin
{
    public partial class ContactFieldMapperForm : DevExpress.XtraEditors.XtraForm
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ContactFieldMapperForm));
            this.mappingGrid = new System.Windows.Forms.DataGridView();
            this.outlookFieldColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actFieldColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dupeCheckColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.titleLabel = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.mappingGroup = new DevExpress.XtraEditors.GroupControl();
            this.optionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.hintLabel = new DevExpress.XtraEditors.LabelControl();
            this.overwriteCombo = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.fieldsTab = new System.Windows.Forms.TabPage();
            this.activityTab = new System.Windows.Forms.TabPage();
            this.activityGroup = new DevExpress.XtraEditors.GroupControl();
            this.attachEmailCheck = new DevExpress.XtraEditors.CheckEdit();
            this.activityLabel = new DevExpress.XtraEditors.LabelControl();
            this.activityCombo = new System.Windows.Forms.ComboBox();
            this.historyTab = new System.Windows.Forms.TabPage();
            this.historyGroup = new DevExpress.XtraEditors.GroupControl();
            this.historyLabel = new DevExpress.XtraEditors.LabelControl();
            this.historyCombo = new System.Windows.Forms.ComboBox();
            this.opportunityTab = new System.Windows.Forms.TabPage();
            this.daysInFutureLabel = new DevExpress.XtraEditors.LabelControl();
            this.closeDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.spnCloseDate = new DevExpress.XtraEditors.SpinEdit();
            this.cbProduct = new DevExpress.XtraEditors.ComboBoxEdit();
            this.productLabel = new DevExpress.XtraEditors.LabelControl();
            this.quantityLabel = new DevExpress.XtraEditors.LabelControl();
            this.spnQuantity = new DevExpress.XtraEditors.SpinEdit();
            this.processLabel = new DevExpress.XtraEditors.LabelControl();
            this.cbProcess = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbStage = new DevExpress.XtraEditors.ComboBoxEdit();
            this.stageLabel = new DevExpress.XtraEditors.LabelControl();
            this.opportunityDefaultsLabel = new DevExpress.XtraEditors.LabelControl();
            this.exclusionTab = new System.Windows.Forms.TabPage();
            this.exclusionGroup = new DevExpress.XtraEditors.GroupControl();
            this.exclusionValueBox = new System.Windows.Forms.TextBox();
            this.exclusionFieldCombo = new System.Windows.Forms.ComboBox();
            this.noteLabel = new DevExpress.XtraEditors.LabelControl();
            this.exclusionValueLabel = new DevExpress.XtraEditors.LabelControl();
            this.exclusionFieldLabel = new DevExpress.XtraEditors.LabelControl();
            this.helpAssistant = new DevExpress.XtraBars.FormAssistant();
            this.autoCreateCheck = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingGroup)).BeginInit();
            this.mappingGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroup)).BeginInit();
            this.optionsGroup.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.fieldsTab.SuspendLayout();
            this.activityTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityGroup)).BeginInit();
            this.activityGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachEmailCheck.Properties)).BeginInit();
            this.historyTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyGroup)).BeginInit();
            this.historyGroup.SuspendLayout();
            this.opportunityTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnCloseDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProduct.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnQuantity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProcess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbStage.Properties)).BeginInit();
            this.exclusionTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exclusionGroup)).BeginInit();
            this.exclusionGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoCreateCheck.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // mappingGrid
            // 
            this.mappingGrid.AllowUserToAddRows = false;
            this.mappingGrid.AllowUserToDeleteRows = false;
            this.mappingGrid.AllowUserToOrderColumns = true;
            this.mappingGrid.AllowUserToResizeRows = false;
            this.mappingGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mappingGrid.BackgroundColor = System.Drawing.Color.White;
            this.mappingGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mappingGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mappingGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.outlookFieldColumn,
            this.actFieldColumn,
            this.dupeCheckColumn});
            this.mappingGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.mappingGrid.Location = new System.Drawing.Point(6, 42);
            this.mappingGrid.MultiSelect = false;
            this.mappingGrid.Name = "dgvData";
            this.mappingGrid.RowHeadersVisible = false;
            this.mappingGrid.Size = new System.Drawing.Size(554, 328);
            this.mappingGrid.TabIndex = 0;
            this.mappingGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            // 
            // outlookFieldColumn
            // 
            this.outlookFieldColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.outlookFieldColumn.HeaderText = GetLookupValue(8184);
            this.outlookFieldColumn.Name = "propertyName";
            this.outlookFieldColumn.ReadOnly = true;
            this.outlookFieldColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // actFieldColumn
            // 
            this.actFieldColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.actFieldColumn.HeaderText = "Outlook property";
            this.actFieldColumn.Name = "outlookProperty";
            this.actFieldColumn.Sorted = true;
            // 
            // dupeCheckColumn
            // 
            this.dupeCheckColumn.HeaderText = "Write";
            this.dupeCheckColumn.Name = "writeProperty";
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(6, 26);
            this.titleLabel.Name = GetLookupValue(8360);
            this.titleLabel.Size = new System.Drawing.Size(315, 13);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = GetLookupValue(8424);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Appearance.BackColor = System.Drawing.Color.YellowGreen;
            this.btnOK.Appearance.Options.UseBackColor = true;
            this.btnOK.Location = new System.Drawing.Point(442, 523);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.simpleButtonOK_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(523, 523);
            this.cancelButton.Name = "btnCancel";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // mappingGroup
            // 
            this.mappingGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mappingGroup.Controls.Add(this.titleLabel);
            this.mappingGroup.Controls.Add(this.mappingGrid);
            this.mappingGroup.Location = new System.Drawing.Point(6, 6);
            this.mappingGroup.Name = GetLookupValue(8578);
            this.mappingGroup.Size = new System.Drawing.Size(570, 376);
            this.mappingGroup.TabIndex = 4;
            this.mappingGroup.Text = GetLookupValue(8610);
            // 
            // optionsGroup
            // 
            this.optionsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsGroup.Controls.Add(this.hintLabel);
            this.optionsGroup.Controls.Add(this.overwriteCombo);
            this.optionsGroup.Location = new System.Drawing.Point(6, 388);
            this.optionsGroup.Name = GetLookupValue(8640);
            this.optionsGroup.Size = new System.Drawing.Size(570, 64);
            this.optionsGroup.TabIndex = 5;
            this.optionsGroup.Text = GetLookupValue(8682);
            // 
            // hintLabel
            // 
            this.hintLabel.Location = new System.Drawing.Point(12, 35);
            this.hintLabel.Name = GetLookupValue(8722);
            this.hintLabel.Size = new System.Drawing.Size(130, 13);
            this.hintLabel.TabIndex = 1;
            this.hintLabel.Text = GetLookupValue(8774);
            // 
            // overwriteCombo
            // 
            this.overwriteCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.overwriteCombo.FormattingEnabled = true;
            this.overwriteCombo.Location = new System.Drawing.Point(176, 32);
            this.overwriteCombo.Name = GetLookupValue(8832);
            this.overwriteCombo.Size = new System.Drawing.Size(326, 21);
            this.overwriteCombo.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.fieldsTab);
            this.tabControl1.Controls.Add(this.activityTab);
            this.tabControl1.Controls.Add(this.historyTab);
            this.tabControl1.Controls.Add(this.opportunityTab);
            this.tabControl1.Controls.Add(this.exclusionTab);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(590, 487);
            this.tabControl1.TabIndex = 2;
            // 
            // fieldsTab
            // 
            this.fieldsTab.BackColor = System.Drawing.Color.White;
            this.fieldsTab.Controls.Add(this.mappingGroup);
            this.fieldsTab.Controls.Add(this.optionsGroup);
            this.fieldsTab.Location = new System.Drawing.Point(4, 22);
            this.fieldsTab.Name = GetLookupValue(8896);
            this.fieldsTab.Padding = new System.Windows.Forms.Padding(3);
            this.fieldsTab.Size = new System.Drawing.Size(582, 461);
            this.fieldsTab.TabIndex = 0;
            this.fieldsTab.Text = GetLookupValue(8942);
            // 
            // activityTab
            // 
            this.activityTab.BackColor = System.Drawing.Color.White;
            this.activityTab.Controls.Add(this.activityGroup);
            this.activityTab.Location = new System.Drawing.Point(4, 22);
            this.activityTab.Name = GetLookupValue(8988);
            this.activityTab.Padding = new System.Windows.Forms.Padding(3);
            this.activityTab.Size = new System.Drawing.Size(582, 461);
            this.activityTab.TabIndex = 1;
            this.activityTab.Text = GetLookupValue(9028);
            // 
            // activityGroup
            // 
            this.activityGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.activityGroup.Controls.Add(this.autoCreateCheck);
            this.activityGroup.Controls.Add(this.attachEmailCheck);
            this.activityGroup.Controls.Add(this.activityLabel);
            this.activityGroup.Controls.Add(this.activityCombo);
            this.activityGroup.Location = new System.Drawing.Point(6, 6);
            this.activityGroup.Name = GetLookupValue(9066);
            this.activityGroup.Size = new System.Drawing.Size(570, 123);
            this.activityGroup.TabIndex = 17;
            this.activityGroup.Text = GetLookupValue(9028);
            // 
            // attachEmailCheck
            // 
            this.attachEmailCheck.Location = new System.Drawing.Point(9, 84);
            this.attachEmailCheck.Name = GetLookupValue(9106);
            this.attachEmailCheck.Properties.Caption = GetLookupValue(9158);
            this.attachEmailCheck.Size = new System.Drawing.Size(440, 20);
            this.attachEmailCheck.TabIndex = 3;
            // 
            // activityLabel
            // 
            this.activityLabel.Location = new System.Drawing.Point(6, 27);
            this.activityLabel.Name = GetLookupValue(9224);
            this.activityLabel.Size = new System.Drawing.Size(64, 13);
            this.activityLabel.TabIndex = 1;
            this.activityLabel.Text = GetLookupValue(9266);
            // 
            // activityCombo
            // 
            this.activityCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.activityCombo.FormattingEnabled = true;
            this.activityCombo.Items.AddRange(new object[] {
            GetLookupValue(9298),
            GetLookupValue(9338),
            GetLookupValue(9388)});
            this.activityCombo.Location = new System.Drawing.Point(93, 24);
            this.activityCombo.Name = GetLookupValue(9464);
            this.activityCombo.Size = new System.Drawing.Size(310, 21);
            this.activityCombo.Sorted = true;
            this.activityCombo.TabIndex = 0;
            // 
            // historyTab
            // 
            this.historyTab.BackColor = System.Drawing.SystemColors.Control;
            this.historyTab.Controls.Add(this.historyGroup);
            this.historyTab.Location = new System.Drawing.Point(4, 22);
            this.historyTab.Name = GetLookupValue(9496);
            this.historyTab.Size = new System.Drawing.Size(582, 461);
            this.historyTab.TabIndex = 2;
            this.historyTab.Text = GetLookupValue(9544);
            // 
            // historyGroup
            // 
            this.historyGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.historyGroup.Controls.Add(this.historyLabel);
            this.historyGroup.Controls.Add(this.historyCombo);
            this.historyGroup.Location = new System.Drawing.Point(3, 14);
            this.historyGroup.Name = GetLookupValue(9580);
            this.historyGroup.Size = new System.Drawing.Size(570, 66);
            this.historyGroup.TabIndex = 0;
            this.historyGroup.Text = GetLookupValue(9620);
            this.historyGroup.Enter += new System.EventHandler(this.historyGroup_Enter);
            // 
            // historyLabel
            // 
            this.historyLabel.Location = new System.Drawing.Point(6, 30);
            this.historyLabel.Name = GetLookupValue(9674);
            this.historyLabel.Size = new System.Drawing.Size(62, 13);
            this.historyLabel.TabIndex = 1;
            this.historyLabel.Text = GetLookupValue(6386);
            // 
            // historyCombo
            // 
            this.historyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.historyCombo.FormattingEnabled = true;
            this.historyCombo.Location = new System.Drawing.Point(106, 27);
            this.historyCombo.Name = GetLookupValue(9706);
            this.historyCombo.Size = new System.Drawing.Size(318, 21);
            this.historyCombo.Sorted = true;
            this.historyCombo.TabIndex = 0;
            // 
            // opportunityTab
            // 
            this.opportunityTab.Controls.Add(this.daysInFutureLabel);
            this.opportunityTab.Controls.Add(this.closeDateLabel);
            this.opportunityTab.Controls.Add(this.spnCloseDate);
            this.opportunityTab.Controls.Add(this.cbProduct);
            this.opportunityTab.Controls.Add(this.productLabel);
            this.opportunityTab.Controls.Add(this.quantityLabel);
            this.opportunityTab.Controls.Add(this.spnQuantity);
            this.opportunityTab.Controls.Add(this.processLabel);
            this.opportunityTab.Controls.Add(this.cbProcess);
            this.opportunityTab.Controls.Add(this.cbStage);
            this.opportunityTab.Controls.Add(this.stageLabel);
            this.opportunityTab.Controls.Add(this.opportunityDefaultsLabel);
            this.opportunityTab.Location = new System.Drawing.Point(4, 22);
            this.opportunityTab.Name = GetLookupValue(9748);
            this.opportunityTab.Padding = new System.Windows.Forms.Padding(3);
            this.opportunityTab.Size = new System.Drawing.Size(582, 461);
            this.opportunityTab.TabIndex = 4;
            this.opportunityTab.Text = GetLookupValue(9768);
            this.opportunityTab.UseVisualStyleBackColor = true;
            // 
            // daysInFutureLabel
            // 
            this.daysInFutureLabel.Location = new System.Drawing.Point(112, 277);
            this.daysInFutureLabel.Name = GetLookupValue(9812);
            this.daysInFutureLabel.Size = new System.Drawing.Size(63, 13);
            this.daysInFutureLabel.TabIndex = 17;
            this.daysInFutureLabel.Text = GetLookupValue(9828);
            // 
            // closeDateLabel
            // 
            this.closeDateLabel.Location = new System.Drawing.Point(6, 254);
            this.closeDateLabel.Name = "label3";
            this.closeDateLabel.Size = new System.Drawing.Size(101, 13);
            this.closeDateLabel.TabIndex = 16;
            this.closeDateLabel.Text = "Manual assignment:";
            // 
            // spnCloseDate
            // 
            this.spnCloseDate.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spnCloseDate.Location = new System.Drawing.Point(6, 274);
            this.spnCloseDate.Name = "spnCloseDate";
            this.spnCloseDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spnCloseDate.Properties.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.spnCloseDate.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spnCloseDate.Size = new System.Drawing.Size(100, 20);
            this.spnCloseDate.TabIndex = 15;
            // 
            // cbProduct
            // 
            this.cbProduct.Location = new System.Drawing.Point(6, 160);
            this.cbProduct.Name = "cbProduct";
            this.cbProduct.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbProduct.Properties.PopupFormSize = new System.Drawing.Size(415, 0);
            this.cbProduct.Properties.Sorted = true;
            this.cbProduct.Size = new System.Drawing.Size(415, 20);
            this.cbProduct.TabIndex = 13;
            this.cbProduct.SelectedIndexChanged += new System.EventHandler(this.cbProduct_SelectedIndexChanged);
            // 
            // productLabel
            // 
            this.productLabel.Location = new System.Drawing.Point(3, 141);
            this.productLabel.Name = GetLookupValue(9970);
            this.productLabel.Size = new System.Drawing.Size(37, 13);
            this.productLabel.TabIndex = 14;
            this.productLabel.Text = GetLookupValue(9986);
            // 
            // quantityLabel
            // 
            this.quantityLabel.Location = new System.Drawing.Point(6, 194);
            this.quantityLabel.Name = GetLookupValue(10004);
            this.quantityLabel.Size = new System.Drawing.Size(39, 13);
            this.quantityLabel.TabIndex = 12;
            this.quantityLabel.Text = GetLookupValue(10020);
            // 
            // spnQuantity
            // 
            this.spnQuantity.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spnQuantity.Location = new System.Drawing.Point(6, 213);
            this.spnQuantity.Name = "spnQuantity";
            this.spnQuantity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spnQuantity.Properties.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.spnQuantity.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spnQuantity.Size = new System.Drawing.Size(100, 20);
            this.spnQuantity.TabIndex = 11;
            // 
            // processLabel
            // 
            this.processLabel.Location = new System.Drawing.Point(3, 45);
            this.processLabel.Name = GetLookupValue(10066);
            this.processLabel.Size = new System.Drawing.Size(38, 13);
            this.processLabel.TabIndex = 9;
            this.processLabel.Text = GetLookupValue(10082);
            // 
            // cbProcess
            // 
            this.cbProcess.Location = new System.Drawing.Point(6, 64);
            this.cbProcess.Name = "cbProcess";
            this.cbProcess.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbProcess.Properties.Sorted = true;
            this.cbProcess.Size = new System.Drawing.Size(415, 20);
            this.cbProcess.TabIndex = 1;
            this.cbProcess.SelectedIndexChanged += new System.EventHandler(this.cbProcess_SelectedIndexChanged);
            // 
            // cbStage
            // 
            this.cbStage.Location = new System.Drawing.Point(6, 109);
            this.cbStage.Name = "cbStage";
            this.cbStage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbStage.Properties.Sorted = true;
            this.cbStage.Size = new System.Drawing.Size(415, 20);
            this.cbStage.TabIndex = 2;
            // 
            // stageLabel
            // 
            this.stageLabel.Location = new System.Drawing.Point(3, 90);
            this.stageLabel.Name = "lblLabel";
            this.stageLabel.Size = new System.Drawing.Size(28, 13);
            this.stageLabel.TabIndex = 10;
            this.stageLabel.Text = "Label";
            // 
            // opportunityDefaultsLabel
            // 
            this.opportunityDefaultsLabel.Location = new System.Drawing.Point(6, 15);
            this.opportunityDefaultsLabel.Name = "lblEmailFieldDescription";
            this.opportunityDefaultsLabel.Size = new System.Drawing.Size(320, 13);
            this.opportunityDefaultsLabel.TabIndex = 6;
            this.opportunityDefaultsLabel.Text = "EntryID (The Outlook Default value \"Entry ID\" is used in the background here)";
            // 
            // exclusionTab
            // 
            this.exclusionTab.BackColor = System.Drawing.Color.White;
            this.exclusionTab.Controls.Add(this.exclusionGroup);
            this.exclusionTab.Location = new System.Drawing.Point(4, 22);
            this.exclusionTab.Name = GetLookupValue(10310);
            this.exclusionTab.Padding = new System.Windows.Forms.Padding(3);
            this.exclusionTab.Size = new System.Drawing.Size(582, 461);
            this.exclusionTab.TabIndex = 3;
            this.exclusionTab.Text = GetLookupValue(10330);
            // 
            // exclusionGroup
            // 
            this.exclusionGroup.Controls.Add(this.exclusionValueBox);
            this.exclusionGroup.Controls.Add(this.exclusionFieldCombo);
            this.exclusionGroup.Controls.Add(this.noteLabel);
            this.exclusionGroup.Controls.Add(this.exclusionValueLabel);
            this.exclusionGroup.Controls.Add(this.exclusionFieldLabel);
            this.exclusionGroup.Location = new System.Drawing.Point(7, 6);
            this.exclusionGroup.Name = GetLookupValue(10386);
            this.exclusionGroup.Size = new System.Drawing.Size(569, 116);
            this.exclusionGroup.TabIndex = 22;
            this.exclusionGroup.Text = GetLookupValue(10408);
            // 
            // exclusionValueBox
            // 
            this.exclusionValueBox.Location = new System.Drawing.Point(332, 64);
            this.exclusionValueBox.Name = GetLookupValue(10454);
            this.exclusionValueBox.Size = new System.Drawing.Size(182, 20);
            this.exclusionValueBox.TabIndex = 2;
            // 
            // exclusionFieldCombo
            // 
            this.exclusionFieldCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.exclusionFieldCombo.FormattingEnabled = true;
            this.exclusionFieldCombo.Location = new System.Drawing.Point(81, 64);
            this.exclusionFieldCombo.Name = GetLookupValue(10496);
            this.exclusionFieldCombo.Size = new System.Drawing.Size(184, 21);
            this.exclusionFieldCombo.TabIndex = 1;
            // 
            // noteLabel
            // 
            this.noteLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.noteLabel.Location = new System.Drawing.Point(7, 29);
            this.noteLabel.Name = GetLookupValue(388);
            this.noteLabel.Size = new System.Drawing.Size(557, 13);
            this.noteLabel.TabIndex = 1;
            this.noteLabel.Text = GetLookupValue(10538);
            // 
            // exclusionValueLabel
            // 
            this.exclusionValueLabel.Location = new System.Drawing.Point(273, 67);
            this.exclusionValueLabel.Name = GetLookupValue(508);
            this.exclusionValueLabel.Size = new System.Drawing.Size(30, 13);
            this.exclusionValueLabel.TabIndex = 1;
            this.exclusionValueLabel.Text = GetLookupValue(10754);
            // 
            // exclusionFieldLabel
            // 
            this.exclusionFieldLabel.Location = new System.Drawing.Point(6, 67);
            this.exclusionFieldLabel.Name = GetLookupValue(332);
            this.exclusionFieldLabel.Size = new System.Drawing.Size(44, 13);
            this.exclusionFieldLabel.TabIndex = 1;
            this.exclusionFieldLabel.Text = GetLookupValue(10770);
            // 
            // autoCreateCheck
            // 
            this.autoCreateCheck.Location = new System.Drawing.Point(9, 58);
            this.autoCreateCheck.Name = "radDefault";
            this.autoCreateCheck.Properties.Caption = "Use default value";
            this.autoCreateCheck.Size = new System.Drawing.Size(440, 20);
            this.autoCreateCheck.TabIndex = 4;
            // 
            // ContactFieldMapperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 558);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(616, 538);
            this.Name = "ContactFieldMapperForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contact Field Mapper";
            this.Load += new System.EventHandler(this.ApplyLanguage);
            ((System.ComponentModel.ISupportInitialize)(this.mappingGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingGroup)).EndInit();
            this.mappingGroup.ResumeLayout(false);
            this.mappingGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroup)).EndInit();
            this.optionsGroup.ResumeLayout(false);
            this.optionsGroup.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.fieldsTab.ResumeLayout(false);
            this.activityTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.activityGroup)).EndInit();
            this.activityGroup.ResumeLayout(false);
            this.activityGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachEmailCheck.Properties)).EndInit();
            this.historyTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.historyGroup)).EndInit();
            this.historyGroup.ResumeLayout(false);
            this.historyGroup.PerformLayout();
            this.opportunityTab.ResumeLayout(false);
            this.opportunityTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnCloseDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProduct.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnQuantity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProcess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbStage.Properties)).EndInit();
            this.exclusionTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.exclusionGroup)).EndInit();
            this.exclusionGroup.ResumeLayout(false);
            this.exclusionGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoCreateCheck.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        internal TabControl tabControl1;
        internal TabPage fieldsTab;
        internal TabPage activityTab;
        internal TabPage historyTab;
        internal TabPage opportunityTab;
        internal TabPage exclusionTab;
        internal GroupControl mappingGroup;
        internal GroupControl optionsGroup;
        internal GroupControl activityGroup;
        internal GroupControl historyGroup;
        internal GroupControl exclusionGroup;
        internal DataGridView mappingGrid;
        internal DataGridViewTextBoxColumn outlookFieldColumn;
        internal DataGridViewComboBoxColumn actFieldColumn;
        internal DataGridViewCheckBoxColumn dupeCheckColumn;
        internal LabelControl titleLabel;
        internal LabelControl hintLabel;
        internal LabelControl activityLabel;
        internal LabelControl historyLabel;
        internal LabelControl daysInFutureLabel;
        internal LabelControl closeDateLabel;
        internal LabelControl productLabel;
        internal LabelControl quantityLabel;
        internal LabelControl processLabel;
        internal LabelControl stageLabel;
        internal LabelControl opportunityDefaultsLabel;
        internal LabelControl noteLabel;
        internal LabelControl exclusionValueLabel;
        internal LabelControl exclusionFieldLabel;
        internal ComboBox overwriteCombo;
        internal ComboBox activityCombo;
        internal ComboBox historyCombo;
        internal ComboBox exclusionFieldCombo;
        internal TextBox exclusionValueBox;
        internal CheckEdit attachEmailCheck;
        internal CheckEdit autoCreateCheck;
        internal SimpleButton cancelButton;
        internal SimpleButton btnOK;
        internal DevExpress.XtraBars.FormAssistant helpAssistant;
        internal DevExpress.XtraEditors.SpinEdit spnCloseDate;
        internal DevExpress.XtraEditors.SpinEdit spnQuantity;
        internal ComboBoxEdit cbProduct;
        internal ComboBoxEdit cbProcess;
        internal ComboBoxEdit cbStage;
    }
}
