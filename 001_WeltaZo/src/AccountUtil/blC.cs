namespace AccountUtil
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using Db;
#endif
    using WeltaZo.Data;
    using System;
    using System.Collections.Generic;
	using System.Data;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;

	/// <summary>
	/// Reads and writes the postal account settings row tied to a site account, using positional
	/// (?) parameters.
	/// </summary>
	internal sealed class PwtAccountData
	{
		private PwtAccountData() { }
        public static PwtAccountProperties LoadAccountProperties(Account anAccount) {
            const string sql = @"
                        select 
	                        rstSiteAccountPwt.TransactionMode,
                            rstSiteAccountPwt.LabelRef1Text,
                            rstSiteAccountPwt.LabelRef1Field,
                            rstSiteAccountPwt.LabelRef2Text,
                            rstSiteAccountPwt.LabelRef2Field,
                            rstSiteAccountPwt.LabelRef3Text,
                            rstSiteAccountPwt.LabelRef3Field,
                            rstSiteAccountPwt.WebToolsID,
                            rstSiteAccountPwt.TransactionType,
                            rstSiteAccountPwt.CustID,
                            rstSiteAccountPwt.WebToolsPW
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountPwt on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // The parameters are positional, so their order must match the ? marks in the SQL, not
            // the names given.
            StatementParameters ps = new StatementParameters();
            ps.Add("@AccountNumber", anAccount.AccountNumber);
            ps.Add("@SiteName", anAccount.SiteName);
            ps.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using (IDataReader dr = Database.ExecuteReader(DataSources.WeltaZo, sql, ps))
            {
                // When no row matches, a default settings object is returned instead of null.
                PwtAccountProperties result = new PwtAccountProperties();
                if (dr.Read()) {
                    // Falls back to EDeliveryConfirmation when the stored mode does not parse;
                    // TransactionType falls back to Commercial in the same way.
                    result.TransactionMode = App.Shipping.Support.ShipmentHelpers.ParseEnum(dr["TransactionMode"].ToString(), PwtTransactionMode.EDeliveryConfirmation);
                    result.LabelRef1Text = dr["LabelRef1Text"].ToString();
                    result.LabelRef1Field = dr["LabelRef1Field"].ToString();
                    result.LabelRef2Text = dr["LabelRef2Text"].ToString();
                    result.LabelRef2Field = dr["LabelRef2Field"].ToString();
                    result.LabelRef3Text = dr["LabelRef3Text"].ToString();
                    result.LabelRef3Field = dr["LabelRef3Field"].ToString();
                    result.WebToolsID = dr["WebToolsID"].ToString();
                    result.TransactionType = App.Shipping.Support.ShipmentHelpers.ParseEnum(dr["TransactionType"].ToString(), PwtTransactionType.Commercial);
                    result.CustID = dr["CustID"].ToString();
                    result.WebToolsPW = dr["WebToolsPW"].ToString();
                }
                return result;
            }
        }

        public static int GetSiteAccountId(string siteName,string accountNumber) {
            const string sql = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";
            StatementParameters ps = new StatementParameters();
            ps.Add("@SiteName", siteName);
            ps.Add("@AccountNumber", accountNumber);
            var accountId = Database.ExecuteScalar(DataSources.WeltaZo, sql, ps);
            // Throws a not-found ManagementException when no site account matches; callers get an
            // exception rather than zero.
            if (accountId == null || accountId == DBNull.Value) throw new ManagementException(
                MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Pwt Account"),
                MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound)
                );
            return (int)accountId;
        }

        /// <summary>
        /// Returns true when the site account has a settings row; the query yields 1 or 0, and a
        /// null result means false.
        /// </summary>
        public static bool HasPwtAccount(string siteName, string accountNumber) {
            const string sql = @"if exists(select 1
from 
	rstSites (nolock)
	inner join rstSiteAccounts (nolock) on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	inner join rstSiteAccountPwt (nolock) on SiteAccountId = SiteAccount_Id 
) begin 
	select 1 hasAccount 
end else begin 
	select 0 hasAccount 
