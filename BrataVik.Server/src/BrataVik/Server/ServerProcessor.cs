/*
 * Runs a local TCP command listener inside the Act application. StartServer spawns a background
 * thread that binds to the first free loopback port from 45000 upward, records that port in a
 * file, then accepts one connection at a time. Each connection is read to end of stream, decoded,
 * deserialized and, if it comes from the same Windows domain and user, dispatched onto the Act UI
 * thread to look up or open contacts by GUID. StopServer ends the loop by clearing keepAlive and
 * tearing down the listener and thread, and Dispose routes through it.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using Norreren.Utilities.Outlook;
using Act.Framework.Activities;
using BrataVik.DataStruct;
using Act.UI;
using System.Windows.Forms;
using System.IO;
using BrataVik.Shared.Server;
using Act.Shared.Collections;
using CommandType = BrataVik.Shared.Server.CommandType;


namespace BrataVik.Server
{
    public sealed class ServerProcessor : IDisposable
    {
        /// <summary>
        /// Set only by the second constructor, and the target of every Invoke call and command
        /// handler.
        /// </summary>
        private ActApplication _actApp;
        private bool bStopped;
        private Thread serverThread;
        private TcpListener listener;
        public int Port { get; private set; }
        public string IP { get; private set; }


        /// <summary>
        /// Read by the worker loop on its own thread and cleared by StopServer on the caller's
        /// thread.
        /// </summary>
        bool keepAlive = true;

        bool disposedValue;

        public ServerProcessor()
        {
            keepAlive = true;
            // Binding to loopback means only processes on this machine can connect.
            IP = "127.0.0.1";
        }

        public ServerProcessor(ActApplication actApp)
        {
            keepAlive = true;
            _actApp = actApp;
            IP = "127.0.0.1";
        }

        public void StartServer()
        {
            try
            {
                // Worker runs on its own thread, so the blocking accept and read calls never hold
                // up the caller.
                serverThread = new Thread(Worker);
                serverThread.Start();
                Logger.GetInstance.Log("Server started");
            }
            catch (Exception)
            {
            }
        }

        void Worker()
        {
            try
            {
                var ip = IPAddress.Parse(IP);

                // Tries ports 45000 through 65535 in order; a port in use makes Start throw, the
                // catch skips it, and the first success is kept in Port. For example, if 45000 and
                // 45001 are taken, Port becomes 45002.
                for (var i = 45000; i < 65536; i++)
                {
                    try
                    {
                        listener = null;
                        listener = new TcpListener(ip, i);
                        listener.Start();
                        Port = i;
                        break;
                    }
                    catch
                    {
                    }
                }
                
                SavePortToFile();

                while (keepAlive)
                {
                    TcpClient client = null;
                    try
                    {
                        // Blocks until a client connects; after StopServer stops the listener this
                        // throws, the catch below takes it, and the cleared keepAlive ends the
                        // loop.
                        client = listener.AcceptTcpClient();
                        var stream = client.GetStream();
                        var data = new Byte[client.ReceiveBufferSize];
                        var received = new MemoryStream();
                        int bytes;
                        // Read returns 0 only once the client shuts down its sending side, so a
                        // request is the connection's whole byte stream, gathered in chunks of
                        // ReceiveBufferSize.
                        while ((bytes = stream.Read(data, 0, client.ReceiveBufferSize)) > 0)
                            received.Write(data, 0, bytes);
                        // The add-in's ActClient sends the command as UTF-8.
                        var request = Encoding.UTF8.GetString(received.ToArray());

                        Logger.GetInstance.Log("Data received.");

                        var message = DataProcessor.DeserializeData(request);

                        // Closing before the command runs keeps a slow UI action from holding the
                        // socket open; nulling it stops the catch from closing it again.
                        client.Close();
                        client = null;

                        ProcessCommand(message);
                    }
                    catch (Exception)
                    {
                        // A failure on one connection closes it, and the loop goes on to the next
                        // accept.
                        client?.Close();
                    }
                }
            }
            catch
            {
            }
        }

        private void ProcessCommand(ActDataObject message)
        {
            try
            {
                if (message == null) return;
                // Requests whose domain or user name differs, ignoring case, from the account
                // running this process are dropped without reply.
                if (message.Domain.ToLower() != Environment.UserDomainName.ToLower()) return;
                if (message.Username.ToLower() != Environment.UserName.ToLower()) return;

                switch (message.Command)
                {
                    case CommandType.LookupContact:
                        {
                            // Invoke hands the work to the Act application's UI thread, because
                            // the handlers drive Act UI managers.
                            _actApp.Invoke(new MethodInvoker(() => {
                                LookupContacts(message.Args);
                            }));
                        }
                        break;
                    case CommandType.GoToContactByID:
                        {
                            _actApp.Invoke(new MethodInvoker(() => {
                                GoToContactByID(message.Args);
                            }));
                        }
                        break;
                }
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                // ThreadAbortException is let through because StopServer aborts this thread; other
                // errors are shown in a message box and the worker loop keeps running.
                MessageBox.Show(ex.ToString(), "BrataVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LookupContacts(string[] args)
        {
            Logger.GetInstance.Log("Lookup Contacts Triggered.");

            // Every argument must be a GUID string; Guid.Parse throws FormatException otherwise,
            // so one malformed ID stops the whole lookup.
            var contactIDs = args.Select(x => Guid.Parse(x)).ToArray();
            

            // An empty SortCriteria array asks for the contacts without any sort order.
            var contacts = _actApp.ActFramework.Contacts.GetContactsByID(new SortCriteria[0], contactIDs);
            _actApp.UILookupManager.LookupContacts(contacts);
            _actApp.UIContactManager.ShowListView();
        }

        private void GoToContactByID(string[] args)
        {
            Logger.GetInstance.Log("Go To Contact Triggered.");

            var ids = args.Select(x => Guid.Parse(x)).ToArray();

            var contacts = _actApp.ActFramework.Contacts.GetContactsByID(new SortCriteria[0], ids);
            // The matches become the current lookup in both branches; more than one shows the list
            // view, otherwise the first contact opens in detail view.
            _actApp.UILookupManager.LookupContacts(contacts);
            if (contacts.Count > 1)
                _actApp.UIContactManager.ShowListView();
            else
            {
                _actApp.UIContactManager.ShowContact(contacts[0]);
                _actApp.UIContactManager.ShowDetailView();
            }
        }

        private void SavePortToFile()
        {
            // Resolves to a BrataVik.Server folder under the user's roaming application data; the
            // port is written there as decimal text in serverport.txt, replacing any earlier
            // value.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BrataVik.Server\\";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            File.WriteAllText(path + "serverport.txt", this.Port.ToString());
        }

        public void StopServer()
        {
            // Cleared first so that when stopping the listener makes AcceptTcpClient throw, the
            // worker loop exits instead of accepting again.
            keepAlive = false;
            try
            {
                listener?.Stop();
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log("Error in Stop(); " + ex.Message, LogLevel.ERROR);
            }
            try
            {
                // Each teardown step has its own try, so one failing step does not skip the rest.
                listener?.Server?.Shutdown(SocketShutdown.Both);
                listener?.Server?.Close();
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log("Error in Server.Close(); " + ex.Message, LogLevel.ERROR);
            }
            try
            {
                // Abort raises ThreadAbortException on the worker, which the filter in
                // ProcessCommand lets through.
                serverThread?.Abort();
                serverThread = null;
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log("Error in Abort(); " + ex.Message, LogLevel.ERROR);
            }
            try
            {
                // Collect, wait for finalizers, then collect again so objects released by
                // finalizers are reclaimed in the same call.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception)
            {

            }
        }

        void Dispose(bool disposing)
        {
            // disposedValue makes repeat calls to this method do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        StopServer();
                        listener = null;
                    }
                    catch
                    {
                    }
                }

                disposedValue = true;
            }
        }



        public void Dispose()
        {
            try
            {
                // On the first call StopServer runs here and again inside Dispose(true); later
                // calls still run it here, because only Dispose(bool) checks disposedValue.
                StopServer();
                listener = null;
            }
            catch
            {
            }

            Dispose(true);

        }
    }
}
