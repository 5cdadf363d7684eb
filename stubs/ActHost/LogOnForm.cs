// Stand-in for Act!'s log-on window: database, user name and password.
using System.Drawing;
using System.Windows.Forms;
using Act.Framework;

namespace ActHost
{
    internal class LogOnForm : Form
    {
        private readonly TextBox database = new TextBox(), user = new TextBox(), password = new TextBox { UseSystemPasswordChar = true };

        private LogOnForm()
        {
            Text = "Log On";
            ClientSize = new Size(360, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(layout, "Database", database);
            AddRow(layout, "User Name", user);
            AddRow(layout, "Password", password);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            layout.Controls.Add(ok, 1, 3);
            AcceptButton = ok;
            Controls.Add(layout);
        }

        private static void AddRow(TableLayoutPanel layout, string label, TextBox box)
        {
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            box.Dock = DockStyle.Fill;
            layout.Controls.Add(box);
        }

        /// <summary>Asks until Act! accepts the log-on; null when the window is closed.</summary>
        internal static ActFramework Ask()
        {
            using (var form = new LogOnForm())
            {
                while (form.ShowDialog() == DialogResult.OK)
                {
                    ActFramework framework = Program.LogOn(form.database.Text, form.user.Text, form.password.Text);
                    if (framework != null) return framework;
                }
                return null;
            }
        }
    }
}
