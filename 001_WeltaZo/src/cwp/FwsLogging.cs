using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace cwp
{
    /// <summary>
    /// Client-only behavior: it adds an inspector that logs each request and reply under a context
    /// label. The service-side hooks do nothing.
    /// </summary>
    internal class FwsLoggingBehavior : IEndpointBehavior
    {
        private FwsLoggingInspector.LogMessageDelegate logger;
        private readonly string context;

        public FwsLoggingBehavior(FwsLoggingInspector.LogMessageDelegate logger, string context)
        {
            this.logger = logger;
            this.context = context;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint,
                                         System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            behavior.MessageInspectors.Add(new FwsLoggingInspector(this.logger, this.context));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
        }
    }


    internal class FwsLoggingInspector : IClientMessageInspector
    {
        private readonly LogMessageDelegate logger;
        private readonly string context;

        public FwsLoggingInspector(LogMessageDelegate logger, string context)
        {
            this.logger = logger;
            this.context = context;
        }

        /// <summary>
        /// The header and the body go to the logger as two separate calls. A logger shared between
        /// threads can interleave them with other messages.
        /// </summary>
        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {
            System.Text.StringBuilder message = new System.Text.StringBuilder();
            message.AppendLine();
            message.AppendLine(new string('-', 35));
            message.AppendFormat("{0}  {1} Response {2}",
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                                 this.context,
                                 Environment.NewLine);
            message.AppendLine(new string('-', 35));
            this.logger(message.ToString());
            // The reply is compacted first and then masked, so the masking pattern runs on
            // single-line XML.
            this.logger(FwsApiLog.MaskCredentials(FwsApiLog.CompactXml(reply.ToString())));
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request,
                                        IClientChannel channel)
        {
            System.Text.StringBuilder message = new System.Text.StringBuilder();
            message.Append(System.Environment.NewLine);
            message.AppendLine(new string('-', 35));
            message.AppendFormat("{0}  {1} Request {2}",
                                 DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                                 this.context,
                                 Environment.NewLine);
            message.AppendLine(new string('-', 35));
            this.logger(message.ToString());
            this.logger(FwsApiLog.MaskCredentials(FwsApiLog.CompactXml(request.ToString())));
            // Returns no correlation state, so AfterReceiveReply receives null.
            return null;
        }

        public delegate void LogMessageDelegate(string message);
    }
}
