/*
 * Reads and writes the delivery-carrier settings row attached to a site account. Every statement
 * uses positional '?' placeholders, so the order of the Add calls must follow the order of the
 * placeholders. GetAccountProperties loads settings for a site, account number and carrier
 * abbreviation, and falls back to near-empty defaults when no row exists. SetAccountProperties is
 * the public write path: it resolves the site account id, checks whether a settings row exists,
 * then calls the private insert or update while holding a lock keyed by account number.
 * DeleteAccount removes only the settings row, never the site account it belongs to.
 */
using System;
using WeltaZo.Data;
using System.Data;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carrier.Dlv.Data
{
    /// <summary>
    /// Internal delv carrier processing
    /// </summary>
    internal sealed class DlvAccountData
    {
        #region constructors
        static DlvAccountData()
        {
        }

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private DlvAccountData()
        {
        }
        #endregion

        #region get account properties
        /// <summary>
        /// Gets the account properties associated with a specified site and account number
        /// </summary>
        public static DlvAccountProperties GetAccountProperties(Account anAccount)
        {
            // Stays null only until a row is mapped; both normal return paths hand back a non-null
            // object.
            DlvAccountProperties dlvAccountProperties = null;

            // The settings row is found only when the site also carries the given carrier, through
            // the site-carriers join. coalesce turns a NULL flag into 0 because Convert.ToBoolean
            // throws on DBNull.
            const string commandText = @"
                        select 
	                        rstSiteAccountDlv.TransactionMode,
                            rstSiteAccountDlv.StoreID,
                            rstSiteAccountDlv.StoreAlias,
                            rstSiteAccountDlv.StoreType,
                            coalesce(rstSiteAccountDlv.StoreOffersDelivery,0) as StoreOffersDelivery,
                            coalesce(rstSiteAccountDlv.StoreOffersFetches,0) as StoreOffersFetches,
                            rstSiteAccountDlv.OrderReference,
                            rstSiteAccountDlv.LatestReadyTime,
                            rstSiteAccountDlv.LabelRef1Text,
                            rstSiteAccountDlv.LabelRef1Field,
                            rstSiteAccountDlv.LabelRef2Text,
                            rstSiteAccountDlv.LabelRef2Field,
                            rstSiteAccountDlv.LabelRef3Text,
                            rstSiteAccountDlv.LabelRef3Field
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountDlv on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // Create the parameter list
            StatementParameters parameters = new StatementParameters();
            // Added in placeholder order: account number, then site name, then carrier
            // abbreviation.
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            // Execute the query
            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, commandText, parameters))
            {
                // With no matching row the caller gets a fresh object rather than null or an
                // exception, with only StoreAlias filled. For example, site "A" with no settings
                // row returns StoreAlias "A".
                if (!reader.Read())
                {

                    return new DlvAccountProperties()
                               {
                                   StoreAlias = anAccount.SiteName
                               };
                }

                // Only the first row is read; any further rows produced by the joins are ignored.
                dlvAccountProperties = new DlvAccountProperties();

                // ParseEnum is given Production as its fallback for the stored mode text.
                dlvAccountProperties.TransactionMode = App.Shipping.Support.ShipmentHelpers.ParseEnum<DlvTransactionMode>(reader["TransactionMode"].ToString(), DlvTransactionMode.Production);
                // DBNull.ToString() returns an empty string, so NULL text columns come back as ""
                // and never as null.
                dlvAccountProperties.StoreID = reader["StoreID"].ToString();
                dlvAccountProperties.StoreAlias = reader["StoreAlias"].ToString();
                dlvAccountProperties.StoreType = reader["StoreType"].ToString();
                // This works on NULL columns only because the query coalesces both flags to 0.
                dlvAccountProperties.StoreOffersDelivery = Convert.ToBoolean(reader["StoreOffersDelivery"]);
                dlvAccountProperties.StoreOffersFetches = Convert.ToBoolean(reader["StoreOffersFetches"]);
                // The writers store NULL for empty text in this and the following columns, and
                // here that NULL reads back as "".
                dlvAccountProperties.OrderReference = reader["OrderReference"].ToString();
                dlvAccountProperties.LatestReadyTime = reader["LatestReadyTime"].ToString();
                dlvAccountProperties.LabelRef1Text = reader["LabelRef1Text"].ToString();
                dlvAccountProperties.LabelRef1Field = reader["LabelRef1Field"].ToString();
                dlvAccountProperties.LabelRef2Text = reader["LabelRef2Text"].ToString();
                dlvAccountProperties.LabelRef2Field = reader["LabelRef2Field"].ToString();
                dlvAccountProperties.LabelRef3Text = reader["LabelRef3Text"].ToString();
                dlvAccountProperties.LabelRef3Field = reader["LabelRef3Field"].ToString();
            }
            // Reached only after a row was mapped, because the no-row case returned earlier.
            return dlvAccountProperties;
        }
        #endregion

        #region get site account id
        /// <summary>
        /// Get the site account id for a specified site name and account number
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            // Matches on site name and account number only, with no carrier filter.
            const string commandText = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            StatementParameters parameters = new StatementParameters();
            // Positional order: site name, then account number.
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object query = Database.ExecuteScalar(DataSources.WeltaZo, commandText, parameters);
            // A missing site account becomes a NotFound ManagementException. SetAccountProperties
            // calls this first, so it cannot create settings for an account that has no site
            // account row.
            if (query == null || query == DBNull.Value)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "DLV Account"),
                                              MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }
            // The unboxing cast works only if the column comes back as a boxed Int32; any other
            // numeric type throws InvalidCastException.
            return (int)query;
        }
        #endregion

        #region account exists
        /// <summary>
        /// Determines whether or not a DLV account record exists for the specified site and account number
        /// </summary>
        public static bool AccountExists(string siteName, string accountNumber)
        {
            // Counts settings rows for the site and account number, whatever the carrier.
            const string commandText = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountDlv on SiteAccountId = SiteAccount_Id 
                                ";

            StatementParameters parameters = new StatementParameters();
            // Positional order: site name, then account number.
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object query = Database.ExecuteScalar(DataSources.WeltaZo, commandText, parameters);
            if (query == null || query == DBNull.Value)
            {
                return false;
            }
            // One or more rows means true; a count of 0 means false.
            return (int) query > 0;
        }
        #endregion

        #region set dlv account properties
        /// <summary>
        /// Sets the account properties for the specified account
        /// </summary>
        public static void SetAccountProperties(Account anAccount)
        {
            // Rejects anything other than DlvAccountProperties before any database access. A null
            // Item also fails here, because 'is' is false for null.
            if (!(anAccount.AccountProperties.Item is DlvAccountProperties))
            {
                // The message names the property path that was expected.
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DlvAccountProperties"),
                                              MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Throws NotFound when the site account is missing, so neither the existence check nor
            // any write runs in that case.
            int siteAccountId = DlvAccountData.GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            // This result chooses between update and insert inside the lock below. The lock uses
            // the interned account number, so equal account numbers share one lock object within
            // this process.
            bool accountExists = DlvAccountData.AccountExists(anAccount.SiteName, anAccount.AccountNumber);

            //prevent same time two thread runs
            lock (string.Intern(anAccount.AccountNumber))
            {
                //account exists
                if (accountExists)
                {
                    // An existing row is updated in place, keyed by the site account id.
                    DlvAccountData.UpdateAccountProperties(siteAccountId, anAccount);
                }
                else
                {
                    // With no row yet, a new one is inserted under the same site account id.
                    DlvAccountData.InsertAccountProperties(siteAccountId, anAccount);
                }
            }
        }
        /// <summary>
        /// Insert the account properties for a specified site account id and account object
        /// </summary>
        private static void InsertAccountProperties(int siteAccountId, Account anAccount)
        {
            // Same Required error as SetAccountProperties when the properties are not
            // DlvAccountProperties.
            DlvAccountProperties dlvAccountProperties = anAccount.AccountProperties.Item as DlvAccountProperties;
            if (dlvAccountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DlvAccountProperties"),
                                              MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // The first seven values bind directly. Each later text column binds twice, once for
            // len() and once as the value, so "" is stored as NULL. T-SQL len ignores trailing
            // spaces, so "   " is also stored as NULL. len(NULL) is NULL, which fails the test, so
            // a null value is stored as NULL too.
            const string commandText = @"
                          insert into rstSiteAccountDlv
                          (
                                SiteAccount_ID,
                                TransactionMode,
                                StoreID,
                                StoreAlias,
                                StoreType,
                                StoreOffersDelivery,
                                StoreOffersFetches,
                                OrderReference,
                                LatestReadyTime,
                                LabelRef1Text,
                                LabelRef1Field,
                                LabelRef2Text,
                                LabelRef2Field,
                                LabelRef3Text,
                                LabelRef3Field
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
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end
                            )
                            ";

            // Create the parameter list
            StatementParameters parameters = new StatementParameters();
            // 23 parameters in placeholder order: 7 single values, then 8 pairs. Each "Test" name
            // marks the first value of a pair, and only its position matters.
            parameters.Add("@SiteAccountId", siteAccountId);
            parameters.Add("@TransactionMode", dlvAccountProperties.TransactionMode);
            parameters.Add("@StoreID", dlvAccountProperties.StoreID);
            parameters.Add("@StoreAlias", dlvAccountProperties.StoreAlias);
            parameters.Add("@StoreType", dlvAccountProperties.StoreType);
            // The two flags bind as plain values with no empty-string test, so they are always
            // written.
            parameters.Add("@StoreOffersDelivery", dlvAccountProperties.StoreOffersDelivery);
            parameters.Add("@StoreOffersFetches", dlvAccountProperties.StoreOffersFetches);
            // First value of the pair feeds len() in the CASE; the second, identical value is the
            // one stored.
            parameters.Add("@OrderReferenceTest", dlvAccountProperties.OrderReference);
            parameters.Add("@OrderReference", dlvAccountProperties.OrderReference);
            parameters.Add("@LatestReadyTimeTest", dlvAccountProperties.LatestReadyTime);
            parameters.Add("@LatestReadyTime", dlvAccountProperties.LatestReadyTime);
            parameters.Add("@LabelRef1TextTest", dlvAccountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1Text", dlvAccountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1FieldTest", dlvAccountProperties.LabelRef1Field);
            parameters.Add("@LabelRef1Field", dlvAccountProperties.LabelRef1Field);
            parameters.Add("@LabelRef2TextTest", dlvAccountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2Text", dlvAccountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2FieldTest", dlvAccountProperties.LabelRef2Field);
            parameters.Add("@LabelRef2Field", dlvAccountProperties.LabelRef2Field);
            parameters.Add("@LabelRef3TextTest", dlvAccountProperties.LabelRef3Text);
            parameters.Add("@LabelRef3Text", dlvAccountProperties.LabelRef3Text);
            parameters.Add("@LabelRef3FieldTest", dlvAccountProperties.LabelRef3Field);
            parameters.Add("@LabelRef3Field", dlvAccountProperties.LabelRef3Field);

            // Execute the query
            Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, parameters, true, System.Data.IsolationLevel.Serializable);
        }
        /// <summary>
        /// Update database with specific site account ID and account object
        /// </summary>
        private static void UpdateAccountProperties(int siteAccountId, Account anAccount)
        {
            DlvAccountProperties DlvAccountProperties = anAccount.AccountProperties.Item as DlvAccountProperties;
            // Same Required error as the insert when the properties are not DlvAccountProperties.
            if (DlvAccountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DlvAccountProperties"),
                                              MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Unlike the insert, StoreID, StoreAlias and StoreType keep their stored value when
            // given "", while the other text columns are set to NULL. A null StoreID fails the len
            // test and overwrites with NULL, so only "" keeps the old value. TransactionMode and
            // both flags are always overwritten.
            const string commandText = @"
                            update rstSiteAccountDlv set 
	                           TransactionMode = ?,
                                StoreID = case when len(?) = 0 then StoreID else ? end,
                                StoreAlias = case when len(?) = 0 then StoreAlias else ? end,
                                StoreType = case when len(?) = 0 then StoreType else ? end,
                                StoreOffersDelivery = ?,
                                StoreOffersFetches = ?,
                                OrderReference = case when len(?) = 0 then NULL else ? end,
                                LatestReadyTime = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Field = case when len(?) = 0 then NULL else ? end
                            where 
	                            SiteAccount_ID = ?
                            ";

            // Create the parameter list
            StatementParameters parameters = new StatementParameters();
            // Parameters follow the SET clause order, and the site account id comes last to fill
            // the WHERE placeholder.
            parameters.Add("@TransactionMode", DlvAccountProperties.TransactionMode);
            // StoreID, StoreAlias and StoreType pairs: "" keeps the stored value.
            parameters.Add("@StoreIDTest", DlvAccountProperties.StoreID);
            parameters.Add("@StoreID", DlvAccountProperties.StoreID);
            parameters.Add("@StoreAliasTest", DlvAccountProperties.StoreAlias);
            parameters.Add("@StoreAlias", DlvAccountProperties.StoreAlias);
            parameters.Add("@StoreTypeTest", DlvAccountProperties.StoreType);
            parameters.Add("@StoreType", DlvAccountProperties.StoreType);
            // Both flags are always overwritten.
            parameters.Add("@StoreOffersDelivery", DlvAccountProperties.StoreOffersDelivery);
            parameters.Add("@StoreOffersFetches", DlvAccountProperties.StoreOffersFetches);
            // The remaining pairs clear their column to NULL when given "".
            parameters.Add("@OrderReferenceTest", DlvAccountProperties.OrderReference);
            parameters.Add("@OrderReference", DlvAccountProperties.OrderReference);
            parameters.Add("@LatestReadyTimeTest", DlvAccountProperties.LatestReadyTime);
            parameters.Add("@LatestReadyTime", DlvAccountProperties.LatestReadyTime);
            parameters.Add("@LabelRef1TextTest", DlvAccountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1Text", DlvAccountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1FieldTest", DlvAccountProperties.LabelRef1Field);
            parameters.Add("@LabelRef1Field", DlvAccountProperties.LabelRef1Field);
            parameters.Add("@LabelRef2TextTest", DlvAccountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2Text", DlvAccountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2FieldTest", DlvAccountProperties.LabelRef2Field);
            parameters.Add("@LabelRef2Field", DlvAccountProperties.LabelRef2Field);
            parameters.Add("@LabelRef3TextTest", DlvAccountProperties.LabelRef3Text);
            parameters.Add("@LabelRef3Text", DlvAccountProperties.LabelRef3Text);
            parameters.Add("@LabelRef3FieldTest", DlvAccountProperties.LabelRef3Field);
            parameters.Add("@LabelRef3Field", DlvAccountProperties.LabelRef3Field);
            // Must stay last, because it binds the final placeholder in the WHERE clause.
            parameters.Add("@SiteAccountId", siteAccountId);

            // Execute the query
            Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, parameters, true, System.Data.IsolationLevel.Serializable);
        }
        #endregion

        #region delete account
        /// <summary>
        /// Delete the DLV account that matches the specified account object
        /// </summary>
        public static void DeleteAccount(Account anAccount)
        {
            //delete the DLV account
            const string commandText = @"
                            delete from rstSiteAccountDlv
                            from 
	                            rstSiteAccountDlv
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            // Create the parameter list
            StatementParameters parameters = new StatementParameters();
            // Order is site name, account number, carrier abbreviation, matching the delete's
            // placeholders. Note that GetAccountProperties instead puts the account number first.
            // Only settings rows whose site carries that carrier are deleted, and an account with
            // no match deletes nothing without raising an error in this method.
            parameters.Add("@DelSiteName", anAccount.SiteName);
            parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
            parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            // Execute the query
            Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, parameters, true, System.Data.IsolationLevel.Serializable);
        }

        #endregion
    }
}
