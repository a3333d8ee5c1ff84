/*
 * Appends raw text to a log file named for the day, under a process-wide lock. The string helpers
 * compact XML, mask Key and Password element contents, and strip line breaks.
 */
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using System;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace cwp
{
    internal sealed class FwsApiLog
    {
        private static FileInfo LogFile
        {
            get
            {
                // Uses the day of the year padded to three digits, so 5 February gives
                // 036.fws-api.log; the same day in different years reuses that name.
                string fileName = string.Format("{0:000}.fws-api.log", DateTime.Today.DayOfYear);
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\Fdx"), fileName));
            }
        }

        private static readonly object SyncRoot = new object();

        public static void Write(string rawMessage)
        {
            lock (SyncRoot)
            {
                if (!LogFile.Directory.Exists)
                {
                    Directory.CreateDirectory(LogFile.Directory.FullName);
                }

                // Nothing is added between messages, so callers supply their own line breaks.
                File.AppendAllText(LogFile.FullName, rawMessage);
            }
        }

        public static string CompactXml(string xml)
        {
            try
            {
                var xDoc = XDocument.Parse(xml);

                var xws = new XmlWriterSettings
                          {
                              OmitXmlDeclaration = true,
                              Indent = false,
                              NewLineHandling = NewLineHandling.None
                          };

                using (var stringWriter = new StringWriter())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, xws))
                    {
                        xDoc.Save(xmlWriter);
                        xmlWriter.Flush();

                        return stringWriter.ToString();
                    }
                }
            }
            catch
            {
                // Any text that fails to parse, and null as well, comes back unchanged.
                return xml;
            }
        }

        public static string MaskCredentials(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return xml;
            }

            // Replaces the content of Key or Password elements, with or without a prefix or
            // attributes, with ****, so <v:Key>abc</v:Key> becomes <v:Key>****</v:Key>. \2
            // requires the closing name to match, the match is case-sensitive, and content that
            // contains "<" is left as it is.
            return Regex.Replace(xml,
                                 @"(<(?:[\w.-]+:)?(Key|Password)(?:\s[^>]*)?>)[^<]*(</(?:[\w.-]+:)?\2>)",
                                 "$1****$3");
        }

        /// <summary>
        /// Keeps every character except \n and \r, in order, so "a\r\nb" gives "ab"; null text
        /// throws.
        /// </summary>
        public static string RemoveLineBreaks(string text)
        {
            var chars = new char[text.Length];
            var idx = 0;
            for (var i = 0; i < text.Length; i++)
            {
                var val = text[i];
                switch (val)
                {
                    case '\n':
                    case '\r':
                        continue;
                }

                chars[idx++] = val;
            }
            return new string(chars, 0, idx);
        }
    }
}
