/*
 * Static helper for running OleDb queries from a connection string. Each call opens its own
 * connection, attaches optional parameters and runs its command, most of them with a timeout read
 * from app settings or a built-in default. The connection is closed again afterwards, except in
 * GetReader, which leaves it to the returned reader. Blank connection strings or queries raise
 * ArgumentNullException. A failure to open raises ConnectionFailedDataAccessException, and a
 * failure while running raises TransactionFailedDataAccessException wrapping the cause. Small
 * helpers test values and DataSets for null, DBNull, emptiness and rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.Configuration;
using System.Data;
using WeltaZo.Integration.Database;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Web.Core
{
	internal sealed class DatabaseClient
	{
		/// <summary>
		/// No instances can be made; every member is static.
		/// </summary>
		private DatabaseClient()
		{
		}

		/// <summary>
		/// Unlike the Fill methods, no command timeout is set here, so the adapter's default of 30
		/// seconds applies.
		/// </summary>
		public static DataSet GetDataSet(string connectionString, string query, QueryParameters parameters)
		{
			if(string.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentNullException("connectionString");
			}
			if(string.IsNullOrEmpty(query))
			{
				throw new ArgumentNullException("query");
			}
			using(var connection = new OleDbConnection(connectionString))
			{
				try
				{
					connection.Open();
				}
				catch(Exception ex)
				{
					throw new ConnectionFailedDataAccessException(ex);
				}
				using(var adapter = new OleDbDataAdapter(query, connection))
				{
					AttachParameters(adapter.SelectCommand, parameters);
					var dataset = new DataSet();
					// An invariant locale keeps sorting, filtering and comparisons in the DataSet
					// independent of the server's culture.
					dataset.Locale = CultureInfo.InvariantCulture;
					try
					{
						adapter.Fill(dataset);
					}
					catch(Exception ex)
					{
						// A failed fill disposes the new DataSet before wrapping the error, so the
						// caller never receives a partial one.
						if(dataset != null)
						{
							dataset.Dispose();
						}
						throw new TransactionFailedDataAccessException(ex);
					}
					return dataset;
				}
			}
		}

		/// <summary>
		/// Loads into the caller's DataSet rather than a new one, so the caller keeps ownership of
		/// it.
		/// </summary>
		public static void Fill(string connectionString, DataSet target, string query, QueryParameters parameters)
		{
			if(string.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentNullException("connectionString");
			}
			if(string.IsNullOrEmpty(query))
			{
				throw new ArgumentNullException("query");
			}
			using(var connection = new OleDbConnection(connectionString))
			{
				try
				{
					connection.Open();
				}
				catch(Exception ex)
				{
					throw new ConnectionFailedDataAccessException(ex);
				}
				using(var adapter = new OleDbDataAdapter(query, connection))
				{
					AttachParameters(adapter.SelectCommand, parameters);
					adapter.SelectCommand.CommandTimeout = FillCommandTimeout;
					try
					{
						adapter.Fill(target);
					}
					catch(Exception ex)
					{
						throw new TransactionFailedDataAccessException(ex);
					}
				}
			}
		}

		/// <summary>
		/// Same as the DataSet overload, but fills a single caller-owned table.
		/// </summary>
		public static void Fill(string connectionString, DataTable target, string query, QueryParameters parameters)
		{
			if(string.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentNullException("connectionString");
			}
			if(string.IsNullOrEmpty(query))
			{
				throw new ArgumentNullException("query");
			}
			using(var connection = new OleDbConnection(connectionString))
			{
				try
				{
					connection.Open();
				}
				catch(Exception ex)
				{
					throw new ConnectionFailedDataAccessException(ex);
				}
				using(var adapter = new OleDbDataAdapter(query, connection))
				{
					AttachParameters(adapter.SelectCommand, parameters);
					adapter.SelectCommand.CommandTimeout = FillCommandTimeout;
					try
					{
						adapter.Fill(target);
					}
					catch(Exception ex)
					{
						throw new TransactionFailedDataAccessException(ex);
					}
				}
			}
		}

		public static int ExecuteNonQuery(string connectionString, string query, QueryParameters parameters)
		{
			return ExecuteNonQuery(connectionString, query, parameters, false);
		}

		/// <summary>
		/// When no isolation level is given, ReadCommitted is used, and it only matters when
		/// useTransaction is true.
		/// </summary>
		public static int ExecuteNonQuery(string connectionString, string query, QueryParameters parameters, bool useTransaction)
		{
			return ExecuteNonQuery(connectionString, query, parameters, useTransaction, IsolationLevel.ReadCommitted);
		}
		
		public static int ExecuteNonQuery(string connectionString, string query, QueryParameters parameters, bool useTransaction, IsolationLevel isolation)
		{
			if(string.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentNullException("connectionString");
			}
			if(string.IsNullOrEmpty(query))
			{
				throw new ArgumentNullException("query");
			}
			using(var connection = new OleDbConnection(connectionString))
			{
				try
				{
					connection.Open();
				}
				catch(Exception ex)
				{
					throw new ConnectionFailedDataAccessException(ex);
				}
				using(var cmd = new OleDbCommand(query, connection))
				{
					AttachParameters(cmd, parameters);
					cmd.CommandTimeout = NonQueryCommandTimeout;
					try
					{
						// The transaction starts only after parameters and timeout are set. With
						// useTransaction false, the command runs without an explicit transaction
						// and nothing is rolled back.
						if(useTransaction)
						{
							cmd.Transaction = connection.BeginTransaction(isolation);
						}
						// The result is the affected-row count reported by the provider.
						int result = cmd.ExecuteNonQuery();
						if(useTransaction)
						{
							cmd.Transaction.Commit();
						}
						return result;
					}
					catch(Exception ex)
					{
						if(useTransaction)
						{
							cmd.Transaction.Rollback();
						}
						throw new TransactionFailedDataAccessException(ex);
					}
				}
			}
		}
		
		public static object ExecuteScalar(string connectionString, string query, QueryParameters parameters)
		{
			return ExecuteScalar(connectionString, query, parameters, IsolationLevel.ReadCommitted);
		}
		
		/// <summary>
		/// A transaction is always opened, even for a plain read, and it is committed after the
		/// value is read.
		/// </summary>
		public static object ExecuteScalar(string connectionString, string query, QueryParameters parameters, IsolationLevel isolation)
		{
			if(string.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentNullException("connectionString");
			}
			if(string.IsNullOrEmpty(query))
			{
				throw new ArgumentNullException("query");
			}
			using(var connection = new OleDbConnection(connectionString))
			{
				try
				{
					connection.Open();
				}
				catch(Exception ex)
				{
					throw new ConnectionFailedDataAccessException(ex);
				}
				using(var cmd = new OleDbCommand(query, connection))
				{
					try
					{
						cmd.Transaction = connection.BeginTransaction(isolation);
						AttachParameters(cmd, parameters);
						cmd.CommandTimeout = ScalarCommandTimeout;
						// ExecuteScalar yields the first column of the first row, or null when
						// there are no rows; DBNull is returned as is.
						var result = cmd.ExecuteScalar();
						cmd.Transaction.Commit();
						return result;
					}
					catch(Exception ex)
					{
						cmd.Transaction.Rollback();
						throw new TransactionFailedDataAccessException(ex);
					}
				}
			}
		}

		public static IDataReader GetReader(string connectionString, string query)
		{
			// An empty parameter collection is passed; AttachParameters skips it because its count
			// is zero.
			return GetReader(connectionString, query, new QueryParameters());
		}
		
		public static IDataReader GetReader(string connectionString, string query, QueryParameters parameters)
		{
			if(string.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentNullException("connectionString");
			}
			if(string.IsNullOrEmpty(query))
			{
				throw new ArgumentNullException("query");
			}
			// The connection is not wrapped in using, because CloseConnection ties its lifetime to
			// the returned reader.
			var connection = new OleDbConnection(connectionString);
			try
			{
				connection.Open();
			}
			catch(Exception ex)
			{
				if(connection != null)
				{
					connection.Dispose();
				}				
				throw new ConnectionFailedDataAccessException(ex);
			}
			var cmd = new OleDbCommand(query, connection);
			AttachParameters(cmd, parameters);
			cmd.CommandTimeout = ReaderCommandTimeout;
			try
			{
				// The caller must close or dispose the reader to release the connection.
				return cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception ex)
			{
				throw new TransactionFailedDataAccessException(ex);
			}
		}
		
		public static DataTable GetTableSchema(string connectionString, string tableName)
		{
			if(string.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentNullException("connectionString");
			}
			if(string.IsNullOrEmpty(tableName))
			{
				throw new ArgumentNullException("tableName");
			}
			using(var connection = new OleDbConnection(connectionString))
			{
				try
				{
					connection.Open();
				}
				catch(Exception ex)
				{
					throw new ConnectionFailedDataAccessException(ex);
				}
				try
				{					
					// The restrictions follow catalog, schema, table, column order; the nulls
					// leave schema and column unfiltered, so every column of the named table in
					// the current database comes back.
					return connection.GetSchema("Columns", new string[] { connection.Database, null, tableName, null });
				}
				catch(Exception ex)
				{
					throw new TransactionFailedDataAccessException(ex);
				}
			}
		}
		
		public static bool IsNull(object value)
		{
			// DBNull counts as null, so database values can be tested directly.
			return value == null || value == DBNull.Value;
		}
		
		public static bool IsNullOrEmpty(object value)
		{
			if(IsNull(value))
			{
				return true;
			}
			// Other values are judged by their ToString text, so 0 or a single space is not empty.
			return IsNullOrEmpty(value.ToString());
		}
		
		public static bool IsNullOrEmpty(string value)
		{
			if(value == null)
			{
				return true;
			}
			if(IsNull(value))
			{
				return true;
			}
			// Only zero length counts as empty; whitespace does not.
			return value.Length == 0;
		}
		
		public static bool HasRows(DataSet data)
		{
			return HasRows(data, 0);
		}
		
		public static bool HasRows(DataSet data, int tableIndex)
		{
			if(data == null)
			{
				return false;
			}
			// This check stops tableIndex + 1 from overflowing to a negative number. For example,
			// index 1 with one table gives 1 < 2, so the result is false.
			if(tableIndex == int.MaxValue)
			{
				return false;
			}
			if(data.Tables.Count < tableIndex + 1)
			{
				return false;
			}
			return HasRows(data.Tables[tableIndex]);
		}
		
		public static bool HasRows(DataTable table)
		{
			if(table == null)
			{
				return false;
			}
			return table.Rows.Count > 0;
		}
		
		public static string GetSchemaDataType(string value)
		{
			// Enum.Parse is case-sensitive and throws ArgumentException on an unknown name; a
			// numeric string is also accepted and returned as the matching member name when one
			// exists.
			return ((OleDbType)Enum.Parse(typeof(OleDbType), value)).ToString();
		}

		private static void AttachParameters(OleDbCommand cmd, QueryParameters parameters)
		{
			// A null command, null parameters or an empty collection adds nothing.
			if(cmd != null && parameters != null && parameters.Count > 0)
			{
				cmd.Parameters.AddRange(parameters.GetOleDbParameters());
			}
		}

		private static int FillCommandTimeout
		{
			get
			{
				// Settings are read on every access, so config changes take effect without a
				// restart. For example, "45" gives 45 seconds, while a missing or non-numeric
				// value such as "abc" falls back to 900.
				var timeoutString = ConfigurationManager.AppSettings["DatabaseClientFillCommandTimeout"];
				int timeout;
				if(!string.IsNullOrEmpty(timeoutString)
				   && int.TryParse(timeoutString, out timeout))
				{
					return timeout;
				}
				return DefaultDatabaseClientFillCommandTimeout;
			}
		}

		private static int NonQueryCommandTimeout
		{
			get
			{
				var timeoutString = ConfigurationManager.AppSettings["DatabaseClientNonQueryCommandTimeout"];
				int timeout;
				if(!string.IsNullOrEmpty(timeoutString)
				   && int.TryParse(timeoutString, out timeout))
				{
					return timeout;
				}
				return DatabaseClientNonQueryCommandTimeout;
			}
		}

		private static int ScalarCommandTimeout
		{
			get
			{
				var timeoutString = ConfigurationManager.AppSettings["DatabaseClientScalarCommandTimeout"];
				int timeout;
				if(!string.IsNullOrEmpty(timeoutString)
				   && int.TryParse(timeoutString, out timeout))
				{
					return timeout;
				}
				return DatabaseClientScalarCommandTimeout;
			}
		}

		private static int ReaderCommandTimeout
		{
			get
			{
				var timeoutString = ConfigurationManager.AppSettings["DatabaseClientReaderCommandTimeout"];
				int timeout;
				if(!string.IsNullOrEmpty(timeoutString)
				   && int.TryParse(timeoutString, out timeout))
				{
					return timeout;
				}
				return DatabaseClientReaderCommandTimeout;
			}
		}

		/// <summary>
		/// Built-in fallbacks in seconds, used when the matching app setting is missing or not an
		/// integer.
		/// </summary>
		private static int DatabaseClientReaderCommandTimeout = 180;
		private static int DatabaseClientScalarCommandTimeout = 180;
		private static int DatabaseClientNonQueryCommandTimeout = 360;
		private static int DefaultDatabaseClientFillCommandTimeout = 900;
	}
}
