// Stand-in for Outlook as the program an add-in runs in: it starts the in-memory Outlook (with a
// mailbox file when one is given), loads the add-in the way the VSTO runtime does and shows the
// explorer window. Arguments: [mailbox.json] [add-in.dll] (default: BrataVik.dll beside the host).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using OutlookStandIn;

namespace OutlookHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string mailbox = args.FirstOrDefault(a => a.EndsWith(".json", StringComparison.OrdinalIgnoreCase));
            string addInPath = args.FirstOrDefault(a => a.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrataVik.dll");
            Application.EnableVisualStyles();
            var outlook = new OutlookApplication(mailbox);
            var window = new ExplorerWindow(outlook);
            window.Shown += (s, e) => window.Connect(LoadAddIn(Path.GetFullPath(addInPath)));
            Application.Run(window);
            return 0;
        }

        // The add-in's start class: the one marked [StartupObject]; null when the assembly has none.
        private static OutlookAddInBase LoadAddIn(string path)
        {
            if (!File.Exists(path)) return null;
            Type[] types;
            try { types = Assembly.LoadFrom(path).GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            Type start = types.FirstOrDefault(t => t.IsDefined(typeof(StartupObjectAttribute), false));
            return start == null ? null : (OutlookAddInBase)Activator.CreateInstance(start, true);
        }
    }
}
