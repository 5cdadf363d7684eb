/*
 * Keeps one SyncConfigItem as JSON in a fixed file under the user's application data folder. The
 * constructor builds the path and creates the folder, and LoadConfig and SaveConfig then use that
 * path. Both wrap any error in a new Exception whose message adds the inner message, keeping the
 * original as InnerException.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;

namespace BrataVik.Config
{
    /// <summary>
    /// Конфигурация синхронизации контактов
    /// </summary>
    public class ContactSyncConfigManager
    {
        /// <summary>
        /// Наименование файла конфигурации
        /// </summary>
        public static string sConfigFileName = "ActSync.config";

        /// <summary>
        /// Путь к папке с конфигурацией
        /// </summary>
        private static string sProductConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrataVik");

        /// <summary>
        /// Путь к файлу конфигурации
        /// </summary>
        public string sConfigPath = "";

        /// <summary>
        /// Конструктор конфигурации
        /// </summary>
        public ContactSyncConfigManager()
        {
            try
            {
                this.sConfigPath = Path.Combine(sProductConfigFolder, sConfigFileName);
                if (!Directory.Exists(sProductConfigFolder))
                {
                    Directory.CreateDirectory(sProductConfigFolder);
                }
            }
            catch (Exception)
            {
                // If building the path or creating the folder throws, the path stays empty. Later
                // File.Exists is then false, so loading returns null, while saving throws on the
                // empty path.
                this.sConfigPath = "";
            }
        }

        /// <summary>
        /// Загрузка конфигурации
        /// </summary>
        /// <returns>Конфигурация</returns>
        public SyncConfigItem LoadConfig()
        {
            StreamReader reader = null;
            try
            {
                if (File.Exists(this.sConfigPath))
                {
                    string sFFileText = "";
                    using (reader = new StreamReader(this.sConfigPath, Encoding.UTF8))
                    {
                        string line;
                        // Lines are joined with no separator, so line breaks are dropped. For the
                        // single-line JSON that SaveConfig writes, this changes nothing.
                        while ((line = reader.ReadLine()) != null)
                        {
                            sFFileText += line;
                        }
                    }
                    return JsonConvert.DeserializeObject<SyncConfigItem>(sFFileText);
                }
                // A missing file gives null rather than an error, so callers must handle a null
                // config, for example on first run.
                return null;
            }
            catch (Exception oException)
            {
                throw new Exception("Ошибка при загрузке конфигурации: " + oException.Message, oException);
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Сохранение конфигурации
        /// </summary>
        /// <param name="config">Конфигурация</param>
        /// <returns>Успех/Неуспех</returns>
        public bool SaveConfig(SyncConfigItem config)
        {
            try
            {
                // A null config serializes to the text "null", which LoadConfig later reads back
                // as null.
                string sConfigString = JsonConvert.SerializeObject(config);
                if (File.Exists(this.sConfigPath))
                {
                    // The old file is removed before the new one is created, so if writing then
                    // throws, no config file remains.
                    File.Delete(this.sConfigPath);
                }
                using (TextWriter tw = File.CreateText(this.sConfigPath))
                {
                    tw.Write(sConfigString);
                }
                // Failure is reported only by exception, so this method never returns false.
                return true;
            }
            catch (Exception oException)
            {
                throw new Exception("Ошибка при сохранении конфигурации: " + oException.Message, oException);
            }
        }
    }
}
