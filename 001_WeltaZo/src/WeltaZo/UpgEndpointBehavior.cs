/*
 * Measures how long each UHS client call takes and logs the slow ones.
 * UPGTimeTakenEndpointBehavior, once added to a client endpoint, attaches one
 * UPGTimeTakenMessageInspector that carries a client label and a logging delegate. WCF hands the
 * tick count returned by BeforeSendRequest back to AfterReceiveReply as the correlation state.
 * There the elapsed time is compared with the UhsTimeTakenLogThreshold setting, and when it is
 * over, a line with the time, client label and milliseconds goes to the delegate.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WeltaZo
{
    //UPG5678032 - Start - Add timeTakenMessageInspector
    internal class UPGTimeTakenMessageInspector : IClientMessageInspector
    {
        public delegate void LogMessageDelegate(string message);
        private readonly LogMessageDelegate logger;
        private readonly string uhsClient;
        public UPGTimeTakenMessageInspector(string uhsClient, LogMessageDelegate logger)
        {
            this.logger = logger;
            this.uhsClient = uhsClient;
        }
        /// <summary>
        /// Any exception in here, such as a null or non-long correlation state, is caught and
        /// ignored, so timing never disturbs the reply.
        /// </summary>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // WARNING: Do not log any text that contains sensitive information that should never be logged.
            // Credentials, password, account license, etc...
            try
            {
                //UPG5678032 - compare the correlation state with appSetting threshold
                long ticks = (long)correlationState;
                // Elapsed time from send to reply: 25,000,000 ticks apart gives 2500 ms.
                TimeSpan timeTaken = new TimeSpan(DateTime.Now.Ticks - ticks);
                int timeTakenLogThreshold = TimeTakenLogThreshold;
                // A threshold of 0, which is what a missing or non-numeric setting gives, turns
                // logging off. With a threshold of 2000, a 2500 ms call is logged and a 1500 ms
                // call is not.
                if (timeTakenLogThreshold > 0 && timeTaken.TotalMilliseconds > timeTakenLogThreshold)
                {
                    // Writes the sortable local time, the client label (or Unknown when it is
                    // null) and the whole milliseconds.
                    string textMessage = string.Format("{0:s}, {1}, {2:###0}", DateTime.Now, uhsClient ?? "Unknown", timeTaken.TotalMilliseconds);
                    this.logger(textMessage);
                }
            }
            catch { ;}
        }
        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            // WCF passes this value back as the correlationState of AfterReceiveReply for the same
            // call.
            return DateTime.Now.Ticks;
        }

        /// <summary>
        /// Read from app settings on every reply, so a changed threshold applies without a restart.
        /// </summary>
        private static int TimeTakenLogThreshold
        {
            get
            {
                string appSettingValue = ConfigurationManager.AppSettings["UhsTimeTakenLogThreshold"];

                int threshold;

                if (!string.IsNullOrEmpty(appSettingValue) && int.TryParse(appSettingValue, out threshold))
                {
                    return threshold;
                }
                else
                {
                    return 0;
                }
            }
        }
    }

	internal class UPGTimeTakenEndpointBehavior : IEndpointBehavior
	{
        private readonly UPGTimeTakenMessageInspector.LogMessageDelegate logger;
        private readonly string uhsClient;
        public UPGTimeTakenEndpointBehavior(string uhsClient, UPGTimeTakenMessageInspector.LogMessageDelegate logger)
        {
            this.logger = logger;
            this.uhsClient = uhsClient;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // Each client runtime this behavior is applied to gets its own inspector with the same
            // label and delegate.
            behavior.MessageInspectors.Add(new UPGTimeTakenMessageInspector(uhsClient, logger));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint serviceEndpoint) { }
    }
    //UPG5678032 - End - Add timeTakenMessageInspector
}
