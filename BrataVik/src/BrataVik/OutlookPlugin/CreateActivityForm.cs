/*
 * Builds a WinForms dialog that collects activity fields, creates an activity through the
 * ActProcessor in _act and can then open a matching Outlook meeting. On load it fills the combo
 * boxes from _act, applies localized captions and configuration defaults, and shows the linked
 * records. Four link buttons and two contact buttons edit the shared Selected* lists; each change
 * redraws the summary box. On Create it copies the control values into an ActivityFieldData, can
 * save the mail item to a temp file to attach it, and creates the activity. When meeting
 * scheduling is checked it builds an Outlook appointment that carries the new activity's id. The
 * static helpers at the end are thin cast-and-call wrappers over the controls and library types.
 */
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.OutlookAddin;
using BrataVik.Shared;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using OLApp = Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using System.IO;

namespace BrataVik.OutlookPlugin
{
    public partial class CreateActivityForm : XtraForm
    {
        /// <summary>
        /// Settings passed to the constructor; read on load for default checkbox and activity type,
        /// and handed on to CreateContactForm.
        /// </summary>
        private readonly ConfigurationItem configuration;
        /// <summary>
        /// Processor behind every lookup and the create call. It must be assigned before the form
        /// loads, because the Load handler immediately calls it to fill the combo boxes and
        /// linked-record names.
        /// </summary>
        public ActProcessor _act;
        private string initialRegarding;
        private bool isLoading = false;
        private bool created = false;
        private OLApp.MailItem mailItem = null;
        private string contactName;
        private string contactEmailAddress;
        /// <summary>
        /// Records linked to the new activity. Each list is handed to EntityLinkForm for editing
        /// and put straight into ActivityFieldData on create. The contact list must hold at least
        /// one entry for Create to go ahead.
        /// </summary>
        public List<object> SelectedContacts = new List<object>();
        public List<object> SelectedCompany = new List<object>();
        public List<object> SelectedGroups = new List<object>();
        public List<object> SelectedOpportunities = new List<object>();
        private LanguageSelector languageSelector = LanguageSelector.GetInstance;
        /// <summary>
        /// Extra addresses added as required attendees of the Outlook meeting, next to the linked
        /// contacts' own addresses.
        /// </summary>
        public List<string> lstReceipiants = new List<string>();
        public string subjectstr = "";
        private System.ComponentModel.IContainer components;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private System.Windows.Forms.TabControl tabControl1;
        private TabPage tabPage1;
        private GroupControl groupControl1;
        private SimpleButton simpleButton3;
        private TextBox txtLinkedRecords;
        private LabelControl labelControl1;
        private SimpleButton simpleButton4;
        private SimpleButton simpleButton5;
        private SimpleButton simpleButton6;
        private GroupControl groupControl2;
        private ComboBox cboScheduleFor;
        private LabelControl labelControl2;
        private ComboBox cboPriority;
        private LabelControl labelControl3;
        private ComboBox cboActivityType;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private GroupControl groupControl3;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private TabPage tabPage2;
        private LabelControl labelControl10;
        internal TextBox txtDetails;
        private ComboBox cboRegarding;
        internal CheckBox chkAttachEmail;
        internal NumericUpDown numAlarmMinutes;
        internal CheckBox chkTimeless;
        internal DateTimePicker dtpStartTime;
        internal DateTimePicker dtpStartDate;
        internal DateTimePicker dtpEndDate;
        internal DateTimePicker dtpEndTime;
        internal CheckBox chkPrivate;
        private CheckBox chkScheduleMeeting;
        private LabelControl labelControl11;
        private TextBox txtLocation;
        private SimpleButton btnLinkMyContact;
        private FormAssistant formAssistant1;
        private CheckEdit chkAttachMailItem;
        private SimpleButton simpleButton7;

        public string InitialRegarding
        {
            get
            {
                return initialRegarding;
            }
            set
            {
                initialRegarding = value;
            }
        }

        /// <summary>
        /// When true, the Load handler leaves the end date and time pickers untouched instead of
        /// setting them to the current time. Only code in this assembly can set it.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            internal set
            {
                isLoading = value;
            }
        }

        public bool isCreated
        {
            get
            {
                return created;
            }
            set
            {
                created = value;
            }
        }

        /// <summary>
        /// Outlook mail the activity may attach. When it is null, Load disables and unchecks the
        /// attach checkbox, so Create never reads its Subject or calls SaveAs.
        /// </summary>
        public OLApp.MailItem MailItem
        {
            get
            {
                return mailItem;
            }
            set
            {
                mailItem = value;
            }
        }

        /// <summary>
        /// Name and address used to prefill CreateContactForm when a new contact is created from
        /// this dialog.
        /// </summary>
        public string ContactName
        {
            get
            {
                return contactName;
            }
            internal set
            {
                contactName = value;
            }
        }

        public string ContactEmailAddress
        {
            get
            {
                return contactEmailAddress;
            }
            internal set
            {
                contactEmailAddress = value;
            }
        }

        public CreateActivityForm(ConfigurationItem config)
        {
            configuration = config;
            // The skin is set on the application-wide default look-and-feel, so it affects every
            // DevExpress control that follows the default, not only this form. It is left as is
            // when the ribbon's skin name is null or empty.
            InitializeComponent();
            if (!IsNullOrEmptyString(Ribbon1.SKIN_NAME))
            {
                SetSkinName(GetUserLookAndFeel(), Ribbon1.SKIN_NAME);
            }
        }

