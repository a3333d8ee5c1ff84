/*
 * Calls a remote policy-validation service over HTTP and wraps whatever it answers in an
 * AssurantValidationResult. ValidatePolicy builds the URL with CreateTransaction from the endpoint
 * and the request's query string. It then sends an empty POST and parses either the success body
 * or the body carried by a WebException. Other exceptions and a missing response become Error
 * results with a reason.
 */
using System;
using System.Net;
using System.IO;

namespace WeltaZo.Web.Extensions
{
    public class AssurantAgent
    {
        public AssurantAgent()
        { }

        public AssurantValidationResult ValidatePolicy(AssurantValidatePolicyRequest request)
        {
            // The request data travels only in the URL query, so the body is empty and
            // ContentLength is set to 0.
            var r = (HttpWebRequest)HttpWebRequest.Create(CreateTransaction(AssurantEndpoints.ValidationEndpoint, request.ToQueryString()));
            r.Method = "POST";
            r.ContentType = "text/xml;charset=\"utf-8\"";
            r.Accept = "text/xml";
            r.ContentLength = 0;
            try
            {
                using (WebResponse wr = r.GetResponse())
                {
                    if (wr != null)
                    {
                        using (StreamReader sr = new StreamReader(wr.GetResponseStream()))
                        {
                            return new AssurantValidationResult(sr.ReadToEnd());
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // An HTTP error status arrives as a WebException that may still carry a response
                // body; that body is parsed the same way as a success.
                if (ex.Response != null)
                {
                    using (StreamReader sr = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        return new AssurantValidationResult(sr.ReadToEnd());
                    }
                }
            }
            catch (Exception ex)
            {
                return new AssurantValidationResult { ResponseCode = ResponseCode.Error, Reason = ex.Message };
            }

            // Reached when no earlier path returned, such as a WebException with no response body;
            // the caller gets a result object rather than an exception.
            return new AssurantValidationResult { ResponseCode = ResponseCode.Error, Reason = "Failed to retrieve response." };
        }

        protected string CreateTransaction(string endpoint, string requestString)
        {
            // Setting Query on the UriBuilder replaces any query already present on the endpoint
            // with requestString.
            var uriBuilder = new UriBuilder(endpoint) { Query = requestString };
            return uriBuilder.ToString();
        }
    }
}
