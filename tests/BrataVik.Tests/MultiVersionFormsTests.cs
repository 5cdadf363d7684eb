using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.OutlookAddin;
using BrataVik.OutlookAddin.Forms;
using BrataVik.OutlookPlugin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OutlookStandIn;
using Xunit;
using static BrataVik.Tests.FormUi;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace BrataVik.Tests
{
    /// <summary>
    /// The forms with several versions and the forms that were missing, each set up and opened as
    /// its caller in Ribbon1 or ThisAddIn does, on a stand-in Act! database of its own, driven
    /// through their handlers.
    /// </summary>
    public class MultiVersionFormsTests
    {
        private static readonly Guid Me = Guid.NewGuid(), Ann = Guid.NewGuid();

        private readonly string database = Path.GetTempFileName();
        private readonly ActProcessor act = ActProcessor.GetInstance;

        /// <summary>
        /// The user Chris (contact Chris Cole), Ann Lee, the group VIP, an activity type, a process,
        /// a product.
        /// </summary>
        public MultiVersionFormsTests()
        {
            File.WriteAllText(database, JsonConvert.SerializeObject(new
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
            act.LogIn(database, "Chris", "pw");
        }

        private JObject Stored => JObject.Parse(File.ReadAllText(database));

        private static ConfigManager Manager() => new ConfigManager { sConfigPath = Path.GetTempFileName() };

        /// <summary>The ribbon's or a ribbon menu's entry with this caption.</summary>
        private static ToolStripItem MenuItem(Control form, string caption)
        {
            IEnumerable<ToolStripItem> All(ToolStripItemCollection items) => items.Cast<ToolStripItem>()
                .SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem d ? All(d.DropDownItems) : new ToolStripItem[0]));
            return form.Controls.OfType<ToolStrip>().SelectMany(t => All(t.Items)).First(i => i.Text == caption);
        }

        [Fact]
        public void FieldMapperSavesTheMapAndOpportunityDefaults()
        {
            var config = new ConfigurationItem { ActivityType = "Call", OppQuantity = 2, OppEstimatedCloseDate = 30 };
            config.SeedContactMap();
            config.FieldsToDupeCheck.Add("E-mail");
            Run(() =>
            {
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
                Assert.Equal(DialogResult.OK, ShowDialog(form, () =>
                {
                    DataGridViewRow title = form.mappingGrid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "localJobTitle");
                    Assert.Equal("Title", title.Cells[1].Value);
                    Assert.True((bool)form.mappingGrid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "E-mail").Cells[2].Value);
                    title.Cells[1].Value = "Department";
                    title.Cells[2].Value = true;
                    form.cbProcess.SelectedIndex = form.cbProcess.Items.IndexOf("Sales");
                    Assert.Equal(new[] { "Lead", "Won" }, form.cbStage.Items.Cast<string>());
                    form.cbStage.Text = "Won";
                    Press(form, "btnOK");
                }));

                // As Ribbon1.OnMappingClicked saves it.
                config.ContactMap = form.Map;
                config.FieldsToDupeCheck = form.FieldToDupeCheck;
                config.OverwriteAction = form.OverwriteAction;
                config.OppProcess = form.cbProcess.Text;
                config.OppStage = form.cbStage.Text;
                config.OppQuantity = (int)form.spnQuantity.Value;
            });
            ConfigManager manager = Manager();
            manager.SaveConfig(config);
            ConfigurationItem saved = manager.LoadConfig();
            Assert.Equal("Department", saved.ContactMap.JobTitle);
            Assert.Equal("Phone", saved.ContactMap.PrimaryPhone);
            Assert.Equal(new[] { "Department", "E-mail" }, saved.FieldsToDupeCheck.OrderBy(f => f));
            Assert.Equal(("Sales", "Won", 2), (saved.OppProcess, saved.OppStage, saved.OppQuantity));
            Assert.False(string.IsNullOrEmpty(saved.OverwriteAction));
        }

        /// <summary>SettingsForm filled from the config as Ribbon1.OnSettingsClicked fills it.</summary>
        private SettingsForm Settings(ConfigurationItem config, params string[] accounts)
        {
            var form = new SettingsForm();
            form.cklbAccounts.Items.AddRange(accounts);
            for (int i = 0; i < accounts.Length; i++)
                form.cklbAccounts.SetItemChecked(i, config.AccountsToIgnore.Contains(accounts[i]));
            form.Processor = act;
            form.SentHistoryType = config.SentEmailHistoryType;
            form.txtDatabase.Text = config.DatabaseName;
            form.txtUserName.Text = config.Username;
            form.txtPassword.Text = new Norreren.Utilities.Outlook.SimpleAES().DecryptString(config.Password);
            form.ckbAttachIncoming.Checked = config.AttachIncomingEmails;
            form.ckbLinkHistoryToOpp.Checked = config.LinkEmailsToOpps;
            form.cmbHistoryRecordType.Items.AddRange(new object[] { "Interactions", "Emails", "Appointments", "Literature", "Letters", "Tasks" });
            form.cmbHistoryRecordType.SelectedIndex = (int)config.HistoryRecordType;
            form.SkinName = config.SkinName;
            form.lbIgnoreList.Items.AddRange(config.DomainsToIgnore.ToArray());
            return form;
        }

        [Fact]
        public void SettingsAreSavedToTheConfigAndLoadBack()
        {
            var config = new ConfigurationItem
            {
                DatabaseName = database, Username = "Chris", Password = new Norreren.Utilities.Outlook.SimpleAES().EncryptToString("pw"),
                SentEmailHistoryType = "Call Completed", HistoryRecordType = BrataVik.Shared.HistoryRecordType.Emails,
                DomainsToIgnore = { "spam.test" }, AccountsToIgnore = { "home@crm.test" },
            };
            Run(() =>
            {
                SettingsForm form = Settings(config, "home@crm.test", "work@crm.test");
                Assert.Equal(DialogResult.OK, ShowDialog(form, () =>
                {
                    // Load: logs in again with the form's values and lists the history types.
                    Press(form, "btnLoad");
                    Assert.True(form.cmbHistoryType.Enabled);
                    Assert.Equal("Call Completed", form.cmbHistoryType.Text);
                    form.cmbHistoryType.SelectedItem = "E-mail Sent";
                    form.ckbLinkHistoryToOpp.Checked = true;
                    form.cmbHistoryRecordType.SelectedIndex = 5;
                    form.cklbAccounts.SetItemChecked(1, true);
                    When(() => Application.OpenForms.Cast<Form>().Any(f => f.Modal && f != form), () =>
                    {
                        Form input = Application.OpenForms.Cast<Form>().Last(f => f.Modal);
                        input.Controls.OfType<TextBox>().Single().Text = "ads.test";
                        input.AcceptButton.PerformClick();
                    });
                    Press(form, "btnClearLog");
                    form.lbIgnoreList.SelectedIndex = 0;
                    Press(form, "btnSaveSettings");
                    Press(form, "btnOk");
                }));

                // As Ribbon1.OnSettingsClicked saves it.
                config.SentEmailHistoryType = form.SentHistoryType;
                config.LinkEmailsToOpps = form.ckbLinkHistoryToOpp.Checked;
                config.HistoryRecordType = (BrataVik.Shared.HistoryRecordType)form.cmbHistoryRecordType.SelectedIndex;
                config.SkinName = form.SkinName;
                config.DomainsToIgnore = form.lbIgnoreList.Items.Cast<string>().ToList();
                config.AccountsToIgnore = new HashSet<string>(form.cklbAccounts.CheckedItems.Cast<string>());
            });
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
        }

        [Fact]
        public void SettingsWithoutAHistoryTypeAreNotSaved()
        {
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                SettingsForm form = Settings(new ConfigurationItem { Password = "" });
                Assert.NotEqual(DialogResult.OK, ShowDialog(form, () =>
                {
                    form.cmbHistoryRecordType.SelectedIndex = -1;
                    Press(form, "btnOk");
                    form.Close();
                }));
                Assert.Equal(new[] { LangStrings.SettingsForm_btnSave_Click_Please_select_a_valid_history_type_before_saving_ }, boxes);
            });
        }

        [Fact]
        public void SettingsHelpMenuOpensTheEula()
        {
            Run(() =>
            {
                SettingsForm form = Settings(new ConfigurationItem { Password = "" });
                string title = null, eula = null;
                ShowDialog(form, () =>
                {
                    WhenShown<EULAForm>(shown =>
                    {
                        (title, eula) = (shown.Text, shown.txtEula.Text);
                        shown.Close();
                    });
                    MenuItem(form, LangStrings.SettingsForm_ConfigureDatabaseForm_Load_EULA).PerformClick();
                    form.Close();
                });
                Assert.Equal((LangStrings.EULAForm_EULAForm_Load_End_user_License_Agreement, LangStrings.eula), (title, eula));
            });
        }

        [Fact]
        public void AnOpportunityIsCreatedForTheMailsSender()
        {
            var config = new ConfigurationItem { OppProcess = "Sales", OppStage = "Won", OppProduct = "Widget", OppQuantity = 3, OppEstimatedCloseDate = 10 };
            Run(() =>
            {
                var mail = (Outlook.MailItem)new OutlookApplication().CreateItem(Outlook.OlItemType.olMailItem);
                mail.Subject = "Big deal";
                // As Ribbon1.CreateOppInAct opens it.
                using (var form = new CreateOppForm())
                {
                    form.Act = act;
                    form.SelectedContacts = act.GetContactsListByEmails(new List<string> { "ann@acme.test" }, true, "", "");
                    form.Config = config;
                    form.Subject = mail.Subject;
                    form.MailItem = mail;
                    Assert.Equal(DialogResult.OK, ShowDialog(form, () =>
                    {
                        Assert.Equal(new[] { "Lead", "Won" }, form.cbStage.Items.Cast<string>());
                        Assert.Equal(("Won", 3m), (form.cbStage.Text, form.spnQuantity.Value));
                        Press(form, "btnCreate");
                    }));
                }
            });
            JToken opportunity = Stored["Opportunities"].Single();
            Assert.Equal("Big deal", (string)opportunity["Fields"]["Opportunity Name"]);
            Assert.Equal(Ann, (Guid)opportunity["ContactIds"].Single());
            Assert.Equal(DateTime.Today.AddDays(10), DateTime.Parse((string)opportunity["Fields"]["Estimated Close Date"]));
            JToken line = Stored["OpportunityProducts"].Single();
            Assert.Equal(("Widget", 3m, 15m), ((string)line["Name"], (decimal)line["Quantity"], (decimal)line["Total"]));
        }

        /// <summary>CreateActivityForm for a mail to Ann, as Ribbon1.CreateActivityInAct opens it.</summary>
        private CreateActivityForm Activity(List<object> contacts)
        {
            var mail = (Outlook.MailItem)new OutlookApplication().CreateItem(Outlook.OlItemType.olMailItem);
            mail.Subject = "Review";
            mail.Body = "Agenda";
            var form = new CreateActivityForm(new ConfigurationItem { ActivityType = "Call", AlwaysAttachEmailToActivity = true })
            {
                _act = act, InitialRegarding = mail.Subject, SelectedContacts = contacts, MailItem = mail,
                ContactName = "Ann Lee", ContactEmailAddress = "ann@acme.test",
            };
            form.txtDetails.Text = mail.Body;
            form.Show();
            return form;
        }

        [Fact]
        public void AnActivityIsCreatedFromAMailWithItsLinksAndTheMail()
        {
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                CreateActivityForm form = Activity(act.GetContactsListByEmails(new List<string> { "ann@acme.test" }, false, null, null));
                Press(form, "btnLinkMyContact");
                Assert.Contains("Chris Cole", form.Controls.Find("txtLinkedRecords", true)[0].Text);
                form.dtpEndTime.Value = new DateTime(2030, 5, 3);
                form.dtpStartDate.Value = new DateTime(2030, 5, 3, 14, 30, 0);
                Press(form, "simpleButton1");
                Assert.Equal(new[] { LangStrings.CreateActivityForm_btnCreate_Click_Activity_created_successfully_ }, boxes);
                Assert.True(form.IsDisposed);
            });
            JToken activity = Stored["Activities"].Single();
            Assert.Equal(("Call", "Review"), ((string)activity["Type"], (string)activity["Regarding"]));
            Assert.Equal(new[] { Ann, Me }, activity["ContactIds"].Select(t => (Guid)t).OrderBy(g => g == Me));
            Assert.Equal((new DateTime(2030, 5, 3, 14, 30, 0), new DateTime(2030, 5, 3, 15, 0, 0)), ((DateTime)activity["Start"], (DateTime)activity["End"]));
            Assert.StartsWith("Agenda", (string)activity["Details"]);
            Assert.True(File.Exists((string)activity["Attachment"]["FileName"]));
        }

        [Fact]
        public void AnActivityWithoutAContactToLinkIsNotCreated()
        {
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                CreateActivityForm form = Activity(new List<object>());
                Press(form, "simpleButton1");
                Assert.Equal(new[] { LangStrings.CreateActivityForm_btnCreate_Click_Please_select_at_least_1_Contact_to_link_the_Activity_to_ }, boxes);
                Assert.True(form.Visible);
                form.Close();
            });
            Assert.Null(Stored["Activities"]);
        }

        /// <summary>
        /// SyncSettingsForm as Ribbon1.OnSyncClicked opens it; act runs once its Act! groups are
        /// listed.
        /// </summary>
        private static DialogResult SyncSettings(OutlookApplication outlook, Action<SyncSettingsForm> act)
        {
            using (var form = new SyncSettingsForm { OutlookApp = outlook })
                return ShowDialog(form, () =>
                {
                    Assert.True(Pump(() => Field<Control>(form, "groupCombo").Enabled));
                    act(form);
                });
        }

        [Fact]
        public void SyncSettingsAreSavedAndLoadBack()
        {
            var manager = new ConfigManager();
            manager.SaveConfig(new ConfigurationItem { Username = "Chris" });
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                Assert.Equal(DialogResult.OK, SyncSettings(new OutlookApplication(), form =>
                {
                    Field<CheckBox>(form, "enableSyncCheck").Checked = true;
                    Field<ComboBox>(form, "activityIntervalCombo").SelectedIndex = 4;
                    Field<ComboBox>(form, "pastDaysCombo").SelectedIndex = 2;
                    Field<ComboBox>(form, "futureDaysCombo").SelectedIndex = 5;
                    Field<ComboBox>(form, "groupCombo").SelectedIndex = -1;
                    Field<ComboBox>(form, "contactDirectionCombo").SelectedIndex = 1;
                    // Act! to Outlook needs an Act! group.
                    Press(form, "applyButton");
                    Assert.Null(manager.LoadConfig().ContactSyncSettings.GroupName);
                    Field<ComboBox>(form, "groupCombo").SelectedItem = "VIP";
                    Press(form, "applyButton");
                }));
                Assert.Equal(new[] { LangStrings.SyncSettingsForm_btnSave_Click_Please_select_a_valid_Act__Group_before_saving_,
                    LangStrings.SyncSettingsForm_btnSave_Click_Settings_saved_successfully__Please_restart_Outlook_to_apply_the_changes_ }, boxes);

                SyncSettings(new OutlookApplication(), form =>
                {
                    Assert.Equal((4, 2, 5, 1, "VIP"), (Field<ComboBox>(form, "activityIntervalCombo").SelectedIndex, Field<ComboBox>(form, "pastDaysCombo").SelectedIndex,
                        Field<ComboBox>(form, "futureDaysCombo").SelectedIndex, Field<ComboBox>(form, "contactDirectionCombo").SelectedIndex, Field<ComboBox>(form, "groupCombo").Text));
                    form.Close();
                });
            });
            ConfigurationItem saved = manager.LoadConfig();
            Assert.Equal(("Chris", true, 120, 14, 180), (saved.Username, saved.ActivitySyncSettings.Enabled, saved.ActivitySyncSettings.SyncIntervalMinutes, saved.ActivitySyncSettings.PastDays, saved.ActivitySyncSettings.FutureDays));
            Assert.Equal((BrataVik.Config.SyncSettings.ActToOutlook, "VIP"), (saved.ContactSyncSettings.SyncDirection, saved.ContactSyncSettings.GroupName));
        }

        [Fact]
        public void SyncSettingsClearTheLastSyncDateAndOutlooksCalendarAndContacts()
        {
            var lastSync = new ContactSyncConfigManager();
            lastSync.SaveConfig(new SyncConfigItem { LastSyncTicks = DateTime.Now.Ticks });
            OutlookApplication outlook = null;
            Outlook.Items Folder(Outlook.OlDefaultFolders folder) => outlook.Session.GetDefaultFolder(folder).Items;
            Run(() =>
            {
                outlook = new OutlookApplication();
                foreach (string subject in new[] { "First", "Second" })
                {
                    var appointment = (Outlook.AppointmentItem)outlook.CreateItem(Outlook.OlItemType.olAppointmentItem);
                    appointment.Subject = subject;
                    appointment.Save();
                }
                var contact = (Outlook.ContactItem)outlook.CreateItem(Outlook.OlItemType.olContactItem);
                contact.FullName = "Ann Lee";
                contact.Save();
                List<string> boxes = AnswerYes(text => text.StartsWith("Do you really wish"));
                SyncSettings(outlook, form =>
                {
                    Press(form, "resetConfigButton");
                    var buttons = Field<Control>(form, "bottomPanel");
                    Press(form, "clearCalendarButton");
                    Assert.True(Pump(() => buttons.Enabled));
                    Press(form, "clearContactsButton");
                    Assert.True(Pump(() => buttons.Enabled));
                    form.Close();
                });
                Assert.Equal(new[]
                {
                    LangStrings.SyncSettingsForm_btnClearLastSyncContact_Click_Last_sync_date_has_been_cleared__Your_next_sync_will_sync_all_available_records_,
                    LangStrings.SyncSettingsForm_btnClearCalendar_Click_Do_you_really_wish_to_delete_all_Calendar_entries_in_Outlook_, "#2788",
                    LangStrings.SyncSettingsForm_btnClearContacts_Click_Do_you_really_wish_to_delete_all_Contact_entries_in_Outlook_,
                    LangStrings.SyncSettingsForm_ClearContactsFinish_Data_cleared_successfully_,
                }, boxes);
            });
            Assert.Null(lastSync.LoadConfig());
            Assert.Equal((0, 0), (Folder(Outlook.OlDefaultFolders.olFolderCalendar).Count, Folder(Outlook.OlDefaultFolders.olFolderContacts).Count));
        }

        /// <summary>
        /// Clearing three appointments or contacts, cancelled, or failing as the first is deleted
        /// meanwhile, while Outlook deletes the last (its item windows, which Delete closes first,
        /// are held till then): the end is reported as it is, not as done.
        /// </summary>
        [Theory]
        [InlineData("clearCalendarButton", Outlook.OlItemType.olAppointmentItem, true)]
        [InlineData("clearContactsButton", Outlook.OlItemType.olContactItem, true)]
        [InlineData("clearCalendarButton", Outlook.OlItemType.olAppointmentItem, false)]
        [InlineData("clearContactsButton", Outlook.OlItemType.olContactItem, false)]
        public void SyncSettingsReportAClearCancelledOrFailedAsSuch(string button, Outlook.OlItemType kind, bool cancel)
        {
            Run(() =>
            {
                var outlook = new OutlookApplication();
                var items = new List<dynamic> { outlook.CreateItem(kind), outlook.CreateItem(kind), outlook.CreateItem(kind) };
                items.ForEach(item => item.Save());
                List<string> boxes = AnswerYes(text => text.StartsWith("Do you really wish"));
                object windows = Field<object>(outlook, "inspectors");
                SyncSettings(outlook, form =>
                {
                    System.Threading.Monitor.Enter(windows);
                    try
                    {
                        Press(form, button);
                        Assert.True(Pump(() => Field<int>(form, "itemIndex") == 1));
                        if (cancel) Press(form, "cancelClearButton"); else items[0].Delete();
                    }
                    finally { System.Threading.Monitor.Exit(windows); }
                    Assert.True(Pump(() => Field<Control>(form, "bottomPanel").Enabled));
                    form.Close();
                });
                Assert.Equal(2, boxes.Count);
                Assert.EndsWith(cancel ? LangStrings.SyncSettingsForm_ClearCalendarFinish_Clearing_of_data_has_been_cancelled_ : "Array index out of bounds.", boxes[1]);
            });
        }

        [Fact]
        public void SyncSettingsShowWhyNoActGroupIsListed()
        {
            act.LogOff();
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                Assert.Equal(DialogResult.Cancel, SyncSettings(new OutlookApplication(), form => Press(form, "cancelButton")));
                Assert.Equal(new[] { "Not logged on to an Act! database." }, boxes);
            });
        }
    }
}
