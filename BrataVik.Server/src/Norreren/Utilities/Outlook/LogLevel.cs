/*
 * Logging severities in rising order, from DEBUG at 0 to FATAL at 4.
 */
namespace Norreren.Utilities.Outlook
{
    public enum LogLevel
    {
        DEBUG = 0,
        INFO = 1,
        WARNING = 2,
        ERROR = 3,
        FATAL = 4,
    }
}
