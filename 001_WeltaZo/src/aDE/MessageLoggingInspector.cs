/*
 * Client message inspector that passes the text of each outgoing request and incoming reply to a
 * logger delegate. Request text has the contents of Password and AccessLicenseNumber elements
 * masked first; replies are logged as received.
 */
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text.RegularExpressions;

namespace aDE {
internal class MessageLoggingInspector : IClientMessageInspector {
    private MessageLoggingInspector.LogMessageDelegate logger;

    public MessageLoggingInspector(MessageLoggingInspector.LogMessageDelegate logger){
        this.logger = logger;
    }

    public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState){
        logger(reply.ToString());
    }

    public object BeforeSendRequest(
        ref System.ServiceModel.Channels.Message request,
        IClientChannel channel){
        logger(RedactCredentials(request.ToString()));

        // No correlation state is needed, so AfterReceiveReply receives null for it.
        return null;
    }

    /// <summary>
    /// Masks element content only, with or without a namespace prefix; for example
    /// "&lt;s:Password&gt;solmeren&lt;/s:Password&gt;" becomes
    /// "&lt;s:Password&gt;***&lt;/s:Password&gt;".
    /// </summary>
    private static string RedactCredentials(string message){
        return Regex.Replace(
            message,
            @"(<(?:\w+:)?(?:Password|AccessLicenseNumber)>)[^<]*(</)",
            "$1***$2");
    }

    /// <summary>
    /// Any method taking one string fits this delegate, such as UpgMessageLog.LogRate.
    /// </summary>
    public delegate void LogMessageDelegate(string message);
}
}
