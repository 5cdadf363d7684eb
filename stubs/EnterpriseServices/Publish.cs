// Stand-in for System.EnterpriseServices.Internal.Publish of the .NET Framework, whose GacInstall
// Mono leaves unimplemented: it hands the assembly to Mono's gacutil.
using System.Diagnostics;

namespace System.EnterpriseServices.Internal
{
    public class Publish
    {
        public void GacInstall(string AssemblyPath)
        {
            var start = new ProcessStartInfo("gacutil", "-i \"" + AssemblyPath + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process gacutil = Process.Start(start))
            {
                string output = gacutil.StandardOutput.ReadToEnd() + gacutil.StandardError.ReadToEnd();
                gacutil.WaitForExit();
                if (gacutil.ExitCode != 0)
                {
                    throw new InvalidOperationException(output.Trim());
                }
            }
        }
    }
}
