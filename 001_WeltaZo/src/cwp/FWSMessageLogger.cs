/*
 * Appends text lines to Log\FWS\FwsLog.log under the application base directory, and only when the
 * LogFwsMessages app setting parses as true. The setting and the path are read again on every
 * Write. A lock serialises writers within this process, and the file is opened with ReadWrite
 * sharing so that other handles can stay open.
 */
using System;
using System.Configuration;
using System.IO;

namespace cwp
{
    internal class FwsMessageLogger
    {
        private static readonly object SyncRoot = new object();

        public static bool IsEnabled
        {
            get
            {
                string logfwsmessage = ConfigurationManager.AppSettings["LogFwsMessages"];
                bool shouldLog;
                // bool.TryParse accepts only "true" or "false" in any case, so "1", "yes", an
                // empty value or a missing value all give false.
                if (!string.IsNullOrEmpty(logfwsmessage) && bool.TryParse(logfwsmessage, out shouldLog))
                {
                    return shouldLog;
                }

                return false;
            }
        }

        public static FileInfo LogFile
        {
            get
            {
                // Reading LogFile creates the folder when it is missing, so the check inside Write
                // normally finds it already there.
                string logBasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\FWS");

                if (!Directory.Exists(logBasePath))
                {
                    Directory.CreateDirectory(logBasePath);
                }

                return new FileInfo(Path.Combine(logBasePath, "FwsLog.log"));
            }
        }

        public static void Write(string message)
        {
            if (IsEnabled)
            {
                lock (SyncRoot)
                {
                    if (!LogFile.Directory.Exists)
                    {
                        Directory.CreateDirectory(LogFile.Directory.FullName);
                    }

                    using (
                        var appendStream = new FileStream(LogFile.FullName, FileMode.Append, FileAccess.Write,
                                                          FileShare.ReadWrite))
                    {
                        using (var sw = new StreamWriter(appendStream))
                        {
                            sw.WriteLine(message);
                        }
                    }
                }
            }
        }
    }
}
