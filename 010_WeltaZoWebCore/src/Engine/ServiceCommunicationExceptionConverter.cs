/*
 * Builds the single ServiceCommunicationException type that the service wrappers throw, choosing
 * the message by exception type. SOAP faults get their fault code prefixed,
 * InvalidOperationException messages are searched for an HTML title, and anything else keeps its
 * message. The original exception is passed along each time.
 */
using System;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;

namespace WeltaZo.Web.Core.Engine
{
    public sealed class ServiceCommunicationExceptionConverter
    {
        /// <summary>
        /// Only static members are used, and the private constructor blocks creating instances.
        /// </summary>
        private ServiceCommunicationExceptionConverter()
        {
        }

        static ServiceCommunicationExceptionConverter()
        { 
        
        }

        public static ServiceCommunicationException Convert(Exception ex)
        {
            if (ex is SoapException)
            {
                return ConvertFromSoapException(ex as SoapException);
            }
            else if (ex is System.InvalidOperationException)
            {
                return ConvertFromInvalidOperationException(ex as System.InvalidOperationException);
            }
            else
            {
                return ConvertFromException(ex);
            }
        }

        private static ServiceCommunicationException ConvertFromSoapException(SoapException ex)
        {
            return new ServiceCommunicationException(ex.Code.Namespace + "." + ex.Code.Name + ":" + ex.Message, ex);
        }

        private static ServiceCommunicationException ConvertFromInvalidOperationException(System.InvalidOperationException ex)
        {
            var message = "Service Communication Error";

            // The match is case-sensitive and runs without RegexOptions.Singleline, so the title
            // must be lower-case and on one line of the message, as in a plain HTML error page.
            var match = Regex.Match(ex.Message, @"<title>(.*)</title>");
            if (match != null && match.Groups != null && match.Groups.Count >= 2)
            {
                message = match.Groups[1].Value;
            }

            return new ServiceCommunicationException(message, ex);
        }
        
        private static ServiceCommunicationException ConvertFromException(Exception ex)
        {
            return new ServiceCommunicationException(ex.Message, ex);
        }

    }

}
