using Newtonsoft.Json;
using System;
using System.IO;

namespace BrataVik.Config
{
    /// <summary>
    /// Keeps the add-in's settings as JSON in %APPDATA%\BrataVik.
    /// </summary>
    public class ConfigManager
    {
        public static string sConfigFileName = "BrataVik.config";
        private static string sProductConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrataVik");
        public string sConfigPath = Path.Combine(sProductConfigFolder, sConfigFileName);

        /// <summary>
        /// The stored settings, or null when nothing is stored.
        /// </summary>
        public ConfigurationItem LoadConfig()
        {
            if (!File.Exists(sConfigPath))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<ConfigurationItem>(File.ReadAllText(sConfigPath));
        }

        public bool SaveConfig(ConfigurationItem config)
        {
            Directory.CreateDirectory(sProductConfigFolder);
            File.WriteAllText(sConfigPath, config.ToJson());
            return true;
        }
    }
}
