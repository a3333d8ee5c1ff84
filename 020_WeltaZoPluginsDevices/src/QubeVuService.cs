/*
 * Client for the device's HTTP web service. Each public async method posts its arguments as form
 * fields to an operation path and returns the XML reply deserialized into that operation's type.
 * Every call goes through QVWSCallAsync, which builds the URL from IpAddress, sends the POST,
 * rejects empty replies and passes the text to DeserializeResponseToType. An instance keeps only
 * the host string and creates a new HttpClient for each call, so calls share no connection state.
 * Failures surface as exceptions, which callers such as DeviceReader must catch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace WeltaZo.Plugins.Devices
{
    public class QubeVuService
    {
        private const string DEFAULT_IP = "169.254.1.1";
        private const string DEFAULT_QVSERVICE_URL_PROTOCOL = "http://";
        private const string DEFAULT_QVSERVICE_URL_PATH = "/WebServices/QubeVuService";

        private string _ipAddress = DEFAULT_IP;

        public QubeVuService(string ipOrHost)
        {
            IpAddress = ipOrHost;
        }

        /// <summary>
        /// Read on every call to build the URL, so changing it sends later calls from the same
        /// instance to another host.
        /// </summary>
        public string IpAddress
        {
            get
            {
                return _ipAddress;
            }

            set
            {
                _ipAddress = value;
            }
        }

        /// <summary>
        /// Each operation sends its arguments as form fields under the names the service expects.
        /// The cast holds because an XmlSerializer built for the requested type returns an object
        /// of that type.
        /// </summary>
        public async Task<QVServiceResponse> RestartAsync(string restartMode)
        {
            KeyValuePair<string, string>[] parameters =
            {
                new KeyValuePair<string, string>("restartMode", restartMode)
            };

            return (QVServiceResponse)await QVWSCallAsync("/Restart", typeof(QVServiceResponse), parameters);
        }

        /// <summary>
        /// Sends an empty form body; DeviceReader gets its dimensions and weight from this call's
        /// CapturedData.
        /// </summary>
        public async Task<QVStatus> StatusAsync()
        {
            return (QVStatus)await QVWSCallAsync("/Status", typeof(QVStatus));
        }

        /// <summary>
        /// captureParameters defaults to an empty string, which is still sent as an empty field.
        /// </summary>
        public async Task<QVServiceResponse> CaptureAsync(string captureDefinitionName, string captureParameters = "")
        {
            KeyValuePair<string, string>[] parameters =
            {
                new KeyValuePair<string, string>("captureDefinitionName", captureDefinitionName),
                new KeyValuePair<string, string>("captureParameters", captureParameters)
            };

            return (QVServiceResponse)await QVWSCallAsync("/Capture", typeof(QVServiceResponse), parameters);
        }

        public async Task<QVCaptureDefinitionList> CaptureDefinitionListAsync(string filter)
        {
            KeyValuePair<string, string>[] parameters =
            {
                new KeyValuePair<string, string>("filter", filter)
            };

            return (QVCaptureDefinitionList)await QVWSCallAsync("/CaptureDefinitionList", typeof(QVCaptureDefinitionList), parameters);
        }

        public async Task<QVServiceResponse> CreateCaptureDefinitionAsync(string name, string definitionString)
        {
            KeyValuePair<string, string>[] parameters =
            {
                new KeyValuePair<string, string>("name", name),
                new KeyValuePair<string, string>("definitionString", definitionString)
            };

            return (QVServiceResponse)await QVWSCallAsync("/CreateCaptureDefinition", typeof(QVServiceResponse), parameters);
        }

        public async Task<CaptureDefinitionDetail> GetCaptureDefinitionAsync(string name)
        {
            KeyValuePair<string, string>[] parameters =
            {
                new KeyValuePair<string, string>("name", name)
            };

            return (CaptureDefinitionDetail)await QVWSCallAsync("/GetCaptureDefinition", typeof(CaptureDefinitionDetail), parameters);
        }

        public async Task<QVServiceResponse> DeleteCaptureDefinitionAsync(string name)
        {
            KeyValuePair<string, string>[] parameters =
            {
                new KeyValuePair<string, string>("name", name)
            };

            return (QVServiceResponse)await QVWSCallAsync("/DeleteCaptureDefinition", typeof(QVServiceResponse), parameters);
        }

        public async Task<QVServiceResponse> SetZeroHeightAsync(string usingCalibrationObject)
        {
            KeyValuePair<string, string>[] parameters =
            {
                new KeyValuePair<string, string>("usingCalibrationObject", usingCalibrationObject)
            };

            return (QVServiceResponse)await QVWSCallAsync("/SetZeroHeight", typeof(QVServiceResponse), parameters);
        }

        public async Task<QVDeviceInfo> DeviceInfoAsync()
        {
            return (QVDeviceInfo)await QVWSCallAsync("/DeviceInfo", typeof(QVDeviceInfo));
        }

        public async Task<QVSystemTime> GetSystemTimeAsync(string format)
        {
            KeyValuePair<string, string>[] parameters =
            {
                new KeyValuePair<string, string>("format", format)
            };

            return (QVSystemTime)await QVWSCallAsync("/GetSystemTime", typeof(QVSystemTime), parameters);
        }

        public async Task<QVServiceResponse> SetSystemTimeAsync(string time, string timezone)
        {
            KeyValuePair<string, string>[] parameters =
            {
                new KeyValuePair<string, string>("time", time),
                new KeyValuePair<string, string>("timezone", timezone)
            };

            return (QVServiceResponse)await QVWSCallAsync("/SetSystemTime", typeof(QVServiceResponse), parameters);
        }

        private async Task<object> QVWSCallAsync(
            string url,
            Type responseType,
            KeyValuePair<string, string>[] postParameters = null)
        {
            string responseBodyAsText;
                                    
            Uri qvWsUrl = new Uri(DEFAULT_QVSERVICE_URL_PROTOCOL + IpAddress + DEFAULT_QVSERVICE_URL_PATH + url);

            //Create POST parameters
            if (postParameters == null)
                postParameters = new KeyValuePair<string, string>[] { };

            // Operations without arguments still post an empty form body; the Content-Type header
            // is replaced so that it carries a UTF-8 charset.
            FormUrlEncodedContent content = new FormUrlEncodedContent(postParameters);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            content.Headers.ContentType.CharSet = "UTF-8";            

            // The client and the response are disposed once the body text is read. The HTTP status
            // code is not checked, so any body that comes back goes on to deserialization.
            using (var MyHttpClient = new HttpClient())
            {
                using (var response = await MyHttpClient.PostAsync(qvWsUrl, content))
                {
                    responseBodyAsText = await response.Content.ReadAsStringAsync();
                }
            }

            // An empty or whitespace-only body becomes an exception naming the operation path, so
            // this method never returns null for such replies.
            if (String.IsNullOrWhiteSpace(responseBodyAsText.Trim()))
                throw new Exception("QubeVu WS call " + url + " error: empty response received.");

            return DeserializeResponseToType(responseBodyAsText.Trim(), responseType);
        }

        private object DeserializeResponseToType(string responseBodyAsText, Type responseType)
        {
            object result;

            if (String.IsNullOrWhiteSpace(responseBodyAsText))
                return null;

            // DTD declarations are skipped and no resolver is set, so reading the reply never
            // fetches external resources named in it.
            var readerSettings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null
            };

            var xs = new XmlSerializer(responseType);

            #pragma warning disable CA3075
            using (var sr = new StringReader(responseBodyAsText))
            {
                using (var reader = XmlReader.Create(sr, readerSettings))
                {
                    try
                    {
                        // Deserialize throws when the root element does not match responseType's
                        // XML mapping; that failure and any other are rethrown wrapped, with the
                        // original as the inner exception.
                        result = xs.Deserialize(reader);
                        var conv = Convert.ChangeType(result, responseType);
                    }
                    catch (Exception xcp)
                    {
                        throw new Exception("QubeVu HTTP response deserialization error.", xcp);
                    }
                }
            }

            return result;
        }
    }
}
