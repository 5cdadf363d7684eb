using System.IO;
using System.Reflection;

namespace BrataVik.Shared
{
    public static class Helpers
    {
        /// <summary>
        /// The name with each character a file name may not hold replaced by '_'.
        /// </summary>
        public static string MakeValidFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
