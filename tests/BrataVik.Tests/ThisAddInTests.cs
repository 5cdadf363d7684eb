using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using BrataVik.ActEngine;
using BrataVik.Config;
using BrataVik.Lang;
using BrataVik.OutlookAddin;
using BrataVik.OutlookAddin.Classes.Server;
using BrataVik.OutlookPlugin;
using DevExpress.XtraSplashScreen;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Norreren.Utilities.Outlook;
using OutlookStandIn;
using Xunit;
using static BrataVik.Tests.FormUi;

namespace BrataVik.Tests
{
    /// <summary>
    /// The add-in loaded into the stand-in Outlook as OutlookHost loads it, with its settings on the
    /// stand-in Act! database. The licence refuses, so its handlers stop at the check; the tests then
    /// call what the check guards.
    /// </summary>
    public class ThisAddInTests : SyncTestBase, IDisposable
    {
        private ThisAddIn addIn;

        private static InteropServerProcessor Server =>
            (InteropServerProcessor)typeof(ThisAddIn).GetField("interopServer", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        /// <summary>Chris's mailbox with Ann's accepted meeting; the add-in files incoming and all sent mail.</summary>
        private void StartAddIn(Action<ConfigurationItem> setup = null)
        {
            Start();
            string mailbox = Path.GetTempFileName();
            File.WriteAllText(mailbox, JsonConvert.SerializeObject(new
            {
                Accounts = new[] { new { DisplayName = "Chris", SmtpAddress = "chris@crm.test", UserName = "chris" } },
                Folders = new Dictionary<string, object[]>
                {
                    ["Calendar"] = new object[] { new { Subject = "Review", Body = "Agenda", Start = Day.AddHours(10), End = Day.AddHours(11),
                        MeetingStatus = "olMeetingReceived", ResponseStatus = "olResponseAccepted", Recipients = new[] { new { Name = "Ann Lee", Address = "ann@acme.test" } } } },
                },
            }));
            Outlook = new OutlookApplication(mailbox);
            var config = new ConfigurationItem
            {
                DatabaseName = Database, Username = "Chris", Password = new SimpleAES().EncryptToString("pw"), ActivityType = "Call",
                AttachIncomingEmails = true, AttachAllSentEmails = true, PromptToCreateContact = true,
            };
            config.SeedContactMap();
            setup?.Invoke(config);
            new ConfigManager().SaveConfig(config);

            InteropServerProcessor before = Server;
            if (File.Exists(PortFile)) File.Delete(PortFile);
            addIn = new ThisAddIn();
            addIn.Connect(Outlook);
            Assert.True(SpinWait.SpinUntil(() => Server != before && Server.Port > 0 && Written(PortFile), 10000));
        }

        private static readonly string PortFile =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrataVik", "localport_desktop.txt");

        /// <summary>
        /// The server's port file is written and closed: it listens. Stopping it sooner would abort
        /// its thread inside the write and leave the file open to the next server.
        /// </summary>
        internal static bool Written(string file)
        {
            try { using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None)) return true; }
            catch (IOException) { return false; }
        }

        public new void Dispose()
        {
            Field<System.Timers.Timer>(addIn, "mailQueueTimer")?.Dispose();
            Outlook.RaiseQuit();
            addIn.Disconnect();
            base.Dispose();
        }

        private void Call(string method, params object[] args) =>
            typeof(ThisAddIn).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(addIn, args);

        private Items Items(OlDefaultFolders folder) => Outlook.Session.GetDefaultFolder(folder).Items;

