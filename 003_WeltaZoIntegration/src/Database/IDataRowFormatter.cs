using System.Data;

namespace WeltaZo.Integration.Database {
    /// <summary>
    /// Formats a row in place before <see cref="DataExporter"/> writes it.
    /// </summary>
    public interface IDataRowFormatter {
        void Format(DataRow row);
    }
}
