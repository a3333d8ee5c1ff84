/*
 * Measures the round trip of each WCF client call. BeforeSendRequest hands the start ticks to WCF
 * as correlation state, and AfterReceiveReply subtracts them from the current ticks, logging a
 * line only when the time exceeds a configured threshold.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace LsoServiceSupport
{
    class TimingMessageInspector : IClientMessageInspector
    {
        public delegate void LogMessageDelegate(string message);
        private readonly LogMessageDelegate logMessage;
        private readonly string client;

        /// <summary>
        /// Read from LsoTimeTakenLogThreshold on every reply. A missing, empty or non-integer value
        /// yields 0, which turns logging off.
        /// </summary>
        private static int ThresholdMilliseconds
        {
            get
            {
                var hr = ConfigurationManager.AppSettings["LsoTimeTakenLogThreshold"];
                if (!string.IsNullOrEmpty(hr) && int.TryParse(hr, out var hrResult))
                {
                    return hrResult;
                }
                return 0;
            }
        }

        public TimingMessageInspector(string client, LogMessageDelegate logger)
        {
            logMessage = logger;
            this.client = client;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            try
            {
                var start = (long)correlationState;
                var time = new TimeSpan(DateTime.Now.Ticks - start);
                var threshold = ThresholdMilliseconds;
                // With a threshold of 2000, a 2500.4 ms call logs a sortable timestamp, the client
                // label and 2500, since ###0 rounds away the fraction.
                if (threshold > 0 && time.TotalMilliseconds > threshold)
                {
                    var message = $"{DateTime.Now:s}, {client ?? "Unknown"}, {time.TotalMilliseconds:###0}";
                    logMessage(message);
                }
            }
            catch { }
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            return DateTime.Now.Ticks;
        }
    }
}
