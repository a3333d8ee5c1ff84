/*
 * Reads and writes the SDS settings of a site account in rstSiteAccountSds, keyed by the
 * SiteAccountId of rstSiteAccounts. GetAccountProperties loads them by account number, site name
 * and carrier abbreviation. SaveAccountProperties resolves the SiteAccountId, checks whether an
 * SDS row exists, then updates or inserts it. DeleteAccountProperties removes the row by the same
 * three keys. Every statement uses positional ? markers, so parameters are added in the order the
 * markers appear.
 */
using System;
using System.Data;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;
using WeltaZo.Integration.Common.Reflection;

namespace WeltaZo.Carriers.Sds.Data
{
    internal sealed class SdsAccountData
    {
        private SdsAccountData()
        {
        }
        /// <summary>
        /// Returns the settings of the first matching row, or a Test-mode default when nothing
        /// matches.
        /// </summary>
        public static SdsAccountProperties GetAccountProperties(Account anAccount)
        {
            // A row comes back only when the account has an SDS row, the site name matches and the
            // site is linked to the carrier with that abbreviation. The markers read account
            // number, site name, carrier abbreviation, the same order as the Add calls below.
            var results =
            @"select 
                                TransactionMode,
                                StoreNumber,
		                        LabelRef1Text,
		                        LabelRef1Field,
		                        LabelRef2Text,
		                        LabelRef2Field,
		                        LabelRef3Text,
		                        LabelRef3Field,
                                AccountTypeCode
                            from 
	                            rstSiteAccounts 
	                            inner join rstSiteAccountSds on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                            inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";
            var @params = new StatementParameters();
            @params.Add("@AccountNumber", anAccount.AccountNumber);
            @params.Add("@SiteName", anAccount.SiteName);
            @params.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, results, @params))
            {
                // Only the first row is read. TransactionMode text goes through ToEnum with
                // AccountType.Prod as its default. A NULL column becomes an empty string because
                // DBNull.ToString returns one.
                if (reader.Read())
                    return new SdsAccountProperties
                    {
                        TransactionMode = reader["TransactionMode"].ToString().ToEnum(AccountType.Prod),
                        StoreNumber = reader["StoreNumber"].ToString(),
                        LabelRef1Text = reader["LabelRef1Text"].ToString(),
                        LabelRef1Field = reader["LabelRef1Field"].ToString(),
                        LabelRef2Text = reader["LabelRef2Text"].ToString(),
                        LabelRef2Field = reader["LabelRef2Field"].ToString(),
                        LabelRef3Text = reader["LabelRef3Text"].ToString(),
                        LabelRef3Field = reader["LabelRef3Field"].ToString(),
                        AccountTypeCode = reader["AccountTypeCode"].ToString()
                    };

                // No matching row yields Test mode, with no other property set here.
                return new SdsAccountProperties { TransactionMode = AccountType.Test };
            }
        }

        /// <summary>
        /// Resolves the rstSiteAccounts key from site name and account number; the carrier plays no
        /// part.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            var command = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";
            var @params = new StatementParameters();
            @params.Add("@SiteName", siteName);
            @params.Add("@AccountNumber", accountNumber);

            var value = Database.ExecuteScalar(DataSources.WeltaZo, command, @params);
            // Null and DBNull are both treated as no row and reported as a not-found
            // ManagementException.
            if (value == null || value == DBNull.Value)
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Sds Account"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));

            // Unboxing cast: the value must be a boxed int, otherwise an InvalidCastException is
            // thrown.
            return (int)value;
        }

        /// <summary>
        /// True when the site and account number have a row in rstSiteAccountSds.
        /// </summary>
        public static bool SdsAccountExists(string siteName, string accountNumber)
        {
            // The if exists form returns one row holding 1 or 0. nolock reads rstSites without
            // taking shared locks.
            var query =
                "if exists(select 1 from rstSites (nolock) " +
                " inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ? " +
                "inner join rstSiteAccountSds on SiteAccountId = SiteAccount_Id) begin select 1 end else begin select 0 end";

            var @params = new StatementParameters();
            @params.Add("@SiteName", siteName);
            @params.Add("@AccountNumber", accountNumber);

            var result = Database.ExecuteScalar(DataSources.WeltaZo, query, @params);

            if (result == null || result == DBNull.Value)
                return false;
            // Any positive value, here 1, means the row exists.
            return (int)result > 0;
        }

        /// <summary>
        /// Upserts the SDS settings. It requires SdsAccountProperties on the account, then chooses
        /// update or insert from an existence check.
        /// </summary>
        public static void SaveAccountProperties(Account anAccount)
        {
            var accProps = anAccount.AccountProperties.Item as SdsAccountProperties;
            if (accProps == null)
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SdsAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // Throws not-found before any write if the site account itself does not exist.
            var siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            var exist = SdsAccountExists(anAccount.SiteName, anAccount.AccountNumber);

            // Interning makes equal account numbers share one lock object, so insert or update for
            // the same number runs one at a time within this process. The existence check is made
            // before the lock is taken.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (exist)
                    UpdateAccountProperties(siteAccountId, anAccount);
                else
                    InsertAccountProperties(siteAccountId, anAccount);
            }
        }

        /// <summary>
        /// Inserts a new SDS row linked to the site account; it is called only when the existence
        /// check found none.
        /// </summary>
        private static void InsertAccountProperties(int siteAccountId, Account anAccount)
        {
            // Checks the property type again, since this method reads the account itself rather
            // than the object checked by its caller.
            var anSdsAccProps = anAccount.AccountProperties.Item as SdsAccountProperties;
            if (anSdsAccProps == null)
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SdsAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            const string query =
                    @"
                          insert into rstSiteAccountSds
                          (
                                SiteAccount_ID,
                                TransactionMode,
                                StoreNumber,
		                        LabelRef1Text,
		                        LabelRef1Field,
		                        LabelRef2Text,
		                        LabelRef2Field,
		                        LabelRef3Text,
		                        LabelRef3Field,
                                AccountTypeCode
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
                                ?
                            )
                            ";
            // The ? markers bind by position, so the Add order follows the column list, with
            // SiteAccountId first.
            var @params = new StatementParameters();
            @params.Add("@SiteAccountId", siteAccountId);
            @params.Add("@TransactionMode", anSdsAccProps.TransactionMode);
            @params.Add("@StoreNumber", anSdsAccProps.StoreNumber);
            @params.Add("@LabelRef1Text", anSdsAccProps.LabelRef1Text);
            @params.Add("@LabelRef1Field", anSdsAccProps.LabelRef1Field);
            @params.Add("@LabelRef2Text", anSdsAccProps.LabelRef2Text);
            @params.Add("@LabelRef2Field", anSdsAccProps.LabelRef2Field);
            @params.Add("@LabelRef3Text", anSdsAccProps.LabelRef3Text);
            @params.Add("@LabelRef3Field", anSdsAccProps.LabelRef3Field);
            @params.Add("@AccountTypeCode", anSdsAccProps.AccountTypeCode);

            // Runs under Serializable isolation.
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, @params, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Overwrites every SDS column of the row for the given site account.
        /// </summary>
        private static void UpdateAccountProperties(int siteAccountId, Account anAccount)
        {
            var anSdsAccProps = anAccount.AccountProperties.Item as SdsAccountProperties;
            if (anSdsAccProps == null)
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SdsAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            const string query =
                            @"
							update rstSiteAccountSds set 
                               TransactionMode = ?,
                                StoreNumber = ?,
		                        LabelRef1Text = ?,
		                        LabelRef1Field = ?,
		                        LabelRef2Text = ?,
		                        LabelRef2Field = ?,
		                        LabelRef3Text = ?,
		                        LabelRef3Field = ?,
                                AccountTypeCode = ?
                            where 
	                            SiteAccount_ID = ?
                            ";
            // SiteAccountId is added last because its marker sits in the where clause, after the
            // nine set markers.
            var @params = new StatementParameters();
            @params.Add("@TransactionMode", anSdsAccProps.TransactionMode);
            @params.Add("@StoreNumber", anSdsAccProps.StoreNumber);
            @params.Add("@LabelRef1Text", anSdsAccProps.LabelRef1Text);
            @params.Add("@LabelRef1Field", anSdsAccProps.LabelRef1Field);
            @params.Add("@LabelRef2Text", anSdsAccProps.LabelRef2Text);
            @params.Add("@LabelRef2Field", anSdsAccProps.LabelRef2Field);
            @params.Add("@LabelRef3Text", anSdsAccProps.LabelRef3Text);
            @params.Add("@LabelRef3Field", anSdsAccProps.LabelRef3Field);
            @params.Add("@AccountTypeCode", anSdsAccProps.AccountTypeCode);
            @params.Add("@SiteAccountId", siteAccountId);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, @params, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Deletes the SDS row of the account matched by site name, account number and carrier
        /// abbreviation; the site account row itself stays.
        /// </summary>
        public static void DeleteAccountProperties(Account anAccount)
        {
            const string query =
                            @"
                            delete from rstSiteAccountSds
                            from 
	                            rstSiteAccountSds
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";
            // Added in marker order: site name, account number, carrier abbreviation.
            var @params = new StatementParameters();
            @params.Add("@DelSiteName", anAccount.SiteName);
            @params.Add("@DelAccountNumber", anAccount.AccountNumber);
            @params.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, query, @params, true, IsolationLevel.Serializable);
        }
    }
}
