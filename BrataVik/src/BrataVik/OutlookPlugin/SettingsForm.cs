/*
 * Settings dialog for an Outlook add-in, shown modally; a caller sets Processor, SkinName and
 * SentHistoryType, then reads SkinName and SentHistoryType back after a DialogResult of OK. The
 * constructor gets the language selector, builds the layout and applies the add-in's stored skin.
 * ApplyLocalization, which has an event-handler signature, sets every caption from numbered
 * string-table ids or LangStrings and then reapplies SkinName through UpdateSkinGallery. The
 * connect handler logs the Processor off and back in with the three text boxes, with a loader form
 * shown meanwhile. The remaining handlers open the About, EULA and file dialogs.
 */
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using BrataVik.Shared;
using BrataVik.Lang;
using Microsoft.Office.Tools.Ribbon;

#pragma warning disable CS0618, CS0618, IDE1006

namespace BrataVik.OutlookPlugin;

public partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
{
    /// <summary>
    /// Has no value until a caller sets Processor; if it is still null, OnConnectClicked's LogOff
    /// exception is swallowed and LogIn's exception is shown to the user as an error message.
    /// </summary>
    private BrataVik.ActEngine.ActProcessor? actProcessor;

    /// <summary>
    /// Replaced on each ShowLoader call; HideLoader stops whichever instance is current, and its
    /// null check covers a first ShowLoader that failed before assigning.
    /// </summary>
    private LoaderForm loaderForm;

    /// <summary>
    /// Shared selector from LanguageSelector.GetInstance; it translates the keys that
    /// GetLookupValue returns for the numbered captions.
    /// </summary>
    private LanguageSelector languageSelector;

    /// <summary>
    /// A null or empty value is turned into "DefaultSkin" by UpdateSkinGallery; OnOkClicked
    /// overwrites it with the skin that is active when OK is pressed.
    /// </summary>
    private string skinName;

    /// <summary>
    /// Changes only on OK, and only when cmbHistoryType is enabled, so a caller's value survives a
    /// dialog in which the list was never loaded.
    /// </summary>
    private string sentHistoryType;

    private System.ComponentModel.IContainer components;

    private DevExpress.XtraEditors.SimpleButton btnOk;

    private DevExpress.XtraEditors.SimpleButton btnBrowse;

    private DevExpress.XtraEditors.LabelControl lblPassword;

    private DevExpress.XtraEditors.LabelControl lblUserName;

    private DevExpress.XtraEditors.LabelControl lblDatabase;

    internal System.Windows.Forms.TextBox txtPassword;

    internal System.Windows.Forms.TextBox txtUserName;

    internal System.Windows.Forms.TextBox txtDatabase;

    private DevExpress.XtraEditors.LabelControl lblAttachAs;

    internal System.Windows.Forms.ComboBox cmbHistoryRecordType;

    private DevExpress.XtraEditors.SimpleButton btnClose;

    internal System.Windows.Forms.CheckBox chkAttachToUsers;

    private DevExpress.XtraEditors.SimpleButton btnTestConnection;

    internal System.Windows.Forms.CheckBox chkMakeHistoryPrivate;

    protected internal System.Windows.Forms.CheckBox ckbAttachAllSent;

    private DevExpress.XtraEditors.LabelControl lblAttachAllSent;

    protected internal System.Windows.Forms.CheckBox ckbLinkHistoryToOpp;

    protected internal System.Windows.Forms.CheckBox ckbLinkHistoryToCompany;

    private DevExpress.XtraEditors.LabelControl lblAccounts;

    protected internal System.Windows.Forms.CheckedListBox cklbAccounts;

    protected internal System.Windows.Forms.CheckBox ckbChangeIcon;

    protected internal System.Windows.Forms.CheckBox ckbPromptToCreateContact;

    private DevExpress.XtraBars.FormAssistant formAssistant;

    private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;

    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageMain;

    private DevExpress.XtraBars.BarButtonItem barBtnHelp;

    private DevExpress.XtraBars.RibbonGalleryBarItem galleryBarSkins;

    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageSettings;

    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupVisual;

    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageAbout;

    private DevExpress.XtraBars.PopupControlContainer popupContainer;

    private DevExpress.XtraBars.BarButtonItem barBtnAbout;

    private DevExpress.XtraBars.Ribbon.GalleryControl galleryControl;

    private DevExpress.XtraBars.Ribbon.GalleryControlClient galleryClient;

    private DevExpress.XtraBars.BarButtonItem barBtnEula;

    private DevExpress.XtraBars.PopupMenu popupMenuTools;

    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupHelp;

    private DevExpress.XtraBars.BarButtonItem barBtnShowEula;

    private DevExpress.XtraBars.BarButtonItem barBtnReset;

    private DevExpress.XtraEditors.SimpleButton btnSaveSettings;

    private DevExpress.XtraEditors.SimpleButton btnClearLog;

    protected internal System.Windows.Forms.ListBox lbIgnoreList;

    protected internal System.Windows.Forms.CheckBox ckbAttachIncoming;

    private DevExpress.XtraEditors.LabelControl lblRestartNote;

    private DevExpress.XtraEditors.LabelControl lblIgnoreList;

    private DevExpress.XtraBars.BarButtonItem barBtnViewLogs;

    private DevExpress.XtraEditors.LabelControl lblIgnoreHint;

    private DevExpress.XtraTab.XtraTabControl tabMain;

    private DevExpress.XtraTab.XtraTabPage tabGeneral;

    private DevExpress.XtraEditors.GroupControl grpGeneral;

    private DevExpress.XtraTab.XtraTabPage tabAdvanced;

    private DevExpress.XtraEditors.GroupControl grpAccounts;

    private DevExpress.XtraEditors.GroupControl grpHistory;

    private DevExpress.XtraEditors.GroupControl grpHistoryAttachment;

    private DevExpress.XtraTab.XtraTabPage tabExclusions;

    private DevExpress.XtraEditors.LabelControl lblNote;

    private DevExpress.XtraEditors.LabelControl lblSkinNote;

    internal System.Windows.Forms.ComboBox cmbHistoryType;

    private DevExpress.XtraEditors.SimpleButton btnLoad;

    private DevExpress.XtraBars.BarButtonGroup barBtnGroup;

    private DevExpress.XtraBars.BarButtonItem barBtnAdmin;

    private DevExpress.XtraBars.PopupMenu popupMenuAdmin;

    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupAdmin;

    private DevExpress.XtraBars.PopupMenu popupMenuHelp;

    private DevExpress.XtraBars.BarButtonItem barBtnDocs;

    /// <summary>
    /// Plain pass-through to actProcessor with no null check; it has to be set before the connect
    /// handler runs.
    /// </summary>
    public BrataVik.ActEngine.ActProcessor Processor
    {
        get
        {
            return actProcessor;
        }
        set
        {
            actProcessor = value;
        }
    }

    /// <summary>
    /// Read by UpdateSkinGallery to choose the skin and written by OnOkClicked; a caller can set it
    /// to choose the starting skin.
    /// </summary>
    public string SkinName
    {
        get
        {
            return skinName;
        }
        set
        {
            skinName = value;
        }
    }

    public string SentHistoryType
    {
        get
        {
            return sentHistoryType;
        }
        set
        {
            sentHistoryType = value;
        }
    }

    public SettingsForm()
    {
        // The selector is fetched before BuildLayout, so it is ready for any localization that
        // runs afterwards.
        languageSelector = LanguageSelector.GetInstance;
        BuildLayout();
        // Only a non-empty stored skin is applied; otherwise the current default look-and-feel
        // stays as it is.
        if (!string.IsNullOrEmpty(BrataVik.OutlookAddin.Ribbon1.SKIN_NAME))
        {
            UserLookAndFeel.Default.SetSkinStyle(BrataVik.OutlookAddin.Ribbon1.SKIN_NAME);
        }
    }

    private void OnOkClicked(object sender, EventArgs e)
    {
        // An empty record-type text stops the save: the error is shown, DialogResult is not set
        // and the form stays open.
        if (string.IsNullOrEmpty(cmbHistoryRecordType.Text))
        {
            MessageBox.Show(HistoryTypeRequiredMessage(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        // Captures the skin the user picked from the gallery, which is the one active on the
        // shared default look-and-feel.
        SkinName = UserLookAndFeel.Default.SkinName;
        // The history type list is filled (and enabled) by the Load button; until then the saved
        // type stays.
        if (cmbHistoryType.Enabled)
        {
            SentHistoryType = cmbHistoryType.Text;
        }
        // Setting DialogResult on a form shown with ShowDialog closes it, and the caller sees OK.
        base.DialogResult = DialogResult.OK;
    }

    private void OnBrowseFileClicked(object sender, EventArgs e)
    {
        OpenFileDialog openFileDialog = new OpenFileDialog();
        openFileDialog.Title = "<unreadable>";
        // With DereferenceLinks on, picking a shortcut returns the path of its target instead of
        // the link file.
        openFileDialog.DereferenceLinks = true;
        if (openFileDialog.ShowDialog() == DialogResult.OK)
        {
            // Only a confirmed choice replaces the path; cancelling leaves txtDatabase as it was.
            this.txtDatabase.Text = openFileDialog.FileName;
        }
    }

    private void OnAboutButtonClicked(object sender, EventArgs e)
    {
        // The dialog is owned by this form so it stays above it; like OnAboutItemClicked, this
        // form is disposed afterwards.
        using AboutForm aboutForm = new AboutForm();
        aboutForm.Owner = this;
        aboutForm.ShowDialog();
    }

    private void ApplyLocalization(object sender, EventArgs e)
    {
        this.Text = FormTitleText();
        // Numbered captions take two steps: GetLookupValue maps the id to a key, and
        // languageSelector.GetString translates that key into the current language.
        lblDatabase.Text = languageSelector.GetString(GetLookupValue(1310));
        lblUserName.Text = languageSelector.GetString(GetLookupValue(1326));
        lblPassword.Text = languageSelector.GetString(GetLookupValue(1342));
        btnTestConnection.Text = languageSelector.GetString(GetLookupValue(1358));
        btnOk.Text = languageSelector.GetString(GetLookupValue(1374));
        chkAttachToUsers.Text = languageSelector.GetString(GetLookupValue(1390));
        ckbAttachIncoming.Text = languageSelector.GetString(GetLookupValue(1406));
        chkMakeHistoryPrivate.Text = languageSelector.GetString(GetLookupValue(1422));
        chkMakeHistoryPrivate.Text = languageSelector.GetString(GetLookupValue(1440));
        lblAttachAllSent.Text = languageSelector.GetString(GetLookupValue(1458));
        ckbLinkHistoryToCompany.Text = languageSelector.GetString(GetLookupValue(1476));
        ckbLinkHistoryToOpp.Text = languageSelector.GetString(GetLookupValue(1494));
        // From here the captions come straight from LangStrings or the marker helpers, without
        // going through languageSelector.
        barBtnHelp.Caption = HelpButtonText();
        ribbonGroupVisual.Text = VisualGroupText();
        ribbonGroupHelp.Text = HelpGroupText();
        barBtnEula.Caption = EulaButtonText();
        barBtnShowEula.Caption = ShowEulaText();
        barBtnViewLogs.Caption = ViewLogsText();
        barBtnReset.Caption = ResetBarButtonText();
        tabGeneral.Text = GeneralTabText();
        grpGeneral.Text = GeneralGroupBoxText();
        lblRestartNote.Text = RestartNoteText();
        tabAdvanced.Text = AdvancedTabText();
        lblAttachAs.Text = AttachAsLabelText();
        lblSkinNote.Text = SkinNoteText();
        btnLoad.Text = LoadButtonText();
        ckbChangeIcon.Text = ChangeIconText();
        grpHistoryAttachment.Text = HistoryAttachmentGroupText();
        grpHistory.Text = HistoryGroupText();
        ckbPromptToCreateContact.Text = PromptToCreateContactText();
        grpAccounts.Text = AccountsGroupText();
        lblAccounts.Text = AccountsLabelText();
        tabExclusions.Text = ExclusionsTabText();
        lblIgnoreList.Text = IgnoreListLabelText();
        lblIgnoreHint.Text = IgnoreHintText();
        lblNote.Text = NoteLabelText();
        btnClose.Text = CloseButtonText();
        // Runs after all the captions are set, so the skin is applied last and restyles the form
        // with its final text.
        UpdateSkinGallery();
    }

    private void UpdateSkinGallery()
    {
        galleryControl.Gallery.AutoSize = DevExpress.XtraBars.Ribbon.GallerySizeMode.Default;
        popupContainer.AutoSize = true;
        popupContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        galleryControl.PerformLayout();
        // A 6 by 6 layout gives the skin gallery room for 36 visible items at once.
        galleryControl.Gallery.ColumnCount = 6;
        galleryControl.Gallery.RowCount = 6;
        // A null or empty SkinName is stored back as "DefaultSkin", so a later read of SkinName
        // returns that name instead of nothing.
        if (string.IsNullOrEmpty(SkinName))
        {
            SkinName = "DefaultSkin";
        }
        UserLookAndFeel.Default.SetSkinStyle(SkinName);
    }

    private void OnCancelClicked(object sender, EventArgs e)
    {
        // Closing a modal form this way sets the result to Cancel, so the caller keeps its own
        // SentHistoryType.
        Close();
    }

    private void OnConnectClicked(object sender, EventArgs e)
    {
        // The loader goes up before any database work, so the user sees progress while LogOff and
        // LogIn block the UI thread.
        ShowLoader();
        try
        {
            // Any existing session is closed first; its failures are ignored, so not being logged
            // in yet does not stop the test.
            Processor.LogOff();
        }
        catch
        {
        }
        try
        {
            // Arguments go in the order file path, then user name, then password; the
            // file path comes from txtDatabase, which the browse dialog fills.
            Processor.LogIn(txtDatabase.Text, txtUserName.Text, txtPassword.Text);
            // The loader is stopped before the message box opens, so the box is not shown behind
            // the loader.
            HideLoader();
            // A successful login gets a string-table message with an information icon; failures go
            // to the catch with the exception text.
            MessageBox.Show(languageSelector.GetString(GetLookupValue(1556)), "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        catch (Exception ex)
        {
            // On failure the loader is hidden and the exception message is shown, then the method
            // returns before the final HideLoader.
            HideLoader();
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        HideLoader();
    }

    private void HideLoader()
    {
        try
        {
            // The field is copied to a local so that the null check and the Stop call use the same
            // instance.
            LoaderForm? loader = loaderForm;
            if (loader != null)
            {
                loader.Stop();
            }
            // Pumps pending window messages so the loader's stop is painted before the next
            // message box or dialog.
            Application.DoEvents();
            // Cursor.Show raises the system cursor's display count by one, so the pointer is
            // visible again after the loader.
            Cursor.Show();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Every failure is swallowed, so a loader that cannot be shown never stops the connection test
    /// that called it.
    /// </summary>
    private void ShowLoader()
    {
        try
        {
            // A new loader is created on each call, and the field then points to the newest one.
            loaderForm = new LoaderForm();
            loaderForm.Show();
        }
        catch
        {
        }
    }

    private void OnAboutClicked(object sender, EventArgs e)
    {
        using AboutForm aboutForm = new AboutForm();
        // Owned by this form, as in OnAboutButtonClicked, so the About box stays on top of the
        // settings window.
        aboutForm.Owner = this;
        aboutForm.ShowDialog();
    }

    private void OnEulaClicked(object sender, EventArgs e)
    {
        // Shown without an owner, unlike the About dialogs; the finally block disposes it even if
        // ShowDialog throws.
        BrataVik.OutlookAddin.EULAForm eulaForm = new BrataVik.OutlookAddin.EULAForm();
        try
        {
            eulaForm.ShowDialog();
        }
        finally
        {
            if (eulaForm != null)
            {
                eulaForm.Dispose();
            }
        }
    }

    /// <summary>
    /// Empty handler with the standard button-click signature.
    /// </summary>
    private void OnNoOpClicked(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Empty handler with the bar-item click signature.
    /// </summary>
    private void OnNoOpItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
    }

    private void OnEulaItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // Same steps as OnEulaClicked, but with the signature a ribbon bar item needs.
        BrataVik.OutlookAddin.EULAForm eulaForm = new BrataVik.OutlookAddin.EULAForm();
        try
        {
            eulaForm.ShowDialog();
        }
        finally
        {
            if (eulaForm != null)
            {
                eulaForm.Dispose();
            }
        }
    }

    private void OnAboutItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // The try/finally does what the using blocks in the other About handlers do: the dialog is
        // disposed however ShowDialog ends.
        AboutForm aboutForm = new AboutForm();
        try
        {
            aboutForm.Owner = this;
            aboutForm.ShowDialog();
        }
        finally
        {
            if (aboutForm != null)
            {
                aboutForm.Dispose();
            }
        }
    }

    // The string-table and LangStrings look-ups the load handler calls. Captions LangStrings has no
    // key for are marker-only, like the hidden strings.
    private static string GetLookupValue(int id) => Localization.ResourceLookup.GetString(id);
    private static string HistoryTypeRequiredMessage() => LangStrings.SettingsForm_btnSave_Click_Please_select_a_valid_history_type_before_saving_;
    /// <summary>
    /// nameof gives the method's own name, so the caption reads literally "#FormTitleText".
    /// </summary>
    private static string FormTitleText() => "#" + nameof(FormTitleText);
    private static string HelpButtonText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Skin_Selector;
    private static string VisualGroupText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Visual;
    private static string HelpGroupText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Help;
    private static string EulaButtonText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Help;
    private static string ShowEulaText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_EULA;
    private static string ViewLogsText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_View_logs;
    private static string ResetBarButtonText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_About_BrataVik;
    private static string GeneralTabText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Act__Database;
    /// <summary>
    /// Returns the same string as GeneralTabText, so the General tab and its group box always show
    /// the same caption.
    /// </summary>
    private static string GeneralGroupBoxText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Act__Database;
    private static string RestartNoteText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load__b_Note___b__Changes_to_settings_in_this_area_require_a_restart_of_Outlook_to_take_effect_;
    /// <summary>
    /// A marker caption: the Advanced tab shows "#AdvancedTabText".
    /// </summary>
    private static string AdvancedTabText() => "#" + nameof(AdvancedTabText);
    private static string AttachAsLabelText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Attach_As_;
    private static string SkinNoteText() => "#" + nameof(SkinNoteText);
    private static string LoadButtonText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Load;
    private static string ChangeIconText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Change_icon_for_mail_messages_that_are_attached_successfully;
    private static string HistoryAttachmentGroupText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_History_Attachment_Type;
    /// <summary>
    /// A marker caption: the history group shows "#HistoryGroupText".
    /// </summary>
    private static string HistoryGroupText() => "#" + nameof(HistoryGroupText);
    private static string PromptToCreateContactText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_When_sending_emails__prompt_to_create_Contact__if_not_found_in_database;
    private static string AccountsGroupText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Excluded_Outlook_Accounts;
    private static string AccountsLabelText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load__b_Ignore__b__automatic_history_recording_from_the_following_accounts_;
    private static string ExclusionsTabText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Exclusions;
    private static string IgnoreListLabelText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Ignore__b_automatic_attachment__b__if_sender_recipient_s_email_address_ends_with_any_of_the_following_text_;
    private static string IgnoreHintText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_You_may_enter_only_a_domain__or_an_entire_email_address_if_you_only_wish_that_address_to_be_ignored_;
    private static string NoteLabelText() => LangStrings.SettingsForm_ConfigureDatabaseForm_Load_This_applies_to_both_outgoing_and_incoming_messages;
    /// <summary>
    /// Uses the shared close caption from LangStrings, not a key specific to this form.
    /// </summary>
    private static string CloseButtonText() => LangStrings.CAPTION_CLOSE;

    private static void OpenFileExplorer(string folder)
    {
        // Passes the path straight to Process.Start(string), so the shell's handler for that path
        // decides how it opens; a bad path throws and nothing here catches it.
        System.Diagnostics.Process.Start(folder);
    }
}
