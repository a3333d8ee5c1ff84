/*
 * Writes one text file per HTTP request or response into a Log folder under the application base
 * directory. Each file is named with the current time to the millisecond. Each public overload
 * returns at once for a null request or response. Otherwise it builds a plain-text dump only when
 * LoggingEnabled is true, then passes it to the private writer. The writer creates the folder when
 * needed and writes while holding a lock shared by every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace WeltaZo.Carrier.Dlv.Logging
{
    internal class DlvWebLogger
    {
        /// <summary>
        /// Every public Log overload checks this gate. The getter returns false, so as written
        /// those overloads build nothing and write no file.
        /// </summary>
        public static bool LoggingEnabled
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Shared by every write, so directory creation and file writes from different threads do
        /// not interleave.
        /// </summary>
        private static readonly object syncRoot = new object();

        private static FileInfo RequestLogFile
        {
            get
            {
                // Built anew on each read, so each log call gets a name from the current local
                // time in yyyyMMddHHmmssfff form.
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"),
                                                 string.Format("DlvLog{0}Request.log", DateTime.Now.ToString("yyyyMMddHHmmssfff"))));
            }
        }
        private static FileInfo ResponseLogFile
        {
            get
            {
                // Same naming scheme as the request file, with a Response suffix.
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"),
                                                 string.Format("DlvLog{0}Response.log", DateTime.Now.ToString("yyyyMMddHHmmssfff"))));
            }
        }
        public static void Log(HttpWebRequest request)
        {
            // Logs the request with empty data.
            Log(request, string.Empty);
        }
        public static void Log(HttpWebRequest request, string data)
        {
            if (request == null)
            {
                return;
            }
            if (LoggingEnabled)
            {
                StringBuilder logMessage = new StringBuilder();
                logMessage.AppendFormat("Web Request{0}", Environment.NewLine);
                logMessage.AppendFormat("Host: {0}{1}", request.Host, Environment.NewLine);
                logMessage.AppendFormat("Method: {0}{1}", request.Method, Environment.NewLine);
                logMessage.AppendFormat("Uri: {0}{1}", request.RequestUri, Environment.NewLine);
                logMessage.AppendFormat("Content-Type: {0}{1}", request.ContentType, Environment.NewLine);
                logMessage.AppendFormat("Accept: {0}{1}", request.Accept, Environment.NewLine);

                List<string> headers = new List<string>();
                foreach (string key in request.Headers.AllKeys)
                {
                    string value = request.Headers[key];
                    // Only an exact, case-sensitive "Api-Key" header has its value replaced by
                    // asterisks before it is written.
                    if (key == "Api-Key")
                    {
                        value = "**********";
                    }
                    headers.Add(string.Format("Header: Key={0}; Value={1}", key, value));
                }
                // Headers are joined one per line; with no headers this adds only a line break.
                logMessage.AppendFormat("{0}{1}", string.Join(Environment.NewLine, headers), Environment.NewLine);

                logMessage.AppendFormat("Data: {0}", data);
                Log(RequestLogFile, logMessage.ToString());
            }
        }
        public static void Log(WebResponse response)
        {
            // Logs the response with empty data.
            Log(response, string.Empty);
        }
        public static void Log(WebResponse response, string data)
        {
            if (response == null)
            {
                return;
            }
            if (LoggingEnabled)
            {
                StringBuilder logMessage = new StringBuilder();
                logMessage.AppendFormat("Web Response{0}", Environment.NewLine);

                // Server, method and status exist only on HTTP responses; other WebResponse types
                // skip these lines.
                HttpWebResponse httpWebResponse = response as HttpWebResponse;
                if (httpWebResponse != null)
                {
                    logMessage.AppendFormat("Server: {0}{1}", httpWebResponse.Server, Environment.NewLine);
                    logMessage.AppendFormat("Method: {0}{1}", httpWebResponse.Method, Environment.NewLine);
                    // The status is written as number and name, for example "404 NotFound".
                    logMessage.AppendFormat("Status Code: {0} {1}{2}", (int)httpWebResponse.StatusCode, httpWebResponse.StatusCode.ToString(), Environment.NewLine);
                }

                logMessage.AppendFormat("Uri: {0}{1}", response.ResponseUri, Environment.NewLine);
                logMessage.AppendFormat("Content-Type: {0}{1}", response.ContentType, Environment.NewLine);

                List<string> headers = new List<string>();
                foreach (string key in response.Headers.AllKeys)
                {
                    headers.Add(string.Format("Header: Key={0}; Value={1}", key, response.Headers[key]));
                }
                logMessage.AppendFormat("{0}{1}", string.Join(Environment.NewLine, headers), Environment.NewLine);

                logMessage.AppendFormat("Data: {0}", data);
                Log(ResponseLogFile, logMessage.ToString());
            }
        }
        private static void Log(FileInfo logFileInfo, string rawMessage)
        {
            lock (syncRoot)
            {
                // Creates the Log folder on first use; CreateDirectory also creates any missing
                // parent folders.
                if (!logFileInfo.Directory.Exists)
                {
                    Directory.CreateDirectory(logFileInfo.Directory.FullName);
                }
                // WriteAllText creates the file, or replaces the contents of an existing file with
                // the same name.
                File.WriteAllText(logFileInfo.FullName, rawMessage);
            }
        }
    }
}
