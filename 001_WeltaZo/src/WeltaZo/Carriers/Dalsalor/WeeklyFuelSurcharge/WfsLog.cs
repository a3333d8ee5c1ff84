/*
 * Appends timestamped lines to Log\dalsalor.wfs.log under the application's base directory. Write
 * checks the DisableDalsalorFscLogMessages app setting on every call and catches every exception,
 * so a logging failure never reaches the caller.
 */
namespace WeltaZo.Carriers.Dalsalor.WeeklyFuelSurcharge
{
    using System;
    using System.Configuration;
    using System.IO;

    class WfsLog
    {
        public static bool IsLoggingDisabled
        {
            get
            {
                var value = ConfigurationManager.AppSettings["DisableDalsalorFscLogMessages"];
                // Only a value that parses as true turns logging off; a missing, empty or
                // unparseable setting leaves it on.
                if (!string.IsNullOrEmpty(value) && bool.TryParse(value, out bool isDisabled))
                {
                    return isDisabled;
                }

                return false;
            }
        }

        public static FileInfo LogFile
        {
            get
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string logPath = Path.Combine(baseDirectory, "Log");
                return new FileInfo(Path.Combine(logPath, "dalsalor.wfs.log"));
            }
        }

        public static void Write(string script, string message)
        {
            Write(DateTime.Now, script, message);
        }

        public static void Write(DateTime occurred, string script, string message)
        {
            if (!IsLoggingDisabled)
            {
                try
                {
                    // FileMode.Append creates the file if it is absent but does not create the Log
                    // folder; if the folder is absent the exception is swallowed below.
                    // FileShare.ReadWrite lets other writers keep the file open at the same time.
                    using (FileStream stream = new FileStream(LogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        // Each line holds the date as yyyyMMdd, the 24-hour time, the script and
                        // the message, separated by single spaces.
                        string log = string.Format("{0} {1} {2}", occurred.ToString("yyyyMMdd HH:mm:ss"), script, message);
                        writer.WriteLine(log);
                    }
                }
                catch
                {
                }
            }
        }
    }
}
