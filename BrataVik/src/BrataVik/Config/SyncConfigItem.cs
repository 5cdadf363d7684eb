using Newtonsoft.Json;

namespace BrataVik.Config
{
    /// <summary>
    /// Структура конфигурации синхронизации
    /// </summary>
    public class SyncConfigItem
    {
        /// <summary>
        /// Дата последней синхронизации
        /// </summary>
        public long LastSyncTicks { get; set; }
    }
}
