/*
 * A single shared logger appends timestamped, level-tagged lines to one text file per day under
 * the user's application-data folder, and can also echo them to the console in color. Its
 * constructor runs once, when the static instance is initialized. It creates the folder and
 * today's file, writes a header and prunes old files only when that file is new, then appends a
 * blank line and an INFO record. Every public method routes through LogEventToApp, which reopens
 * the file in append mode for each record, and file errors are caught and ignored there.
 */
using System;
using System.IO;

namespace Norreren.Utilities.Outlook
{
    /// <summary>
    /// Each value's name is printed in parentheses in every record through the enum's ToString, for
    /// example "(WARNING) ".
    /// </summary>
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR,
        FATAL
    };
}

namespace Norreren.Utilities.Outlook
{
    public sealed class Logger
    {
        private static string LOG_FILE_PREFIX = "BrataVik";
        /// <summary>
        /// DeleteOldLogFiles removes files whose creation time is more than this many days before
        /// now.
        /// </summary>
        private static readonly int LOG_MAX_AGE_IN_DAYS = 14;

        private static string log_dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BrataVik";
        /// <summary>
        /// This path is set once by the constructor and every write goes to it, so a process
        /// running past midnight keeps writing to the file named for the day it started.
        /// </summary>
        private static string current_log_file;

        private static readonly Logger instance = new Logger();

        public static Logger GetInstance {
            get {
                return instance;
            }
        }
        
        Logger ()
        {
            try
            {
                if (!Directory.Exists(log_dir))
                {
                    Directory.CreateDirectory(log_dir);
                }

                // The name is the prefix, month, day and year joined by underscores with no zero
                // padding, plus ".txt".
                current_log_file = log_dir + "\\" + GetLogFileName();
                if (!File.Exists(current_log_file))
                {
                    // File.Create returns an open stream, so closing it releases the handle before
                    // WriteAllText opens the file again.
                    File.Create(current_log_file).Close();
                    File.WriteAllText(current_log_file, "EXCHANGE SERVER OUTLOOK CONNECTIVITY APPLICATION - " + LOG_FILE_PREFIX + "\n");
                    // Pruning happens only when the day's file did not exist yet, which is the
                    // first start on a given day.
                    DeleteOldLogFiles();
                }

                // The blank line visually separates the records of successive runs in the same
                // daily file.
                File.AppendAllText(current_log_file, "\n");
                LogEventToApp("Program Executing Again", LogLevel.INFO);
            }
            catch (Exception)
            {

            }
        }

        // Method to delete log files older than the maximum age
        private void DeleteOldLogFiles ()
        {
            string[] files = Directory.GetFiles(log_dir);
            foreach (string f in files)
            {
                DateTime creationTime = File.GetCreationTime(f);
                string fileName = Path.GetFileName(f);
                try
                {
                    if (creationTime < DateTime.Now - TimeSpan.FromDays(LOG_MAX_AGE_IN_DAYS))
                    {
                        // Only files whose names start with the prefix and an underscore (ignoring
                        // case) are deleted, so other files in the folder are kept.
                        if (fileName.StartsWith(LOG_FILE_PREFIX + "_", true, new System.Globalization.CultureInfo("en-US")))
                        {
                            File.Delete(f);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        // Method to build the name of today's log file
        private string GetLogFileName ()
        {
            string fileName = "";
            try
            {
                DateTime now = DateTime.Now;
                fileName = LOG_FILE_PREFIX + "_" + now.Date.Month + "_" + now.Date.Day + "_" + now.Date.Year + ".txt";
            }
            catch (Exception)
            {

            }
            return fileName;
        }

        //
        // Method to log events to the app's local in-appdata log
        //
        private void LogEventToApp (string text, LogLevel level)
        {   
            try
            {
                // Newlines are turned into spaces so each record stays on a single line.
                text = text.Replace("\n", " ");

                DateTime now = DateTime.Now;
                string levelText = "(" + level + ") ";
                // The date and time formats follow the current culture, so records look different
                // on machines with different regional settings.
                string record = "(" + now.ToShortDateString() + " " + now.ToLongTimeString() + ")";

                using (StreamWriter sw = new StreamWriter(current_log_file, true))
                {
                    sw.WriteLine(record + levelText + text);
                    sw.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        // Method to log event using INFO level
        public void Log (string text)
        {
            LogEventToApp(text, LogLevel.INFO);
        }

        // Method to log event with the given logging level
        public void Log(string text, LogLevel level)
        {
            LogEventToApp(text, level);
        }

        // Method to log text on console and log events
        public void LogAndPrompt(string text, LogLevel level)
        {
            LogEventToApp(text, level);
            // WARNING is shown in yellow, ERROR and FATAL in red, and DEBUG and INFO in the
            // default color.
            switch (level)
            {
                case LogLevel.WARNING:
                    SetColorOnConsole();
                    Console.WriteLine(text);
                    Console.ResetColor();
                    break;

                case LogLevel.ERROR:
                case LogLevel.FATAL:
                    SetColorOnConsoleRed();
                    Console.WriteLine(text);
                    Console.ResetColor();
                    break;
                default:
                    Console.WriteLine(text);
                    break;
            }
        }

        // Method to write lines on console
        public void PrintLine (string text)
        {
            // The text is written to the console and also logged at INFO level.
            Console.WriteLine(text);
            LogEventToApp(text, LogLevel.INFO);
        }
        
        // Method to write heading on the console with yellow color
        public void WriteHeading (string text)
        {
            SetColorOnConsole();
            Console.WriteLine(text);
            LogEventToApp(text, LogLevel.INFO);
            // The color is reset only after logging, so the yellow applies only to the console
            // line written just before.
            Console.ResetColor();
        }

        // Method to set yellow foreground color on console
        private void SetColorOnConsole ()
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
        }

        // Method to set red color on console
        private void SetColorOnConsoleRed ()
        {
            Console.ForegroundColor = ConsoleColor.Red;
        }

        // Destructor
        ~ Logger ()
        {
        }
    }
}
