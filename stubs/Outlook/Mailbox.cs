// Stand-in for Outlook itself: the objects behind the interop interfaces of Interop.cs. An
// in-memory mailbox with the default folders (Inbox, Sent Items, Drafts, Calendar, Contacts,
// Tasks), items and their properties, user properties, a MAPI property bag per object,
// recipients, attachments, accounts, the explorer's selection and open inspectors, and the events
// the add-in hooks (Items.ItemAdd, Application.ItemSend, Application.Quit).
//
// Host side (members that are not part of Outlook's interfaces): new OutlookApplication(file)
// loads a mailbox file (described in MailboxFile.cs); Session.Deliver(mail) makes a mail arrive in
// the Inbox; mail.Send() sends a composed mail (ItemSend, then Sent Items); item.Save() files a new
// appointment, contact or task (ItemAdd of its folder); Explorer.Select(...) sets the selection;
// item.Display() opens an inspector (InspectorOpened); RaiseQuit() raises Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;

// The version Application.Version reports: that of the Outlook this stands in for.
[assembly: AssemblyVersion("16.0.0.0")]

namespace OutlookStandIn
{
    public class OutlookApplication : Application
    {
        private readonly List<OutlookInspector> inspectors = new List<OutlookInspector>();

        public OutlookApplication() : this(null)
        {
        }

        // Loads the mailbox from the file when one is given; otherwise the mailbox starts empty.
        public OutlookApplication(string mailboxFile)
        {
            Session = new OutlookNameSpace(this);
            Explorer = new OutlookExplorer();
            if (mailboxFile != null) Mailbox.Load(Session, mailboxFile);
        }

        public OutlookNameSpace Session { get; }
        NameSpace _Application.Session => Session;

        public OutlookExplorer Explorer { get; }

        public string Version => typeof(OutlookApplication).Assembly.GetName().Version.ToString();

        public LanguageSettings LanguageSettings { get; } = new OutlookLanguageSettings();

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        public event ApplicationEvents_11_QuitEventHandler Quit;

        // Host side: an item was opened in its own window.
        public event Action<OutlookInspector> InspectorOpened;

        // Outlook has one store here, whatever namespace type is asked for.
        public NameSpace GetNamespace(string Type) => Session;

        public dynamic CreateItem(OlItemType ItemType) => Session.NewItem(ItemType);

        public Explorer ActiveExplorer() => Explorer;

        // The last opened item window that is still open, or null.
        public Inspector ActiveInspector()
        {
            lock (inspectors) return inspectors.LastOrDefault();
        }

        // Host side: Outlook is closing.
        public void RaiseQuit()
        {
            Quit?.Invoke();
        }

        internal bool RaiseItemSend(object item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return !cancel;
        }

        internal OutlookInspector Open(OutlookItem item)
        {
            var inspector = new OutlookInspector(this, item);
            lock (inspectors) inspectors.Add(inspector);
            InspectorOpened?.Invoke(inspector);
            return inspector;
        }

        internal void Close(OutlookInspector inspector)
        {
            lock (inspectors) inspectors.Remove(inspector);
        }

        internal void CloseAll(OutlookItem item)
        {
            lock (inspectors) inspectors.RemoveAll(i => i.Item == item);
        }
    }

    public sealed class OutlookLanguageSettings : LanguageSettings
    {
        public LanguageIDs LanguageID { get; } = new LanguageIDs();
    }

    public class OutlookNameSpace : NameSpace
    {
        private readonly Dictionary<OlDefaultFolders, OutlookFolder> folders = new Dictionary<OlDefaultFolders, OutlookFolder>();

        internal OutlookNameSpace(OutlookApplication application)
        {
            Application = application;
            AddFolder(OlDefaultFolders.olFolderInbox, "Inbox", typeof(OutlookMail));
            AddFolder(OlDefaultFolders.olFolderSentMail, "Sent Items", typeof(OutlookMail));
            AddFolder(OlDefaultFolders.olFolderDrafts, "Drafts", typeof(OutlookMail));
            AddFolder(OlDefaultFolders.olFolderCalendar, "Calendar", typeof(OutlookAppointment));
            AddFolder(OlDefaultFolders.olFolderContacts, "Contacts", typeof(OutlookContact));
            AddFolder(OlDefaultFolders.olFolderTasks, "Tasks", typeof(OutlookTask));
        }

