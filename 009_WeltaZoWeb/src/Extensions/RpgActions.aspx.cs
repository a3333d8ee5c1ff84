/*
 * Receives XML requests over HTTP, picks an action from the "action" query value, and passes the
 * raw body to the matching RpgService method. Each request and response is flattened to one line
 * and appended to a day-numbered log under Log\Rpg, with a static lock serializing writes. Any
 * exception, including a failed log write, is logged through TransactionExceptionLogger and
 * answered with a generic error XML.
 */
using System;
using System.Xml.Linq;
using System.Xml;
using System.Text;
using System.IO;
using System.Web;

using WeltaZo.Web.Support;
using WeltaZo.Web.Extensions.RpgActionServices;

namespace WeltaZo.Web.Extensions
{
    public partial class RpgActions : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so one lock covers every request in this application domain.
        /// </summary>
        private static readonly object fileLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string body = null;

                using (StreamReader sr = new StreamReader(Request.InputStream))
                {
                    body = sr.ReadToEnd();
                }

                // Logging happens before dispatch: if the log write throws, the action never runs
                // and the catch sends the error response.
                LogRequest(Request.QueryString.ToString(), body);

                var action = GetAction(Request.QueryString);

                // Stays empty for any enum value that no case handles.
                string responseXml = "";

                switch (action)
                {
                    case RpgService.ActionTypes.Ship:
                        responseXml = RpgService.DoShip(body);
                        break;
                    case RpgService.ActionTypes.Rate:
                        responseXml = RpgService.DoRate(body);
                        break;
                    case RpgService.ActionTypes.Print:
                        responseXml = RpgService.DoPrint(body);
                        break;
                    case RpgService.ActionTypes.Void:
                        responseXml = RpgService.DoVoid(body);
                        break;
                    case RpgService.ActionTypes.NotValid:
                        responseXml = RpgService.ErrorResponse("Action is not valid.");
                        break;
                }

                LogResponse(responseXml);

                ReturnResponse(responseXml);
            }
            catch (Exception ex)
            {
                TransactionExceptionLogger exLogger = new TransactionExceptionLogger();
                exLogger.Log(new TransactionException(ex));

                // The error response skips LogResponse, so for a failed transaction the log shows
                // the request but no reply.
                var errorResponse = RpgService.ErrorResponse("Unable to complete the transaction. Transaction failed.");
                ReturnResponse(errorResponse);
            }
        }

        private RpgService.ActionTypes GetAction(System.Collections.Specialized.NameValueCollection queryString)
        {

            // HasKeys is false for an empty query string; a missing, empty or blank action also
            // counts as not valid.
            if (!queryString.HasKeys() || string.IsNullOrWhiteSpace(queryString["action"]))
            {
                return RpgService.ActionTypes.NotValid;
            }

            var action = queryString["action"];

            // Matching ignores case but does not trim: action=SHIP gives Ship, while " ship" falls
            // through to NotValid.
            if (string.Compare(action, "ship", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return RpgService.ActionTypes.Ship;
            }

            if (string.Compare(action, "rate", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return RpgService.ActionTypes.Rate;
            }

            if (string.Compare(action, "print", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return RpgService.ActionTypes.Print;
            }

            if (string.Compare(action, "void", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return RpgService.ActionTypes.Void;
            }

            return RpgService.ActionTypes.NotValid;
        }

        private void LogRequest(string querystring, string body)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine(new string('-', 35));
            // The header line holds a timestamp to the millisecond, the word Request and the raw
            // query string, separated by two spaces.
            sb.AppendFormat("{0}  {1}  {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), "Request", querystring);
            sb.AppendLine();
            sb.AppendLine(LinearizeXmlContent(body));

            WriteLogToFile(sb.ToString());
        }

        private void LogResponse(string body)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(new string('-', 35));
            sb.AppendFormat("{0}  {1}  ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), "Response");
            sb.AppendLine();
            sb.AppendLine(LinearizeXmlContent(body));
            // Together with LogRequest, one exchange is written as a blank line, dashes, request
            // header and body, dashes, response header and body, then closing dashes.
            sb.AppendLine(new string('-', 35));

            WriteLogToFile(sb.ToString());
        }

        private void WriteLogToFile(string logMessage)
        {
            // The file is named by day of year in three digits, so day 32 writes
            // 032.rpgactions.log; the name repeats each year, so appends continue any existing
            // file with that number.
            var logFileName = string.Format("{0:000}.rpgactions.log", DateTime.Today.DayOfYear);
            var fi = new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\Rpg"), logFileName));

            lock (fileLock)
            {
                // The directory check and creation sit inside the lock, so two requests cannot
                // both attempt the first creation at once.
                if (!fi.Directory.Exists)
                {
                    Directory.CreateDirectory(fi.Directory.FullName);
                }

                File.AppendAllText(fi.FullName, logMessage);
            }
        }

        public static string LinearizeXmlContent(string xml)
        {

            // XDocument.Parse drops insignificant whitespace between elements, so indentation in
            // the input is not carried into the output.
            try
            {
                // Parse the XML
                var doc = XDocument.Parse(xml);

                // Create settings for output: no indentation, no XML declaration
                var settings = new XmlWriterSettings
                {
                    OmitXmlDeclaration = true,
                    Indent = false,
                    NewLineHandling = NewLineHandling.None
                };

                using (var sw = new StringWriter())
                using (var xw = XmlWriter.Create(sw, settings))
                {
                    // Save the document to the XmlWriter
                    doc.Save(xw);
                    // The StringWriter only receives the text once the XmlWriter flushes its
                    // buffer.
                    xw.Flush();

                    // Return the single-line XML string
                    return sw.ToString();
                }
            }
            catch
            {
                // Input that is not XML, or is empty or null, is returned as given and logged as
                // is.
                return xml;
            }
        }

        private void ReturnResponse(string content)
        {
            // Clears any headers and buffered output so only this XML reaches the caller.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            Response.AddHeader("Content-Type", "application/xml");
            Response.AddHeader("Cache-Control", "no-cache");
            Response.Write(content);
            Response.Flush();

            //Tell ASP.NET to skip the rest of the pipeline and immediately return to caller
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }
}
