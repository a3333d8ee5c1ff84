/*
 * Posts an XML-serialized request object to the provider's service URI and wraps the text reply in
 * a DhlResponse. Send serializes the request with XmlHelper and logs it through DhlMessageLog. It
 * then hands the string to WriteRequest, which rewrites the root element with a req prefix before
 * writing it to the request stream. The reply body is read whole, logged and returned. Dispose
 * only records that it has run.
 */
namespace dfx
{
    using System;
    using System.IO;
    using System.Net;
    using System.Xml;
    using WeltaZo.Integration.DataObjects.Management;

    internal class DhlHttpClient : IDisposable
    {
        private bool disposed;

        private readonly WeltaZo.Carrier.Dhl.DhlProvider  credentials;

        public DhlHttpClient(WeltaZo.Carrier.Dhl.DhlProvider credentials)
        {
            this.credentials = credentials;
        }

        public DhlResponse Send<T>(T request)
        {
            // The endpoint comes from the ServiceUri of the provider given to the constructor, so
            // every call on one client goes to the same address.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(credentials.ServiceUri);
            webRequest.ContentType = "text/xml;charset=\"utf-8\"";
            webRequest.Accept = "text/xml";
            webRequest.Method = "POST";

            using (var write = webRequest.GetRequestStream())
            {
                var serializedContent = XmlHelper.Serialize<T>(request);
                DhlMessageLog.LogRequest(serializedContent);
                WriteRequest(serializedContent, webRequest);
            }

            // GetResponse blocks until the server replies, and the whole body is read into one
            // string before it is logged and wrapped.
            using (WebResponse response = webRequest.GetResponse())
            {
                using (Stream responseStream = response.GetResponseStream())
                {
                    using (var reader = new StreamReader(responseStream))
                    {
                        var result = reader.ReadToEnd();
                        DhlMessageLog.LogResponse(result);
                        return new DhlResponse(result);
                    }
                }
            }
        }

        private void WriteRequest(string xml, HttpWebRequest webRequest)
        {
            // With no request object there is nowhere to write, so the method returns without
            // sending a body.
            if (webRequest == null)
            {
                return;
            }

            using (var requestStream = webRequest.GetRequestStream())
            {
                // With XmlResolver set to null, external resources referenced by the XML are not
                // resolved while loading.
                var doc = new System.Xml.XmlDocument() { XmlResolver = null };
                doc.LoadXml(xml);
                // Copies the root's default namespace into an xmlns:req declaration and then gives
                // the root the req prefix, so the element keeps its namespace URI but is written
                // with a prefix; for example, a root carrying xmlns="X" gets xmlns:req="X" and is
                // written as req:Name.
                doc.DocumentElement.SetAttribute("xmlns:req", doc.DocumentElement.GetAttribute("xmlns"));
                doc.DocumentElement.Prefix = "req";

                using (var sw = new StringWriter())
                {
                    using (var writer = new XmlTextWriter(sw))
                    {
                        doc.WriteTo(writer);

                        using (var writerStream = new StreamWriter(requestStream))
                        {
                            writerStream.Write(sw.ToString());
                            return;
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // A second call returns at once; apart from setting the flag, no resource is released
            // here.
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;
        }

        ~DhlHttpClient()
        {
            this.Dispose(false);
        }
    }
}
