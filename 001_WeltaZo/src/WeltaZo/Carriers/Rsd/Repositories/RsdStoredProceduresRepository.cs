/*
 * Reads and writes the per-account Rsd settings row in rstSiteAccountRsd, plus one package
 * tracking-number update, through the WeltaZo data source. SaveAccountProperties is the write
 * entry point: it resolves the site account id, checks whether a settings row exists, and then
 * routes to the private update or insert. Every statement uses positional ? placeholders, and the
 * names passed to StatementParameters.Add never appear in the SQL, so only the order of the Add
 * calls decides which value fills which placeholder. GetAccountProperties and
 * DeleteAccountProperties match by site name, account number and carrier abbreviation, while the
 * id lookup and the existence check match by site name and account number only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Bx;
using at;

using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Rsd.Repositories
{
	/// <summary>
	/// Has only static members; the private constructor stops anyone creating an instance.
	/// </summary>
	internal sealed class RsdStoredProceduresRepository
	{
		private RsdStoredProceduresRepository()
		{
		}

		/// <summary>
		/// Builds the settings object from the first row the query returns, copying each column
		/// into the member of the same name; any further rows are ignored.
		/// </summary>
		public static RsdAccountProperties GetAccountProperties(WeltaZo.Integration.DataObjects.Management.Account anAccount)
		{
			// The joins return a row only when the account exists under the named site, has a
			// rstSiteAccountRsd row, and the site is linked to the carrier with the given
			// abbreviation; the three placeholders appear in the order account number, site name,
			// carrier abbreviation.
			string sql = @"select 
                                TransactionMode,
                                StoreNumber,
                                DefaultShipmentDescription,
                                DefaultPickupContactName,
		                        DefaultPickupContactPhone,
		                        SetRecipientNotifications,
                                PickupReadyEarliest,
                                PickupReadyLatest,
                                DeliverBetweenEarliest,
                                DeliverBetweenLatest,
                                IncludeShipmentNumberInID,
                                AlternateIdentifier1,
                                AlternateIdentifier2,
		                        LabelRef1Text,
		                        LabelRef1Field,
		                        LabelRef2Text,
		                        LabelRef2Field,
		                        LabelRef3Text,
		                        LabelRef3Field,
                                LabelBarcodeFormat
                            from 
	                            rstSiteAccounts 
	                            inner join rstSiteAccountRsd on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                            inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

			WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
			// The Add order here (account, site, carrier) must follow the order of the ?
			// placeholders in the joins above, which differs from the method's usual
			// site-then-account order.
			parameters.Add("@AccountNumber", anAccount.AccountNumber);
			parameters.Add("@SiteName", anAccount.SiteName);
			parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

			using (IDataReader reader = WeltaZo.Data.Database.ExecuteReader(WeltaZo.Integration.Resources.DataSources.WeltaZo, sql, parameters))
			{

				// With no matching row, the result has only TransactionMode set, to Production; a
				// found row instead passes AccountType.Test to ParseEnum as its second argument,
				// so the two paths do not share a default.
				if (!reader.Read())
				{
					return new RsdAccountProperties()
					{
						TransactionMode = AccountType.Production,
					};
				}

				// For string columns a database NULL arrives as DBNull, whose ToString gives an
				// empty string, so those members come back empty rather than null; for the two bit
				// columns DBNull fails the as bool? cast and GetValueOrDefault turns it into
				// false.
				return new RsdAccountProperties()
				{
					TransactionMode = App.Shipping.Support.ShipmentHelpers.ParseEnum<AccountType>(reader["TransactionMode"].ToString(), AccountType.Test),
					StoreNumber = reader["StoreNumber"].ToString(),
					DefaultShipmentDescription = reader["DefaultShipmentDescription"].ToString(),
					DefaultPickupContactName = reader["DefaultPickupContactName"].ToString(),
					DefaultPickupContactPhone = reader["DefaultPickupContactPhone"].ToString(),
					SetRecipientNotifications = ((reader["SetRecipientNotifications"] as bool?).GetValueOrDefault()),
					PickupReadyEarliest = reader["PickupReadyEarliest"].ToString(),
					PickupReadyLatest = reader["PickupReadyLatest"].ToString(),
					DeliverBetweenEarliest = reader["DeliverBetweenEarliest"].ToString(),
					DeliverBetweenLatest = reader["DeliverBetweenLatest"].ToString(),
					IncludeShipmentNumberInID = ((reader["IncludeShipmentNumberInID"] as bool?).GetValueOrDefault()),
					AlternateIdentifier1 = reader["AlternateIdentifier1"].ToString(),
					AlternateIdentifier2 = reader["AlternateIdentifier2"].ToString(),
					LabelRef1Text = reader["LabelRef1Text"].ToString(),
					LabelRef1Field = reader["LabelRef1Field"].ToString(),
					LabelRef2Text = reader["LabelRef2Text"].ToString(),
					LabelRef2Field = reader["LabelRef2Field"].ToString(),
					LabelRef3Text = reader["LabelRef3Text"].ToString(),
					LabelRef3Field = reader["LabelRef3Field"].ToString(),
					LabelBarcodeFormat = reader["LabelBarcodeFormat"].ToString()
				};
			}
		}

		/// <summary>
		/// Returns the rstSiteAccounts id for the site name and account number and throws a
		/// ManagementException with the NotFound message when no row matches; the carrier plays no
		/// part in this lookup.
		/// </summary>
		public static int GetSiteAccountId(string siteName, string accountNumber)
		{
			// The placeholders are site name then account number, matching the Add order below.
			string sql = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

			WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
			parameters.Add("@SiteName", siteName);
			parameters.Add("@AccountNumber", accountNumber);

			object result = WeltaZo.Data.Database.ExecuteScalar(WeltaZo.Integration.Resources.DataSources.WeltaZo, sql, parameters);

			// Both null and DBNull count as a missing account, and either one stops
			// SaveAccountProperties before any settings are written.
			if (result == null || result == DBNull.Value)
			{
				// Account must already exist if not known
				throw new WeltaZo.Integration.Exceptions.ManagementException
						(
							WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound, "Rsd Account")
							, WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound)
						);
			}

			// The unboxing cast succeeds only when the scalar is a boxed int, so SiteAccountId has
			// to come back as a 32-bit integer.
			return (int)result;
		}

		/// <summary>
		/// Reports whether a rstSiteAccountRsd row exists for the site name and account number; the
		/// SQL itself selects 1 or 0, and a null or DBNull result is still read as false.
		/// </summary>
		public static bool AccountPropertiesExist(string siteName, string accountNumber)
		{
			string sql = "if exists(select 1 from rstSites (nolock)  inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ? inner join rstSiteAccountRsd on SiteAccountId = SiteAccount_Id) begin select 1 end else begin select 0 end";
			WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
			parameters.Add("@SiteName", siteName);
			parameters.Add("@AccountNumber", accountNumber);

			object result = WeltaZo.Data.Database.ExecuteScalar(WeltaZo.Integration.Resources.DataSources.WeltaZo, sql, parameters);

			if (result == null || result == DBNull.Value)
			{
				return false;
			}

			// This cast also needs a boxed int; 1 gives true and 0 gives false.
			return (int)result > 0;
		}

		/// <summary>
		/// Upserts the settings: the type check runs first, then GetSiteAccountId throws if the
		/// account is unknown, then the existence check picks between update and insert.
		/// </summary>
		public static void SaveAccountProperties(WeltaZo.Integration.DataObjects.Management.Account anAccount)
		{
			// A null Item, or one of another type, fails here with a Required message before any
			// database call is made.
			if (!(anAccount.AccountProperties.Item is RsdAccountProperties))
			{
				throw new WeltaZo.Integration.Exceptions.ManagementException
							(
								WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.RsdAccountProperties")
								, WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required)
							);
			}

			int siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);

			bool exists = AccountPropertiesExist(anAccount.SiteName, anAccount.AccountNumber);

			// string.Intern returns one shared instance per distinct account number, so concurrent
			// saves of the same account number within this process enter the update or insert one
			// at a time; a null account number would make Intern throw ArgumentNullException.
			lock (string.Intern(anAccount.AccountNumber))
			{
				if (exists)
				{
					UpdateAccountProperties(siteAccountId, anAccount);
				}
				else
				{
					InsertAccountProperties(siteAccountId, anAccount);
				}
			}
		}

		/// <summary>
		/// Inserts a new rstSiteAccountRsd row keyed by siteAccountId; the Add calls follow the
		/// column list exactly, SiteAccountId first, so adding a column means adding its name, its
		/// placeholder and its Add call at the same position.
		/// </summary>
		private static void InsertAccountProperties(int siteAccountId, WeltaZo.Integration.DataObjects.Management.Account anAccount)
		{
			var properties = anAccount.AccountProperties.Item as RsdAccountProperties;
			// The method does its own type check because properties is dereferenced for every
			// parameter below.
			if (properties == null)
			{
				throw new WeltaZo.Integration.Exceptions.ManagementException
							(
								WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DlvAccountProperties")
								, WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required)
							);
			}

			string sql = @"
                          insert into rstSiteAccountRsd
                          (
                                SiteAccount_ID,
                                TransactionMode,
                                StoreNumber,
                                DefaultShipmentDescription,
                                DefaultPickupContactName,
		                        DefaultPickupContactPhone,
		                        SetRecipientNotifications,
                                PickupReadyEarliest,
                                PickupReadyLatest,
                                DeliverBetweenEarliest,
                                DeliverBetweenLatest,
                                IncludeShipmentNumberInID,
                                AlternateIdentifier1,
                                AlternateIdentifier2,
		                        LabelRef1Text,
		                        LabelRef1Field,
		                        LabelRef2Text,
		                        LabelRef2Field,
		                        LabelRef3Text,
		                        LabelRef3Field,
                                LabelBarcodeFormat
                            )
                            values
                            (   
                                ?,
                                ?,
		                        ?,
		                        ?,
                                ?,
		                        ?,
                                ?,
                                ?,
		                        ?,
		                        ?,
		                        ?,
		                        ?,
		                        ?,
		                        ?,
		                        ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?
                            )
                            ";

			WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();

			parameters.Add("@SiteAccountId", siteAccountId);
			parameters.Add("@TransactionMode", properties.TransactionMode);
			parameters.Add("@StoreNumber", properties.StoreNumber);
			parameters.Add("@DefaultShipmentDescription", properties.DefaultShipmentDescription);
			parameters.Add("@DefaultPickupContactName", properties.DefaultPickupContactName);
			parameters.Add("@DefaultPickupContactPhone", properties.DefaultPickupContactPhone);
			parameters.Add("@SetRecipientNotifications", properties.SetRecipientNotifications);
			parameters.Add("@PickupReadyEarliest", properties.PickupReadyEarliest);
			parameters.Add("@PickupReadyLatest", properties.PickupReadyLatest);
			parameters.Add("@DeliverBetweenEarliest", properties.DeliverBetweenEarliest);
			parameters.Add("@DeliverBetweenLatest", properties.DeliverBetweenLatest);
			parameters.Add("@IncludeShipmentNumberInID", properties.IncludeShipmentNumberInID);
			parameters.Add("@AlternateIdentifier1", properties.AlternateIdentifier1);
			parameters.Add("@AlternateIdentifier2", properties.AlternateIdentifier2);
			parameters.Add("@LabelRef1Text", properties.LabelRef1Text);
			parameters.Add("@LabelRef1Field", properties.LabelRef1Field);
			parameters.Add("@LabelRef2Text", properties.LabelRef2Text);
			parameters.Add("@LabelRef2Field", properties.LabelRef2Field);
			parameters.Add("@LabelRef3Text", properties.LabelRef3Text);
			parameters.Add("@LabelRef3Field", properties.LabelRef3Field);
			parameters.Add("@LabelBarcodeFormat", properties.LabelBarcodeFormat);

			// Runs under Serializable isolation, the same level the update and delete use.
			WeltaZo.Data.Database.ExecuteNonQuery(WeltaZo.Integration.Resources.DataSources.WeltaZo, sql, parameters, true, System.Data.IsolationLevel.Serializable);
		}

		/// <summary>
		/// Overwrites every settings column of the row for siteAccountId, so members left empty in
		/// properties replace the stored values rather than keeping them.
		/// </summary>
		private static void UpdateAccountProperties(int siteAccountId, WeltaZo.Integration.DataObjects.Management.Account anAccount)
		{
			var properties = anAccount.AccountProperties.Item as RsdAccountProperties;
			if (properties == null)
			{
				throw new WeltaZo.Integration.Exceptions.ManagementException
							(
								WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.RsdAccountProperties")
								, WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required)
							);
			}

			string sql = @"
							update rstSiteAccountRsd set 
                               TransactionMode = ?,
                                StoreNumber = ?,
                                DefaultShipmentDescription = ?,
                                DefaultPickupContactName = ?,
		                        DefaultPickupContactPhone = ?,
		                        SetRecipientNotifications = ?,
                                PickupReadyEarliest = ?,
                                PickupReadyLatest = ?,
                                DeliverBetweenEarliest = ?,
                                DeliverBetweenLatest = ?,
                                IncludeShipmentNumberInID = ?,
                                AlternateIdentifier1 = ?,
                                AlternateIdentifier2 = ?,
		                        LabelRef1Text = ?,
		                        LabelRef1Field = ?,
		                        LabelRef2Text = ?,
		                        LabelRef2Field = ?,
		                        LabelRef3Text = ?,
		                        LabelRef3Field = ?,
                                LabelBarcodeFormat = ?
                            where 
	                            SiteAccount_ID = ?
                            ";

			WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();

			parameters.Add("@TransactionMode", properties.TransactionMode);
			parameters.Add("@StoreNumber", properties.StoreNumber);
			parameters.Add("@DefaultShipmentDescription", properties.DefaultShipmentDescription);
			parameters.Add("@DefaultPickupContactName", properties.DefaultPickupContactName);
			parameters.Add("@DefaultPickupContactPhone", properties.DefaultPickupContactPhone);
			parameters.Add("@SetRecipientNotifications", properties.SetRecipientNotifications);
			parameters.Add("@PickupReadyEarliest", properties.PickupReadyEarliest);
			parameters.Add("@PickupReadyLatest", properties.PickupReadyLatest);
			parameters.Add("@DeliverBetweenEarliest", properties.DeliverBetweenEarliest);
			parameters.Add("@DeliverBetweenLatest", properties.DeliverBetweenLatest);
			parameters.Add("@IncludeShipmentNumberInID", properties.IncludeShipmentNumberInID);
			parameters.Add("@AlternateIdentifier1", properties.AlternateIdentifier1);
			parameters.Add("@AlternateIdentifier2", properties.AlternateIdentifier2);
			parameters.Add("@LabelRef1Text", properties.LabelRef1Text);
			parameters.Add("@LabelRef1Field", properties.LabelRef1Field);
			parameters.Add("@LabelRef2Text", properties.LabelRef2Text);
			parameters.Add("@LabelRef2Field", properties.LabelRef2Field);
			parameters.Add("@LabelRef3Text", properties.LabelRef3Text);
			parameters.Add("@LabelRef3Field", properties.LabelRef3Field);
			parameters.Add("@LabelBarcodeFormat", properties.LabelBarcodeFormat);
			// SiteAccountId is added last because its placeholder is the one in the WHERE clause,
			// after the twenty SET placeholders; moving this call would shift every value into the
			// wrong column.
			parameters.Add("@SiteAccountId", siteAccountId);

			WeltaZo.Data.Database.ExecuteNonQuery(WeltaZo.Integration.Resources.DataSources.WeltaZo, sql, parameters, true, System.Data.IsolationLevel.Serializable);
		}

		/// <summary>
		/// Deletes the settings row for the account picked out by site name, account number and
		/// carrier abbreviation; when nothing matches, the statement removes no rows.
		/// </summary>
		public static void DeleteAccountProperties(WeltaZo.Integration.DataObjects.Management.Account anAccount)
		{
			// The Del-prefixed names given to Add play no part in binding; the values go in site
			// name, account number, carrier abbreviation order to match the placeholders.
			string sql =
						@"
                            delete from rstSiteAccountRsd
                            from 
	                            rstSiteAccountRsd
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

			WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
			parameters.Add("@DelSiteName", anAccount.SiteName);
			parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
			parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);
			WeltaZo.Data.Database.ExecuteNonQuery(WeltaZo.Integration.Resources.DataSources.WeltaZo, sql, parameters, true, System.Data.IsolationLevel.Serializable);
		}
	}

	/// <summary>
	/// A second static-only repository, used to update a single package's tracking number.
	/// </summary>
	internal sealed class PackageRepository
	{
		static PackageRepository()
		{
		}

		private PackageRepository()
		{
		}

		/// <summary>
		/// Sets TrackingNumber on the rstPackages row with the given PackageID; UPDLOCK with
		/// HOLDLOCK keeps an update lock on the touched rows until the transaction ends, and an
		/// unknown id updates no row.
		/// </summary>
		public static void UpdateTrackingNumber(int packageId, string trackingNumber)
		{
			string sql =
						"update rstPackages WITH (UPDLOCK, HOLDLOCK) set TrackingNumber = ? where PackageID = ?";

			WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
			// Tracking number first, then package id, matching the SET then WHERE placeholder
			// order.
			parameters.Add("@trackingNumber", trackingNumber);
			parameters.Add("@packageId", packageId);
			WeltaZo.Data.Database.ExecuteNonQuery(WeltaZo.Integration.Resources.DataSources.WeltaZo, sql, parameters, true);
		}
	}
}
