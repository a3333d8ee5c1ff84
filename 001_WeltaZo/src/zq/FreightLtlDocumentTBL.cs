/*
 * Reads, writes and prunes freight LTL documents kept as binary rows in the FreightLtlDocument
 * table, keyed by site name, order number, shipment number and package number. Each method opens
 * its own command on the one connection wrapper built in the constructor, so an instance must not
 * be used after Dispose. SaveDocument deletes the row for a key before inserting, so a key written
 * only through this class holds at most one row. getDocument and isDocumentExpired both compare
 * the stored expiry with the local clock. Document type ids are loaded once from
 * ShippingDocumentType and cached in a field for the life of the instance.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataAccess;

#endregion

namespace zq
{
    internal class FreightLtlDocumentTBL : IDisposable
    {
        /// <summary>
        /// Creates the connection wrapper that every method below uses; only Dispose releases it.
        /// </summary>
        public FreightLtlDocumentTBL()
        {
            SqlRepository = new WeltaZo.DataAccess.WeltaZoConnection(DataSources.WeltaZo);
        }

        #region Methods


		/// <summary>
		/// Returns the stored bytes only while the row's expiry is still in the future; a missing
		/// row and an expired row both give null, so the result alone does not tell the two apart.
		/// </summary>
		public byte[] getDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			// PackageNumber is selected with null mapped to 0, but the where clause compares the
			// raw column, so a row whose package number is null never matches.
			string selectString = @"
                            select 
                                FreightLtlDocumentId,
                                SiteName,
                                OrderNumber,
                                ShipmentNumber,
                                cast(IsNull(PackageNumber,0) as int) as PackageNumber,
                                ExpiresAt,
                                ShippingDocumentTypeId,
                                Data
                            from FreightLtlDocument 
                            where 
                                SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber
                            ";
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = selectString;
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));

				ShippingDocument document = null;
				using (var dr = cmd.ExecuteReader())
				{
					// Only the first matching row is read; any further rows for the same key are
					// ignored.
					if (dr.Read())
					{
						// Data is taken with an as-cast, so a DBNull column yields a null array
						// instead of throwing, while the two id columns are cast straight to int.
						document = new ShippingDocument()
						{
							CompleteDocument = dr["Data"] as byte[],
							ExpireAt = DateTime.Parse(dr["ExpiresAt"].ToString()),
							OrderNumber = orderNumber,
							PackageNumber = packageNumber,
							ShipmentNumber = shipmentNumber,
							ShippingDocumentId = (int)dr["FreightLtlDocumentId"],
							ShippingDocumentTypeId = (int)dr["ShippingDocumentTypeId"],
							SiteName = siteName,
						};
					}
				}
				if (document != null)
				{
					// Example: ExpiresAt 10:00 checked at 09:59:30 gives 0.5 minutes and the bytes
					// are returned; at 10:00 or later the difference is zero or negative and null
					// follows.
					TimeSpan tsDiff = document.ExpireAt.Subtract(DateTime.Now);
					if (tsDiff.TotalMinutes > 0)
					{
						return document.CompleteDocument;
					}
				}
				return null;
			}
		}


 
		/// <summary>
		/// Uses the same four-part key but queries ShippingDocumentType, not FreightLtlDocument;
		/// returns the first row's DocumentType as text, or null when nothing matches.
		/// </summary>
		public string getDocumentType(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "select DocumentType from ShippingDocumentType where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));

				using (var dr = cmd.ExecuteReader())
				{

					if (dr.Read())
					{
						return dr["DocumentType"].ToString();
					}
				}
				return null;

			}
		}

		/// <summary>
		/// Walks the matching rows and returns the first expiry whose text form is non-empty, so a
		/// DBNull expiry is skipped and the next row is tried; null means no row or no usable
		/// expiry.
		/// </summary>
		public DateTime? getDocumentExpiresAtTime(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "select ExpiresAt from FreightLtlDocument where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));

				using (var dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						if (dr["ExpiresAt"].ToString().Length > 0)
						{
							return Convert.ToDateTime(dr["ExpiresAt"]);
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// A key with no row or no expiry counts as not expired; true only when the stored expiry
		/// is at or before the current local time.
		/// </summary>
		public bool isDocumentExpired(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			var x = getDocumentExpiresAtTime(siteName, orderNumber, shipmentNumber, packageNumber);
			if (x.HasValue)
			{
				TimeSpan tsDiff = x.Value.Subtract(DateTime.Now);
				if (tsDiff.TotalMinutes <= 0)
				{
					return true;
				}
			}
			return false;
		}


       

		/// <summary>
		/// Lazily concatenates the arrays in argument order, one byte at a time; nothing runs until
		/// the caller enumerates the result.
		/// </summary>
		public IEnumerable<byte> Combine(params byte[][] arrays)
		{
			foreach (byte[] array in arrays)
			{
				foreach (byte item in array)
				{
					yield return item;
				}
			}
		}

		/// <summary>
		/// Replaces the row for the key by deleting first so the insert does not add a second row.
		/// The type lookup throws if no type has exactly the requested name, and because the delete
		/// has already run, the key is then left with no row.
		/// </summary>
		public void SaveDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber, byte[] document, DateTime shipDate)
		{
			RemoveDocument(siteName, orderNumber, shipmentNumber, packageNumber);

            // Get the pdf document type from the database.
			ShippingDocumentType sdt = getShippingDocumentType("Pdf Document");
			ShippingDocument shippingDocument = new ShippingDocument();
			shippingDocument.SiteName = siteName;
			shippingDocument.OrderNumber = orderNumber;
			shippingDocument.ShipmentNumber = shipmentNumber;
			shippingDocument.PackageNumber = packageNumber;
			shippingDocument.CompleteDocument = document;
			shippingDocument.ShippingDocumentTypeId = sdt.ShippingDocumentTypeId;
			shippingDocument.ExpireAt = shipDate.AddDays(30).AddSeconds(-1);
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "insert FreightLtlDocument(SiteName,OrderNumber,ShipmentNumber,PackageNumber,ExpiresAt,ShippingDocumentTypeId,Data) values (@SiteName,@OrderNumber,@ShipmentNumber,@PackageNumber,@ExpiresAt,@ShippingDocumentTypeId,@Data);";
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
				// The expiry stored in the row is shipDate plus eight days minus one second,
				// keeping the time part of shipDate: a shipDate of 00:00 on the 1st gives 23:59:59
				// on the 8th.
				cmd.Parameters.Add(new SqlParameter("@ExpiresAt", SqlDbType.DateTime) { Value = shipDate.AddDays(8).AddSeconds(-1) });
				cmd.Parameters.Add(new SqlParameter("@ShippingDocumentTypeId", sdt.ShippingDocumentTypeId));
				cmd.Parameters.Add(new SqlParameter("@Data", SqlDbType.Binary) { Value = document });

				cmd.ExecuteNonQuery();
			}

		}

		/// <summary>
		/// Deletes every row for the key; matching nothing is not an error.
		/// </summary>
		public void RemoveDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "delete from FreightLtlDocument where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Deletes the site's rows whose expiry is before midnight today, so a row expiring at
		/// 08:00 today survives until the next day's run; no configuration or weekday check applies
		/// here.
		/// </summary>
		public void CleanupShippingDocuments(string siteName)
		{
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "delete from FreightLtlDocument where SiteName = @SiteName and ExpiresAt < @d";
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@d", SqlDbType.DateTime) { Value = DateTime.Today });
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Cache of all document types, filled on the first lookup and reused by later calls; an
		/// empty load is retried on the next call.
		/// </summary>
		private IEnumerable<ShippingDocumentType> allShippingDocumentType;
		public ShippingDocumentType getShippingDocumentType(string documentType)
		{
			if (allShippingDocumentType == null || allShippingDocumentType.Count() == 0)
			{
				using (var cmd = SqlRepository.Data.CreateCommand())
				{
					cmd.CommandText = "select * from ShippingDocumentType";

					using (var dr = cmd.ExecuteReader())
					{
						var records = new List<ShippingDocumentType>();
						while (dr.Read())
						{

							ShippingDocumentType sdt = new ShippingDocumentType()
							{
								ContentType = dr["ContentType"].ToString(),
								DefaultFileExtension = dr["DefaultFileExtension"].ToString(),
								DocumentType = dr["DocumentType"].ToString(),
								ShippingDocumentTypeId = Convert.ToInt32(dr["ShippingDocumentTypeId"])
							};
							records.Add(sdt);
						}
						allShippingDocumentType = records;
					}
				}
			}
			if (allShippingDocumentType == null) { throw new Exception(string.Format("Shipping Document Type not found {0}", documentType)); }

			// Exact, case-sensitive match on the type name; if several types share a name, the
			// first row read wins.
			var x = allShippingDocumentType.FirstOrDefault(t => t.DocumentType.Equals(documentType));
			if (x != null)
			{
				return x;
			}
			else
			{
				throw new Exception(string.Format("Shipping Document Type not found {0}", documentType));
			}
		}


        #endregion

        #region Dispose

        /// <summary>
        /// Releases the connection wrapper and keeps the finalizer from running for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;
        private readonly WeltaZo.DataAccess.WeltaZoConnection SqlRepository;

        /// <summary>
        /// Only the disposing path touches the wrapper; the using block with an empty body just
        /// calls its Dispose. The finalizer passes false and releases nothing, since other managed
        /// objects may already be finalized, and _disposed makes repeat calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    using (this.SqlRepository)
                    {
                        // free other managed objects that implement
                        // IDisposable only
                    }
                }

                _disposed = true;
            }
        }

        ~FreightLtlDocumentTBL()
        {
            Dispose(false);
        }
		#endregion

	}
}
