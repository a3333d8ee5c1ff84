/*
 * Appends text lines to a per-day log file in a Log\Ews folder under the application base
 * directory, but only when the LogEwsMessages app setting reads as true. A missing setting counts
 * as false, and any text other than true or false makes Convert.ToBoolean throw on every write.
 */
using System;
using System.IO;
using System.Configuration;

namespace WeltaZo.End.Logging
{
    internal class EwsMessageLog
    {
        private static readonly object SyncRoot = new Object();

        public static bool IsEnabled => Convert.ToBoolean(ConfigurationManager.AppSettings["LogEwsMessages"]);

        /// <summary>
        /// The file name is the day of the year padded to three digits, so 5 February gives
        /// 036.EndLog.log.
        /// </summary>
        public static FileInfo LogFile => new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "Log\\Ews"), $"{DateTime.Today.DayOfYear:000}.EndLog.log"));

        public static void Write(string message)
        {
            if (IsEnabled)
            {
                lock (SyncRoot)
                {
                    if (LogFile.Directory != null && !LogFile.Directory.Exists)
                        Directory.CreateDirectory(LogFile.Directory.FullName);

                    using (var filestream = new FileStream(LogFile.FullName, FileMode.Append, FileAccess.Write,
                        FileShare.ReadWrite))
                    using (var streamwriter = new StreamWriter(filestream))
                        streamwriter.WriteLine(message);
                }
            }
        }
    }
}
