/*
 * Reads and writes carrier-specific account settings kept in rstSiteAccountGso, reached through
 * rstSiteAccounts and rstSites by site name and account number. GetAccount picks one active
 * default account and hands its values to that site's account factory, and GetAccountProperties
 * loads the settings row into a GsoAccountProperties object. SaveAccountProperties resolves the
 * site account id, checks whether a settings row exists, then calls UpdateAccountProperties or
 * InsertAccountProperties. DeleteAccountProperties removes the row. The statements use ?
 * placeholders filled in the order of the parameters.Add calls, so that order decides which value
 * lands in which slot.
 */
using System;
using System.Data;
using System.Linq;
using WeltaZo.Carriers.Abstract;
using WeltaZo.Integration.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Gso.Management
{
    internal static class AccountController
    {

        #region Static Methods

        /// <summary>
        /// Returns an Account built from the highest-ranked active default account that also has a
        /// settings row, or null when no site has one. Each arm of the union yields at most one
        /// row, and the outer top 1 after order by Pos keeps a single result.
        /// </summary>
        public static Account GetAccount()
        {


            // The union ranks the default account of the site named 'SOLMEREN Rating' as Pos 1 ahead of
            // any other site's default, so that site wins when both exist.
            string sql = @"
                            select top 1
	                            v.SiteName,
	                            v.AccountName,
	                            v.AccountNumber
                            from 
                            (
	                            select top 1 
		                            1 as Pos,
		                            SiteName,
		                            AccountName,
		                            AccountNumber
	                            from 
		                            rstSites 
		                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName = 'SOLMEREN Rating' and IsNull(rstSiteAccounts.Active,0) = 1 and IsNull(DefaultAccount,0) = 1
		                            inner join rstSiteAccountGso on SiteAccountId = SiteAccount_Id 
	                            union select top 1 
		                            2 as Pos,
		                            SiteName,
		                            AccountName,
		                            AccountNumber
	                            from 
		                            rstSites 
		                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName <> 'SOLMEREN Rating' and IsNull(rstSiteAccounts.Active,0) = 1 and IsNull(DefaultAccount,0) = 1
		                            inner join rstSiteAccountGso on SiteAccountId = SiteAccount_Id 
                            ) v
                            order by Pos
                            ";

            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sql))
            {
                // No row means no site has an active default account joined to a settings row, so
                // control falls through to the null return.
                if (reader.Read())
                {
                    // The carrier abbreviation is fixed here rather than read from the query, and
                    // is passed with the account name and number to the factory for the site the
                    // row came from.
                    string carrierAbbreviation = "GSO";
                    // The indexer plus ToString turns a database NULL into an empty string,
                    // because DBNull.ToString returns an empty string.
                    string siteName = ((IDataRecord)reader)["SiteName"].ToString();
                    string accountName = ((IDataRecord)reader)["AccountName"].ToString();
                    String accountNumber = ((IDataRecord)reader)["AccountNumber"].ToString();


                    return (AccountFactory.Instance.ForSite(siteName).GetAccount(carrierAbbreviation, accountName, accountNumber));
                }
            }

            return null;

        }

        /// <summary>
        /// Loads the settings row matching the account's number, site and carrier abbreviation. The
        /// carrier joins mean a row is found only when the site is linked to a carrier with that
        /// abbreviation. When nothing matches, a new empty GsoAccountProperties is returned, so
        /// this method never returns null.
        /// </summary>
        public static GsoAccountProperties GetAccountProperties(Account anAccount)
        {

            GsoAccountProperties accountProperties = null;

            string sql = @"
                        select 
	                        rstSiteAccountGSO.AddnShipperReference1,
							rstSiteAccountGSO.AddnShipperReference2,
							rstSiteAccountGSO.BillingAccountNumber,
							rstSiteAccountGSO.LabelRef1Text,
                            rstSiteAccountGSO.LabelRef1Field,
                            rstSiteAccountGSO.LabelRef2Text,
                            rstSiteAccountGSO.LabelRef2Field,
                            rstSiteAccountGSO.LabelRef3Text,
                            rstSiteAccountGSO.LabelRef3Field,
							rstSiteAccountGSO.NotificationMessage,
                            rstSiteAccountGSO.ShipmentReference,
							rstSiteAccountGSO.GSOUserName,
							rstSiteAccountGSO.GSOUserPassword
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountGso on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // Added in the same order as the three placeholders: account number, then site name,
            // then carrier abbreviation.
            var parameters = new DataParameters();
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
            {
                // Only the first row is read, and any further joined rows are ignored.
                if (!reader.Read())
                {
                    return (new GsoAccountProperties());
                }
                accountProperties = new GsoAccountProperties();

                // Each NULL column becomes an empty string through DBNull.ToString, so every
                // string property is non-null after this block. The column AddnShipperReference1
                // maps to the property named AddnShipperReference, which has no suffix.
                accountProperties.AddnShipperReference = ((IDataRecord)reader)["AddnShipperReference1"].ToString();
                accountProperties.AddnShipperReference2 = ((IDataRecord)reader)["AddnShipperReference2"].ToString();
                accountProperties.BillingAccountNumber = ((IDataRecord)reader)["BillingAccountNumber"].ToString();
                accountProperties.LabelRef1Text = ((IDataRecord)reader)["LabelRef1Text"].ToString();
                accountProperties.LabelRef1Field = ((IDataRecord)reader)["LabelRef1Field"].ToString();
                accountProperties.LabelRef2Text = ((IDataRecord)reader)["LabelRef2Text"].ToString();
                accountProperties.LabelRef2Field = ((IDataRecord)reader)["LabelRef2Field"].ToString();
                accountProperties.LabelRef3Text = ((IDataRecord)reader)["LabelRef3Text"].ToString();
                accountProperties.LabelRef3Field = ((IDataRecord)reader)["LabelRef3Field"].ToString();
                accountProperties.NotificationMessage = ((IDataRecord)reader)["NotificationMessage"].ToString();
                accountProperties.ShipmentReference = ((IDataRecord)reader)["ShipmentReference"].ToString();
                accountProperties.GsoUserName = ((IDataRecord)reader)["GSOUserName"].ToString();
                accountProperties.GsoUserPassword = ((IDataRecord)reader)["GSOUserPassword"].ToString();

            }

            return accountProperties;

        }

        /// <summary>
        /// Finds the rstSiteAccounts key for a site name and account number, whether or not a
        /// settings row exists yet. A missing row throws a ManagementException with the NotFound
        /// message instead of returning a sentinel, so SaveAccountProperties stops before any write
        /// when the site account is unknown.
        /// </summary>
        public static int GetSiteAccountId(String siteName, String accountNumber)
        {
            string sql = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            var parameters = new DataParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object result = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (result == null || result == System.DBNull.Value)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "GSO Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }

            // This unboxing cast succeeds only if the column comes back as a 32-bit integer.
            return ((int)result);
        }

        /// <summary>
        /// Unlike GetSiteAccountId, this requires the join to rstSiteAccountGso, so a site account
        /// that has no settings row yields false.
        /// </summary>
        public static bool AccountExists(String siteName, String accountNumber)
        {

            string sql = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountGso on SiteAccountId = SiteAccount_Id 
                                ";
            var parameters = new DataParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object result = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (result == null || result == System.DBNull.Value)
            {
                return false;
            }

            // count(1) comes back as an int, so the cast holds. For example, one matching row
            // gives 1 > 0, which is true, and none gives 0, which is false.
            return ((int)result > 0);
        }

        /// <summary>
        /// Writes the account's settings by choosing update or insert. The steps run in a fixed
        /// order: type check, id lookup (which throws if the site account is missing), existence
        /// check, then the write.
        /// </summary>
        public static void SaveAccountProperties(Account anAccount)
        {

            // Rejects an account whose property payload is not GsoAccountProperties before any
            // database work is done.
            if (!(anAccount.AccountProperties.Item is GsoAccountProperties))
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
                "Account.AccountProperties.GsoAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }


            //resolve site account id
            int siteAccountId = GetSiteAccountId(
                anAccount.SiteName,
                anAccount.AccountNumber);

            bool accountExists = AccountExists(
                anAccount.SiteName,
                anAccount.AccountNumber);

            // String.Intern returns one shared instance for equal strings. Saves with the same
            // account number in this process therefore take the same lock and run their write one
            // at a time. Accounts with the same number on different sites share that lock too.
            lock (String.Intern(anAccount.AccountNumber))
            {
                // An existing row is updated in place, which keeps a single settings row per site
                // account instead of adding another one.
                if (accountExists)
                {
                    UpdateAccountProperties(
                        siteAccountId,
                        anAccount);
                }
                else
                {
                    InsertAccountProperties(
                        siteAccountId,
                        anAccount);
                }
            }
        }

        /// <summary>
        /// Adds a new settings row for the given site account id, using the account's
        /// GsoAccountProperties.
        /// </summary>
        private static void InsertAccountProperties(int siteAccountId, Account anAccount)
        {

            GsoAccountProperties accountProperties = anAccount.AccountProperties.Item as GsoAccountProperties;

            if (accountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
                    "Account.AccountProperties.DlvAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Each label column is wrapped in case when len(?) = 0 then null, so an empty string
            // is stored as NULL. For example, LabelRef1Text '' stores NULL and 'PO' stores 'PO'.
            // Each such case uses its placeholder twice, so the value must be supplied twice.
            string sql = @"
                          insert into rstSiteAccountGso
                          (
                                SiteAccount_ID,
                                AddnShipperReference1,
                                AddnShipperReference2,
                                BillingAccountNumber,
                                NotificationMessage,
                                ShipmentReference,
                                GSOUserName,
                                GSOUserPassword,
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
                                ?,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end
                            )
                            ";

            // The order follows the values list exactly: the id, seven plain columns, then a test
            // copy and a value copy for each of the six label columns, giving 20 values for 20
            // placeholders.
            var parameters = new DataParameters();
            parameters.Add("@SiteAccountId", siteAccountId);
            parameters.Add("@AddnShipperReference1", accountProperties.AddnShipperReference);
            parameters.Add("@AddnShipperReference2", accountProperties.AddnShipperReference2);
            parameters.Add("@BillingAccountNumber", accountProperties.BillingAccountNumber);
            parameters.Add("@NotificationMessage", accountProperties.NotificationMessage);
            parameters.Add("@ShipmentReference", accountProperties.ShipmentReference);
            parameters.Add("@GSOUserName", accountProperties.GsoUserName);
            parameters.Add("@GSOUserPassword", accountProperties.GsoUserPassword);
            parameters.Add("@LabelRef1TextTest", accountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1Text", accountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1FieldTest", accountProperties.LabelRef1Field);
            parameters.Add("@LabelRef1Field", accountProperties.LabelRef1Field);
            parameters.Add("@LabelRef2TextTest", accountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2Text", accountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2FieldTest", accountProperties.LabelRef2Field);
            parameters.Add("@LabelRef2Field", accountProperties.LabelRef2Field);
            parameters.Add("@LabelRef3TextTest", accountProperties.LabelRef3Text);
            parameters.Add("@LabelRef3Text", accountProperties.LabelRef3Text);
            parameters.Add("@LabelRef3FieldTest", accountProperties.LabelRef3Field);
            parameters.Add("@LabelRef3Field", accountProperties.LabelRef3Field);

            // Runs under Serializable isolation, the strictest standard level.
            DataAccess.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Overwrites every settings column of the row whose SiteAccount_ID matches. An empty label
        /// value clears that label column to NULL.
        /// </summary>
        private static void UpdateAccountProperties(int siteAccountId, Account anAccount)
        {
            GsoAccountProperties accountProperties = anAccount.AccountProperties.Item as GsoAccountProperties;

            if (accountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
                    "Account.AccountProperties.GsoAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            string sql = @"
							update rstSiteAccountGso set 
                                AddnShipperReference1 = ?,
                                AddnShipperReference2 = ?,
	                            BillingAccountNumber = ?,
                                LabelRef1Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Field = case when len(?) = 0 then NULL else ? end,
                                NotificationMessage = ?,
                                ShipmentReference = ?,
                                GSOUserName = ?,
                                GSOUserPassword = ?
                            where 
	                            SiteAccount_ID = ?
                            ";

            // Parameters follow the set clauses from top to bottom, with each label column
            // supplied twice and the site account id last for the where clause, giving 20 values
            // for 20 placeholders.
            var parameters = new DataParameters();
            parameters.Add("@AddnShipperReference1", accountProperties.AddnShipperReference);
            parameters.Add("@AddnShipperReference2", accountProperties.AddnShipperReference2);
            parameters.Add("@BillingAccountNumber", accountProperties.BillingAccountNumber);
            parameters.Add("@LabelRef1TextTest", accountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1Text", accountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1FieldTest", accountProperties.LabelRef1Field);
            parameters.Add("@LabelRef1Field", accountProperties.LabelRef1Field);
            parameters.Add("@LabelRef2TextTest", accountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2Text", accountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2FieldTest", accountProperties.LabelRef2Field);
            parameters.Add("@LabelRef2Field", accountProperties.LabelRef2Field);
            parameters.Add("@LabelRef3TextTest", accountProperties.LabelRef3Text);
            parameters.Add("@LabelRef3Text", accountProperties.LabelRef3Text);
            parameters.Add("@LabelRef3FieldTest", accountProperties.LabelRef3Field);
            parameters.Add("@LabelRef3Field", accountProperties.LabelRef3Field);
            parameters.Add("@NotificationMessage", accountProperties.NotificationMessage);
            parameters.Add("@ShipmentReference", accountProperties.ShipmentReference);
            parameters.Add("@GSOUserName", accountProperties.GsoUserName);
            parameters.Add("@GSOUserPassword", accountProperties.GsoUserPassword);
            parameters.Add("@SiteAccountId", siteAccountId);

            DataAccess.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Removes the settings rows of the account matched by site name, account number and
        /// carrier abbreviation. It uses a delete with joins in the from clause, so only
        /// rstSiteAccountGso rows are removed, and when nothing matches no rows change.
        /// </summary>
        public static void DeleteAccountProperties(Account anAccount)
        {
            string sql = @"
                            delete from rstSiteAccountGso
                            from 
	                            rstSiteAccountGso
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";
            // Added in placeholder order: site name, then account number, then carrier
            // abbreviation.
            var parameters = new DataParameters();
            parameters.Add("@DelSiteName", anAccount.SiteName);
            parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
            parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            DataAccess.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        #endregion Static Methods
    }

}
