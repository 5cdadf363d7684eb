using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.OutlookAddin;
using BrataVik.OutlookPlugin;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;
using Norreren.Utilities.Outlook;
using OutlookStandIn;
using Xunit;
using static BrataVik.Tests.FormUi;

namespace BrataVik.Tests
{
    /// <summary>
    /// The add-in's ribbon as Outlook loads it (ThisAddIn's Application, the ribbon XML, OnLoad and
    /// InitializeAddin) over the stand-in mailbox and Act! database of SyncTestBase. The licence
    /// server refuses, so every callback stops at LoginAndLicenseCheck; the tests click a button by
    /// calling what its callback runs once the check has passed (its ...Licensed method), with
    /// Act! signed on as the check would leave it.
    /// </summary>
    public class RibbonTests : SyncTestBase
    {
        internal sealed class Ui : IRibbonUI
        {
            public readonly List<string> Invalidated = new List<string>();
            public void InvalidateControl(string ControlID) { lock (Invalidated) Invalidated.Add(ControlID); }
        }

        internal sealed class RibbonControl : IRibbonControl
        {
            public RibbonControl(string id, object context) { Id = id; Context = context; }
            public string Id { get; }
            public dynamic Context { get; }
        }

        internal readonly Ui ui = new Ui();
        internal Ribbon1 ribbon;

        /// <summary>
        /// The stored settings (Chris on the test database, the seeded map, as set), then the add-in
        /// loaded as Outlook loads it, up to the end of InitializeAddin.
        /// </summary>
        internal Ribbon1 Load(Action<ConfigurationItem> set = null, params object[] activities)
        {
            Start(activities);
            Outlook.Session.Accounts.Add(new OutlookAccount("Chris", "chris@crm.test", "chris"));
            var config = new ConfigurationItem { DatabaseName = Database, Username = "Chris", Password = new SimpleAES().EncryptToString("pw"), ActivityType = "Call" };
            config.SeedContactMap();
            set?.Invoke(config);
            new ConfigManager().SaveConfig(config);
            ribbon = Loaded(Outlook, ui);
            return ribbon;
        }

        /// <summary>Outlook loading the ribbon of the add-in: ThisAddIn holds the Application, OnLoad initializes.</summary>
        internal static Ribbon1 Loaded(OutlookApplication outlook, IRibbonUI ui)
        {
            Globals.ThisAddIn = new ThisAddIn { Application = outlook };
            var ribbon = new Ribbon1();
            Run(() => ribbon.OnLoad(ui));
            Assert.True(Pump(() => ribbon.GetIsInitializedRibbon(null)));
            return ribbon;
        }

