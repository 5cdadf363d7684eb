using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.OutlookAddin;
using BrataVik.OutlookPlugin;
using BrataVik.Shared;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OutlookStandIn;
using Xunit;
using static BrataVik.Tests.FormUi;

namespace BrataVik.Tests
{
    /// <summary>
    /// The add-in's dialogs, each set up and opened as its caller in Ribbon1 or ThisAddIn does,
    /// on a stand-in Act! database and Outlook mailbox of their own.
    /// </summary>
    public class FormTests
    {
        private static readonly Guid Ann = Guid.NewGuid(), Bob = Guid.NewGuid(), Acme = Guid.NewGuid();

        private string database;
        private ActProcessor act;

        /// <summary>Ann Lee of Acme and Bob Ray; the fields the lookup lists search by are added.</summary>
        public FormTests()
        {
            database = Path.GetTempFileName();
            object Field(string name) => new { Name = name, Type = "Character" };
            object Contact(Guid id, string full, string mail, string name, string first) => new
            {
                Id = id,
                Fields = new Dictionary<string, string> { ["Full Name"] = full, ["E-mail"] = mail, ["Name"] = name, ["Vorname"] = first },
            };
            File.WriteAllText(database, JsonConvert.SerializeObject(new
            {
                Version = "1",
                Users = new[] { new { Name = "Chris", Password = "pw" } },
                Fields = new { Contact = new[] { Field("Name"), Field("Vorname"), Field("_PFIRMA") }, Company = new[] { Field("AKTZEILE1") } },
                Contacts = new[] { Contact(Ann, "Ann Lee", "ann@acme.test", "Lee", "Ann"), Contact(Bob, "Bob Ray", "bob@web.test", "Ray", "Bob") },
                Companies = new[] { new { Id = Acme, Fields = new Dictionary<string, string> { ["Company"] = "Acme", ["AKTZEILE1"] = "Acme" } } },
            }));
            act = ActProcessor.GetInstance;
            act.LogIn(database, "Chris", "pw");
            File.Delete(new ColumnConfigManager().sConfigPath);
        }

        private JObject Stored => JObject.Parse(File.ReadAllText(database));

        private IEnumerable<JToken> ContactsNamed(string fullName) => Stored["Contacts"].Where(c => (string)c["Fields"]["Full Name"] == fullName);

        /// <summary>The settings as stored; the forms read them from the config file.</summary>
        private static ConfigurationItem SavedConfig(Action<ConfigurationItem> set = null)
        {
            var config = new ConfigurationItem { DatabaseName = "crm", Username = "Chris" };
            config.SeedContactMap();
            set?.Invoke(config);
            new ConfigManager().SaveConfig(config);
            return config;
        }

        private static OutlookApplication NewOutlook()
        {
            var outlook = new OutlookApplication();
            outlook.Session.Accounts.Add(new OutlookAccount("Chris", "chris@crm.test", "chris"));
            return outlook;
        }

        private static MailItem Mail(OutlookApplication outlook, string subject, string from)
        {
            var mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.Body = subject + " body";
            mail.Sender = new OutlookAddressEntry(from, from, "SMTP");
            outlook.Session.Deliver(mail);
            return mail;
        }

        /// <summary>As ThisAddIn.SendEmailToAct fills the form before ShowDialog.</summary>
        private SendToActForm MailForm(ConfigurationItem config, OutlookApplication outlook, params MailItem[] mails)
        {
            var form = new SendToActForm { config = config, SelectedRecords = mails.Cast<object>().ToList(), IsImportingMail = true, _act = act, OutlookApp = outlook };
            for (int i = 0; i < 5; i++) form.historyTypeComboBox.Items.Add("type " + i);
            return form;
        }

