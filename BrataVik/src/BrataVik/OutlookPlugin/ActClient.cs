using BrataVik.DataStruct;
using BrataVik.Shared.Server;
using CommandType = BrataVik.Shared.Server.CommandType;
using System;
using System.IO;
using System.Management;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using File = System.IO.File;

namespace BrataVik.OutlookPlugin
{
    /// <summary>
    /// This class connects to the ACT! server and sends the command to open a contact screen in ACT!
    /// </summary>
    public class ActClient : IDisposable
    {
        #region --// DECLARATIONS //--
        

        private Shared.Logger _logger;
        private bool _isDisposed;

        #endregion

        #region --// PUBLIC METHODS //--

        /// <summary>
        /// Constructor
        /// </summary>
        public ActClient()
        {
            _logger = Shared.Logger.Instance;
        }

        /// <summary>
        /// Sends a command to the ACT! screen
        /// </summary>
        /// <param name="data"></param>
        public void SendCommandToAct(ActDataObject data)
        {
            string commandData;

            switch (data.Command)
            {
                case CommandType.LookupContact:
                    {
                        // Args must be a string array or the cast throws InvalidCastException.
                        commandData = DataProcessor.SerializeData(DataProcessor.CreateLookupContactObject((string[])data.Args));
                        break;
                    }
                case CommandType.GoToContact:
                    {
                        commandData = DataProcessor.SerializeData(DataProcessor.CreateGoToContactObject((string[])data.Args));
                        break;
                    }
                default:
                    {
                        // Unknown command types still open a connection, but zero bytes are
                        // written.
                        commandData = "";
                        break;
                    }
            }

            _logger.Log($"Data sent to server: {commandData}");

            // GetServerPort is called here and again for the connection, so the settings file is
            // read twice per send.
            _logger.Log($"Sending data to server at Port:{GetServerPort()}");

            // Connect to the ACT! server
            using TcpClient client = new TcpClient("127.0.0.1", GetServerPort());

            // Send the command to the server
            NetworkStream nwStream = client.GetStream();
            byte[] bytesToSend = Encoding.UTF8.GetBytes(commandData);

            nwStream.Write(bytesToSend, 0, bytesToSend.Length);

            client.Close();
        }

        /// <summary>
        /// Gets the name of the user Act is running as
        /// </summary>
        /// <param name="processId"></param>
        /// <returns></returns>
        public string GetProcessOwner(int processId)
        {
            // The WHERE clause matches at most one process, so the loop normally runs once or not
            // at all.
            using ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                "SELECT * FROM Win32_Process WHERE ProcessID = " + processId);
            using ManagementObjectCollection mc = searcher.Get();

            foreach (ManagementObject item in mc)
            {
                using ManagementObject process = item;
                string[] argList = {string.Empty, string.Empty};

                // WMI GetOwner fills argList in place: index 0 receives the user name, index 1 the
                // domain; a return value of 0 means success.
                int retVal = Convert.ToInt32(process.InvokeMethod("GetOwner", argList));
                if (retVal == 0)
                {
                    return argList[1] + "\\" + argList[0];
                }
            }
            return "";
        }

        /// <summary>
        /// Gets the port number to attach to
        /// </summary>
        /// <returns></returns>
        public int GetServerPort()
        {
            try
            {
                string configFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BrataVik.Server\\";
                if (!Directory.Exists(configFolder))
                {
                    // Creating the folder does not create serverport.txt, so a first run still fails
                    // in the read below.
                    Directory.CreateDirectory(configFolder);
                }

                // Read the port the Act! plug-in (ServerProcessor) wrote
                return int.Parse(File.ReadAllText(configFolder + "serverport.txt"));
            }
            catch (Exception exception)
            {
                // Any failure (missing file, non-numeric text) is rethrown as a plain Exception
                // carrying only the original message.
                throw new Exception("Unable to get port info! (" + exception.Message);
            }
        }
        
        #endregion

        #region --// IDisposable //--

        /// <summary>
        /// The bulk of the clean-up code is implemented in Dispose(bool)
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeat Dispose calls no-ops; no resources are held, so nothing else
            // is released.
            if (_isDisposed == false)
            {
                _isDisposed = true;
            }
        }

        /// <summary>
        /// This object will be cleaned up by the Dispose method
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