        /// <summary>What the callback does once the licence check has passed.</summary>
        internal static void OnAction(Ribbon1 ribbon, string callback, string id, object context)
        {
            try
            {
                typeof(Ribbon1).GetMethod(callback + "Licensed", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(ribbon, new object[] { new RibbonControl(id, context) });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal void OnAction(string callback, string id, object context) => OnAction(ribbon, callback, id, context);

        internal Selection Select(params object[] items)
        {
            Outlook.Explorer.Select(items);
            return Outlook.Explorer.Selection;
        }

        internal MailItem Mail(string subject, string from, params string[] to)
        {
            var mail = (MailItem)Outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.Body = subject + " body";
            mail.Sender = new OutlookAddressEntry(from, from, "SMTP");
            foreach (string address in to) mail.Recipients.Add(address);
            Outlook.Session.Deliver(mail);
            return mail;
        }

        private static IEnumerable<T> Open<T>() => System.Windows.Forms.Application.OpenForms.OfType<T>();

        [Fact]
        public void TheRibbonXmlOfEachWindowCallsRibbon1AndCarriesTheIdsItsCallbacksCompareWith()
        {
            Load();
            var ids = new List<string>();
            foreach (string window in new[] { "Microsoft.Outlook.Explorer", "Microsoft.Outlook.Mail.Read", "Microsoft.Outlook.Mail.Compose" })
            {
                XElement ui = XElement.Parse(ribbon.GetCustomUI(window));
                foreach (XAttribute callback in ui.DescendantsAndSelf().Attributes().Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get")))
                {
                    MethodInfo method = typeof(Ribbon1).GetMethod(callback.Value);
                    Assert.True(method != null, callback.Value);
                    if (callback.Name.LocalName == "getImage") Assert.IsType<Bitmap>(method.Invoke(ribbon, new object[] { null }));
                }
                ids.AddRange(ui.Descendants().Attributes("id").Select(a => a.Value));
            }
            Assert.Equal("", ribbon.GetCustomUI("Microsoft.Outlook.Appointment"));
            Assert.Equal(ids.Count, ids.Distinct().Count());
            Assert.Subset(new HashSet<string>(ids), new HashSet<string>
            {
                "#21000", "#21056", "CreateActInActBtn", "CreateActInActBtnOnInbox",
                "cmdGoToActContactFromEmailReader", "cmdGoToActContactFromEmailEditor", "cmdGoToActContactFromEmailOutlook",
            });
            // InitializeAddin enables the buttons that wait for it.
            Assert.Equal(new[] { "#19358", "#19400", "#19444", "#19478", "#19518" }, this.ui.Invalidated);
            Assert.Subset(new HashSet<string>(ids), new HashSet<string>(this.ui.Invalidated));
        }

        [Fact]
        public void ButtonsShowForTheItemsTheyActOn()
        {
            Load();
            MailItem mail = Mail("Quote", "ann@acme.test");
            var contact = (ContactItem)Outlook.CreateItem(OlItemType.olContactItem);
            var task = (TaskItem)Outlook.CreateItem(OlItemType.olTaskItem);
            AppointmentItem meeting = Appointment("Call", Day);
            bool Shows(Func<IRibbonControl, bool> visible, object context) => visible(new RibbonControl("any", context));

            Assert.True(Shows(ribbon.OnSendEmailVisible, Select(mail, contact)));
            Assert.True(Shows(ribbon.OnSendEmailVisible, mail));
            Assert.False(Shows(ribbon.OnSendEmailVisible, Select(contact, mail)));
            Assert.False(Shows(ribbon.OnSendEmailVisible, Select()));
            Assert.True(Shows(ribbon.OnSendContactVisible, Select(contact)));
            Assert.False(Shows(ribbon.OnSendContactVisible, Select(mail)));
            Assert.True(Shows(ribbon.OnSendActivityVisible, Select(meeting)));
            Assert.True(Shows(ribbon.OnSendActivityVisible, Select(task)));
            Assert.False(Shows(ribbon.OnSendActivityVisible, Select(mail)));
            ((OutlookItem)mail).Display();
            Assert.True(Shows(ribbon.OnReadMessageButtonVisible, Outlook.ActiveInspector()));
            Assert.False(Shows(ribbon.OnReadMessageButtonVisible, Select(mail)));
        }

        [Fact]
        public void WithoutALicenceTheAddinStartsTheButtonsStopAtTheCheckAndNoScheduledSyncRuns()
        {
            Load(c => c.ActivitySyncSettings.Enabled = c.ContactSyncSettings.Enabled = true);
            Assert.Null(Field<object>(ribbon, "activitySyncTask"));
            Assert.Null(Field<object>(ribbon, "contactSyncTask"));

            Select(Mail("Quote", "ann@acme.test"));
            string before = System.IO.File.ReadAllText(Database);
            XElement explorer = XElement.Parse(ribbon.GetCustomUI("Microsoft.Outlook.Explorer"));
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                List<Form> open = Open<Form>().ToList();
                foreach (XElement button in explorer.Descendants().Where(e => e.Attribute("onAction") != null && (string)e.Attribute("onAction") != "OnSettingsClicked"))
                    typeof(Ribbon1).GetMethod((string)button.Attribute("onAction")).Invoke(ribbon, new object[] { new RibbonControl((string)button.Attribute("id"), Outlook.Explorer.Selection) });
                Assert.Empty(boxes);
                Assert.Equal(open, Open<Form>());
            });
            Assert.Equal(before, System.IO.File.ReadAllText(Database));
        }

        [Fact]
        public void TheScheduledSyncsRunWhenDueKeepTheirLastSyncTimeAndStopOnClose()
        {
            int past = (DateTime.Today - Day).Days + 1;
            Load(c =>
            {
                c.ActivitySyncSettings.PastDays = past;
                c.ActivitySyncSettings.SyncDirection = SyncSettings.ActToOutlook;
            }, Activity("Planning", Day.AddHours(9)));
            DateTime started = DateTime.Now;

            // Outlook closes while the activity sync files its appointment: each loop ends its pass.
            Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.ItemAdd += item => ribbon.OnClose();
            typeof(Ribbon1).GetMethod("RunActivitySync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ribbon, null);
            typeof(Ribbon1).GetMethod("RunContactSync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ribbon, null);

            Assert.Equal("Planning", Calendar().Cast<AppointmentItem>().Single().Subject);
            Assert.InRange(new DateTime(new ActivitySyncConfigManager().LoadConfig().LastSyncTicks), started, DateTime.Now);
            Assert.InRange(new DateTime(new ContactSyncConfigManager().LoadConfig().LastSyncTicks), started, DateTime.Now);
        }

        [Fact]
        public void AFailedScheduledSyncPassLeavesTheLoopRunningUntilClose()
        {
            // No Act! group is named, so each contact pass fails; with no interval the next is due at once.
            Load(c => (c.ContactSyncSettings.SyncDirection, c.ContactSyncSettings.SyncIntervalMinutes) = (SyncSettings.ActToOutlook, 0));
            var loop = System.Threading.Tasks.Task.Run(() => typeof(Ribbon1).GetMethod("RunContactSync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ribbon, null));
            Assert.False(loop.Wait(500));
            ribbon.OnClose();
            Assert.True(loop.Wait(15000));
        }

        [Fact]
        public void TheRibbonsAssemblyResolverLeavesANameItCannotFindToTheNextResolver()
        {
            new Ribbon1();
            Assembly tests = typeof(RibbonTests).Assembly;
            ResolveEventHandler next = (sender, args) => args.Name.StartsWith("NoSuch.Part") ? tests : null;
            AppDomain.CurrentDomain.AssemblyResolve += next;
            try { Assert.Same(tests, Assembly.Load("NoSuch.Part")); }
            finally { AppDomain.CurrentDomain.AssemblyResolve -= next; }
        }

        [Fact]
        public void SettingsOpenOnceInitializedWithTheStoredSettingsAndSaveWhatTheFormHolds()
        {
            Load(c =>
            {
                c.HistoryRecordType = BrataVik.Shared.HistoryRecordType.Emails;
                c.DomainsToIgnore.Add("spam.test");
            });
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                new Ribbon1().OnSettingsClicked(null);
                Assert.Equal(new[] { "BrataVik is not yet fully initialized Please wait a few seconds and try again" }, boxes);

                WhenShown<SettingsForm>(form =>
                {
                    Assert.Equal((Database, "Chris", "pw"), (form.txtDatabase.Text, form.txtUserName.Text, form.txtPassword.Text));
                    Assert.Equal(new object[] { "chris" }, form.cklbAccounts.Items.Cast<object>());
                    Assert.Equal(new object[] { "spam.test" }, form.lbIgnoreList.Items.Cast<object>());
                    // The history types show their hidden names' markers; the stored one is chosen.
                    Assert.Equal("#21760", form.cmbHistoryRecordType.Text);
                    form.cmbHistoryRecordType.SelectedIndex = 5;
                    form.cklbAccounts.SetItemChecked(0, true);
                    form.ckbChangeIcon.Checked = true;
                    Press(form, "btnOk");
                });
                ribbon.OnSettingsClicked(new RibbonControl("#19518", Select()));
                Assert.Equal(2, boxes.Count);
            });
            ConfigurationItem saved = new ConfigManager().LoadConfig();
            Assert.Equal(BrataVik.Shared.HistoryRecordType.Tasks, saved.HistoryRecordType);
            Assert.Equal(new[] { "chris" }, saved.AccountsToIgnore);
            Assert.Equal(new[] { "spam.test" }, saved.DomainsToIgnore);
            Assert.True(saved.ChangeMailIcon);
            Assert.Equal("pw", new SimpleAES().DecryptString(saved.Password));
        }

        [Fact]
        public void SendingContactsBeforeAnyFieldMappingOffersTheMappingFirstAndThenSendsTheSelection()
        {
            Load();
            ContactItem nina = Contact("Nina Ray", "nina@web.test", null, null);
            Run(() =>
            {
                List<string> boxes = AnswerYes(text => true);
                WhenShown<ContactFieldMapperForm>(mapper =>
                {
                    Assert.Equal("Call", mapper.activityCombo.Text);
                    Assert.Equal("Title", mapper.Map.JobTitle);
                    mapper.autoCreateCheck.Checked = true;
                    Field<ComboBox>(mapper, "overwriteCombo").SelectedIndex = 0;
                    Press(mapper, "btnOK");
                    WhenShown<SendToActForm>(send =>
                    {
                        Assert.Equal(new object[] { nina }, send.SelectedRecords);
                        send.Close();
                    });
                });
                OnAction("SendContactToAct", "SendContactToActBtn", Select(nina));
                Assert.StartsWith("You have not yet defined any Contact field mappings", boxes.Single());
            });
            ConfigurationItem saved = new ConfigManager().LoadConfig();
            Assert.True(saved.MappingSet);
            Assert.True(saved.AutoActivityCreation);
            Assert.Equal("Call", saved.ActivityType);

            // With a mapping, the contacts go straight to the form; the mapping reopens with the
            // saved overwrite action, and OK keeps it.
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                WhenShown<SendToActForm>(send => send.Close());
                OnAction("SendContactToAct", "SendContactToActBtn", Select(nina));
                Assert.Empty(boxes);
                WhenShown<ContactFieldMapperForm>(mapper =>
                {
                    Assert.Equal(0, Field<ComboBox>(mapper, "overwriteCombo").SelectedIndex);
                    Press(mapper, "btnOK");
                });
                OnAction("OnMappingClicked", "#19478", Select());
            });
            Assert.Equal(saved.OverwriteAction, new ConfigManager().LoadConfig().OverwriteAction);
        }

        [Fact]
        public void CreateContactTakesTheSenderOfTheSelectedOrOpenMailAndAsksFirstWhenTheContactExists()
        {
            Load();
            MailItem hello = Mail("Hello", "nina@web.test"), quote = Mail("Quote", "ann@acme.test");
            ((OutlookItem)quote).Display();
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                OnAction("CreateContactInAct", "#21056", Select(hello));
                CreateContactForm form = Open<CreateContactForm>().Single();
                Assert.Equal(("nina@web.test", "nina@web.test"), (form.ContactEmailAddress, form.ContactName));
                form.Close();

                // Ann is in Act! already: the question (a hidden text, its marker) is answered No.
                OnAction("CreateContactInAct", "#21000", Outlook.ActiveInspector());
                Assert.Equal(new[] { "#21206" }, boxes);
                Assert.Empty(Open<CreateContactForm>());
            });
        }

