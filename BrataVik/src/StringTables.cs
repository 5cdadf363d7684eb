// Stand-ins for the obfuscator's string tables that the code reads its hidden strings through.
// The strings stay hidden: each lookup gives only a marker made from the id ("#38" for 38).

namespace Localization
{
    public static class ResourceLookup
    {
        public static string GetString(int id) => "#" + id;
    }
}

namespace ResourceData
{
    public static class ResourceLookup
    {
        public static string GetString(int id) => "#" + id;
    }
}

namespace ResourceHost
{
    public static class StringLookup
    {
        public static string GetString(int id) => "#" + id;
    }
}

// SyncSettingsForm's tables: a dictionary by id, and caption keys ("APPKEY_007") read through an
// extension; both give only the marker.
public static class InterfaceDictionary
{
    public static string GetDictionary(int id) => "#" + id;
}

namespace BrataVik.Lang
{
    public static class LanguageKeys
    {
        public static string GetLanguageString(this string key) => "#" + key;
    }
}
