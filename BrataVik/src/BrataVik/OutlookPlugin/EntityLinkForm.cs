/*
 * Lets the user pick records of one entity type from a searchable grid and gather them in a second
 * grid. The caller sets Processor and LookupType, and can set InitialFilter and SelectedRecords,
 * before the form loads. On load the column list is read from saved config, the processor runs the
 * query, and both grids are bound. Add, remove, add-all and remove-all change SelectedRecords and
 * then rebuild the selected grid from it, while search and column customizing run the query again.
 * On OK, SelectedRecords is replaced by the selected grid's bound items and the dialog returns OK.
 */
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.OutlookAddin;
using BrataVik.Shared;
using DevExpress.XtraEditors;
using Localization;
using SkinColorAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BrataVik.OutlookPlugin
{
    public partial class EntityLinkForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Filter text passed to the processor's list query. Each search overwrites it with the
        /// search box text, so after the form closes it holds the last search.
        /// </summary>
        public string InitialFilter { get; set; }
        /// <summary>
        /// Must be set before the form loads, because the load handler queries through it and
        /// rebuilds the selected grid through it without a null check.
        /// </summary>
        public ActProcessor Processor { get; set; }
        /// <summary>
        /// Picks both the query in GetDataFromDB and the saved column list in LoadFieldsList and
        /// CustomizeFields. It is read again at each of those calls.
        /// </summary>
        public EntityType LookupType { get; set; }
        /// <summary>
        /// The working selection. The add and remove handlers change this list in place, and the
        /// selected grid is rebuilt from it. List.Contains and Remove match records through the
        /// default equality comparer.
        /// </summary>
        public List<object> SelectedRecords { get; set; }
        /// <summary>
        /// A separate list filled at load with the same entries, so later adds and removes on
        /// SelectedRecords leave it as it was.
        /// </summary>
        public List<object> OriginalSelectedRecords;
        /// <summary>
        /// Column names sent with each query. It is set from saved config at load and replaced only
        /// after a column change is saved.
        /// </summary>
        public List<string> FieldsList { get; set; }
        private LanguageSelector languageSelector;

        /// <summary>
        /// Last query result, held only to be handed to the available grid's DataSource.
        /// </summary>
        object entityList;
        /// <summary>
        /// Display list the processor builds from SelectedRecords. It is replaced on every rebuild
        /// of the selected grid.
        /// </summary>
        object selectedEntityList;

        private IContainer components;
        private DataGridView gridAvailable;
        private LabelControl lblSearch;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private TextBox txtSearch;
        private SimpleButton btnSearch;
        private LabelControl lblAvailable;
        private DataGridView gridSelected;
        private LabelControl lblSelected;
        private SimpleButton btnAdd;
        private SimpleButton btnRemove;
        private SimpleButton btnAddAll;
        private SimpleButton btnRemoveAll;
        private SimpleButton btnCustomizeFields;
        private DevExpress.XtraBars.FormAssistant formAssistant;

        public EntityLinkForm()
        {
            // Created in the constructor rather than on load, so the list exists, empty, even if
            // the form is never shown.
            this.OriginalSelectedRecords = new List<object>();
            this.languageSelector = LanguageSelector.GetInstance;
            InitializeComponent();

            // UserLookAndFeel.Default is shared, so this skin applies to every DevExpress form
            // that uses the default look and feel, not only this one.
            if (!string.IsNullOrEmpty(Ribbon1.SKIN_NAME))
            {
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;
            }
        }

        /// <summary>
        /// Every resource string on the form is fetched by numeric id through this lookup. The load
        /// handler then passes the result through the language selector.
        /// </summary>
        private static string GetResourceString(int id)
        {
            return ResourceLookup.GetString(id);
        }

        /// <summary>
        /// Copies the incoming selection into OriginalSelectedRecords before anything changes it,
        /// so the starting selection stays available after the user adds or removes records. When
        /// no selection was passed in, an empty list is used so the add and remove handlers never
        /// see null.
        /// </summary>
        void EntityLinkForm_Load(object sender, EventArgs e)
        {
            if (SelectedRecords != null)
            {
                foreach (object record in SelectedRecords)
                {
                    OriginalSelectedRecords.Add(record);
                }
            }
            else
            {
                SelectedRecords = new List<object>();
            }

            // LoadFieldsList must run before GetDataFromDB, because the query is built from
            // FieldsList and the available grid would otherwise show the wrong columns.
            LoadFieldsList();
            GetDataFromDB();
            BindSelectedGrid();

            // Set after InitializeComponent has assigned its own texts, so these translated
            // captions replace them.
            this.Text = languageSelector.GetString(GetResourceString(15256));
            lblSearch.Text = languageSelector.GetString(GetResourceString(15272));
            btnSearch.Text = languageSelector.GetString(GetResourceString(15288));
            lblAvailable.Text = languageSelector.GetString(GetResourceString(15304));
            lblSelected.Text = languageSelector.GetString(GetResourceString(15320));
            btnCancel.Text = languageSelector.GetString(GetResourceString(7112));
        }

        /// <summary>
        /// Re-runs the lookup for the current LookupType with InitialFilter and FieldsList. An
        /// EntityType with no case here leaves the previous result in place and rebinds it.
        /// </summary>
        void GetDataFromDB()
        {
            switch (LookupType)
            {
                case EntityType.Contact:
                    entityList = Processor.GetContactsList(InitialFilter, FieldsList);
                    break;
                case EntityType.Company:
                    entityList = Processor.GetCompanyList(InitialFilter, FieldsList);
                    // For companies the available grid allows only one highlighted row, so Add
                    // moves at most one record at a time. Add All still takes every row.
                    gridAvailable.MultiSelect = false;
                    break;
                case EntityType.Group:
                    entityList = Processor.GetGroupList(InitialFilter, FieldsList);
                    break;
                case EntityType.Opportunity:
                    entityList = Processor.GetOpportunityList(InitialFilter, FieldsList);
                    break;
            }

            BindGridToDataTable();
        }

        /// <summary>
        /// Clearing DataSource first makes the grid regenerate its columns, so a changed field list
        /// from CustomizeFields shows up. Column styles are reapplied after each bind because new
        /// columns start with default styles.
        /// </summary>
        void BindGridToDataTable()
        {
            gridAvailable.DataSource = null;
            gridAvailable.DataSource = entityList;
            // The skin color is read once per bind and used for the background of every column.
            var color = SkinColorResolver.GetSkinColor();

            foreach (DataGridViewColumn theColumn in gridAvailable.Columns)
            {
                theColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                theColumn.DefaultCellStyle.BackColor = color;
            }
        }

        /// <summary>
        /// The selected grid is rebuilt from SelectedRecords through the processor on every change,
        /// so SelectedRecords is the source of truth and the grid only displays it.
        /// </summary>
        void BindSelectedGrid()
        {
            var color = SkinColorResolver.GetSkinColor();
            gridSelected.DataSource = null;
            // Runs at load and after every add or remove, so the selected grid is never ahead of
            // or behind SelectedRecords.
            selectedEntityList = Processor.GetEntityListFromObjectList(SelectedRecords, LookupType);
            gridSelected.DataSource = selectedEntityList;

            foreach (DataGridViewColumn theColumn in gridSelected.Columns)
            {
                theColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                theColumn.DefaultCellStyle.BackColor = color;
            }
        }

        /// <summary>
        /// Only the Enter character starts a search. Any other key just edits the text.
        /// </summary>
        void TxtSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // The search text becomes InitialFilter, so later refetches, such as the one after
                // customizing columns, keep the same filter.
                InitialFilter = txtSearch.Text;
                GetDataFromDB();
            }
        }

        /// <summary>
        /// The result is read back from the rows of the selected grid, not from the working list,
        /// so callers get the grid's bound items. A row that fails is logged and skipped, and the
        /// rest are still returned. Setting DialogResult on a modal form closes it.
        /// </summary>
        void OkButton_Click(object sender, EventArgs e)
        {
            DataGridViewRowCollection gridRows;

            // A new list is assigned instead of clearing the old one. A list object the caller
            // passed in therefore keeps the working selection as the add and remove handlers left
            // it.
            SelectedRecords = new List<object>();
            gridRows = gridSelected.Rows;
            if (gridRows != null && gridRows.Count > 0)
            {
                foreach (DataGridViewRow row in gridRows)
                {
                    try
                    {
                        SelectedRecords.Add(row.DataBoundItem);
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.Log(GetResourceString(15336) + ex.Message, LogLevel.Error);
                    }
                }
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closing here does not restore SelectedRecords, which the add and remove handlers have
        /// already changed in place. OriginalSelectedRecords still holds the starting selection.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Closing a modal form this way leaves its DialogResult as Cancel, so a caller
            // checking for OK treats it as not accepted.
            this.Close();
        }

        /// <summary>
        /// Same path as pressing Enter in the search box: the text replaces InitialFilter and the
        /// query runs again. SelectedRecords is not touched.
        /// </summary>
        void BtnSearch_Click(object sender, EventArgs e)
        {
            InitialFilter = txtSearch.Text;
            GetDataFromDB();
        }

        /// <summary>
        /// Contains keeps a record from being listed twice when it is added again or after a new
        /// search.
        /// </summary>
        void SelectRow(object sender, EventArgs e)
        {
            // Only highlighted rows count. With nothing highlighted, nothing is added, but the
            // selected grid is still rebuilt.
            foreach (DataGridViewRow row in gridAvailable.SelectedRows)
            {
                if (!SelectedRecords.Contains(row.DataBoundItem))
                {
                    SelectedRecords.Add(row.DataBoundItem);
                }
            }

            BindSelectedGrid();
        }

        /// <summary>
        /// Double-clicking the available grid adds its highlighted rows, just like the Add button.
        /// </summary>
        void GridAvailable_DoubleClick(object sender, EventArgs e)
        {
            // The sender and args are not used by the handler, so null is passed.
            SelectRow(null, null);
        }

        void UnselectRow(object sender, EventArgs e)
        {
            // Removes the selected grid's bound items from SelectedRecords. An item that Contains
            // can't match there is skipped and stays selected.
            foreach (DataGridViewRow row in gridSelected.SelectedRows)
            {
                if (SelectedRecords.Contains(row.DataBoundItem))
                {
                    SelectedRecords.Remove(row.DataBoundItem);
                }
            }

            BindSelectedGrid();
        }

        /// <summary>
        /// Double-clicking the selected grid removes its highlighted rows, just like the Remove
        /// button.
        /// </summary>
        void GridSelected_DoubleClick(object sender, EventArgs e)
        {
            UnselectRow(null, null);
        }

        void SelectAllRows(object sender, EventArgs e)
        {
            // Walks every row of the available grid, not just the highlighted ones, so the
            // single-row limit for companies does not apply here.
            foreach (DataGridViewRow row in gridAvailable.Rows)
            {
                if (!SelectedRecords.Contains(row.DataBoundItem))
                {
                    SelectedRecords.Add(row.DataBoundItem);
                }
            }

            BindSelectedGrid();
        }

        void UnselectAllRows(object sender, EventArgs e)
        {
            // Removes each record shown in the selected grid from SelectedRecords and skips any
            // that can't be matched there.
            foreach (DataGridViewRow row in gridSelected.Rows)
            {
                if (SelectedRecords.Contains(row.DataBoundItem))
                {
                    SelectedRecords.Remove(row.DataBoundItem);
                }
            }

            BindSelectedGrid();
        }

        /// <summary>
        /// A missing config falls back to a default ColumnConfigItem. A LookupType with no matching
        /// branch yields an empty field list.
        /// </summary>
        void LoadFieldsList()
        {
            // The config is loaded fresh on each call, so columns saved by CustomizeFields are
            // picked up the next time this runs.
            ColumnConfigItem ccfgi = new ColumnConfigManager().LoadConfig();
            if (ccfgi == null)
            {
                ccfgi = new ColumnConfigItem();
            }

            var fields = new List<string>();
            if (LookupType == EntityType.Contact)
            {
                fields = ccfgi.ContactColumns;
            }
            else if (LookupType == EntityType.Company)
            {
                fields = ccfgi.CompanyColumns;
            }
            else if (LookupType == EntityType.Group)
            {
                fields = ccfgi.GroupColumns;
            }
            else if (LookupType == EntityType.Opportunity)
            {
                fields = ccfgi.OppColumns;
            }

            // The list is assigned, not copied, so FieldsList is the same object the config item
            // holds.
            FieldsList = fields;
        }

        /// <summary>
        /// Seeds the column dialog with the saved columns for this entity type. A cancelled dialog
        /// leaves the saved config and the grid unchanged.
        /// </summary>
        void CustomizeFields(object sender, EventArgs e)
        {
            ColumnConfigManager ccfg;
            ColumnConfigItem ccfgi;

            // The using declaration disposes the dialog when the method returns, including the
            // early return on cancel.
            using var fieldsForm = new CustomizeColumnsForm(Processor, LookupType);
            ccfg = new ColumnConfigManager();
            ccfgi = ccfg.LoadConfig();
            if (ccfgi == null)
            {
                ccfgi = new ColumnConfigItem();
            }

            var fields = new List<string>();
            if (LookupType == EntityType.Contact)
            {
                fields = ccfgi.ContactColumns;
            }
            else if (LookupType == EntityType.Company)
            {
                fields = ccfgi.CompanyColumns;
            }
            else if (LookupType == EntityType.Group)
            {
                fields = ccfgi.GroupColumns;
            }
            else if (LookupType == EntityType.Opportunity)
            {
                fields = ccfgi.OppColumns;
            }

            foreach (string field in fields)
            {
                // The list box is filled in saved order, so confirming without changes saves the
                // same columns in the same order.
                fieldsForm.lbSelectedFields.Items.Add(field);
            }

            fieldsForm.SelectedFields = fields;

            if (fieldsForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The order of the dialog's list becomes the saved column order. FieldsList is updated
            // and the data is fetched again only after SaveConfig returns, so a failed save leaves
            // the current columns as they were and shows the error.
            try
            {
                fields = new List<string>();
                // Each list box item is converted with ToString, and that string is the column
                // name saved for this entity type.
                foreach (object item in fieldsForm.lbSelectedFields.Items)
                {
                    fields.Add(item.ToString());
                }

                if (LookupType == EntityType.Contact)
                {
                    ccfgi.ContactColumns = fields;
                }
                else if (LookupType == EntityType.Company)
                {
                    ccfgi.CompanyColumns = fields;
                }
                else if (LookupType == EntityType.Group)
                {
                    ccfgi.GroupColumns = fields;
                }
                else if (LookupType == EntityType.Opportunity)
                {
                    ccfgi.OppColumns = fields;
                }

                ccfg.SaveConfig(ccfgi);
                FieldsList = fields;
                GetDataFromDB();
            }
            catch (Exception ex)
            {
                // The user sees the full exception text, including the stack trace.
                XtraMessageBox.Show(ex.ToString(), GetResourceString(38), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Disposes the designer's component container only when disposing is true. The base call
        /// runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls, wires each button and grid to its handler, and hooks
        /// the load handler. Both grids are read-only and select whole rows, so a highlighted row
        /// is always a whole record. The search button is the AcceptButton, so pressing Enter in
        /// the form's other controls also starts a search.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EntityLinkForm));
            this.gridAvailable = new DataGridView();
            this.lblSearch = new LabelControl();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.txtSearch = new TextBox();
            this.btnSearch = new SimpleButton();
            this.lblAvailable = new LabelControl();
            this.gridSelected = new DataGridView();
            this.lblSelected = new LabelControl();
            this.btnAdd = new SimpleButton();
            this.btnRemove = new SimpleButton();
            this.btnAddAll = new SimpleButton();
            this.btnRemoveAll = new SimpleButton();
            this.btnCustomizeFields = new SimpleButton();
            this.formAssistant = new DevExpress.XtraBars.FormAssistant();
            ((ISupportInitialize)this.gridAvailable).BeginInit();
            ((ISupportInitialize)this.gridSelected).BeginInit();
            this.SuspendLayout();

            this.gridAvailable.AllowUserToAddRows = false;
            this.gridAvailable.AllowUserToDeleteRows = false;
            this.gridAvailable.AllowUserToResizeRows = false;
            this.gridAvailable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridAvailable.BackgroundColor = SystemColors.Control;
            this.gridAvailable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridAvailable.Location = new Point(12, 55);
            this.gridAvailable.Name = GetResourceString(8174);
            this.gridAvailable.ReadOnly = true;
            this.gridAvailable.RowHeadersVisible = false;
            this.gridAvailable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridAvailable.Size = new Size(362, 410);
            this.gridAvailable.TabIndex = 1;
            this.gridAvailable.DoubleClick += new EventHandler(this.GridAvailable_DoubleClick);

            this.lblSearch.Location = new Point(12, 13);
            this.lblSearch.Name = GetResourceString(15410);
            this.lblSearch.Size = new Size(37, 13);
            this.lblSearch.TabIndex = 1;
            this.lblSearch.Text = GetResourceString(15432);

            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(596, 479);
            this.btnOk.Name = GetResourceString(258);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = GetResourceString(272);
            this.btnOk.Click += new EventHandler(this.OkButton_Click);

            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(677, 479);
            this.btnCancel.Name = GetResourceString(2768);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = GetResourceString(2790);
            this.btnCancel.Click += new EventHandler(this.CancelButton_Click);

            this.txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSearch.Location = new Point(71, 10);
            this.txtSearch.Name = GetResourceString(15450);
            this.txtSearch.Size = new Size(447, 21);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.KeyPress += new KeyPressEventHandler(this.TxtSearch_KeyPress);

            this.btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSearch.Location = new Point(524, 8);
            this.btnSearch.Name = GetResourceString(15470);
            this.btnSearch.Size = new Size(74, 23);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = GetResourceString(15484);
            this.btnSearch.Click += new EventHandler(this.BtnSearch_Click);

            this.lblAvailable.Location = new Point(12, 37);
            this.lblAvailable.Name = GetResourceString(15494);
            this.lblAvailable.Size = new Size(75, 13);
            this.lblAvailable.TabIndex = 5;
            this.lblAvailable.Text = GetResourceString(15530);

            this.gridSelected.AllowUserToAddRows = false;
            this.gridSelected.AllowUserToDeleteRows = false;
            this.gridSelected.AllowUserToResizeRows = false;
            this.gridSelected.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.gridSelected.BackgroundColor = SystemColors.Control;
            this.gridSelected.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSelected.Location = new Point(416, 55);
            this.gridSelected.Name = GetResourceString(15562);
            this.gridSelected.ReadOnly = true;
            this.gridSelected.RowHeadersVisible = false;
            this.gridSelected.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridSelected.Size = new Size(335, 410);
            this.gridSelected.TabIndex = 1;
            this.gridSelected.DoubleClick += new EventHandler(this.GridSelected_DoubleClick);

            this.lblSelected.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSelected.Location = new Point(410, 37);
            this.lblSelected.Name = GetResourceString(15574);
            this.lblSelected.Size = new Size(83, 13);
            this.lblSelected.TabIndex = 5;
            this.lblSelected.Text = GetResourceString(15614);

            this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAdd.Location = new Point(380, 55);
            this.btnAdd.Name = GetResourceString(4134);
            this.btnAdd.Size = new Size(30, 23);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = GetResourceString(11500);
            this.btnAdd.Click += new EventHandler(this.SelectRow);

            this.btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRemove.Location = new Point(380, 84);
            this.btnRemove.Name = GetResourceString(4064);
            this.btnRemove.Size = new Size(30, 23);
            this.btnRemove.TabIndex = 7;
            this.btnRemove.Text = GetResourceString(11602);
            this.btnRemove.Click += new EventHandler(this.UnselectRow);

            this.btnAddAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddAll.Location = new Point(380, 141);
            this.btnAddAll.Name = GetResourceString(15650);
            this.btnAddAll.Size = new Size(30, 23);
            this.btnAddAll.TabIndex = 8;
            this.btnAddAll.Text = GetResourceString(11530);
            this.btnAddAll.Click += new EventHandler(this.SelectAllRows);

            this.btnRemoveAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRemoveAll.Location = new Point(380, 170);
            this.btnRemoveAll.Name = GetResourceString(15672);
            this.btnRemoveAll.Size = new Size(30, 23);
            this.btnRemoveAll.TabIndex = 9;
            this.btnRemoveAll.Text = GetResourceString(11568);
            this.btnRemoveAll.Click += new EventHandler(this.UnselectAllRows);

            this.btnCustomizeFields.Location = new Point(604, 8);
            this.btnCustomizeFields.Name = GetResourceString(15696);
            this.btnCustomizeFields.Size = new Size(148, 23);
            this.btnCustomizeFields.TabIndex = 10;
            this.btnCustomizeFields.Text = GetResourceString(11730);
            this.btnCustomizeFields.Click += new EventHandler(this.CustomizeFields);

            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(763, 514);
            this.Controls.Add(this.btnCustomizeFields);
            this.Controls.Add(this.btnRemoveAll);
            this.Controls.Add(this.btnAddAll);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblSelected);
            this.Controls.Add(this.lblAvailable);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.gridSelected);
            this.Controls.Add(this.gridAvailable);
            this.IconOptions.Icon = (Icon)resources.GetObject(GetResourceString(15738));
            this.Name = GetResourceString(15804);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = GetResourceString(15836);
            this.Load += new EventHandler(this.EntityLinkForm_Load);
            ((ISupportInitialize)this.gridAvailable).EndInit();
            ((ISupportInitialize)this.gridSelected).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