        private static string Handler(object owner, string evt) =>
            ((Delegate)owner.GetType().GetField(evt, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).GetInvocationList().Single().Method.Name;

        private JToken[] Histories() => Stored("Histories")?.ToArray() ?? new JToken[0];

        [Fact]
        public void StartsInOutlookHooksItsEventsAndStopsItsServerOnQuit()
        {
            StartAddIn();
            Assert.Same(addIn, Globals.ThisAddIn);
            Assert.Same(Outlook, ThisAddIn.OutlookApp);
            Assert.Equal(new[] { "SyncMailItem", "SentItems_ItemAdd", "CreateActivityInCall", "SendEmailManually", "QuitAddin" }, new[]
            {
                Handler(Items(OlDefaultFolders.olFolderInbox), "ItemAdd"), Handler(Items(OlDefaultFolders.olFolderSentMail), "ItemAdd"),
                Handler(Items(OlDefaultFolders.olFolderCalendar), "ItemAdd"), Handler(Outlook, "ItemSend"), Handler(Outlook, "Quit"),
            });

            int port = Server.Port;
            Outlook.RaiseQuit();
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port).Dispose());
        }

        private MailItem MailFromAnn(string subject)
        {
            var mail = (MailItem)Outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.Body = "Price";
            mail.Sender = new OutlookAddressEntry("Ann Lee", "ann@acme.test", "SMTP");
            return mail;
        }

        [Fact]
        public void ArrivingMailIsQueuedOnceAndFiledOnItsSendersContact()
        {
            StartAddIn();
            var timer = Field<System.Timers.Timer>(addIn, "mailQueueTimer");
            var queue = Field<Queue<object>>(addIn, "mailQueue");
            MailItem Arrive()
            {
                MailItem mail = MailFromAnn("Quote");
                Outlook.Session.Deliver(mail);
                return mail;
            }

            timer.Stop();
            MailItem quote = Arrive();
            Arrive();
            Assert.Same(quote, queue.Single());

            // The timer takes it; the licence check stops it there.
            timer.Start();
            Assert.True(SpinWait.SpinUntil(() => queue.Count == 0 && !Field<bool>(addIn, "isQueueProcessing"), 10000));
            Assert.Empty(Histories());

            Call("FileIncomingEmail", quote);
            JToken history = Histories().Single();
            Assert.Equal(("Quote", Ann), ((string)history["Regarding"], (Guid)history["ContactIds"].Single()));
            Assert.Equal((string)history["Id"], quote.UserProperties["rp_HistoryID"].Value);
        }

        [Fact]
        public void SentMailIsFiledOnItsKnownRecipientsAfterAskingAboutAnUnknownOne()
        {
            StartAddIn();
            MailItem Send(string subject)
            {
                var mail = (MailItem)Outlook.CreateItem(OlItemType.olMailItem);
                mail.Subject = subject;
                mail.Body = "Terms";
                mail.Recipients.Add("ann@acme.test");
                mail.Recipients.Add("bob@new.test");
                mail.Send();
                return mail;
            }
            MailItem offer = Send("Offer"), reply = Send("Reply");
            Assert.Empty(Histories());

            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                int asked = 0;
                WhenShown<ContactCheckSkipForm>(form => { asked++; Click(form, "cmdSkip"); });
                Call("FileSentEmail", offer);
                Assert.Equal((1, 0), (asked, boxes.Count));
            });
            JToken history = Histories().Single();
            Assert.Equal(("Offer", Ann), ((string)history["Regarding"], (Guid)history["ContactIds"].Single()));

            // Send with the dialog: SendToActForm files it, with its one message.
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                WhenShown<ContactCheckSkipForm>(form =>
                {
                    WhenShown<SendToActForm>(send => Click(send, "btnSend"));
                    Click(form, "cmdAll");
                });
                Call("FileSentEmail", reply);
                Assert.Single(boxes);
            });
            Assert.Equal(new[] { "Offer", "Reply" }, Histories().Select(h => (string)h["Regarding"]));
        }

        [Fact]
        public void AcceptedMeetingOpensTheActivityFormFilledFromIt()
        {
            StartAddIn();
            var meeting = (AppointmentItem)Items(OlDefaultFolders.olFolderCalendar)[1];
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                var form = new CreateActivityForm(Field<ConfigurationItem>(addIn, "configItem"));
                Call("OpenActivityForm", form, meeting);
                Assert.Equal(("Review", "Agenda"), (form.InitialRegarding, form.txtDetails.Text));
                Click(form, "simpleButton1");
                Assert.Equal(new[] { LangStrings.CreateActivityForm_btnCreate_Click_Activity_created_successfully_ }, boxes);
            });
            JToken activity = Stored("Activities").Single();
            Assert.Equal(("Call", "Review", Ann), ((string)activity["Type"], (string)activity["Regarding"], (Guid)activity["ContactIds"].Single()));
            Assert.Equal((Day.AddHours(10), Day.AddHours(11)), ((DateTime)activity["Start"], (DateTime)activity["End"]));
        }

        [Fact]
        public void ArrivingMailIsFiledWhenTheSettingsHaveNoIgnoredDomainList()
        {
            StartAddIn(c => c.DomainsToIgnore = null);
            Call("FileIncomingEmail", MailFromAnn("Quote"));
            Assert.Equal("Quote", (string)Histories().Single()["Regarding"]);
        }

        [Fact]
        public void SentMailIsFiledWhenTheSettingsHaveNoIgnoredDomainList()
        {
            StartAddIn(c => c.DomainsToIgnore = null);
            var mail = (MailItem)Outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = "Offer";
            mail.Body = "Terms";
            mail.Recipients.Add("ann@acme.test");
            mail.Send();
            Run(() =>
            {
                List<string> boxes = AnswerMessageBoxes();
                Call("FileSentEmail", mail);
                Assert.Empty(boxes);
            });
            Assert.Equal("Offer", (string)Histories().Single()["Regarding"]);
        }

        [Fact]
        public void AnArrivingMailThatCannotBeSavedIsLogged()
        {
            StartAddIn();
            MailItem mail = MailFromAnn(new string('Q', 300));
            string log = (string)typeof(Logger).GetField("current_log_file", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            int before = File.ReadAllText(log).Length;
            Call("FileIncomingEmail", mail);
            Assert.Contains("(ERROR) Error while filing incoming email", File.ReadAllText(log).Substring(before));
            Assert.Empty(Histories());
        }

        [Fact]
        public void TheQueuesSplashClosesWhenItsLoginFails()
        {
            StartAddIn(c => c.Password = new SimpleAES().EncryptToString("wrong"));
            Field<System.Timers.Timer>(addIn, "mailQueueTimer").Stop();
            ActProcessor.GetInstance.LogOff();
            Field<Queue<object>>(addIn, "mailQueue").Enqueue(Outlook.CreateItem(OlItemType.olMailItem));
            Call("AutoRecord", null, null);
            object splash = typeof(SplashScreenManager).GetField("splash", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            SplashScreenManager.CloseForm();
            Assert.Null(splash);
        }
    }
}
