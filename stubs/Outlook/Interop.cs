// Stand-in for Microsoft.Office.Interop.Outlook: the interfaces, enums and event delegates of the
// Outlook object model that the add-in calls, and only those. As with embedded interop types,
// members that are Variants in Outlook are typed dynamic. The objects behind them are the
// in-memory Outlook of Mailbox.cs (namespace OutlookStandIn).
using System.Collections;
using System.Runtime.InteropServices;
using OutlookStandIn;

namespace Microsoft.Office.Interop.Outlook
{
    // `new Application()` (as a caller outside Outlook writes it) gives a new in-memory Outlook.
    [ComImport, Guid("5c3f1e7a-2b8d-4f06-9e41-7a0c6d2b9f13"), CoClass(typeof(OutlookApplication))]
    public interface Application : _Application, ApplicationEvents_11_Event { }

    public interface _Application
    {
        NameSpace Session { get; }
        string Version { get; }
        Microsoft.Office.Core.LanguageSettings LanguageSettings { get; }
        NameSpace GetNamespace(string Type);
        dynamic CreateItem(OlItemType ItemType);
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
    }

    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);
    public delegate void ApplicationEvents_11_QuitEventHandler();

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        event ApplicationEvents_11_QuitEventHandler Quit;
    }

    public interface NameSpace
    {
        Accounts Accounts { get; }
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        Recipient CreateRecipient(string RecipientName);
        dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null);
    }

    public interface Accounts : IEnumerable
    {
    }

    public interface Account
    {
        string DisplayName { get; }
        string SmtpAddress { get; }
        string UserName { get; }
        Recipient CurrentUser { get; }
    }

    public interface MAPIFolder
    {
        string FolderPath { get; }
        Items Items { get; }
        Folders Folders { get; }
    }

    public interface Folder : MAPIFolder { }

    public interface Folders : IEnumerable
    {
        MAPIFolder this[object Index] { get; }
    }

    public interface _Items : IEnumerable
    {
        int Count { get; }
        dynamic this[object Index] { get; }
        bool IncludeRecurrences { get; set; }
        Items Restrict(string Filter);
        dynamic Find(string Filter);
        void Sort(string Property, object Descending = null);
    }

    public delegate void ItemsEvents_ItemAddEventHandler(object Item);

    public interface ItemsEvents_Event
    {
        event ItemsEvents_ItemAddEventHandler ItemAdd;
    }

    public interface Items : _Items, ItemsEvents_Event { }

    public interface Explorer
    {
        Selection Selection { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
    }

    public interface Inspector
    {
        dynamic CurrentItem { get; }
    }

    public interface Selection : IEnumerable
    {
        int Count { get; }
        dynamic this[object Index] { get; }
    }

    public interface _MailItem
    {
        string MessageClass { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        string HTMLBody { get; set; }
        dynamic RTFBody { get; set; }
        System.DateTime SentOn { get; }
        bool UnRead { get; set; }
        string SenderName { get; }
        string SenderEmailAddress { get; }
        string SenderEmailType { get; }
        AddressEntry Sender { get; set; }
        Recipients Recipients { get; }
        Attachments Attachments { get; }
        UserProperties UserProperties { get; }
        PropertyAccessor PropertyAccessor { get; }
        void Save();
        void SaveAs(string Path, object Type = null);
        void Send();
    }

    public interface MailItem : _MailItem { }

    public interface _AppointmentItem
    {
        string EntryID { get; }
        string Subject { get; set; }
        string Body { get; set; }
        dynamic RTFBody { get; set; }
        string Location { get; set; }
        System.DateTime Start { get; set; }
        System.DateTime End { get; set; }
        System.DateTime StartInStartTimeZone { get; set; }
        System.DateTime EndInEndTimeZone { get; set; }
        System.DateTime LastModificationTime { get; }
        int Duration { get; }
        string Categories { get; set; }
        string Organizer { get; }
        bool AllDayEvent { get; set; }
        bool IsRecurring { get; }
        bool ReminderSet { get; set; }
        int ReminderMinutesBeforeStart { get; set; }
        OlSensitivity Sensitivity { get; set; }
        OlImportance Importance { get; set; }
        OlBusyStatus BusyStatus { get; set; }
        OlMeetingStatus MeetingStatus { get; set; }
        OlResponseStatus ResponseStatus { get; }
        Recipients Recipients { get; }
        UserProperties UserProperties { get; }
        PropertyAccessor PropertyAccessor { get; }
        void Save();
        void Delete();
        void Display(object Modal = null);
    }

    public interface AppointmentItem : _AppointmentItem { }

    public interface _ContactItem
    {
        string EntryID { get; }
        System.DateTime LastModificationTime { get; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string FullName { get; set; }
        string CompanyName { get; set; }
        string Department { get; set; }
        string JobTitle { get; set; }
        System.DateTime Birthday { get; set; }
        string IMAddress { get; set; }
        string WebPage { get; set; }
        string BusinessTelephoneNumber { get; set; }
        string HomeTelephoneNumber { get; set; }
        string MobileTelephoneNumber { get; set; }
        string BusinessFaxNumber { get; set; }
        string OtherTelephoneNumber { get; set; }
        string Email1Address { get; set; }
        string Email2Address { get; set; }
        string Email3Address { get; set; }
        string BusinessAddressStreet { get; set; }
        string BusinessAddressCity { get; set; }
        string BusinessAddressState { get; set; }
        string BusinessAddressPostalCode { get; set; }
        string BusinessAddressCountry { get; set; }
        string HomeAddressStreet { get; set; }
        string HomeAddressCity { get; set; }
        string HomeAddressState { get; set; }
        string HomeAddressPostalCode { get; set; }
        string HomeAddressCountry { get; set; }
        string MailingAddressStreet { get; set; }
        string MailingAddressCity { get; set; }
        string MailingAddressState { get; set; }
        string MailingAddressPostalCode { get; set; }
        string MailingAddressCountry { get; set; }
        string OtherAddressStreet { get; set; }
        string OtherAddressCity { get; set; }
        string OtherAddressState { get; set; }
        string OtherAddressPostalCode { get; set; }
        string OtherAddressCountry { get; set; }
        bool ReminderSet { get; set; }
        UserProperties UserProperties { get; }
        void Save();
        void Delete();
    }

    public interface ContactItem : _ContactItem { }

    public interface _TaskItem
    {
        string Subject { get; set; }
        string Body { get; set; }
        System.DateTime StartDate { get; set; }
        System.DateTime DueDate { get; set; }
        OlSensitivity Sensitivity { get; set; }
        Recipients Recipients { get; }
        UserProperties UserProperties { get; }
        void Save();
    }

    public interface TaskItem : _TaskItem { }

    // A task request (an assigned task arriving by mail); no such items are made here.
    public interface TaskRequestItem { }

    public interface Recipients : IEnumerable
    {
        int Count { get; }
        Recipient Add(string Name);
        bool ResolveAll();
    }

    public interface Recipient
    {
        string Address { get; }
        int Type { get; set; }
        AddressEntry AddressEntry { get; }
        PropertyAccessor PropertyAccessor { get; }
        void Delete();
    }

    public interface AddressEntry
    {
        string Address { get; }
        string Type { get; }
        OlAddressEntryUserType AddressEntryUserType { get; }
        PropertyAccessor PropertyAccessor { get; }
        ExchangeUser GetExchangeUser();
    }

    public interface ExchangeUser
    {
        string PrimarySmtpAddress { get; }
    }

    public interface Attachments : IEnumerable
    {
        int Count { get; }
    }

    public interface Attachment
    {
        OlAttachmentType Type { get; }
        PropertyAccessor PropertyAccessor { get; }
    }

    public interface UserProperties : IEnumerable
    {
        int Count { get; }
        UserProperty this[object Index] { get; }
        UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null);
        UserProperty Find(string Name, object Custom = null);
        void Remove(int Index);
    }

    public interface UserProperty
    {
        string Name { get; }
        dynamic Value { get; set; }
    }

    public interface PropertyAccessor
    {
        dynamic GetProperty(string SchemaName);
        void SetProperty(string SchemaName, object Value);
    }

    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3
    }

    public enum OlDefaultFolders
    {
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderTasks = 13,
        olFolderDrafts = 16
    }

    public enum OlUserPropertyType
    {
        olText = 1
    }

    public enum OlSensitivity
    {
        olPrivate = 2,
        olConfidential = 3
    }

    public enum OlImportance
    {
        olImportanceNormal = 1,
        olImportanceHigh = 2
    }

    public enum OlBusyStatus
    {
        olBusy = 2
    }

    public enum OlMeetingStatus
    {
        olNonMeeting = 0,
        olMeeting = 1,
        olMeetingReceived = 3
    }

    public enum OlResponseStatus
    {
        olResponseAccepted = 3
    }

    public enum OlMeetingRecipientType
    {
        olRequired = 1
    }

    public enum OlAttachmentType
    {
        olByValue = 1,
        olOLE = 6
    }

    public enum OlAddressEntryUserType
    {
        olExchangeUserAddressEntry = 0,
        olExchangeRemoteUserAddressEntry = 5,
        olSmtpAddressEntry = 30
    }
}
