// Stand-in for Act! the program: the user logs on to a database (a JSON file, see stubs/Act), then
// Act! loads its plug-ins with its window and shows what they ask for.
// Usage: ActHost.exe [<database.json> <user> <password> [<plug-in.dll>...]]; without a database a
// log-on window asks for it; without plug-ins BrataVik.Server.dll beside ActHost.exe is loaded.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;

namespace ActHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            ActFramework framework = args.Length >= 3 ? LogOn(args[0], args[1], args[2]) : LogOnForm.Ask();
            if (framework == null) return 1;

            string[] plugins = args.Length > 3 ? args.Skip(3).ToArray()
                : new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrataVik.Server.dll") };
            Application.Run(new ActWindow(framework, plugins));
            framework.LogOff();
            return 0;
        }

        /// <summary>The framework logged on to the database; null, with a message, when Act! refuses.</summary>
        internal static ActFramework LogOn(string database, string user, string password)
        {
            var framework = new ActFramework();
            try
            {
                framework.LogOn(Path.GetFullPath(database), user, password);
                return framework;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Act!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
    }
}
