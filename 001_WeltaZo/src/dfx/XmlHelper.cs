/*
 * Serializes and deserializes objects as XML using XmlSerializer instances cached per type,
 * reformats XML text, and writes strings to files. Serialize produces UTF-8 without a byte order
 * mark and returns it as a string. Normalize reloads XML and rewrites it through a writer that
 * reports UTF-8. The file helpers overwrite or append using UTF-8.
 */
namespace dfx
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    internal class XmlHelper
    {
        /// <summary>
        /// Shared by Serialize and Deserialize, the cache builds one XmlSerializer per type on
        /// first use.
        /// </summary>
        private static IDictionary<Type, XmlSerializer> serializers;

        static XmlHelper()
        {
            serializers = new Dictionary<Type, XmlSerializer>();
        }

        private XmlHelper()
        {

        }

        public static string Serialize<T>(T item)
        {
            XmlSerializer serializer = GetSerializer(typeof(T));

            using (var ms = new MemoryStream())
            {
                var xmlWriterSettings = new XmlWriterSettings() { Encoding = Encoding.UTF8 };

                using (var writer = new XmlTextWriter(ms, new UTF8Encoding(false)))
                {
                    serializer.Serialize(writer, item);
                }

                // The stream is decoded with the same BOM-less UTF-8 used to write it, so the
                // returned string starts with no byte order mark.
                return new UTF8Encoding(false).GetString(ms.ToArray());
            }
        }

        public static void WriteToFile(string content, string fileName)
        {
            WriteToFile(content, fileName, false);
        }

        public static void AppendToFile(string content, string fileName)
        {
            WriteToFile(content, fileName, true);
        }

        private static void WriteToFile(string content, string fileName, bool append)
        {

            // When append is true, text is added to an existing file, which is created if missing;
            // when false, the file's previous contents are replaced.
            using (var writer = new StreamWriter(fileName, append, UTF8Encoding.UTF8))
            {
                writer.Write(content);
            }
        }

        /// <summary>
        /// Indents with two spaces and CRLF line breaks. Reflection fetches the writer's non-public
        /// InnerWriter and sets its private encoding field to UTF-8 before saving; if either member
        /// is absent at runtime, GetProperty or GetField returns null and the call throws.
        /// </summary>
        private static string FormatIndented(XmlDocument doc)
        {
            var sb = new StringBuilder();
            var xws = new XmlWriterSettings();

            xws.Indent = true;
            xws.IndentChars = "  ";
            xws.NewLineChars = "\r\n";
            xws.NewLineHandling = NewLineHandling.Replace;

            using (var xw = XmlWriter.Create(sb, xws))
            {
                var innerWriter = xw.GetType().GetProperty("InnerWriter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(xw, null) as XmlWriter;
                innerWriter.GetType().GetField("encoding", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(innerWriter, Encoding.UTF8);

                doc.Save(xw);
                xw.Close();
                return sb.ToString();
            }
        }

        public static string Normalize(string xml)
        {
            // Malformed input throws here, and DhlMessageLog.LogResponse catches that to fall back
            // to the raw text.
            var doc = new XmlDocument() { XmlResolver = null };
            doc.LoadXml(xml);

            var xws = new XmlWriterSettings();

            xws.Indent = false;
            xws.IndentChars = string.Empty;
            xws.NewLineChars = string.Empty;
            xws.NewLineHandling = NewLineHandling.None;

            using (var sw = new Utf8StringWriter())
            {
                // The writer takes its encoding from Utf8StringWriter, so it reports UTF-8 rather
                // than the UTF-16 a plain StringWriter reports.
                using (var xw = XmlWriter.Create(sw))
                {
                    doc.Save(xw);
                }
                return sw.ToString();
            }
        }

        public static T Deserialize<T>(string xml)
        {
            using (var stringReader = new StringReader(xml))
            {
                // XmlSerializer reports malformed XML or an unexpected root element as an
                // InvalidOperationException.
                return (T)GetSerializer(typeof(T)).Deserialize(XmlReader.Create(stringReader));
            }
        }

        private static XmlSerializer GetSerializer(Type specificSerializer)
        {
            // The first request for a type builds and stores its serializer, and later requests
            // reuse that instance.
            if (!serializers.ContainsKey(specificSerializer))
            {
                serializers.Add(specificSerializer, new XmlSerializer(specificSerializer));
            }
            return serializers[specificSerializer];
        }

        /// <summary>
        /// StringWriter reports UTF-16 by default; overriding Encoding makes XML writers over it
        /// declare UTF-8.
        /// </summary>
        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
    }
}
