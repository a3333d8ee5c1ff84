/*
 * Expands a batch ship request into one rstBatchControl row per package, ships those rows a chunk
 * at a time through ManagedObjectHelper, and reports which shipped package should be labelled
 * next. InitializeBatchTransaction must run first. It copies every rstBatchImport row after the
 * first into control rows and saves them in a single transaction through the nested
 * SqlServerDataLoader, deleting before it bulk-loads. ProcessBatch is then called repeatedly: each
 * call handles at most the configured number of rows still at ShipStatus 0, marks each one 1 or 2,
 * and sets HasMore when it stopped at that limit. FillWithNext and SetBatchControlLabelStatus
 * drive the label stage, using counts over the same table, and ClearBatchControl removes an
 * order's rows.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using WeltaZo.Integration;
using WeltaZo.Integration.Database;
using WeltaZo.Integration.Diagnostics;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Text;
using WeltaZo.Plugins;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Plugins.Data;
using WeltaZo.Web.Core.Engine;
using WeltaZo.Web.Core.Extensions;

namespace WeltaZo.Web.Core
{
    /// <summary>
    /// Holds no instance state; every method reads or writes rstBatchControl, so progress survives
    /// between calls and between instances.
    /// </summary>
    public class BatchShipping
    {
        public BatchShipping()
        {

        }

        public static string BatchAddressReferenceType
        {
            get { return "*"; }
        }

        /// <summary>
        /// Builds the control rows for a new batch, one row for each package of each import row. If
        /// rows already exist under this batch identifier it returns without changing anything, so
        /// a repeated call does not duplicate work.
        /// </summary>
        public void InitializeBatchTransaction(BatchShipRequest request)
        {
            if (request == null || !request.IsBatch)
                return;

            // A batch that already has control rows is treated as in progress; calling again after
            // ClearBatchControl or a full delete lets it be rebuilt.
            if (IsBatchInProgress(request.Identifier.ToString()))
                return;

            var batchImport = GetBatchImport(request.ImportId);
            // Fetched with no batch identifier, so the query filters on an empty identifier; the
            // table mainly supplies the control columns that new rows are added to.
            var batchControl = GetBatchControlTable();

            // The first import row is dropped and never becomes a shipment; an import with no rows
            // makes RemoveAt throw here.
            batchImport.Rows.RemoveAt(0);
            batchImport.AcceptChanges();

            foreach (DataRow row in batchImport.Rows)
            {
                // Shipment numbers continue from the request's counter. For example, with
                // NextShipmentNumber 10, two remaining import rows and TotalPackageCount 3, this
                // yields shipments 11 and 12 with packages 1 to 3 each, six rows in total, and
                // leaves the counter at 12.
                request.NextShipmentNumber = request.NextShipmentNumber + 1;

                for (int packageNumber = 1; packageNumber <= request.TotalPackageCount; packageNumber++)
                {
                    DataRow dataRow = batchControl.NewRow();
                    dataRow["BatchIdentifier"] = request.Identifier.ToString();
                    dataRow["SiteName"] = request.Identifier.SiteName;
                    dataRow["OrderNumber"] = request.Identifier.OrderNumber;
                    dataRow["ShipmentNumber"] = request.NextShipmentNumber;
                    dataRow["PackageNumber"] = packageNumber;
                    // Both statuses start at 0; ProcessBatch only picks up rows with ShipStatus 0,
                    // and the label queries treat 0 as not yet labelled.
                    dataRow["ShipStatus"] = 0;
                    dataRow["LabelStatus"] =  0;
                    dataRow["Customer"] = row["Customer"].ToString();
                    dataRow["Company"] = row["Company"].ToString();
                    dataRow["Contact"] = row["Contact"].ToString();
                    dataRow["AddressLine1"] = row["AddressLine1"].ToString();
                    dataRow["AddressLine2"] = row["AddressLine2"].ToString();
                    dataRow["AddressLine3"] = row["AddressLine3"].ToString();
                    dataRow["City"] = row["City"].ToString();
                    dataRow["State"] = row["State"].ToString();
                    dataRow["PostalCode"] = row["PostalCode"].ToString();
                    // The import's Country column feeds CountryName. FaxNumber has no import
                    // column, so it is not set here.
                    dataRow["CountryName"] = row["Country"].ToString();
                    dataRow["PhoneNumber"] = row["PhoneNumber"].ToString();
                    dataRow["EmailAddress"] = row["EmailAddress"].ToString();
                    dataRow["Reference"] = row["Reference"].ToString();
                    dataRow["InternalShipmentNumber"] = row["InternalShipmentNumber"].ToString();
                    dataRow["ProductCode"] = row["ProductCode"].ToString();
                    dataRow["ReferenceS1"] = row["ReferenceS1"].ToString();
                    dataRow["ReferenceS2"] = row["ReferenceS2"].ToString();
                    dataRow["ReferenceS3"] = row["ReferenceS3"].ToString();
                    dataRow["ReferenceS4"] = row["ReferenceS4"].ToString();
                    batchControl.Rows.Add(dataRow);
                }
            }

            // Replaces any rows stored under this identifier with the new table in one
            // transaction, so a failure leaves the previous rows in place.
            SaveBatchControl(batchControl, request.Identifier.ToString());
        }

        /// <summary>
        /// Ships the next chunk of unshipped control rows and reports whether more remain. Callers
        /// loop until HasMore is false; every attempted row leaves ShipStatus 0, so it is not
        /// retried on the next call, even when it fails.
        /// </summary>
        public BatchProcessorResult ProcessBatch(BatchShipRequest request)
        {
            if (request == null || !request.IsBatch)
                return new BatchProcessorResult { Success = true, HasMore = false, Message = string.Empty };

            // When CurrentPackageIndicator is above zero the query returns only package 1 rows;
            // otherwise it returns all packages. The view then keeps only rows with ShipStatus 0,
            // in the query's order, because no sort is given.
            DataView batchControl = new DataView(GetBatchControlTable(request.Identifier.ToString(), request.CurrentPackageIndicator), "ShipStatus=0", string.Empty, DataViewRowState.CurrentRows);

            if (batchControl.Count == 0)
                return new BatchProcessorResult { Success = true, HasMore = false, Message = string.Empty };

            // Chunk size comes from the Property table and falls back to 50.
            int size = GetBatchShipRequestSize();

            ManagedObjectHelper helper = new ManagedObjectHelper();
            // The shipment named in the request is loaded once and reused as a template. Its
            // identifier, address and reference are overwritten for each batch shipment.
            Shipment shipment = helper.GetShipment(request.Identifier.SiteName, request.Identifier.OrderNumber, request.Identifier.ShipmentNumber);
            // Where keeps a reference to the original package collection, so clearing
            // shipment.Packages on the next line does not empty this query. Each Single call below
            // re-runs the filter over that collection.
            var packages = shipment.Packages.Where(x => x.Status != PackageStatus.Shipped);
            shipment.Packages = null;
            var sequence = 0;

            foreach (DataRowView source in batchControl)
            {
                ShipmentIdentifier shipIdentifier = new ShipmentIdentifier
                {
                    SiteName = source["SiteName"].ToString(),
                    OrderNumber = source["OrderNumber"].ToString(),
                    ShipmentNumber = source["ShipmentNumber"].ToString()
                };

                int packageNumber = (int)source["PackageNumber"];

                PackageIdentifier identifier = new PackageIdentifier { 
                        SiteName = shipIdentifier.SiteName,
                        OrderNumber = shipIdentifier.OrderNumber,
                        ShipmentNumber = shipIdentifier.ShipmentNumber,
                        PackageNumber = packageNumber
                };

                // Single throws when the template has no unshipped package with this number, or
                // more than one. This happens outside the try, so the exception leaves
                // ProcessBatch and the row keeps ShipStatus 0.
                Package package = packages.Single(x => x.PackageIdentifier.PackageNumber == identifier.PackageNumber);
                package.PackageIdentifier = identifier;
                package.ShipResult = null;
                
                try
                {
                    // Package 1 creates the shipment. It relies on the query order, which sorts by
                    // shipment number and then package number, so package 1 of each shipment is
                    // handled before its other packages.
                    if (package.PackageIdentifier.PackageNumber == 1)
                    {
                        shipment.ShipmentIdentifier = shipIdentifier;
                        shipment.ShipToAddress = new Address { AddressType = AddressType.ShipTo };
                        // Each value passes through CleanInput, so DBNull columns become empty
                        // strings rather than "DBNull" text.
                        shipment.ShipToAddress.AddressLine1 = CleanInput(source["AddressLine1"]);
                        shipment.ShipToAddress.AddressLine2 = CleanInput(source["AddressLine2"]);
                        shipment.ShipToAddress.AddressLine3 = CleanInput(source["AddressLine3"]);
                        shipment.ShipToAddress.City = CleanInput(source["City"]);
                        shipment.ShipToAddress.CompanyName = CleanInput(source["Company"]);
                        shipment.ShipToAddress.ContactName = CleanInput(source["Contact"]);
                        shipment.ShipToAddress.CountryName = CleanInput(source["CountryName"]);
                        shipment.ShipToAddress.CustomerName = CleanInput(source["Customer"]);
                        shipment.ShipToAddress.EmailAddress = CleanInput(source["EmailAddress"]);
                        shipment.ShipToAddress.FaxNumber = CleanInput(source["FaxNumber"]);
                        shipment.ShipToAddress.PhoneNumber = CleanInput(source["PhoneNumber"]);
                        shipment.ShipToAddress.PostalCode = CleanInput(source["PostalCode"]);
                        shipment.ShipToAddress.ReferenceNumber = CleanInput(source["Reference"]);
                        shipment.ShipToAddress.State = CleanInput(source["State"]);

                        shipment.Reference = new ShipmentReference
                        {
                            InternalShipmentNumber = CleanInput(source["InternalShipmentNumber"]),
                            ProductCode = CleanInput(source["ProductCode"]),
                            ReferenceS1 = CleanInput(source["ReferenceS1"]),
                            ReferenceS2 = CleanInput(source["ReferenceS2"]),
                            ReferenceS3 = CleanInput(source["ReferenceS3"]),
                            ReferenceS4 = CleanInput(source["ReferenceS4"])
                        };

                        helper.CreateShipment(shipment);
                    }

                    // Uses the service from shipment.ShipResult, which the preceding
                    // CreateShipment call for this shipment is expected to have filled.
                    helper.AddPackage(package, shipment.ShipResult.ShippingService);
                    helper.ShipPackage(identifier.SiteName, identifier.OrderNumber, identifier.ShipmentNumber, identifier.PackageNumber, request.ShipDate);

                    // The whole shipment is shipped after the package whose number equals
                    // PackageCountForLabels, dated now rather than with request.ShipDate.
                    if (package.PackageIdentifier.PackageNumber == shipment.PackageCountForLabels)
                        helper.ShipShipment(shipIdentifier.SiteName, shipIdentifier.OrderNumber, shipIdentifier.ShipmentNumber, DateTime.Now);

                    SetBatchControlStatus(package.PackageIdentifier);
                }
                catch (Exception ex)
                {
                    // Marks the row ShipStatus 2 and writes rstErrorLog. The exception is
                    // swallowed, so the rest of the chunk is still attempted.
                    SetBatchControlStatus(package.PackageIdentifier, ex);
                }

                // Failed rows count toward the chunk. With 120 pending rows and size 50, three
                // calls handle 50, 50 and 20 rows and return HasMore true, true, false. With
                // exactly 50 rows, the first call returns HasMore true and the next finds nothing
                // and returns false.
                sequence++;

                if (sequence >= size)
                    return new BatchProcessorResult { Success = true, HasMore = true, Message = string.Empty };
            }

            return new BatchProcessorResult { Success = true, HasMore = false, Message = string.Empty };
        }

        /// <summary>
        /// Fills result with label-stage progress and the next package to label for the request's
        /// site and order. It runs five queries in one round trip and reads the result sets by
        /// position.
        /// </summary>
        public void FillWithNext(BatchLabelRequest result, BatchShipRequest request)
        {
            // The queries filter on SiteName and OrderNumber, not BatchIdentifier, so they count
            // across every shipment number of the order. @packageNumber 0 means all packages in
            // the Remaining count. The last two queries choose the next shipped but unlabelled row
            // (ShipStatus 1 or 2) and differ only in whether shipment number or package number
            // sorts first. Sorting on ShipStatus puts successful rows (1) before failed ones (2).
            string sql = @"select 
	                            count(1) as Total
                            from 
	                            rstBatchControl (nolock)
                            where 
	                            SiteName = @siteName and 
	                            OrderNumber = @orderNumber 
                            ;
                            select 
	                            count(*) as Remaining
                            from 
	                            rstBatchControl (nolock)
                            where 
	                            SiteName = @siteName and 
	                            OrderNumber = @orderNumber AND (LabelStatus is null OR LabelStatus = 0) and 
	                            PackageNumber = case when @packageNumber = 0 then PackageNumber else @packageNumber end
                            ;
                            select 
	                            count(*) as RemainingBatch
                            from 
	                            rstBatchControl (nolock)
                            where 
	                            SiteName = @siteName and 
	                            OrderNumber = @orderNumber and (ShipStatus = 0 OR LabelStatus = 0)
                            ;
                            select top 1 
	                            SiteName,
	                            OrderNumber,
	                            ShipmentNumber,
	                            PackageNumber
                            from 
	                            rstBatchControl (nolock)
                            where 
	                            SiteName = @siteName and 
	                            OrderNumber = @orderNumber and 
	                            ShipStatus > 0 and 
	                            LabelStatus = 0
                            Order by 
                                SiteName,
	                            OrderNumber,
                                ShipStatus,
	                            case 
		                            when IsNumeric(ShipmentNumber) = 1 and len(ShipmentNumber) < 10 then cast(ShipmentNumber as int)
		                            else 0 
	                            end,
	                            PackageNumber
                            ;
                            select top 1 
	                            SiteName,
	                            OrderNumber,
	                            ShipmentNumber,
	                            PackageNumber
                            from 
	                            rstBatchControl (nolock)
                            where 
	                            SiteName = @siteName and 
	                            OrderNumber = @orderNumber and 
	                            ShipStatus > 0 and 
	                            LabelStatus = 0
                            Order by 
                                SiteName,
	                            OrderNumber,
                                ShipStatus,
                                PackageNumber,
	                            case 
		                            when IsNumeric(ShipmentNumber) = 1 and len(ShipmentNumber) < 10 then cast(ShipmentNumber as int)
		                            else 0 
	                            end";

            using (SqlConnection connection = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                connection.Open();

                using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@siteName", request.Identifier.SiteName);
                    adapter.SelectCommand.Parameters.AddWithValue("@orderNumber", request.Identifier.OrderNumber);
                    // Only the Remaining count uses the package filter. Total and RemainingBatch
                    // always cover all packages of the order.
                    adapter.SelectCommand.Parameters.AddWithValue("@packageNumber", request.CurrentPackageIndicator);

                    using (DataSet dataSet = new DataSet())
                    {
                        adapter.Fill(dataSet);

                        int total = 0;

                        if (dataSet.Tables[0].Rows.Count > 0)
                            total = dataSet.Tables[0].Rows[0].Field<int>(0);

                        int remaining = 0;

                        if (dataSet.Tables[1].Rows.Count > 0)
                            remaining = dataSet.Tables[1].Rows[0].Field<int>(0);

                        int remainingBatch = 0;

                        if (dataSet.Tables[2].Rows.Count > 0)
                            remainingBatch = dataSet.Tables[2].Rows[0].Field<int>(0);

                        // Nothing left to label, or no rows at all, means progress is 100 and
                        // there is no next row. HasMore still reports rows that are unshipped or
                        // unlabelled across all packages.
                        if (total == 0 || remaining == 0)
                        {
                            result.SiteName = request.Identifier.SiteName;
                            result.OrderNumber = request.Identifier.OrderNumber;
                            result.Progress = 100;
                            result.HasNext = false;
                            result.HasMore = remainingBatch > 0;
                            return;
                        }

                        result.HasNext = true;
                        // Decimal arithmetic avoids integer division; total 10 with remaining 4
                        // gives (6 / 10) * 100 = 60.
                        result.Progress = (int)(((decimal)(total - remaining) / (decimal)total) * 100);

                        // Shipment mode takes the fourth result set, which orders by shipment
                        // before package. Any other mode takes the fifth, which orders by package
                        // first.
                        System.Data.DataTable currentTable = (request.Mode == Extensions.BatchShipping.BatchMode.Shipment ? dataSet.Tables[3] : dataSet.Tables[4]);

                        if (currentTable.Rows.Count > 0)
                        {
                            result.HasLabel = true;
                            result.SiteName = currentTable.Rows[0].Field<string>("SiteName");
                            result.OrderNumber = currentTable.Rows[0].Field<string>("OrderNumber");
                            result.ShipmentNumber = currentTable.Rows[0].Field<string>("ShipmentNumber");
                            result.PackageNumber = currentTable.Rows[0].Field<int>("PackageNumber").ToString();
                        }
                        else
                        {
                            // Rows remain to be labelled, but none has been shipped yet, so
                            // HasNext is true with no label to print.
                            result.HasLabel = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null and DBNull become an empty string. Any other value is converted with ToString and
        /// cleaned like a string.
        /// </summary>
        private static string CleanInput(object input)
        {
            if (input == null || input == DBNull.Value)
                return string.Empty;

            return CleanInput(input.ToString());
        }

        /// <summary>
        /// Normalization is done by InputHelper.Normalize. A null result becomes empty, and other
        /// results are trimmed at both ends.
        /// </summary>
        private static string CleanInput(string input)
        {
            var value = InputHelper.Normalize(input);

            if (value == null)
                return string.Empty;

            return value.Trim();
        }

        private void SetBatchControlStatus(PackageIdentifier identifier)
        {
            SetBatchControlStatus(identifier, null);
        }

        /// <summary>
        /// Sets ShipStatus to 1 when ex is null and to 2 otherwise, then logs the error for
        /// failures. The placeholders are unnamed, so the Add calls must follow the order of the ?
        /// marks in the statement.
        /// </summary>
        private void SetBatchControlStatus(PackageIdentifier identifier, Exception ex)
        {
            string sql = "update rstBatchControl set ShipStatus = ? where SiteName = ? and OrderNumber = ? and ShipmentNumber = ? and PackageNumber = ?";

            QueryParameters parameters = new QueryParameters();

            parameters.Add("@ShipStatus", (ex == null ? 1 : 2));
            parameters.Add("@SiteName", identifier.SiteName);
            parameters.Add("@OrderNumber", identifier.OrderNumber);
            parameters.Add("@ShipmentNumber", identifier.ShipmentNumber);
            parameters.Add("@PackageNumber", identifier.PackageNumber);
            
            DatabaseClient.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);

            if (ex != null)
                LogError(identifier, ex);
        }

        /// <summary>
        /// Marks one package row as labelled, with LabelStatus 1, which removes it from
        /// FillWithNext's Remaining count and from its next-row queries.
        /// </summary>
        public void SetBatchControlLabelStatus(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            string sql = "update rstBatchControl set LabelStatus = ? where SiteName = ? and OrderNumber = ? and ShipmentNumber = ? and PackageNumber = ?";

            QueryParameters parameters = new QueryParameters();

            parameters.Add("@LabelStatus", 1);
            parameters.Add("@SiteName", siteName);
            parameters.Add("@OrderNumber", orderNumber);
            parameters.Add("@ShipmentNumber", shipmentNumber);
            parameters.Add("@PackageNumber", packageNumber);

            DatabaseClient.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
        }

        /// <summary>
        /// Writes one rstErrorLog row, with ErrorSource fixed in the statement. Date and time come
        /// from two separate DateTime.Now reads.
        /// </summary>
        private void LogError(PackageIdentifier identifier, Exception ex)
        {
            string sql = @"insert into rstErrorLog(ErrorDate,ErrorTime,SiteName,OrderNumber, ShipmentNumber,PackageNumber,ErrorSource,ErrorMessage) 
                            values (?,?,?,?,?,?,'BatchAddressShipping',?)";

            QueryParameters parameters = new QueryParameters();

            parameters.Add("@ErrorDate", DateTime.Now);
            parameters.Add("@ErrorTime", DateTime.Now);
            parameters.Add("@SiteName", identifier.SiteName);
            parameters.Add("@OrderNumber", identifier.OrderNumber);
            parameters.Add("@ShipmentNumber", identifier.ShipmentNumber);
            parameters.Add("@PackageNumber", identifier.PackageNumber);
            parameters.Add("@ErrorMessage", (ex == null ? "Unknown" : ex.Message));

            DatabaseClient.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
        }

        /// <summary>
        /// Deletes every control row for the site and order, whatever its batch identifier, which
        /// lets InitializeBatchTransaction build that batch again.
        /// </summary>
        public void ClearBatchControl(string siteName, string orderNumber)
        {
            string sql = "delete from rstBatchControl where SiteName = ? AND OrderNumber = ?";

            QueryParameters parameters = new QueryParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@OrderNumber", orderNumber);

            DatabaseClient.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
        }

        /// <summary>
        /// True when at least one control row carries this exact identifier. A null or DBNull
        /// scalar counts as false.
        /// </summary>
        public bool IsBatchInProgress(string identifier)
        {
            string sql = "select count(1) from rstBatchControl where BatchIdentifier = ?";
            QueryParameters parameters = new QueryParameters();
            parameters.Add("@BatchIdentifier", identifier);
            object value = DatabaseClient.ExecuteScalar(DataSources.WeltaZo, sql, parameters);
            return (value != null && value != DBNull.Value && (int)value > 0);
        }

        static readonly int DEFAULT_BATCH_REQUEST_SIZE = 50;

        /// <summary>
        /// Reads BatchShipRequestSize from the Property table under WeltaZo/SupportSettings. A
        /// missing row or null value gives 50, and the value is otherwise converted by
        /// InputHelper.MakeInt32 with 50 as its fallback.
        /// </summary>
        private static int GetBatchShipRequestSize()
        {
            string sql = "select PropertyValue from Property where PropertyName = 'BatchShipRequestSize' and PropertyPath = 'WeltaZo/SupportSettings'";
            object request = DatabaseClient.ExecuteScalar(DataSources.WeltaZo, sql, null);

            if (request == null || request == DBNull.Value)
                return DEFAULT_BATCH_REQUEST_SIZE;

            return InputHelper.MakeInt32(request.ToString(), DEFAULT_BATCH_REQUEST_SIZE);
        }

        private static DataTable GetBatchControlTable()
        {
            return GetBatchControlTable(null, 0);
        }

        /// <summary>
        /// Returns control rows for one batch, ordered by site, order, shipment number and package.
        /// Any positive packageNumber limits the result to package 1 rows, and zero or below
        /// returns every package.
        /// </summary>
        private static DataTable GetBatchControlTable(string batchIdentifier, int packageNumber)
        {
            // The shipment-number sort casts only numeric values shorter than 10 characters, so at
            // most nine digits fit in int. Everything else sorts as 0, ahead of numbered
            // shipments.
            const string sql = @"
                            select 
                                BatchIdentifier,
                                SiteName,
                                OrderNumber,
                                ShipmentNumber,
                                PackageNumber,
                                ShipStatus,
                                LabelStatus,
                                Customer,
                                Company,
                                Contact,
                                AddressLine1,
                                AddressLine2,
                                AddressLine3,
                                City,
                                State,
                                PostalCode,
                                CountryName,
                                PhoneNumber,
                                FaxNumber,
                                EmailAddress,
                                Reference,
                                InternalShipmentNumber,
                                ProductCode,
                                ReferenceS1,
                                ReferenceS2,
                                ReferenceS3,
                                ReferenceS4
                            from
                                rstBatchControl
                            where
                                BatchIdentifier = ? and 
                                PackageNumber = case when 0 = ? then PackageNumber else 1 end 
                            Order by 
                                SiteName,
                                OrderNumber,
                                case 
                                    when IsNumeric(ShipmentNumber) = 1  and len(ShipmentNumber) < 10 then cast(ShipmentNumber as int)
                                    else 0 
                                end,
                                PackageNumber
                            ";

            QueryParameters parameters = new QueryParameters();
            // A null identifier is sent as an empty string.
            parameters.Add("@BatchIdentifier", batchIdentifier ?? string.Empty);
            parameters.Add("@PackageNumber", packageNumber <= 0 ? 0 : packageNumber);
            
            return DatabaseClient.GetDataSet(DataSources.WeltaZo, sql, parameters).Tables[0];
        }

        /// <summary>
        /// Returns every rstBatchImport row for the import id as the first table of the data set,
        /// with null ids sent as an empty string. Column names here must match the ones
        /// InitializeBatchTransaction reads.
        /// </summary>
        private static DataTable GetBatchImport(string importId)
        {
            const string sql = @"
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
                                Country,
                                PhoneNumber,
                                EmailAddress,
                                Reference,
                                InternalShipmentNumber,
                                ProductCode,
                                ReferenceS1,
                                ReferenceS2,
                                ReferenceS3,
                                ReferenceS4
                            from 
	                            rstBatchImport
                            where 
	                            ImportId = ? 
                            ";

            using (OleDbConnection oleDb = new OleDbConnection(Connections.WeltaZo))
            {
                oleDb.Open();

                using (OleDbCommand cmd = new OleDbCommand(sql, oleDb))
                {
                    QueryParameters parameters = new QueryParameters();

                    parameters.Add("@ImportId", importId ?? string.Empty);

                    return DatabaseClient.GetDataSet(DataSources.WeltaZo, sql, parameters).Tables[0];
                }
            }
        }

        /// <summary>
        /// Deletes the batch's existing rows, bulk-loads the table and commits. On any failure it
        /// logs the message, rolls back and rethrows a plain Exception that carries only the
        /// message.
        /// </summary>
        private static void SaveBatchControl(DataTable t, string batchIdentifier)
        {
            using (SqlServerDataLoader loader = new SqlServerDataLoader(Connections.WeltaZo))
            {
                try
                {
                    loader.BeginTransaction();
                    loader.Execute(GetDeleteCommand(batchIdentifier));
                    loader.Load("rstBatchControl", t);
                    loader.CommitTransaction();
                }
                catch (Exception ex)
                {
                    new Logger().Log(ex.Message);
                    // Often a no-op, because the loader's Execute and Load already roll back
                    // before throwing. The complete flag makes the second call harmless.
                    loader.RollbackTransaction();
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// The command has no connection yet; SqlServerDataLoader.Execute attaches its connection
        /// and open transaction.
        /// </summary>
        private static SqlCommand GetDeleteCommand(string id)
        {
            SqlCommand cmd = new SqlCommand("delete from rstBatchControl where BatchIdentifier = @BatchIdentifier");
            cmd.Parameters.AddWithValue("@BatchIdentifier", id);
            return cmd;
        }

        /// <summary>
        /// Runs commands and SqlBulkCopy loads on one SqlConnection inside one transaction. The
        /// complete flag is false only while a transaction is open, so commit, rollback and dispose
        /// never act twice on it.
        /// </summary>
        private class SqlServerDataLoader : IDisposable
        {
            /// <summary>
            /// Timeouts are in seconds and are used only when neither a constructor value nor an
            /// app setting supplies one.
            /// </summary>
            private const int DefaultBulkCopyTimeout = 1440;
            private const int DefaultCommandTimeout = 840;

            private bool disposed;

            private readonly int? commandTimeout;
            private readonly int? bcpTimeout;
            private readonly int? bcpBatchSize;
            private readonly SqlConnection con;
            private SqlBulkCopy bulkCopy;
            private SqlTransaction t;
            private bool complete = true;

            public SqlServerDataLoader(string oleDbConnectionString) : this(oleDbConnectionString, null, null, null) { }

            /// <summary>
            /// Accepts an OLE DB connection string and converts it for SqlClient. A null timeout or
            /// batch size falls back to app settings and then to defaults.
            /// </summary>
            public SqlServerDataLoader(string oleDbConnectionString, int? commandTimeout, int? bcpTimeout, int? bcpBatchSize)
            {
                con = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(oleDbConnectionString));
                this.commandTimeout = commandTimeout;
                this.bcpTimeout = bcpTimeout;
                this.bcpBatchSize = bcpBatchSize;
            }

            public void BeginTransaction()
            {
                BeginTransaction(System.Data.IsolationLevel.Serializable);
            }

            /// <summary>
            /// Opens the connection here, and a failure to open is wrapped in
            /// ConnectionFailedDataAccessException. The bulk copy shares the transaction, checks
            /// constraints, takes a table lock, keeps nulls and fires triggers.
            /// </summary>
            public void BeginTransaction(System.Data.IsolationLevel isolation)
            {
                try { con.Open(); } catch (Exception ex) { throw new ConnectionFailedDataAccessException(ex); }
                t = con.BeginTransaction(isolation);
                bulkCopy = new SqlBulkCopy(con, 
                                           SqlBulkCopyOptions.CheckConstraints | 
                                           SqlBulkCopyOptions.TableLock | 
                                           SqlBulkCopyOptions.KeepNulls | 
                                           SqlBulkCopyOptions.FireTriggers, 
                                           t) { BulkCopyTimeout = BulkCopyTimeout };

                // Without a configured batch size, SqlBulkCopy keeps its default and sends all
                // rows as one batch.
                if (BulkCopyBatchSize.HasValue)
                    bulkCopy.BatchSize = BulkCopyBatchSize.Value;

                complete = false;
            }

            /// <summary>
            /// Requires BeginTransaction first, since bulkCopy is created there. Any failure rolls
            /// back the whole transaction before it is rethrown wrapped.
            /// </summary>
            public void Load(string destinationTable, System.Data.DataTable data)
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

            public void Load(string destinationTable, System.Data.IDataReader reader)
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
            /// A failure from the inner overload arrives already wrapped, is wrapped a second time,
            /// and its second rollback does nothing.
            /// </summary>
            public void Execute(string sql)
            {
                try
                {
                    SqlCommand cmd = con.CreateCommand();
                    cmd.CommandText = sql;
                    Execute(cmd);
                }
                catch (Exception ex)
                {
                    RollbackTransaction();
                    throw new TransactionFailedDataAccessException(ex);
                }
            }

            /// <summary>
            /// Attaches the loader's connection and transaction to the command, so commands built
            /// elsewhere, such as GetDeleteCommand, run inside the same unit of work.
            /// </summary>
            public void Execute(SqlCommand cmd)
            {
                try
                {
                    cmd.Connection = con;
                    cmd.Transaction = t;
                    cmd.CommandTimeout = CommandTimeout;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    RollbackTransaction();
                    throw new TransactionFailedDataAccessException(ex);
                }
            }

            /// <summary>
            /// Does nothing when no transaction is pending, including after a rollback.
            /// </summary>
            public void CommitTransaction()
            {
                if (!complete)
                {
                    t.Commit();
                    complete = true;
                }
            }

            /// <summary>
            /// Errors from Rollback are ignored so the original failure can still be thrown by the
            /// caller; the transaction is then treated as finished.
            /// </summary>
            public void RollbackTransaction()
            {
                if (!complete)
                {
                    try
                    {
                        t.Rollback();
                    }
                    catch {}
                    
                    complete = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Rolls back a still-pending transaction and closes and disposes the connection only
            /// when it is open. The finalizer path touches no managed objects and only records
            /// disposal.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        // Dispose managed resources.
                        if (con != null)
                        {
                            if (con.State == System.Data.ConnectionState.Open)
                            {
                                using (con)
                                {
                                    if (!complete)
                                    {
                                        try
                                        {
                                            t.Rollback();
                                        }
                                        catch { }
                                    }
                                    
                                    con.Close();
                                }
                            }
                        }
                    }
                }

                disposed = true;
            }

            /// <summary>
            /// Uses the constructor value first, then the DataLoaderBulkCopyTimeout app setting if
            /// it parses as an integer, then 1440.
            /// </summary>
            private int BulkCopyTimeout
            {
                get
                {
                    if (bcpTimeout.HasValue)
                        return bcpTimeout.Value;
                    
                    string timeout = System.Configuration.ConfigurationManager.AppSettings["DataLoaderBulkCopyTimeout"];
                    int seconds;

                    if (!string.IsNullOrEmpty(timeout) && int.TryParse(timeout, out seconds))
                        return seconds;

                    return DefaultBulkCopyTimeout;
                }
            }

            /// <summary>
            /// Uses the constructor value first, then the DataLoaderBulkCopyBatchSize app setting,
            /// and otherwise null so the bulk copy keeps its own default.
            /// </summary>
            private int? BulkCopyBatchSize
            {
                get
                {
                    if (bcpBatchSize.HasValue)
                        return bcpBatchSize.Value;

                    string batchSize = System.Configuration.ConfigurationManager.AppSettings["DataLoaderBulkCopyBatchSize"];
                    int size;

                    if (!string.IsNullOrEmpty(batchSize) && int.TryParse(batchSize, out size))
                        return size;

                    return null;
                }
            }

            /// <summary>
            /// Uses the constructor value first, then the DataLoaderCommandTimeout app setting if
            /// it parses, then 840.
            /// </summary>
            private int CommandTimeout
            {
                get
                {
                    if (commandTimeout.HasValue)
                        return commandTimeout.Value;

                    string timeout = ConfigurationManager.AppSettings["DataLoaderCommandTimeout"];
                    int seconds;

                    if (!string.IsNullOrEmpty(timeout) && int.TryParse(timeout, out seconds))
                        return seconds;

                    return DefaultCommandTimeout;
                }
            }

            ~SqlServerDataLoader()
            {
                Dispose(false);
            }
        }
    }

    /// <summary>
    /// Its ToString joins the three parts with dots, so site "A", order "100" and shipment "3" give
    /// "A.100.3". Null parts appear as empty text.
    /// </summary>
    [Serializable]
    public class BatchIdentifier
    {
        public BatchIdentifier() {}

        public string SiteName { get; set; }
        public string OrderNumber { get; set; }
        public string ShipmentNumber { get; set; }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", SiteName, OrderNumber, ShipmentNumber);
        }
    }
}
