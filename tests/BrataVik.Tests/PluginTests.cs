using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Act.Framework;
using Act.UI;
using Act.UI.History;
using ActHost;
using BrataVik.ActEngine;
using BrataVik.DataStruct;
using BrataVik.OutlookAddin;
using BrataVik.OutlookPlugin;
using BrataVik.Server;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using OlItemType = Microsoft.Office.Interop.Outlook.OlItemType;
using Newtonsoft.Json;
using OutlookStandIn;
using Xunit;
using CommandType = BrataVik.Shared.Server.CommandType;

namespace BrataVik.Tests
{
    /// <summary>
    /// The Act! plug-in loaded by ActHost on a stand-in database, sent the add-in's messages through
    /// ActClient by the ribbon's callbacks (behind the licence check) or as they build them.
    /// </summary>
    public class PluginTests
    {
        private static readonly Guid Ann = Guid.NewGuid(), Bob = Guid.NewGuid();

        private static readonly string PortFile =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrataVik.Server", "serverport.txt");

        private static string NewDatabase()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, JsonConvert.SerializeObject(new
            {
                Version = "1",
                Users = new[] { new { Name = "Chris", Password = "pw" } },
                Contacts = new[]
                {
                    new { Id = Ann, Fields = new Dictionary<string, string> { ["Full Name"] = "Ann Lee", ["E-mail"] = "ann@acme.test" } },
                    new { Id = Bob, Fields = new Dictionary<string, string> { ["Full Name"] = "Bob Ray", ["E-mail"] = "bob@acme.test" } },
                },
            }));
            return path;
        }

        /// <summary>Runs the test with ActHost's window open and the plug-in's server listening.</summary>
        private static void WithActHost(Action<ActWindow> test) => FormUi.Run(() =>
        {
            string database = NewDatabase();
            ActProcessor.GetInstance.LogIn(database, "Chris", "pw");
            if (File.Exists(PortFile)) File.Delete(PortFile);
            var framework = new ActFramework();
            framework.LogOn(database, "Chris", "pw");
            using (var host = new ActWindow(framework, new[] { typeof(ActPlugin).Assembly.Location }))
            {
                host.Show();
                try
                {
                    Until(() => ThisAddInTests.Written(PortFile));
                    test(host);
                }
                finally
                {
                    if (!host.IsDisposed) host.Close();
                }
            }
        });

        /// <summary>Keeps the window's messages going (the server shows through Invoke) until the condition holds.</summary>
        private static void Until(Func<bool> condition) => Assert.True(FormUi.Pump(condition));

        /// <summary>As GoToContact sends the contacts found for a mail's sender.</summary>
        private static void GoToContact(IEnumerable<Guid> contactIds)
        {
            var result = new ActDataObject();
            result.SetActDataCommand(CommandType.GoToContact);
            result.SetActIDs(JsonConvert.SerializeObject(contactIds.Select(id => id.ToString()).ToList()));
            new ActClient().SendCommandToAct(result);
        }

        private static Guid[] Shown(ActApplication app) => app.UILookupManager.CurrentContacts.Select(c => c.ID).OrderBy(id => id == Bob).ToArray();

        /// <summary>The add-in's ribbon loaded in an Outlook whose Inbox holds a mail from each address.</summary>
        private static (Ribbon1, OutlookApplication, MailItem[]) Ribbon(params string[] senders)
        {
            var outlook = new OutlookApplication();
            MailItem[] mails = senders.Select(from =>
            {
                var mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
                mail.Sender = new OutlookAddressEntry(from, from, "SMTP");
                outlook.Session.Deliver(mail);
                return mail;
            }).ToArray();
            return (RibbonTests.Loaded(outlook, new RibbonTests.Ui()), outlook, mails);
        }

        /// <summary>The callback's work behind the licence check, on the forms' thread, with no message on the way.</summary>
        private static void OnAction(Ribbon1 ribbon, string callback, string id, object context) => FormUi.Run(() =>
        {
            List<string> boxes = FormUi.AnswerMessageBoxes();
            RibbonTests.OnAction(ribbon, callback, id, context);
            Assert.Empty(boxes);
        });

        [Fact]
        public void GoToContactShowsTheSendersContactAndGoToDomainTheList()
        {
            WithActHost(host =>
            {
                UIContactManager ui = host.ActApplication.UIContactManager;
                (Ribbon1 ribbon, OutlookApplication outlook, MailItem[] mails) = Ribbon("ann@acme.test");
                outlook.Explorer.Select(mails);

                OnAction(ribbon, "GoToContact", "GoToContactBtn", outlook.Explorer.Selection);
                Until(() => ui.CurrentView == ContactView.Detail);
                Assert.Equal(Ann, ui.CurrentContact.ID);

                OnAction(ribbon, "GoToDomain", "GoToDomainBtn", outlook.Explorer.Selection);
                Until(() => ui.CurrentView == ContactView.List);
                Assert.Equal(new[] { Ann, Bob }, Shown(host.ActApplication));
            });
        }

        [Fact]
        public void LookupShowsTheListEvenForOneContactAndTheReadingWindowGoesToItsSender()
        {
            WithActHost(host =>
            {
                UIContactManager ui = host.ActApplication.UIContactManager;
                (Ribbon1 ribbon, OutlookApplication outlook, MailItem[] mails) = Ribbon("bob@acme.test", "ann@acme.test");
                outlook.Explorer.Select(mails[0], outlook.CreateItem(OlItemType.olContactItem));

                OnAction(ribbon, "CreateLookupInAct", "CreateLookupInActBtn", outlook.Explorer.Selection);
                Until(() => ui.CurrentView == ContactView.List);
                Assert.Equal(new[] { Bob }, Shown(host.ActApplication));

                ((OutlookItem)mails[1]).Display();
                OnAction(ribbon, "GoToContactFromEmail", "cmdGoToActContactFromEmailReader", outlook.ActiveInspector());
                Until(() => ui.CurrentView == ContactView.Detail);
                Assert.Equal(Ann, ui.CurrentContact.ID);
            });
        }

        [Fact]
        public void MessagesForAnotherUserOrDomainAreIgnored()
        {
            WithActHost(host =>
            {
                var views = new List<ContactView>();
                host.ActApplication.ViewChanged += (s, e) => views.Add(host.ActApplication.UIContactManager.CurrentView);
                foreach (ActDataObject message in new[] { DataProcessor.CreateLookupContactObject(new[] { Ann.ToString() }), DataProcessor.CreateLookupContactObject(new[] { Bob.ToString() }) })
                {
                    if (message.Args[0] == Ann.ToString()) message.Username += "-other"; else message.Domain += "-other";
                    using (var client = new TcpClient("127.0.0.1", new ActClient().GetServerPort()))
                    {
                        byte[] bytes = Encoding.ASCII.GetBytes(DataProcessor.SerializeData(message));
                        client.GetStream().Write(bytes, 0, bytes.Length);
                    }
                }

                // The server takes one message after another: once this one shows, the others were read.
                GoToContact(new[] { Ann });
                Until(() => host.ActApplication.UIContactManager.CurrentView == ContactView.Detail);
                Assert.DoesNotContain(ContactView.List, views);
            });
        }

        [Fact]
        public void ClosingActUnloadsThePluginAndStopsTheServer()
        {
            WithActHost(host =>
            {
                GoToContact(new[] { Ann });
                Thread.Sleep(200); // the server now waits for the window to show the contact
                host.Close();
                Assert.Throws<SocketException>(() => GoToContact(new[] { Ann }));
            });
        }

        [Fact]
        public void AHistoryDialogIsReportedOpenOnceAndTheNextOneAgain()
        {
            var manager = new WindowManager();
            int opened = 0;
            manager.OnHistoryWindowOpen += form => opened++;
            FormUi.Run(() =>
            {
                for (int dialog = 1; dialog <= 2; dialog++)
                {
                    using (var history = new NuRecordHistoryDialog())
                    {
                        history.Show();
                        for (int i = 0; i < 3; i++)
                        {
                            Message move = Message.Create(history.Handle, 0x0200, IntPtr.Zero, IntPtr.Zero); // a mouse move
                            manager.PreFilterMessage(ref move);
                        }
                        history.Close();
                    }
                    Assert.Equal(dialog, opened);
                }
            });
        }

        [Fact]
        public void AnActivityIsNotSentWhileOutlookIsNotRunning()
        {
            var framework = new ActFramework();
            framework.LogOn(NewDatabase(), "Chris", "pw");
            new OutlookManager().SendActivityToOutlook(framework.Activities.CreateActivity());
        }
    }
}
