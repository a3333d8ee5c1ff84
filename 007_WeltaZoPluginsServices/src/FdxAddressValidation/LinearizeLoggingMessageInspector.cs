/*
 * A WCF client message inspector that logs each outgoing request and incoming reply through a
 * supplied delegate. Each message produces two log calls: first a timestamped header naming the
 * context and direction, then the message XML flattened onto one line by
 * DailyLogFileHelper.LinearizeXmlContent.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Text;

namespace WeltaZo.Plugins.Services.FdxAddressValidation
{
	internal class LinearizeLoggingMessageInspector : IClientMessageInspector
	{
		private readonly LogMessageDelegate logger;
		private readonly string context;

		public LinearizeLoggingMessageInspector(LogMessageDelegate logger, string context)
		{
			this.logger = logger;
			this.context = context;
		}

		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine();
			sb.AppendLine(new string('-', 35));
			sb.AppendFormat("{0}  {1} Response {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), context, Environment.NewLine);
			sb.AppendLine(new string('-', 35));

			logger.Invoke(sb.ToString());

			// Message.ToString renders the message XML; if that text fails to parse,
			// LinearizeXmlContent hands it back unchanged.
			var linearizeXml = DailyLogFileHelper.LinearizeXmlContent(reply.ToString());
			logger.Invoke(linearizeXml);
		}

		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(Environment.NewLine);
			sb.AppendLine(new string('-', 35));
			sb.AppendFormat("{0}  {1} Request {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), context, Environment.NewLine);
			sb.AppendLine(new string('-', 35));

			logger.Invoke(sb.ToString());

			var linearizeXml = DailyLogFileHelper.LinearizeXmlContent(request.ToString());
			logger.Invoke(linearizeXml);

			// No correlation state is needed, so AfterReceiveReply receives null.
			return null;
		}

		/// <summary>
		/// The delegate decides where the log text goes.
		/// </summary>
		public delegate void LogMessageDelegate(string message);
	}
}
