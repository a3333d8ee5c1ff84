using System;
using System.IO;
using System.Text;

namespace WeltaZo.Carriers.Fdx.Fsms
{
    /// <summary>
    /// This class is responsible for logging transaction data emitted by the FSMS server and client.
    /// </summary>
    internal sealed class TransactionFileManager
    {
        /// <summary>
        /// Width of the dashed separator lines around each log entry header.
        /// </summary>
        private const int LogFileHeaderLength = 60;
       
        private static readonly object TransactionFileLogger;

        private TransactionFileManager()
        {
        }

        static TransactionFileManager()
        {
            TransactionFileLogger = new object();
        }

        /// <summary>
        /// The file name uses only the day of year, so the same day a year later appends to the
        /// same file. DateTime.Today uses local time.
        /// </summary>
        private static FileInfo GetTransLogFileInfo()
        {
            // one log a day, named by the day of the year. ex: 312.fsms-trans.log
            string logFileName = string.Format("{0:000}.fsms-trans.log", DateTime.Today.DayOfYear);

            return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\Fdx"), logFileName));
        }

        private static void LogAndFlush(string rawMessage)
        {
            // A single static lock makes writes within this process go one at a time; other
            // processes writing the same file are not covered.
            lock (TransactionFileLogger)
            {
                if (!GetTransLogFileInfo().Directory.Exists)
                {
                    Directory.CreateDirectory(GetTransLogFileInfo().Directory.FullName);
                }

                File.AppendAllText(GetTransLogFileInfo().FullName, rawMessage);
            }
        }

        #region Public Logger Methods

        /// <summary>
        /// Logs an outgoing request.
        /// </summary>
        /// <param name="requestType">Used to identify in the log the type of request being made in this set.</param>
        /// <param name="orderNumber">The order number is the unique identifier used to link all calls contributing to a single shipment.</param>
        /// <param name="message">The raw request (the xml request itself).</param>
        public static void LogRequest(string requestType, string orderNumber, string packageNumber, string message)
        {
            StringBuilder logEntryText = new StringBuilder();

            logEntryText.AppendLine(new string('-', LogFileHeaderLength));
            // A null order number or package number prints as empty text in the header.
            logEntryText.AppendFormat("{0}  {1} Request {2} {3} {4}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), requestType, orderNumber,
                packageNumber, Environment.NewLine);
            logEntryText.AppendLine(new string('-', LogFileHeaderLength));
            logEntryText.AppendLine(message);
            
            LogAndFlush(logEntryText.ToString());
        }

        public static void LogResponse(string requestType, string orderNumber, string packageNumber, string message)
        {
            StringBuilder logEntryText = new StringBuilder();

            logEntryText.AppendLine(new string('-', LogFileHeaderLength));
            logEntryText.AppendFormat("{0}  {1} Response {2} {3} {4}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), requestType, orderNumber,
                packageNumber, Environment.NewLine);
            logEntryText.AppendLine(new string('-', LogFileHeaderLength));

            if (string.IsNullOrEmpty(message))
            {
                logEntryText.AppendLine("No response content");
            }
            else
            {
                // Only trailing NULs are removed; NULs inside the message are kept.
                logEntryText.AppendLine(message.TrimEnd('\0'));
            }

             LogAndFlush(logEntryText.ToString());
        }
        #endregion
    }
}
