/*
 * Logs raw SOAP traffic to disk. Once attached to a client endpoint, FileLogMessageInspector
 * receives each outgoing request and incoming reply as a WCF Message, turns it into text and
 * writes it to its own file under a per-service directory. The file name comes from a virtual hook
 * that by default combines the date with a random name, so each message gets a fresh file. The
 * registration, rate and close inspectors only pick a directory from LogDirectories.
 * ShipMessageInspector overrides the hook to pair a request file with its reply file by
 * transaction id and package sequence number, carrying one field of state from request to reply.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace WeltaZo.Carriers.Fxf.FDX
{
    internal abstract class FileLogMessageInspector : IClientMessageInspector
    {
        #region Fields (3) 

        private FileInfo requestFile;
        private FileInfo responseFile;

        /// <summary>
        /// Fixed at construction; the LogDirectories properties return a new DirectoryInfo per
        /// call, so each inspector holds its own instance.
        /// </summary>
        protected readonly DirectoryInfo logDirectory;

        #endregion Fields 

        #region Constructors (1) 

        public FileLogMessageInspector(DirectoryInfo logFilePath)
        {
            logDirectory = logFilePath;
        }

        #endregion Constructors 

        #region Methods (7) 

        // Public Methods (2) 

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            LogFileResponse(reply.ToString());
        }

        /// <summary>
        /// Returns null because no correlation state is needed; the reply is logged independently
        /// in AfterReceiveReply.
        /// </summary>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            LogFileRequest(request.ToString());
            return null;
        }

        // Protected Methods (5) 

        protected virtual void LogFileRequest(string message)
        {
            // The directory is created on demand; Directory.CreateDirectory does nothing if it
            // already exists, so a repeated call is harmless.
            if (!logDirectory.Exists)
            {
                Directory.CreateDirectory(logDirectory.FullName);
            }

            requestFile = new FileInfo(Path.Combine(logDirectory.FullName, string.Format("{0}_request.xml", GetRequestFileName(message))));

            // FileMode.Create truncates any file of the same name, so two messages that resolve to
            // one name keep only the later one. FileShare.ReadWrite lets others open the file
            // while it is written.
            using (FileStream fileStream = new FileStream(requestFile.FullName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                using (StreamWriter writer = new StreamWriter(fileStream))
                {
                    writer.WriteLine(message);
                }
            }
        }

        protected virtual void LogFileResponse(string message)
        {
            if (!logDirectory.Exists)
            {
                Directory.CreateDirectory(logDirectory.FullName);
            }

            // This name also comes from GetRequestFileName, so overriding that hook controls both
            // file names. ShipMessageInspector depends on both logs passing through it to pair the
            // files.
            responseFile = new FileInfo(Path.Combine(logDirectory.FullName, string.Format("{0}_response.xml", GetRequestFileName(message))));

            using (FileStream fileStream = new FileStream(responseFile.FullName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                using (StreamWriter writer = new StreamWriter(fileStream))
                {
                    writer.WriteLine(message);
                }
            }
        }

        protected virtual string GetRequestFileName(string message)
        {
            return GetDefaultFileName();
        }

        protected virtual string GetResponseFileName(string message)
        {
            return GetDefaultFileName();
        }

        protected virtual string GetDefaultFileName()
        {
            // A date in yyyyMMdd form, an underscore, then Path.GetRandomFileName, which differs
            // on each call, so a request and its reply get unrelated names.
            return string.Format("{0}_{1}", DateTime.Now.ToString("yyyyMMdd"), Path.GetRandomFileName());
        }

        #endregion Methods 
    }

    internal class RegistrationMessageInspector : FileLogMessageInspector
    {
        #region Constructors (1) 

        public RegistrationMessageInspector()
            : base(LogDirectories.RegistrationDirectory)
        {

        }

        #endregion Constructors 
    }

    internal class RateMessageInspector : FileLogMessageInspector
    {
        #region Constructors (1) 

        public RateMessageInspector()
            : base(LogDirectories.RateDirectory)
        {

        }

        #endregion Constructors 
    }

    internal class ShipMessageInspector : FileLogMessageInspector
    {
        #region Fields (1) 

        /// <summary>
        /// Sequence number taken from the last request and held until the next message that has a
        /// transaction id consumes it; empty means no request is waiting.
        /// </summary>
        private string pendingSequenceNumber;
        #endregion Fields 

        #region Constructors (1) 

        public ShipMessageInspector()
            : base(LogDirectories.ShipDirectory)
        {

        }

        #endregion Constructors 

        #region Methods (4) 

        // Protected Methods (2) 

        protected override string GetRequestFileName(string message)
        {
            return GetTransactionFileName(message);
        }

        protected override string GetResponseFileName(string message)
        {
            return GetTransactionFileName(message);
        }

        // Private Methods (2) 

        private string GetTransactionFileName(string message)
        {
            try
            {
                // XmlResolver is null, so loading does not fetch external resources referenced by
                // the message.
                XmlDocument document = new XmlDocument { XmlResolver = null };
                document.LoadXml(message);

                // GetElementsByTagName matches the qualified name, so only an element written
                // without a namespace prefix is found.
                XmlNodeList bodyList = document.GetElementsByTagName("CustomerTransactionId");
                if (bodyList != null && bodyList.Count > 0)
                {
                    foreach (XmlNode node in bodyList)
                    {
                        if (node != null && !string.IsNullOrEmpty(node.InnerText))
                        {
                            // Worked case: a request with CustomerTransactionId T1 and
                            // SequenceNumber 2 finds the field empty, stores 2 and yields "T1_2".
                            // Its reply carrying T1 finds 2 waiting, clears the field and also
                            // yields "T1_2", giving T1_2_request.xml and T1_2_response.xml. The
                            // pairing holds only if each reply is logged before the next request
                            // on the same instance.
                            if (!string.IsNullOrEmpty(pendingSequenceNumber))
                            {
                                string sequenceNumber = pendingSequenceNumber;
                                pendingSequenceNumber = string.Empty;
                                return string.Format("{0}_{1}", node.InnerText, sequenceNumber);
                            }

                            // If the request has no sequence number, the field stays empty, the
                            // name ends in a bare underscore, and the reply looks up a number from
                            // its own document.
                            pendingSequenceNumber = GetSequenceNumber(document);
                            return string.Format("{0}_{1}", node.InnerText, pendingSequenceNumber);
                        }
                    }
                }
            }
            catch (Exception) { }

            // Reached when the message is not well-formed XML, since the parse error is swallowed,
            // or when it carries no non-empty transaction id.
            return GetDefaultFileName();
        }

        private string GetSequenceNumber(XmlDocument document)
        {
            // Returns the first direct child named SequenceNumber, compared case-insensitively,
            // under any RequestedPackageLineItems element, in document order.
            XmlNodeList requestedPackageList = document.GetElementsByTagName("RequestedPackageLineItems");
            if (requestedPackageList != null)
            {
                foreach (XmlNode requestedPackage in requestedPackageList)
                {
                    foreach (XmlNode childNode in requestedPackage.ChildNodes)
                    {
                        if (childNode.Name.Equals("SequenceNumber", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return childNode.InnerText;
                        }
                    }
                }
            }

            return string.Empty;
        }

        #endregion Methods 
    }

    internal class CloseMessageInspector : FileLogMessageInspector
    {
        #region Constructors (1) 

        public CloseMessageInspector()
            : base(LogDirectories.CloseDirectory)
        {

        }

        #endregion Constructors 
    }

    internal sealed class LogDirectories
    {
        #region Properties (5) 

        /// <summary>
        /// Resolved against the application base directory on each call, using a
        /// backslash-separated subpath.
        /// </summary>
        public static string RootDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\Cert\\FDX"); }
        }

        /// <summary>
        /// Each property builds a new DirectoryInfo below RootDirectory; nothing is created on disk
        /// until a message is logged.
        /// </summary>
        public static DirectoryInfo RegistrationDirectory
        {
            get { return new DirectoryInfo(Path.Combine(RootDirectory, "Registration")); }
        }

        public static DirectoryInfo RateDirectory
        {
            get { return new DirectoryInfo(Path.Combine(RootDirectory, "Rate")); }
        }

        public static DirectoryInfo ShipDirectory
        {
            get { return new DirectoryInfo(Path.Combine(RootDirectory, "Ship")); }
        }

        public static DirectoryInfo CloseDirectory
        {
            get { return new DirectoryInfo(Path.Combine(RootDirectory, "Close")); }
        }

        #endregion Properties 
    }


}
