/*
 * Writes a DataTable as CSV text to a caller-supplied TextWriter by delegating to a CsvWriter that
 * each instance creates once.
 */
namespace WeltaZo.Web.Core
{
    using System.Data;
    using System.IO;
    using WeltaZo.Integration.Database;

    /// <summary>
    /// Manifest History Export
    /// </summary>
    public class HistoryExport
    {
        /// <summary>
        /// Set only in the constructor and reused by every write call.
        /// </summary>
        private CsvWriter cWriter;

        public HistoryExport()
        {
            cWriter = new CsvWriter();
        }

        public void WriteAsCsvToStream(TextWriter stream, DataTable table, bool header, bool quoteall)
        {
            cWriter.WriteToStream(stream, table, header, quoteall);
        }
    }
}
