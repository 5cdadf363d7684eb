/*
 * Runs a loopback-only TCP server that lets another local process tell this add-in to open an
 * item. StartServer starts a background thread. That thread binds a listener to the first free
 * port from 45001 upward and writes the port number to a file in the user's application data
 * folder, where clients can find it. It then accepts one connection at a time and reads until the
 * client closes. It deserialises the text into an ActDataObject and acts on it only when the
 * domain and user name match the current Windows session. StopServer and Dispose stop the listener
 * and abort the thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Text;
using BrataVik.Shared;
using BrataVik.Shared.Server;
using BrataVik.DataStruct;
using CommandType = BrataVik.Shared.Server.CommandType;
using System.Windows.Forms;

namespace BrataVik.OutlookAddin.Classes.Server
{
    public sealed class InteropServerProcessor : IDisposable
    {
        /// <summary>
        /// Stays 0 until the server thread binds a listener, so it is not ready when StartServer
        /// returns.
        /// </summary>
        public int Port { get; private set; }
        public string IP { get; private set; }

        /// <summary>
        /// The constructor binds nothing; StartServer must be called before any client can connect.
        /// </summary>
        public InteropServerProcessor()
        {
            IP = "127.0.0.1";
            _isRunning = true;
        }

        public void StartServer()
        {
            try
            {
                _serverThread = new Thread(ListenForClients);
                _serverThread.Start();
                Logger.Instance.Log("Server Thread Started.");
            }
            catch (Exception)
            {
            }
        }

        private void ListenForClients()
        {
            try
            {
                IPAddress address = IPAddress.Parse(IP);
                
                // Try to get an open port
                for (int port = 45001; port < 65536; port++)
                {
                    try
                    {
                        // When a port is in use, Start throws and the empty catch moves on to the
                        // next port. For example, if 45001 is taken and 45002 is free, Port
                        // becomes 45002.
                        _listener = null;
                        _listener = new TcpListener(address, port);
                        _listener.Start();
                        Port = port;
                        break;
                    }
                    catch
                    {
                    }
                }

                // Written only after binding, so the file holds the port actually in use, such as
                // "45002".
                WritePortFile();

                // The flag is checked only between connections. A blocked AcceptTcpClient is
                // released when StopServer stops the listener; the call then throws, and the loop
                // rechecks the flag.
                while (_isRunning)
                {
                    TcpClient tcpClient = null;
                    try
                    {
                        tcpClient = _listener.AcceptTcpClient();
                        byte[] buffer = null;
                        int bytesRead = 0;
                        Stream stream = tcpClient.GetStream();
                        buffer = new byte[tcpClient.ReceiveBufferSize];
                        string data = "";
                        // Reads until Read returns 0, which happens when the client shuts down its
                        // sending side. Each chunk is decoded as ASCII and appended to the text.
                        while ((bytesRead = stream.Read(buffer, 0, tcpClient.ReceiveBufferSize)) > 0)
                            data += Encoding.ASCII.GetString(buffer, 0, bytesRead);

                        Logger.Instance.Log("Data being Processed.");

                        ActDataObject dataObject = (ActDataObject)DataProcessor.DeserializeData(data);
                        // The connection is closed before handling, so the client gets no reply
                        // and is not held open during navigation.
                        tcpClient.Close();
                        HandleData(dataObject);
                    }
                    catch (Exception)
                    {
                        // A failure in reading or deserialising drops only this connection, and
                        // the loop carries on.
                        tcpClient?.Close();
                    }
                }
            }
            catch
            {
            }
        }

        private void HandleData(ActDataObject dataObject)
        {
            try
            {
                if (dataObject == null)
                    return;

                // Domain and then user name are compared case-insensitively; a message meant for
                // another account is ignored silently.
                if (dataObject.Domain.ToLower() != Environment.UserDomainName.ToLower())
                    return;

                if (dataObject.Username.ToLower() != Environment.UserName.ToLower())
                    return;

                // Data and Completed are accepted but do nothing; only Open acts.
                if (dataObject.Command == CommandType.Data)
                {
                    return;
                }
                else if (dataObject.Command == CommandType.Completed)
                {
                    return;
                }
                else if (dataObject.Command == CommandType.Open)
                {
                    // Args must be an object array, and its first element is passed to MoveTo. A
                    // failed cast or an empty array throws and ends in the message box.
                    Navigation.ItemNavigator.MoveTo(((object[])dataObject.Args)[0]);
                }
            }
            catch (Exception e) when (!(e is ThreadAbortException))
            {
                // Thread aborts are filtered out so that StopServer's Abort does not show an error
                // dialog.
                MessageBox.Show(e.ToString(), "RecieveData", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void WritePortFile()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BrataVik\\";
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "localport_desktop.txt", Port.ToString());
        }

        public void StopServer()
        {
            // Cleared first so the accept loop exits instead of waiting for another client.
            _isRunning = false;

            try
            {
                // Each shutdown step has its own try, so one failure does not skip the later
                // steps.
                _listener?.Stop();
            }
            catch (Exception ex)
            {
                Logger.Instance.Log("StopServer Error:" + ex.Message, LogLevel.Severe);
            }

            try
            {
                _listener?.Server?.Shutdown(SocketShutdown.Both);
                _listener?.Server?.Close();
            }
            catch (Exception ex)
            {
                Logger.Instance.Log("StopServer Error:" + ex.Message, LogLevel.Severe);
            }

            try
            {
                _serverThread?.Abort();
                _serverThread = null;
            }
            catch (Exception ex)
            {
                Logger.Instance.Log("StopServer Error:" + ex.Message, LogLevel.Severe);
            }

            try
            {
                // Collecting again after the finalizers run also frees objects they released.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception)
            {
            }
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                try
                {
                    StopServer();
                    _listener = null;
                }
                catch
                {

                }
            }
            _disposed = true;
        }

        public void Dispose()
        {
            try
            {
                // StopServer runs here and again through Dispose(true); repeated calls are
                // tolerated because each field is null-checked.
                StopServer();
                _listener = null;
            }
            catch
            {

            }
            Dispose(true);
        }

        Thread _serverThread = null;
        bool _isRunning = true;
        TcpListener _listener = null;
        bool _disposed = false;
    }
}
