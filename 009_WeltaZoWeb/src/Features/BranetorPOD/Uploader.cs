/*
 * Posts close data to the configured Branetor URL as a multipart form with a bearer token, and
 * offers a blocking wrapper for synchronous callers.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using static WeltaZo.Web.Features.BranetorPOD.BranetorPODSettingsHelper;

namespace WeltaZo.Web.Features.BranetorPOD {
    internal class Uploader {
        private readonly BranetorPODSetting branetorPODSetting;
        public Uploader(BranetorPODSetting setting) {
            if(setting == null) {
                throw new ArgumentNullException("branetorPODSetting");
            }
            branetorPODSetting = setting;
        }

        static Uploader() {
            // Runs once per app domain before first use and changes process-wide
            // ServicePointManager settings, adding TLS 1.2 and 1.3 to the allowed protocols.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            ServicePointManager.UseNagleAlgorithm = false;
            ServicePointManager.Expect100Continue = false;
        }
        public HttpResponseMessage DoUploadSync(MemoryStream stream, string fileName) {
            // The async call runs on a thread-pool thread, so its awaits do not need the caller's
            // synchronization context while Wait blocks; a failure surfaces from Wait as an
            // AggregateException.
            var t = Task.Run(() => {
                return DoUploadAsync(stream, fileName);
            });
            t.Wait();

            return t.Result;
        }

        public async Task<HttpResponseMessage> DoUploadAsync(MemoryStream stream, string fileName) {
            var url = $"{branetorPODSetting.BranetorUrl}?project={branetorPODSetting.ProjectID}";

            var handler = new LoggingHandler(new HttpClientHandler()) { IsEnabled = branetorPODSetting.LogEnabled };
            using(HttpClient client = new HttpClient(handler)) {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", branetorPODSetting.Token);
                using(var content = new MultipartFormDataContent()) {
                    // The form part is named "pod" and carries the given file name; the stream is
                    // read from its current position, so callers must rewind it first.
                    content.Add(new StreamContent(stream), "pod", fileName);
                    return await client.PostAsync(url, content);
                }
            }
        }
    }
}
