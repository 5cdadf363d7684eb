// Stand-in for Outlook's item window (an inspector): the item's properties, editable, under the
// add-in's ribbon for that kind of window (Mail.Read for a mail received or sent, Mail.Compose for
// a new mail or a draft, Appointment, Contact, Task). A new mail is sent from here (ItemSend, then
// Sent Items ItemAdd); Save files a new item in its folder (ItemAdd).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using OutlookStandIn;

namespace OutlookHost
{
    internal sealed class InspectorWindow : Form
    {
        private readonly OutlookInspector inspector;
        private readonly Action<string> report;
        private readonly TextBox to = new TextBox { Dock = DockStyle.Fill };

        public InspectorWindow(OutlookApplication outlook, OutlookInspector inspector, IRibbonExtensibility ribbon, Action<string> report)
        {
            this.inspector = inspector;
            this.report = report;
            var item = (OutlookItem)inspector.CurrentItem;
            bool compose = item is OutlookMail && !new[] { OlDefaultFolders.olFolderInbox, OlDefaultFolders.olFolderSentMail }
                .Any(f => outlook.Session.Folder(f).Items.Cast<object>().Contains(item));
            string kind = item is OutlookMail ? (compose ? "Mail.Compose" : "Mail.Read") : item.MessageClass.Substring(4);
            Text = (item.Subject ?? (item as OutlookContact)?.FullName ?? "Untitled") + " - " + kind;
            ClientSize = new Size(640, 560);

            var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(Command("&Close", Close));
            buttons.Controls.Add(Command("&Save", () => { SetRecipients(item); item.Save(); }));
            if (compose) buttons.Controls.Add(Command("S&end", () => { SetRecipients(item); ((OutlookMail)item).Send(); Close(); }));
            Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = item, ToolbarVisible = false });
            if (compose || item is OutlookAppointment)
            {
                to.Text = string.Join("; ", item.Recipients.Cast<OutlookRecipient>().Select(r => r.Name));
                var line = new TableLayoutPanel { Dock = DockStyle.Top, Height = 28, ColumnCount = 2 };
                line.Controls.Add(new Label { Text = compose ? "To:" : "Attendees:", AutoSize = true, Anchor = AnchorStyles.Left });
                line.Controls.Add(to);
                line.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                line.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                Controls.Add(line);
            }
            Controls.Add(strip);
            Controls.Add(buttons);
            new Ribbon(ribbon, "Microsoft.Outlook." + kind, () => inspector, report, strip, null);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            inspector.Close();
            base.OnFormClosed(e);
        }

        private Button Command(string text, Action action)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                try { action(); }
                catch (System.Exception x) { report(x.Message); MessageBox.Show(this, x.Message, Text); }
            };
            return button;
        }

        // The names typed in To (or Attendees) become the item's recipients.
        private void SetRecipients(OutlookItem item)
        {
            if (to.Parent == null) return;
            foreach (Recipient r in item.Recipients) r.Delete();
            foreach (string name in to.Text.Split(';').Select(n => n.Trim()).Where(n => n.Length > 0)) item.Recipients.Add(name);
        }
    }
}
