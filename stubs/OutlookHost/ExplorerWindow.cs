// Stand-in for Outlook's main window (the explorer): the folders, the items of the chosen folder,
// the add-in's explorer ribbon and context menu, and what a user does in Outlook that raises the
// events an add-in hooks: a mail arrives (Inbox ItemAdd), a new mail is written and sent (ItemSend,
// Sent Items ItemAdd), a new appointment, contact or task is saved (ItemAdd of its folder), an item
// is opened (an item window with its ribbon), Outlook closes (Quit, then the add-in's shutdown).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using OutlookStandIn;

namespace OutlookHost
{
    internal sealed class ExplorerWindow : Form
    {
        private readonly OutlookApplication outlook;
        private readonly ToolStrip ribbonStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        private readonly ContextMenuStrip itemMenu = new ContextMenuStrip();
        private readonly ListBox folders = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ListView items = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly ToolStripStatusLabel status = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private OutlookAddInBase addIn;
        private Ribbon ribbon;

        public ExplorerWindow(OutlookApplication outlook)
        {
            this.outlook = outlook;
            Text = "Outlook";
            ClientSize = new Size(1000, 640);
            var menu = new MenuStrip();
            var file = new ToolStripMenuItem("&Outlook");
            file.DropDownItems.Add("Mail &arrives...", null, (s, e) => MailArrives());
            file.DropDownItems.Add("New &mail", null, (s, e) => New(OlItemType.olMailItem));
            file.DropDownItems.Add("New a&ppointment", null, (s, e) => New(OlItemType.olAppointmentItem));
            file.DropDownItems.Add("New &contact", null, (s, e) => New(OlItemType.olContactItem));
            file.DropDownItems.Add("New &task", null, (s, e) => New(OlItemType.olTaskItem));
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            menu.Items.Add(file);
            items.Columns.Add("Subject / Name", 380);
            items.Columns.Add("From / Where / E-mail", 300);
            items.Columns.Add("Date", 160);
            items.ContextMenuStrip = itemMenu;
            var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            Load += (s, e) => split.SplitterDistance = 180;
            split.Panel1.Controls.Add(folders);
            split.Panel2.Controls.Add(items);
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);
            Controls.Add(split);
            Controls.Add(ribbonStrip);
            Controls.Add(menu);
            Controls.Add(statusStrip);
            MainMenuStrip = menu;

            folders.DisplayMember = "Name";
            folders.Items.AddRange(outlook.Session.Folders.ToArray<object>());
            folders.SelectedIndexChanged += (s, e) => ShowItems();
            items.SelectedIndexChanged += (s, e) => Select();
            items.ItemActivate += (s, e) => { foreach (ListViewItem i in items.SelectedItems) ((dynamic)i.Tag).Display(); };
            itemMenu.Items.Add("&Open", null, (s, e) => { foreach (ListViewItem i in items.SelectedItems) ((dynamic)i.Tag).Display(); });
            foreach (OutlookFolder folder in outlook.Session.Folders) folder.Items.ItemAdd += item => OnUi(ShowItems);
            outlook.InspectorOpened += inspector => OnUi(() => new InspectorWindow(outlook, inspector, addIn?.RibbonExtensibility, Report).Show(this));
            folders.SelectedIndex = 0;
        }

        // Loads the add-in (null: none) and draws its explorer ribbon.
        public void Connect(OutlookAddInBase addIn)
        {
            this.addIn = addIn;
            try
            {
                addIn?.Connect(outlook);
                Report(addIn == null ? "No add-in loaded." : addIn.GetType().FullName + " loaded" + (addIn.RibbonExtensibility == null ? " (it gives no ribbon)." : "."));
            }
            catch (System.Exception e)
            {
                Report("The add-in failed to start: " + e.Message);
            }
            ribbon = new Ribbon(addIn?.RibbonExtensibility, "Microsoft.Outlook.Explorer", () => outlook.ActiveExplorer().Selection, Report, ribbonStrip, itemMenu);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            try
            {
                outlook.RaiseQuit();
                addIn?.Disconnect();
            }
            catch (System.Exception x)
            {
                Console.Error.WriteLine("Shutdown: " + x.Message);
            }
        }

