using System.Net;

namespace WeltaZo.Integration
{
    /// <summary>
    /// The carriers' activity log: each request sent and response read, one entry a message, in
    /// the application's log.
    /// </summary>
    internal static class ActivityLogging
    {
    internal static class Log
    {
        public static void Shipping(HttpWebRequest request)
        {
            Shipping(request, null);
        }

        public static void Shipping(HttpWebRequest request, string body)
        {
            Write(string.Format("{0} {1} {2}", request.Method, request.RequestUri, body));
        }

        public static void Shipping(WebResponse response, string body)
        {
            var http = response as HttpWebResponse;
            Write(string.Format("{0} {1} {2}", http == null ? string.Empty : ((int)http.StatusCode).ToString(), response.ResponseUri, body));
        }

        private static void Write(string message)
        {
            new Resources.Logging.SimpleLogging().Log(message);
        }
    }
    }
}
