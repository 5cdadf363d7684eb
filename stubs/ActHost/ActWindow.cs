// Stand-in for Act!'s main window: it hands its ActApplication to the plug-ins and shows the
// contact list (the current lookup) or the one contact (detail view) they ask for.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI;

namespace ActHost
{
    public class ActWindow : Form
    {
        private readonly string[] pluginFiles;
        private readonly List<IPlugin> plugins = new List<IPlugin>();
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 28, Font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
        private readonly ListView list = NewList("Contact", "Company", "E-mail");
        private readonly ListView detail = NewList("Field", "Value");

        public ActWindow(ActFramework framework, string[] pluginFiles)
        {
            this.pluginFiles = pluginFiles;
            Text = "Act! - " + framework.CurrentUser;
            ClientSize = new Size(720, 420);
            ActApplication = new ActApplication(framework) { Dock = DockStyle.Fill };
            ActApplication.Controls.Add(list);
            ActApplication.Controls.Add(detail);
            ActApplication.Controls.Add(title);
            Controls.Add(ActApplication);
            ActApplication.ViewChanged += (s, e) => ShowView();
            ShowView();
        }

        /// <summary>The window the plug-ins are given.</summary>
        public ActApplication ActApplication { get; }

        private static ListView NewList(params string[] columns)
        {
            var view = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, Visible = false };
            foreach (string column in columns) view.Columns.Add(column, 220);
            return view;
        }

        /// <summary>Loads each plug-in's entry classes once the window (and so its handle) exists.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _ = ActApplication.Handle; // made now, so the plug-ins can Invoke on it
            foreach (string file in pluginFiles)
            {
                try
                {
                    foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes().Where(t => typeof(IPlugin).IsAssignableFrom(t) && !t.IsAbstract))
                    {
                        var plugin = (IPlugin)Activator.CreateInstance(type);
                        plugin.OnLoad(ActApplication);
                        plugins.Add(plugin);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Plug-in " + file + " not loaded: " + ex.Message, "Act!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (IPlugin plugin in plugins) plugin.OnUnLoad();
            plugins.Clear();
            base.OnFormClosed(e);
        }

        private void ShowView()
        {
            UIContactManager contacts = ActApplication.UIContactManager;
            list.Visible = contacts.CurrentView == ContactView.List;
            detail.Visible = contacts.CurrentView == ContactView.Detail;
            list.Items.Clear();
            detail.Items.Clear();
            if (list.Visible)
            {
                ContactList lookup = ActApplication.UILookupManager.CurrentContacts;
                if (lookup != null)
                    foreach (Contact contact in lookup)
                        list.Items.Add(new ListViewItem(new[] { contact.FullName, contact.Company, contact.PrimaryEmailAddress }));
                title.Text = "Contact List (" + list.Items.Count + ")";
            }
            else if (detail.Visible && contacts.CurrentContact != null)
            {
                foreach (var field in ActApplication.ActFramework.Contacts.GetContactFieldDescriptors())
                {
                    object value = field.GetValue(contacts.CurrentContact);
                    if (value != null) detail.Items.Add(new ListViewItem(new[] { field.DisplayName, Convert.ToString(value) }));
                }
                title.Text = "Contact Detail: " + contacts.CurrentContact.FullName;
            }
            else title.Text = "Contacts";
        }
    }
}
