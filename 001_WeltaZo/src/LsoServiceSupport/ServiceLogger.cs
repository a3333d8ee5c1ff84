using System;
using System.Configuration;
using System.IO;

namespace LsoServiceSupport
{
    class ServiceLogger
    {
        /// <summary>
        /// Indicates whether LSO messages are to be logged
        /// </summary>
        public static bool LogEnabled => Convert.ToBoolean(ConfigurationManager.AppSettings["LogLsoMessages"]);

        /// <summary>
        /// Holds info on the file that holds the messages sent to and received from the LSO service
        /// </summary>
        public static FileInfo LogFile => new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), "LsoService.log"));

        /// <summary>
        /// Log a message to the log file indicated by <see cref="LogFile"/>
        /// </summary>
        public static void WriteLog(string message)
        {
            // The setting is re-read on every call. A missing value counts as off, and a value
            // that is not a boolean throws FormatException.
            if (LogEnabled)
            {
                if (!LogFile.Directory.Exists)
                    Directory.CreateDirectory(LogFile.Directory.FullName);

                // Append creates the file if it is absent. ReadWrite sharing lets other handles
                // keep the file open while this line is written.
                using (var fs = new FileStream(LogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (var sw = new StreamWriter(fs))
                    {
                        sw.WriteLine(message);
                    }
                }
            }
        }
    }
}
