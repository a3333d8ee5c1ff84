/*
 * Logs each outgoing request and incoming reply of a client channel through a caller-supplied
 * delegate. Each entry is a dashed header with a millisecond timestamp and the context label,
 * followed by the message flattened to one line. Requests pass through RedactSecrets before
 * logging; replies are logged as they are. BeforeSendRequest returns null, so AfterReceiveReply
 * gets no correlation state.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Text.RegularExpressions;

// ReSharper disable once CheckNamespace
namespace WeltaZo.Plugins.Services.DalsalorDangerousGoods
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
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine(new string('-', 35));
            sb.AppendFormat("{0}  {1} Response {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                context, Environment.NewLine);
            sb.AppendLine(new string('-', 35));
            logger.Invoke(sb.ToString());

            // Message.ToString yields the message XML. If LinearizeXmlContent cannot parse it, the
            // text is logged unchanged.
            logger.Invoke(DailyLogFileHelper.LinearizeXmlContent(reply.ToString()));
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            var sb = new StringBuilder();
            sb.Append(Environment.NewLine);
            sb.AppendLine(new string('-', 35));
            sb.AppendFormat("{0}  {1} Request {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                context, Environment.NewLine);
            sb.AppendLine(new string('-', 35));
            logger.Invoke(sb.ToString());
            logger.Invoke(RedactSecrets(DailyLogFileHelper.LinearizeXmlContent(request.ToString())));

            return null;
        }

        private static string RedactSecrets(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return xml;
            }

            // Replaces the text of any element named Password or AccessLicenseNumber, with or
            // without a namespace prefix and with any attributes. For example,
            // <sec:Password>abc</sec:Password> becomes <sec:Password>***</sec:Password>. Because
            // of \b, a name such as PasswordHint is not matched.
            return Regex.Replace(xml, @"(<(?:[\w\-]+:)?(?:Password|AccessLicenseNumber)\b[^>]*>)[^<]*(</)", "$1***$2");
        }

        public delegate void LogMessageDelegate(string message);
    }
}