        [Fact]
        public void ContactCheckGivesEachAnswerItsCallerActsOn()
        {
            Run(() =>
            {
                DialogResult Answer(string button)
                {
                    var form = new ContactCheckSkipForm();
                    form.lblPrompt.Text = "nina@web.test";
                    return ShowDialog(form, () => Click(form, button));
                }
                // Create the contact, send the mail through SendToActForm, skip the rest.
                Assert.Equal(new[] { DialogResult.OK, DialogResult.Retry, DialogResult.Abort }, new[] { Answer("cmdOk"), Answer("cmdAll"), Answer("cmdSkip") });
            });
        }

        [Fact]
        public void QuickAttachProgressShowsProgressAndClosesOnlyWhenItsCodeCloses()
        {
            Run(() =>
            {
                // As Ribbon1.QuickAttach shows it and reports each mail.
                var progress = new QuickAttachProgress();
                progress.Show();
                progress.SetMaximum(2);
                progress.SetProgress(1);
                progress.SetText("Quote");
                Assert.True(Pump(() => progress.GetProgress() == 1 && Field<Control>(progress, "label").Text == "Quote"));
                Assert.Equal(2, Field<ProgressBar>(progress, "progress").Maximum);

                progress.Close();
                Assert.True(progress.Visible);

                progress.CloseForm = true;
                progress.Close();
                Assert.True(progress.IsDisposed);
            });
        }

