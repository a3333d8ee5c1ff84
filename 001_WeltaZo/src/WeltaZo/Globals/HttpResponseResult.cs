/*
 * Holds an HTTP status code together with the response body as plain text.
 */
using System.Net;

namespace WeltaZo.Globals
{
    internal class HttpResponseResult
    {
        public HttpStatusCode StatusCode { get; set; }
        public string Content { get; set; }
    }
}
