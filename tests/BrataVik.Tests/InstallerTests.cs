using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace BrataVik.Tests
{
    /// <summary>
    /// The installer over a strong-named Privovan.Core14.x64.dll that the registry points at.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        private const string Key = "SOFTWARE\\PrivovanSoft\\DocumentCore14";
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public InstallerTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "bin"));
            Run("sn", "-k key.snk");
            File.WriteAllText(Path.Combine(folder, "c.cs"), "public class Core14 {}");
            Run("mcs", "-target:library -keyfile:key.snk -out:bin/Privovan.Core14.x64.dll c.cs");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                key.SetValue("Path", folder);
                key.Flush(); // for the installer started as a program
            }
        }

        public void Dispose()
        {
            Run("gacutil", "-u Privovan.Core14.x64");
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
        }

        private string Run(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        private string StatusShown()
        {
            string status = null;
            FormUi.Run(() =>
            {
                using (var form = new ZenraVex.MainForm())
                {
                    form.Show();
                    status = form.Controls["lblRegistre"].Text;
                }
            });
            return status;
        }

        [Fact]
        public void ShowsTheStatusAndRegisterInstalls()
        {
            Assert.StartsWith("Registre", StatusShown());

            FormUi.Run(() =>
            {
                using (var form = new ZenraVex.MainForm())
                {
                    form.Show();
                    form.Silent = true; // no message box to answer
                    ((Button)form.Controls["btnRegistre"]).PerformClick();
                }
            });

            Assert.Contains("Privovan.Core14.x64", Run("gacutil", "-l Privovan.Core14.x64"));
            Assert.Equal("Software component installed.", StatusShown());
        }

        [Fact]
        public void SilentInstallsWithoutAsking()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenraVex.exe");
            Run("mono", "\"" + exe + "\" /silent");
            Assert.Contains("Privovan.Core14.x64", Run("gacutil", "-l Privovan.Core14.x64"));
        }
    }
}
