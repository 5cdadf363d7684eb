using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BrataVik.DataStruct;
using BrataVik.OutlookAddin.Classes.Server;
using Microsoft.Office.Interop.Outlook;
using Navigation;
using OutlookStandIn;
using Xunit;
using CommandType = BrataVik.Shared.Server.CommandType;

namespace BrataVik.Tests
{
    public class NavigatorTests
    {
        private static void Send(int port, string user, string entryId)
        {
            var message = new ActDataObject { Command = CommandType.Open, Username = user, Domain = Environment.UserDomainName, Args = new[] { entryId } };
            using (var client = new TcpClient("127.0.0.1", port))
            {
                byte[] data = Encoding.ASCII.GetBytes(DataProcessor.SerializeData(message));
                client.GetStream().Write(data, 0, data.Length);
            }
        }

        [Fact]
        public void OpenCommandShowsTheItemOfThisUserOnly()
        {
            var outlook = new OutlookApplication();
            var opened = new List<object>();
            outlook.InspectorOpened += i => { lock (opened) opened.Add(i.CurrentItem); };
            var first = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
            var second = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
            outlook.Session.Deliver(first);
            outlook.Session.Deliver(second);
            ItemNavigator.Application = outlook;

            var server = new InteropServerProcessor();
            server.StartServer();
            try
            {
                Assert.True(SpinWait.SpinUntil(() => server.Port != 0, 5000));
                Send(server.Port, "someone-else", ((OutlookMail)first).EntryID);
                Send(server.Port, Environment.UserName, ((OutlookMail)second).EntryID);

                Assert.True(SpinWait.SpinUntil(() => { lock (opened) return opened.Count > 0; }, 5000));
                Assert.Same(second, opened[0]);
                Assert.Single(opened);
                Assert.Same(second, outlook.ActiveInspector().CurrentItem);
            }
            finally
            {
                server.StopServer();
            }
        }
    }
}
