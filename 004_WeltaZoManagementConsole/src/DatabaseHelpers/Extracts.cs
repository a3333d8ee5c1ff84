/*
 * Runs three parameterless stored procedures and returns each result set as a disconnected
 * DataTable. Every method opens a fresh connection from Connections.WeltaZo and fills the table
 * through an OleDbDataAdapter. The connection is disposed before the caller reads the data.
 */
using System.Data;
using System.Data.OleDb;
using WeltaZo.Plugins;


namespace WeltaZo.ManagementConsole.DatabaseHelpers
{
    internal class Extracts
    {
        /// <summary>
        /// The empty static and private constructors leave only the static methods usable.
        /// </summary>
        static Extracts() {}
        private Extracts() { }

        public static DataTable ExtractDalsalorMailboxLwsSeqNum()
        {
            using (OleDbConnection cx = new OleDbConnection(Connections.WeltaZo))
            {
                // The connection is opened explicitly; Fill leaves an already-open connection
                // open, and the outer using closes it.
                cx.Open();

                using (OleDbCommand cm = new OleDbCommand("pelreto_DalsalorMailboxLwsSeqNumExtract", cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    // An empty result set returns a table with no rows rather than null.
                    DataTable dt = new DataTable();

                    using (OleDbDataAdapter da = new OleDbDataAdapter(cm))
                    {
                        da.Fill(dt);
                    }

                    return dt;
                }
            }
        }

        public static DataTable ExtractDalsalorMailboxVersion()
        {
            using (OleDbConnection cx = new OleDbConnection(Connections.WeltaZo))
            {
                cx.Open();

                // Same pattern as above; the columns are whatever
                // pelreto_DalsalorMailboxVersionExport returns.
                using (OleDbCommand cm = new OleDbCommand("pelreto_DalsalorMailboxVersionExport", cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    DataTable dt = new DataTable();

                    using (OleDbDataAdapter da = new OleDbDataAdapter(cm))
                    {
                        da.Fill(dt);
                    }

                    return dt;
                }
            }
        }


        /// <summary>
        /// Site data is returned as the procedure shapes it; column names depend on
        /// pelreto_ExtractSiteInfo.
        /// </summary>
        public static DataTable ExtractSiteInfo()
        {
            using (OleDbConnection cx = new OleDbConnection(Connections.WeltaZo))
            {
                cx.Open();

                using (OleDbCommand cm = new OleDbCommand("pelreto_ExtractSiteInfo", cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    DataTable dt = new DataTable();

                    using (OleDbDataAdapter da = new OleDbDataAdapter(cm))
                    {
                        da.Fill(dt);
                    }

                    return dt;
                }
            }

        }
    }
}
