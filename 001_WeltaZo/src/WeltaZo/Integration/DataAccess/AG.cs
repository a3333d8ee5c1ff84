/*
 * Keeps shipping documents as binary blobs in SQL Server, keyed by site, order, shipment, package
 * number and document index, and serves them only until their stored expiry time.
 * ShippingDocumentStore owns one connection, and every method builds a parameterised command from
 * it, so an instance serves one caller at a time and must be disposed to release the connection.
 * Saving deletes any document in the same slot, looks up the document type id from a list cached
 * on the instance, and inserts the row with an expiry eight days after the ship date minus one
 * second. Reads compare the expiry with the local clock, and an expired hit is written to an error
 * log table. The three plain classes below hold row shapes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WeltaZo.Integration.DataObjects.Shipping;
using zq;

namespace WeltaZo.Integration.DataAccess
{
    #region Public Definitions

    /// <summary>
    /// Data-access object for shipping document rows; it holds a live connection and a lazily
    /// filled type list, so keep one instance per unit of work and dispose it when done.
    /// </summary>
    internal class ShippingDocumentStore : IDisposable
    {
        #region Private Interface

        /// <summary>
        /// Set once Dispose has run, so a second call or the finalizer does not dispose the
        /// connection again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Cache of the ShippingDocumentType table for this instance, filled on first lookup and
        /// reloaded only while null or empty.
        /// </summary>
        private IEnumerable<ShippingDocumentType> _documentTypes;
        /// <summary>
        /// Single connection that every command in this class is created from.
        /// </summary>
        private readonly WeltaZo.DataAccess.WeltaZoConnection database;


        #endregion

        /// <summary>
        /// Builds the connection from the WeltaZo data source resource; nothing is queried until a
        /// method is called.
        /// </summary>
        public ShippingDocumentStore()
        {
            database = new WeltaZo.DataAccess.WeltaZoConnection(WeltaZo.Integration.Resources.DataSources.WeltaZo);
        }

        /// <summary>
        /// Returns the bytes for one exact slot, or null when no row matches or the row has
        /// expired.
        /// </summary>
        public byte[] GetDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber, int documentIndex)
        {
            // The IsNull casts only affect the selected values; the where clause still compares
            // the stored columns, so rows with a null PackageNumber or DocumentIndex never match.
            string sql = @"
                            select 
                                MultiPartShippingDocumentId,
                                SiteName,
                                OrderNumber,
                                ShipmentNumber,
                                cast(IsNull(PackageNumber,0) as int) as PackageNumber,
                                cast(IsNull(DocumentIndex,0) as int) as DocumentIndex,
                                ExpiresAt,
                                ShippingDocumentTypeId,
                                Data
                            from MultiPartShippingDocument 
                            where 
                                SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber and DocumentIndex = @DocumentIndex
                            ";
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                cmd.Parameters.Add(new SqlParameter("@DocumentIndex", documentIndex));
                MultiPartShippingDocument document = null;
                using (var rdr = cmd.ExecuteReader())
                {
                    // Only the first matching row is read; the delete before each save keeps a
                    // slot to one row.
                    if (rdr.Read())
                    {
                        document = new MultiPartShippingDocument
                        {
                            CompleteDocument = rdr["Data"] as byte[],
                            DocumentIndex = documentIndex,
                            ExpireAt = DateTime.Parse(rdr["ExpiresAt"].ToString()),
                            OrderNumber = orderNumber,
                            PackageNumber = packageNumber,
                            ShipmentNumber = shipmentNumber,
                            MultiPartShippingDocumentId =(int)rdr["MultiPartShippingDocumentId"],
                            ShippingDocumentTypeId =(int) rdr["ShippingDocumentTypeId"],
                            SiteName = siteName
                        };
                    }
                }
                if (document != null)
                {
                    // Expiry is checked against local time, the same clock SaveDocument bases
                    // ExpiresAt on. A row expiring at 23:59:59 read at 23:59:30 gives 0.5 minutes,
                    // which is above zero, so it is returned.
                    var timeSpan = document.ExpireAt.Subtract(DateTime.Now);
                    if (timeSpan.TotalMinutes > 0)
                    {
                        return document.CompleteDocument;
                    }
                    // An expired row is logged before null is returned; a missing row returns null
                    // without logging.
                    LogError(siteName,orderNumber,shipmentNumber,packageNumber,document.ExpireAt);
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the DocumentType column from the ShippingDocumentType table filtered by the
        /// package key, and returns the first value or null when nothing matches.
        /// </summary>
        public string GetDocumentType(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText = @"select DocumentType from ShippingDocumentType where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                using (var rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        return rdr["DocumentType"].ToString();
                    }
                }

                return null;
            }

        }

        /// <summary>
        /// Returns the expiry of the first row for the package, across all document indexes, that
        /// has a non-empty ExpiresAt.
        /// </summary>
        public DateTime? GetExpirationDate(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText = @"select ExpiresAt from MultiPartShippingDocument where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // A database null becomes DBNull, whose text is empty, so such rows are
                        // skipped and the loop moves on to the next row.
                        if (rdr["ExpiresAt"].ToString().Length > 0)
                        {
                            return Convert.ToDateTime(rdr["ExpiresAt"]);
                        }
                    }
                }
                return null;
            }

        }

        /// <summary>
        /// Treats a package with no rows, or with no expiry value, as not expired.
        /// </summary>
        public bool IsExpired(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            var expiredData = GetExpirationDate(siteName, orderNumber, shipmentNumber, packageNumber);
            if (expiredData != null)
            {
                var timeSpan = expiredData.Value.Subtract(DateTime.Now);
                // Zero or fewer minutes left counts as expired, matching GetDocument, which only
                // returns content with more than zero minutes left.
                return timeSpan.TotalMinutes <= 0;
            }
            return false;
        }

        /// <summary>
        /// Collects package content across document indexes, skipping rows whose expiry has passed.
        /// </summary>
        public IEnumerable<byte[]> GetDocuments(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            var lstDocuments = new List<byte[]>();
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText = "select * from MultiPartShippingDocument where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                MultiPartShippingDocument document = null;
                
                using (var rdr = cmd.ExecuteReader())
                {
                    // Reads with if rather than while, so the returned list holds at most one
                    // document, taken from the first row the reader yields.
                    if (rdr.Read())
                    {
                        document = new MultiPartShippingDocument
                        {
                            CompleteDocument = rdr["Data"] as byte[],
                            DocumentIndex = (int)rdr["DocumentIndex"],
                            ExpireAt = DateTime.Parse(rdr["ExpiresAt"].ToString()),
                            OrderNumber = orderNumber,
                            PackageNumber = packageNumber,
                            ShipmentNumber = shipmentNumber,
                            MultiPartShippingDocumentId = (int)rdr["MultiPartShippingDocumentId"],
                            ShippingDocumentTypeId = (int)rdr["ShippingDocumentTypeId"],
                            SiteName = siteName
                        };
                    }
                }
                if (document != null)
                {
                    var timeSpan = document.ExpireAt.Subtract(DateTime.Now);
                    if (timeSpan.TotalMinutes > 0)
                    {
                        lstDocuments.Add(document.CompleteDocument);
                    }
                }
                return lstDocuments;
            }
        }

        /// <summary>
        /// Replaces the document in one slot. The delete and insert run as separate commands, and
        /// the type lookup runs between them, so an unknown label type throws after the old row is
        /// already gone.
        /// </summary>
        public void SaveDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber, int documentIndex, byte[] document, LabelType labelType, DateTime shipDate)
        {
            // remove the document if it already exists
            DeleteDocument(siteName, orderNumber, shipmentNumber, packageNumber, documentIndex);
            // The label type is converted to a document type name, which must match a DocumentType
            // value in the table exactly, or GetShippingDocumentType throws.
            var documentType = GetShippingDocumentType(LabelHelper.ConvertLabelTypeToDocumentType(labelType));
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText =
                    @"insert MultiPartShippingDocument(SiteName,OrderNumber,ShipmentNumber,PackageNumber,DocumentIndex, ExpiresAt,ShippingDocumentTypeId,Data) values (@SiteName,@OrderNumber,@ShipmentNumber,@PackageNumber,@DocumentIndex,@ExpiresAt,@ShippingDocumentTypeId,@Data);";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                cmd.Parameters.Add(new SqlParameter("@DocumentIndex", documentIndex));
                // Expiry is eight days after the ship date, minus one second. A ship date at
                // midnight on day D gives day D+7 at 23:59:59; a ship date carrying a time of day
                // moves the expiry by the same offset.
                cmd.Parameters.Add(new SqlParameter("@ExpiresAt", SqlDbType.DateTime) { Value = shipDate.AddDays(8).AddSeconds(-1) });
                cmd.Parameters.Add(new SqlParameter("@ShippingDocumentTypeId", documentType.ShippingDocumentTypeId));
                cmd.Parameters.Add(new SqlParameter("@Data", SqlDbType.Binary) { Value = document });
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same delete-then-insert path as SaveDocument, but the type is always the row whose
        /// DocumentType is exactly "Pdf Document".
        /// </summary>
        public void SavePdfDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber, int documentIndex, byte[] document, DateTime shipDate)
        {
            // remove the document if it already exists
            DeleteDocument(siteName, orderNumber, shipmentNumber, packageNumber, documentIndex);
            var documentType = GetShippingDocumentType("Pdf Document");
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText =
                    @"insert MultiPartShippingDocument(SiteName,OrderNumber,ShipmentNumber,PackageNumber,DocumentIndex, ExpiresAt,ShippingDocumentTypeId,Data) values (@SiteName,@OrderNumber,@ShipmentNumber,@PackageNumber,@DocumentIndex,@ExpiresAt,@ShippingDocumentTypeId,@Data);";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                cmd.Parameters.Add(new SqlParameter("@DocumentIndex", documentIndex));
                cmd.Parameters.Add(new SqlParameter("@ExpiresAt", SqlDbType.DateTime) { Value = shipDate.AddDays(8).AddSeconds(-1) });
                cmd.Parameters.Add(new SqlParameter("@ShippingDocumentTypeId", documentType.ShippingDocumentTypeId));
                cmd.Parameters.Add(new SqlParameter("@Data", SqlDbType.Binary) { Value = document });
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Counts every row for the package regardless of document index or expiry, so expired
        /// documents still count as existing.
        /// </summary>
        public bool DocumentExists(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText = "select count(*) from MultiPartShippingDocument where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                // ExecuteScalar on count(*) returns an int, so the cast holds even when no rows
                // match, giving zero.
                return (int)cmd.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// Removes one slot; deleting a slot that does not exist affects no rows and does not fail.
        /// </summary>
        public void DeleteDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber, int documentIndex)
        {
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText = @"delete from MultiPartShippingDocument where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber and DocumentIndex = @DocumentIndex";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                cmd.Parameters.Add(new SqlParameter("@DocumentIndex", documentIndex));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes every document index of the package in one statement.
        /// </summary>
        public void DeleteDocuments(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText = @"delete from MultiPartShippingDocument where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Purges rows whose expiry is before midnight at the start of today. A row that expired
        /// earlier today stays until a run on a later day, although GetDocument already refuses it.
        /// </summary>
        public void DeleteExpiredDocuments(string siteName)
        {
            using (var cmd = database.Data.CreateCommand())
            {
                cmd.CommandText = @"delete from MultiPartShippingDocument where SiteName = @SiteName and ExpiresAt < @d";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@d", SqlDbType.DateTime) { Value = DateTime.Today });
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Finds a type by its DocumentType text, loading the whole table on the first call and
        /// serving later calls from the cache.
        /// </summary>
        public ShippingDocumentType GetShippingDocumentType(string documentType)
        {
            if (_documentTypes == null || _documentTypes.Count() == 0)
            {
                using (var cmd = database.Data.CreateCommand())
                {
                    cmd.CommandText = @"select * from ShippingDocumentType";
                    using (var result = cmd.ExecuteReader())
                    {
                        var lstDocumentTypes = new List<ShippingDocumentType>();
                        while (result.Read())
                        {
                            lstDocumentTypes.Add(new ShippingDocumentType
                            {
                                ContentType = result["ContentType"].ToString(),
                                DefaultFileExtension = result["DefaultFileExtension"].ToString(),
                                DocumentType = result["DocumentType"].ToString(),
                                ShippingDocumentTypeId = Convert.ToInt32(result["ShippingDocumentTypeId"])
                            });
                        }
                        // The list is only assigned after every row has been read, so an exception
                        // while reading leaves the cache unset and the next call tries again.
                        _documentTypes = lstDocumentTypes;
                    }
                }
            }
            if (_documentTypes == null)
            {
                throw new Exception($"Shipping Document Type not found {documentType}");
            }
            // string.Equals here is an ordinal, case-sensitive match, so "pdf document" would not
            // find "Pdf Document".
            var doc = _documentTypes.FirstOrDefault(x => x.DocumentType.Equals(documentType));
            if (doc != null)
            {
                return doc;
            }
            // A name absent from the table throws instead of returning null, so callers such as
            // SaveDocument can use the result without a null check.
            throw new Exception($"Shipping Document Type not found {documentType}");
        }

        /// <summary>
        /// Formats the expiry into the message and hands it to the string overload, which writes
        /// the log row.
        /// </summary>
        public void LogError(string siteName, string orderNumber, string shipmentNumber, int packageNumber , DateTime expiredTime)
        {
            LogError(siteName, orderNumber, shipmentNumber, packageNumber, $"Document is not available. Expired at {expiredTime}");
        }

        public void LogError(string siteName, string orderNumber, string shipmentNumber, int packageNumber, string errorMessage)
        {
            using (var cmd = database.Data.CreateCommand())
            {
                // Both ErrorDate and ErrorTime receive the full local timestamp, each read from
                // the clock separately.
                cmd.CommandText = @"insert into rstErrorLog(ErrorDate,ErrorTime,SiteName, OrderNumber,ShipmentNumber,PackageNumber,ErrorMessage) values (@ErrorDate,@ErrorTime,@SiteName, @OrderNumber,@ShipmentNumber,@PackageNumber,@ErrorMessage)";
                cmd.Parameters.Add(new SqlParameter("@ErrorDate", SqlDbType.DateTime) { Value = DateTime.Now });
                cmd.Parameters.Add(new SqlParameter("@ErrorTime", SqlDbType.DateTime) { Value = DateTime.Now });
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
                cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
                cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
                // The message is cut to at most 1500 characters by CleanErrorMessage before it is
                // stored.
                cmd.Parameters.Add(new SqlParameter("@ErrorMessage", CleanErrorMessage(errorMessage, 1500)));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Turns the result of CleanMessage into the stored text, substituting "Unknown message"
        /// when nothing usable is left and marking truncated text with a trailing ellipsis.
        /// </summary>
        private static string CleanErrorMessage(string message, int maxLength)
        {
            var cleanMessage = CleanMessage(message, maxLength);
            if (cleanMessage == null || cleanMessage.Length == 0)
            {
                return "Unknown message";
            }
            // This only fires when the builder filled exactly to maxLength and the source was
            // longer. With 1500, characters 0 to 1496 are kept and positions 1497 to 1499 become
            // "...", because the insert pushes the old tail past the Substring cut.
            if (cleanMessage.Length == maxLength && message.Length > maxLength)
            {
                // The message has more words, so I want to show that there's more.
                cleanMessage.Insert(maxLength - 3, "...");
                return cleanMessage.ToString().Substring(0, maxLength);
            }
            return cleanMessage.ToString();
        }

        /// <summary>
        /// Rebuilds the message chunk by chunk from a word-boundary split, adding only chunks that
        /// still fit within maxLength and stopping once the limit is reached.
        /// </summary>
        private static StringBuilder CleanMessage(string message, int maxLength)
        {
            var myRegex = new Regex("\\b");
            var cleanErrorMessage = new System.Text.StringBuilder();
            // Splitting on \b yields words and the runs between them as separate chunks, with
            // empty strings at the edges when the text starts or ends with a word character.
            var chunks = myRegex.Split(message);
            foreach (var chunk in chunks)
            {
                if (chunk.Length == 0)
                {
                    continue;
                }
                // A chunk that does not fit is skipped, but the loop goes on, so a later shorter
                // chunk can still be appended.
                if (cleanErrorMessage.Length + chunk.Length <= maxLength)
                {
                    // If the chunk is bigger than the rest of the message,
                    // just don't add the chunk. 
                    cleanErrorMessage.Append(chunk);
                }
                // A space follows every appended chunk, including separator chunks. "Disk full"
                // becomes "Disk" plus a space, then the original space plus another, then "full"
                // plus a space, twelve characters in all.
                if (cleanErrorMessage.Length > 0 && cleanErrorMessage.Length + 1 < maxLength)
                {
                    // also add a space, unless it will cause an overflow error.
                    cleanErrorMessage.Append(" ");
                }
                // With a space only added while at least two characters remain, the length reaches
                // maxLength only when a chunk fills it exactly.
                if (cleanErrorMessage.Length >= maxLength)
                {
                    // We're at the end of the string.  Stop.
                    break;
                }
            }
            return cleanErrorMessage;
        }

        #region Dispose Operations

        /// <summary>
        /// Releases the connection and suppresses the finalizer, which only marks the instance
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The empty using block disposes the connection as soon as it ends; this only
                    // happens on the explicit Dispose path.
                    using (database)
                    {
                    }
                }
            }
            // Set on both paths, so calling Dispose after the finalizer path has run does nothing.
            disposed = true;
        }

        ~ShippingDocumentStore()
        {
            Dispose(false);
        }

        #endregion

    }

    #endregion
    /// <summary>
    /// Holds the same package key, expiry, type id and content as MultiPartShippingDocument, but
    /// has no document index.
    /// </summary>
    internal class ShippingDocument
    {
        public int ShippingDocumentId { get; set; }
        public string SiteName { get; set; }
        public string OrderNumber { get; set; }
        public string ShipmentNumber { get; set; }
        public int PackageNumber { get; set; }
        public DateTime ExpireAt { get; set; }
        public int ShippingDocumentTypeId { get; set; }
        public byte[] CompleteDocument { get; set; }
    }

    /// <summary>
    /// One row of MultiPartShippingDocument as read by GetDocument and GetDocuments; a document is
    /// identified by site, order, shipment, package number and document index together.
    /// </summary>
    internal class MultiPartShippingDocument
    {
        public int MultiPartShippingDocumentId { get; set; }
        public string SiteName { get; set; }
        public string OrderNumber { get; set; }
        public string ShipmentNumber { get; set; }
        public int PackageNumber { get; set; }
        public int DocumentIndex { get; set; }
        public DateTime ExpireAt { get; set; }
        public int ShippingDocumentTypeId { get; set; }
        public byte[] CompleteDocument { get; set; }
    }

    /// <summary>
    /// One row of the ShippingDocumentType table, cached by GetShippingDocumentType and matched on
    /// DocumentType.
    /// </summary>
    internal class ShippingDocumentType
    {
        public int ShippingDocumentTypeId { get; set; }
        public string DocumentType { get; set; }
        public string ContentType { get; set; }
        public string DefaultFileExtension { get; set; }
    }
}