        private void CreateActivityForm_Load(object sender, EventArgs e)
        {
            // The combo boxes are filled before the captions and defaults, because
            // ApplyConfigurationDefaults looks up an activity type among the loaded items.
            UpdateLinkedRecordsText();
            LoadActivityTypes();
            LoadPriorities();
            LoadScheduleForUsers();
            Text = languageSelector.GetString((string)LookupString(11982));
            tabPage1.Text = languageSelector.GetString((string)LookupString(11998));
            tabPage2.Text = languageSelector.GetString((string)LookupString(12014));
            groupControl3.Text = languageSelector.GetString((string)LookupString(12030));
            labelControl9.Text = languageSelector.GetString((string)LookupString(12046));
            labelControl7.Text = languageSelector.GetString((string)LookupString(12062));
            labelControl8.Text = languageSelector.GetString((string)LookupString(12078));
            labelControl6.Text = languageSelector.GetString((string)LookupString(12094));
            chkTimeless.Text = languageSelector.GetString((string)LookupString(12110));
            chkPrivate.Text = languageSelector.GetString((string)LookupString(12126));
            groupControl2.Text = languageSelector.GetString((string)LookupString(12142));
            labelControl5.Text = languageSelector.GetString((string)LookupString(12158));
            labelControl3.Text = languageSelector.GetString((string)LookupString(12174));
            labelControl10.Text = languageSelector.GetString((string)LookupString(12190));
            chkAttachEmail.Text = languageSelector.GetString((string)LookupString(12206));
            labelControl4.Text = languageSelector.GetString((string)LookupString(12222));
            labelControl2.Text = languageSelector.GetString((string)LookupString(12238));
            groupControl1.Text = languageSelector.GetString((string)LookupString(12254));
            simpleButton3.Text = languageSelector.GetString((string)LookupString(12270));
            simpleButton6.Text = languageSelector.GetString((string)LookupString(12286));
            simpleButton5.Text = languageSelector.GetString((string)LookupString(12302));
            simpleButton4.Text = languageSelector.GetString((string)LookupString(12318));
            labelControl1.Text = languageSelector.GetString((string)LookupString(12334));
            simpleButton1.Text = languageSelector.GetString((string)LookupString(12350));
            simpleButton2.Text = languageSelector.GetString((string)LookupString(7112));
            SetControlText(chkAttachMailItem, GetAttachEmailLabel());
            SetControlText(chkScheduleMeeting, GetScheduleMeetingLabel());
            SetControlText(btnLinkMyContact, GetLinkContactLabel());
            // Both end pickers get the current time here. Setting dtpEndTime also fires its
            // ValueChanged handler, if attached, which copies the same value into dtpEndDate
            // again.
            if (!IsLoading)
            {
                SetDateValue(dtpEndTime, GetNow());
                SetDateValue(dtpEndDate, GetNow());
            }

            // Defaults run before the mail check below, so a configuration that always attaches
            // email is overridden when there is no MailItem.
            ApplyConfigurationDefaults();
            if (MailItem == null)
            {
                SetControlEnabled(chkAttachMailItem, false);
                SetCheckEditChecked(chkAttachMailItem, false);
            }
        }

        /// <summary>
        /// Checks the attach box from the configuration flag and picks the configured activity
        /// type. FindString returns -1 when no item starts with the configured text, and setting
        /// SelectedIndex to -1 leaves the combo with no selection.
        /// </summary>
        private void ApplyConfigurationDefaults()
        {
            SetCheckEditChecked(chkAttachMailItem, GetAlwaysAttachEmail(configuration));
            if (!IsNullOrEmptyString(GetActivityType(configuration)))
            {
                SetSelectedIndex(cboActivityType, FindComboIndex(cboActivityType, GetActivityType(configuration)));
            }
        }

        /// <summary>
        /// Reloads the regarding choices for the activity type currently shown in cboActivityType,
        /// then puts InitialRegarding into the editable text. That value need not be one of the
        /// loaded items.
        /// </summary>
        private void LoadRegardingTypes()
        {
            List<string> regardingTypes = _act.GetActRegardingTypes((string)GetControlText(cboActivityType));
            ClearItems(GetComboItems(cboRegarding));
            object items = GetComboItems(cboRegarding);
            object[] entries = (object[])ToStringArray(regardingTypes);
            AddItems(items, entries);
            SetControlText(cboRegarding, InitialRegarding);
        }

        /// <summary>
        /// Lists the Act user contacts and preselects the current user by setting the combo text to
        /// that user's contact name.
        /// </summary>
        private void LoadScheduleForUsers()
        {
            List<string> users = _act.GetActUserContacts();
            ClearItems(GetComboItems(cboScheduleFor));
            object items = GetComboItems(cboScheduleFor);
            object[] entries = (object[])ToStringArray(users);
            AddItems(items, entries);
            SetControlText(cboScheduleFor, GetCurrentUserContactName(_act));
        }

