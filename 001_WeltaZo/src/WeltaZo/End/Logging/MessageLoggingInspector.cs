/*
 * Client message inspector that hands the text of each outgoing request and each incoming reply to
 * the logging delegate it was built with.
 */
using System.ServiceModel.Dispatcher;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WeltaZo.End.Logging
{
    internal class MessageLoggingInspector : IClientMessageInspector
    {
        public delegate void LogMessageDelegate(string message);
        private LogMessageDelegate logger;
        public MessageLoggingInspector(LogMessageDelegate logger)
        {
            this.logger = logger;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            this.logger(reply.ToString());
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            this.logger(request.ToString());
            // No correlation state is kept, so AfterReceiveReply receives null.
            return null;
        }
    }
}
