// Stand-in for the Act! window (Act.UI): the application the plug-in is given, which records the
// contacts and the view the plug-in asks it to show, for the host window to display.
using System;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;

namespace Act.UI
{
    public class ActApplication : Control
    {
        public ActApplication(ActFramework framework)
        {
            ActFramework = framework;
            UILookupManager = new UILookupManager(this);
            UIContactManager = new UIContactManager(this);
        }

        public ActFramework ActFramework { get; }
        public UILookupManager UILookupManager { get; }
        public UIContactManager UIContactManager { get; }

        /// <summary>Raised when the plug-in changes what is shown.</summary>
        public event EventHandler ViewChanged;

        internal void Changed() => ViewChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A plug-in's entry class: Act! creates it and calls OnLoad with its window once the user
    /// has logged on, and OnUnLoad when it closes.</summary>
    public interface IPlugin
    {
        void OnLoad(ActApplication application);
        void OnUnLoad();
    }

    public class UILookupManager
    {
        private readonly ActApplication app;
        internal UILookupManager(ActApplication app) { this.app = app; }

        /// <summary>The contacts of the current lookup.</summary>
        public ContactList CurrentContacts { get; private set; }

        public void LookupContacts(ContactList contacts)
        {
            CurrentContacts = contacts;
            app.Changed();
        }
    }

    public enum ContactView { None, List, Detail }

    public class UIContactManager
    {
        private readonly ActApplication app;
        internal UIContactManager(ActApplication app) { this.app = app; }

        public ContactView CurrentView { get; private set; }
        public Contact CurrentContact { get; private set; }

        public void ShowListView() { CurrentView = ContactView.List; app.Changed(); }
        public void ShowDetailView() { CurrentView = ContactView.Detail; app.Changed(); }
        public void ShowContact(Contact contact) { CurrentContact = contact; app.Changed(); }
    }
}

namespace Act.UI.History
{
    /// <summary>Act!'s dialog for recording a history; the plug-in watches for it to open.</summary>
    public class NuRecordHistoryDialog : Form { }
}
