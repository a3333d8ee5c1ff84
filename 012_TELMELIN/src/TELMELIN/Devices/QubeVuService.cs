/*
 * Wraps a device web service reached over plain HTTP, with one public async method per remote
 * operation. Each method passes an operation path, the expected result type and optional form
 * fields to QVWSCallAsync. That helper builds the URL from IpAddress, POSTs the fields as a form
 * body, reads the reply as text and hands it to DeserializeResponseToType, which turns the XML
 * into the requested type. The only shared state is the address, which is read again on every
 * call, so changing IpAddress redirects later calls.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace TELMELIN.Devices
{
    // WebService interface to interact with LMI Qube-vu M4

    public class QubeVuService
    {
        private string _ipAddress = DEFAULT_IP;
        private const string DEFAULT_IP = "169.254.1.1";
        private const string DEFAULT_QVSERVICE_URL_PROTOCOL = "http://";
        private const string DEFAULT_QVSERVICE_URL_PATH = "/WebServices/QubeVuService";

        /// <summary>
        /// Stores the host as given, with no format check; a bad value only fails when the next
        /// call builds its Uri.
        /// </summary>
        public QubeVuService(string ipOrHost)
        {
            this.IpAddress = ipOrHost;
        }

        public string IpAddress { get => _ipAddress; set => _ipAddress = value; }

        /// <summary>
        /// The restart mode is sent as the form field "restartMode" exactly as passed; its allowed
        /// values are defined by the device.
        /// </summary>
        public async Task<QVServiceResponse> RestartAsync(string restartMode)
        {
            return (QVServiceResponse)await QVWSCallAsync("/Restart", typeof(QVServiceResponse), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("restartMode", restartMode)
            });
        }

        /// <summary>
        /// Takes no parameters, so the POST carries an empty form body.
        /// </summary>
        public async Task<QVStatus> StatusAsync()
        {
            return (QVStatus)await QVWSCallAsync("/Status", typeof(QVStatus));
        }

        /// <summary>
        /// When captureParameters is left out, the field is still sent, but empty:
        /// CaptureAsync("def1") posts "captureDefinitionName=def1&amp;captureParameters=".
        /// </summary>
        public async Task<QVServiceResponse> CaptureAsync(string captureDefinitionName, string captureParameters = "")
        {
            return (QVServiceResponse)await QVWSCallAsync("/Capture", typeof(QVServiceResponse), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("captureDefinitionName", captureDefinitionName),
                new KeyValuePair<string, string>("captureParameters", captureParameters)
            });
        }

        public async Task<QVServiceResponse> SetZeroHeightAsync(string usingCalibrationObject)
        {
            return (QVServiceResponse)await QVWSCallAsync("/SetZeroHeight", typeof(QVServiceResponse), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("usingCalibrationObject", usingCalibrationObject)
            });
        }

        public async Task<QVCaptureDefinitionList> CaptureDefinitionListAsync(string filter)
        {
            return (QVCaptureDefinitionList)await QVWSCallAsync("/CaptureDefinitionList", typeof(QVCaptureDefinitionList), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("filter", filter)
            });
        }

        public async Task<QVServiceResponse> CreateCaptureDefinitionAsync(string name, string definitionString)
        {
            return (QVServiceResponse)await QVWSCallAsync("/CreateCaptureDefinition", typeof(QVServiceResponse), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("name", name),
                new KeyValuePair<string, string>("definitionString", definitionString)
            });
        }

        public async Task<CaptureDefinitionDetail> GetCaptureDefinitionAsync(string name)
        {
            return (CaptureDefinitionDetail)await QVWSCallAsync("/GetCaptureDefinition", typeof(CaptureDefinitionDetail), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("name", name)
            });
        }

        public async Task<QVServiceResponse> DeleteCaptureDefinitionAsync(string name)
        {
            return (QVServiceResponse)await QVWSCallAsync("/DeleteCaptureDefinition", typeof(QVServiceResponse), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("name", name)
            });
        }

        public async Task<QVDeviceInfo> DeviceInfoAsync()
        {
            return (QVDeviceInfo)await QVWSCallAsync("/DeviceInfo", typeof(QVDeviceInfo));
        }

        public async Task<QVSystemTime> GetSystemTimeAsync(string format)
        {
            return (QVSystemTime)await QVWSCallAsync("/GetSystemTime", typeof(QVSystemTime), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("format", format)
            });
        }

        public async Task<QVServiceResponse> SetSystemTimeAsync(string time, string timezone)
        {
            return (QVServiceResponse)await QVWSCallAsync("/SetSystemTime", typeof(QVServiceResponse), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("time", time),
                new KeyValuePair<string, string>("timezone", timezone)
            });
        }

        /// <summary>
        /// Casting the returned object in each public method relies on responseType matching that
        /// method's return type.
        /// </summary>
        private async Task<object> QVWSCallAsync(string url, Type responseType, KeyValuePair<string, string>[] postParameters = null)
        {
            Uri qvServiceURI = new Uri(DEFAULT_QVSERVICE_URL_PROTOCOL + this.IpAddress + DEFAULT_QVSERVICE_URL_PATH + url);

            if (postParameters == null)
            {
                // FormUrlEncodedContent rejects a null collection, so calls without fields get an
                // empty array and post an empty body.
                postParameters = new KeyValuePair<string, string>[] { };
            }

            FormUrlEncodedContent postParameterContent = new FormUrlEncodedContent(postParameters);
            // Replaces the content type that FormUrlEncodedContent already set, so that the header
            // can carry an explicit UTF-8 charset parameter.
            postParameterContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            postParameterContent.Headers.ContentType.CharSet = "UTF-8";

            string responseBodyAsText;

            // Each call creates and disposes its own HttpClient, so calls share no connection
            // state.
            using (HttpClient httpClient = new HttpClient())
            {
                // The HTTP status code is not checked; an error reply with a body still goes on to
                // deserialization and fails there instead.
                using (HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(qvServiceURI, postParameterContent))
                {
                    responseBodyAsText = await httpResponseMessage.Content.ReadAsStringAsync();
                }
            }

            // The body is trimmed so that a reply made only of whitespace counts as empty and
            // throws below instead of reaching the XML parser.
            string returnValue = responseBodyAsText.Trim();

            if (string.IsNullOrWhiteSpace(returnValue))
            {
                throw new Exception("QubeVu WS call " + url + " error: empty response received.");
            }
            else
            {
                return DeserializeResponseToType(returnValue, responseType);
            }
        }

        /// <summary>
        /// Returns null for a blank body; otherwise the body must be XML whose root matches what
        /// XmlSerializer expects for responseType.
        /// </summary>
        private object DeserializeResponseToType(string responseBodyAsText, Type responseType)
        {
            object returnValue = null;

            if (string.IsNullOrWhiteSpace(responseBodyAsText))
            {
                // just return null
            }
            else
            {
                // DTDs are ignored and no resolver is set, so the parser does not fetch external
                // resources named in the reply.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                // A new serializer is built for the requested type on every call.
                XmlSerializer serializer = new XmlSerializer(responseType);

                using (System.IO.StringReader readerText = new System.IO.StringReader(responseBodyAsText))
                {
                    using (XmlReader readerXML = XmlReader.Create(readerText, settings))
                    {
                        try
                        {
                            returnValue = serializer.Deserialize(readerXML);
                            Convert.ChangeType(returnValue, responseType);
                        }
                        catch (Exception exc)
                        {
                            // Any parse or mapping failure is wrapped, so callers see one
                            // exception type and the original cause stays in InnerException.
                            throw new Exception("QubeVu HTTP response deserialization error.", exc);
                        }
                    }
                }
            }

            return returnValue;
        }
    }
}
