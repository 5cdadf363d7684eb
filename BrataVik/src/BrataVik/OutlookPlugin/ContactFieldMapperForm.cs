/*
 * Dialog for setting how contact fields map to Act fields, which fields are duplicate-checked, the
 * activity and history types, the overwrite choice and the opportunity defaults. The constructor
 * takes an ActProcessor and uses it at once to fill the process and product combos. ApplyLanguage,
 * an event handler, then fills the overwrite and activity choices using the property values
 * already set, and sets the form's captions in the selected language. The public properties are
 * plain read-write wrappers over the private fields and add no checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Lang;
using BrataVik.OutlookAddin;
using BrataVik.Shared;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;

namespace BrataVik.OutlookPlugin
{
    public partial class ContactFieldMapperForm : XtraForm
    {
        private ContactFieldMap fieldMap;
        private List<string> actFieldList;
        private HashSet<string> dupeCheckFields;
        private List<string> activityTypeList;
        private List<string> historyTypeList;
        /// <summary>
        /// Holds the text of the overwrite choice. ApplyLanguage selects it by exact match against
        /// the localized combo items, so a value in another language or spelling matches nothing.
        /// </summary>
        private string overwriteAction;
        private ActProcessor act;
        /// <summary>
        /// Resolved once when the form is constructed; every caption lookup in ApplyLanguage goes
        /// through this one selector.
        /// </summary>
        private readonly LanguageSelector languageSelector = LanguageSelector.GetInstance;
        private IContainer components;

        public ContactFieldMap Map
        {
            get { return this.fieldMap; }
            set { this.fieldMap = value; }
        }

        public List<string> ActFields
        {
            get { return this.actFieldList; }
            set { this.actFieldList = value; }
        }

        public HashSet<string> FieldToDupeCheck
        {
            get { return this.dupeCheckFields; }
            set { this.dupeCheckFields = value; }
        }

        public List<string> ActivityTypes
        {
            get { return this.activityTypeList; }
            set { this.activityTypeList = value; }
        }

        public List<string> HistoryTypes
        {
            get { return this.historyTypeList; }
            set { this.historyTypeList = value; }
        }

        public string OverwriteAction
        {
            get { return this.overwriteAction; }
            set { this.overwriteAction = value; }
        }

        public ActProcessor Act
        {
            get { return this.act; }
            set { this.act = value; }
        }

        public ContactFieldMapperForm(ActProcessor actProcessor)
        {
            // Set before anything else because the combo filling at the end of the constructor
            // calls into the processor.
            this.Act = actProcessor;
            this.InitializeComponent();
            // The skin is set on UserLookAndFeel.Default, so it changes every DevExpress control
            // that follows the default look and feel, not only this form; a null or empty name
            // leaves the current skin in place.
            if (!string.IsNullOrEmpty(Ribbon1.SKIN_NAME))
            {
                UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;
            }
            // Must come after InitializeComponent, which creates cbProcess and cbProduct.
            this.LoadComboData();
        }

        /// <summary>
        /// Event handler that runs ActFieldMapper_Load (the grid) before the combos and labels are filled, then
        /// replaces every visible caption with the selected language's text.
        /// </summary>
        private void ApplyLanguage(object sender, EventArgs e)
        {
            this.ActFieldMapper_Load(sender, e);
            // The three overwrite options are appended without clearing, so running this handler a
            // second time lists each option twice.
            this.overwriteCombo.Items.Add(GetLocalizedString(this.languageSelector, GetLookupValue(6872)));
            this.overwriteCombo.Items.Add(GetLocalizedString(this.languageSelector, GetLookupValue(6888)));
            this.overwriteCombo.Items.Add(GetLocalizedString(this.languageSelector, GetLookupValue(6904)));
            if (!string.IsNullOrEmpty(this.OverwriteAction))
            {
                // IndexOf compares against the localized item text; a value that is not found
                // gives -1, which leaves no option selected.
                this.overwriteCombo.SelectedIndex = this.overwriteCombo.Items.IndexOf(this.OverwriteAction);
            }
            else
            {
                // With no stored choice, the third option added above becomes the default,
                // provided the combo held no items before them.
                this.overwriteCombo.SelectedIndex = 2;
            }
            if (string.IsNullOrEmpty(this.activityCombo.Text))
            {
                // Picks the first activity type when none is shown. The combo must already hold at
                // least one item, or setting index 0 throws.
                this.activityCombo.SelectedIndex = 0;
            }
            this.Text = GetLocalizedString(this.languageSelector, GetLookupValue(6920));
            this.fieldsTab.Text = GetLocalizedString(this.languageSelector, GetLookupValue(6936));
            this.activityTab.Text = GetLocalizedString(this.languageSelector, GetLookupValue(6952));
            this.mappingGroup.Text = GetLocalizedString(this.languageSelector, GetLookupValue(6968));
            this.titleLabel.Text = GetLocalizedString(this.languageSelector, GetLookupValue(6984));
            this.outlookFieldColumn.HeaderText = GetLocalizedString(this.languageSelector, GetLookupValue(7000));
            this.actFieldColumn.HeaderText = GetLocalizedString(this.languageSelector, GetLookupValue(7016));
            this.dupeCheckColumn.HeaderText = GetLocalizedString(this.languageSelector, GetLookupValue(7032));
            this.optionsGroup.Text = GetLocalizedString(this.languageSelector, GetLookupValue(7048));
            this.hintLabel.Text = GetLocalizedString(this.languageSelector, GetLookupValue(7064));
            // Uses the same key as the activity tab, so the tab and the group always carry the
            // same caption.
            this.activityGroup.Text = GetLocalizedString(this.languageSelector, GetLookupValue(6952));
            this.activityLabel.Text = GetLocalizedString(this.languageSelector, GetLookupValue(7080));
            this.btnOK.Text = GetLocalizedString(this.languageSelector, GetLookupValue(7096));
            this.cancelButton.Text = GetLocalizedString(this.languageSelector, GetLookupValue(7112));
            this.autoCreateCheck.Text = GetLocalizedString(this.languageSelector, GetLookupValue(7144));
            this.historyTab.Text = GetLocalizedString(this.languageSelector, GetLookupValue(7162));
            this.historyGroup.Text = GetLocalizedString(this.languageSelector, GetLookupValue(7180));
            this.historyLabel.Text = GetLocalizedString(this.languageSelector, GetLookupValue(7198));
            this.attachEmailCheck.Text = GetAlwaysAttachEmailLabel();
            this.exclusionTab.Text = GetContactExclusionSettingsLabel();
            this.noteLabel.Text = GetIgnoreHistoryLabel();
            this.exclusionFieldLabel.Text = GetActFieldLabel();
            this.exclusionValueLabel.Text = GetValueLabel();
            this.opportunityTab.Text = GetOpportunitySettingsLabel();
            this.opportunityDefaultsLabel.Text = GetOpportunityDefaultsLabel();
            this.processLabel.Text = GetProcessLabel();
            this.stageLabel.Text = GetStageLabel();
            this.productLabel.Text = GetProductLabel();
            this.quantityLabel.Text = GetQuantityLabel();
            this.closeDateLabel.Text = GetEstimatedCloseDateLabel();
            this.daysInFutureLabel.Text = GetDaysInFutureLabel();
            // Setting each column's DefaultCellStyle overrides the grid-wide cell style, so every
            // cell in every column takes this colour.
            Color highlightColor = GetHighlightColor();
            foreach (DataGridViewColumn column in this.mappingGrid.Columns)
                column.DefaultCellStyle.BackColor = highlightColor;
        }

        private void LoadComboData()
        {
            this.FillComboBoxes();
        }

        private void FillComboBoxes()
        {
            // Both lists are appended rather than replaced, so this must run only once per form.
            // Products go in as ProductDto objects, so the selected item is the object itself, not
            // its text.
            List<string> activeProcesses = this.Act.GetActiveProcesses();
            this.cbProcess.Properties.Items.AddRange(activeProcesses.ToArray());
            List<ProductDto> products = this.Act.GetProducts();
            this.cbProduct.Properties.Items.AddRange(products.ToArray());
        }

        private void BindActivityTypes()
        {
            // Clearing first lets this run again after ActivityTypes changes without duplicating
            // items. ActivityTypes must not be null, or ToArray throws.
            this.activityCombo.Items.Clear();
            this.activityCombo.Items.AddRange(this.ActivityTypes.ToArray());
        }

        private void BindHistoryTypes()
        {
            // Same clear-then-fill pattern as the activity combo, so HistoryTypes must be set
            // before this runs.
            this.historyCombo.Items.Clear();
            this.historyCombo.Items.AddRange(this.HistoryTypes.ToArray());
        }

        // The string-table and LangStrings look-ups the load handler calls. A key LangStrings lacks
        // (the hidden ones, "#6872") stays as it is, so the combo items are never null.
        private static string GetLookupValue(int id) => Localization.ResourceLookup.GetString(id);
        /// <summary>
        /// An empty string from the selector is not null, so it is returned unchanged and gives a
        /// blank caption rather than the key.
        /// </summary>
        private static string GetLocalizedString(LanguageSelector selector, string key) => selector.GetString(key) ?? key;
        private static string GetAlwaysAttachEmailLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Always_attach_email_to_Activity;
        private static string GetContactExclusionSettingsLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Contact_Exclusion_Settings;
        private static string GetIgnoreHistoryLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Ignore_automatic_history_recording_for_Act_Contacts_that_contain_the_following_value_in_the_selected_field;
        private static string GetActFieldLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Act_Field_;
        private static string GetValueLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Value_;
        private static string GetOpportunitySettingsLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Opportunity_Settings;
        private static string GetOpportunityDefaultsLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_When_creating_Opportunity_from_Act__set_the_following_default_values;
        private static string GetProcessLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Process;
        private static string GetStageLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Stage;
        private static string GetProductLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Product;
        private static string GetQuantityLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Quantity;
        private static string GetEstimatedCloseDateLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_Estimated_Close_Date;
        private static string GetDaysInFutureLabel() => LangStrings.ContactFieldMapperForm_ContactFieldMapperForm_Load_days_in_future;
        // The grid's own background (the designer's BackgroundColor).
        private static Color GetHighlightColor() => Color.White;
    }
}
