/*
 * Reads, saves and deletes the Mireto settings row in rstSiteAccountMireto that belongs to a site
 * account, using the WeltaZo data source. A save checks the properties type, resolves the site
 * account id (which throws if none exists), checks whether a Mireto row is already there, and then
 * updates or inserts under a lock keyed on the account number. Reads and deletes must match site
 * name, account number and carrier abbreviation, while the id and existence lookups match only
 * site name and account number. Every write runs with Serializable isolation.
 */
using WeltaZo.Integration.DataObjects;
using System;
using WeltaZo.Data;
using System.Data;
using System.Linq;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using System.Dynamic;
using WeltaZo.Integration.DataObjects.Management;
using App.Shipping.Support;

namespace MiretoAccountData
{
    /// <summary>
    /// Static-only store for the Mireto settings row of a site account; the private constructor blocks
    /// instances.
    /// </summary>
    internal sealed class MiretoAccountStore
    {
        static MiretoAccountStore() { }
        private MiretoAccountStore() { }
        
        /// <summary>
        /// Gets Mireto account settings.
        /// </summary>
        /// <param name="anAccount"></param>
        /// <returns></returns>
        public static MiretoAccountProperties GetAccountProperties(Account anAccount)
        {
            // A row comes back only when the account number and site name match, and the site is
            // also linked through rstSiteCarriers to a carrier with the given abbreviation.
            string sqlCode =
                            @"select 
                                TransactionMode,
                                StoreNumber,
                                DefaultShipmentTitle,
                                ShipmentTitlePrefix,
		                        ShipmentTitleReference,
		                        LatestReadyTime,
		                        LabelRef1Text,
		                        LabelRef1Field,
		                        LabelRef2Text,
		                        LabelRef2Field,
		                        LabelRef3Text,
		                        LabelRef3Field,
                                ApiVersion
                            from 
	                            rstSiteAccounts 
	                            inner join rstSiteAccountMireto on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                            inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // The SQL uses positional ? markers, so the Add order must follow the order in which
            // the markers appear: account number in the first join, site name in the second, and
            // carrier abbreviation in the last.
            var sqlParams = new StatementParameters();
            sqlParams.Add("@AccountNumber", anAccount.AccountNumber);
            sqlParams.Add("@SiteName", anAccount.SiteName);
            sqlParams.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            // The using block disposes the reader on both return paths.
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, sqlCode, sqlParams))
            {
                // When nothing matches, a settings object is built with TransactionMode Rest and
                // every other member left at its default, so this result alone cannot tell a
                // missing row from a stored Rest row.
                if (!reader.Read())
                    return new MiretoAccountProperties { TransactionMode = MiretoTransactionMode.Rest };
                // Only the first row read is used. A DBNull column becomes an empty string through
                // ToString, and both enum columns pass the enum's zero value to ParseEnum as the
                // fallback.
                return new MiretoAccountProperties
                {
                    TransactionMode = ShipmentHelpers.ParseEnum(reader["TransactionMode"].ToString(), default(MiretoTransactionMode)),
                    StoreNumber = reader["StoreNumber"].ToString(),
                    DefaultShipmentTitle = reader["DefaultShipmentTitle"].ToString(),
                    ShipmentTitlePrefix = reader["ShipmentTitlePrefix"].ToString(),
                    ShipmentTitleReference = reader["ShipmentTitleReference"].ToString(),
                    LatestReadyTime = reader["LatestReadyTime"].ToString(),
                    LabelRef1Text = reader["LabelRef1Text"].ToString(),
                    LabelRef1Field = reader["LabelRef1Field"].ToString(),
                    LabelRef2Text = reader["LabelRef2Text"].ToString(),
                    LabelRef2Field = reader["LabelRef2Field"].ToString(),
                    LabelRef3Text = reader["LabelRef3Text"].ToString(),
                    LabelRef3Field = reader["LabelRef3Field"].ToString(),
                    ApiVersion = ShipmentHelpers.ParseEnum(reader["ApiVersion"].ToString(), default(MiretoApiVersion))
                };
            }
        }

        /// <summary>
        /// Returns the SiteAccoundId for the account and site given.
        /// </summary>
        /// <param name="siteName">Site Name</param>
        /// <param name="accountNumber">Account Number</param>
        /// <returns>The SiteAccountId.</returns>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            // Only rstSiteAccounts and rstSites are joined, so this finds the site account even
            // when no Mireto row exists yet.
            string sqlQuery = @"select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            // The markers run site name first, then account number, and the Add calls follow that
            // order.
            StatementParameters sqlParams = new StatementParameters();
            sqlParams.Add("@SiteName", siteName);
            sqlParams.Add("@AccountNumber", accountNumber);

            // ExecuteScalar returns the first column of the first row; it is null when no row
            // matches and DBNull when the id column is null.
            var result = Database.ExecuteScalar(DataSources.WeltaZo, sqlQuery, sqlParams);
            if (result == null || result == DBNull.Value)
            {
                // Throwing here, rather than returning a sentinel, is what stops
                // SaveAccountProperties before any insert or update.
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Mireto Account"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }

            // The unboxing cast succeeds only if the column comes back as a 32-bit int.
            return (int)result;       
        }

        /// <summary>
        /// Returns true if mireto account properties exists for the account given.
        /// </summary>
        /// <param name="siteName">Site Name.</param>
        /// <param name="accountNumber">Account Number.</param>
        /// <returns>True if account exists. Otherwise, false.</returns>
        public static bool SiteAccountExists(string siteName, string accountNumber)
        {
            // The if/else form always returns one row holding 1 or 0. Unlike GetSiteAccountId,
            // this requires a rstSiteAccountMireto row, so it answers whether Mireto settings exist.
            string sqlQuery =
                "if exists(select 1 from rstSites (nolock) " +
                " inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?" +
                " inner join rstSiteAccountMireto on SiteAccountId = SiteAccount_Id) begin select 1 end else begin select 0 end";

            // The order is the same as in GetSiteAccountId: site name, then account number.
            StatementParameters sqlParams = new StatementParameters();
            sqlParams.Add("@SiteName", siteName);
            sqlParams.Add("@AccountNumber", accountNumber);

            var result = Database.ExecuteScalar(DataSources.WeltaZo, sqlQuery, sqlParams);
            // A missing or null scalar counts as no Mireto row.
            if (result == null || result == DBNull.Value)
            {
                return false;
            }

            // The query yields 1 or 0, so any positive value means a row exists.
            return (int)result > 0;
        }

        /// <summary>
        /// Saves Mireto account properties.
        /// </summary>
        /// <param name="anAccount"></param>
        public static void SaveAccountProperties(Account anAccount)
        {
            // Rejects a non-Mireto properties object before any database lookup runs.
            if (!(anAccount.AccountProperties.Item is MiretoAccountProperties))
                throw new ManagementException(
                        MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.MiretoAccountProperties"),
                        MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // Neither lookup takes the carrier into account, so this id is the site account for
            // the site name and account number pair.
            var siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            // The answer decides below whether an update or an insert runs.
            var existsMireto = SiteAccountExists(anAccount.SiteName, anAccount.AccountNumber);

            // we want to lock based on the account number so that operation is atomic
            lock (string.Intern(anAccount.AccountNumber))
            {
                // An existing Mireto row is overwritten in place; otherwise a new one is inserted.
                if (existsMireto)
                {
                    // The update is keyed on the site account id, and the return skips the insert.
                    UpdateMiretoAccountProperty(siteAccountId, anAccount);
                    return;
                }

                // This runs only when no Mireto row was found, creating the row for this site
                // account id.
                InsertMiretoAccountProperty(siteAccountId, anAccount);
            }
        }

        /// <summary>
        /// Insert MIRETO account properties.
        /// </summary>
        /// <param name="siteAccountId"></param>
        /// <param name="anAccount"></param>
        private static void InsertMiretoAccountProperty(int siteAccountId, Account anAccount)
        {
            // The item is cast again to get a typed reference, and a null result throws a
            // required-parameter error.
            var miretoProperties = anAccount.AccountProperties.Item as MiretoAccountProperties;
            if (miretoProperties == null)
                throw new ManagementException(
                        MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DlvAccountProperties"),
                        MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // The statement names fourteen columns and gives fourteen markers, with SiteAccount_ID
            // first.
            string sqlCode =
                          @"
                          insert into rstSiteAccountMireto
                          (
                                SiteAccount_ID,
                                TransactionMode,
                                StoreNumber,
                                DefaultShipmentTitle,
                                ShipmentTitlePrefix,
		                        ShipmentTitleReference,
		                        LatestReadyTime,
		                        LabelRef1Text,
		                        LabelRef1Field,
		                        LabelRef2Text,
		                        LabelRef2Field,
		                        LabelRef3Text,
		                        LabelRef3Field,
                                ApiVersion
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
                                ?
                            )
                            ";

            var sqlParams = new StatementParameters();
            // The site account id is added first because its marker is the first value.
            sqlParams.Add("@SiteAccountId", siteAccountId);
            // TransactionMode and ApiVersion are passed as enum values, in the same column order
            // as the insert list.
            sqlParams.Add("@TransactionMode", miretoProperties.TransactionMode);
            sqlParams.Add("@StoreNumber", miretoProperties.StoreNumber);
            sqlParams.Add("@DefaultShipmentTitle", miretoProperties.DefaultShipmentTitle);
            sqlParams.Add("@ShipmentTitlePrefix", miretoProperties.ShipmentTitlePrefix);
            sqlParams.Add("@ShipmentTitleReference", miretoProperties.ShipmentTitleReference);
            sqlParams.Add("@LatestReadyTime", miretoProperties.LatestReadyTime);
            sqlParams.Add("@LabelRef1Text", miretoProperties.LabelRef1Text);
            sqlParams.Add("@LabelRef1Field", miretoProperties.LabelRef1Field);
            sqlParams.Add("@LabelRef2Text", miretoProperties.LabelRef2Text);
            sqlParams.Add("@LabelRef2Field", miretoProperties.LabelRef2Field);
            sqlParams.Add("@LabelRef3Text", miretoProperties.LabelRef3Text);
            sqlParams.Add("@LabelRef3Field", miretoProperties.LabelRef3Field);
            sqlParams.Add("@ApiVersion", miretoProperties.ApiVersion);
            // Runs inside the lock taken by SaveAccountProperties.
            Database.ExecuteNonQuery(DataSources.WeltaZo, sqlCode, sqlParams, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Updates an existing MIRETO account.
        /// </summary>
        /// <param name="siteAccountId"></param>
        /// <param name="anAccount"></param>
        private static void UpdateMiretoAccountProperty(int siteAccountId, Account anAccount)
        {
            // As in the insert, a missing typed item throws before any SQL runs.
            var MiretoProperties = anAccount.AccountProperties.Item as MiretoAccountProperties;
            if (MiretoProperties == null)
                throw new ManagementException(
                        MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.MiretoAccountProperties"),
                        MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // Thirteen set markers come before the where marker, so the site account id binds
            // last.
            string sqlCode =
							@"
							update rstSiteAccountMireto set 
                               TransactionMode = ?,
                                StoreNumber = ?,
                                DefaultShipmentTitle = ?,
                                ShipmentTitlePrefix = ?,
		                        ShipmentTitleReference = ?,
		                        LatestReadyTime = ?,
		                        LabelRef1Text = ?,
		                        LabelRef1Field = ?,
		                        LabelRef2Text = ?,
		                        LabelRef2Field = ?,
		                        LabelRef3Text = ?,
		                        LabelRef3Field = ?,
                                ApiVersion = ?
                            where 
	                            SiteAccount_ID = ?
                            ";

            var sqlParams = new StatementParameters();

            // The Adds follow the set clause in order, so TransactionMode fills the first marker.
            sqlParams.Add("@TransactionMode", MiretoProperties.TransactionMode);
            sqlParams.Add("@StoreNumber", MiretoProperties.StoreNumber);
            sqlParams.Add("@DefaultShipmentTitle", MiretoProperties.DefaultShipmentTitle);
            sqlParams.Add("@ShipmentTitlePrefix", MiretoProperties.ShipmentTitlePrefix);
            sqlParams.Add("@ShipmentTitleReference", MiretoProperties.ShipmentTitleReference);
            sqlParams.Add("@LatestReadyTime", MiretoProperties.LatestReadyTime);
            sqlParams.Add("@LabelRef1Text", MiretoProperties.LabelRef1Text);
            sqlParams.Add("@LabelRef1Field", MiretoProperties.LabelRef1Field);
            sqlParams.Add("@LabelRef2Text", MiretoProperties.LabelRef2Text);
            sqlParams.Add("@LabelRef2Field", MiretoProperties.LabelRef2Field);
            sqlParams.Add("@LabelRef3Text", MiretoProperties.LabelRef3Text);
            sqlParams.Add("@LabelRef3Field", MiretoProperties.LabelRef3Field);
            sqlParams.Add("@ApiVersion", MiretoProperties.ApiVersion);
            // The id must be added last: if it were added first, every value would shift one
            // column and the where clause would receive ApiVersion.
            sqlParams.Add("@SiteAccountId", siteAccountId);
            // Updates use the same Serializable isolation as inserts.
            Database.ExecuteNonQuery(DataSources.WeltaZo, sqlCode, sqlParams, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Deletes Mireto account properties.
        /// </summary>
        /// <param name="anAccount"></param>
        public static void DeleteAccountProperties(Account anAccount)
        {
            // Only the rstSiteAccountMireto row is removed; the site account itself stays. If the
            // site, account and carrier don't all match, nothing is deleted and no error is
            // raised.
            string delCode =
                            @"
                            delete from rstSiteAccountMireto
                            from 
	                            rstSiteAccountMireto
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            var sqlParams = new StatementParameters();
            // The names carry a Del prefix, but binding goes by position, so the order of site
            // name, account number and carrier abbreviation is what has to match the markers.
            sqlParams.Add("@DelSiteName", anAccount.SiteName);
            sqlParams.Add("@DelAccountNumber", anAccount.AccountNumber);
            sqlParams.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            // The number of affected rows is not checked, so deleting a row that does not exist
            // succeeds without any effect.
            Database.ExecuteNonQuery(DataSources.WeltaZo, delCode, sqlParams, true, IsolationLevel.Serializable);
        }

    }
}
