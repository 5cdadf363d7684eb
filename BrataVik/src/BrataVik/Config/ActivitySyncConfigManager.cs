/*
 * Persists one SyncConfigItem as JSON in a fixed file under the user's application-data folder:
 * the constructor creates the folder and fixes the path, LoadConfig reads and deserializes it, and
 * SaveConfig overwrites it.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace BrataVik.Config
{
	public class ActivitySyncConfigManager
	{
		public static string sConfigFileName = "ActivitySyncSettings.conf";
		private static string LocalConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ActivitySync\\Config");
		public string sConfigPath = "";
		public ActivitySyncConfigManager()
		{
			if (!Directory.Exists(LocalConfigPath))
			{
				Directory.CreateDirectory(LocalConfigPath);
			}
			this.sConfigPath = Path.Combine(LocalConfigPath, ActivitySyncConfigManager.sConfigFileName);
		}

		public SyncConfigItem LoadConfig()
		{
			try
			{
				if (!File.Exists(this.sConfigPath))
				{
					// A missing file yields null rather than a default config, so callers must
					// handle null.
					return null;
				}
				string text = "";
				using (StreamReader streamReader = new StreamReader(this.sConfigPath, System.Text.Encoding.UTF8))
				{
					string line = null;
					// ReadLine strips line breaks and they are not restored, which is harmless
					// because whitespace between JSON tokens is insignificant.
					while ((line = streamReader.ReadLine()) != null)
					{
						text += line;
					}
				}
				return JsonConvert.DeserializeObject<SyncConfigItem>(text);
			}
			catch (Exception ex)
			{
				throw new Exception("LoadConfig failed! Exception: " + ex.Message, ex);
			}
		}

		public bool SaveConfig(SyncConfigItem config)
		{
			try
			{
				string value = JsonConvert.SerializeObject(config);
				if (File.Exists(this.sConfigPath))
				{
					File.Delete(this.sConfigPath);
				}
				using (TextWriter textWriter = File.CreateText(this.sConfigPath))
				{
					textWriter.Write(value);
				}
				// Failures throw instead, so false is never returned.
				return true;
			}
			catch (Exception ex)
			{
				throw new Exception("SaveConfig failed! Exception: " + ex.Message, ex);
			}
		}
	}
}