        internal OutlookApplication Application { get; }

        internal readonly object Gate = new object();

        public OutlookAccounts Accounts { get; } = new OutlookAccounts();
        Accounts NameSpace.Accounts => Accounts;

        public IEnumerable<OutlookFolder> Folders => folders.Values;

        // The store's name, shown at the top of folder paths: the first account's address.
        internal string StoreName => Accounts.Count > 0 ? Accounts.Items[0].SmtpAddress : "Mailbox";

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => Folder(FolderType);

        public OutlookFolder Folder(OlDefaultFolders folderType) => folders[folderType];

        public Recipient CreateRecipient(string RecipientName) => new OutlookRecipient(this, null, RecipientName);

        // The filed item with that entry id, in whichever folder it is (one store, so the store id
        // is not needed).
        public dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            return folders.Values.SelectMany(f => f.Snapshot()).FirstOrDefault(i => i.EntryID == EntryIDItem)
                ?? throw Mailbox.Error("The operation failed. An object could not be found.");
        }

        // Host side: a mail arrives from outside and lands unread in the Inbox.
        public void Deliver(MailItem mail)
        {
            var m = (OutlookMail)mail;
            m.Received(DateTime.Now);
            Folder(OlDefaultFolders.olFolderInbox).Add(m);
        }

        internal OutlookItem NewItem(OlItemType type)
        {
            switch (type)
            {
                case OlItemType.olMailItem: return new OutlookMail(this);
                case OlItemType.olAppointmentItem: return new OutlookAppointment(this);
                case OlItemType.olContactItem: return new OutlookContact(this);
                case OlItemType.olTaskItem: return new OutlookTask(this);
                default: throw Mailbox.Error("Unknown item type " + type + ".");
            }
        }

        // Where Save puts an item that is in no folder yet.
        internal OutlookFolder DefaultFolderFor(OutlookItem item)
        {
            return folders.Values.First(f => f.ItemClass == item.GetType() && f.Kind != OlDefaultFolders.olFolderInbox && f.Kind != OlDefaultFolders.olFolderSentMail);
        }

        // The user's own address entry: that of the first account.
        internal OutlookAddressEntry CurrentUser => Accounts.Count > 0 ? Accounts.Items[0].Entry : null;

