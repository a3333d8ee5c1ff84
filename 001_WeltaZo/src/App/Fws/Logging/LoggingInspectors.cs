/*
 * Client message inspectors that write each outgoing request and incoming reply as an XML file
 * into a per-transaction log folder. The base class turns the message into a string, creates the
 * folder when needed and writes one file per message, using a name from an overridable hook. The
 * subclasses pick only their folder from LogPaths. The ship inspector builds names from the
 * message body and keeps a value between a request and its reply, so it depends on those two calls
 * alternating on one instance.
 */
using System;
using System.IO;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace App.Fws.Logging
{
    abstract class LoggingInspectorBase : IClientMessageInspector
    {
        FileInfo requestFile;
        FileInfo responseFile;
        protected readonly DirectoryInfo logDirectory;

        public LoggingInspectorBase(DirectoryInfo logFilePath) => logDirectory = logFilePath;

        public void AfterReceiveReply(ref Message reply, object correlationState) => LogFileResponse(reply.ToString());

        /// <summary>
        /// Returns null as the correlation state because these files are paired only by their
        /// names, not by state.
        /// </summary>
        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            LogFileRequest(request.ToString());
            return null;
        }

        /// <summary>
        /// Writes the message to '&lt;name&gt;_request.xml', where the name comes from
        /// GetRequestFileName; FileMode.Create replaces any file that has the same name.
        /// </summary>
        protected virtual void LogFileRequest(string message)
        {
            if (!logDirectory.Exists)
                Directory.CreateDirectory(logDirectory.FullName);

            requestFile = new FileInfo(Path.Combine(logDirectory.FullName, string.Format("{0}_request.xml", GetRequestFileName(message))));

            using (FileStream fileStream = new FileStream(requestFile.FullName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) {
                using (StreamWriter sw = new StreamWriter(fileStream)) {
                    sw.WriteLine(message);
                }
            }
        }

        /// <summary>
        /// Works like LogFileRequest with a '_response.xml' suffix and also takes its name from
        /// GetRequestFileName, so ShipLoggingInspector's parsing runs on replies as well.
        /// </summary>
        protected virtual void LogFileResponse(string message)
        {
            if (!logDirectory.Exists)
                Directory.CreateDirectory(logDirectory.FullName);

            responseFile = new FileInfo(Path.Combine(logDirectory.FullName, string.Format("{0}_response.xml", GetRequestFileName(message))));

            using (FileStream fileStream = new FileStream(responseFile.FullName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) {
                using (StreamWriter sw = new StreamWriter(fileStream)) {
                    sw.WriteLine(message);
                }
            }
        }

        protected virtual string GetRequestFileName(string message) => GetDefaultFileName();

        protected virtual string GetResponseFileName(string message) => GetDefaultFileName();

        /// <summary>
        /// The default name is the yyyyMMdd date, an underscore and a new random name from
        /// Path.GetRandomFileName, so the request and reply files of one call share only the date.
        /// </summary>
        protected virtual string GetDefaultFileName() => string.Format("{0}_{1}", DateTime.Now.ToString("yyyyMMdd"), Path.GetRandomFileName());
    }

    class RegistrationLoggingInspector : LoggingInspectorBase
    {
        public RegistrationLoggingInspector() : base(LogPaths.RegistrationLogDirectory) { }
    }

    class RateLoggingInspector : LoggingInspectorBase
    {
        public RateLoggingInspector() : base(LogPaths.RateLogDirectory) { }
    }

    class ShipLoggingInspector : LoggingInspectorBase
    {
        /// <summary>
        /// Set while a request is named and cleared while the next reply is named, so both files
        /// end with the same value.
        /// </summary>
        string trackingNumber;
        public ShipLoggingInspector() : base(LogPaths.ShipLogDirectory) { }

        protected override string GetRequestFileName(string message) => ParseMessage(message);

        protected override string GetResponseFileName(string message) => ParseMessage(message);

        /// <summary>
        /// Loads the message as XML with external resolution turned off and uses the first
        /// CustomerTransactionId that has text. When trackingNumber is empty, as on a request, the
        /// SequenceNumber is looked up and stored; when it is set, as on the reply, the stored
        /// value is used and then cleared. For example, id T1 with sequence 1 gives 'T1_1' for both
        /// files. A parse error or a missing id falls back to the default name.
        /// </summary>
        string ParseMessage(string message)
        {
            try {
                var doc = new XmlDocument() { XmlResolver = null };
                doc.LoadXml(message);

                XmlNodeList list = doc.GetElementsByTagName("CustomerTransactionId");

                if (list != null && list.Count > 0) {
                    foreach (XmlNode node in list) {
                        if (node != null && !string.IsNullOrEmpty(node.InnerText)) {
                            if (!string.IsNullOrEmpty(trackingNumber)) {
                                var temp = trackingNumber;
                                trackingNumber = string.Empty;
                                return string.Format("{0}_{1}", node.InnerText, temp);
                            }
                            else {
                                trackingNumber = GetTrackingNumber(doc);
                                return string.Format("{0}_{1}", node.InnerText, trackingNumber);
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

            return GetDefaultFileName();
        }

        /// <summary>
        /// Returns the first SequenceNumber child of any RequestedPackageLineItems element, matched
        /// case-insensitively, or an empty string when there is none.
        /// </summary>
        string GetTrackingNumber(XmlDocument document)
        {
            var trackings = document.GetElementsByTagName("RequestedPackageLineItems");
            if (trackings != null) {
                foreach (var node in trackings) {
                    var child = (node as XmlNode).ChildNodes;
                    foreach (XmlNode elem in child) {
                        if (elem.Name.Equals("SequenceNumber", StringComparison.InvariantCultureIgnoreCase))
                            return elem.InnerText;
                    }
                }
            }

            return string.Empty;
        }
    }

	class CloseLoggingInspector : LoggingInspectorBase
	{
		public CloseLoggingInspector() : base(LogPaths.CloseLogDirectory) { }
	}

	class LocationsLoggingInspector : LoggingInspectorBase
	{
		public LocationsLoggingInspector() : base(LogPaths.LocationsLogDirectory) { }
	}
}
