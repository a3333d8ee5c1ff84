/*
 * Static helpers for XML text and files. Serialize and Deserialize map objects to and from XML
 * through XmlSerializer instances cached per type. Minify reparses XML and rewrites it without
 * indentation or line breaks, and WriteToFile and AppendToFile write text as UTF-8. Serialize,
 * Deserialize and GetSerializer share one type-keyed dictionary that lives for the whole process.
 * The constructor is private, so every call goes through the static members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace WeltaZo.Globals
{
    internal class XmlManager
    {
        /// <summary>
        /// Holds one serializer per type, created on first use by GetSerializer and kept for every
        /// later call with that type.
        /// </summary>
        private static readonly IDictionary<Type, XmlSerializer> _serializers;

        static XmlManager()
        {
            _serializers = new Dictionary<Type, XmlSerializer>();
        }

        /// <summary>
        /// The private constructor blocks instances; every member is static.
        /// </summary>
        private XmlManager()
        {
        }

        public static string Serialize<T>(T item)
        {
            var serializer = GetSerializer(typeof(T));

            // Output goes to an in-memory byte buffer and is decoded as UTF-8 at the end.
            using (var stringWriter = new MemoryStream())
            {
                var xmlSettings = new XmlWriterSettings
                {
                    OmitXmlDeclaration = true,
                    Indent = false,
                    Encoding = System.Text.Encoding.UTF8
                };

                var ns = new XmlSerializerNamespaces();
                // Registering the empty prefix with the empty namespace keeps XmlSerializer from
                // adding its default xsi and xsd namespace declarations to the root element.
                ns.Add("", "");
                // The XmlWriter must be disposed before ToArray is read, because disposal flushes
                // its pending output into the stream.
                using (var xmlWriter = XmlWriter.Create(stringWriter, xmlSettings))
                {
                    serializer.Serialize(xmlWriter, item, ns);
                }
                return System.Text.Encoding.UTF8.GetString(stringWriter.ToArray());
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

        /// <summary>
        /// With append false the file is created or overwritten; with true the content is added to
        /// the end of an existing file.
        /// </summary>
        private static void WriteToFile(string content, string fileName, bool append)
        {
            using (var outputWriter = new StreamWriter(fileName, append, System.Text.Encoding.UTF8))
            {
                outputWriter.Write(content);
            }
        }

        /// <summary>
        /// Writes the document into a StringBuilder, indented by two spaces with CRLF line breaks.
        /// Reflection reaches non-public members of the writer that XmlWriter.Create returns, so
        /// this depends on that internal layout.
        /// </summary>
        private static string ToIndentedXml(XmlDocument doc)
        {
            var sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "  ";
            settings.NewLineChars = "\r\n";
            settings.NewLineHandling = NewLineHandling.Replace;
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                // Getting inner writer of writer, since outer writer not declare Encoding (= UTF-16)

                var XmlWriter = (XmlWriter)writer.GetType()
                    .GetProperty("InnerWriter", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(writer, null);

                // Changing value of Encoding field inner writer

                XmlWriter.GetType()
                    .GetField("encoding", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(XmlWriter, System.Text.Encoding.UTF8);

                doc.Save(writer);
                writer.Close();
                return sb.ToString();
            }
        }


        public static string Minify(string xml)
        {
            var doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the input
            // refers to.
            doc.XmlResolver = null;
            // Malformed input makes LoadXml throw an XmlException.
            doc.LoadXml(xml);

            // LoadXml keeps the default PreserveWhitespace of false, so whitespace-only nodes
            // between elements are dropped, and these settings add no indentation or line breaks
            // back.
            var settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true,
                Indent = false,
                IndentChars = String.Empty,
                NewLineChars = String.Empty,
                NewLineHandling = NewLineHandling.None
            };


            // The writer reports UTF-8, so output is treated as UTF-8 instead of StringWriter's
            // UTF-16 default.
            using (var stream = new Utf8StringWriter())
            {
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    doc.Save(writer);
                }

                return stream.ToString();
            }
        }

        /// <summary>
        /// Uses the same cached serializer as Serialize for a given T. Input that does not match
        /// T's mapping throws InvalidOperationException.
        /// </summary>
        public static T Deserialize<T>(string xml)
        {
            using (var strReader = new StringReader(xml))
            {
                var serializer = GetSerializer(typeof(T));
                return (T)serializer.Deserialize(XmlReader.Create(strReader));
            }
        }

        /// <summary>
        /// Checks the cache, adds a new serializer when the type is missing, then returns the
        /// stored one, so later calls for the same type get the same instance.
        /// </summary>
        static XmlSerializer GetSerializer(Type specificSerializer)
        {
            if (!_serializers.ContainsKey(specificSerializer))
            {
                _serializers.Add(specificSerializer, new XmlSerializer(specificSerializer));
            }
            return _serializers[specificSerializer];
        }

        /// <summary>
        /// A StringWriter subclass whose only change is reporting UTF-8 as its Encoding.
        /// </summary>
        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return System.Text.Encoding.UTF8; }
            }
        }
    }
}
