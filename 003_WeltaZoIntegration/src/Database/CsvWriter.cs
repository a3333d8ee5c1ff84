using System;
using System.Data;
using System.IO;

namespace WeltaZo.Integration.Database {
    public class CsvWriter {
        public CsvWriter() {
        }
        
        /// <summary>
        /// Transforms the input table into a CSV string.
        /// </summary>
        /// <param name="table">The table to write.</param>
        /// <param name="header">Whether or not to write a header row.</param>
        /// <returns>The CSV string.</returns>
        public string WriteToString(DataTable table, bool header) {
            return this.WriteToString(table, header, false);
        }

        /// <summary>
        /// Transforms the input table into a CSV string.
        /// </summary>
        /// <param name="table">The table to write.</param>
        /// <param name="header">Whether or not to write a header row.</param>
        /// <param name="quoteall">Whether or not to place quotes around each entry.</param>
        /// <returns>The CSV string.</returns>
        public string WriteToString(DataTable table, bool header, bool quoteall) {
            using (StringWriter writer = new StringWriter()) {
                this.WriteToStream(writer, table, header, quoteall);
                return writer.ToString();
            }
        }

        public void WriteToFile(string path, DataTable table, bool header) {
            this.WriteToFile(path, table, header, false);
        }

        public void WriteToFile(string path, DataTable table, bool header, bool quoteall) {
            // The file is overwritten rather than appended to.
            using (TextWriter writer = new StreamWriter(path, false)) {
                this.WriteToStream(writer, table, header, quoteall);
            }
        }

        public void WriteToStream(TextWriter stream, DataTable table, bool header, bool quoteall) {
            // Captions are written, and these default to the column name. Every line ends with a
            // bare '\n', not Environment.NewLine. A table with no columns writes nothing at all.
            if (header) {
                for (int c = 0; c < table.Columns.Count; c++) {
                    WriteItem(stream, table.Columns[c].Caption, quoteall);
                    if (c < table.Columns.Count - 1) {
                        stream.Write(',');
                    } else {
                        stream.Write('\n');
                    }
                }
            }

            foreach (DataRow row in table.Rows) {
                for (int i = 0; i < table.Columns.Count; i++) {
                    WriteItem(stream, row[i], quoteall);
                    if (i < table.Columns.Count - 1) {
                        stream.Write(',');
                    } else {
                        stream.Write('\n');
                    }
                }
            }
        }

        private static void WriteItem(TextWriter stream, object item, bool quoteall) {
            // A null item leaves its field empty but still gets its separator.
            if (item == null) {
                return;
            }

            string s = item.ToString();

            // Values containing a quote, comma, CR or LF are quoted, with inner quotes doubled: He
            // said "hi" becomes "He said ""hi""".
            if (quoteall || s.IndexOfAny("\",\n\r".ToCharArray()) > -1) {
                stream.Write("\"" + s.Replace("\"", "\"\"") + "\"");
            } else {
                stream.Write(s);
            }
        }
    }
}
