/*
 * Takes uploaded address files into the database. Save writes the bytes into a Resources folder
 * under the application base directory, Import reads a saved file with the reader for a named
 * format and loads its rows, and Delete removes the file; every file name passes through
 * ResolvePath first. Loading runs in one serializable transaction on the nested
 * SqlServerDataLoader: tmp_BatchImport is emptied, filled by bulk copy, then copied into
 * rstBatchImport with country values normalized. The loader needs BeginTransaction before any Load
 * or Execute, because the transaction and the bulk copy object are created there.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Data;

namespace WeltaZo.Web.Core.Extensions.BatchShipping.Import
{
    public sealed class FileImporter
    {
        /// <summary>
        /// Resolved once in the static constructor. The folder is not created here, so it must
        /// already exist before Save writes into it.
        /// </summary>
        private static readonly DirectoryInfo resources;

        static FileImporter()
        {
            resources = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"));
        }

        private FileImporter()
        {
        }

        /// <summary>
        /// Saves the uploaded file to the resources directory.
        /// </summary>
        public static void Save(string fileName, byte[] data)
        {
            string target = ResolvePath(fileName);
            // string.Intern returns one shared instance per distinct path text, so concurrent Save
            // calls for the same path in this process take turns rather than writing the file at
            // once.
            lock (string.Intern(target))
            {
                // FileMode.Create replaces any existing file with the same name.
                using (FileStream fs = new FileStream(target, FileMode.Create))
                {
                    fs.Write(data, 0, data.Length);
                }
            }
        }

        /// <summary>
        /// The named format must exist. Otherwise GetFormat returns null and the factory fails
        /// while reading its FormatType.
        /// </summary>
        public static void Import(String id, String formatName, String formatType, String dataFileName, String sourceName, String description)
        {
            BatchAddressFormat format = BatchAddressFormatModifier.GetFormat(formatName);
            var fileToImport = ResolvePath(dataFileName);

            using (AddressReader reader = AddressReaderFactory.GetAddressReader(format, new FileInfo(fileToImport), id, description, sourceName))
            {
               ImportDataTable data = reader.ReadAll();

                // A file that yields no rows throws here, before any database work, so the staging
                // table and rstBatchImport are left untouched.
                if (data.Rows.Count == 0)
                {
                    throw new InvalidDataException();
                }

                // Load runs while the reader is still open, and the reader is disposed once the
                // load finishes or fails.
                Load(data);
            }
        }

        public static void Delete(string fileName)
        {
            FileInfo file = new FileInfo(ResolvePath(fileName));
            if (file.Exists)
            {
                file.Delete();
            }
        }

        /// <summary>
        /// Keeps names inside the resources folder. Root gets exactly one trailing separator, so a
        /// sibling such as "ResourcesOld" fails the prefix test, and GetFullPath resolves ".."
        /// first. Example: "..\web.config" becomes the base directory's web.config, which does not
        /// start with root, so it throws; "a.csv" becomes root + "a.csv" and is returned. An
        /// absolute name replaces root in Path.Combine and passes only if it lies under root.
        /// </summary>
        private static string ResolvePath(string fileName)
        {
            string root = resources.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(root, fileName));
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("File name must refer to a file within the resources directory.", "fileName");
            }
            return full;
        }

        /// <summary>
        /// Each loader call rolls back and wraps its own error. RollbackTransaction here then does
        /// nothing more, because the complete flag is already set, and throw passes the wrapped
        /// exception on.
        /// </summary>
        private static void Load(ImportDataTable data)
        {
            using (SqlServerDataLoader loader = new SqlServerDataLoader(Connections.WeltaZo))
            {
                try
                {
                    loader.BeginTransaction();

                    // Empties the staging table so only this file's rows reach the copy step. It
                    // runs inside the transaction, so a rollback restores the earlier contents.
                    loader.Execute("truncate table [tmp_BatchImport]");

                    loader.Load("[tmp_BatchImport]", data);

                    // Runs only after the bulk copy, so the INSERT ... SELECT sees every staged
                    // row of this file.
                    loader.Execute(GetLoadCommand());

                    loader.CommitTransaction();
                }
                catch
                {
                    loader.RollbackTransaction();
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds a lookup that maps each country's CountryName, IsoAlpha2, IsoAlpha3 and
        /// IsoNumeric3 to its CountryName. A staged Country equal to any of these becomes that
        /// CountryName; a value matching none, or NULL, becomes 'United States'. UNION drops
        /// duplicate (CountryId, Target) pairs, so a code equal to its own country name matches
        /// once. FaxNumber and TaxId are written as NULL, and ModifiedDate is set to the server's
        /// current time.
        /// </summary>
        private static SqlCommand GetLoadCommand()
        {
            return new SqlCommand(@"Insert into rstBatchImport
                            (
                                ImportId,
                                [Description],
                                Source,
                                FormatName,
                                FormatType,
                                Customer,
                                Company,
                                Contact,
                                AddressLine1,
                                AddressLine2,
                                AddressLine3,
                                City,
                                State,
                                PostalCode,
                                Country,
                                PhoneNumber,
                                FaxNumber,
                                EmailAddress,
                                TaxId,
                                Reference,
                                InternalShipmentNumber,
                                ProductCode,
                                ReferenceS1,
                                ReferenceS2,
                                ReferenceS3,
                                ReferenceS4,
                                ModifiedDate
                            )
                            select
                                ImportId,
                                [Description],
                                Source,
                                FormatName,
                                FormatType,
                                Customer,
                                Company,
                                Contact,
                                AddressLine1,
                                AddressLine2,
                                AddressLine3,
                                City,
                                State,
                                PostalCode,
                                coalesce(countryLookup.CountryName,'United States'),
                                PhoneNumber,
                                null,
                                EmailAddress,
                                null,
                                Reference,
                                InternalShipmentNumber,
                                ProductCode,
                                ReferenceS1,
                                ReferenceS2,
                                ReferenceS3,
                                ReferenceS4,
                                getdate()
                            from
                                [tmp_BatchImport] 
                                left join 
                                (
                                    select 
                                        rstCountries.CountryName,
                                        v.Target
                                    from 	
                                        rstCountries
                                        inner join 
                                        (
	                                        select CountryId, CountryName as Target from rstCountries union
	                                        select CountryId, IsoAlpha2 as Target from rstCountries union
	                                        select CountryId, IsoAlpha3 as Target from rstCountries union 
	                                        select CountryId, IsoNumeric3 as Target from rstCountries
                                        ) v on rstCountries.CountryId = v.CountryId 
                                 ) countryLookup on countryLookup.Target = tmp_BatchImport.Country
                            ;");
        }

        /// <summary>
        /// Executes bulk load on SQL Server instance.
        /// </summary>
        private class SqlServerDataLoader : IDisposable
        {
            /// <summary>
            /// These are seconds, used when neither the constructor nor the app settings supply a
            /// value.
            /// </summary>
            private const int DefaultBulkCopyTimeout = 1440;
            private const int DefaultCommandTimeout = 840;
            private bool disposed;

            private readonly int? commandTimeout;
            private readonly int? bcpTimeout;
            private readonly int? bcpBatchSize;
            private readonly SqlConnection con;

            /// <summary>
            /// Both stay null until BeginTransaction assigns them.
            /// </summary>
            private SqlBulkCopy bulkCopy;
            private SqlTransaction t;

            /// <summary>
            /// Passing nulls makes every setting fall back to app settings or the defaults.
            /// </summary>
            public SqlServerDataLoader(string oleDbConnectionString) : this(oleDbConnectionString, null, null, null)
            {
            }

            /// <summary>
            /// True whenever no transaction is pending. BeginTransaction clears it, and Commit or
            /// Rollback sets it again, so each transaction is ended at most once.
            /// </summary>
            private bool complete = true;
            public SqlServerDataLoader(string oleDbConnectionString, int? commandTimeout, int? bcpTimeout, int? bcpBatchSize)
            {
                // The connection string goes through ConnectionStringHelper.ToSqlConnectionString.
                // The connection is created here but only opened in BeginTransaction.
                this.con = new SqlConnection(
                    ConnectionStringHelper.ToSqlConnectionString(
                    oleDbConnectionString ));
                this.commandTimeout = commandTimeout;
                this.bcpTimeout = bcpTimeout;
                this.bcpBatchSize = bcpBatchSize;
            }


            /// <summary>
            /// Checks the constructor value first, then the DataLoaderBulkCopyTimeout setting if it
            /// parses as an int, else 1440. With no constructor value, a setting of "600" gives 600
            /// and "abc" gives 1440.
            /// </summary>
            private int BulkCopyTimeout
            {
                get
                {
                    if (bcpTimeout.HasValue)
                    {
                        return bcpTimeout.Value;
                    }
                    else
                    {
                        string batchSize = System.Configuration.ConfigurationManager.AppSettings["DataLoaderBulkCopyTimeout"];
                        int result;

                        if (!String.IsNullOrEmpty(batchSize) && int.TryParse(batchSize, out result))
                        {
                            return result;
                        }
                        else
                        {
                            return DefaultBulkCopyTimeout;
                        }
                    }
                }
            }


            /// <summary>
            /// Returns null when neither source sets a value, so SqlBulkCopy keeps its default
            /// batch size, which sends all rows in one batch.
            /// </summary>
            private int? BulkCopyBatchSize
            {
                get
                {
                    if (bcpBatchSize.HasValue)
                    {
                        return bcpBatchSize.Value;
                    }
                    else
                    {
                        string batchSize = System.Configuration.ConfigurationManager.AppSettings["DataLoaderBulkCopyBatchSize"];
                        int result;

                        if (!String.IsNullOrEmpty(batchSize) && int.TryParse(batchSize, out result))
                        {
                            return result;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }


            /// <summary>
            /// Uses the same lookup order as BulkCopyTimeout, with the DataLoaderCommandTimeout
            /// setting and a default of 840.
            /// </summary>
            private int CommandTimeout
            {
                get
                {
                    if (commandTimeout.HasValue)
                    {
                        return commandTimeout.Value;
                    }
                    else
                    {
                        string batchSize = System.Configuration.ConfigurationManager.AppSettings["DataLoaderCommandTimeout"];
                        int result;

                        if (!String.IsNullOrEmpty(batchSize) && int.TryParse(batchSize, out result))
                        {
                            return result;
                        }
                        else
                        {
                            return DefaultCommandTimeout;
                        }
                    }
                }
            }

            public void BeginTransaction()
            {
                BeginTransaction(IsolationLevel.Serializable);
            }

            /// <summary>
            /// A failure to open the connection is wrapped in ConnectionFailedDataAccessException.
            /// The bulk copy is enlisted in t, so its rows commit or roll back with the other
            /// commands. Its options check constraints, take a table lock, keep nulls instead of
            /// applying column defaults, and fire insert triggers.
            /// </summary>
            public void BeginTransaction(IsolationLevel isolation)
            {
                try
                {
                    con.Open();
                }
                catch (Exception ex)
                {
                    throw new ConnectionFailedDataAccessException(ex);
                }

                t = con.BeginTransaction(isolation);
                bulkCopy = new SqlBulkCopy(con, SqlBulkCopyOptions.CheckConstraints | SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.KeepNulls | SqlBulkCopyOptions.FireTriggers, t)
                 {
                     BulkCopyTimeout = this.BulkCopyTimeout
                 };

                if (this.BulkCopyBatchSize.HasValue)
                {
                    bulkCopy.BatchSize = this.BulkCopyBatchSize.Value;
                }

                complete = false;
            }

            /// <summary>
            /// Both Load overloads roll back the whole transaction on failure and rethrow the error
            /// wrapped, so the caller cannot continue after a failed Load.
            /// </summary>
            public void Load(string destinationTable, DataTable data)
            {
                try
                {
                    bulkCopy.DestinationTableName = destinationTable;
                    bulkCopy.WriteToServer(data);
                }
                catch (Exception ex)
                {
                    RollbackTransaction();
                    throw new TransactionFailedDataAccessException(ex);
                }
            }

            public void Load(string destinationTable, IDataReader reader)
            {
                try
                {
                    bulkCopy.DestinationTableName = destinationTable;
                    bulkCopy.WriteToServer(reader);
                }
                catch (Exception ex)
                {
                    RollbackTransaction();
                    throw new TransactionFailedDataAccessException(ex);
                }
            }

            /// <summary>
            /// The inner Execute already rolls back and wraps. Its exception is caught here and
            /// wrapped once more, and the second rollback does nothing because complete is already
            /// true.
            /// </summary>
            public void Execute(string sql)
            {
                try
                {
                    var cmd = con.CreateCommand();
                    cmd.CommandText = sql;
                    Execute(cmd);
                }
                catch (Exception ex)
                {
                    RollbackTransaction();
                    throw new TransactionFailedDataAccessException(ex);
                }
            }

            public void Execute(SqlCommand cmd)
            {
                try
                {
                    // SqlClient requires a command on a connection with a pending local
                    // transaction to carry that transaction. Connection, transaction and timeout
                    // are therefore set on every command, including ones built elsewhere such as
                    // GetLoadCommand's.
                    cmd.Connection = con;
                    cmd.Transaction = t;
                    cmd.CommandTimeout = this.CommandTimeout;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    RollbackTransaction();
                    throw new TransactionFailedDataAccessException(ex);
                }
            }

            public void CommitTransaction()
            {
                // Commits only while a transaction is pending, so a second call does nothing.
                if (!complete)
                {
                    t.Commit();
                    complete = true;
                }
            }

            public void RollbackTransaction()
            {
                if (!complete)
                {
                    // Errors from Rollback are discarded so that the exception which caused the
                    // rollback is the one that reaches the caller; complete is set either way.
                    try { t.Rollback(); }
                    catch { }
                    complete = true;
                }
            }


            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }


            /// <summary>
            /// Cleanup happens only for an open connection: a pending transaction is rolled back,
            /// then the using block closes and disposes the connection. disposed is set even on the
            /// finalizer path.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!disposed)
                {
                    if (disposing)
                    {
                        if (con != null && con.State == ConnectionState.Open)
                        {
                            using (con)
                            {
                                if (!complete)
                                {
                                    try { t.Rollback(); }
                                    catch { }
                                }

                                con.Close();
                            }
                        }
                    }
                }
                disposed = true;
            }

            /// <summary>
            /// Passes false so no managed object is touched during finalization; only the disposed
            /// flag changes.
            /// </summary>
            ~SqlServerDataLoader()
            {
                Dispose(false);
            }
        }
    }
}