        [Fact]
        public void CreateContactMakesTheContactFromTheFieldsChosen()
        {
            ConfigurationItem config = SavedConfig(c => c.SelectedContactField = new List<string> { "Contact", "E-mail" });
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                // As ThisAddIn files a mail from an unknown sender and the user chooses to create the contact.
                var form = new CreateContactForm { _act = act, conf_Item = config };
                form.ContactEmailAddress = "nina@web.test";
                form.ContactName = "Nina Ray";
                DialogResult result = ShowDialog(form, () =>
                {
                    // Fields... opens the field choice; Title is added to the fields shown.
                    WhenShown<ContactFieldSelectForm>(select =>
                    {
                        var available = Field<ListBox>(select, "lstOriginalContactFields");
                        available.SelectedItem = available.Items.Cast<ActFieldObject>().Single(f => f.DisplayName == "Title");
                        Click(select, "btnAdd");
                        select.OkButton.PerformClick();
                    });
                    Click(form, "btn_FieldSelection");

                    var grid = Field<DataGridView>(form, "contactFieldValueGridView");
                    Assert.Equal(new object[] { "Contact", "Nina Ray", "E-mail", "nina@web.test", "Title", "" },
                        grid.Rows.Cast<DataGridViewRow>().SelectMany(r => new[] { r.Cells[0].Value.ToString(), r.Cells[1].Value }));
                    grid.Rows[2].Cells[1].Value = "Buyer";
                    Click(form, "btn_Accept");
                });

                Assert.Equal(DialogResult.OK, result);
                Assert.Single(boxes);
            });
            Assert.Equal(new[] { "Contact", "E-mail", "Title" }, new ConfigManager().LoadConfig().SelectedContactField);
            JToken nina = ContactsNamed("Nina Ray").Single();
            Assert.Equal("nina@web.test", (string)nina["Fields"]["E-mail"]);
            Assert.Equal("Buyer", (string)nina["Fields"]["Title"]);
        }

        [Fact]
        public void FieldChoiceMovesNothingUnselectedAndCancelRestoresTheSavedChoice()
        {
            SavedConfig(c => c.SelectedContactField = new List<string> { "E-mail" });
            Run(() =>
            {
                var select = new ContactFieldSelectForm(act);
                ShowDialog(select, () =>
                {
                    var available = Field<ListBox>(select, "lstOriginalContactFields");
                    int offered = available.Items.Count;
                    Click(select, "btnAdd");
                    Assert.Equal(offered, available.Items.Count);

                    Click(select, "btnAddAll");
                    Assert.Equal(offered + 1, new ConfigManager().LoadConfig().SelectedContactField.Count);
                    Click(select, "btnCancel");
                });
            });
            Assert.Equal(new[] { "E-mail" }, new ConfigManager().LoadConfig().SelectedContactField);
        }

        [Fact]
        public void SendToActFilesTwoMailsAsHistoriesOnTheirSendersContacts()
        {
            ConfigurationItem config = SavedConfig();
            OutlookApplication outlook = NewOutlook();
            MailItem quote = Mail(outlook, "Quote", "ann@acme.test"), order = Mail(outlook, "Order", "bob@web.test");
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                SendToActForm form = MailForm(config, outlook, quote, order);
                Assert.Equal(DialogResult.OK, ShowDialog(form, () => Click(form, "btnSend")));
                Assert.Single(boxes);
            });

            JToken[] histories = Stored["Histories"].ToArray();
            Assert.Equal(new[] { "Quote", "Order" }, histories.Select(h => (string)h["Regarding"]));
            Assert.All(histories, h => Assert.Equal(new[] { Ann, Bob }, h["ContactIds"].Select(id => (Guid)id).OrderBy(id => id == Bob)));
            Assert.Equal((string)histories[0]["Id"], quote.UserProperties["rp_HistoryID"].Value);
        }

        [Fact]
        public void SendToActReportsAMailItCouldNotFile()
        {
            ConfigurationItem config = SavedConfig();
            OutlookApplication outlook = NewOutlook();
            // The subject's slash stays in the temporary file's name, so saving the mail fails.
            MailItem mail = Mail(outlook, "Invoice 03/2025", "ann@acme.test");
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                SendToActForm form = MailForm(config, outlook, mail);
                ShowDialog(form, () =>
                {
                    When(() => Field<Button>(form, "btnClose").Visible, () => Click(form, "btnClose"));
                    Click(form, "btnSend");
                });
                Assert.EndsWith("#17018", boxes.Single());
            });
            Assert.Null(Stored["Histories"]?.FirstOrDefault());
        }

        [Fact]
        public void SendToActRefusesMailLinkedToNothingUntilARecordIsFoundAndLinked()
        {
            ConfigurationItem config = SavedConfig();
            OutlookApplication outlook = NewOutlook();
            MailItem mail = Mail(outlook, "Hello", "nobody@else.test");
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                SendToActForm form = MailForm(config, outlook, mail);
                DialogResult result = ShowDialog(form, () =>
                {
                    Click(form, "btnSend");
                    Assert.Single(boxes);
                    Assert.Null(Stored["Histories"]?.FirstOrDefault());

                    // Add contact: the link dialog finds Ann by her name and links her.
                    WhenShown<EntityLinkForm>(link =>
                    {
                        var available = Field<DataGridView>(link, "gridAvailable");
                        Field<TextBox>(link, "txtSearch").Text = "Lee";
                        Click(link, "btnSearch");
                        Assert.Equal(new[] { Ann }, available.Rows.Cast<DataGridViewRow>().Select(r => act.GetRecordID(r.DataBoundItem)));
                        available.Rows[0].Selected = true;
                        Click(link, "btnAdd");
                        Click(link, "btnOk");
                    });
                    Click(form, "btnAddContact");
                    Click(form, "btnSend");
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(2, boxes.Count);
            });
            Assert.Equal(new[] { Ann }, Stored["Histories"].Single()["ContactIds"].Select(id => (Guid)id));
        }

        [Fact]
        public void LinkDialogRemovesARecordAndShowsTheColumnsChosen()
        {
            List<object> linked = act.GetContactsListByEmails(new List<string> { "ann@acme.test" }, true, null, null);
            Run(() =>
            {
                // As SendToActForm's Add contact opens it.
                var link = new EntityLinkForm { Processor = act, LookupType = EntityType.ENTITY_CONTACT, SelectedRecords = act.CreateCopyOfList(linked) };
                DialogResult result = ShowDialog(link, () =>
                {
                    var selected = Field<DataGridView>(link, "gridSelected");
                    selected.Rows[0].Selected = true;
                    Click(link, "btnRemove");
                    Assert.Empty(link.SelectedRecords);

                    WhenShown<CustomizeColumnsForm>(columns =>
                    {
                        Click(columns, "btnAdd");
                        Assert.Empty(columns.lbSelectedFields.Items);
                        Field<ListBox>(columns, "allListBox").SelectedItem = "E-mail";
                        Click(columns, "btnAdd");
                        columns.okButton.PerformClick();
                    });
                    Click(link, "btnCustomizeFields");
                    Assert.Equal(new[] { "E-mail" }, Field<DataGridView>(link, "gridAvailable").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                    Click(link, "btnCancel");
                });
                Assert.NotEqual(DialogResult.OK, result);
                Assert.Equal(linked, link.OriginalSelectedRecords);
            });
            Assert.Equal(new[] { "E-mail" }, new ColumnConfigManager().LoadConfig().ContactColumns);
        }

        [Fact]
        public void SendToActInContactModeCreatesNewContactsAndKeepsDuplicatesSingle()
        {
            ConfigurationItem config = SavedConfig(c => c.FieldsToDupeCheck = new HashSet<string> { "E-mail" });
            OutlookApplication outlook = NewOutlook();
            ContactItem Person(string name, string mail)
            {
                var contact = (ContactItem)outlook.CreateItem(OlItemType.olContactItem);
                contact.FullName = name;
                contact.Email1Address = mail;
                contact.WebPage = "https://" + mail.Split('@')[1];
                contact.Save();
                return contact;
            }
            var people = new List<object> { Person("Nina Ray", "nina@web.test"), Person("Ann Lee", "ann@acme.test") };
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                // As InitializeAddin starts SyncEngine, and Ribbon1.SendContactToAct sets the form up.
                SyncEngine.Instance.Initialize(act.GetActFwkAsObject(), outlook);
                var form = new SendToActForm { _act = act, SelectedRecords = people, config = config };
                // A run without errors shows its one message and closes the form with OK.
                Assert.Equal(DialogResult.OK, ShowDialog(form, () => Click(form, "btnSend")));
                Assert.Single(boxes);
            });
            Assert.Equal("nina@web.test", (string)ContactsNamed("Nina Ray").Single()["Fields"]["E-mail"]);
            Assert.Equal("https://web.test", (string)ContactsNamed("Nina Ray").Single()["Fields"]["Web Site"]);
            Assert.Single(ContactsNamed("Ann Lee"));
        }

        [Fact]
        public void ConfigureDatabaseTestsTheLogInAsTypedAndClosesOnlyWithADatabase()
        {
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                // Nothing in the program opens this older settings dialog; it is opened with the
                // add-in's Act! processor as its Act.
                var form = new ConfigureDatabaseForm { Act = act };
                var loggedIn = new List<bool>();
                DialogResult result = ShowDialog(form, () =>
                {
                    form.txtServer.Text = database;
                    form.txtUserName.Text = "Chris";
                    foreach (string password in new[] { "pw", "wrong" })
                    {
                        form.txtPassword.Text = password;
                        Click(form, "btnTestConnection");
                        loggedIn.Add(act.IsLoggedIn);
                    }
                    form.lbIgnoreList.Items.AddRange(new object[] { "ann@acme.test", "bob@web.test" });
                    form.lbIgnoreList.SelectedIndex = 0;
                    // Its controls' names are hidden strings: the tab is brought up through the field's.
                    Press(form, Field<Button>(form, "btnRemove").Name);
                    Click(form, "btnOk");
                    form.cboDatabase.Items.Add(database);
                    form.cboDatabase.SelectedIndex = 0;
                    Click(form, "btnOk");
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(new[] { true, false }, loggedIn);
                Assert.Equal(new object[] { "bob@web.test" }, form.lbIgnoreList.Items.Cast<object>());
                // The success message is a hidden string without a LangStrings entry; the failure
                // shows the log-in's error; OK without a database its (hidden) message.
                Assert.Equal(3, boxes.Count);
                Assert.StartsWith("Could not connect to Act database.", boxes[1]);
                Assert.Equal("#8190", boxes[2]);
            });
        }
    }
}
