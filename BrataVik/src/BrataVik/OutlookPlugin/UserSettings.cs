namespace BrataVik.OutlookPlugin
{
    /// <summary>
    /// The add-in's user settings (their settings file is not in the sources): the folder under the
    /// roaming application data that holds the config and the logs.
    /// </summary>
    internal sealed class UserSettings
    {
        public static UserSettings Default { get; } = new UserSettings();

        public string CnfgFolder { get; set; } = "\\BrataVik";
    }
}
