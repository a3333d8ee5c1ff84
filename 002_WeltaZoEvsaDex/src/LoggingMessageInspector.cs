/*
 * Client message inspector that hands the text form of each request and reply to a logging
 * delegate before the message continues.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace WeltaZo.EvsaDex
{
    public class LoggingMessageInspector : IClientMessageInspector
    {
        public delegate void LogMessageDelegate(string message);

        private LogMessageDelegate logger;

        public LoggingMessageInspector(LogMessageDelegate logger)
        {
            this.logger = logger;
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            logger.Invoke(request.ToString());
            // No correlation state is needed, so null is returned and AfterReceiveReply ignores
            // it.
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            logger.Invoke(reply.ToString());
        }
    }
}
