/*
 * Logs the carrier service traffic with a label and a timestamp. ServiceMessageEndpointBehavior
 * carries a delegate and a context label, and when the client runtime is built it installs a
 * ServiceMessageInspector. For every request and reply, the inspector first sends the delegate a
 * header block, then the message XML reformatted by FedexLog.FormatContent. FedexLog also offers
 * WriteLine, which appends raw text to one file per day of the year, and RemoveLineBreaks, which
 * strips CR and LF characters.
 */
using System;
using System.Text;
using System.IO;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace WeltaZo.Integration.BusinessObjects.Carriers.Fedex
{
    internal class ServiceMessageEndpointBehavior : IEndpointBehavior
    {
        private ServiceMessageInspector.LogMessageDelegate Logger;
        /// <summary>
        /// The label printed in every header block before "Request" or "Response". It lets log
        /// readers tell apart the calls made through different endpoints.
        /// </summary>
        private readonly string _context;
        public ServiceMessageEndpointBehavior(ServiceMessageInspector.LogMessageDelegate logger, string context)
        {
            Logger = logger;
            _context = context;
        }
        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            behavior.MessageInspectors.Add(new ServiceMessageInspector(Logger, _context));
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint)
        {
        }
    }

    internal class ServiceMessageInspector : IClientMessageInspector
    {
        private readonly LogMessageDelegate Logger;
        private readonly string _context;
        public ServiceMessageInspector(LogMessageDelegate logger, string context)
        {
            Logger = logger;
            _context = context;
        }

        /// <summary>
        /// Makes two delegate calls: first the header block, then the formatted reply. The second
        /// call can be logged apart from the first if the delegate is shared across threads.
        /// </summary>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            StringBuilder contents = new StringBuilder();
            contents.AppendLine();
            contents.AppendLine(new string('-', 35));
            // Local time in yyyy-MM-dd HH:mm:ss.fff, then two spaces, the context, and the word
            // "Response". The header sits between two lines of 35 dashes.
            contents.AppendFormat("{0}  {1} Response {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), _context, Environment.NewLine);
            contents.AppendLine(new string('-', 35));
            Logger.Invoke(contents.ToString());
            Logger.Invoke(FedexLog.FormatContent(reply.ToString()));
        }

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            // Starts with a bare newline so that each request header begins on a fresh line after
            // the previous log entry.
            StringBuilder contents = new StringBuilder();
            contents.Append(Environment.NewLine);
            contents.AppendLine(new string('-', 35));
            contents.AppendFormat("{0}  {1} Request {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), _context, Environment.NewLine);
            contents.AppendLine(new string('-', 35));
            Logger.Invoke(contents.ToString());
            Logger.Invoke(FedexLog.FormatContent(request.ToString()));
            return null;
        }

        public delegate void LogMessageDelegate(String message);
    }

    internal sealed class FedexLog
    {
        private static readonly object SyncLock = new object();

        /// <summary>
        /// Recomputed on each access. The name is the day of the year padded to three digits, so 1
        /// February (day 32) gives "032.fws-api.log". The same day in different years maps to the
        /// same file, which is appended to.
        /// </summary>
        private static FileInfo _fileInfo
        {
            get
            {
                var filename = String.Format("{0:000}.fws-api.log", DateTime.Today.DayOfYear);
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\Fxf"), filename));
            }
        }

        public static void WriteLine(string rawMessage)
        {
            // Serializes writers within this process. File.AppendAllText adds no newline, so
            // callers must include their own line breaks.
            lock(SyncLock)
            {
                if (!_fileInfo.Directory.Exists)
                {
                    Directory.CreateDirectory(_fileInfo.Directory.FullName);
                }
                File.AppendAllText(_fileInfo.FullName, rawMessage);
            }
        }

        /// <summary>
        /// Re-serializes the XML without a declaration and without indentation. Input that does not
        /// parse as XML is returned unchanged.
        /// </summary>
        public static string FormatContent(string xml)
        {
            try
            {
                // XDocument.Parse without LoadOptions.PreserveWhitespace drops whitespace-only
                // text between elements. With Indent turned off, the output is therefore compact
                // markup.
                var doc = System.Xml.Linq.XDocument.Parse(xml);
                var settings = new System.Xml.XmlWriterSettings
                {
                    OmitXmlDeclaration = true,
                    Indent = false,
                    NewLineHandling = System.Xml.NewLineHandling.None
                };

                using (var stringWriter = new System.IO.StringWriter())
                using (var writer = System.Xml.XmlWriter.Create(stringWriter, settings))
                {
                    doc.Save(writer);
                    writer.Flush();
                    return stringWriter.ToString();
                }
            }
            catch
            {
                // Any parse or write failure, such as non-XML or truncated text, falls back to the
                // original string so that logging never throws from here.
                return xml;
            }
        }

        /// <summary>
        /// Copies every character except '\r' and '\n' into a buffer of the input's length, then
        /// trims to the count kept. For example, "a\r\nb" becomes "ab".
        /// </summary>
        public static string RemoveLineBreaks(string text)
        {
            char[] destination = new char[text.Length];
            int j = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char currentChar = text[i];
                if (currentChar == '\n' || currentChar == '\r')
                {
                    continue;
                }
                destination[j++] = currentChar;
            }
            return new string(destination, 0, j);
        }
    }
}
