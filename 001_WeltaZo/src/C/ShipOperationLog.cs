/*
 * Appends XML dumps of shipping requests and responses to a per-day log file in the application's
 * Log folder, but only while the LogShipOperationContents app setting is enabled. LogRequest and
 * LogResponse each build a dashed header with the transaction id and a millisecond timestamp,
 * serialize the object with a serializer created once, compact the XML through FormatXml and hand
 * the text to WriteLogFile, which appends it under a shared lock.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using App.Shipping.Support;

namespace C
{
    /// <summary>
    /// Sistem operasyonlarını (Ship) loglama işlemlerini yöneten sınıftır.
    /// Performans için serileştirici önbelleği (Cache) kullanılmıştır.
    /// </summary>
    internal sealed class ShipOperationLog
    {
        // Performans için serileştirici önbellekleme
        private static readonly XmlSerializer s_requestSerializer;
        private static readonly XmlSerializer s_responseSerializer;
        /// <summary>
        /// Shared by every WriteLogFile call so appends from concurrent threads in this AppDomain
        /// do not interleave.
        /// </summary>
        private static readonly object s_lockObject;

        private ShipOperationLog()
        {
        }

        static ShipOperationLog()
        {
            // Building an XmlSerializer is costly, so each is created once here and reused by
            // every log call.
            s_requestSerializer = new XmlSerializer(typeof(WeltaZo.Integration.DataObjects.Shipping.ShipRequest));
            s_responseSerializer = new XmlSerializer(typeof(WeltaZo.Integration.DataObjects.Shipping.ShipResponse));
            s_lockObject = new object();
        }

        private static FileInfo CurrentLogFile
        {
            get
            {
                // The name comes from the day of the year padded to three digits, so 5 February
                // gives 036.ship-operation.log.
                string logFileName = string.Format("{0:000}.ship-operation.log", DateTime.Today.DayOfYear);
                // The property is recomputed on every access, so a write after midnight goes to
                // the next day's file.
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), logFileName));
            }
        }

        /// <summary>
        /// Loglama ayarının aktif olup olmadığını kontrol eder.
        /// </summary>
        public static bool FLogRequests
        {
            get
            {
                string enabledParameter = ConfigurationManager.AppSettings["LogShipOperationContents"];
                // A missing key turns logging off; otherwise ShipmentHelpers.fy decides from the
                // setting's text.
                return enabledParameter != null && ShipmentHelpers.fy(enabledParameter);
            }
        }

        public static void LogRequest(ShipRequest request, string transId)
        {
            // The setting is read on every call, so changing the configuration takes effect
            // without a restart.
            if (!FLogRequests) return;

            StringBuilder message = new StringBuilder();
            message.Append(Environment.NewLine);
            message.AppendLine(new string('-', 35));
            // A sample header line is "T42 Ship Request 2024-01-31 09:15:02.123".
            message.AppendFormat("{0} Ship Request {1}{2}", transId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), Environment.NewLine);
            message.AppendLine(new string('-', 35));

            using (StringWriter writer = new StringWriter())
            {
                s_requestSerializer.Serialize(writer, request);
                var xml = writer.ToString();
                message.Append(FormatXml(xml));
            }

            WriteLogFile(message.ToString());
        }

        public static void LogResponse(ShipResponse response, string transId)
        {
            if (!FLogRequests) return;

            StringBuilder message = new StringBuilder();
            message.Append(Environment.NewLine);
            message.AppendLine(new string('-', 35));
            message.AppendFormat("{0} Ship Response {1}{2}", transId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), Environment.NewLine);
            message.AppendLine(new string('-', 35));

            using (StringWriter writer = new StringWriter())
            {
                s_responseSerializer.Serialize(writer, response);
                var xml = writer.ToString();
                message.Append(FormatXml(xml));
            }

            WriteLogFile(message.ToString());
        }

        /// <summary>
        /// Thread-safe olarak günlük log dosyasını günceller.
        /// </summary>
        private static void WriteLogFile(string rawMessage)
        {
            lock (s_lockObject)
            {
                // Directory creation and the append share the lock, so two threads never race to
                // create the folder.
                if (!CurrentLogFile.Directory.Exists)
                {
                    Directory.CreateDirectory(CurrentLogFile.Directory.FullName);
                }

                // AppendAllText creates the file if it is missing.
                File.AppendAllText(CurrentLogFile.FullName, rawMessage);
            }
        }

        /// <summary>
        /// XML içeriğini bildirim satırı olmadan tek satıra yazar.
        /// </summary>
        private static string FormatXml(string xml)
        {
            try
            {
                var doc = XDocument.Parse(xml);
                // These settings drop the XML declaration and the indentation that the serializer
                // emits.
                var settings = new XmlWriterSettings
                {
                    OmitXmlDeclaration = true,
                    Indent = false,
                    NewLineHandling = NewLineHandling.None
                };

                using (var sw = new StringWriter())
                using (var xtw = XmlWriter.Create(sw, settings))
                {
                    doc.Save(xtw);
                    xtw.Flush();
                    return sw.ToString();
                }
            }
            catch
            {
                // Any failure, such as unparsable XML, returns the serializer output unchanged, so
                // the entry is still written.
                return xml;
            }
        }

        public static String StringFilter(String text)
        {
            // The output can only be as long as the input or shorter; charCount tracks how much of
            // the buffer is filled.
            char[] result = new char[text.Length];
            int charCount = 0;

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\n' || c == '\r') continue; // Satır sonlarını temizle
                result[charCount++] = c;
            }

            // For example, "a\r\nb" becomes "ab".
            return new String(result, 0, charCount);
        }
    }
}
