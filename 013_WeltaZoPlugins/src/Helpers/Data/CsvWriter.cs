using System;
using System.Data;
using System.IO;
using System.Linq;

namespace WeltaZo.Plugins.Helpers.Data
{
    /// <summary>
    /// Writes a DataTable as comma-separated text, one line per row, with an optional header line.
    /// </summary>
    public class CsvWriter
    {
        public CsvWriter() { }

        /// <summary>
        /// construct and return a CSV file from a datatable
        /// </summary>
        /// <param name="table">the datatable to construct the csv file from</param>
        /// <param name="header">doing contain headers</param>
        /// <returns></returns>
        public string WriteToString(DataTable table, Boolean header)
        {
            return WriteToString(table, header, false);
        }

        /// <summary>
        /// construct and return a CSV file from a datatable
        /// </summary>
        /// <param name="table">the datatable to construct the csv file from</param>
        /// <param name="header">doing contain headers</param>
        /// <param name="quoteall">put quotes around all data in the file</param>
        /// <returns></returns>
        public string WriteToString(DataTable table, Boolean header, bool quoteall)
        {
            // Every line ends with '\n' only, never "\r\n", whatever the target.
            using (TextWriter txt = new StringWriter())
            {
                WriteToStream(txt, table, header, quoteall);
                return txt.
                    ToString();
            }
        }

        /// <summary>
        /// write a CSV file out to disc
        /// </summary>
        /// <param name="path">the path to write the file to</param>
        /// <param name="table">the datatable to construct the csv file from</param>
        /// <param name="header">doing contain headers</param>
        public void WriteToFile(String path, DataTable table, Boolean header)
        {
            WriteToFile(path, table, header, false);
        }

        /// <summary>
        /// write a CSV file out to disc
        /// </summary>
        /// <param name="path">the path to write the file to</param>
        /// <param name="table">the datatable to construct the csv file from</param>
        /// <param name="header">doing contain headers</param>
        /// <param name="quoteall">put quotes around all data in the file</param>
        public void WriteToFile(String path, DataTable table, Boolean header, bool quoteall)
        {
            // append is false, so an existing file at path is overwritten, not extended.
            using (TextWriter txt = new StreamWriter(path, false))
            {
                WriteToStream(txt, table, header, quoteall);
            }
        }

        /// <summary>
        /// write a CSV out to a targted stream
        /// </summary>
        /// <param name="stream">the stream to recieved the csv content</param>
        /// <param name="table">the datatable to construct the csv file from</param>
        /// <param name="header">doing contain headers</param>
        /// <param name="quoteall">put quotes around all data in the file</param>
        public void WriteToStream(TextWriter stream, DataTable table, Boolean header, bool quoteall)
        {
            //if this table has header data then this need to be printed
            //the fields are printed to the file with commas seperating them
            //if this is not the last item or a newline if it is
            if (header == true)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Caption falls back to ColumnName when no caption is set.
                    WriteItem(stream, table.Columns[i].Caption, quoteall);
                    // A comma follows every field but the last, which takes the newline. A table
                    // with no columns writes nothing at all, not even empty lines.
                    if (i < table.Columns.Count - 1)
                        stream.Write(',');
                    else
                        stream.Write('\n');
                }
            }

            //for each of the rows in the table the columns need to be printed out
            //each of these are split by commas until the last column on the row
            //this is then followed by a newline
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // DBNull passes the null check and its ToString is empty, so a database null
                    // becomes an empty field.
                    WriteItem(stream, row[i], quoteall);
                    if (i < table.Columns.Count - 1)
                        stream.Write(',');
                    else
                        stream.Write('\n');
                }
            }
        }

        /// <summary>
        /// write a data object out to a stream, handle quoteing where neccessary
        /// </summary>
        /// <param name="stream">the stream to write the data on</param>
        /// <param name="item">the object to write to file</param>
        /// <param name="quoteall">put quotes around all data in the file</param>
        private static void WriteItem(TextWriter stream, object item, bool quoteall)
        {
            //if the object is null then nothing is written
            if (item == null)
                return;

            //convert the object into a string using its own .Tostring() function
            String s = item.ToString();

            //if quote all option is marked, or there are characters that do requiring quoteing
            //then double any quotes the original text already had and quote the entire string
            if (quoteall || s.IndexOfAny("\",\n\r".ToCharArray()) > -1)
                stream.Write("\"" + s.Replace("\"", "\"\"") + "\"");

            //otherwise print the item out as it is as no manipulation is required
            else
                stream.Write(s);
        }
    }
}
