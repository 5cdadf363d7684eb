using System;
using System.IO;
using LicenseServer;
using Newtonsoft.Json.Linq;

namespace BrataVik.Lic
{
    /// <summary>
    /// Keeps the licence key of this machine (with the user it was entered for) and asks the
    /// licence server whether it is good. The add-in's jobs run only while it is.
    /// </summary>
    public class QLicenseManager
    {
        private static readonly QLicenseManager instance = new QLicenseManager();

        private static readonly string LicenseFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrataVik", "license.json");

        private readonly ILicenseServer server = new LicenseServerClient();
        private bool activated;

        private QLicenseManager()
        {
            Initialize();
        }

        public static QLicenseManager GetInstance => instance;

        public string User { get; private set; }

        public string LicenseKey { get; private set; }

        /// <summary>The licence server's last answer.</summary>
        public string ServerMessage { get; private set; }

        /// <summary>Reads the kept key and asks the server about it.</summary>
        public void Initialize()
        {
            User = LicenseKey = null;
            if (File.Exists(LicenseFile))
            {
                JObject kept = JObject.Parse(File.ReadAllText(LicenseFile));
                User = (string)kept["User"];
                LicenseKey = (string)kept["LicenseKey"];
            }
            activated = LicenseKey != null && Ask();
        }

        /// <summary>The server's answer when the key was last checked.</summary>
        public bool IsLicenseActivated()
        {
            return activated;
        }

        /// <summary>Asks the server about the kept key again.</summary>
        public bool IsLicensed
        {
            get
            {
                activated = LicenseKey != null && Ask();
                return activated;
            }
        }

        /// <summary>The licence login: keeps the user and key and asks the server about them.</summary>
        public bool Login(string user, string licenseKey)
        {
            User = user;
            LicenseKey = licenseKey;
            Directory.CreateDirectory(Path.GetDirectoryName(LicenseFile));
            File.WriteAllText(LicenseFile, new JObject { ["User"] = user, ["LicenseKey"] = licenseKey }.ToString());
            activated = Ask();
            return activated;
        }

        /// <summary>Removes the kept licence from this machine.</summary>
        public void Unregister()
        {
            File.Delete(LicenseFile);
            User = LicenseKey = null;
            activated = false;
        }

        private bool Ask()
        {
            LicenseReply reply = server.Check(User, LicenseKey, Environment.MachineName);
            ServerMessage = reply.Message;
            return reply.Granted;
        }
    }
}
