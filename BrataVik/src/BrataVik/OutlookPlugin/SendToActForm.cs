/*
 * Runs a dialog that either records selected Outlook mail items as history through an
 * ActProcessor, linked to chosen contacts, companies, groups and opportunities, or exports
 * selected Outlook contacts as contact records and updates any duplicates found. Before showing
 * the form, the caller sets SelectedRecords, _act, config, OutlookApp, IsImportingMail and,
 * optionally, lstRecipients. Load translates the captions and, in mail mode, preselects contacts
 * and the history type. Link buttons edit the four link lists through EntityLinkForm, and
 * UpdateSharedEntitiesDisplay shows them. Send starts a new BackgroundWorker that processes the
 * items on a worker thread, marshals progress and log output through Invoke, and shares bErrors
 * and bCancelDeclined with the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using BrataVik.ActEngine;
using BrataVik.Lang;
using BrataVik.Shared;
using BrataVik.OutlookAddin;
using BrataVik.Config;

namespace BrataVik.OutlookPlugin
{
    /// <summary>
    /// Load, MatchSenderContacts and the worker use SelectedRecords, _act and config without null
    /// checks, so the caller must assign all three before the form is shown.
    /// </summary>
    public class SendToActForm : DevExpress.XtraEditors.XtraForm
    {
        private BackgroundWorker bWorker;
        /// <summary>
        /// Holds the Outlook items to process, in order. Mail mode expects MailItem entries and
        /// contact mode expects ContactItem entries. Its Count becomes the progress bar maximum.
        /// </summary>
        private List<object> _selectedRecords = null;


        public List<object> SelectedRecords
        {
            get { return _selectedRecords; }
            set { _selectedRecords = value; }
        }
        /// <summary>
        /// Used for every lookup, name list, history write and contact write in this form, and
        /// passed on to each EntityLinkForm as its Processor.
        /// </summary>
        public ActProcessor _act { get; set; }
        /// <summary>
        /// Supplies the privacy and icon flags, the contact field map, the fields to check for
        /// duplicates, the overwrite action, the exclusion field and value, and the starting
        /// history type.
        /// </summary>
        public ConfigurationItem config { get; set; }
        private bool _isImportingMail = false;
        /// <summary>
        /// When non-empty, these addresses replace the senders of the selected mails as the lookup
        /// for preselected contacts in MatchSenderContacts.
        /// </summary>
        public List<string> lstRecipients = null;
        public int iSelectedHistoryType;
        /// <summary>
        /// Chooses between mail history mode and contact export mode. Load reads it to reveal the
        /// mail-only controls, so it must be set before the form loads.
        /// </summary>
        public bool IsImportingMail
        {
            get { return _isImportingMail; }
            internal set { _isImportingMail = value; }
        }

        private Microsoft.Office.Interop.Outlook.Application outlookApp;
        /// <summary>
        /// Used to read the user's own addresses, which decide whether a mail is incoming, and to
        /// get the namespace for Exchange sender lookups. Only the mail path reads it.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.Application OutlookApp
        {
            get { return outlookApp; }
            internal set { outlookApp = value; }
        }

        private LanguageSelector languageSelector = LanguageSelector.GetInstance;
        /// <summary>
        /// The four link lists start empty rather than null, so the Count checks in BtnSend_Click
        /// work before any dialog has run. They are replaced whole by dialog results or lookups,
        /// and the same lists are passed for every item in a run.
        /// </summary>
        private List<object> sAllContacts = new List<object>();
        private List<object> sAllCompanies = new List<object>();
        private List<object> sAllGroups = new List<object>();
        private List<object> sAllOpportunities = new List<object>();
        /// <summary>
        /// Written by the worker when any item fails, and read by BWorker_RunWorkerCompleted to
        /// choose the message and whether to close the form.
        /// </summary>
        private bool bErrors = false;
        /// <summary>
        /// Written by BtnCancel_Click on the UI thread and read and written by the worker thread,
        /// which is why it is volatile. While true, a pending cancellation does not prompt again.
        /// </summary>
        private volatile bool bCancelDeclined = false;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl grpDetails;
        private System.Windows.Forms.TextBox edtSendLog;
        private System.Windows.Forms.ProgressBar pbProgress;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.GroupControl grpLink;
        private DevExpress.XtraEditors.LabelControl lblLinkedRecords;
        private DevExpress.XtraEditors.SimpleButton btnAddOpp;
        private DevExpress.XtraEditors.SimpleButton btnAddGroup;
        private DevExpress.XtraEditors.SimpleButton btnAddCompany;
        private DevExpress.XtraEditors.SimpleButton btnSend;
        private System.Windows.Forms.TextBox txtEntities;
        private DevExpress.XtraEditors.SimpleButton btnAddContact;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.LabelControl lblHistType;
        internal System.Windows.Forms.ComboBox historyTypeComboBox;
        private DevExpress.XtraBars.FormAssistant formAssistant1;

        /// <summary>
        /// UserLookAndFeel.Default is process-wide, so setting the skin here changes it for every
        /// DevExpress control that uses the default look and feel, not just this form.
        /// </summary>
        public SendToActForm()
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(Ribbon1.SKIN_NAME))
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = Ribbon1.SKIN_NAME;
        }

        /// <summary>
        /// Every caption, separator, regex pattern and comparison value in this form is fetched by
        /// numeric id. Some results are then passed through languageSelector.GetString for
        /// translation.
        /// </summary>
        private static string GetResourceString(int id)
        {
            return Localization.ResourceLookup.GetString(id);
        }

        /// <summary>
        /// Adds one line per non-empty list, always in the order contacts, companies, groups,
        /// opportunities. Each line is a separator resource, a translated label, a second separator
        /// and the names from the processor. For example, with two contacts and one group linked,
        /// the result is two lines, contacts first. With nothing linked, a translated fallback text
        /// is shown instead.
        /// </summary>
        private void UpdateSharedEntitiesDisplay()
        {
            string text = "";
            if (this.sAllContacts != null && this.sAllContacts.Count > 0)
            {
                text = text +
                    GetResourceString(12590) +
                    languageSelector.GetString(GetResourceString(12596)) +
                    GetResourceString(12612) +
                    this._act.GetContactNames(this.sAllContacts) +
                    Environment.NewLine;
            }
            if (this.sAllCompanies != null && this.sAllCompanies.Count > 0)
            {
                text = text +
                    GetResourceString(12590) +
                    languageSelector.GetString(GetResourceString(12622)) +
                    GetResourceString(12612) +
                    this._act.GetCompanyName(this.sAllCompanies) +
                    Environment.NewLine;
            }
            if (this.sAllGroups != null && this.sAllGroups.Count > 0)
            {
                text = text +
                    GetResourceString(12590) +
                    languageSelector.GetString(GetResourceString(12638)) +
                    GetResourceString(12612) +
                    this._act.GetGroupNames(this.sAllGroups) +
                    Environment.NewLine;
            }
            if (this.sAllOpportunities != null && this.sAllOpportunities.Count > 0)
            {
                text = text +
                    GetResourceString(12590) +
                    languageSelector.GetString(GetResourceString(12654)) +
                    GetResourceString(12612) +
                    this._act.GetOpportunityNames(this.sAllOpportunities) +
                    Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(text))
            {
                this.txtEntities.Text = text;
            }
            else
            {
                this.txtEntities.Text = languageSelector.GetString(GetResourceString(12670));
            }
        }

        private void SendToActForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The pattern and the replacement text both come from resources; the escaped invalid
        /// characters are put into the pattern through string.Format.
        /// </summary>
        private string CheckValidFileName(string value)
        {
            // A null or empty subject gets a fresh GUID, so each such mail is saved under its own
            // temp file name rather than colliding with the others.
            if (string.IsNullOrEmpty(value))
                return Guid.NewGuid().ToString();

            // Regex.Escape makes regex metacharacters among the invalid characters, such as the
            // backslash, match literally once they are placed in the pattern.
            var invalidFileNameChars = System.Text.RegularExpressions.Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            var invalidCharsPattern = string.Format(GetResourceString(15968), invalidFileNameChars);
            return System.Text.RegularExpressions.Regex.Replace(value, invalidCharsPattern, GetResourceString(16014));
        }

        /// <summary>
        /// Runs on a thread-pool thread and handles each selected record in turn, either through
        /// the mail branch or the contact branch. Control.Invoke is synchronous, so the worker
        /// waits for the UI thread at each progress step and each log line.
        /// </summary>
        private void BWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Fallback value used when the combo box selection does not match any case below.
            HistoryRecordType reType = HistoryRecordType.EMAIL;
            // The combo box and progress bar belong to the UI thread, so the history type is read
            // and the bar is reset through Invoke before the loop starts. reType stays EMAIL if
            // the selected index is outside 0 to 4.
            this.Invoke((MethodInvoker)delegate
            {
                // This code already runs on the UI thread inside Invoke, so the nested Invoke runs
                // at once. BtnSend_Click has already made the same visibility changes through
                // UIDisableControl.
                this.InvokeUIDisableControl();
                // The bar advances once per item, including skipped and failed items, so with five
                // records it reaches 5 exactly at the last item.
                this.pbProgress.Maximum = this.SelectedRecords.Count;
                this.pbProgress.Value = 0;

                // Activity Log Type
                // Email = 1
                // Phone (Incoming) = 2
                // Phone (Outgoing) = 3
                // Personal = 4
                switch (this.historyTypeComboBox.SelectedIndex)
                {
                    case 0:
                        // Outgoing Email
                        reType = HistoryRecordType.OUTGOING_EMAIL;
                        break;
                    case 1:
                        // Email
                        reType = HistoryRecordType.EMAIL;
                        break;
                    case 2:
                        // Incoming Phone
                        reType = HistoryRecordType.INCOMING_PHONE;
                        break;
                    case 3:
                        // Outgoing Phone
                        reType = HistoryRecordType.OUTGOING_PHONE;
                        break;
                    case 4:
                        // Personal
                        reType = HistoryRecordType.PERSONAL;
                        break;
                    default:
                        break;
                }
            });
            // This is reset before each run, so the completion dialog reflects only the current
            // send.
            this.bErrors = false;

            // The list is enumerated on the worker thread, so SelectedRecords must not be replaced
            // or modified while a send is running, or the enumeration can fail.
            foreach (object r in this.SelectedRecords)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    // Increment the value of the ProgressBar a value of one each time. 
                    this.pbProgress.Value = this.pbProgress.Value + 1;
                });

                // Cancellation is checked only between items, after the progress bar has already
                // advanced for the current one, and only takes effect if the user confirms.
                // Answering No keeps the loop running without asking again until Cancel is
                // clicked again. Returning here still raises RunWorkerCompleted, so the completion
                // message and button swap still happen.
                if (this.bWorker.CancellationPending && !this.bCancelDeclined)
                {
                    // Yes stops the run before the current item is processed, so that item and all
                    // later ones are left untouched. bErrors keeps whatever earlier items set, so
                    // a cancelled run with no earlier failures ends with the success message.
                    if (DevExpress.XtraEditors.XtraMessageBox.Show(GetResourceString(16020), GetResourceString(38), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        return;
                    this.bCancelDeclined = true;
                }

                // In contact mode this outer try is the only handler. In mail mode the inner try
                // catches errors first, so this one sees only errors raised outside it.
                try
                {
                    if (this.IsImportingMail == true)
                    {
                        // Errors in one message are caught here, logged and flagged, so the
                        // remaining mails are still sent and the run ends with the error dialog.
                        try
                        {
                            Microsoft.Office.Interop.Outlook.MailItem m = r as MailItem;
                            // Selected items that are not mail items are skipped without a log
                            // line, but the progress bar has already counted them.
                            if (m == null)
                                continue;

                            // Logs a translated prefix followed by the subject, before any work on
                            // the item, so a failure that follows can be matched to its mail.
                            this.LogMessage(languageSelector.GetString(GetResourceString(16120)) + m.Subject);

                            // The file name is built by concatenating the temp directory, a
                            // resource prefix, the cleaned subject and a resource extension.
                            // Path.Combine receives that single string.
                            string tempPath = Path.GetTempPath();
                            // The subject is cleaned of invalid file name characters before it
                            // goes into the temp path; an empty subject becomes a new GUID. Two
                            // messages with the same cleaned subject share one path, so the
                            // existing file is deleted before each save.
                            string fileName = Path.Combine(tempPath + GetResourceString(954) + this.CheckValidFileName(m.Subject) + GetResourceString(12392));
                            if (File.Exists(fileName))
                                File.Delete(fileName);
                            // The format argument is passed as Type.Missing, so Outlook picks the
                            // save format. The file written here is the one passed to
                            // AttachEmailToAct.
                            m.SaveAs(fileName, System.Type.Missing);

                            // This only records whether the mail has any attachments; it is passed
                            // on as a flag with the saved file.
                            bool includeAttachments = false;
                            if (m.Attachments != null && m.Attachments.Count > 0)
                                includeAttachments = true;

                            // The user's own addresses are queried again for every mail item in
                            // the run.
                            List<string> myEmailAddresses = OutlookHelper.GetMyEmailAddresses(this.OutlookApp);
                            bool isIncoming = false;
                            string senderAddress = OutlookHelper.GetSMTPAddress(m);
                            // The sender is compared in lower case, so the addresses returned by
                            // GetMyEmailAddresses must also be lower case for an own message to
                            // count as outgoing. When the sender address is empty, the message is
                            // treated as outgoing.
                            if (!string.IsNullOrEmpty(senderAddress) && !myEmailAddresses.Contains(senderAddress.ToLower()))
                                isIncoming = true;

                            // Each mail is linked to the same four lists and the same reType. The
                            // privacy flag comes from config, and the returned id is used to mark
                            // the Outlook item.
                            Guid gHistId = this._act.AttachEmailToAct(fileName, m.Subject, m.Body, m.SentOn, this.sAllContacts, this.sAllCompanies, this.sAllGroups, this.sAllOpportunities, reType, includeAttachments, isIncoming, this.config.MakeHistoryPrivate, false, false);

                            // The returned history id is written back onto the Outlook item only
                            // after the history is created, so a failed attach leaves the mail
                            // unmarked and its icon unchanged.
                            OutlookHelper.SaveHistoryId(m, gHistId);
                            // The icon changes only when configured, and only after the history id
                            // has been saved on the item.
                            if (this.config.ChangeMailIcon)
                                OutlookHelper.ChangeMailIcon(m);

                            this.LogMessage(languageSelector.GetString(GetResourceString(16136)));
                        }
                        catch (System.Exception exception)
                        {
                            this.LogMessage(GetResourceString(16154) + exception.Message);
                            this.bErrors = true;
                        }
                    }
                    else
                    {
                        // In contact mode every selected item must be a ContactItem; any other
                        // item throws here and is caught below as an error for that item.
                        ContactItem oi = (ContactItem)r;
                        // Copies the Outlook fields into a ContactFieldObject that the duplicate
                        // check and UpdateContact consume. Some names differ between the two
                        // sides: Website comes from WebPage, each province from the matching State
                        // field, PrimaryPhone from the business number and FaxPhone from the
                        // business fax.
                        ContactFieldObject fn = new ContactFieldObject();
                        this.LogMessage(GetResourceString(16174) + oi.FullName);

                        fn.FullName = oi.FullName;
                        fn.Birthday = oi.Birthday;
                        fn.IMAddress = oi.IMAddress;
                        fn.Department = oi.Department;
                        fn.Website = oi.WebPage;
                        fn.Company = oi.CompanyName;
                        fn.Email1 = oi.Email1Address;

                        fn.Email2 = oi.Email2Address;
                        fn.Email3 = oi.Email3Address;
                        fn.BusAddress = oi.BusinessAddressStreet;
                        fn.HomeAddress = oi.HomeAddressStreet;
                        fn.MailingAddress = oi.MailingAddressStreet;
                        fn.OtherAddress = oi.OtherAddressStreet;

                        fn.BusCity = oi.BusinessAddressCity;
                        fn.HomeCity = oi.HomeAddressCity;
                        fn.MailingCity = oi.MailingAddressCity;
                        fn.OtherCity = oi.OtherAddressCity;

                        fn.BusProvince = oi.BusinessAddressState;
                        fn.HomeProvince = oi.HomeAddressState;
                        fn.MailingProvince = oi.MailingAddressState;
                        fn.OtherProvince = oi.OtherAddressState;

                        fn.BusPostalCode = oi.BusinessAddressPostalCode;
                        fn.HomePostalCode = oi.HomeAddressPostalCode;
                        fn.MailingPostalCode = oi.MailingAddressPostalCode;
                        fn.OtherPostalCode = oi.OtherAddressPostalCode;

                        fn.BusCountry = oi.BusinessAddressCountry;
                        fn.HomeCountry = oi.HomeAddressCountry;
                        fn.MailingCountry = oi.MailingAddressCountry;
                        fn.OtherCountry = oi.OtherAddressCountry;

                        fn.PrimaryPhone = oi.BusinessTelephoneNumber;
                        fn.HomePhone = oi.HomeTelephoneNumber;
                        fn.MobilePhone = oi.MobileTelephoneNumber;
                        fn.FaxPhone = oi.BusinessFaxNumber;
                        fn.OtherPhone = oi.OtherTelephoneNumber;

                        fn.JobTitle = oi.JobTitle;

                        this.LogMessage(GetResourceString(16218));

                        this.LogMessage(GetResourceString(16262));
                        // Searches with the configured field map and duplicate-check fields. The
                        // result may be null or empty, and both cases take the new-contact path
                        // below.
                        HashSet<Guid> Dupes = this._act.FindDuplicateContact(this.config.ContactMap, this.config.FieldsToDupeCheck, fn);

                        // When no duplicate is found, a new contact is created and then filled in
                        // with DONT_OVERWRITE. When duplicates are found, all of them are updated
                        // together; any OverwriteAction other than the two recognised values
                        // leaves them untouched and only logs that.
                        if (Dupes == null || Dupes.Count == 0)
                        {
                            // No dupe is found, export as new contact.
                            this.LogMessage(GetResourceString(16314));
                            // The id set from CreateEmptyContact replaces Dupes, so the new record
                            // goes through the same UpdateContact call as duplicates. sAllContacts
                            // is not passed, so only companies, groups and opportunities are
                            // linked.
                            Dupes = this._act.CreateEmptyContact(fn.FullName);
                            SyncEngine.Instance.UpdateContact(Dupes, this.config.ContactMap, fn, UpdateType.DONT_OVERWRITE, this.sAllCompanies, this.sAllGroups, this.sAllOpportunities);
                            this.LogMessage(GetResourceString(16400) + fn.FullName);
                        }
                        else
                        {
                            string cDupes = GetResourceString(16438);
                            int intDupeCount = Dupes.Count;
                            // Logs the duplicate count and the raw configured action; for example,
                            // two matches give the count 2 followed by the action text.
                            this.LogMessage(cDupes + intDupeCount + GetResourceString(16454) + this.config.OverwriteAction);
                            string overwriteAction = this.config.OverwriteAction;
                            // The action is matched by exact string equality against resource
                            // values, so any difference in case or wording falls through to the
                            // final else, and the duplicates are left unchanged.
                            if (overwriteAction == GetResourceString(16522))
                            {
                                SyncEngine.Instance.UpdateContact(Dupes, this.config.ContactMap, fn, UpdateType.OVERWRITE_NULL, this.sAllCompanies, this.sAllGroups, this.sAllOpportunities);
                                this.LogMessage(GetResourceString(16668));
                            }
                            else if (overwriteAction == GetResourceString(16588))
                            {
                                SyncEngine.Instance.UpdateContact(Dupes, this.config.ContactMap, fn, UpdateType.DONT_OVERWRITE, this.sAllCompanies, this.sAllGroups, this.sAllOpportunities);
                                this.LogMessage(GetResourceString(16668));
                            }
                            else
                            {
                                this.LogMessage(GetResourceString(16718));
                            }
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    // Logs the exception message with a resource prefix and flags the run, then
                    // moves on to the next record.
                    this.LogMessage(GetResourceString(16154) + exception.Message);
                    this.bErrors = true;
                }
            }
        }

        /// <summary>
        /// This runs after the job finishes: Send and Cancel stay hidden and only Close remains, so
        /// the form cannot be sent a second time.
        /// </summary>
        private void UIEnableControl()
        {
            this.Invoke((MethodInvoker)delegate
            {
                // Send, Cancel and Close all sit at the same location, so visibility alone decides
                // which one the user can click.
                this.btnSend.Visible = false;
                this.btnCancel.Visible = false;
                this.pbProgress.Visible = false;
                this.btnClose.Visible = true;
            });
        }

        /// <summary>
        /// This runs from the worker thread, so the changes are marshalled with Invoke.
        /// UIDisableControl does the same work directly on the UI thread.
        /// </summary>
        private void InvokeUIDisableControl()
        {
            this.Invoke((MethodInvoker)delegate
            {
                this.btnSend.Visible = false;
                this.btnCancel.Visible = true;
                this.pbProgress.Visible = true;
            });
        }

        /// <summary>
        /// Replaces the designer captions with translated resources each time the form loads. In
        /// contact mode, the contact link button and the history type controls stay hidden as set
        /// in InitializeComponent.
        /// </summary>
        private void SendToActForm_Load(object sender, EventArgs e)
        {
            this.Text = languageSelector.GetString(GetResourceString(16766));
            this.grpLink.Text = languageSelector.GetString(GetResourceString(12254));
            this.btnAddContact.Text = languageSelector.GetString(GetResourceString(12270));
            this.btnAddCompany.Text = languageSelector.GetString(GetResourceString(12286));
            this.btnAddGroup.Text = languageSelector.GetString(GetResourceString(12302));
            this.btnAddOpp.Text = languageSelector.GetString(GetResourceString(12318));
            this.lblLinkedRecords.Text = languageSelector.GetString(GetResourceString(12334));
            this.btnClose.Text = languageSelector.GetString(GetResourceString(16782));
            this.btnCancel.Text = languageSelector.GetString(GetResourceString(7112));
            this.btnSend.Text = languageSelector.GetString(GetResourceString(16798));
            this.lblHistType.Text = languageSelector.GetString(GetResourceString(16814));
            this.grpDetails.Text = languageSelector.GetString(GetResourceString(16830));

            if (this.IsImportingMail)
            {
                this.btnAddContact.Visible = true;
                this.lblHistType.Visible = true;
                this.historyTypeComboBox.Visible = true;
                // Runs before the form is first displayed. It may replace sAllContacts and refresh
                // txtEntities, so preselected contacts appear as soon as the dialog opens.
                this.MatchSenderContacts();

                // The saved history type picks the starting item, using the index order read back
                // in BWorker_DoWork. Any other value leaves the combo box with no selection, which
                // the worker treats as EMAIL.
                if (this.config.HistoryRecordType == HistoryRecordType.OUTGOING_EMAIL)
                    this.historyTypeComboBox.SelectedIndex = 0;
                else if (this.config.HistoryRecordType == HistoryRecordType.EMAIL)
                    this.historyTypeComboBox.SelectedIndex = 1;
                else if (this.config.HistoryRecordType == HistoryRecordType.INCOMING_PHONE)
                    this.historyTypeComboBox.SelectedIndex = 2;
                else if (this.config.HistoryRecordType == HistoryRecordType.OUTGOING_PHONE)
                    this.historyTypeComboBox.SelectedIndex = 3;
                else if (this.config.HistoryRecordType == HistoryRecordType.PERSONAL)
                    this.historyTypeComboBox.SelectedIndex = 4;
            }
        }

        /// <summary>
        /// Recipient addresses passed in by the caller take priority over the senders of the
        /// selected mails. Any failure, including a selected item that is not a MailItem, is
        /// swallowed, and the linked contacts are left as they were.
        /// </summary>
        private void MatchSenderContacts()
        {
            List<string> senderAddresses = new List<string>();
            try
            {
                // Senders are collected even when lstRecipients will be used, so a single non-mail
                // item also stops the recipient lookup.
                foreach (Microsoft.Office.Interop.Outlook.MailItem mail in this.SelectedRecords)
                {
                    string address = this.GetSenderSmtpAddress(mail);
                    if (!string.IsNullOrEmpty(address))
                        senderAddresses.Add(address);
                }

                if (this.lstRecipients == null || this.lstRecipients.Count == 0)
                {
                    if (senderAddresses.Count > 0)
                    {
                        // Only non-empty sender addresses are passed, together with the configured
                        // exclusion field and value. The result replaces any contacts already
                        // linked.
                        this.sAllContacts = this._act.GetContactsListByEmails(senderAddresses, true, this.config.ActExclusionField, this.config.ActExclusionValue);
                        this.UpdateSharedEntitiesDisplay();
                    }
                }
                else
                {
                    this.sAllContacts = this._act.GetContactsListByEmails(this.lstRecipients, true, this.config.ActExclusionField, this.config.ActExclusionValue);
                    this.UpdateSharedEntitiesDisplay();
                }
            }
            catch
            {
            }
        }

        private string GetSenderSmtpAddress(Microsoft.Office.Interop.Outlook.MailItem mail)
        {
            try
            {
                string address = "";
                // The namespace is used only to resolve Exchange senders through CreateRecipient.
                Microsoft.Office.Interop.Outlook.NameSpace ns = this.OutlookApp.GetNamespace(GetResourceString(16846));
                // Exchange senders have no SMTP address in SenderEmailAddress, so it is resolved
                // through the Exchange user instead. Any error in the lookup returns an empty
                // string, and that sender is then skipped.
                if (mail.SenderEmailType.ToUpper().Equals(GetResourceString(16858)))
                    address = ns.CreateRecipient(mail.SenderName).AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                else
                    address = mail.SenderEmailAddress;
                return address;
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Log a message to the log window
        /// </summary>
        /// <param name="sMessage">The Message</param>
        private void LogMessage(string sMessage)
        {
            // This is called from the worker thread. Invoke blocks the worker until the line is
            // appended, so log lines always appear in order.
            this.Invoke((MethodInvoker)delegate
            {
                // Each log line is prefixed with a separator resource, the current short time and
                // a second separator.
                string prefix = GetResourceString(12590) + DateTime.Now.ToShortTimeString() + GetResourceString(12612);
                this.edtSendLog.AppendText(prefix + sMessage + Environment.NewLine);
                // DoEvents lets the log repaint at once. It also processes other queued input,
                // such as a Cancel click, before the worker resumes.
                System.Windows.Forms.Application.DoEvents();
            });
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Clearing the flag makes the worker ask again on this click, even if an earlier
            // cancel was declined. CancelAsync only sets CancellationPending, which the worker
            // checks once per item.
            this.bCancelDeclined = false;
            bWorker.CancelAsync();
        }

        private void SendToActForm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// Count is read directly, so none of the four lists may be null when Send is clicked.
        /// </summary>
        private void BtnSend_Click(object sender, EventArgs e)
        {
            // Mail must be linked to at least one record before sending. Contact imports may be
            // sent with nothing linked.
            if (this.IsImportingMail == true &&
                this.sAllContacts.Count == 0 &&
                this.sAllGroups.Count == 0 &&
                this.sAllCompanies.Count == 0 &&
                this.sAllOpportunities.Count == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    GetResourceString(16866),
                    GetResourceString(38),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // Send is hidden on the UI thread before the worker starts, so it cannot be clicked
            // twice for one run.
            this.UIDisableControl();
            // A new worker is built for each send, so handlers never pile up on an old instance.
            bWorker = new BackgroundWorker();
            bWorker.WorkerSupportsCancellation = true;
            this.bWorker.DoWork += new DoWorkEventHandler(BWorker_DoWork);
            this.bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BWorker_RunWorkerCompleted);

            // Returns at once; the rest of the run happens in BWorker_DoWork and
            // BWorker_RunWorkerCompleted.
            bWorker.RunWorkerAsync();
        }

        private void BWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Both branches show the same translated text; the error branch appends one more
            // resource string and uses a warning icon.
            if (this.bErrors)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    languageSelector.GetString(GetResourceString(17000)) +
                    GetResourceString(17018),
                    GetResourceString(38),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(languageSelector.GetString(GetResourceString(17000)), GetResourceString(38), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Only a run without errors sets DialogResult here. Setting it on a modal form
                // closes the form, and the UIEnableControl call after it still runs.
                this.DialogResult = DialogResult.OK;
            }
            // After a run with errors the form stays open with only Close visible, so the log can
            // still be read.
            this.UIEnableControl();
        }

        private void UIDisableControl()
        {
            this.btnSend.Visible = false;
            this.btnCancel.Visible = true;
            this.pbProgress.Visible = true;
        }

        private void BtnAddCompany_Click(object sender, EventArgs e)
        {
            // All four link buttons follow the same pattern: pass a copy of the current list to
            // EntityLinkForm, take its selection on OK, and take OriginalSelectedRecords
            // otherwise. Only OK refreshes the display.
            EntityLinkForm frmEntityLink = new EntityLinkForm();
            frmEntityLink.Processor = this._act;
            frmEntityLink.LookupType = EntityType.ENTITY_COMPANY;
            // The dialog edits a copy. On cancel the list is replaced with the dialog's
            // OriginalSelectedRecords, not kept as it was, so this relies on that property holding
            // the list that was passed in.
            frmEntityLink.SelectedRecords = this._act.CreateCopyOfList(this.sAllCompanies);

            try
            {
                // The company name of the first selected contact is used as the starting filter
                // when it can be read. In mail mode the cast gives null and the failed lookup is
                // ignored, so no filter is set.
                Microsoft.Office.Interop.Outlook.ContactItem oi = this.SelectedRecords[0] as Microsoft.Office.Interop.Outlook.ContactItem;
                // When SelectedRecords is empty, the index access throws as well and is ignored
                // here, so the dialog opens with no filter.
                frmEntityLink.InitialFilter = oi.CompanyName;
            }
            catch (System.Exception)
            {
            }

            if (frmEntityLink.ShowDialog() == DialogResult.OK)
            {
                this.sAllCompanies = frmEntityLink.SelectedRecords;
                this.UpdateSharedEntitiesDisplay();
            }
            else
            {
                this.sAllCompanies = frmEntityLink.OriginalSelectedRecords;
            }
        }

        /// <summary>
        /// Same flow as BtnAddCompany_Click, but without an initial filter.
        /// </summary>
        private void BtnAddGroup_Click(object sender, EventArgs e)
        {
            EntityLinkForm frmEntityLink = new EntityLinkForm();
            frmEntityLink.Processor = this._act;
            frmEntityLink.LookupType = EntityType.ENTITY_GROUP;
            frmEntityLink.SelectedRecords = this._act.CreateCopyOfList(this.sAllGroups);
            if (frmEntityLink.ShowDialog() == DialogResult.OK)
            {
                this.sAllGroups = frmEntityLink.SelectedRecords;
                this.UpdateSharedEntitiesDisplay();
            }
            else
            {
                this.sAllGroups = frmEntityLink.OriginalSelectedRecords;
            }
        }

        private void BtnAddOpportunity_Click(object sender, EventArgs e)
        {
            EntityLinkForm frmEntityLink = new EntityLinkForm();
            frmEntityLink.Processor = this._act;
            frmEntityLink.LookupType = EntityType.ENTITY_OPPORTUNITY;
            frmEntityLink.SelectedRecords = this._act.CreateCopyOfList(this.sAllOpportunities);
            if (frmEntityLink.ShowDialog() == DialogResult.OK)
            {
                this.sAllOpportunities = frmEntityLink.SelectedRecords;
                this.UpdateSharedEntitiesDisplay();
            }
            else
            {
                this.sAllOpportunities = frmEntityLink.OriginalSelectedRecords;
            }
        }

        /// <summary>
        /// In mail mode, contacts preselected by MatchSenderContacts are passed in as the starting
        /// selection, so the user can add to or remove from them.
        /// </summary>
        private void BtnAddContact_Click(object sender, EventArgs e)
        {
            EntityLinkForm frmEntityLink = new EntityLinkForm();
            frmEntityLink.Processor = this._act;
            frmEntityLink.LookupType = EntityType.ENTITY_CONTACT;
            frmEntityLink.SelectedRecords = this._act.CreateCopyOfList(this.sAllContacts);
            if (frmEntityLink.ShowDialog() == DialogResult.OK)
            {
                this.sAllContacts = frmEntityLink.SelectedRecords;
                this.UpdateSharedEntitiesDisplay();
            }
            else
            {
                this.sAllContacts = frmEntityLink.OriginalSelectedRecords;
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal form. The button is visible only after a run has
            // finished.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            // Only components is disposed here; controls added to Controls are disposed by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Most captions set here are replaced by translated text in Load. Only
        /// Send is visible at the shared button location at first, and the contact link button and
        /// history type controls stay hidden until mail mode reveals them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendToActForm));
            this.grpDetails = new DevExpress.XtraEditors.GroupControl();
            this.edtSendLog = new System.Windows.Forms.TextBox();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.grpLink = new DevExpress.XtraEditors.GroupControl();
            this.lblHistType = new DevExpress.XtraEditors.LabelControl();
            this.historyTypeComboBox = new System.Windows.Forms.ComboBox();
            this.btnAddContact = new DevExpress.XtraEditors.SimpleButton();
            this.txtEntities = new System.Windows.Forms.TextBox();
            this.lblLinkedRecords = new DevExpress.XtraEditors.LabelControl();
            this.btnAddOpp = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddGroup = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddCompany = new DevExpress.XtraEditors.SimpleButton();
            this.btnSend = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            ((System.ComponentModel.ISupportInitialize)(this.grpDetails)).BeginInit();
            this.grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLink)).BeginInit();
            this.grpLink.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.edtSendLog);
            this.grpDetails.Location = new System.Drawing.Point(12, 205);
            this.grpDetails.Name = GetResourceString(17194);
            this.grpDetails.Size = new System.Drawing.Size(479, 215);
            this.grpDetails.TabIndex = 0;
            this.grpDetails.Text = GetResourceString(17208);
            // 
            // edtSendLog
            // 
            this.edtSendLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtSendLog.Location = new System.Drawing.Point(2, 23);
            this.edtSendLog.Multiline = true;
            this.edtSendLog.Name = GetResourceString(17232);
            this.edtSendLog.ReadOnly = true;
            this.edtSendLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtSendLog.Size = new System.Drawing.Size(475, 190);
            this.edtSendLog.TabIndex = 0;
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(12, 426);
            this.pbProgress.Name = GetResourceString(17246);
            this.pbProgress.Size = new System.Drawing.Size(476, 12);
            this.pbProgress.TabIndex = 1;
            this.pbProgress.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(213, 448);
            this.btnCancel.Name = GetResourceString(2768);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = GetResourceString(2790);
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // grpLink
            // 
            this.grpLink.Controls.Add(this.lblHistType);
            this.grpLink.Controls.Add(this.historyTypeComboBox);
            this.grpLink.Controls.Add(this.btnAddContact);
            this.grpLink.Controls.Add(this.txtEntities);
            this.grpLink.Controls.Add(this.lblLinkedRecords);
            this.grpLink.Controls.Add(this.btnAddOpp);
            this.grpLink.Controls.Add(this.btnAddGroup);
            this.grpLink.Controls.Add(this.btnAddCompany);
            this.grpLink.Location = new System.Drawing.Point(15, 12);
            this.grpLink.Name = GetResourceString(12766);
            this.grpLink.Size = new System.Drawing.Size(476, 173);
            this.grpLink.TabIndex = 4;
            this.grpLink.Text = GetResourceString(12796);
            // 
            // lblHistType
            // 
            this.lblHistType.Location = new System.Drawing.Point(8, 140);
            this.lblHistType.Name = GetResourceString(9674);
            this.lblHistType.Size = new System.Drawing.Size(65, 13);
            this.lblHistType.TabIndex = 7;
            this.lblHistType.Text = GetResourceString(6386);
            this.lblHistType.Visible = false;
            // 
            // historyTypeComboBox
            // 
            this.historyTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.historyTypeComboBox.FormattingEnabled = true;
            this.historyTypeComboBox.Location = new System.Drawing.Point(121, 137);
            this.historyTypeComboBox.Name = GetResourceString(17274);
            this.historyTypeComboBox.Size = new System.Drawing.Size(346, 21);
            this.historyTypeComboBox.TabIndex = 6;
            this.historyTypeComboBox.Visible = false;
            // 
            // btnAddContact
            // 
            this.btnAddContact.Location = new System.Drawing.Point(363, 27);
            this.btnAddContact.Name = GetResourceString(12904);
            this.btnAddContact.Size = new System.Drawing.Size(111, 23);
            this.btnAddContact.TabIndex = 5;
            this.btnAddContact.Text = GetResourceString(12942);
            this.btnAddContact.Visible = false;
            this.btnAddContact.Click += new System.EventHandler(this.BtnAddContact_Click);
            // 
            // txtEntities
            // 
            this.txtEntities.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEntities.Location = new System.Drawing.Point(54, 55);
            this.txtEntities.Multiline = true;
            this.txtEntities.Name = GetResourceString(12980);
            this.txtEntities.ReadOnly = true;
            this.txtEntities.Size = new System.Drawing.Size(422, 64);
            this.txtEntities.TabIndex = 4;
            this.txtEntities.Text = GetResourceString(13002);
            // 
            // lblLinkedRecords
            // 
            this.lblLinkedRecords.Location = new System.Drawing.Point(6, 54);
            this.lblLinkedRecords.Name = GetResourceString(13014);
            this.lblLinkedRecords.Size = new System.Drawing.Size(35, 13);
            this.lblLinkedRecords.TabIndex = 3;
            this.lblLinkedRecords.Text = GetResourceString(13046);
            // 
            // btnAddOpp
            // 
            this.btnAddOpp.Location = new System.Drawing.Point(229, 27);
            this.btnAddOpp.Name = GetResourceString(13066);
            this.btnAddOpp.Size = new System.Drawing.Size(128, 23);
            this.btnAddOpp.TabIndex = 2;
            this.btnAddOpp.Text = GetResourceString(13096);
            this.btnAddOpp.Click += new System.EventHandler(this.BtnAddOpportunity_Click);
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Location = new System.Drawing.Point(121, 27);
            this.btnAddGroup.Name = GetResourceString(13144);
            this.btnAddGroup.Size = new System.Drawing.Size(102, 23);
            this.btnAddGroup.TabIndex = 1;
            this.btnAddGroup.Text = GetResourceString(13178);
            this.btnAddGroup.Click += new System.EventHandler(this.BtnAddGroup_Click);
            // 
            // btnAddCompany
            // 
            this.btnAddCompany.Location = new System.Drawing.Point(6, 26);
            this.btnAddCompany.Name = GetResourceString(13212);
            this.btnAddCompany.Size = new System.Drawing.Size(109, 24);
            this.btnAddCompany.TabIndex = 0;
            this.btnAddCompany.Text = GetResourceString(13252);
            this.btnAddCompany.Click += new System.EventHandler(this.BtnAddCompany_Click);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(213, 448);
            this.btnSend.Name = GetResourceString(17304);
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 5;
            this.btnSend.Text = GetResourceString(17322);
            this.btnSend.Click += new System.EventHandler(this.BtnSend_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(213, 448);
            this.btnClose.Name = GetResourceString(17336);
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = GetResourceString(17356);
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // SendToActForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(503, 482);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.grpLink);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.grpDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject(GetResourceString(17372))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = GetResourceString(17436);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = GetResourceString(17466);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SendToActForm_FormClosing);
            this.Load += new System.EventHandler(this.SendToActForm_Load);
            this.Shown += new System.EventHandler(this.SendToActForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.grpDetails)).EndInit();
            this.grpDetails.ResumeLayout(false);
            this.grpDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLink)).EndInit();
            this.grpLink.ResumeLayout(false);
            this.grpLink.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
