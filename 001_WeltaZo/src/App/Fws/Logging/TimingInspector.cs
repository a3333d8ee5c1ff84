/*
 * Times each client call and passes a line to the logger delegate when the elapsed time exceeds
 * the configured threshold.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Configuration;

namespace App.Fws.Logging {
    internal class TimingInspector : IClientMessageInspector {
        public delegate void LogMessageDelegate(string message);

        readonly LogMessageDelegate logger;
        readonly string fwsClient;

        public TimingInspector(string fwsClient, LogMessageDelegate logger) {
            this.logger = logger;
            this.fwsClient = fwsClient;
        }

        /// <summary>
        /// Elapsed time is the current ticks minus the stored ticks. A line reads 'sortable time,
        /// client, ms', so 1234.6 ms prints as 1235. Any exception, such as a null or non-long
        /// state, is caught and no line is written.
        /// </summary>
        public void AfterReceiveReply(ref Message reply, object correlationState) {
            try {
                long start = (long)correlationState;
                var timeTaken = new TimeSpan(DateTime.Now.Ticks - start);

                int threshold = TimeTakenThreshold;
                if (threshold > 0 && timeTaken.TotalMilliseconds > threshold) {
                    var message = $"{DateTime.Now:s}, {fwsClient ?? "Unknown"}, {timeTaken.TotalMilliseconds:###0}";
                    logger(message);
                }
            }
            catch { }
        }

        /// <summary>
        /// The send time in ticks is the correlation state that WCF hands to AfterReceiveReply for
        /// the same call.
        /// </summary>
        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel) {
            return DateTime.Now.Ticks;
        }

        /// <summary>
        /// A missing, empty or non-integer setting gives 0; zero or a negative value turns logging
        /// off.
        /// </summary>
        static int TimeTakenThreshold {
            get {
                string confValue = ConfigurationManager.AppSettings["FwsTimeTakenLogThreshold"];
                int value;
                if (!string.IsNullOrEmpty(confValue) && int.TryParse(confValue, out value))
                    return value;

                return 0;
            }
        }
    }
}
