/*
 * Serialises a DataTable as comma-separated text, either into a string through a StringWriter or
 * into a file that is overwritten. Every overload ends in Write.
 */
using System;
using System.Data;
using System.IO;

namespace WeltaZo.Data
{
    internal class CsvWriter
    {
        public CsvWriter()
        {
        }
        public string ToCsv(DataTable table, bool header)
        {
            return ToCsv(table, header, false);
        }
        public string ToCsv(DataTable table, bool header, bool quoteall)
        {
            using (StringWriter writer = new StringWriter())
            {
                Write(writer, table, header, quoteall);
                return writer.ToString();
            }
        }
        public void Save(string path, DataTable table, bool header)
        {
            Save(path, table, header, false);
        }
        public void Save(string path, DataTable table, bool header, bool quoteall)
        {
            using (TextWriter writer = new StreamWriter(path, false))
            {
                Write(writer, table, header, quoteall);
            }
        }

        public void Write(TextWriter stream, DataTable table, bool header, bool quoteall)
        {
            // The header row uses column captions and, like the data rows, ends with a bare
            // newline character rather than CRLF.
            if (header == true)
            {
                for (int i = 0; i < table.Columns.Count; ++i)
                {
                    WriteItem(stream, table.Columns[i].Caption, quoteall);
                    if (i < (table.Columns.Count - 1))
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write('\n');
                    }
                }
            }

            // With zero columns no row produces any output, not even a line break.
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; ++i)
                {
                    WriteItem(stream, row[i], quoteall);
                    if (i < (table.Columns.Count - 1))
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write('\n');
                    }
                }
            }
        }

        private static void WriteItem(TextWriter stream, object item, bool quoteall)
        {
            // A null item writes nothing, leaving an empty field between the separators. DBNull
            // formats as an empty string in the same way.
            if (item == null)
            {
                return;
            }
            var s = item.ToString();
            // Values containing a quote, comma, CR or LF are always quoted, with inner quotes
            // doubled, so He said "hi" is written as "He said ""hi""".
            if (quoteall || s.IndexOfAny("\",\n\r".ToCharArray()) > -1)
            {
                stream.Write("\"" + s.Replace("\"", "\"\"") + "\"");
            }
            else
            {
                stream.Write(s);
            }
        }
    }
}