        [Fact]
        public void CreateContactDoesNothingWhenTheSelectedItemIsNoMail()
        {
            Load();
            Run(() =>
            {
                OnAction("CreateContactInAct", "#21056", Select(Outlook.CreateItem(OlItemType.olTaskItem)));
                Assert.Empty(Open<CreateContactForm>());
            });
        }

        [Fact]
        public void SelectedMailsGoToTheFilingFormWithTheHistoryTypesToChooseFrom()
        {
            Load();
            MailItem quote = Mail("Quote", "ann@acme.test");
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                WhenShown<SendToActForm>(form =>
                {
                    Assert.Equal(new object[] { quote }, form.SelectedRecords);
                    Assert.Equal(new[] { "#21760", "#21776", "#21792", "#21808", "#21824" }, form.historyTypeComboBox.Items.Cast<string>());
                    Click(form, "btnSend");
                });
                OnAction("SendEmailToAct", "SendEmailToActBtn", Select(quote));
            });
            Assert.Equal("Quote", (string)Stored("Histories").Single()["Regarding"]);
        }

        [Fact]
        public void QuickAttachFilesMailsOfKnownSendersAsksOnceForUnknownOnesAndSkipsOtherItems()
        {
            Load();
            MailItem quote = Mail("Quote", "ann@acme.test"), hello = Mail("Hello", "nina@web.test"), spam = Mail("Spam", "joe@web.test");
            var contact = (ContactItem)Outlook.CreateItem(OlItemType.olContactItem);
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                var asked = new List<string>();
                WhenShown<ContactCheckSkipForm>(check =>
                {
                    asked.Add(check.lblPrompt.Text);
                    Click(check, "cmdSkip");
                });
                OnAction("QuickAttach", "QuickAttachBtn", Select(contact, hello, quote, spam));
                Assert.Equal(new[] { "A Contact with email address b nina@web.test b was not found in the database Would you like BrataVik to create a new Contact" }, asked);
                Assert.Equal(new[] { "Quick Attach Success" }, boxes);
            });
            JToken history = Stored("Histories").Single();
            Assert.Equal(("Quote", Ann), ((string)history["Regarding"], (Guid)history["ContactIds"].Single()));
            Assert.Equal((string)history["Id"], quote.UserProperties["rp_HistoryID"].Value);
            Assert.Equal(0, hello.UserProperties.Count);
        }

        [Fact]
        public void QuickAttachClosesItsProgressWhenAMailCannotBeFiled()
        {
            Load();
            MailItem tooLong = Mail(new string('x', 300), "ann@acme.test");
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                OnAction("QuickAttach", "QuickAttachBtn", Select(tooLong));
                Assert.Single(boxes);
                Assert.Empty(Open<QuickAttachProgress>());
            });
        }

        [Fact]
        public void FromTheComposeWindowAMailIsSentLinkedOrUnfiled()
        {
            Load();
            MailItem New(string subject)
            {
                var mail = (MailItem)Outlook.CreateItem(OlItemType.olMailItem);
                mail.Subject = subject;
                mail.Recipients.Add("ann@acme.test");
                ((OutlookItem)mail).Display();
                return mail;
            }
            MAPIFolder sent = Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                New("Offer");
                WhenShown<SendToActForm>(form =>
                {
                    Assert.Equal(new[] { "ann@acme.test" }, form.lstRecipients);
                    Click(form, "btnSend");
                });
                OnAction("SendAndLinkEmailToAct", "SendAndLinkEmailToActBtn", Outlook.ActiveInspector());
            });
            Assert.Equal("Offer", (string)Stored("Histories").Single()["Regarding"]);
            // Sent from the dialog: ThisAddIn's ItemSend (not hooked here) skips it and clears this.
            Assert.True(ThisAddIn.bSendingManually);

            ThisAddIn.bSendingManually = false;
            New("Note");
            ribbon.SendEmailWithoutAttaching(new RibbonControl("SendEmailWithoutAttachingBtn", Outlook.ActiveInspector()));
            Assert.True(ThisAddIn.bSendingManually);
            ThisAddIn.bSendingManually = false;
            Assert.Equal(new[] { "Offer", "Note" }, sent.Items.Cast<MailItem>().Select(m => m.Subject));
            Assert.Single(Stored("Histories"));
        }

        [Fact]
        public void AppointmentsAndTasksBecomeActivitiesOnceAndAgainSentUpdateThem()
        {
            Load();
            AppointmentItem review = Appointment("Review", Day.AddHours(10), "ann@acme.test");
            var task = (TaskItem)Outlook.CreateItem(OlItemType.olTaskItem);
            task.Subject = "Follow up";
            task.Save();
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                OnAction("SendActivityToAct", "SendActivityToActBtn", Select(review, Mail("Quote", "ann@acme.test")));
                review.Subject = "Review again";
                OnAction("SendActivityToAct", "SendActivityToActMenuBtn", Select(review));
                OnAction("CreateActivityFromTaskInAct", "CreateActivityFromTaskInActBtn", Select(task));
                OnAction("CreateActivityFromTaskInAct", "CreateActivityFromTaskInActBtn", Select(review));
                Assert.Equal(new[] { "Activity sent to Act successfully", "Activity sent to Act successfully", "task need to be selected first" }, boxes);
            });
            JToken[] activities = Stored("Activities").ToArray();
            Assert.Equal(new[] { "Review again", "Follow up" }, activities.Select(a => (string)a["Regarding"]));
            Assert.Equal(("Call", Ann), ((string)activities[0]["Type"], (Guid)activities[0]["ContactIds"].Single()));
            Assert.Equal((string)activities[0]["Id"], review.UserProperties["#12480"].Value);
            Assert.Equal((string)activities[1]["Id"], task.UserProperties["#12480"].Value);
            Assert.True((bool)activities[1]["Timeless"]);
        }

        [Fact]
        public void AnActivityFromAMailIsOfferedForTheMailOpenOrSelectedUnlessItsSenderIsExcluded()
        {
            Load(c => (c.ActExclusionField, c.ActExclusionValue) = ("Title", "Boss"));
            MailItem quote = Mail("Quote", "ann@acme.test"), plan = Mail("Plan", "nina@web.test", "ann@acme.test");
            ((OutlookItem)plan).Display();
            Run(() =>
            {
                OnAction("CreateActivityInAct", "CreateActInActBtnOnInbox", Select());
                OnAction("CreateActivityInAct", "CreateActInActBtnOnInbox", Select(quote));
                Assert.Empty(Open<CreateActivityForm>());

                OnAction("CreateActivityInAct", "CreateActInActBtn", Outlook.ActiveInspector());
                CreateActivityForm form = Open<CreateActivityForm>().Single();
                Assert.Equal(("Plan", "Plan body", "nina@web.test"), (form.InitialRegarding, form.txtDetails.Text, form.ContactEmailAddress));
                Assert.Same(plan, form.MailItem);
                form.Close();
            });
        }

        [Fact]
        public void AnOpportunityIsOfferedForTheSelectedMailWhenActKnowsItsSender()
        {
            Load();
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                WhenShown<BrataVik.OutlookAddin.Forms.CreateOppForm>(form =>
                {
                    Assert.Equal(("Quote", Ann), (form.Subject, ActProcessor.GetInstance.GetRecordID(form.SelectedContacts.Single())));
                    form.Close();
                });
                OnAction("CreateOppInAct", "CreateOppInActBtn", Select(Mail("Quote", "ann@acme.test")));
                OnAction("CreateOppInAct", "CreateOppInActBtn", Select(Mail("Hello", "nina@web.test")));
                OnAction("CreateOppInAct", "CreateOppInActBtn", Select(Outlook.CreateItem(OlItemType.olTaskItem)));
                Assert.Equal(2, boxes.Count);
                Assert.StartsWith("A Contact with email address b nina@web.test b", boxes[0]);
            });
        }

        [Fact]
        public void SyncNowAsksFirstAndThenRunsTheSyncTheSettingsNameAndSyncOpensItsSettings()
        {
            int past = (DateTime.Today - Day).Days + 1;
            Load(c => c.ActivitySyncSettings.PastDays = past);
            Appointment("Planning", Day.AddHours(9));
            Run(() =>
            {
                List<string> boxes = AnswerYes(text => text.Contains("Calendar"));
                int open = Open<BrataVik.OutlookAddin.Forms.SyncNowForm>().Count();
                OnAction("OnSyncContactsNowClicked", "#19400", Select());
                Assert.Equal(open, Open<BrataVik.OutlookAddin.Forms.SyncNowForm>().Count());
                OnAction("OnSyncCalendarNowClicked", "#19358", Select());
                Assert.True(Pump(() => boxes.Count == 3 && Open<BrataVik.OutlookAddin.Forms.SyncNowForm>().Count() == open));
                Assert.Equal(new[] { "Do you really wish to sync Contacts from Outlook to Act", "Do you really wish to sync Calendar from Outlook to Act", "Synced data successfully" }, boxes);

                WhenShown<BrataVik.OutlookAddin.Forms.SyncSettingsForm>(form =>
                {
                    Assert.Same(Outlook, form.OutlookApp);
                    form.Close();
                });
                OnAction("OnSyncClicked", "#19444", Select());
            });
            Assert.Equal(("Planning", "Call"), ((string)Stored("Activities").Single()["Regarding"], (string)Stored("Activities").Single()["Type"]));
        }
    }
}