        private void Report(string text)
        {
            OnUi(() => status.Text = text);
            Console.Error.WriteLine(text);
        }

        private void OnUi(Action action)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        private void ShowItems()
        {
            var folder = (OutlookFolder)folders.SelectedItem;
            items.BeginUpdate();
            items.Items.Clear();
            foreach (OutlookItem item in folder.Items)
            {
                var row = new ListViewItem(Describe(item)) { Tag = item };
                if (item is OutlookMail m && m.UnRead) row.Font = new Font(items.Font, FontStyle.Bold);
                items.Items.Add(row);
            }
            items.EndUpdate();
            Select();
        }

        // The explorer's selection is the add-in's context; the ribbon asks its callbacks again.
        private void Select()
        {
            outlook.Explorer.Select(items.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).ToArray());
            ribbon?.Refresh();
        }

        private static string[] Describe(OutlookItem item)
        {
            switch (item)
            {
                case OutlookMail m: return new[] { m.Subject, m.SenderName ?? string.Join("; ", m.Recipients.Cast<OutlookRecipient>().Select(r => r.Name)), Date(m.SentOn) };
                case OutlookAppointment a: return new[] { a.Subject, a.Location, Date(a.Start) };
                case OutlookContact c: return new[] { c.FullName, c.Email1Address, c.CompanyName };
                case OutlookTask t: return new[] { t.Subject, "", Date(t.DueDate) };
                default: return new[] { item.Subject, "", "" };
            }
        }

        private static string Date(DateTime d) => d.Year >= 4501 ? "" : d.ToString("g");

        // A new item in its window; a new appointment starts at the next half hour, as in Outlook.
        private void New(OlItemType type)
        {
            dynamic item = outlook.CreateItem(type);
            if (item is OutlookAppointment a)
            {
                a.Start = DateTime.Today.AddMinutes(Math.Ceiling(DateTime.Now.TimeOfDay.TotalMinutes / 30) * 30);
                a.End = a.Start.AddMinutes(30);
            }
            item.Display();
        }

        // A mail from outside lands in the Inbox.
        private void MailArrives()
        {
            string me = outlook.Session.Accounts.Cast<OutlookAccount>().FirstOrDefault()?.SmtpAddress ?? "me@example.com";
            string[] values = Ask("Mail arrives", new[] { "From", "To", "Subject", "Body" }, new[] { "Ann Lee <ann@example.com>", me, "", "" });
            if (values == null) return;
            try
            {
                var mail = (OutlookMail)outlook.CreateItem(OlItemType.olMailItem);
                mail.Sender = outlook.Session.CreateRecipient(values[0]).AddressEntry ?? throw new ArgumentException("Unknown sender: " + values[0]);
                foreach (string to in values[1].Split(';').Where(t => t.Trim().Length > 0)) mail.Recipients.Add(to.Trim());
                mail.Recipients.ResolveAll();
                mail.Subject = values[2];
                mail.Body = values[3];
                outlook.Session.Deliver(mail);
            }
            catch (System.Exception e)
            {
                Report(e.Message);
            }
        }

        // A small dialog of labelled text boxes; null when cancelled.
        internal static string[] Ask(string title, string[] labels, string[] values)
        {
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(460, labels.Length * 30 + 50), MinimizeBox = false, MaximizeBox = false })
            {
                TextBox[] boxes = labels.Select((l, i) => new TextBox { Text = values[i], Location = new Point(100, 12 + i * 30), Width = 348 }).ToArray();
                form.Controls.AddRange(labels.Select((l, i) => new Label { Text = l, Location = new Point(12, 15 + i * 30), AutoSize = true }).ToArray<Control>());
                form.Controls.AddRange(boxes);
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(292, labels.Length * 30 + 16) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(373, labels.Length * 30 + 16) };
                form.Controls.AddRange(new Control[] { ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? boxes.Select(b => b.Text).ToArray() : null;
            }
        }
    }
}
