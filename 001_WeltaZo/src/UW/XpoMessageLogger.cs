/*
 * Appends XPO rate text, outgoing requests and incoming responses to timestamped text files in a
 * Log folder under the application base directory. Nothing is written unless the LogXpoMessages
 * app setting is true. All three methods share one static lock, so concurrent writes in this
 * process don't interleave.
 */
namespace UW
{
    using System;
    using System.IO;

    internal class XpoMessageLogger
    {
        private const string KEY_LOGGING_ENABLED = "LogXpoMessages";
        private const string KEY_LOGGING_PATH = "Log";
        private const string DATETIME_FORMAT = "yyyyMMddHHmmssfff";

        private static readonly object objLock = new object();

        /// <summary>
        /// Convert.ToBoolean treats a missing setting (null) as false. Text other than "true" or
        /// "false" throws a FormatException, and every log call passes that exception on to its
        /// caller.
        /// </summary>
        private static bool LogMessages { get { return Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings[KEY_LOGGING_ENABLED]); } }

        /// <summary>
        /// Each read builds a new FileInfo from DateTime.Now to the millisecond. The directory
        /// check and the open can therefore compute different file names, but both names are always
        /// in the same Log folder. Calls made within the same millisecond append to one file.
        /// </summary>
        private static FileInfo outgoingRequestFile
        {
            get
            {
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, KEY_LOGGING_PATH), string.Format("XpoRateLog_{0}.txt", DateTime.Now.ToString(DATETIME_FORMAT))));
            }
        }

        private static FileInfo outgoingRequestFileByTransactionID
        {
            get
            {
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, KEY_LOGGING_PATH), string.Format("XpoRequest_{0}.txt", DateTime.Now.ToString(DATETIME_FORMAT))));
            }
        }

        private static FileInfo incomingResponseFileByTransactionID
        {
            get
            {
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, KEY_LOGGING_PATH), string.Format("XpoResponse_{0}.txt", DateTime.Now.ToString(DATETIME_FORMAT))));
            }
        }

        public static void LogTextToFile(string message)
        {
            if (LogMessages)
            {
                lock (objLock)
                {
                    // Creates the Log folder on first use; FileStream cannot create missing
                    // directories.
                    if (!outgoingRequestFile.Directory.Exists)
                    { Directory.CreateDirectory(outgoingRequestFile.Directory.FullName); }

                    // Append mode creates the file when it is missing and otherwise adds to its
                    // end. ReadWrite sharing lets other handles read or write the file while it is
                    // open here.
                    using (var fs = new FileStream(outgoingRequestFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (var textWriter = new StreamWriter(fs))
                    {
                        textWriter.WriteLine(message);
                    }

                }
            }
        }

        public static void LogOutgoingRequest(string urlPath, string message)
        {
            if (LogMessages)
            {
                lock (objLock)
                {
                    if (!outgoingRequestFileByTransactionID.Directory.Exists)
                    { Directory.CreateDirectory(outgoingRequestFileByTransactionID.Directory.FullName); }

                    using (var fs = new FileStream(outgoingRequestFileByTransactionID.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (var textWriter = new StreamWriter(fs))
                    {
                        // The URL and the body go on separate lines. A null value is written as an
                        // empty line, so every request entry keeps the two-line shape.
                        textWriter.WriteLine(urlPath ?? string.Empty);
                        textWriter.WriteLine(message ?? string.Empty);
                    }

                }
            }
        }

        public static void LogIncomingResponse(string message)
        {
            if (LogMessages)
            {
                lock (objLock)
                {
                    if (!incomingResponseFileByTransactionID.Directory.Exists)
                    { Directory.CreateDirectory(incomingResponseFileByTransactionID.Directory.FullName); }

                    using (var fs = new FileStream(incomingResponseFileByTransactionID.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (var textWriter = new StreamWriter(fs))
                    {
                        textWriter.WriteLine(message ?? string.Empty);
                    }
                }
            }
        }
    }
}
