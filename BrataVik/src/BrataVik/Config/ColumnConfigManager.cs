using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace BrataVik.Config
{
    /// <summary>
    /// The Act! fields shown as columns when records are looked up, per kind of record.
    /// </summary>
    public class ColumnConfigItem
    {
        public List<string> ContactColumns { get; set; } = new List<string>();
        public List<string> CompanyColumns { get; set; } = new List<string>();
        public List<string> GroupColumns { get; set; } = new List<string>();
        public List<string> OppColumns { get; set; } = new List<string>();
    }

    /// <summary>
    /// Keeps the ColumnConfigItem as JSON in %APPDATA%\BrataVik.
    /// </summary>
    public class ColumnConfigManager
    {
        public static string sConfigFileName = "Columns.config";
        private static string sProductConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrataVik");
        public string sConfigPath = Path.Combine(sProductConfigFolder, sConfigFileName);

        /// <summary>
        /// The stored columns, or null when nothing is stored.
        /// </summary>
        public ColumnConfigItem LoadConfig()
        {
            if (!File.Exists(sConfigPath))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<ColumnConfigItem>(File.ReadAllText(sConfigPath));
        }

        public bool SaveConfig(ColumnConfigItem config)
        {
            Directory.CreateDirectory(sProductConfigFolder);
            File.WriteAllText(sConfigPath, JsonConvert.SerializeObject(config));
            return true;
        }
    }
}
