/*
 * Edits which contact fields are used for matching by email, and in what order, through two list
 * boxes: available fields on the left (sorted, multi-select) and chosen fields on the right, whose
 * order the up and down buttons change. On load both boxes are filled from the fields ActProcessor
 * returns, filtered by the display names saved in the configuration's SelectedContactField and
 * originalContactField lists. Every add, remove and move handler reloads the configuration through
 * ConfigManager, rewrites those name lists and saves at once, so changes persist before OK is
 * pressed. A second copy of the configuration, kept from construction, is what Cancel writes back
 * to undo those saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using BrataVik.Config;
using BrataVik.ActEngine;
using BrataVik.OutlookAddin;
using BrataVik.Shared;
using DevExpress.XtraBars;

namespace BrataVik.OutlookPlugin
{
    /// <summary>
    /// CNM450939
    /// 
    /// Form for selecting specified Contact Field(s) to match by email.
    /// If none field are selected, Act! uses primay, eg. "Another Email"
    /// </summary>
    public class ContactFieldSelectForm : XtraForm
    {
        private ConfigManager _config;
        /// <summary>
        /// Working configuration; most handlers replace it with a fresh LoadConfig result before
        /// editing and saving it.
        /// </summary>
        private ConfigurationItem _ci;
        /// <summary>
        /// Filled by its own LoadConfig call in the constructor and never edited by the handlers,
        /// so Cancel can write back the settings as they were when the form opened.
        /// </summary>
        private ConfigurationItem _originalConfig;
        private ActProcessor _act;
        private List<ActFieldObject> _actContactFields;
        private string _contactName;
        private string _contactEmailAddress;

        private System.ComponentModel.IContainer components;
        private SimpleButton btnCancel;
        private SimpleButton btnUp;
        private SimpleButton btnDown;
        private ListBox lstOriginalContactFields;
        private SimpleButton btnAdd;
        private SimpleButton btnAddAll;
        private SimpleButton btnRemoveAll;
        private SimpleButton btnRemove;
        internal ListBox SelectedFieldsListBox;
        internal SimpleButton OkButton;
        private FormAssistant formAssistant;

        private List<ActFieldObject> ActContactFields
        {
            get { return _actContactFields; }
            set { _actContactFields = value; }
        }

        public string ContactName
        {
            get { return _contactName; }
            internal set { _contactName = value; }
        }

        public string ContactEmailAddress
        {
            get { return _contactEmailAddress; }
            internal set { _contactEmailAddress = value; }
        }

        /// <summary>
        /// InitializeComponent must run before any list box or button is touched.
        /// </summary>
        public ContactFieldSelectForm(ActProcessor _act)
        {
            #region Configuration

            this._config = new ConfigManager();

            this.InitializeComponent();

            this._act = _act;

            this.ActContactFields = _act.GetContactFields();
            this._ci = this._config.LoadConfig();
            this._originalConfig = this._config.LoadConfig();

            // The shared skin is applied only when a name is set; a null or empty name leaves the
            // current default skin.
            if (!String.IsNullOrEmpty(Ribbon1.SKIN_NAME))
                UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;

            #endregion
        }

        #region Event Handlers

        private void ContactFieldSelectForm_Load(object sender, EventArgs e)
        {
            // _fields is used only by the fallback further down; the loops above call
            // GetContactFields again.
            List<ActFieldObject> _fields = _act.GetContactFields();

            // The chosen box follows the order of SelectedContactField, because the outer loop
            // runs over the saved names. A saved name with no matching field is skipped, and a
            // field already in the box is not added twice. Example: saved [B, A] with fields [A,
            // B, C] gives the chosen box B then A.
            if (this._ci.SelectedContactField.Count > 0)
            {
                for (int o = 0; o < this._ci.SelectedContactField.Count; o++)
                {
                    for (int i = 0; i < _act.GetContactFields().Count; i++)
                    {
                        ActFieldObject _afo = _act.GetContactFields()[i];

                        if (_afo.DisplayName.Equals(this._ci.SelectedContactField[o]) && !this.SelectedFieldsListBox.Items.Contains(_afo))
                        {
                            this.SelectedFieldsListBox.Items.Add(_afo);
                        }
                    }
                }
            }
            else
            {
                this.SelectedFieldsListBox.Items.Clear();
            }

            // When an available list is saved, it alone decides the left box and the fallback
            // below is skipped. The box is sorted, so the loop order does not matter here.
            if (this._ci.originalContactField.Count > 0)
            {
                for (int i = 0; i < _act.GetContactFields().Count; i++)
                {
                    ActFieldObject _afo = _act.GetContactFields()[i];
                    string _displayName = _afo.DisplayName;

                    for (int disIndex = 0; disIndex < this._ci.originalContactField.Count; disIndex++)
                    {
                        if (_displayName.Equals(this._ci.originalContactField[disIndex]) && !this.lstOriginalContactFields.Items.Contains(_afo))
                        {
                            this.lstOriginalContactFields.Items.Add(_afo);
                        }
                    }
                }

                return;
            }

            // Fallback when no available list is saved. Every contact field not already chosen is
            // offered unless the chosen list already holds as many items as there are fields.
            if (this.SelectedFieldsListBox.Items.Count != _fields.Count)
            {
                foreach (ActFieldObject _ao in _fields)
                {
                    if (!this._ci.SelectedContactField.Contains(_ao.DisplayName))
                        this.lstOriginalContactFields.Items.Add(_ao);
                }
            }
            else
            {
                // Reached after Add All, which saves originalContactField empty. With fields A, B,
                // C all chosen, both counts are 3 and nothing is offered.
                this.lstOriginalContactFields.Items.Clear();
            }
        }

        /// <summary>
        /// CNM450939
        /// 
        /// The event handler for when the add button is clicked.
        /// Add's the selected item from "availabe fields" to the
        /// "selected contact fields" listbox.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The available box is MultiSimple, so any number of highlighted fields are moved
            // together.
            if (this.lstOriginalContactFields.SelectedItems.Count >= 1)
            {
                this.AddSelectedFields();
            }
        }

        /// <summary>
        /// CNM450939
        /// 
        /// The event handler to remove the selected items from the
        /// "Selected Fields" listbox.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // The chosen box keeps the default single-item selection mode, so at most one field
            // moves per click.
            if (this.SelectedFieldsListBox.SelectedItems.Count >= 1)
            {
                this.RemoveSelectedFields();
            }
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {
            if (this.lstOriginalContactFields.Items.Count > 0)
            {
                this.AddAllFields();
            }
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            if (this.SelectedFieldsListBox.Items.Count > 0)
            {
                this.RemoveAllFields();
            }
        }

        /// <summary>
        /// Moves the one selected chosen field down a place and saves the new order. Example: [A,
        /// B, C] with A selected becomes [B, A, C], and the selection follows A to index 1. With C
        /// selected nothing moves, but the list is still saved.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            ListBox.SelectedObjectCollection _selectedItems = this.SelectedFieldsListBox.SelectedItems;

            this._ci = this._config.LoadConfig();

            List<String> _fieldNames = new List<String>();

            if (_selectedItems.Count == 1)
            {
                int _index = this.SelectedFieldsListBox.SelectedIndex;

                if (_index >= 0 && _index < this.SelectedFieldsListBox.Items.Count - 1)
                {
                    object _swapped = this.SelectedFieldsListBox.Items[_index + 1];
                    this.SelectedFieldsListBox.Items[_index + 1] = this.SelectedFieldsListBox.Items[_index];
                    this.SelectedFieldsListBox.Items[_index] = _swapped;
                    this.SelectedFieldsListBox.SelectedItem = this.SelectedFieldsListBox.Items[_index + 1];
                }
            }

            // Names are saved through ToString while the Load handler matches on DisplayName, so
            // the two must agree for the saved order to come back.
            foreach (object o in this.SelectedFieldsListBox.Items)
            {
                _fieldNames.Add(o.ToString());
            }

            this._ci.SelectedContactField = _fieldNames;

            this._config.SaveConfig(this._ci);
        }

        /// <summary>
        /// Mirror of btnDown_Click: index 0 cannot move up, and [A, B, C] with C selected becomes
        /// [A, C, B].
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            ListBox.SelectedObjectCollection _selectedItems = this.SelectedFieldsListBox.SelectedItems;

            this._ci = this._config.LoadConfig();

            List<String> _fieldNames = new List<String>();

            if (_selectedItems.Count == 1)
            {
                if (this.SelectedFieldsListBox.SelectedIndex > 0)
                {
                    int _index = this.SelectedFieldsListBox.SelectedIndex;
                    object _swapped = this.SelectedFieldsListBox.Items[_index - 1];
                    this.SelectedFieldsListBox.Items[_index - 1] = this.SelectedFieldsListBox.Items[_index];
                    this.SelectedFieldsListBox.Items[_index] = _swapped;
                    this.SelectedFieldsListBox.SelectedItem = this.SelectedFieldsListBox.Items[_index - 1];
                }
            }

            foreach (object o in this.SelectedFieldsListBox.Items)
            {
                _fieldNames.Add(o.ToString());
            }

            this._ci.SelectedContactField = _fieldNames;

            this._config.SaveConfig(this._ci);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // By this point every edit has already been saved, so this writes _ci again. Close, not
            // Hide, gives the calling form its input back (under Mono a modal dialog ended by Hide
            // leaves it disabled).
            this._config.SaveConfig(this._ci);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Restores the snapshot from the constructor and saves it, undoing the saves each edit
            // made while the form was open.
            this._ci = this._originalConfig;
            this._config.SaveConfig(this._ci);

            this.Close();
        }

        #endregion

        /// <summary>
        /// Moves the highlighted available fields to the chosen box. The saved chosen list is
        /// extended rather than rebuilt, so it stays in step with the box only if the two already
        /// matched. The available list is rebuilt from what is left in its box.
        /// </summary>
        private void AddSelectedFields()
        {
            this._ci = this._config.LoadConfig();

            List<String> _selected = new List<String>();
            List<String> _original = new List<String>();

            if (this._ci.SelectedContactField.Count > 0)
            {
                _selected = this._ci.SelectedContactField;
            }

            // Indices are walked from last to first so that each RemoveAt leaves the indices still
            // to be handled unchanged. Example: with indices 1 and 3 selected, item 3 goes first,
            // then item 1; going forward, removing 1 would shift the old item 3 to index 2. The
            // moved fields therefore land in the chosen box in reverse order.
            for (int i = this.lstOriginalContactFields.SelectedIndices.Count - 1; i >= 0; i--)
            {
                int _index = this.lstOriginalContactFields.SelectedIndices[i];

                this.SelectedFieldsListBox.Items.Add(this.lstOriginalContactFields.Items[_index]);
                _selected.Add(this.lstOriginalContactFields.Items[_index].ToString());
                this.lstOriginalContactFields.Items.RemoveAt(_index);
            }

            this._ci.SelectedContactField = _selected;

            foreach (object o in this.lstOriginalContactFields.Items)
            {
                _original.Add(o.ToString());
            }

            this._ci.originalContactField = _original;

            this._config.SaveConfig(this._ci);
        }

        /// <summary>
        /// Unlike the add case, both saved lists are rebuilt from the boxes after the move. A field
        /// returned to the available box takes its place in sorted order.
        /// </summary>
        private void RemoveSelectedFields()
        {
            this._ci = this._config.LoadConfig();

            List<String> _selected = new List<String>();
            List<String> _original = new List<String>();

            for (int i = this.SelectedFieldsListBox.SelectedIndices.Count - 1; i >= 0; i--)
            {
                int _index = this.SelectedFieldsListBox.SelectedIndices[i];

                this.lstOriginalContactFields.Items.Add(this.SelectedFieldsListBox.Items[_index]);
                this.SelectedFieldsListBox.Items.RemoveAt(_index);
            }

            foreach (object o in this.lstOriginalContactFields.Items)
            {
                _original.Add(o.ToString());
            }

            foreach (object o in this.SelectedFieldsListBox.Items)
            {
                _selected.Add(o.ToString());
            }

            this._ci.SelectedContactField = _selected;
            this._ci.originalContactField = _original;

            this._config.SaveConfig(this._ci);
        }

        /// <summary>
        /// Moves every available field from last to first, so the chosen box gains them in reverse
        /// sorted order; available [A, B, C] appends C, B, A. The available list is saved empty,
        /// which sends the next Load into its fallback.
        /// </summary>
        private void AddAllFields()
        {
            this._ci = this._config.LoadConfig();

            List<String> _selected = new List<String>();
            List<String> _original = new List<String>();

            if (this._ci.SelectedContactField.Count > 0)
            {
                _selected = this._ci.SelectedContactField;
            }

            for (int i = this.lstOriginalContactFields.Items.Count - 1; i >= 0; i--)
            {
                this.SelectedFieldsListBox.Items.Add(this.lstOriginalContactFields.Items[i]);
                _selected.Add(this.lstOriginalContactFields.Items[i].ToString());
                this.lstOriginalContactFields.Items.RemoveAt(i);
            }

            this._ci.SelectedContactField = _selected;
            this._ci.originalContactField = _original;

            this._config.SaveConfig(this._ci);
        }

        private void RemoveAllFields()
        {
            this._ci = this._config.LoadConfig();

            List<String> _selected = new List<String>();
            List<String> _original = new List<String>();

            // Mirror of AddAllFields: the available list is extended and the chosen list is saved
            // empty, which leaves matching to the default field. With no saved available list, the
            // fields the box offers are kept in it too.
            if (this._ci.originalContactField.Count > 0)
            {
                _original = this._ci.originalContactField;
            }
            else
            {
                foreach (object o in this.lstOriginalContactFields.Items)
                {
                    _original.Add(o.ToString());
                }
            }

            // Walked backward for the same reason as in AddSelectedFields, with each moved name
            // also appended to _original.
            for (int i = this.SelectedFieldsListBox.Items.Count - 1; i >= 0; i--)
            {
                this.lstOriginalContactFields.Items.Add(this.SelectedFieldsListBox.Items[i]);
                _original.Add(this.SelectedFieldsListBox.Items[i].ToString());
                this.SelectedFieldsListBox.Items.RemoveAt(i);
            }

            this._ci.SelectedContactField = _selected;
            this._ci.originalContactField = _original;

            this._config.SaveConfig(this._ci);
        }

        private static string GetLocalizedString(int id)
        {
            return Localization.ResourceLookup.GetString(id);
        }

        /// <summary>
        /// Disposes the designer container only when it exists and disposal was requested
        /// explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls in code. Control names and the resource keys for the button images
        /// and the form icon come from GetLocalizedString, just as the captions do, so
        /// resources.GetObject finds an image only if that lookup returns the matching key. Both
        /// list boxes hold the field objects themselves and show them by ToString.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactFieldSelectForm));
            this.OkButton = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.btnUp = new SimpleButton();
            this.btnDown = new SimpleButton();
            this.lstOriginalContactFields = new ListBox();
            this.SelectedFieldsListBox = new ListBox();
            this.btnAdd = new SimpleButton();
            this.btnAddAll = new SimpleButton();
            this.btnRemoveAll = new SimpleButton();
            this.btnRemove = new SimpleButton();
            this.formAssistant = new FormAssistant();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.OkButton.Location = new System.Drawing.Point(265, 241);
            this.OkButton.Name = GetLocalizedString(11186);
            this.OkButton.Size = new System.Drawing.Size(80, 23);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = GetLocalizedString(11210);
            this.OkButton.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(350, 241);
            this.btnCancel.Name = GetLocalizedString(11226);
            this.btnCancel.Size = new System.Drawing.Size(74, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = GetLocalizedString(11250);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnUp.ImageOptions.Image = (System.Drawing.Image)resources.GetObject(GetLocalizedString(11266));
            this.btnUp.Location = new System.Drawing.Point(403, 29);
            this.btnUp.Name = GetLocalizedString(11322);
            this.btnUp.Size = new System.Drawing.Size(22, 37);
            this.btnUp.TabIndex = 4;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDown.ImageOptions.Image = (System.Drawing.Image)resources.GetObject(GetLocalizedString(11340));
            this.btnDown.Location = new System.Drawing.Point(403, 72);
            this.btnDown.Name = GetLocalizedString(11398);
            this.btnDown.Size = new System.Drawing.Size(22, 42);
            this.btnDown.TabIndex = 5;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // lstOriginalContactFields
            // 
            this.lstOriginalContactFields.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstOriginalContactFields.FormattingEnabled = true;
            this.lstOriginalContactFields.Location = new System.Drawing.Point(12, 29);
            this.lstOriginalContactFields.Name = GetLocalizedString(11768);
            this.lstOriginalContactFields.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lstOriginalContactFields.Size = new System.Drawing.Size(179, 199);
            this.lstOriginalContactFields.Sorted = true;
            this.lstOriginalContactFields.TabIndex = 6;
            // 
            // SelectedFieldsListBox
            // 
            this.SelectedFieldsListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.SelectedFieldsListBox.FormattingEnabled = true;
            this.SelectedFieldsListBox.Location = new System.Drawing.Point(238, 29);
            this.SelectedFieldsListBox.Name = GetLocalizedString(11806);
            this.SelectedFieldsListBox.Size = new System.Drawing.Size(159, 199);
            this.SelectedFieldsListBox.TabIndex = 7;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAdd.Location = new System.Drawing.Point(197, 29);
            this.btnAdd.Name = GetLocalizedString(11480);
            this.btnAdd.Size = new System.Drawing.Size(35, 25);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = GetLocalizedString(11500);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnAddAll
            // 
            this.btnAddAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAddAll.Location = new System.Drawing.Point(197, 113);
            this.btnAddAll.Name = GetLocalizedString(11506);
            this.btnAddAll.Size = new System.Drawing.Size(35, 25);
            this.btnAddAll.TabIndex = 9;
            this.btnAddAll.Text = GetLocalizedString(11530);
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRemoveAll.Location = new System.Drawing.Point(197, 144);
            this.btnRemoveAll.Name = GetLocalizedString(11538);
            this.btnRemoveAll.Size = new System.Drawing.Size(35, 25);
            this.btnRemoveAll.TabIndex = 10;
            this.btnRemoveAll.Text = GetLocalizedString(11568);
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRemove.Location = new System.Drawing.Point(197, 60);
            this.btnRemove.Name = GetLocalizedString(11576);
            this.btnRemove.Size = new System.Drawing.Size(35, 25);
            this.btnRemove.TabIndex = 11;
            this.btnRemove.Text = GetLocalizedString(11602);
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // ContactFieldSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 276);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnRemoveAll);
            this.Controls.Add(this.btnAddAll);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.SelectedFieldsListBox);
            this.Controls.Add(this.lstOriginalContactFields);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.OkButton);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = (System.Drawing.Icon)resources.GetObject(GetLocalizedString(11852));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = GetLocalizedString(11934);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = GetLocalizedString(11730);
            this.Load += new System.EventHandler(this.ContactFieldSelectForm_Load);
            this.ResumeLayout(false);
        }
    }
}
