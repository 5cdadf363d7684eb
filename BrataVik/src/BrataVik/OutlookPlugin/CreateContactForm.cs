/*
 * Shows a two-column grid of contact fields and values that the user fills in, then creates a new
 * contact from those values through the `_act` processor. On load, the form localizes its labels,
 * reads the saved configuration and adds one row per configured field name, or one row for every
 * field when no names are configured. The name and email rows are prefilled from `ContactName` and
 * `ContactEmailAddress`. The field-selection dialog rebuilds the grid when its OK button is
 * clicked. `_act` has to be assigned before the form loads, because every step calls it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BrataVik.OutlookAddin;
using BrataVik.Shared;
using BrataVik.ActEngine;
using BrataVik.Lang;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using SkinColorAccess;

namespace BrataVik.OutlookPlugin
{
    public class CreateContactForm : XtraForm
    {
        /// <summary>
        /// Also read by the field-selection dialog, which is given this same processor.
        /// </summary>
        public ActProcessor _act;
        private LanguageSelector lang;
        private Config.ConfigManager configuration;
        /// <summary>
        /// Reloaded from the configuration before each rebuild. `SelectedContactField` holds the
        /// display names that decide which rows the grid shows.
        /// </summary>
        public Config.ConfigurationItem conf_Item;
        private string contactName;
        private string contactEmailAdress;
        private List<ActFieldObject> contactFields;
        /// <summary>
        /// Kept so the previous dialog can be disposed before a new one is opened.
        /// </summary>
        private ContactFieldSelectForm selectContactFieldForm;
        private IContainer components;
        private GroupControl groupBox_ContactFields;
        private DataGridView contactFieldValueGridView;
        private SimpleButton btn_Accept;
        private SimpleButton btn_Cancel;
        private DataGridViewTextBoxColumn dataGridViewColumn_Field;
        private DataGridViewTextBoxColumn dataGridViewColumn_Value;
        private SimpleButton btn_FieldSelection;
        private CheckBox swich_UsePlaceholders;
        private DevExpress.XtraBars.FormAssistant formAssistant1;

        /// <summary>
        /// The skin is set on the shared default look-and-feel, so it applies beyond this form.
        /// </summary>
        public CreateContactForm()
        {
            lang = LanguageSelector.GetInstance;
            configuration = new Config.ConfigManager();
            InitializeComponent();
            if (!String.IsNullOrEmpty(Ribbon1.SKIN_NAME))
            {
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;
            }
        }

        public string ContactName
        {
            get { return contactName; }
            internal set { contactName = value; }
        }

        public string ContactEmailAddress
        {
            get { return contactEmailAdress; }
            internal set { contactEmailAdress = value; }
        }

        public List<ActFieldObject> SelectedLstFields
        {
            get { return contactFields; }
            set { contactFields = value; }
        }

        /// <summary>
        /// `ReloadContactFields` clears the rows added by the first `InitDataGridView` call and
        /// builds them again from freshly loaded configuration, so the grid ends up holding one set
        /// of rows.
        /// </summary>
        private void CreateContactForm_Load(object sender, EventArgs e)
        {
            InitDataGridView(new List<ActFieldObject>(), _act);
            Text = lang.GetString("LBL_CreateContactForm_Title");
            groupBox_ContactFields.Text = lang.GetString("LBL_CreateContactForm_groupBox_ContactFields");
            dataGridViewColumn_Field.HeaderText = lang.GetString("LBL_CreateContactForm_Field");
            dataGridViewColumn_Value.HeaderText = lang.GetString("LBL_CreateContactForm_Value");
            btn_Accept.Text = lang.GetString("LBL_CreateContactForm_btn_Accept");
            btn_Cancel.Text = lang.GetString("LBL_CreateContactForm_btn_Cancel");
            ReloadContactFields();
            // The skin colour is applied per column through the default cell style, so it covers
            // rows added later as well.
            Color skinColor = SkinColorResolver.GetSkinColor();
            foreach (DataGridViewColumn column in contactFieldValueGridView.Columns)
            {
                column.DefaultCellStyle.BackColor = skinColor;
            }
        }

        private void ReloadContactFields()
        {
            conf_Item = configuration.LoadConfig();
            contactFieldValueGridView.Rows.Clear();
            // With no blank new-row at the bottom, Accept walks only the field rows added here.
            contactFieldValueGridView.AllowUserToAddRows = false;
            List<ActFieldObject> fields = _act.GetContactFields();
            InitDataGridView(fields, _act);
            contactFieldValueGridView.Refresh();
        }

        /// <summary>
        /// Column 0 holds the `ActFieldObject` itself, which Accept casts back, and column 1 holds
        /// the editable value. Fields are matched by display name. Example: configured names
        /// "Company" and the email field's name give two rows in that order: Company with an empty
        /// value, then email with `ContactEmailAddress`.
        /// </summary>
        private void InitDataGridView(List<ActFieldObject> contactFields, ActProcessor _act)
        {
            contactFields = _act.GetContactFields();
            if (_act == null)
            {
                _act = this._act;
            }
            ActFieldObject contactEmailField = _act.GetEmailField();
            ActFieldObject contactNameField = _act.GetContactNameField();
            // Blank configured names match nothing, and a name listed twice adds its row twice.
            if (conf_Item.SelectedContactField.Count > 0)
            {
                int requiredFields = 0;
                foreach (var field in conf_Item.SelectedContactField)
                {
                    foreach (var actField in contactFields)
                    {
                        ActFieldObject selectedField = actField;
                        if (selectedField.DisplayName.Equals(field) && !field.Equals(""))
                        {
                            if (selectedField.DisplayName == contactEmailField.DisplayName)
                            {
                                contactFieldValueGridView.Rows.Add(actField, ContactEmailAddress);
                            }
                            else if (selectedField.DisplayName == contactNameField.DisplayName)
                            {
                                contactFieldValueGridView.Rows.Add(actField, ContactName);
                            }
                            else
                            {
                                contactFieldValueGridView.Rows.Add(actField, "");
                            }
                            requiredFields = requiredFields + 1;
                            continue;
                        }
                    }
                }

            }
            else
            {
                // With nothing configured, every field is shown in the order the processor returns
                // them.
                foreach (var actField in contactFields)
                {
                    ActFieldObject selectedField = actField;
                    {
                        if (selectedField.DisplayName == contactEmailField.DisplayName)
                        {
                            contactFieldValueGridView.Rows.Add(actField, ContactEmailAddress);
                        }
                        else if (selectedField.DisplayName == contactNameField.DisplayName)
                        {
                            contactFieldValueGridView.Rows.Add(actField, ContactName);
                        }
                        else
                        {
                            contactFieldValueGridView.Rows.Add(actField, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Having a handler at all stops the grid from showing its default error dialog, so these
        /// errors are silently ignored.
        /// </summary>
        private void contactFieldValueGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Turns an empty cell into "" so that every field is written with a string.
        /// </summary>
        private string GetCellText(object cell)
        {
            if (cell == null)
            {
                return "";
            }
            else
            {
                return cell.ToString();
            }
        }

        /// <summary>
        /// Set as soon as the empty contact is created, before any field is written.
        /// </summary>
        public Guid ContactId { get; private set; }

        /// <summary>
        /// Creates the contact, writes each row's value field by field, then runs
        /// `UpdateContactFields` with the placeholder option. On any exception, the message is
        /// shown and `DialogResult` is left unchanged, so the form stays open.
        /// </summary>
        private void btn_Accept_OnClick(object sender, EventArgs e)
        {
            try
            {
                object contactEntity = _act.CreateAndGetEmptyContact();
                ContactId = _act.GetContactId(contactEntity);
                foreach (DataGridViewRow row in contactFieldValueGridView.Rows)
                {
                    ActFieldObject field = (ActFieldObject)(row.Cells[0].Value);
                    string value = GetCellText(row.Cells[1].Value);
                    _act.UpdateContactField(contactEntity, field, value);
                }
                _act.UpdateContactFields(contactEntity, swich_UsePlaceholders.Checked);
                XtraMessageBox.Show(lang.GetString("LBL_CreateContactForm_SuccessMessage"), "BrataVik", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // For a modal form, setting `DialogResult` closes it and returns OK to the caller.
                DialogResult = DialogResult.OK;
            }
            catch (Exception msg)
            {
                XtraMessageBox.Show(msg.Message, "BrataVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Subscribed to the dialog's OK button, so the configuration saved by the dialog is
        /// re-read and the grid is rebuilt from it.
        /// </summary>
        public void OnFieldSelectionAccepted(object sender, EventArgs e)
        {
            conf_Item = configuration.LoadConfig();
            contactFieldValueGridView.Rows.Clear();
            contactFieldValueGridView.AllowUserToAddRows = false;
            List<ActFieldObject> contactFields = _act.GetContactFields();
            InitDataGridView(contactFields, _act);
            contactFieldValueGridView.Refresh();
        }

        /// <summary>
        /// Disposing the previous dialog drops its OK-button subscription before a new dialog is
        /// created. `ShowDialog` blocks until that dialog closes.
        /// </summary>
        private void btn_selectFields_Click(object sender, EventArgs e)
        {
            if (selectContactFieldForm != null)
            {
                selectContactFieldForm.Dispose();
                selectContactFieldForm = null;
            }
            selectContactFieldForm = new ContactFieldSelectForm(_act);
            selectContactFieldForm.OkButton.Click += OnFieldSelectionAccepted;
            selectContactFieldForm.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and sets default English texts. `CreateContactForm_Load` replaces the
        /// title, group, column and Accept/Cancel texts with language strings, while the Fields
        /// button and the placeholder checkbox keep the texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateContactForm));
            groupBox_ContactFields = new GroupControl();
            contactFieldValueGridView = new DataGridView();
            dataGridViewColumn_Field = new DataGridViewTextBoxColumn();
            dataGridViewColumn_Value = new DataGridViewTextBoxColumn();
            btn_Accept = new SimpleButton();
            btn_Cancel = new SimpleButton();
            btn_FieldSelection = new SimpleButton();
            swich_UsePlaceholders = new CheckBox();
            formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            ((ISupportInitialize)groupBox_ContactFields).BeginInit();
            groupBox_ContactFields.SuspendLayout();
            ((ISupportInitialize)contactFieldValueGridView).BeginInit();
            SuspendLayout();

            groupBox_ContactFields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox_ContactFields.Controls.Add(contactFieldValueGridView);
            groupBox_ContactFields.Location = new Point(12, 89);
            groupBox_ContactFields.Name = "groupBox_ContactFields";
            groupBox_ContactFields.Size = new Size(485, 353);
            groupBox_ContactFields.TabIndex = 1;
            groupBox_ContactFields.Text = "Contact fields";

            contactFieldValueGridView.AllowUserToResizeRows = false;
            contactFieldValueGridView.BackgroundColor = SystemColors.Control;
            contactFieldValueGridView.BorderStyle = BorderStyle.None;
            contactFieldValueGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            contactFieldValueGridView.Columns.AddRange(new DataGridViewColumn[] { dataGridViewColumn_Field, dataGridViewColumn_Value });
            contactFieldValueGridView.Dock = DockStyle.Fill;
            contactFieldValueGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            contactFieldValueGridView.Location = new Point(2, 23);
            contactFieldValueGridView.Name = "contactFieldValueGridView";
            contactFieldValueGridView.RowHeadersVisible = false;
            contactFieldValueGridView.Size = new Size(481, 328);
            contactFieldValueGridView.TabIndex = 0;
            contactFieldValueGridView.DataError += new DataGridViewDataErrorEventHandler(contactFieldValueGridView_DataError);

            dataGridViewColumn_Field.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewColumn_Field.HeaderText = "Field";
            dataGridViewColumn_Field.Name = "dataGridViewColumn_Field";
            dataGridViewColumn_Field.ReadOnly = true;
            dataGridViewColumn_Field.Resizable = DataGridViewTriState.True;

            dataGridViewColumn_Value.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewColumn_Value.HeaderText = "Value";
            dataGridViewColumn_Value.Name = "dataGridViewColumn_Value";

            btn_Accept.Anchor = AnchorStyles.Bottom;
            btn_Accept.Location = new Point(172, 459);
            btn_Accept.Name = "btn_Accept";
            btn_Accept.Size = new Size(75, 23);
            btn_Accept.TabIndex = 2;
            btn_Accept.Text = "Create";
            btn_Accept.Click += new EventHandler(btn_Accept_OnClick);

            btn_Cancel.Anchor = AnchorStyles.Bottom;
            btn_Cancel.Location = new Point(253, 459);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new Size(75, 23);
            btn_Cancel.TabIndex = 3;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.Click += new EventHandler(btn_Cancel_Click);

            btn_FieldSelection.Location = new Point(12, 26);
            btn_FieldSelection.Name = "btn_FieldSelection";
            btn_FieldSelection.Size = new Size(75, 23);
            btn_FieldSelection.TabIndex = 5;
            btn_FieldSelection.Text = "Fields...";
            btn_FieldSelection.Click += new EventHandler(btn_selectFields_Click);

            swich_UsePlaceholders.AutoSize = true;
            swich_UsePlaceholders.Location = new Point(12, 65);
            swich_UsePlaceholders.Name = "swich_UsePlaceholders";
            swich_UsePlaceholders.Size = new Size(200, 17);
            swich_UsePlaceholders.TabIndex = 6;
            swich_UsePlaceholders.Text = "Replace placeholders";
            swich_UsePlaceholders.UseVisualStyleBackColor = true;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(509, 494);
            Controls.Add(swich_UsePlaceholders);
            Controls.Add(btn_FieldSelection);
            Controls.Add(btn_Cancel);
            Controls.Add(btn_Accept);
            Controls.Add(groupBox_ContactFields);
            IconOptions.Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "CreateContactForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Create contact";
            Load += new EventHandler(CreateContactForm_Load);
            ((ISupportInitialize)groupBox_ContactFields).EndInit();
            groupBox_ContactFields.ResumeLayout(false);
            ((ISupportInitialize)contactFieldValueGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
