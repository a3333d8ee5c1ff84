/*
 * A client message inspector that passes the string form of each outgoing request and each
 * incoming reply to a logging delegate supplied at construction.
 */
namespace DalsalorConnector
{
    /// <summary>
    /// Web method request/response logger.
    /// </summary>
    internal class WebMethodWrapper : System.ServiceModel.Dispatcher.IClientMessageInspector
    {
        public delegate void LogMessageDelegate(string message);

        /// <summary>
        /// This delegate is called without a null check, so the logger given to the constructor
        /// must not be null.
        /// </summary>
        private LogMessageDelegate logMessage;

        public WebMethodWrapper(LogMessageDelegate logger)
        {
            this.logMessage = logger;
        }

        /// <inheritdoc />
        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {
            this.logMessage(reply.ToString());
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel)
        {
            this.logMessage(request.ToString());
            // The null returned here is the correlationState passed to AfterReceiveReply, which
            // does not use it.
            return null;
        }
    }
}