        private void LoadPriorities()
        {
            List<string> priorities = _act.GetPriorityTypes();
            ClearItems(GetComboItems(cboPriority));
            object items = GetComboItems(cboPriority);
            object[] entries = (object[])ToStringArray(priorities);
            AddItems(items, entries);
            // Index 1 is the second priority. With fewer than two items the assignment throws, the
            // empty catch swallows it, and the combo keeps its previous selection.
            try
            {
                SetSelectedIndex(cboPriority, 1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the activity types and selects the first one. The empty-list case is not caught
        /// here, so an empty result throws when index 0 is assigned. Changing the index raises
        /// SelectedIndexChanged, which reloads regarding types when the handler below is attached.
        /// </summary>
        private void LoadActivityTypes()
        {
            List<string> activityTypes = _act.GetActivityTypes();
            ClearItems(GetComboItems(cboActivityType));
            object items = GetComboItems(cboActivityType);
            object[] entries = (object[])ToStringArray(activityTypes);
            AddItems(items, entries);
            SetSelectedIndex(cboActivityType, 0);
        }

        /// <summary>
        /// Create click: checks the contacts, gathers control values into an ActivityFieldData,
        /// optionally saves the mail as a temp file, creates the activity, then closes the form and
        /// can open an Outlook meeting. Any exception is logged and shown in full.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                // A null contact list skips this check. Only a non-null empty list stops creation
                // with the warning.
                if (SelectedContacts != null && GetListCount(SelectedContacts) == 0)
                {
                    ShowMessageBox(GetSelectContactWarning(), LookupString(38), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                ActivityFieldData activity = new ActivityFieldData();
                Guid activityId = Guid.Empty;
                // The start value takes its date from dtpEndTime and its time from dtpStartDate.
                // The end value takes its date from dtpEndDate and its time from dtpStartTime. The
                // raw startDate and endDate are also passed to AddAppointment later.
                DateTime startDate = GetDateValue(dtpEndTime);
                DateTime startTime = GetDateValue(dtpStartDate);
                DateTime endDate = GetDateValue(dtpEndDate);
                DateTime endTime = GetDateValue(dtpStartTime);
                string location = "";
                string subject = "";
                SetScheduleFor(activity, GetControlText(cboScheduleFor));
                // Seconds are kept and milliseconds dropped. Example: dtpEndTime on day D at any
                // time and dtpStartDate showing 14:30:05 give a start of day D at 14:30:05.
                SetStartTime(activity, new DateTime(startDate.Year, startDate.Month, startDate.Day, startTime.Hour, startTime.Minute, startTime.Second));
                SetEndTime(activity, new DateTime(endDate.Year, endDate.Month, endDate.Day, endTime.Hour, endTime.Minute, endTime.Second));
                SetRegarding(activity, GetControlText(cboRegarding));
                SetIsTimeless(activity, IsChecked(chkTimeless));
                SetIsAlarmed(activity, IsChecked(chkAttachEmail));
                // The decimal minutes value is truncated toward zero, so 15.9 becomes 15.
                SetAlarmDuration(activity, ToInt(GetNumericValue(numAlarmMinutes)));
                // Details become the details text, then a separator string from the resources,
                // then the location text, joined with no further checks. Empty parts just add
                // nothing.
                SetDetails(activity, ConcatThree(GetControlText(txtDetails), LookupString(12366), GetControlText(txtLocation)));
                SetActivityType(activity, GetControlText(cboActivityType));
                // The activity holds references to these same lists, not copies. AddAppointment
                // later reads the contact list through the activity and walks SelectedContacts.
                activity.ContactList = SelectedContacts;
                activity.CompanyList = SelectedCompany;
                activity.GroupList = SelectedGroups;
                activity.OpportunityList = SelectedOpportunities;
                SetIsPrivate(activity, IsChecked(chkPrivate));
                SetPriority(activity, GetControlText(cboPriority));
                SetLocation(activity, GetControlText(txtLocation));
                location = (string)GetControlText(txtLocation);
                subject = (string)GetControlText(cboRegarding);
                string mailFilePath = "";
                if (IsCheckEditChecked(chkAttachMailItem))
                {
                    // The temp file name is the mail subject made file-safe plus a suffix from the
                    // resources, placed in the user's temp folder. A subject that maps to an
                    // existing name reuses that path.
                    mailFilePath = (string)CombinePaths(GetTempPath(), ConcatStrings(MakeValidFileName(MailItem.Subject), LookupString(12392)));
                    // Any file left at that path from an earlier run is removed before the mail is
                    // saved there.
                    if (FileExists(mailFilePath))
                    {
                        DeleteFile(mailFilePath);
                    }

                    MailItem.SaveAs(mailFilePath, Type.Missing);
                }

                // The temp file path, or an empty string when nothing is attached, goes to the
                // processor together with the activity data. The returned id is later stored on
                // the Outlook appointment.
                activityId = CreateActivity(_act, activity, mailFilePath);
                ShowXtraMessageBox(GetActivityCreatedText(), LookupString(38), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The temp file is removed only after CreateActivity and the success message
                // return. If either throws, control goes to the catch block and this delete is not
                // reached.
                if (IsCheckEditChecked(chkAttachMailItem))
                {
                    DeleteFile(mailFilePath);
                }

                // The form is closed before the meeting step. The meeting step then uses the local
                // values gathered above and the field lists, which remain reachable after Close.
                CloseForm(this);
                if (IsChecked(chkScheduleMeeting))
                {
                    AddAppointment(activityId, startDate, endDate, activity, subject, location);
                }
            }
            catch (Exception ex)
            {
                LogMessage(GetLogger(), ex.ToString(), LogLevel.Error);
                ShowXtraMessageBox(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Works out whether the meeting is all-day, gathers an email address for each selected
        /// contact through _act, and passes everything with the activity's stored start and end
        /// times to CreateMeetingRequest. The body is the details text alone, without the location.
        /// </summary>
        public void AddAppointment(Guid activityId, DateTime startDate, DateTime endDate, ActivityFieldData activityObject, string sSubject, string sLocation)
        {
            bool is24HrMeeting = false;
            List<string> toAddress = new List<string>();
            // endDate minus startDate. From 09:00 to 17:00 on the same day gives 8.0 hours and
            // marks the meeting all-day. From 09:00 to 16:59 does not. A negative span never
            // qualifies.
            TimeSpan duration = GetTimeSpanBetween(endDate, startDate);
            if (duration.TotalHours >= 8.0)
            {
                is24HrMeeting = true;
            }

            // The count is taken from the activity's list, while the loop walks SelectedContacts.
            // Both refer to the same list set in btnCreate_Click.
            if (GetRecordCount(activityObject.ContactList) > 0)
            {
                foreach (object selectedContact in SelectedContacts)
                {
                    toAddress.Add((string)GetContactEmail(_act, selectedContact));
                }
            }

            CreateMeetingRequest(activityId, GetStartTime(activityObject), GetEndTime(activityObject), sLocation, (string)GetControlText(txtDetails), is24HrMeeting, sSubject, toAddress);
        }
        
        /// <summary>
        /// Starts an Outlook application over COM from a class id held in the resources and fills a
        /// new appointment as a meeting. It adds recipients, marks it high importance and busy,
        /// stores the activity id, saves it, shows it, and closes this form. Any failure is shown
        /// as a message made from a resource prefix and the exception text.
        /// </summary>
        private void CreateMeetingRequest(Guid activityId, DateTime start, DateTime end, string location, string body, bool allDayEvent, string subject, List<string> contactAddresses)
        {
            try
            {
                OLApp.AppointmentItem appointment = null;
                OLApp.Application application = (OLApp.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid(Localization.ResourceLookup.GetString(12404))));
                appointment = (OLApp.AppointmentItem)application.CreateItem(OLApp.OlItemType.olAppointmentItem);
                application.ActiveInspector();
                application.ActiveExplorer();
                appointment.Start = start;
                appointment.End = end;
                appointment.Location = location;
                appointment.Body = body;
                appointment.AllDayEvent = allDayEvent;
                appointment.Subject = subject;
                appointment.MeetingStatus = OLApp.OlMeetingStatus.olMeeting;
                // With the first contact address, every entry in lstReceipiants that is no contact
                // address is added as a recipient; each contact itself is added once. Type 1 is the
                // required-attendee recipient type.
                foreach (string item in contactAddresses)
                {
                    // Example: contacts [a, b] and lstReceipiants [a, x]. On a, x is added and a
                    // is skipped, then a is added. On b, only b is added. The result is x, a, b.
                    // With no contact addresses, no entry of lstReceipiants is added at all.
                    foreach (string lstReceipiant in lstReceipiants)
                    {
                        if (item == contactAddresses[0] && !contactAddresses.Contains(lstReceipiant))
                        {
                            appointment.Recipients.Add(lstReceipiant).Type = (int)OLApp.OlMeetingRecipientType.olRequired;
                        }
                    }

                    appointment.Recipients.Add(item).Type = (int)OLApp.OlMeetingRecipientType.olRequired;
                }

                appointment.Importance = OLApp.OlImportance.olImportanceHigh;
                appointment.BusyStatus = OLApp.OlBusyStatus.olBusy;
                // Resolves all recipient names against the address book before saving.
                appointment.Recipients.ResolveAll();
                // Stores the new activity's Guid as a text user property under a name taken from
                // the resources, so the saved appointment carries that id.
                appointment.UserProperties.Add(Localization.ResourceLookup.GetString(12480), OLApp.OlUserPropertyType.olText, Type.Missing, Type.Missing).Value = activityId.ToString();
                appointment.Save();
                // The argument false shows the appointment window without blocking. The method
                // then closes this form.
                appointment.Display(false);
                Close();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(Localization.ResourceLookup.GetString(12526) + ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CloseForm(this);
        }

        /// <summary>
        /// Rebuilds the read-only summary. Each non-empty list adds one line made of a prefix
        /// string, a localized label, a separator and the names _act returns for that list, in the
        /// order contacts, company, groups, opportunities. When all four are empty or null, a
        /// localized placeholder is shown instead.
        /// </summary>
        private void UpdateLinkedRecordsText()
        {
            string text = "";
            if (SelectedContacts != null && GetRecordCount(SelectedContacts) > 0)
            {
                text = (string)ConcatArray(new string[6]
                {
                    text,
                    (string)LookupString(12590),
                    (string)GetLanguageText(languageSelector, LookupString(12596)),
                    (string)LookupString(12612),
                    _act.GetContactNames(SelectedContacts),
                    (string)GetNewLine()
                });
            }

            if (SelectedCompany != null && GetRecordCount(SelectedCompany) > 0)
            {
                text = (string)ConcatArray(new string[6]
                {
                    text,
                    (string)LookupString(12590),
                    (string)GetLanguageText(languageSelector, LookupString(12622)),
                    (string)LookupString(12612),
                    _act.GetCompanyName(SelectedCompany),
                    (string)GetNewLine()
                });
            }

            if (SelectedGroups != null && GetRecordCount(SelectedGroups) > 0)
            {
                text = (string)ConcatArray(new string[6]
                {
                    text,
                    (string)LookupString(12590),
                    (string)GetLanguageText(languageSelector, LookupString(12638)),
                    (string)LookupString(12612),
                    _act.GetGroupNames(SelectedGroups),
                    (string)GetNewLine()
                });
            }

            if (SelectedOpportunities != null && GetRecordCount(SelectedOpportunities) > 0)
            {
                text = (string)ConcatArray(new string[6]
                {
                    text,
                    (string)LookupString(12590),
                    (string)GetLanguageText(languageSelector, LookupString(12654)),
                    (string)LookupString(12612),
                    _act.GetOpportunityNames(SelectedOpportunities),
                    (string)GetNewLine()
                });
            }

            if (IsNullOrEmptyString(text))
            {
                SetControlText(txtLinkedRecords, GetLanguageText(languageSelector, LookupString(12670)));
            }
            else
            {
                SetControlText(txtLinkedRecords, text);
            }
        }

        private void UnusedHandler1(object sender, EventArgs e)
        {
        }

        private void UnusedHandler2(object sender, EventArgs e)
        {
        }

        private void UnusedHandler3(object sender, EventArgs e)
        {
        }

        private void UnusedHandler4(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the contact picker on the current list. On OK the picker's selection replaces the
        /// list and the summary is redrawn. On any other result the list is set back to the
        /// picker's OriginalSelectedRecords, so edits made inside a cancelled picker are dropped.
        /// The three handlers below do the same for companies, groups and opportunities.
        /// </summary>
        private void btnLinkContacts_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm = new EntityLinkForm();
            SetEntityLinkAct(entityLinkForm, _act);
            SetLookupType(entityLinkForm, EntityType.Contact);
            entityLinkForm.SelectedRecords = SelectedContacts;
            if (ShowDialogResult(entityLinkForm) == DialogResult.OK)
            {
                SelectedContacts = entityLinkForm.SelectedRecords;
                UpdateLinkedRecordsText();
            }
            else
            {
                SelectedContacts = entityLinkForm.OriginalSelectedRecords;
            }
        }

        private void btnLinkCompanies_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm = new EntityLinkForm();
            SetEntityLinkAct(entityLinkForm, _act);
            SetLookupType(entityLinkForm, EntityType.Account);
            entityLinkForm.SelectedRecords = SelectedCompany;
            if (ShowDialogResult(entityLinkForm) == DialogResult.OK)
            {
                SelectedCompany = entityLinkForm.SelectedRecords;
                UpdateLinkedRecordsText();
            }
            else
            {
                SelectedCompany = entityLinkForm.OriginalSelectedRecords;
            }
        }

        private void btnLinkGroups_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm = new EntityLinkForm();
            SetEntityLinkAct(entityLinkForm, _act);
            SetLookupType(entityLinkForm, EntityType.Group);
            entityLinkForm.SelectedRecords = SelectedGroups;
            if (ShowDialogResult(entityLinkForm) == DialogResult.OK)
            {
                SelectedGroups = entityLinkForm.SelectedRecords;
                UpdateLinkedRecordsText();
            }
            else
            {
                SelectedGroups = entityLinkForm.OriginalSelectedRecords;
            }
        }

        private void btnLinkOpportunities_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm = new EntityLinkForm();
            SetEntityLinkAct(entityLinkForm, _act);
            SetLookupType(entityLinkForm, EntityType.Opportunity);
            entityLinkForm.SelectedRecords = SelectedOpportunities;
            if (ShowDialogResult(entityLinkForm) == DialogResult.OK)
            {
                SelectedOpportunities = entityLinkForm.SelectedRecords;
                UpdateLinkedRecordsText();
            }
            else
            {
                SelectedOpportunities = entityLinkForm.OriginalSelectedRecords;
            }
        }

        /// <summary>
        /// Copies the full date and time from dtpEndTime into dtpEndDate, so the two pickers always
        /// hold the same value after a change here.
        /// </summary>
        private void dtpEndTime_ValueChanged(object sender, EventArgs e)
        {
            var value = GetDateValue(dtpEndTime);
            SetDateValue(dtpEndDate, value);
        }

        private void dtpStartDate_ValueChanged(object sender, EventArgs e)
        {
            // Whenever dtpStartDate changes, dtpStartTime is set to 30 minutes later. For example,
            // 10:00 gives 10:30, and 23:45 moves to 00:15 on the next day.
            SetDateValue(dtpStartTime, AddTime(GetDateValue(dtpStartDate), GetMinutes(30.0)));
        }

        private void cboActivityType_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadRegardingTypes();
        }

        private void UnusedHandler5(object sender, EventArgs e)
        {
        }

        private void btnLinkMyContact_Click(object sender, EventArgs e)
        {
            // The processor returns the list with the user's own contact added, and that returned
            // list replaces the field.
            SelectedContacts = _act.AppendMyContact(SelectedContacts);
            UpdateLinkedRecordsText();
        }

        /// <summary>
        /// Opens CreateContactForm prefilled with ContactName and ContactEmailAddress. On OK the
        /// new contact is appended by its id and the summary is redrawn. A form shown with
        /// ShowDialog is not disposed when it closes, so the finally block disposes it.
        /// </summary>
        private void btnNewContact_Click(object sender, EventArgs e)
        {
            CreateContactForm createContactForm = new CreateContactForm();
            try
            {
                createContactForm._act = _act;
                createContactForm.conf_Item = configuration;
                SetContactEmail(createContactForm, ContactEmailAddress);
                SetContactName(createContactForm, ContactName);
                if (ShowDialogResult(createContactForm) == DialogResult.OK)
                {
                    SelectedContacts = _act.AppendContactById(GetContactId(createContactForm), SelectedContacts);
                    UpdateLinkedRecordsText();
                }
            }
            finally
            {
                if (createContactForm != null)
                {
                    DisposeObject(createContactForm);
                }
            }
        }

        /// <summary>
        /// The designer container is disposed only on an explicit dispose, not from the finalizer
        /// path, before the base class releases the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                DisposeObject(components);
            }

            base.Dispose(disposing);
        }

        internal static object GetLanguageSelector()
        {
            return LanguageSelector.GetInstance;
        }

        /// <summary>
        /// The argument must be a string or null; any other type throws InvalidCastException on the
        /// cast.
        /// </summary>
        internal static bool IsNullOrEmptyString(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        internal static object GetUserLookAndFeel()
        {
            return UserLookAndFeel.Default;
        }

        internal static void SetSkinName(object a, object b)
        {
            ((UserLookAndFeel)a).SkinName = (string)b;
        }

        internal static object LookupString(int a)
        {
            return Localization.ResourceLookup.GetString(a);
        }

        internal static object GetLanguageText(object a, object b)
        {
            return ((LanguageSelector)a).GetString((string)b);
        }

        internal static void SetControlText(object a, object b)
        {
            ((Control)a).Text = (string)b;
        }

        internal static object GetAttachEmailLabel()
        {
            return LangStrings.CreateActivityForm_CreateActivityForm_Load_Attach_email_to_Activity;
        }

        internal static object GetScheduleMeetingLabel()
        {
            return LangStrings.CreateActivityForm_CreateActivityForm_Load_Schedule_Meeting_in_Outlook;
        }

        internal static object GetLinkContactLabel()
        {
            return LangStrings.CreateActivityForm_CreateActivityForm_Load_Link_to_my_Contact;
        }

        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        internal static void SetDateValue(object a, DateTime b)
        {
            ((DateTimePicker)a).Value = b;
        }

        internal static void SetControlEnabled(object a, bool b)
        {
            ((Control)a).Enabled = b;
        }

        internal static void SetCheckEditChecked(object a, bool b)
        {
            ((CheckEdit)a).Checked = b;
        }

        internal static bool GetAlwaysAttachEmail(object a)
        {
            return ((ConfigurationItem)a).AlwaysAttachEmailToActivity;
        }

        internal static object GetActivityType(object a)
        {
            return ((ConfigurationItem)a).ActivityType;
        }

        /// <summary>
        /// Returns the index of the first item that starts with the text, ignoring case, or -1 when
        /// none does.
        /// </summary>
        internal static int FindComboIndex(object a, object b)
        {
            return ((ComboBox)a).FindString((string)b);
        }

        internal static void SetSelectedIndex(object a, int b)
        {
            ((System.Windows.Forms.ListControl)a).SelectedIndex = b;
        }

        internal static object GetControlText(object a)
        {
            return ((Control)a).Text;
        }

        internal static object GetComboItems(object a)
        {
            return ((ComboBox)a).Items;
        }

        internal static void ClearItems(object a)
        {
            ((ComboBox.ObjectCollection)a).Clear();
        }

        internal static object ToStringArray(object a)
        {
            return ((List<string>)a).ToArray();
        }

        internal static void AddItems(object a, object b)
        {
            ((ComboBox.ObjectCollection)a).AddRange((object[])b);
        }

        internal static object GetCurrentUserContactName(object a)
        {
            return ((ActProcessor)a).GetCurrentUserContactName();
        }

        /// <summary>
        /// Throws when the argument is null or not a List&lt;object&gt;. Callers that use it check
        /// for null first.
        /// </summary>
        internal static int GetListCount(object a)
        {
            return ((List<object>)a).Count;
        }

        internal static object GetSelectContactWarning()
        {
            return LangStrings.CreateActivityForm_btnCreate_Click_Please_select_at_least_1_Contact_to_link_the_Activity_to_;
        }

        /// <summary>
        /// Uses the standard WinForms message box. The create path uses it only for the
        /// missing-contact warning. Other messages go through ShowXtraMessageBox, which follows the
        /// DevExpress skin.
        /// </summary>
        internal static DialogResult ShowMessageBox(object a, object b, MessageBoxButtons e, MessageBoxIcon o)
        {
            return MessageBox.Show((string)a, (string)b, e, o);
        }

        internal static DateTime GetDateValue(object a)
        {
            return ((DateTimePicker)a).Value;
        }

        internal static void SetScheduleFor(object a, object b)
        {
            ((ActivityFieldData)a).ScheduleFor = (string)b;
        }

        internal static void SetStartTime(object a, DateTime b)
        {
            ((ActivityFieldData)a).StartTime = b;
        }

        internal static void SetEndTime(object a, DateTime b)
        {
            ((ActivityFieldData)a).EndTime = b;
        }

        internal static void SetRegarding(object a, object b)
        {
            ((ActivityFieldData)a).Regarding = (string)b;
        }

        internal static bool IsChecked(object a)
        {
            return ((CheckBox)a).Checked;
        }

        internal static void SetIsTimeless(object a, bool b)
        {
            ((ActivityFieldData)a).IsTimeless = b;
        }

        internal static void SetIsAlarmed(object a, bool b)
        {
            ((ActivityFieldData)a).IsAlarmed = b;
        }

        internal static decimal GetNumericValue(object a)
        {
            return ((NumericUpDown)a).Value;
        }

        /// <summary>
        /// The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
        /// </summary>
        internal static int ToInt(decimal a)
        {
            return (int)a;
        }

        internal static void SetAlarmDuration(object a, int b)
        {
            ((ActivityFieldData)a).AlarmDuration = b;
        }

        /// <summary>
        /// String concatenation treats a null part as empty, so a null location still yields the
        /// details and the separator.
        /// </summary>
        internal static object ConcatThree(object a, object b, object e)
        {
            return (string)a + (string)b + (string)e;
        }

        internal static void SetDetails(object a, object b)
        {
            ((ActivityFieldData)a).Details = (string)b;
        }

        internal static void SetActivityType(object a, object b)
        {
            ((ActivityFieldData)a).ActivityType = (string)b;
        }

        internal static void SetIsPrivate(object a, bool b)
        {
            ((ActivityFieldData)a).IsPrivate = b;
        }

        internal static void SetPriority(object a, object b)
        {
            ((ActivityFieldData)a).Priority = (string)b;
        }

        internal static void SetLocation(object a, object b)
        {
            ((ActivityFieldData)a).Location = (string)b;
        }

        internal static bool IsCheckEditChecked(object a)
        {
            return ((CheckEdit)a).Checked;
        }

        internal static object GetTempPath()
        {
            return Path.GetTempPath();
        }

        internal static object MakeValidFileName(object a)
        {
            // Delegates to the shared helper that turns a mail subject into a name usable as a
            // file name.
            return Helpers.MakeValidFileName((string)a);
        }

        internal static object ConcatStrings(object a, object b)
        {
            return (string)a + (string)b;
        }

        internal static object CombinePaths(object a, object b)
        {
            return Path.Combine((string)a, (string)b);
        }

        internal static bool FileExists(object a)
        {
            return File.Exists((string)a);
        }

        internal static void DeleteFile(object a)
        {
            File.Delete((string)a);
        }

        internal static Guid CreateActivity(object a, object b, object e)
        {
            // Passes the activity data and the attachment path, possibly empty, to the processor
            // and returns the Guid it gives back.
            return ((ActProcessor)a).CreateActivity((ActivityFieldData)b, (string)e);
        }

        internal static object GetActivityCreatedText()
        {
            return LangStrings.CreateActivityForm_btnCreate_Click_Activity_created_successfully_;
        }

        internal static DialogResult ShowXtraMessageBox(object a, object b, MessageBoxButtons e, MessageBoxIcon o)
        {
            return XtraMessageBox.Show((string)a, (string)b, e, o);
        }

        internal static void CloseForm(object a)
        {
            ((Form)a).Close();
        }

        internal static object GetLogger()
        {
            return Logger.Instance;
        }

        internal static void LogMessage(object a, object b, LogLevel e)
        {
            ((Logger)a).Log((string)b, e);
        }

        /// <summary>
        /// Returns a minus b, so it is positive when a is later. AddAppointment passes the end time
        /// first.
        /// </summary>
        internal static TimeSpan GetTimeSpanBetween(DateTime a, DateTime b)
        {
            return a - b;
        }

        internal static int GetRecordCount(object a)
        {
            return ((List<object>)a).Count;
        }

        internal static object GetContactEmail(object a, object b)
        {
            // Asks the processor for the address of one selected contact record. The result is
            // added as a meeting recipient without a null check.
            return ((ActProcessor)a).GetContactEmailAddress(b);
        }

        internal static DateTime GetStartTime(object a)
        {
            return ((ActivityFieldData)a).StartTime;
        }

        internal static DateTime GetEndTime(object a)
        {
            return ((ActivityFieldData)a).EndTime;
        }

        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }

        /// <summary>
        /// string.Concat treats null elements as empty strings, so a null name from the processor
        /// only drops that part of the line.
        /// </summary>
        internal static object ConcatArray(object a)
        {
            return string.Concat((string[])a);
        }

        internal static void SetEntityLinkAct(object a, object b)
        {
            ((EntityLinkForm)a).Processor = (ActProcessor)b;
        }

        internal static void SetLookupType(object a, EntityType value)
        {
            ((EntityLinkForm)a).LookupType = value;
        }

        internal static DialogResult ShowDialogResult(object a)
        {
            // Shows the form modally and returns how it was closed. The link handlers treat only
            // DialogResult.OK as acceptance.
            return ((Form)a).ShowDialog();
        }

        /// <summary>
        /// Builds the 30-minute offset used by the start date handler.
        /// </summary>
        internal static TimeSpan GetMinutes(double a)
        {
            return TimeSpan.FromMinutes(a);
        }

        internal static DateTime AddTime(DateTime a, TimeSpan b)
        {
            return a + b;
        }

        internal static void SetContactEmail(object a, object b)
        {
            ((CreateContactForm)a).ContactEmailAddress = (string)b;
        }

        internal static void SetContactName(object a, object b)
        {
            ((CreateContactForm)a).ContactName = (string)b;
        }

        internal static Guid GetContactId(object a)
        {
            return ((CreateContactForm)a).ContactId;
        }

        /// <summary>
        /// The argument must implement IDisposable, or the cast throws.
        /// </summary>
        internal static void DisposeObject(object a)
        {
            ((IDisposable)a).Dispose();
        }

        internal static Type GetTypeFromHandle(RuntimeTypeHandle a)
        {
            return Type.GetTypeFromHandle(a);
        }

        internal static void SuspendControlLayout(object a)
        {
            ((Control)a).SuspendLayout();
        }

        internal static void BeginInitialization(object a)
        {
            ((ISupportInitialize)a).BeginInit();
        }

        internal static object GetCheckEditProperties(object a)
        {
            return ((CheckEdit)a).Properties;
        }

        internal static void SuspendFormLayout(object a)
        {
            ((XtraForm)a).SuspendLayout();
        }

        internal static object GetAppearance(object a)
        {
            return ((BaseStyleControl)a).Appearance;
        }

        internal static Color GetDodgerBlue()
        {
            return Color.DodgerBlue;
        }

        internal static void SetAppearanceBackColor(object a, Color b)
        {
            ((AppearanceObject)a).BackColor = b;
        }

        internal static object GetAppearanceOptions(object a)
        {
            return ((AppearanceObject)a).Options;
        }

        internal static void SetUseBackColor(object a, bool b)
        {
            ((AppearanceOptions)a).UseBackColor = b;
        }

        internal static void SetControlLocation(object a, Point b)
        {
            ((Control)a).Location = b;
        }

        internal static void SetControlName(object a, object b)
        {
            ((Control)a).Name = (string)b;
        }

        internal static void SetControlSize(object a, Size b)
        {
            ((Control)a).Size = b;
        }

        internal static void SetTabIndex(object a, int b)
        {
            ((Control)a).TabIndex = b;
        }

        internal static void AddClickHandler(object a, object b)
        {
            ((Control)a).Click += (EventHandler)b;
        }

        internal static object GetControls(object a)
        {
            return ((Control)a).Controls;
        }

        internal static void AddControl(object a, object b)
        {
            ((Control.ControlCollection)a).Add((Control)b);
        }

        internal static void SetSelectedTabIndex(object a, int b)
        {
            ((System.Windows.Forms.TabControl)a).SelectedIndex = b;
        }

        internal static Color GetSystemControlColor()
        {
            return SystemColors.Control;
        }

        internal static void SetControlBackColor(object a, Color b)
        {
            ((Control)a).BackColor = b;
        }

        internal static void SetTabPageLocation(object a, Point b)
        {
            ((TabPage)a).Location = b;
        }

        internal static void SetControlPadding(object a, System.Windows.Forms.Padding b)
        {
            ((Control)a).Padding = b;
        }

        internal static void SetTabPageIndex(object a, int b)
        {
            ((TabPage)a).TabIndex = b;
        }

        internal static void SetBorderStyle(object a, System.Windows.Forms.BorderStyle b)
        {
            ((TextBoxBase)a).BorderStyle = b;
        }

        internal static void SetMultiline(object a, bool b)
        {
            ((TextBoxBase)a).Multiline = b;
        }

        internal static void SetReadOnly(object a, bool b)
        {
            ((TextBoxBase)a).ReadOnly = b;
        }

        internal static void SetCheckCaption(object a, object b)
        {
            ((BaseRepositoryItemCheckEdit)a).Caption = (string)b;
        }

        internal static void SetAutoSize(object a, bool b)
        {
            ((Control)a).AutoSize = b;
        }

        internal static void SetUseVisualStyleBackColor(object a, bool b)
        {
            ((System.Windows.Forms.ButtonBase)a).UseVisualStyleBackColor = b;
        }

        internal static void AddCheckedChanged(object a, object b)
        {
            ((CheckBox)a).CheckedChanged += (EventHandler)b;
        }

        internal static void SetFormattingEnabled(object a, bool b)
        {
            ((System.Windows.Forms.ListControl)a).FormattingEnabled = b;
        }

        /// <summary>
        /// Copies the data behind a static field handle into a prepared array, as
        /// RuntimeHelpers.InitializeArray does.
        /// </summary>
        internal static void InitializeArray(object a, RuntimeFieldHandle b)
        {
            RuntimeHelpers.InitializeArray((Array)a, b);
        }

        internal static void SetMaximum(object a, decimal b)
        {
            ((NumericUpDown)a).Maximum = b;
        }

        internal static void SetNumericValue(object a, decimal b)
        {
            ((NumericUpDown)a).Value = b;
        }

        internal static void SetDropDownStyle(object a, ComboBoxStyle b)
        {
            ((ComboBox)a).DropDownStyle = b;
        }

        internal static void AddSelectedIndexChanged(object a, object b)
        {
            ((ComboBox)a).SelectedIndexChanged += (EventHandler)b;
        }

        internal static void SetCustomFormat(object a, object b)
        {
            ((DateTimePicker)a).CustomFormat = (string)b;
        }

        internal static void SetDateFormat(object a, DateTimePickerFormat b)
        {
            ((DateTimePicker)a).Format = b;
        }

        internal static void SetShowUpDown(object a, bool b)
        {
            ((DateTimePicker)a).ShowUpDown = b;
        }

        internal static void AddValueChanged(object a, object b)
        {
            ((DateTimePicker)a).ValueChanged += (EventHandler)b;
        }

        internal static void SetDock(object a, DockStyle b)
        {
            ((Control)a).Dock = b;
        }

        internal static void SetScrollBars(object a, System.Windows.Forms.ScrollBars b)
        {
            ((TextBox)a).ScrollBars = b;
        }

        internal static void SetAutoScaleDimensions(object a, SizeF b)
        {
            ((System.Windows.Forms.ContainerControl)a).AutoScaleDimensions = b;
        }

        internal static void SetAutoScaleMode(object a, AutoScaleMode b)
        {
            ((System.Windows.Forms.ContainerControl)a).AutoScaleMode = b;
        }

        internal static void SetClientSize(object a, Size b)
        {
            ((Form)a).ClientSize = b;
        }

        internal static object GetChildControls(object a)
        {
            return ((Control)a).Controls;
        }

        internal static void SetFormBorderStyle(object a, FormBorderStyle b)
        {
            ((Form)a).FormBorderStyle = b;
        }

        internal static object GetIconOptions(object a)
        {
            return ((XtraForm)a).IconOptions;
        }

        /// <summary>
        /// Reads an object by name from a ResourceManager. The result is cast to Icon only in
        /// SetIcon.
        /// </summary>
        internal static object GetResourceObject(object a, object b)
        {
            return ((ResourceManager)a).GetObject((string)b);
        }

        internal static void SetIcon(object a, object b)
        {
            ((BaseFormIconOptions)a).Icon = (System.Drawing.Icon)b;
        }

        internal static void SetMaximizeBox(object a, bool b)
        {
            ((Form)a).MaximizeBox = b;
        }

        internal static void SetMinimizeBox(object a, bool b)
        {
            ((Form)a).MinimizeBox = b;
        }

        internal static void SetFormName(object a, object b)
        {
            ((Control)a).Name = (string)b;
        }

        internal static void SetStartPosition(object a, FormStartPosition b)
        {
            ((Form)a).StartPosition = b;
        }

        internal static void AddLoad(object a, object b)
        {
            ((Form)a).Load += (EventHandler)b;
        }

        internal static void ResumeControlLayout(object a, bool b)
        {
            ((Control)a).ResumeLayout(b);
        }

        internal static void EndInitialization(object a)
        {
            ((ISupportInitialize)a).EndInit();
        }

        internal static void PerformControlLayout(object a)
        {
            ((Control)a).PerformLayout();
        }

        /// <summary>
        /// Resumes layout on the form. Passing true also performs any layout that was queued while
        /// layout was suspended.
        /// </summary>
        internal static void ResumeFormLayout(object a, bool b)
        {
            ((XtraForm)a).ResumeLayout(b);
        }
    }
}
