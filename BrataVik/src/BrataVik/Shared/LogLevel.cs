/*
 * Ranks log severity from DEBUG 0 to FATAL 4. The later names alias these, so Exception and Severe
 * both equal ERROR, 3.
 */
namespace BrataVik.Shared
{
    public enum LogLevel
    {
        DEBUG = 0,
        INFO = 1,
        WARNING = 2,
        ERROR = 3,
        FATAL = 4,
        Debug = DEBUG,
        Info = INFO,
        Warning = WARNING,
        Error = ERROR,
        Exception = ERROR,
        EXCEPTION = ERROR,
        Severe = ERROR,
        CriticalError = FATAL
    }
}
