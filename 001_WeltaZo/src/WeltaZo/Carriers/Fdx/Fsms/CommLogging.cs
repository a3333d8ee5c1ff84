/*
 * Writes a raw request and response pair to its own timestamped file under Log\FDX\Ship in the
 * application folder. It writes only when the LogFsmsMessages app setting enables it or the caller
 * forces it. The folder is created on demand each time its path is read. Any error while writing
 * goes to the general logger instead of being thrown, so a logging failure never replaces the
 * caller's own error.
 */
using System;
using System.Text;
using System.Configuration;
using System.IO;


namespace WeltaZo.Carriers.Fdx.Fsms
{
    /// <summary>
    /// Responsible for all transaction logging related to communicating with the FDX FSMS server.
    /// </summary>
    class CommLogging
    {
        #region FSMS Shipment Logging

        /// <summary>
        /// Read from configuration on every access, so a changed setting takes effect without a
        /// restart. A missing key means false.
        /// </summary>
        public static bool LogRequiredInformation
        {
            get
            {
                string logSetting = ConfigurationManager.AppSettings["LogFsmsMessages"];

                if (logSetting != null)
                    return logSetting.ToBoolean();
                else
                    return false;
            }
        }
        #endregion

        public static void LogMalformedRequestResponse(string transactionId, string rawRequest, string rawResponse)
        {
            // Passes false for alwaysLog, so only the configuration setting decides whether
            // anything is written.
            LogMalformedRequestResponse(transactionId, rawRequest, rawResponse, false);
        }

        public static void LogMalformedRequestResponse(string transactionId, string rawRequest, string rawResponse, bool alwaysLog)
        {
            // With alwaysLog true the pair is written even when the setting is off or missing.
            if (LogRequiredInformation || alwaysLog)
            {
                StringBuilder logLine = new StringBuilder();
                logLine.AppendLine(rawRequest);
                // Embedded null characters are removed from the response only. The request is
                // written exactly as given.
                logLine.AppendLine(rawResponse.Replace("\0", string.Empty));

                string filename = string.Format("{0}_RequestResponse.txt", DateTime.Now.ToString("yyyyMMddHHmmssfff"));

                try
                {
                    System.IO.File.WriteAllText(Path.Combine(FailureLogPath, filename), logLine.ToString());
                }
                catch (Exception logException)
                {
                    new Integration.Resources.Logging.SimpleLogging().Log(logException);
                }
            }
        }

        /// <summary>
        /// Reading this property creates the folder if it is absent, so the write does not depend
        /// on the folder existing beforehand.
        /// </summary>
        private static string FailureLogPath
        {
            get
            {
                string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\FDX\Ship");

                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }

                return logPath;
            }
        }
    }
}
