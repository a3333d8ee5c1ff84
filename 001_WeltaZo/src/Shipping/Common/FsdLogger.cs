/*
 * Writes log messages to text files in a "Log" folder under the application base directory, but
 * only when the LogFsdMessages app setting is true. If a certification entry abbreviated "FSD" is
 * enabled, each message goes, without a timestamp, to a new file named from the current time to
 * the millisecond. Otherwise each message is stamped with the time and appended to the shared
 * FsdLog.txt while logLock is held. The log folder is created whenever LogDirectory is read and it
 * does not exist.
 */
using WeltaZo.Integration.Resources;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;

namespace Shipping.Common
{
    internal class FsdLogger
    {
        /// <summary>
        /// Matches the "FSD" abbreviation case-insensitively. SingleOrDefault throws if more than
        /// one entry matches, and a missing entry counts as disabled.
        /// </summary>
        protected static bool IsFsdCertificationEnabled
        {
            get
            {
                WeltaZo.Integration.Resources.CertificationInfo fsd = (from c in WeltaZo.Integration.Resources.WeltaZoConfig.GetCertificationInfo()
                                                                              where c.Abbreviation.Equals("FSD", StringComparison.CurrentCultureIgnoreCase)
                                                                              select c).SingleOrDefault();
                if (fsd != null && fsd.Enabled)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets whether FSD messages are written to the log
        /// </summary>
        public static bool LogFsdMessages
        {
            get
            {
                // Convert.ToBoolean returns false for a missing (null) setting and throws
                // FormatException for text other than "true" or "false", ignoring case and
                // surrounding whitespace.
                return Convert.ToBoolean(ConfigurationManager.AppSettings["LogFsdMessages"]);
            }
        }

        /// <summary>
        /// Each read checks for the folder and creates it if absent, so callers never need to
        /// create it first.
        /// </summary>
        public static DirectoryInfo LogDirectory
        {
            get
            {
                string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }

                return new DirectoryInfo(logPath);
            }
        }

        public static FileInfo LogFile
        {
            get
            {
                return new FileInfo(Path.Combine(LogDirectory.FullName, "FsdLog.txt"));
            }
        }

        /// <summary>
        /// Serialises appends to the shared FsdLog.txt; the per-message files in the certification
        /// branch are written without it.
        /// </summary>
        private static object logLock = new object();

        public static void Log(string message)
        {
            if (LogFsdMessages)
            {
                if (IsFsdCertificationEnabled)
                {
                    // The name holds the time to the millisecond. Two calls in the same
                    // millisecond open the same file, and FileMode.Append adds the second message
                    // after the first.
                    using (FileStream oFile = new FileStream(Path.Combine(LogDirectory.FullName, string.Format("FsdLog{0}.txt", DateTime.Now.ToString("yyyyMMddHHmmssfff"))), FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    {
                        using (StreamWriter Writer = new StreamWriter(oFile))
                        {
                            Writer.WriteLine(message);
                        }
                    }
                }
                else
                {
                    lock (logLock)
                    {
                        // No separator is added after the timestamp, so the message text starts
                        // right after it on the same line. The extra AppendLine and WriteLine's
                        // own line break end each entry with blank lines.
                        StringBuilder sb = new StringBuilder(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
                        sb.AppendLine(message);
                        sb.AppendLine();

                        // FileShare.ReadWrite lets other handles read or write the file while this
                        // append is open.
                        using (FileStream oFile = new FileStream(LogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                        {
                            using (StreamWriter Writer = new StreamWriter(oFile))
                            {
                                Writer.WriteLine(sb.ToString());
                            }
                        }
                    }
                } 
            }
        }
    }
}
