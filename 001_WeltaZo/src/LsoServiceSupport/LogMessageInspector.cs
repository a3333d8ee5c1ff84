/*
 * Passes the full text of each outgoing WCF client request to a caller-supplied delegate, then
 * does the same with the reply that comes back.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;

namespace LsoServiceSupport
{
    class LogMessageInspector : IClientMessageInspector
    {
        public delegate void LogMessageDelegate(string message);
        private LogMessageDelegate logMessage;

        public LogMessageInspector(LogMessageDelegate logger)
        {
            logMessage = logger;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            logMessage(reply.ToString());
        }

        /// <summary>
        /// Returns null because no state needs to reach AfterReceiveReply.
        /// </summary>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            logMessage(request.ToString());

            return null;
        }
    }
}
