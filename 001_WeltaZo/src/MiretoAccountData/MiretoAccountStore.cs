using WeltaZo.Integration.DataObjects;
using System;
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
            // The ? placeholders are positional, so parameters must be added in the same order as
            // the ? marks: account number, site name, then carrier abbreviation.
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

            var sqlParams = new SqlParameterSet();
            sqlParams.AddWithValue("@AccountNumber", anAccount.AccountNumber);
            sqlParams.AddWithValue("@SiteName", anAccount.SiteName);
            sqlParams.AddWithValue("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using (var reader = DataAccess.ExecuteReader(DataSources.WeltaZo, sqlCode, sqlParams))
            {
                // With no matching row, the caller gets a Rest-mode object with every other
                // property left at its default, not an error.
                if (!reader.Read())
                    return new MiretoAccountProperties { TransactionMode = MiretoTransactionMode.Rest };
                // A null column's DBNull.ToString() gives an empty string, so missing text values
                // come back as "" rather than null. The enum fields pass their enum's default as
                // the fallback value.
                return new MiretoAccountProperties
                {
                    TransactionMode = ShipmentHelpers.ToEnum(reader["TransactionMode"].ToString(), default(MiretoTransactionMode)),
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
                    ApiVersion = ShipmentHelpers.ToEnum(reader["ApiVersion"].ToString(), default(MiretoApiVersion))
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

            SqlParameterSet sqlParams = new SqlParameterSet();
            sqlParams.AddWithValue("@SiteName", siteName);
            sqlParams.AddWithValue("@AccountNumber", accountNumber);

            var result = DataAccess.ExecuteScalar(DataSources.WeltaZo, sqlQuery, sqlParams);
            // ExecuteScalar yields null when no row is returned and DBNull when the column is
            // null; both mean the account is unknown.
            if (result == null || result == DBNull.Value)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Mireto Account"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }

            // Unboxing needs the scalar to be exactly an int; any other numeric type would throw
            // InvalidCastException.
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

            SqlParameterSet sqlParams = new SqlParameterSet();
            sqlParams.AddWithValue("@SiteName", siteName);
            sqlParams.AddWithValue("@AccountNumber", accountNumber);

            var result = DataAccess.ExecuteScalar(DataSources.WeltaZo, sqlQuery, sqlParams);
            if (result == null || result == DBNull.Value)
            {
                return false;
            }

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

            // Throws NotFound when the site account is missing, so the insert never runs without a
            // parent row.
            var siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            var existsMireto = SiteAccountExists(anAccount.SiteName, anAccount.AccountNumber);

            // we want to lock based on the account number so that operation is atomic
            lock (string.Intern(anAccount.AccountNumber))
            {
                // An existing Mireto row is overwritten in place; otherwise a new one is inserted.
                if (existsMireto)
                {
                    UpdateMiretoAccountProperty(siteAccountId, anAccount);
                    return;
                }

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
            // This check is repeated here so the method keeps its own precondition when called on
            // its own.
            var miretoProperties = anAccount.AccountProperties.Item as MiretoAccountProperties;
            if (miretoProperties == null)
                throw new ManagementException(
                        MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DlvAccountProperties"),
                        MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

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

            // The order must match the column list, with SiteAccount_ID first.
            var sqlParams = new SqlParameterSet();
            sqlParams.AddWithValue("@SiteAccountId", siteAccountId);
            sqlParams.AddWithValue("@TransactionMode", miretoProperties.TransactionMode);
            sqlParams.AddWithValue("@StoreNumber", miretoProperties.StoreNumber);
            sqlParams.AddWithValue("@DefaultShipmentTitle", miretoProperties.DefaultShipmentTitle);
            sqlParams.AddWithValue("@ShipmentTitlePrefix", miretoProperties.ShipmentTitlePrefix);
            sqlParams.AddWithValue("@ShipmentTitleReference", miretoProperties.ShipmentTitleReference);
            sqlParams.AddWithValue("@LatestReadyTime", miretoProperties.LatestReadyTime);
            sqlParams.AddWithValue("@LabelRef1Text", miretoProperties.LabelRef1Text);
            sqlParams.AddWithValue("@LabelRef1Field", miretoProperties.LabelRef1Field);
            sqlParams.AddWithValue("@LabelRef2Text", miretoProperties.LabelRef2Text);
            sqlParams.AddWithValue("@LabelRef2Field", miretoProperties.LabelRef2Field);
            sqlParams.AddWithValue("@LabelRef3Text", miretoProperties.LabelRef3Text);
            sqlParams.AddWithValue("@LabelRef3Field", miretoProperties.LabelRef3Field);
            sqlParams.AddWithValue("@ApiVersion", miretoProperties.ApiVersion);
            DataAccess.Execute(DataSources.WeltaZo, sqlCode, sqlParams, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Updates an existing MIRETO account.
        /// </summary>
        /// <param name="siteAccountId"></param>
        /// <param name="anAccount"></param>
        private static void UpdateMiretoAccountProperty(int siteAccountId, Account anAccount)
        {
            var MiretoProperties = anAccount.AccountProperties.Item as MiretoAccountProperties;
            if (MiretoProperties == null)
                throw new ManagementException(
                        MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.MiretoAccountProperties"),
                        MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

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

            // The order must follow the ? marks: the twelve SET values first, then the WHERE key.
            var sqlParams = new SqlParameterSet();

            sqlParams.AddWithValue("@TransactionMode", MiretoProperties.TransactionMode);
            sqlParams.AddWithValue("@StoreNumber", MiretoProperties.StoreNumber);
            sqlParams.AddWithValue("@DefaultShipmentTitle", MiretoProperties.DefaultShipmentTitle);
            sqlParams.AddWithValue("@ShipmentTitlePrefix", MiretoProperties.ShipmentTitlePrefix);
            sqlParams.AddWithValue("@ShipmentTitleReference", MiretoProperties.ShipmentTitleReference);
            sqlParams.AddWithValue("@LatestReadyTime", MiretoProperties.LatestReadyTime);
            sqlParams.AddWithValue("@LabelRef1Text", MiretoProperties.LabelRef1Text);
            sqlParams.AddWithValue("@LabelRef1Field", MiretoProperties.LabelRef1Field);
            sqlParams.AddWithValue("@LabelRef2Text", MiretoProperties.LabelRef2Text);
            sqlParams.AddWithValue("@LabelRef2Field", MiretoProperties.LabelRef2Field);
            sqlParams.AddWithValue("@LabelRef3Text", MiretoProperties.LabelRef3Text);
            sqlParams.AddWithValue("@LabelRef3Field", MiretoProperties.LabelRef3Field);
            sqlParams.AddWithValue("@ApiVersion", MiretoProperties.ApiVersion);
            // This is added last because its ? sits in the WHERE clause after the SET list.
            sqlParams.AddWithValue("@SiteAccountId", siteAccountId);
            DataAccess.Execute(DataSources.WeltaZo, sqlCode, sqlParams, true, IsolationLevel.Serializable);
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

            // These names differ from the ones used elsewhere, but binding is by position, so only
            // the order matters here.
            var sqlParams = new SqlParameterSet();
            sqlParams.AddWithValue("@DelSiteName", anAccount.SiteName);
            sqlParams.AddWithValue("@DelAccountNumber", anAccount.AccountNumber);
            sqlParams.AddWithValue("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            DataAccess.Execute(DataSources.WeltaZo, delCode, sqlParams, true, IsolationLevel.Serializable);
        }

    }
}