        // Finds the address of a name typed as a recipient: "Name <address>" or a bare address is
        // taken as it is; otherwise a contact or an account of that name or address.
        internal OutlookAddressEntry Resolve(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;
            string text = name.Trim();
            int open = text.LastIndexOf('<');
            if (open >= 0 && text.EndsWith(">"))
            {
                string address = text.Substring(open + 1, text.Length - open - 2).Trim();
                string display = text.Substring(0, open).Trim().Trim('"');
                return new OutlookAddressEntry(display.Length > 0 ? display : address, address, "SMTP");
            }
            if (text.Contains("@") && !text.Contains(" ")) return new OutlookAddressEntry(text, text, "SMTP");
            foreach (OutlookContact c in Folder(OlDefaultFolders.olFolderContacts).Snapshot())
            {
                if (!string.IsNullOrEmpty(c.Email1Address) && (Same(c.FullName, text) || Same(c.Email1Address, text)))
                    return new OutlookAddressEntry(c.FullName ?? c.Email1Address, c.Email1Address, "SMTP");
            }
            foreach (OutlookAccount a in Accounts.Items)
            {
                if (Same(a.DisplayName, text) || Same(a.UserName, text) || Same(a.SmtpAddress, text)) return a.Entry;
            }
            return null;
        }

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        private void AddFolder(OlDefaultFolders kind, string name, Type itemClass)
        {
            folders[kind] = new OutlookFolder(this, kind, name, itemClass);
        }
    }

    public sealed class OutlookAccounts : Accounts
    {
        internal readonly List<OutlookAccount> Items = new List<OutlookAccount>();

        public int Count => Items.Count;

        public void Add(OutlookAccount account) => Items.Add(account);

        public IEnumerator GetEnumerator() => Items.ToArray().GetEnumerator();
    }

    public sealed class OutlookAccount : Account
    {
        // The address entry defaults to an SMTP entry for the account's address.
        public OutlookAccount(string displayName, string smtpAddress, string userName, OutlookAddressEntry entry = null)
        {
            DisplayName = displayName;
            SmtpAddress = smtpAddress;
            UserName = userName;
            Entry = entry ?? new OutlookAddressEntry(userName ?? displayName, smtpAddress, "SMTP");
        }

        public string DisplayName { get; }
        public string SmtpAddress { get; }
        public string UserName { get; }
        internal OutlookAddressEntry Entry { get; }

        public Recipient CurrentUser => new OutlookRecipient(null, null, Entry.Name) { Entry = Entry };
    }

    public sealed class OutlookFolder : Folder
    {
        private readonly List<OutlookItem> items = new List<OutlookItem>();
        private readonly OutlookNameSpace session;

        internal OutlookFolder(OutlookNameSpace session, OlDefaultFolders kind, string name, Type itemClass)
        {
            this.session = session;
            Kind = kind;
            Name = name;
            ItemClass = itemClass;
            Items = new OutlookItems(this);
        }

        internal OlDefaultFolders Kind { get; }
        internal Type ItemClass { get; }

        public string Name { get; }

        public string FolderPath => "\\\\" + session.StoreName + "\\" + Name;

        // One live collection per folder, so handlers hooked on it stay hooked.
        public OutlookItems Items { get; }
        Items MAPIFolder.Items => Items;

        public Folders Folders { get; } = new OutlookFolders();

        internal OutlookItem[] Snapshot()
        {
            lock (session.Gate) return items.ToArray();
        }

        // Files the item here (taking it out of its folder) and raises ItemAdd.
        internal void Add(OutlookItem item)
        {
            lock (session.Gate)
            {
                item.Folder?.Remove(item);
                if (item.EntryID == null) item.EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
                item.Folder = this;
                items.Add(item);
            }
            Items.RaiseItemAdd(item);
        }

        internal void Remove(OutlookItem item)
        {
            lock (session.Gate)
            {
                items.Remove(item);
                item.Folder = null;
            }
        }
    }

    // The default folders have no subfolders.
    public sealed class OutlookFolders : Folders
    {
        public MAPIFolder this[object Index] => throw Mailbox.Error("The folder '" + Index + "' does not exist.");

        public IEnumerator GetEnumerator() => new OutlookFolder[0].GetEnumerator();
    }

    // A folder's items (live), or the items a Restrict found (fixed). Enumeration, the indexer
    // and Find follow the order Sort set.
    public sealed class OutlookItems : Items
    {
        private readonly OutlookFolder folder;
        private readonly OutlookItem[] found;
        private readonly Type itemClass;
        private string sortProperty;
        private bool descending;

        internal OutlookItems(OutlookFolder folder)
        {
            this.folder = folder;
            itemClass = folder.ItemClass;
        }

        private OutlookItems(OutlookItem[] found, Type itemClass, string sortProperty, bool descending)
        {
            this.found = found;
            this.itemClass = itemClass;
            this.sortProperty = sortProperty;
            this.descending = descending;
        }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        // Kept for the caller; recurring items are held as one item each (no occurrences).
        public bool IncludeRecurrences { get; set; }

        public int Count => View().Length;

        public dynamic this[object Index]
        {
            get
            {
                OutlookItem[] view = View();
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > view.Length) throw Mailbox.Error("Array index out of bounds.");
                return view[i - 1];
            }
        }

        public Items Restrict(string Filter)
        {
            Func<OutlookItem, bool> match = ItemFilter.Parse(Filter, itemClass);
            return new OutlookItems(View().Where(match).ToArray(), itemClass, sortProperty, descending);
        }

        public dynamic Find(string Filter)
        {
            return View().FirstOrDefault(ItemFilter.Parse(Filter, itemClass));
        }

        public void Sort(string Property, object Descending = null)
        {
            string name = ItemFilter.PropertyName(Property);
            if (itemClass.GetProperty(name, ItemFilter.Lookup) == null && !View().Any(i => i.UserProperties.Find(name) != null))
                throw Mailbox.Error("The property \"" + Property + "\" is unknown.");
            sortProperty = name;
            descending = Descending is bool d && d;
        }

        public IEnumerator GetEnumerator() => View().GetEnumerator();

        internal void RaiseItemAdd(OutlookItem item) => ItemAdd?.Invoke(item);

        private OutlookItem[] View()
        {
            OutlookItem[] items = found ?? folder.Snapshot();
            if (sortProperty == null) return items;
            var order = Comparer<object>.Create(ItemFilter.Compare);
            return (descending ? items.OrderByDescending(i => i.Value(sortProperty), order) : items.OrderBy(i => i.Value(sortProperty), order)).ToArray();
        }
    }

    public sealed class OutlookExplorer : Explorer
    {
        private object[] selected = new object[0];

        public Selection Selection => new OutlookSelection(selected);

        public CommandBars CommandBars { get; } = new NoCommandBars();

        // Host side: the items the user selected.
        public void Select(params object[] items) => selected = items;
    }

    public sealed class OutlookSelection : Selection
    {
        private readonly object[] items;

        internal OutlookSelection(object[] items) => this.items = items;

        public int Count => items.Length;

        public dynamic this[object Index]
        {
            get
            {
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > items.Length) throw Mailbox.Error("Array index out of bounds.");
                return items[i - 1];
            }
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public sealed class OutlookInspector : Inspector
    {
        private readonly OutlookApplication application;

        internal OutlookInspector(OutlookApplication application, OutlookItem item)
        {
            this.application = application;
            Item = item;
        }

        internal OutlookItem Item { get; }

        public dynamic CurrentItem => Item;

        // Host side: the user closed the window.
        public void Close() => application.Close(this);
    }

    // What every Outlook item has. Properties live in one table by name, which Restrict, Sort, the
    // mailbox file and SaveAs read and write.
    public abstract class OutlookItem
    {
        private readonly Dictionary<string, object> fields = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        // Outlook's "no date".
        internal static readonly DateTime None = new DateTime(4501, 1, 1);

        protected OutlookItem(OutlookNameSpace session, string messageClass)
        {
            Session = session;
            MessageClass = messageClass;
            CreationTime = LastModificationTime = DateTime.Now;
            Recipients = new OutlookRecipients(this);
        }

        internal OutlookNameSpace Session { get; }
        internal OutlookFolder Folder { get; set; }

        // Given when the item is first filed in a folder.
        public string EntryID { get; internal set; }

        public string MessageClass { get => Get<string>(); set => Set(value); }
        public string Subject { get => Get<string>(); set => Set(value); }
        public string Body { get => Get<string>(); set => Set(value); }
        public dynamic RTFBody { get => Get<object>(); set => Set((object)value); }
        public DateTime CreationTime { get => Get<DateTime>(); internal set => Set(value); }
        public DateTime LastModificationTime { get => Get<DateTime>(); internal set => Set(value); }

        public OutlookRecipients Recipients { get; }
        public OutlookAttachments Attachments { get; } = new OutlookAttachments();
        public OutlookUserProperties UserProperties { get; } = new OutlookUserProperties();
        public OutlookPropertyAccessor PropertyAccessor { get; } = new OutlookPropertyAccessor();

        // Files a new item in the default folder of its kind; an item already filed keeps its place.
        public void Save()
        {
            LastModificationTime = DateTime.Now;
            if (Folder == null) Session.DefaultFolderFor(this).Add(this);
        }

        // Takes the item out of its folder.
        public void Delete()
        {
            Session.Application.CloseAll(this);
            Folder?.Remove(this);
        }

        // Opens the item in its own window; the host shows it (InspectorOpened).
        public void Display(object Modal = null) => Session.Application.Open(this);

        // Writes the item as the mailbox file keeps it (JSON), whatever format is asked for.
        public void SaveAs(string Path, object Type = null)
        {
            File.WriteAllText(Path, Mailbox.Write(this).ToString());
        }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            if (fields.TryGetValue(name, out object value) && value != null) return (T)value;
            return typeof(T) == typeof(DateTime) ? (T)(object)None : default(T);
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            fields[name] = value;
        }

        internal IEnumerable<KeyValuePair<string, object>> Fields => fields;

        internal void SetField(string name, object value) => fields[name] = value;

        // The value of a property by name: one of the item's own, else a user property; null when
        // the item has neither.
        internal object Value(string name)
        {
            PropertyInfo p = GetType().GetProperty(name, ItemFilter.Lookup);
            if (p != null && ItemFilter.IsSimple(p.PropertyType)) return p.GetValue(this);
            return UserProperties.Find(name)?.Value;
        }
    }

    public sealed class OutlookMail : OutlookItem, MailItem
    {
        internal OutlookMail(OutlookNameSpace session) : base(session, "IPM.Note")
        {
        }

        public string HTMLBody { get => Get<string>(); set => Set(value); }
        public bool UnRead { get => Get<bool>(); set => Set(value); }
        public DateTime SentOn => Get<DateTime>();
        public DateTime ReceivedTime => Get<DateTime>();

        public AddressEntry Sender { get => sender; set => sender = (OutlookAddressEntry)value; }
        private OutlookAddressEntry sender;
        public string SenderName => sender?.Name;
        public string SenderEmailAddress => sender?.Address;
        public string SenderEmailType => sender?.Type;

        Recipients _MailItem.Recipients => Recipients;
        Attachments _MailItem.Attachments => Attachments;
        UserProperties _MailItem.UserProperties => UserProperties;
        PropertyAccessor _MailItem.PropertyAccessor => PropertyAccessor;

        // Resolves the recipients, raises ItemSend (a handler may cancel), then files the mail in
        // Sent Items as sent by the user.
        public void Send()
        {
            if (Recipients.Count == 0) throw Mailbox.Error("There must be at least one name or contact group in the To, Cc, or Bcc box.");
            if (!Recipients.ResolveAll()) throw Mailbox.Error("Outlook does not recognize one or more names.");
            if (!Session.Application.RaiseItemSend(this)) return;
            if (Sender == null) Sender = Session.CurrentUser;
            SetField(nameof(SentOn), DateTime.Now);
            UnRead = false;
            Session.Application.CloseAll(this);
            Session.Folder(OlDefaultFolders.olFolderSentMail).Add(this);
        }

        internal void Received(DateTime time)
        {
            if (SentOn == None) SetField(nameof(SentOn), time);
            SetField(nameof(ReceivedTime), time);
            UnRead = true;
        }
    }

    public sealed class OutlookAppointment : OutlookItem, AppointmentItem
    {
        internal OutlookAppointment(OutlookNameSpace session) : base(session, "IPM.Appointment")
        {
            ReminderMinutesBeforeStart = 15;
            Importance = OlImportance.olImportanceNormal;
        }

        public string Location { get => Get<string>(); set => Set(value); }
        public DateTime Start { get => Get<DateTime>(); set => Set(value); }
        public DateTime End { get => Get<DateTime>(); set => Set(value); }
        // Times are local; there is one time zone, so these are Start and End.
        public DateTime StartInStartTimeZone { get => Start; set => Start = value; }
        public DateTime EndInEndTimeZone { get => End; set => End = value; }
        // In minutes, from Start to End.
        public int Duration => (int)(End - Start).TotalMinutes;
        public string Categories { get => Get<string>(); set => Set(value); }
        // Whoever set the meeting up; the user for an appointment made here.
        public string Organizer => Get<string>() ?? Session.CurrentUser?.Name;
        public bool AllDayEvent { get => Get<bool>(); set => Set(value); }
        public bool IsRecurring => Get<bool>();
        public bool ReminderSet { get => Get<bool>(); set => Set(value); }
        public int ReminderMinutesBeforeStart { get => Get<int>(); set => Set(value); }
        public OlSensitivity Sensitivity { get => Get<OlSensitivity>(); set => Set(value); }
        public OlImportance Importance { get => Get<OlImportance>(); set => Set(value); }
        public OlBusyStatus BusyStatus { get => Get<OlBusyStatus>(); set => Set(value); }
        public OlMeetingStatus MeetingStatus { get => Get<OlMeetingStatus>(); set => Set(value); }
        public OlResponseStatus ResponseStatus => Get<OlResponseStatus>();

        Recipients _AppointmentItem.Recipients => Recipients;
        UserProperties _AppointmentItem.UserProperties => UserProperties;
        PropertyAccessor _AppointmentItem.PropertyAccessor => PropertyAccessor;
    }

    public sealed class OutlookContact : OutlookItem, ContactItem
    {
        internal OutlookContact(OutlookNameSpace session) : base(session, "IPM.Contact")
        {
        }

        public string FirstName { get => Get<string>(); set => Set(value); }
        public string LastName { get => Get<string>(); set => Set(value); }
        public string FullName { get => Get<string>(); set => Set(value); }
        public string CompanyName { get => Get<string>(); set => Set(value); }
        public string Department { get => Get<string>(); set => Set(value); }
        public string JobTitle { get => Get<string>(); set => Set(value); }
        public DateTime Birthday { get => Get<DateTime>(); set => Set(value); }
        public string IMAddress { get => Get<string>(); set => Set(value); }
        public string WebPage { get => Get<string>(); set => Set(value); }
        public string BusinessTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string HomeTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string MobileTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string BusinessFaxNumber { get => Get<string>(); set => Set(value); }
        public string OtherTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string Email1Address { get => Get<string>(); set => Set(value); }
        public string Email2Address { get => Get<string>(); set => Set(value); }
        public string Email3Address { get => Get<string>(); set => Set(value); }
        public string BusinessAddressStreet { get => Get<string>(); set => Set(value); }
        public string BusinessAddressCity { get => Get<string>(); set => Set(value); }
        public string BusinessAddressState { get => Get<string>(); set => Set(value); }
        public string BusinessAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string BusinessAddressCountry { get => Get<string>(); set => Set(value); }
        public string HomeAddressStreet { get => Get<string>(); set => Set(value); }
        public string HomeAddressCity { get => Get<string>(); set => Set(value); }
        public string HomeAddressState { get => Get<string>(); set => Set(value); }
        public string HomeAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string HomeAddressCountry { get => Get<string>(); set => Set(value); }
        public string MailingAddressStreet { get => Get<string>(); set => Set(value); }
        public string MailingAddressCity { get => Get<string>(); set => Set(value); }
        public string MailingAddressState { get => Get<string>(); set => Set(value); }
        public string MailingAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string MailingAddressCountry { get => Get<string>(); set => Set(value); }
        public string OtherAddressStreet { get => Get<string>(); set => Set(value); }
        public string OtherAddressCity { get => Get<string>(); set => Set(value); }
        public string OtherAddressState { get => Get<string>(); set => Set(value); }
        public string OtherAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string OtherAddressCountry { get => Get<string>(); set => Set(value); }
        public bool ReminderSet { get => Get<bool>(); set => Set(value); }

        UserProperties _ContactItem.UserProperties => UserProperties;
    }

    public sealed class OutlookTask : OutlookItem, TaskItem
    {
        internal OutlookTask(OutlookNameSpace session) : base(session, "IPM.Task")
        {
        }

        public DateTime StartDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime DueDate { get => Get<DateTime>(); set => Set(value); }
        public OlSensitivity Sensitivity { get => Get<OlSensitivity>(); set => Set(value); }

        Recipients _TaskItem.Recipients => Recipients;
        UserProperties _TaskItem.UserProperties => UserProperties;
    }

    public sealed class OutlookRecipients : Recipients
    {
        private readonly OutlookItem owner;
        private readonly List<OutlookRecipient> list = new List<OutlookRecipient>();

        internal OutlookRecipients(OutlookItem owner) => this.owner = owner;

        public int Count => list.Count;

        public Recipient Add(string Name)
        {
            var recipient = new OutlookRecipient(owner.Session, this, Name);
            list.Add(recipient);
            return recipient;
        }

        // Host and mailbox file: a recipient whose address is known.
        public OutlookRecipient Add(OutlookAddressEntry entry, int type)
        {
            var recipient = new OutlookRecipient(owner.Session, this, entry.Name) { Entry = entry, Type = type };
            list.Add(recipient);
            return recipient;
        }

        // True when every recipient has an address.
        public bool ResolveAll() => list.ToArray().Aggregate(true, (all, r) => r.Resolve() && all);

        internal void Remove(OutlookRecipient recipient) => list.Remove(recipient);

        // As Outlook's, the enumeration walks the live list by position: a recipient deleted on
        // the way moves the next one into its place, and that one is passed over.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < list.Count; i++)
                yield return list[i];
        }
    }

    public sealed class OutlookRecipient : Recipient
    {
        private readonly OutlookNameSpace session;
        private readonly OutlookRecipients owner;
        private readonly string name;

        internal OutlookRecipient(OutlookNameSpace session, OutlookRecipients owner, string name)
        {
            this.session = session;
            this.owner = owner;
            this.name = name;
            Type = 1;
        }

        internal OutlookAddressEntry Entry { get; set; }

        public string Name => Entry?.Name ?? name;

        // Null until the recipient is resolved.
        public string Address => Entry?.Address;

        // To (1), Cc (2), Bcc (3); for meetings required (1), optional (2), resource (3).
        public int Type { get; set; }

        // Resolves the recipient if that has not been done; null when it cannot be.
        public AddressEntry AddressEntry
        {
            get
            {
                Resolve();
                return Entry;
            }
        }

        public OutlookPropertyAccessor PropertyAccessor { get; } = new OutlookPropertyAccessor();
        PropertyAccessor Recipient.PropertyAccessor => PropertyAccessor;

        public bool Resolve()
        {
            if (Entry == null && session != null) Entry = session.Resolve(name);
            return Entry != null;
        }

        public void Delete() => owner?.Remove(this);
    }

    public sealed class OutlookAddressEntry : AddressEntry
    {
        // MAPI property holding an entry's SMTP address.
        internal const string PrSmtpAddress = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

        // type: "SMTP", or "EX" for an Exchange entry, whose address is its Exchange form; its SMTP
        // address is then the PR_SMTP_ADDRESS property, when the directory knows it.
        public OutlookAddressEntry(string name, string address, string type)
        {
            Name = name;
            Address = address;
            Type = type;
        }

        public string Name { get; }
        public string Address { get; }
        public string Type { get; }

        public OlAddressEntryUserType AddressEntryUserType =>
            Type == "EX" ? OlAddressEntryUserType.olExchangeUserAddressEntry : OlAddressEntryUserType.olSmtpAddressEntry;

        public OutlookPropertyAccessor PropertyAccessor { get; } = new OutlookPropertyAccessor();
        PropertyAccessor AddressEntry.PropertyAccessor => PropertyAccessor;

        // The Exchange user behind an Exchange entry; null for other entries and for users the
        // directory does not know.
        public ExchangeUser GetExchangeUser()
        {
            if (Type != "EX" || !PropertyAccessor.Has(PrSmtpAddress)) return null;
            return new OutlookExchangeUser(Convert.ToString(PropertyAccessor.GetProperty(PrSmtpAddress)));
        }
    }

    public sealed class OutlookExchangeUser : ExchangeUser
    {
        internal OutlookExchangeUser(string primarySmtpAddress) => PrimarySmtpAddress = primarySmtpAddress;

        public string PrimarySmtpAddress { get; }
    }

    public sealed class OutlookAttachments : Attachments
    {
        private readonly List<OutlookAttachment> list = new List<OutlookAttachment>();

        public int Count => list.Count;

        // Host and mailbox file: attaches a copy of the file.
        public OutlookAttachment Add(string path)
        {
            return Add(Path.GetFileName(path), File.ReadAllBytes(path), OlAttachmentType.olByValue);
        }

        internal OutlookAttachment Add(string fileName, byte[] content, OlAttachmentType type)
        {
            var attachment = new OutlookAttachment(fileName, content, type);
            list.Add(attachment);
            return attachment;
        }

        public IEnumerator GetEnumerator() => list.ToArray().GetEnumerator();
    }

    public sealed class OutlookAttachment : Attachment
    {
        // MAPI property holding how the attachment is attached (the OlAttachmentType number).
        internal const string PrAttachMethod = "http://schemas.microsoft.com/mapi/proptag/0x37050003";

        internal OutlookAttachment(string fileName, byte[] content, OlAttachmentType type)
        {
            FileName = fileName;
            Content = content;
            Type = type;
            PropertyAccessor.SetProperty(PrAttachMethod, (int)type);
        }

        public string FileName { get; }
        public byte[] Content { get; }
        public OlAttachmentType Type { get; }

        public OutlookPropertyAccessor PropertyAccessor { get; } = new OutlookPropertyAccessor();
        PropertyAccessor Attachment.PropertyAccessor => PropertyAccessor;
    }

    public sealed class OutlookUserProperties : UserProperties
    {
        private readonly List<OutlookUserProperty> list = new List<OutlookUserProperty>();

        public int Count => list.Count;

        // By position (from 1) or by name.
        public UserProperty this[object Index]
        {
            get
            {
                if (Index is string name) return Find(name) ?? throw Mailbox.Error("The property \"" + name + "\" does not exist.");
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > list.Count) throw Mailbox.Error("Array index out of bounds.");
                return list[i - 1];
            }
        }

        // Adds a property to the item; a name (null too) may be given more than once.
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            var property = new OutlookUserProperty(Name, Type);
            list.Add(property);
            return property;
        }

        // The first property of that name (compared without case; null finds a nameless one), or null.
        public UserProperty Find(string Name, object Custom = null)
        {
            return list.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        public void Remove(int Index)
        {
            if (Index < 1 || Index > list.Count) throw Mailbox.Error("Array index out of bounds.");
            list.RemoveAt(Index - 1);
        }

        public IEnumerator GetEnumerator() => list.ToArray().GetEnumerator();
    }

    public sealed class OutlookUserProperty : UserProperty
    {
        private object value;

        internal OutlookUserProperty(string name, OlUserPropertyType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }
        public OlUserPropertyType Type { get; }

        // A text property keeps its value as text.
        public dynamic Value
        {
            get => value;
            set => this.value = Type == OlUserPropertyType.olText && value != null ? Convert.ToString(value) : (object)value;
        }
    }

    // The MAPI properties of an object, by schema name.
    public sealed class OutlookPropertyAccessor : PropertyAccessor
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public dynamic GetProperty(string SchemaName)
        {
            if (!properties.TryGetValue(SchemaName, out object value))
                throw Mailbox.Error("The property \"" + SchemaName + "\" is unknown or cannot be found.");
            return value;
        }

        public void SetProperty(string SchemaName, object Value) => properties[SchemaName] = Value;

        internal bool Has(string schemaName) => properties.ContainsKey(schemaName);

        internal IEnumerable<KeyValuePair<string, object>> All => properties;
    }
}
