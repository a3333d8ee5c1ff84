/*
 * Writes day-named log files under the application's Log\Dgv folder and provides text helpers for
 * log content. Append takes a lock shared across the AppDomain, creates the folder if it is
 * missing and appends the text as given. LinearizeXmlContent re-serializes XML onto a single line.
 * StripNewLine removes every CR and LF character.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

// ReSharper disable once CheckNamespace
namespace WeltaZo.Plugins.Services.DalsalorDangerousGoods
{
    internal sealed class DailyLogFileHelper
    {
        /// <summary>
        /// Static, so every Append call in the AppDomain waits on this one lock. It does nothing to
        /// coordinate with other processes writing the same file.
        /// </summary>
        private static readonly object fileLock = new object();

        private static FileInfo LogFile
        {
            get
            {
                // Files are named by day of year, so the same file is reused on that day the next
                // year and keeps growing. Example: 5 February gives 036.Dalsalor.Api.Dgv.log.
                var fileName = string.Format("{0:000}.Dalsalor.Api.Dgv.log", DateTime.Today.DayOfYear);
                // Rebuilt on every access from the application base directory, so the location
                // does not depend on the current working directory.
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\Dgv"), fileName));
            }
        }

        public static void Append(string rawMessage)
        {
            lock (fileLock)
            {
                if (!LogFile.Directory.Exists)
                {
                    Directory.CreateDirectory(LogFile.Directory.FullName);
                }

                // AppendAllText creates the file when it is absent. No separator or newline is
                // added, so callers must include their own line breaks.
                File.AppendAllText(LogFile.FullName, rawMessage);
            }
        }

        public static string LinearizeXmlContent(string xml)
        {
            // Any failure, including null or non-XML input, falls through to the catch and returns
            // the input unchanged.
            try
            {
                var doc = XDocument.Parse(xml);

                // Parse drops the whitespace between elements and these settings add none back, so
                // the markup comes out on one line with no XML declaration.
                var settings = new XmlWriterSettings()
                {
                    OmitXmlDeclaration = true,
                    Indent = false,
                    NewLineHandling = NewLineHandling.None
                };

                using (var stringWriter = new StringWriter())
                {
                    using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
                    {
                        doc.Save(xmlWriter);
                        // Flushed so that buffered output reaches the StringWriter before it is
                        // read.
                        xmlWriter.Flush();
                        return stringWriter.ToString();
                    }
                }
            }
            catch
            {
                // unable to linearize 
                return xml;
            }
        }

        public static string StripNewLine(string text)
        {
            // The result can only be shorter than the input, so an array of the input length is
            // enough, and index counts the characters kept. For example, "a\r\nb" gives "ab". Null
            // input throws at text.Length.
            var charArray = new char[text.Length];
            var index = 0;
            for (var j = 0; j < text.Length; j++)
            {
                var c = text[j];
                switch (c)
                {
                    case '\n':
                        continue;
                    case '\r':
                        continue;
                    default:
                        charArray[index++] = c;
                        break;
                }
            }

            return new string(charArray, 0, index);
        }
    }
}
