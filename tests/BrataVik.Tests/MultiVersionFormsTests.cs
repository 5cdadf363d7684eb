using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.OutlookAddin.Forms;
using BrataVik.OutlookPlugin;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using OlItemType = Microsoft.Office.Interop.Outlook.OlItemType;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BrataVik.Tests
{
    /// <summary>
    /// The forms with several versions and the forms that were missing, opened the way Ribbon1
    /// opens them, on a stand-in Act! database of their own, driven through their handlers.
    /// </summary>
    public class MultiVersionFormsTests
    {
        private static readonly Guid Me = Guid.NewGuid(), Ann = Guid.NewGuid();

        /// <summary>
        /// The user Chris (contact Chris Cole), Ann Lee, an activity type, a process, a product.
        /// </summary>
        private static ActProcessor LoggedIn() => LoggedIn(out _);

        private static ActProcessor LoggedIn(out string path)
        {
            path = Path.GetTempFileName();
            File.WriteAllText(path, JsonConvert.SerializeObject(new
            {
                Version = "1",
                Users = new[] { new { Name = "Chris", Password = "pw", ContactId = Me } },
                Contacts = new[]
                {
                    new { Id = Me, Fields = new Dictionary<string, string> { ["Full Name"] = "Chris Cole", ["E-mail"] = "chris@crm.test" } },
                    new { Id = Ann, Fields = new Dictionary<string, string> { ["Full Name"] = "Ann Lee", ["E-mail"] = "ann@acme.test" } },
                },
                Processes = new[] { new { Name = "Sales", Stages = new[] { "Lead", "Won" } } },
                Products = new[] { new { Name = "Widget", Cost = 2m, Price = 5m } },
                ActivityTypes = new[] { new { Name = "Call", Regarding = new[] { "Follow up" } } },
                Priorities = new[] { "Low", "High" },
                HistoryTypes = new[] { "Call Completed" },
            }));
            ActProcessor act = ActProcessor.GetInstance;
            act.LogIn(path, "Chris", "pw");
            return act;
        }

        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>Clicks the button, bringing its tab to the front first as the user would.</summary>
        private static void Press(Control form, string name)
        {
            var button = Find<Button>(form, name);
            for (Control c = button; c != null; c = c.Parent)
                if (c is TabPage page)
                    ((TabControl)page.Parent).SelectedTab = page;
            button.PerformClick();
        }

        /// <summary>The ribbon's or a ribbon menu's entry with this caption.</summary>
        private static ToolStripItem MenuItem(Control form, string caption)
        {
            IEnumerable<ToolStripItem> All(ToolStripItemCollection items) => items.Cast<ToolStripItem>()
                .SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem d ? All(d.DropDownItems) : new ToolStripItem[0]));
            return form.Controls.OfType<ToolStrip>().SelectMany(t => All(t.Items)).First(i => i.Text == caption);
        }

        private static ConfigManager Manager() => new ConfigManager { sConfigPath = Path.GetTempFileName() };

        /// <summary>
        /// Runs show, answering the modal dialog it opens (a message or input box) from a UI timer;
        /// gives the dialog's caption, or null when none opened.
        /// </summary>
        private static string Answering(Action show, Action<Form> answer = null)
        {
            string caption = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Stop();
                caption = dialog.Text;
                (answer ?? (d => d.Close()))(dialog);
            };
            timer.Start();
            show();
            timer.Dispose();
            return caption;
        }

        /// <summary>SettingsForm filled from the config as Ribbon1.OnSettingsClicked fills it.</summary>
        private static SettingsForm Settings(ActProcessor act, ConfigurationItem config, params string[] accounts)
        {
            var form = new SettingsForm();
            form.cklbAccounts.Items.AddRange(accounts);
            for (int i = 0; i < accounts.Length; i++)
                form.cklbAccounts.SetItemChecked(i, config.AccountsToIgnore.Contains(accounts[i]));
            form.Processor = act;
            form.SentHistoryType = config.SentEmailHistoryType;
            form.TertiaryTextBox.Text = config.DatabaseName;
            form.SecondaryTextBox.Text = config.Username;
            form.PrimaryTextBox.Text = new Norreren.Utilities.Outlook.SimpleAES().DecryptString(config.Password);
            form.ckbAttachIncoming.Checked = config.AttachIncomingEmails;
            form.ckbLinkHistoryToOpp.Checked = config.LinkEmailsToOpps;
            form.cmbSkin.Items.AddRange(new object[] { "Interactions", "Emails", "Appointments", "Literature", "Letters", "Tasks" });
            form.cmbSkin.SelectedIndex = (int)config.HistoryRecordType;
            form.SkinName = config.SkinName;
            form.lbIgnoreList.Items.AddRange(config.DomainsToIgnore.ToArray());
            return form;
        }

        [Fact]
        public void FieldMapperSavesTheMapAndOpportunityDefaults()
        {
            ActProcessor act = LoggedIn();
            var config = new ConfigurationItem { ActivityType = "Call", OppQuantity = 2, OppEstimatedCloseDate = 30 };
            config.SeedContactMap();
            config.FieldsToDupeCheck.Add("E-mail");

            // As Ribbon1.OnMappingClicked fills it.
            var form = new ContactFieldMapperForm(act);
            form.ActFields = act.GetActFields();
            form.activityCombo.Items.AddRange(act.GetActivityTypes().ToArray());
            form.historyCombo.Items.AddRange(act.getAllHistoryType().ToArray());
            form.Map = config.ContactMap;
            form.FieldToDupeCheck = config.FieldsToDupeCheck;
            form.activityCombo.Text = config.ActivityType;
            form.spnQuantity.Value = config.OppQuantity;
            form.spnCloseDate.Value = config.OppEstimatedCloseDate;
            form.Show();

            DataGridViewRow title = form.mappingGrid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "localJobTitle");
            Assert.Equal("Title", title.Cells[1].Value);
            Assert.True((bool)form.mappingGrid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "E-mail").Cells[2].Value);
            title.Cells[1].Value = "Department";
            title.Cells[2].Value = true;
            form.cbProcess.SelectedIndex = form.cbProcess.Items.IndexOf("Sales");
            Assert.Equal(new[] { "Lead", "Won" }, form.cbStage.Items.Cast<string>());
            form.cbStage.Text = "Won";
            Press(form, "btnOK");
            Assert.Equal(DialogResult.OK, form.DialogResult);

            // As Ribbon1.OnMappingClicked saves it.
            config.ContactMap = form.Map;
            config.FieldsToDupeCheck = form.FieldToDupeCheck;
            config.OverwriteAction = form.OverwriteAction;
            config.OppProcess = form.cbProcess.Text;
            config.OppStage = form.cbStage.Text;
            config.OppQuantity = (int)form.spnQuantity.Value;
            ConfigManager manager = Manager();
            manager.SaveConfig(config);
            ConfigurationItem saved = manager.LoadConfig();
            Assert.Equal("Department", saved.ContactMap.JobTitle);
            Assert.Equal("Phone", saved.ContactMap.PrimaryPhone);
            Assert.Equal(new[] { "Department", "E-mail" }, saved.FieldsToDupeCheck.OrderBy(f => f));
            Assert.Equal(("Sales", "Won", 2), (saved.OppProcess, saved.OppStage, saved.OppQuantity));
            Assert.False(string.IsNullOrEmpty(saved.OverwriteAction));
            form.Close();
        }

        [Fact]
        public void SettingsAreSavedToTheConfigAndLoadBack()
        {
            ActProcessor act = LoggedIn(out string database);
            var config = new ConfigurationItem
            {
                DatabaseName = database, Username = "Chris", Password = new Norreren.Utilities.Outlook.SimpleAES().EncryptToString("pw"),
                SentEmailHistoryType = "Call Completed", HistoryRecordType = BrataVik.Shared.HistoryRecordType.Emails,
                DomainsToIgnore = { "spam.test" }, AccountsToIgnore = { "home@crm.test" },
            };
            SettingsForm form = Settings(act, config, "home@crm.test", "work@crm.test");
            form.Show();

            // Load: logs in again with the form's values and lists the history types.
            Press(form, "btnReset");
            Assert.True(form.cmbSecondary.Enabled);
            Assert.Equal("Call Completed", form.cmbSecondary.Text);
            form.cmbSecondary.SelectedItem = "E-mail Sent";
            form.ckbLinkHistoryToOpp.Checked = true;
            form.cmbSkin.SelectedIndex = 5;
            form.cklbAccounts.SetItemChecked(1, true);
            Answering(() => Press(form, "btnClearLog"), d => { d.Controls.OfType<TextBox>().Single().Text = "ads.test"; d.AcceptButton.PerformClick(); });
            form.lbIgnoreList.SelectedIndex = 0;
            Press(form, "btnSaveSettings");
            Press(form, "btnCancel");
            Assert.Equal(DialogResult.OK, form.DialogResult);

            // As Ribbon1.OnSettingsClicked saves it.
            config.SentEmailHistoryType = form.SentHistoryType;
            config.LinkEmailsToOpps = form.ckbLinkHistoryToOpp.Checked;
            config.HistoryRecordType = (BrataVik.Shared.HistoryRecordType)form.cmbSkin.SelectedIndex;
            config.SkinName = form.SkinName;
            config.DomainsToIgnore = form.lbIgnoreList.Items.Cast<string>().ToList();
            config.AccountsToIgnore = new HashSet<string>(form.cklbAccounts.CheckedItems.Cast<string>());
            ConfigManager manager = Manager();
            manager.SaveConfig(config);
            ConfigurationItem saved = manager.LoadConfig();
            Assert.Equal("E-mail Sent", saved.SentEmailHistoryType);
            Assert.True(saved.LinkEmailsToOpps);
            Assert.Equal(BrataVik.Shared.HistoryRecordType.Tasks, saved.HistoryRecordType);
            Assert.Equal(new[] { "ads.test" }, saved.DomainsToIgnore);
            Assert.Equal(new[] { "home@crm.test", "work@crm.test" }, saved.AccountsToIgnore.OrderBy(a => a));
            Assert.Equal("pw", new Norreren.Utilities.Outlook.SimpleAES().DecryptString(saved.Password));
            Assert.False(string.IsNullOrEmpty(saved.SkinName));
            form.Close();
        }

        [Fact]
        public void SettingsWithoutAHistoryTypeAreNotSaved()
        {
            ActProcessor act = LoggedIn();
            var config = new ConfigurationItem { Password = new Norreren.Utilities.Outlook.SimpleAES().EncryptToString("") };
            SettingsForm form = Settings(act, config);
            form.Show();
            form.cmbSkin.SelectedIndex = -1;
            Assert.NotNull(Answering(() => Press(form, "btnCancel")));
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            form.Close();
        }

        [Fact]
        public void SettingsHelpMenuOpensTheEula()
        {
            SettingsForm form = Settings(LoggedIn(), new ConfigurationItem { Password = "" });
            form.Show();
            string eula = null;
            string title = Answering(() => MenuItem(form, LangStrings.SettingsForm_ConfigureDatabaseForm_Load_EULA).PerformClick(),
                d => { eula = d.Controls.OfType<RichTextBox>().Single().Text; d.Close(); });
            Assert.Equal(LangStrings.EULAForm_EULAForm_Load_End_user_License_Agreement, title);
            Assert.Equal(LangStrings.eula, eula);
            form.Close();
        }

        [Fact]
        public void AnOpportunityIsCreatedForTheMailsSender()
        {
            ActProcessor act = LoggedIn(out string database);
            var config = new ConfigurationItem { OppProcess = "Sales", OppStage = "Won", OppProduct = "Widget", OppQuantity = 3, OppEstimatedCloseDate = 10 };
            var mail = (MailItem)new OutlookStandIn.OutlookApplication().CreateItem(OlItemType.olMailItem);
            mail.Subject = "Big deal";

            // As Ribbon1.CreateOppInAct opens it.
            var form = new CreateOppForm
            {
                Act = act, Config = config, Subject = mail.Subject, MailItem = mail,
                SelectedContacts = act.GetContactsListByEmails(new List<string> { "ann@acme.test" }, true, "", ""),
            };
            form.Show();
            Assert.Equal(new[] { "Lead", "Won" }, form.cbStage.Items.Cast<string>());
            Assert.Equal(("Won", 3m), (form.cbStage.Text, form.spnQuantity.Value));
            Press(form, "btnCreate");
            Assert.Equal(DialogResult.OK, form.DialogResult);

            JObject stored = JObject.Parse(File.ReadAllText(database));
            JToken opportunity = stored["Opportunities"].Single();
            Assert.Equal("Big deal", (string)opportunity["Fields"]["Opportunity Name"]);
            Assert.Equal(Ann, (Guid)opportunity["ContactIds"].Single());
            Assert.Equal(DateTime.Today.AddDays(10), DateTime.Parse((string)opportunity["Fields"]["Estimated Close Date"]));
            JToken line = stored["OpportunityProducts"].Single();
            Assert.Equal(("Widget", 3m, 15m), ((string)line["Name"], (decimal)line["Quantity"], (decimal)line["Total"]));
            form.Close();
        }
    }
}
