/*
 * Appends timestamped DHL request and response messages to a daily log file, but only when the
 * LogDhlMessages app setting allows it. LogRequest and LogResponse build a dashed header and the
 * message text, and both pass the result to Write. Write checks the setting, creates the log
 * directory if needed and appends under a shared lock. Responses are reformatted through
 * XmlHelper.Normalize when they parse as XML.
 */
namespace dfx
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Text;

    internal class DhlMessageLog
    {
        public static bool IsEnabled
        {
            get
            {
                // A missing key disables logging; otherwise the setting text is passed to
                // ShipmentHelpers.fy for the decision.
                var key = ConfigurationManager.AppSettings["LogDhlMessages"];
                return (key != null && App.Shipping.Support.ShipmentHelpers.fy(key));
            }
        }

        public static FileInfo LogFile
        {
            get
            {
                // The file is named by day of year, padded to three digits; for example, day 45
                // gives 045.dhlww.log, and the same name comes round again each year.
                var logFile = string.Format("{0:000}.dhlww.log", DateTime.Today.DayOfYear);
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\dhl"), logFile));
            }
        }

        private static readonly object SyncRoot = new object();

        public static void LogRequest(string rawMessage)
        {
            var formattedMessage = new StringBuilder();
            formattedMessage.AppendLine(new string('-', 35));
            formattedMessage.AppendFormat("{0}  Request {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), Environment.NewLine);
            formattedMessage.AppendLine(new string('-', 35));
            formattedMessage.AppendLine(rawMessage);

            Write(formattedMessage.ToString());
        }

        public static void LogResponse(string rawMessage)
        {
            var formattedMessage = new StringBuilder();
            formattedMessage.AppendLine(new string('-', 35));
            formattedMessage.AppendFormat("{0}  Response {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), Environment.NewLine);
            formattedMessage.AppendLine(new string('-', 35));

            try
            {
                // If the reply is not well-formed XML, Normalize throws, and the raw text is
                // logged unchanged instead.
                var formattedXml = XmlHelper.Normalize(rawMessage);
                formattedMessage.AppendLine(formattedXml);
            }
            catch { formattedMessage.AppendLine(rawMessage); }

            Write(formattedMessage.ToString());
        }

        private static void Write(string rawMessage)
        {
            // Both log methods format their message before this check, and the setting is read
            // again on every write.
            if (!IsEnabled) return;

            // The lock keeps directory creation and appends from concurrent callers in this
            // process from interleaving.
            lock (SyncRoot)
            {
                if (!LogFile.Directory.Exists)
                {
                    Directory.CreateDirectory(LogFile.Directory.FullName);
                }

                XmlHelper.AppendToFile(rawMessage, LogFile.FullName);
            }
        }
        /// <summary>
        /// Shifts the date to the Thursday of its Monday-based week and counts weeks from that day
        /// of year. A Sunday maps to weekDay 6, so it moves back three days; if that Thursday is
        /// day 10 of the year, the result is (9 / 7) + 1 = 2.
        /// </summary>
        private static int GetIsoWeekNumber(DateTime dt)
        {
            int weekDay = (int)dt.DayOfWeek;
            weekDay -= 1;
            if (weekDay < 0) weekDay = 6;

            return ((dt.AddDays(3 - weekDay).DayOfYear - 1) / 7) + 1;
        }

    }
}
