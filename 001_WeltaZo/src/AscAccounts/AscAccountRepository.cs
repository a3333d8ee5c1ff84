/*
 * Reads, inserts, updates and deletes the rstSiteAccountAsc settings row that belongs to a site
 * account, identified by site name and account number and, for loads and deletes, also by carrier
 * abbreviation. Every statement runs through Database against DataSources.WeltaZo, with its ?
 * placeholders filled from a StatementParameters list in the order the values are added. Saving
 * first resolves the site-account id, then checks whether a settings row already exists. Under a
 * lock keyed on the account number it then either updates that row or inserts a new one. All
 * writes run at Serializable isolation.
 */
using System;
using System.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;

namespace AscAccounts
{
    /// <summary>
    /// Holds only static members; the private constructor stops instances from being created.
    /// </summary>
    internal sealed class AscAccountRepository
    {
        private AscAccountRepository() { }

        /// <summary>
        /// Returns the first settings row matching the account's number, site and carrier
        /// abbreviation. When nothing matches, the result has TransactionMode Production and every
        /// string field unset, so validation callers see a null ShipperNumber and
        /// ProcessingLocation.
        /// </summary>
        public static AscAccountProperties LoadAscAccountProperties(Account anAccount)
        {
            // The joins link the settings row to its site account, the site by name and a carrier
            // of that site by abbreviation; the three placeholders take account number, site name
            // and carrier abbreviation in that order.
            string sql = @"select 
                                TransactionMode,
                                ShipperNumber,
		                        SubaccountNumber,
		                        ProcessingLocation,
		                        DispatchNumRef,
		                        CustomerRef1Field,
		                        CustomerRef2Field,
		                        CustomerRef3Field
                            from 
	                            rstSiteAccounts 
	                            inner join rstSiteAccountAsc t on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                            inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // The ? placeholders carry no names, so values bind by position: this Add order must
            // match the placeholder order in the statement above.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
            {
                // Only the first row is read; if the joins yield more than one row, the rest are
                // ignored.
                if (reader.Read())
                {
                    // ParseEnum is given AccountType.Test alongside the column text, while the
                    // no-row path below uses Production instead.
                    return new AscAccountProperties
                    {
                        TransactionMode = App.Shipping.Support.ShipmentHelpers.ParseEnum(reader["TransactionMode"].ToString(), AccountType.Test),
                        ShipperNumber = reader["ShipperNumber"].ToString(),
                        SubaccountNumber = reader["SubaccountNumber"].ToString(),
                        ProcessingLocation = reader["ProcessingLocation"].ToString(),
                        DispatchNumRef = reader["DispatchNumRef"].ToString(),
                        CustomerRef1Field = reader["CustomerRef1Field"].ToString(),
                        CustomerRef2Field = reader["CustomerRef2Field"].ToString(),
                        CustomerRef3Field = reader["CustomerRef3Field"].ToString()
                    };
                    
                }
                // No matching row: only TransactionMode is set.
                return new AscAccountProperties
                    {
                        TransactionMode = AccountType.Production
                    };
            }
        }

        /// <summary>
        /// Unlike the load and delete queries, this needs neither a carrier nor a settings row, so
        /// it finds a site account that has no ASC settings yet.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            string sql = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object scalar = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            // No row (null) or a NULL column (DBNull) means the site account is missing, reported
            // as a ManagementException with the NotFound message and number.
            if (scalar == null || scalar == DBNull.Value)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Asc Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }

