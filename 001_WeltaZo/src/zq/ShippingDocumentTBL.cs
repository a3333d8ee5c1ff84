/*
 * Stores, fetches and expires shipping labels in the ShippingDocument table, keyed by site, order,
 * shipment and package, and writes failures to an error log table. Reads use plain select queries
 * with nolock, while saving and bulk expiry go through stored procedures, each on a command from
 * the one connection wrapper built in the constructor. When a single-document read finds its row
 * already expired, it writes an error log entry and returns null instead of data. Bulk cleanup is
 * gated by two app settings, one switching it on and one naming excluded weekdays. Error text is
 * trimmed on word boundaries to fit the log column.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataAccess;
using WeltaZo.Integration.DataObjects.Shipping;

#endregion

namespace zq
{
    internal class ShippingDocumentTBL : IDisposable
    {
        /// <summary>
        /// Maximum length in characters of the error text sent to the log insert;
        /// shortenErrorMessageText trims to it.
        /// </summary>
        private const int MAX_LENGTH_ERROR_LOG_TABLE_ERROR_MESSAGE = 1500;

        public ShippingDocumentTBL()
        {
            SqlRepository = new WeltaZo.DataAccess.WeltaZoConnection(DataSources.WeltaZo);
        }

        #region Methods

		/// <summary>
		/// Returns the bytes only while the expiry is in the future. An expired row is not deleted
		/// here, because the five-argument RemoveDocument only writes a log entry, so every read of
		/// an expired label adds one log row.
		/// </summary>
		public byte[] getDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			// PackageNumber is selected with null mapped to 0, but the where clause compares the
			// raw column, so rows with a null package number are never found.
			string selectString = @"
                            select 
                                ShippingDocumentId,
                                SiteName,
                                OrderNumber,
                                ShipmentNumber,
                                cast(IsNull(PackageNumber,0) as int) as PackageNumber,
                                ExpiresAt,
                                ShippingDocumentTypeId,
                                Data
                            from ShippingDocument (nolock)
                            where 
                                SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber
                            ";
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = selectString;
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber.ToString()));

				ShippingDocument document = null;
				using (var dr = cmd.ExecuteReader())
				{
					// Only the first matching row is used.
					if (dr.Read())
					{
						document = new ShippingDocument()
						{
							CompleteDocument = dr["Data"] as byte[],
							ExpireAt = DateTime.Parse(dr["ExpiresAt"].ToString()),
							OrderNumber = orderNumber,
							PackageNumber = packageNumber,
							ShipmentNumber = shipmentNumber,
							ShippingDocumentId = (int)dr["ShippingDocumentId"],
							ShippingDocumentTypeId = (int)dr["ShippingDocumentTypeId"],
							SiteName = siteName,
						};
					}
				}
				if (document != null)
				{
					// Example: an expiry of 18:00 checked at 17:59 gives 1 minute and the data is
					// returned; checked at 18:00 it gives 0 and the expired branch runs.
					TimeSpan tsDiff = document.ExpireAt.Subtract(DateTime.Now);
					if (tsDiff.TotalMinutes > 0)
					{ 
					return document.CompleteDocument;
					}
                    else
                    {
                        // Writes a log entry naming the expiry time; the row stays in the table.
                        RemoveDocument(siteName, orderNumber, shipmentNumber, packageNumber, document.ExpireAt);
                    }
				}
                return null;
			}
		}
        
		/// <summary>
		/// Retrieves the label, expires and LabelTypeId
		/// </summary>
		public ShippingDocument getDocumentEx(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			// Same query and expiry rule as getDocument, but the whole record is returned so
			// callers also get the type id and expiry; an expired match is logged and gives null.
			string selectString = @"
                            select 
                                ShippingDocumentId,
                                SiteName,
                                OrderNumber,
                                ShipmentNumber,
                                cast(IsNull(PackageNumber,0) as int) as PackageNumber,
                                ExpiresAt,
                                ShippingDocumentTypeId,
                                Data
                            from ShippingDocument (nolock)
                            where 
                                SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber
                            ";
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = selectString;
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber.ToString()));

				ShippingDocument document = null;
				using (var dr = cmd.ExecuteReader())
				{
					if (dr.Read())
					{
						document = new ShippingDocument()
						{
							CompleteDocument = dr["Data"] as byte[],
							ExpireAt = DateTime.Parse(dr["ExpiresAt"].ToString()),
							OrderNumber = orderNumber,
							PackageNumber = packageNumber,
							ShipmentNumber = shipmentNumber,
							ShippingDocumentId = (int)dr["ShippingDocumentId"],
							ShippingDocumentTypeId = (int)dr["ShippingDocumentTypeId"],
							SiteName = siteName,
						};
					}
				}
                if (document != null)
				{
					TimeSpan tsDiff = document.ExpireAt.Subtract(DateTime.Now);
					if (tsDiff.TotalMinutes > 0)
					{
						return document;
					}
                    else
                    {
                        RemoveDocument(siteName, orderNumber, shipmentNumber, packageNumber, document.ExpireAt);
                    }
				}
                return null;
			}
		}


		/// <summary>
		/// Returns the first non-empty expiry among the matching rows, skipping DBNull ones, or
		/// null when there is none.
		/// </summary>
		public DateTime? getDocumentExpiresAtTime(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "select ExpiresAt from ShippingDocument (nolock) where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber.ToString()));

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
		/// No row or no expiry counts as not expired; true only when the expiry is at or before the
		/// current local time.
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
		/// Joins the data of every unexpired row for the shipment, across all packages, in the
		/// order the reader returns them; the query has no ORDER BY. Returns null when no row is
		/// unexpired.
		/// </summary>
		public byte[] getDocuments(string siteName, string orderNumber, string shipmentNumber)
		{
			var list = new List<byte[]>();
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "select * from ShippingDocument (nolock) where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber";
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));

				using (var dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						// Example: a row expiring in 30 seconds gives 0.5 minutes and is kept; a
						// row expiring exactly now gives 0 and is left out.
						if (Convert.ToDateTime(dr["ExpiresAt"]).Subtract(DateTime.Now).TotalMinutes > 0)
						{
							list.Add(dr["Data"] as byte[]);
						}
					}
				}

				// ToArray materialises the lazy Combine sequence into one contiguous array.
				if (list.Count > 0) return Combine(list.ToArray()).ToArray();

				return null;
			}
		}

		/// <summary>
		/// Lazily concatenates the arrays in argument order, one byte at a time; nothing runs until
		/// the result is enumerated.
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
		/// Uses today's date as the ship date, so the label expires at 23:59:59 seven days after
		/// today.
		/// </summary>
		public void SaveDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber, byte[] label, LabelType labelType)
		{
			SaveDocument(siteName, orderNumber, shipmentNumber, packageNumber, label, labelType, DateTime.Today);
		}

		public void SaveDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber, byte[] label, LabelType labelType, DateTime shipDate)
		{
			// The time of day is dropped first, so a ship date of 15:30 on the 1st gives an expiry
			// of 23:59:59 on the 8th.
			StoreDocument(siteName, orderNumber, shipmentNumber, packageNumber, label, labelType, shipDate.Date.AddDays(8).AddSeconds(-1));
		}

		/// <summary>
		/// Stores a document that expires at the given time.
		/// </summary>
		public void StoreDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber, byte[] label, LabelType labelType, DateTime expiresAt)
		{
			// How existing rows for the key are handled is decided in the stored procedure; the
			// label type is sent as its enum name text and the bytes as an Image parameter, not as
			// a type id.
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "pelreto_AddShippingDocument";
				cmd.CommandType = CommandType.StoredProcedure;

				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
				cmd.Parameters.Add(new SqlParameter("@ExpiresAt", SqlDbType.DateTime) { Value = expiresAt });
				cmd.Parameters.Add(new SqlParameter("@DocumentType", labelType.ToString()));
				cmd.Parameters.Add(new SqlParameter("@Data", SqlDbType.Image) { Value = label });

				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Deletes all rows for the key outright, unlike the five-argument overload, which only
		/// logs.
		/// </summary>
		public void RemoveDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
		{
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "delete from ShippingDocument where SiteName = @SiteName and OrderNumber = @OrderNumber and ShipmentNumber = @ShipmentNumber and PackageNumber = @PackageNumber";
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber.ToString()));
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Bulk expiry for one site. It runs only when the setting enables it and today is not an
		/// excluded weekday.
		/// </summary>
		public void CleanupShippingDocuments(string siteName)
		{
            // Check if removing label records is enabled
			if (!_isRemoveExpiredDocumentsEnabled)
			{
				return;
			}

            // Check if day of week for running is not excluded from running
			if (_doNotRemoveOnDayOfWeek(DateTime.Today.DayOfWeek))
			{
				return;
			}

			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "pelreto_RemoveExpiredShippingDocuments";
				cmd.CommandType = CommandType.StoredProcedure;

				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				// Midnight today is the cutoff handed to the procedure; which rows it deletes is
				// decided there.
				cmd.Parameters.Add(new SqlParameter("@TargetDate", SqlDbType.DateTime) { Value = DateTime.Today });

				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Deletes nothing: it only writes an error log entry saying the label expired at the given
		/// time.
		/// </summary>
		public void RemoveDocument(string siteName, string orderNumber, string shipmentNumber, int packageNumber, DateTime expiredTime)
		{
			LogShippingError(siteName, orderNumber, shipmentNumber, packageNumber, string.Format("Label is not available. Expired at {0}", expiredTime));
		}

		/// <summary>
		/// Writes one error log row. The date and time columns both get the current local time, and
		/// the message is trimmed to the column limit first.
		/// </summary>
		public void LogShippingError(string siteName, string orderNumber, string shipmentNumber, int packageNumber, string errorMessage)
		{
			using (var cmd = SqlRepository.Data.CreateCommand())
			{
				cmd.CommandText = "insert into rstErrorLog(ErrorDate,ErrorTime,SiteName, OrderNumber,ShipmentNumber,PackageNumber,ErrorMessage) values (@ErrorDate,@ErrorTime,@SiteName, @OrderNumber,@ShipmentNumber,@PackageNumber,@ErrorMessage)";
				cmd.Parameters.Add(new SqlParameter("@ErrorDate", SqlDbType.DateTime) { Value = DateTime.Now });
				cmd.Parameters.Add(new SqlParameter("@ErrorTime", SqlDbType.DateTime) { Value = DateTime.Now });
				cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
				cmd.Parameters.Add(new SqlParameter("@OrderNumber", orderNumber));
				cmd.Parameters.Add(new SqlParameter("@ShipmentNumber", shipmentNumber));
				cmd.Parameters.Add(new SqlParameter("@PackageNumber", packageNumber));
				cmd.Parameters.Add(new SqlParameter("@ErrorMessage", shortenErrorMessageText(errorMessage, MAX_LENGTH_ERROR_LOG_TABLE_ERROR_MESSAGE)));
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Read from configuration on every access. A missing, empty or unparseable value counts as
		/// false, so cleanup stays off unless bool.TryParse reads the setting as true, as with
		/// "true" or "True".
		/// </summary>
		private static bool _isRemoveExpiredDocumentsEnabled
		{
			get
			{
				string removeExpiredDocumentsEnabledAppSetting = ConfigurationManager.AppSettings["RemoveExpiredDocumentsEnabled"];

				bool isRemoveExpiredDocumentsEnabled;
				if (!string.IsNullOrEmpty(removeExpiredDocumentsEnabledAppSetting) &&
					 bool.TryParse(removeExpiredDocumentsEnabledAppSetting, out isRemoveExpiredDocumentsEnabled))
				{
					return isRemoveExpiredDocumentsEnabled;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// The setting is a comma-separated list of weekday names compared case-insensitively with
		/// the enum names, so "saturday,Sunday" skips both weekend days. Entries are not trimmed,
		/// so " Sunday" with a leading space never matches. With no setting, Monday and Thursday
		/// are the excluded days.
		/// </summary>
		private static bool _doNotRemoveOnDayOfWeek(DayOfWeek current)
		{
			string dayOfWeek = ConfigurationManager.AppSettings["DoNotRemoveExpiredDayOfWeek"];
			if (!String.IsNullOrEmpty(dayOfWeek))
			{
				var doNotDeleteArray = dayOfWeek.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var item in doNotDeleteArray)
				{
					if (string.Compare(current.ToString(), item, true) == 0)
						return true;
				}
			}
			else
			{
				if (current == DayOfWeek.Monday)
				{
					return true;
				}

				if (current == DayOfWeek.Thursday)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Will return a message of appropriate size to add to parameters
		/// </summary>
		/// <param name="message">The actual message to add</param>
		/// <param name="maxLength">The length of the column in db</param>
		/// <remarks> Method attempts to detect words that would be greater than the maxLength </remarks>
		private static string shortenErrorMessageText(string message, int maxLength)
		{
			// An empty result, as from an empty message, is replaced by a fixed placeholder text.
			StringBuilder msg = appendAllowableWords(message, maxLength);
			if (msg == null || msg.Length == 0)
			{
				return "Unknown message";
			}

			// When the builder filled exactly to maxLength and the original was longer, the last
			// three characters become an ellipsis: Insert pushes text right and Substring cuts it
			// back. Example with maxLength 10 and "abcdefghij": inserting at 7 gives
			// "abcdefg...hij", cut to "abcdefg...".
			if (msg.Length == maxLength && message.Length > maxLength)
			{
				msg.Insert(maxLength - 3, "...");
				return msg.ToString().Substring(0, maxLength);
			}

			// Otherwise the text is returned as built, usually ending with the extra space
			// appended after the last piece.
			return msg.ToString();
		}

		/// <summary>
		/// Splitting on word boundaries yields alternating word and separator pieces. Each
		/// non-empty piece that fits is appended and then followed by one extra space while room
		/// remains, so "Label expired" becomes "Label   expired " with three spaces between the
		/// words. A piece too long to fit is skipped, later shorter pieces can still be added, and
		/// the loop stops once the builder reaches maxLength.
		/// </summary>
		private static StringBuilder appendAllowableWords(string message, int maxLength)
		{
			Regex r = new Regex("\\b");

			StringBuilder errorMessage = new StringBuilder();
			foreach (string word in r.Split(message))
			{
				if (word.Length != 0)
				{
					if (errorMessage.Length + word.Length <= maxLength) // is concatenating target word StringBuilder will be within maxLength, append
					{
						errorMessage.Append(word);
					}

					if (errorMessage.Length > 0 && (errorMessage.Length + 1) < maxLength)
					{
						errorMessage.Append(" ");
					}

					if (errorMessage.Length >= maxLength)
					{
						return errorMessage;
					}
				}
			}
			return errorMessage;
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
        /// Only the disposing path touches the wrapper, and the empty using block just calls its
        /// Dispose. The finalizer passes false and releases nothing, and _disposed makes repeat
        /// calls do nothing.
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

        ~ShippingDocumentTBL()
        {
            Dispose(false);
        }

        #endregion

	}
}
