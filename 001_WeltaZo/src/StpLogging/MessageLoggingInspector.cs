/*
 * Passes the text of every outgoing request and incoming reply of a WCF client to a single logging
 * delegate.
 */
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace StpLogging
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
			logger(reply.ToString());
		}
		public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
		{
			logger(request.ToString());
			// No state is needed between request and reply, so null is returned.
			return null;
		}
	}
}