            // Unboxing needs the column to come back as a boxed int; any other numeric type throws
            // InvalidCastException.
            return (int)scalar;
        }

        /// <summary>
        /// True only when the site account exists and already has an rstSiteAccountAsc row joined
        /// to it.
        /// </summary>
        public static bool SiteAccountExists(string siteName, string accountNumber)
        {
            string sql = "if exists(select 1 from rstSites (nolock)  inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ? inner join rstSiteAccountAsc on SiteAccountId = SiteAccount_Id) begin select 1 end else begin select 0 end";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object scalar = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            // The statement selects 1 or 0 on both of its branches, so this branch only guards
            // against an empty result.
            if (scalar == null || scalar == DBNull.Value)
            {
                return false;
            }

            int val = (int)scalar;

            return val > 0 ? true : false;
        }

        /// <summary>
        /// Inserts or updates the account's settings row. The type check runs first;
        /// GetSiteAccountId then throws NotFound when the site account is missing, so neither write
        /// is reached without a valid id.
        /// </summary>
        public static void SaveAscAccountProperties(Account anAccount)
        {
            if (!(anAccount.AccountProperties.Item is AscAccountProperties))
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.AscAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Both lookups run before the lock is taken; the lock covers only the choice between
            // update and insert and the write itself.
            var saId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            var exists = SiteAccountExists(anAccount.SiteName, anAccount.AccountNumber);

            // string.Intern returns one shared instance for equal text, so all callers saving the
            // same account number in this process lock the same object; a null AccountNumber makes
            // Intern throw ArgumentNullException.
            lock (string.Intern(anAccount.AccountNumber))
            {
                // An existing row is overwritten in place; otherwise a new row is inserted with
                // the resolved id as SiteAccount_ID.
                if (exists)
                {
                    DbUpdate(saId, anAccount);
                    return;
                }
                DbSave(saId, anAccount);
            }
        }

        /// <summary>
        /// Inserts a new rstSiteAccountAsc row for the given site-account id from the account's
        /// AscAccountProperties.
        /// </summary>
        private static void DbSave(int siteAccountId, Account anAccount)
        {
            var props = anAccount.AccountProperties.Item as AscAccountProperties;

            // The as-cast gives null for any other property type, which is rejected with the same
            // Required exception as SaveAscAccountProperties.
            if (props == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.AscAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }


            const string sql = @"
                          insert into rstSiteAccountAsc
                          (
                                SiteAccount_ID,
                                TransactionMode,
                                ShipperNumber,
		                        SubaccountNumber,
		                        ProcessingLocation,
		                        DispatchNumRef,
		                        CustomerRef1Field,
		                        CustomerRef2Field,
		                        CustomerRef3Field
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
		                        ?
                            )
                            ";

            // Nine values, in the order of the column list and its nine placeholders, so
            // SiteAccountId comes first to match SiteAccount_ID.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteAccountId", siteAccountId);
            parameters.Add("@TransactionMode", props.TransactionMode);
            parameters.Add("@ShipperNumber", props.ShipperNumber);
            parameters.Add("@SubaccountNumber", props.SubaccountNumber);
            parameters.Add("@ProcessingLocation", props.ProcessingLocation);
            parameters.Add("@DispatchNumRef", props.DispatchNumRef);
            parameters.Add("@CustomerRef1Field", props.CustomerRef1Field);
            parameters.Add("@CustomerRef2Field", props.CustomerRef2Field);
            parameters.Add("@CustomerRef3Field", props.CustomerRef3Field);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Overwrites every settings column of the row that belongs to the given site-account id.
        /// </summary>
        private static void DbUpdate(int siteAccountId, Account anAccount)
        {
            var props = anAccount.AccountProperties.Item as AscAccountProperties;

            if (props == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.AscAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }


            const string sql = @"
							update rstSiteAccountAsc set 
                               TransactionMode = ?,
                                ShipperNumber = ?,
		                        SubaccountNumber = ?,
		                        ProcessingLocation = ?,
		                        DispatchNumRef = ?,
		                        CustomerRef1Field = ?,
		                        CustomerRef2Field = ?,
		                        CustomerRef3Field = ?
                            where 
	                            SiteAccount_ID = ?
                            ";

            // The SET values come first in column order and the id comes last, because the WHERE
            // placeholder is the ninth ? in the statement.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@TransactionMode", props.TransactionMode);
            parameters.Add("@ShipperNumber", props.ShipperNumber);
            parameters.Add("@SubaccountNumber", props.SubaccountNumber);
            parameters.Add("@ProcessingLocation", props.ProcessingLocation);
            parameters.Add("@DispatchNumRef", props.DispatchNumRef);
            parameters.Add("@CustomerRef1Field", props.CustomerRef1Field);
            parameters.Add("@CustomerRef2Field", props.CustomerRef2Field);
            parameters.Add("@CustomerRef3Field", props.CustomerRef3Field);
            parameters.Add("@SiteAccountId", siteAccountId);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Removes the settings rows whose site account matches the site name and account number,
        /// but only when that site also has a carrier with the given abbreviation. When nothing
        /// matches, nothing is removed and no error is raised.
        /// </summary>
        public static void DeleteAscAccountProperties(Account anAccount)
        {
            string sql = @"
                            delete from rstSiteAccountAsc
                            from 
	                            rstSiteAccountAsc
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            // These names differ from those in the load query, but as elsewhere the values bind by
            // position: site name, account number, then carrier abbreviation.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@DelSiteName", anAccount.SiteName);
            parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
            parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }
    }
}
