/*
 * Writes a TransactionException to a database table through OleDb and picks the table by the
 * exception's type. Log skips any exception whose IsLoggable returns false. It sends
 * ShipmentTransactionException instances to the rstErrorLog insert and all other exceptions to the
 * TransactionExceptionLog insert. Each insert opens its own connection from Connections.WeltaZo,
 * cuts text values to fixed lengths and executes once. If an insert throws, the database error and
 * the original exception both go to LogHelper, and Log does not rethrow.
 */
using WeltaZo.Plugins;
using WeltaZo.Web.Core;
using System;
using System.Data.OleDb;
using System.Linq;

namespace WeltaZo.Web.Support
{
    public class TransactionExceptionLogger
    {
        public TransactionExceptionLogger() { }

        public void Log(TransactionException ex)
        {
            if (ex.IsLoggable())
            {
                try
                {
                    // Shipment exceptions carry site, order, shipment and package values, so they
                    // get their own table and column mapping. All other exceptions use the generic
                    // table.
                    if (ex is ShipmentTransactionException)
                    {
                        LogShipmentTransactionException(ex as ShipmentTransactionException);
                    }
                    else
                    {
                        LogBaseTransactionException(ex);
                    }
                }
                catch (Exception _ex)
                {
                    // The database failure is logged first and then the original exception, so the
                    // original is still recorded when the table write itself fails.
                    LogHelper.Log(_ex);
                    LogHelper.Log(ex);
                }
            }
        }

        /// <summary>
        /// Builds one row for the generic log table. OleDb binds the ? markers by the order in
        /// which parameters are added, not by their names, so the Add calls below must stay in the
        /// column order of the insert.
        /// </summary>
        private void LogBaseTransactionException(TransactionException ex)
        {
            // Initialize query
            string queryString = @"insert into TransactionExceptionLog(DateTimeOccured,SourceType,SourceMethod, Strength,ErrorRef1,ErrorRef2,ErrorMessage,StackTraceMin) values (?,?,?,?,?,?,?,?)";

            // Create Connection
            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                // Open Connection
                connection.Open();

                using (var command = new OleDbCommand(queryString, connection))
                {
                    // Add command parameters
                    command.Parameters.Add(new OleDbParameter("@DateTimeOccured", OleDbType.Date) { Value = ex.DateTimeOccured });
                    command.Parameters.AddWithValue("@SourceType", ex.SourceType.ToString());
                    // A null becomes an empty string and the text is cut to its first 128
                    // characters, so a 200-character method name keeps only characters 1 to 128.
                    // The other text columns use the same pattern with their own limits.
                    command.Parameters.AddWithValue("@SourceMethod", new string((ex.SourceMethod ?? string.Empty).Take(128).ToArray()));
                    command.Parameters.AddWithValue("@Strength", ex.StrengthType.ToString());
                    command.Parameters.AddWithValue("@ErrorRef1", new string((ex.ErrorNumber ?? string.Empty).Take(64).ToArray()));
                    // ErrorRef2 holds the message of the innermost exception in the chain, cut to
                    // 64 characters.
                    command.Parameters.AddWithValue("@ErrorRef2", new string((SelectTransactionExceptionRef2(ex)).Take(64).ToArray()));
                    command.Parameters.AddWithValue("@ErrorMessage", new string((ex.ErrorTitle ?? string.Empty).Take(1500).ToArray()));
                    command.Parameters.AddWithValue("@StackTraceMin", new string((ex.StackTraceMin ?? string.Empty).Take(1500).ToArray()));

                    // Execute
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Follows InnerException links down to the deepest exception and returns its Message. If
        /// there is no inner exception, tex's own message is returned. For A wrapping B wrapping C,
        /// the result is C.Message.
        /// </summary>
        private string SelectTransactionExceptionRef2(TransactionException tex)
        {
            var ex = tex as Exception;
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            return ex.Message;
        }

        /// <summary>
        /// Walks the chain the same way for a shipment exception and returns the innermost message.
        /// </summary>
        private string SelectShipmentTransactionExceptionRef2(ShipmentTransactionException stex)
        {
            var ex = stex as Exception;
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            return ex.Message;
        }

        /// <summary>
        /// Builds one row for rstErrorLog. The parameters are positional, so their Add order must
        /// match the eleven columns of the insert.
        /// </summary>
        private void LogShipmentTransactionException(ShipmentTransactionException ex)
        {
            // Initialize query
            string queryString = @"insert into rstErrorLog(ErrorDate,ErrorTime,SiteName,OrderNumber, ShipmentNumber,PackageNumber,Workstation,ErrorNumber,ErrorSource,ErrorMessage,ErrorDescription) values (?,?,?,?,?,?,?,?,?,?,?)";

            // Create Connection
            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                // Open Connection
                connection.Open();

                using (var command = new OleDbCommand(queryString, connection))
                {
                    // Add command parameters
                    command.Parameters.Add(new OleDbParameter("@ErrorDate", OleDbType.Date) { Value = ex.DateTimeOccured });
                    // The same timestamp fills two columns: the full value as a date, and its
                    // TimeOfDay, such as 14:30:05.
                    command.Parameters.AddWithValue("@ErrorTime", ex.DateTimeOccured.TimeOfDay);
                    command.Parameters.AddWithValue("@SiteName", ex.SiteName);
                    command.Parameters.AddWithValue("@OrderNumber", ex.OrderNumber);
                    command.Parameters.AddWithValue("@ShipmentNumber", ex.ShipmentNumber);
                    command.Parameters.AddWithValue("@PackageNumber", ex.PackageNumber);
                    // The Workstation column receives the innermost exception message, cut to 80
                    // characters.
                    command.Parameters.AddWithValue("@Workstation", new string((SelectShipmentTransactionExceptionRef2(ex)).Take(80).ToArray()));
                    // A null or empty ErrorNumber is replaced by the StrengthType name. Otherwise
                    // only the first 10 characters are kept, so "ABCDEFGHIJKL" is stored as
                    // "ABCDEFGHIJ".
                    command.Parameters.AddWithValue("@ErrorNumber", string.IsNullOrEmpty(ex.ErrorNumber) ? ex.StrengthType.ToString() : new string((ex.ErrorNumber).Take(10).ToArray()));
                    // Joins the source type and method with a hyphen and cuts the result to 100
                    // characters. A null method gives a value such as "Web-".
                    command.Parameters.AddWithValue("@ErrorSource", new string(string.Format("{0}-{1}", ex.SourceType.ToString(), ex.SourceMethod ?? string.Empty).Take(100).ToArray()));
                    // The inner message is appended only when it differs from the title. Title
                    // "Timeout" with inner "Timeout" stays "Timeout", while inner "Socket closed"
                    // gives "Timeout - Socket closed". The result is cut to 1500 characters.
                    command.Parameters.AddWithValue("@ErrorMessage", new string((ex.ErrorTitle + (ex.InnerException.Message == ex.ErrorTitle ? string.Empty : " - " + ex.InnerException.Message)).Take(1500).ToArray()));
                    command.Parameters.AddWithValue("@ErrorDescription", new string((ex.StackTraceMin ?? string.Empty).Take(1500).ToArray()));

                    // Execute
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
