namespace BrataVik.Shared
{
    /// <summary>
    /// The add-in's logger under the names its callers use; every entry goes to the one log file
    /// that Norreren.Utilities.Outlook.Logger writes.
    /// </summary>
    public sealed class Logger
    {
        private static readonly Logger instance = new Logger();

        public static Logger Instance => instance;
        public static Logger GetInstance => instance;
        public static Logger Default => instance;

        public static Logger Get(string id) => instance;

        public static string GetUniqueLoggerId() => typeof(Logger).FullName;

        public void Log(string text) => Norreren.Utilities.Outlook.Logger.GetInstance.Log(text);

        public void Log(string text, LogLevel level) =>
            Norreren.Utilities.Outlook.Logger.GetInstance.Log(text, (Norreren.Utilities.Outlook.LogLevel)level);
    }
}
