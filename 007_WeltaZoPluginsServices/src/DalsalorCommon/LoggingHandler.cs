/*
 * Optionally writes each HTTP request and response passing through an HttpClient to a daily text
 * file under the application's Log\DalsalorApi folder. When IsEnabled is false it forwards the
 * call untouched. Otherwise it collects headers and bodies into one text block, masks the
 * Authorization parameter, and appends the block once the response has arrived. XavClient sets
 * IsEnabled from its settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WeltaZo.Plugins.Services.DalsalorCommon
{
    internal class LoggingHandler : DelegatingHandler
    {
        /// <summary>
        /// Static so that every handler instance in the process shares one lock for appending.
        /// </summary>
        static readonly object fileLock = new object();
        public LoggingHandler(HttpMessageHandler innerHandler) : base(innerHandler) { }

        public bool IsEnabled { get; set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!this.IsEnabled)
            {
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }

            var buffer = new StringBuilder();
            buffer.AppendLine(new string('-', 35));
            buffer.AppendFormat("{0}  Request {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), Environment.NewLine);
            buffer.AppendLine(new string('-', 35));
            // The request text includes its headers; the credential part of the Authorization
            // header, whether a bearer token or a Basic value, is replaced with "***".
            var requestText = request.ToString();
            var authorization = request.Headers.Authorization;
            if (authorization != null && !string.IsNullOrEmpty(authorization.Parameter))
            {
                requestText = requestText.Replace(authorization.Parameter, "***");
            }
            buffer.AppendLine(requestText);
            if (request.Content != null)
            {
                buffer.Append(await request.Content.ReadAsStringAsync());
                buffer.Append(Environment.NewLine);
            }
            buffer.AppendLine();

            // If the send throws, nothing is logged for this request.
            var response = await base.SendAsync(request, cancellationToken);

            buffer.AppendLine(new string('-', 35));
            buffer.AppendFormat("{0}  Response {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), Environment.NewLine);
            buffer.AppendLine(new string('-', 35));
            buffer.AppendLine(response.ToString());

            if (response.Content != null)
            {
                buffer.Append(await response.Content.ReadAsStringAsync());
                buffer.Append(Environment.NewLine);
            }
            buffer.AppendLine();

            // Written only after the whole response body has been read into the buffer.
            Log(this.LogFile, buffer.ToString());

            return response;
        }

        private FileInfo LogFile
        {
            get
            {
                // One file per day of the year, for example 045.dalsalor.log for Feb 14. Files from
                // earlier years with the same number get appended to.
                string fileName = string.Format("{0:000}.dalsalor.log", DateTime.Today.DayOfYear);
                // Example: on 31 December of a leap year the file is
                // Log\DalsalorApi\366.dalsalor.log under the application base directory.
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\DalsalorApi"), fileName));
            }
        }

        private static void Log(FileInfo logFileInfo, string rawMessage)
        {
            lock (fileLock)
            {
                // Creates the folder on the first write.
                if (!logFileInfo.Directory.Exists)
                {
                    System.IO.Directory.CreateDirectory(logFileInfo.Directory.FullName);
                }
                File.AppendAllText(logFileInfo.FullName, rawMessage);
            }
        }
    }
}
