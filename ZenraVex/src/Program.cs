using System;
using System.Linq;
using System.Windows.Forms;

namespace ZenraVex
{
	internal static class Program
	{
		/// <summary>
		/// Starts the installer window; "/silent" installs the component without asking.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			MainForm mainForm = new MainForm();
			mainForm.Silent = args.Any(a => string.Equals(a, "/silent", StringComparison.OrdinalIgnoreCase));
			Application.Run(mainForm);
		}
	}
}
