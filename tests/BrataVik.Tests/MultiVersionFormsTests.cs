using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.OutlookAddin.Forms;
using BrataVik.OutlookPlugin;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using OlItemType = Microsoft.Office.Interop.Outlook.OlItemType;
using OlDefaultFolders = Microsoft.Office.Interop.Outlook.OlDefaultFolders;
using Items = Microsoft.Office.Interop.Outlook.Items;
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
                Groups = new[] { new { Id = Guid.NewGuid(), Fields = new Dictionary<string, string> { ["Group"] = "VIP" } } },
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
        /// Runs show, answering the modal dialog it opens (a message or input box) from a UI timer
        /// (by default closing it); gives a message box's text or another dialog's caption, or null
        /// when none opened.
        /// </summary>
        private static string Answering(Action show, Action<Form> answer = null)
        {
            string said = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Stop();
                said = (string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) ?? dialog.Text;
                (answer ?? (d => d.Close()))(dialog);
            };
            timer.Start();
            show();
            timer.Dispose();
            return said;
        }

        private static void Yes(Form box) => box.Controls.OfType<Button>().First(b => b.Text.Contains("Yes")).PerformClick();

        /// <summary>Lets the form's background work and its continuations run until done.</summary>
        private static void Pump(Func<bool> done)
        {
            for (var waited = Stopwatch.StartNew(); !done() && waited.Elapsed.TotalSeconds < 30; Thread.Sleep(10))
                Application.DoEvents();
            Assert.True(done());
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

        /// <summary>SyncSettingsForm as Ribbon1.OnSyncClicked opens it, once its Act! groups are listed.</summary>
        private static SyncSettingsForm SyncSettings(OutlookStandIn.OutlookApplication outlook)
        {
            var form = new SyncSettingsForm { OutlookApp = outlook };
            form.Show();
            var groups = form.Controls.Find("mailboxCombo", true)[0];
            Pump(() => groups.Enabled);
            return form;
        }

        private static T Field<T>(Form form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [Fact]
        public void SyncSettingsAreSavedAndLoadBack()
        {
            LoggedIn();
            var manager = new ConfigManager();
            manager.SaveConfig(new ConfigurationItem { Username = "Chris" });
            SyncSettingsForm form = SyncSettings(new OutlookStandIn.OutlookApplication());
            Field<CheckBox>(form, "enableSyncCheck").Checked = true;
            Field<ComboBox>(form, "calendarCombo2").SelectedIndex = 4;
            Field<ComboBox>(form, "logCombo").SelectedIndex = 2;
            Field<ComboBox>(form, "intervalCombo").SelectedIndex = 5;
            var groups = Field<ComboBox>(form, "mailboxCombo");
            groups.SelectedIndex = -1;
            Field<ComboBox>(form, "dateRangeCombo").SelectedIndex = 1;

            // Act! to Outlook needs an Act! group.
            Assert.Equal(LangStrings.SyncSettingsForm_btnSave_Click_Please_select_a_valid_Act__Group_before_saving_, Answering(() => Press(form, "applyButton")));
            Assert.Null(manager.LoadConfig().ContactSyncSettings.GroupName);
            groups.SelectedItem = "VIP";
            Assert.Equal(LangStrings.SyncSettingsForm_btnSave_Click_Settings_saved_successfully__Please_restart_Outlook_to_apply_the_changes_, Answering(() => Press(form, "applyButton")));
            Assert.Equal(DialogResult.OK, form.DialogResult);
            form.Close();

            ConfigurationItem saved = manager.LoadConfig();
            Assert.Equal(("Chris", true, 120, 14, 180), (saved.Username, saved.ActivitySyncSettings.Enabled, saved.ActivitySyncSettings.SyncIntervalMinutes, saved.ActivitySyncSettings.PastDays, saved.ActivitySyncSettings.FutureDays));
            Assert.Equal((BrataVik.Config.SyncSettings.ActToOutlook, "VIP"), (saved.ContactSyncSettings.SyncDirection, saved.ContactSyncSettings.GroupName));
            form = SyncSettings(new OutlookStandIn.OutlookApplication());
            Assert.Equal((4, 2, 5, 1, "VIP"), (Field<ComboBox>(form, "calendarCombo2").SelectedIndex, Field<ComboBox>(form, "logCombo").SelectedIndex,
                Field<ComboBox>(form, "intervalCombo").SelectedIndex, Field<ComboBox>(form, "dateRangeCombo").SelectedIndex, Field<ComboBox>(form, "mailboxCombo").Text));
            form.Close();
        }

        [Fact]
        public void SyncSettingsClearTheLastSyncDateAndOutlooksCalendarAndContacts()
        {
            LoggedIn();
            var outlook = new OutlookStandIn.OutlookApplication();
            foreach (string subject in new[] { "First", "Second" })
            {
                var appointment = (Microsoft.Office.Interop.Outlook.AppointmentItem)outlook.CreateItem(OlItemType.olAppointmentItem);
                appointment.Subject = subject;
                appointment.Save();
            }
            var contact = (Microsoft.Office.Interop.Outlook.ContactItem)outlook.CreateItem(OlItemType.olContactItem);
            contact.FullName = "Ann Lee";
            contact.Save();
            var lastSync = new ContactSyncConfigManager();
            lastSync.SaveConfig(new SyncConfigItem { LastSyncTicks = DateTime.Now.Ticks });
            SyncSettingsForm form = SyncSettings(outlook);

            Assert.Equal(LangStrings.SyncSettingsForm_btnClearLastSyncContact_Click_Last_sync_date_has_been_cleared__Your_next_sync_will_sync_all_available_records_,
                Answering(() => Press(form, "resetConfigButton")));
            Assert.Null(lastSync.LoadConfig());

            Items Folder(OlDefaultFolders folder) => outlook.Session.GetDefaultFolder(folder).Items;
            var buttons = Field<Control>(form, "bottomPanel");
            Answering(() => Press(form, "browseButton"), Yes);
            Assert.Equal("#2788", Answering(() => Pump(() => buttons.Enabled)));
            Assert.Equal(0, Folder(OlDefaultFolders.olFolderCalendar).Count);
            Answering(() => Press(form, "testButton"), Yes);
            Assert.Equal(LangStrings.SyncSettingsForm_ClearContactsFinish_Data_cleared_successfully_, Answering(() => Pump(() => buttons.Enabled)));
            Assert.Equal(0, Folder(OlDefaultFolders.olFolderContacts).Count);
            form.Close();
        }
    }
}