end";
            StatementParameters ps = new StatementParameters();
            ps.Add("@SiteName", siteName);
            ps.Add("@AccountNumber", accountNumber);
            var accountId = Database.ExecuteScalar(DataSources.WeltaZo, sql, ps);
            if (accountId == null || accountId == DBNull.Value) return false;
            return (int)accountId > 0;
        }
        public static void UpdatePermitHolderName(string siteName, string accountNumber, string newName) {
            // Changes PermitHolderName on every settings row that matches the site and account
            // number; none of the other settings are touched.
            const string sql = @"update rstSiteAccountPWT set PermitHolderName = ?
                            from rstSiteAccountPWT
                            inner join rstSiteAccounts on SiteAccount_ID = SiteAccountID
                            inner join rstSites on SiteID = Site_ID 
                            where SiteName = ? and AccountNumber = ?
                            ";
            StatementParameters ps = new StatementParameters();
            ps.Add("@PermitHolderName", newName);
            ps.Add("@SiteName", siteName);
            ps.Add("@AccountNumber", accountNumber);
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, ps);
        }
        /// <summary>
        /// Inserts the settings when none exist, otherwise updates them; throws when the properties
        /// are not PwtAccountProperties.
        /// </summary>
        public static void SaveAccountProperties(Account anAccount) {
            if(!(anAccount.AccountProperties.Item is PwtAccountProperties)) throw new ManagementException(
                MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PwtAccountProperties"),
                MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required)
                );
            // Throws before the existence check when the site account is missing, so an insert
            // never runs without a parent id.
            var siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            var accountExists = HasPwtAccount(anAccount.SiteName, anAccount.AccountNumber);
            // The lock covers only the write, and only within this process; the existence check
            // runs before the lock.
            lock (string.Intern(anAccount.AccountNumber)) {
                if (accountExists) {
                    UpdateAccountProperties(siteAccountId, anAccount);
                } else {
                    InsertAccountProperties(siteAccountId, anAccount);
                }
            }
        }
        /// <summary>
        /// Empty strings in text fields are stored as NULL by NullIF; the mode and type are stored
        /// as given.
        /// </summary>
        private static void InsertAccountProperties(int siteAccountId, Account anAccount ) {
            var anAccountProperties = anAccount.AccountProperties.Item as PwtAccountProperties;
            if (anAccountProperties == null)
                throw new ManagementException(
                MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PwtAccountProperties"),
                MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required)
                );
            const string sql = @"
                          insert into rstSiteAccountPwt
                          (
                                SiteAccount_ID,
                                TransactionMode,
                                LabelRef1Text,
                                LabelRef1Field,
                                LabelRef2Text,
                                LabelRef2Field,
                                LabelRef3Text,
                                LabelRef3Field,
                                WebToolsID,
                                TransactionType,
                                CustID,
                                WebToolsPW
                            )
                            values
                            ( 
                                ?,
                                ?,
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                ?,
                                NullIF(?,''),
                                NullIF(?,'')
                            )
                            ";
            // Parameter order follows the column list: the site account id goes first.
            StatementParameters ps = new StatementParameters();
            ps.Add("@SiteAccountId", siteAccountId);
            ps.Add("@TransactionMode", anAccountProperties.TransactionMode);
            ps.Add("@LabelRef1Text", anAccountProperties.LabelRef1Text);
            ps.Add("@LabelRef1Field", anAccountProperties.LabelRef1Field);
            ps.Add("@LabelRef2Text", anAccountProperties.LabelRef2Text);
            ps.Add("@LabelRef2Field", anAccountProperties.LabelRef2Field);
            ps.Add("@LabelRef3Text", anAccountProperties.LabelRef3Text);
            ps.Add("@LabelRef3Field", anAccountProperties.LabelRef3Field);
            ps.Add("@WebToolsID", anAccountProperties.WebToolsID);
            ps.Add("@TransactionType", anAccountProperties.TransactionType);
            ps.Add("@CustID", anAccountProperties.CustID);
            ps.Add("@WebToolsPW", anAccountProperties.WebToolsPW);
            // Runs in a Serializable transaction.
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, ps,true,IsolationLevel.Serializable);
        }
        /// <summary>
        /// Overwrites every settings column; empty strings are stored as NULL.
        /// </summary>
        private static void UpdateAccountProperties(int siteAccountId, Account anAccount ){
            var anAccountProperties = anAccount.AccountProperties.Item as PwtAccountProperties;
            if (anAccountProperties == null)
                throw new ManagementException(
                MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PwtAccountProperties"),
                MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required)
                );
            const string sql = @"
                            update rstSiteAccountPwt set 
	                            TransactionMode = ?,
                                LabelRef1Text = NullIF(?,''),
                                LabelRef1Field = NullIF(?,''),
                                LabelRef2Text = NullIF(?,''),
                                LabelRef2Field = NullIF(?,''),
                                LabelRef3Text = NullIF(?,''),
                                LabelRef3Field = NullIF(?,''),
                                WebToolsID = NullIF(?,''),
                                TransactionType = ?,
                                CustID = NullIF(?,''),
                                WebToolsPW = NullIF(?,'')
                            where 
	                            SiteAccount_ID = ?
                            ";
            // The site account id goes last here because it binds the where clause, which comes
            // after the set list.
            StatementParameters ps = new StatementParameters();
            ps.Add("@TransactionMode", anAccountProperties.TransactionMode);
            ps.Add("@LabelRef1Text", anAccountProperties.LabelRef1Text);
            ps.Add("@LabelRef1Field", anAccountProperties.LabelRef1Field);
            ps.Add("@LabelRef2Text", anAccountProperties.LabelRef2Text);
            ps.Add("@LabelRef2Field", anAccountProperties.LabelRef2Field);
            ps.Add("@LabelRef3Text", anAccountProperties.LabelRef3Text);
            ps.Add("@LabelRef3Field", anAccountProperties.LabelRef3Field);
            ps.Add("@WebToolsID", anAccountProperties.WebToolsID);
            ps.Add("@TransactionType", anAccountProperties.TransactionType);
            ps.Add("@CustID", anAccountProperties.CustID);
            ps.Add("@WebToolsPW", anAccountProperties.WebToolsPW);
            ps.Add("@SiteAccountId", siteAccountId);
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, ps, true, IsolationLevel.Serializable);
        }
        /// <summary>
        /// Deletes the settings rows matched by site, account number and carrier abbreviation; it
        /// does nothing when none match.
        /// </summary>
        public static void DeleteAccountProperties(Account anAccount) {
            const string sql = @"
                            delete from rstSiteAccountPwt
                            from 
	                            rstSiteAccountPwt
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";
            // The names carry a Del prefix, but binding is positional: site, account, then
            // carrier.
            StatementParameters ps = new StatementParameters();
            ps.Add("@DelSiteName", anAccount.SiteName);
            ps.Add("@DelAccountNumber", anAccount.AccountNumber);
            ps.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, ps, true, IsolationLevel.Serializable);
        }
	}
    /// <summary>
    /// Reads and updates the packages of one close number, counting only packages with status CLOSE
    /// and no void number.
    /// </summary>
    internal sealed class CloseData
    {
        private CloseData() { }
        /// <summary>
        /// Returns null only when the reader has no row; the values are returned as strings.
        /// </summary>
        public static bfo.CloseLabelData GetCloseSummary(string siteName, string closeNumber, string accountNumber){
            const string sql = @"
                            select 
	                                Max(ShipDateTime) as ShipDate,
                                    Count(TrackingNumber) as PackageCount,
                                    Max(coalesce(ReservedField1,'')) as ConfirmationServiceElectronicNumber
                                from 
                                    rstShipments (nolock) 
                                    inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id  and rstPackages.[Status] = 'CLOSE' and VoidNumber is null 
                                    inner join rstSiteAccounts (nolock) on SiteAccountID = rstShipments.SiteAccount_ID 
                                    inner join rstSiteCarriers (nolock) on SiteCarrierID = rstSiteAccounts.SiteCarrier_ID 
                                    inner join rstCarriers (nolock) on CarrierId = rstSiteCarriers.Carrier_Id 
                                    inner join rstSites (nolock) on SiteID = rstSiteCarriers.Site_ID and SiteID = rstSiteAccounts.Site_ID
                                 where
                                    SiteName = ? and 
                                    AccountNumber = ? and 
                                    CloseNumber = ? 
                            ;
                        ";
            StatementParameters ps = new StatementParameters();
            ps.Add("@siteName", siteName);
            ps.Add("@accountNumber",accountNumber);
            ps.Add("@closeNumber", closeNumber);
            using (var dr = Database.ExecuteReader(DataSources.WeltaZo, sql, ps)) {
                if (dr.Read()) {
                    return new bfo.CloseLabelData { 
                        ShipDate = dr["ShipDate"].ToString(),
                        PackageCount = dr["PackageCount"].ToString(),
                        TrackingNumber = dr["ConfirmationServiceElectronicNumber"].ToString()
                     };
                }
                return null;
            }

        }
        /// <summary>
        /// Stores the confirmation number in ReservedField1 of every closed, unvoided package of
        /// the close; a null value is saved as an empty string.
        /// </summary>
        public static void UpdateConfirmationServiceNumber(string siteName, string closeNumber, string accountNumber, string confirmationServiceElectronicNumber) {
            const string sql = @"
                            update rstPackages set ReservedField1 = ?
                            from 
                                rstShipments (nolock) 
                                inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id  and rstPackages.[Status] = 'CLOSE' and VoidNumber is null 
                                inner join rstSiteAccounts (nolock) on SiteAccountID = rstShipments.SiteAccount_ID 
                                inner join rstSiteCarriers (nolock) on SiteCarrierID = rstSiteAccounts.SiteCarrier_ID 
                                inner join rstCarriers (nolock) on CarrierId = rstSiteCarriers.Carrier_Id 
                                inner join rstSites (nolock) on SiteID = rstSiteCarriers.Site_ID and SiteID = rstSiteAccounts.Site_ID
                            where
                                SiteName = ? and 
                                AccountNumber = ? and 
                                CloseNumber = ?
                            ;
                        ";
            StatementParameters ps = new StatementParameters();
            ps.Add("@confirmationServiceElectronicNumber", confirmationServiceElectronicNumber ?? string.Empty);
            ps.Add("@siteName", siteName);
            ps.Add("@accountNumber",accountNumber);
            ps.Add("@closeNumber", closeNumber);
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, ps);

        }
        /// <summary>
        /// Returns the tracking numbers of the close's closed, unvoided packages, leaving out nulls
        /// and empty strings; with no matches it returns an empty list.
        /// </summary>
        public static IEnumerable<string> GetTrackingNumbers(string siteName, string closeNumber, string accountNumber) {
            const string sql = @"
                            select 
	                                TrackingNumber
                                from 
                                    rstShipments (nolock) 
                                    inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id  and rstPackages.[Status] = 'CLOSE' and VoidNumber is null 
                                    inner join rstSiteAccounts (nolock) on SiteAccountID = rstShipments.SiteAccount_ID 
                                    inner join rstSiteCarriers (nolock) on SiteCarrierID = rstSiteAccounts.SiteCarrier_ID 
                                    inner join rstCarriers (nolock) on CarrierId = rstSiteCarriers.Carrier_Id 
                                    inner join rstSites (nolock) on SiteID = rstSiteCarriers.Site_ID and SiteID = rstSiteAccounts.Site_ID
                                 where
                                    SiteName = ? and 
                                    AccountNumber = ? and 
                                    CloseNumber = ?
                            ;
                        ";
            StatementParameters ps = new StatementParameters();
            ps.Add("@siteName", siteName);
            ps.Add("@accountNumber",accountNumber);
            ps.Add("@closeNumber", closeNumber);
            using (var dr = Database.ExecuteReader(DataSources.WeltaZo, sql, ps)) {
                var list = new List<string>();
                while(dr.Read()) {
                    var trackingNumber = dr[0].ToString();
                    if (!string.IsNullOrEmpty(trackingNumber))
                        list.Add(trackingNumber);
                }
                return list;
            }
        }
    }
}
