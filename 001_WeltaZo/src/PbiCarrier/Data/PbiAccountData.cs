using System;
using System.Linq;
using System.Data;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.CarrierModule;
#endif
using WeltaZo.DataAccess;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Data;

namespace PbiCarrier.Data
{
    internal sealed class PbiAccountData
    {
        private PbiAccountData()
        {

        }
        /// <summary>
        /// The SQL placeholders are positional, so the parameters follow the join order: account
        /// number, then site name, then carrier abbreviation.
        /// </summary>
        public static PbiAccountProperties GetAccountProperties(Account anAccount)
        {
            const string selectQuery = @"select 
                                TransactionMode,
                                SHIPPER_ID,
		                        CLIENT_ID,
		                        CLIENT_FACILITY_ID,
		                        CARRIER_FACILITY_ID,
		                        CARRIER_GATEWAY_FACILITY_ID,
		                        Shipper_Rate_Plan,
                                Integrator_Carrier_ID,
                                InductionPostalCode,
		                        TransRef1Field,
                                TransRef2Field,
                                TransRef3Field,
                                LabelRef1Field,
                                LabelRef2Field,
                                USDomesticAddressVal
                            from 
	                            rstSiteAccounts 
	                            inner join rstSiteAccountPbi t on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                            inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                            inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            var p = new StatementParameters();
            p.Add("@AccountNumber", anAccount.AccountNumber);
            p.Add("@SiteName", anAccount.SiteName);
            p.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, selectQuery, p))
            {
                if (!reader.Read())
                {
                    // An account with no stored row gets default properties in TestPerformance
                    // mode instead of an exception.
                    return new PbiAccountProperties { TransactionMode = AccountType.TestPerformance };
                }
                return new PbiAccountProperties
                {
                    TransactionMode = WeltaZo.Integration.Common.Reflection.EnumExtensions.ToEnum(reader["TransactionMode"].ToString(), AccountType.Production),
                    ShipperID = reader["SHIPPER_ID"].ToString(),
                    ClientID = reader["CLIENT_ID"].ToString(),
                    ClientFacilityID = reader["CLIENT_FACILITY_ID"].ToString(),
                    CarrierFacilityID = reader["CARRIER_FACILITY_ID"].ToString(),
                    CarrierGatewayFacilityID = reader["CARRIER_GATEWAY_FACILITY_ID"].ToString(),
                    ShipperRatePlan = reader["Shipper_Rate_Plan"].ToString(),
                    InductionPostalCode = reader["InductionPostalCode"].ToString(),
                    IntegratorCarrierID = reader["Integrator_Carrier_ID"].ToString(),
                    TransRef1Field = reader["TransRef1Field"].ToString(),
                    TransRef2Field = reader["TransRef2Field"].ToString(),
                    TransRef3Field = reader["TransRef3Field"].ToString(),
                    LabelRef1Field = reader["LabelRef1Field"].ToString(),
                    LabelRef2Field = reader["LabelRef2Field"].ToString(),
                    USDomesticAddressVal = reader["USDomesticAddressVal"].ToString(),
                };
            }
        }
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            var query = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            var p = new StatementParameters();
            p.Add("@SiteName", siteName);
            p.Add("@AccountNumber", accountNumber);

            object o = Database.ExecuteScalar(DataSources.WeltaZo, query, p);
            
            if (o == null || o == DBNull.Value) { throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Pbi Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound)); }

            // The direct cast requires SiteAccountId to be an int column, so it fails for any
            // other type.
            return (int)o;
        }
        public static bool AccountPropertiesExist(string siteName, string accountNumber)
        {
            // The query always returns exactly one value, 0 or 1, so the null checks below are
            // only a guard.
            var query = "if exists(select 1 from rstSites (nolock)  inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ? inner join rstSiteAccountPbi on SiteAccountId = SiteAccount_Id) begin select 1 end else begin select 0 end";

            var p = new StatementParameters();
            p.Add("@SiteName", siteName);
            p.Add("@AccountNumber", accountNumber);

            object o = Database.ExecuteScalar(DataSources.WeltaZo, query, p);
            
            if (o == null || o == DBNull.Value) { return false; }

            return (int)o > 0;
        }
        public static void SaveAccountProperties(Account anAccount)
        {
            if (!(anAccount.AccountProperties.Item is PbiAccountProperties))
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PbiAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Both lookups run before the lock, so a record inserted by another thread after the
            // check can still lead to a second insert.
            var siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            var recordExists = AccountPropertiesExist(anAccount.SiteName, anAccount.AccountNumber);

            // The interned account number serializes saves within this process only. Accounts with
            // the same number on different sites share the same lock.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (recordExists)
                {
                    UpdateAccountProperties(siteAccountId, anAccount);
                }
                else
                {
                    InsertAccountProperties(siteAccountId, anAccount);
                }


            }

        }
        private static void InsertAccountProperties(int siteAccountId, Account anAccount)
        {
            var p = anAccount.AccountProperties.Item as PbiAccountProperties;
            if (p == null)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(
                        MessageKeys.Exceptions.Parameters.Required,
                        "Account.AccountProperties.PbiAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            const string cmdText = @"insert into rstSiteAccountPbi
(
    SiteAccount_ID,
    TransactionMode,
    SHIPPER_ID,
	CLIENT_ID,
	CLIENT_FACILITY_ID,
	CARRIER_FACILITY_ID,
	CARRIER_GATEWAY_FACILITY_ID,
	Shipper_Rate_Plan,
    Integrator_Carrier_ID,
    InductionPostalCode,
	TransRef1Field,
    TransRef2Field,
    TransRef3Field,
    LabelRef1Field,
    LabelRef2Field,
    USDomesticAddressVal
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
    ?
);";

            // Positional parameters: SiteAccountId comes first, matching the column list order.
            var cp = new StatementParameters();
            cp.Add("@SiteAccountId", siteAccountId);
            cp.Add("@TransactionMode", p.TransactionMode);
            cp.Add("@ShipperID", p.ShipperID);
            cp.Add("@ClientID", p.ClientID);
            cp.Add("@ClientFacilityID", p.ClientFacilityID);
            cp.Add("@CarrierFacilityID", p.CarrierFacilityID);
            cp.Add("@CarrierGatewayFacilityID", p.CarrierGatewayFacilityID);
            cp.Add("@ShipperRatePlan", p.ShipperRatePlan);
            cp.Add("@IntegratorCarrierID", p.IntegratorCarrierID);
            cp.Add("InductionPostalCode", p.InductionPostalCode);
            cp.Add("@TransRef1Field", p.TransRef1Field);
            cp.Add("@TransRef2Field", p.TransRef2Field);
            cp.Add("@TransRef3Field", p.TransRef3Field);
            cp.Add("@LabelRef1Field", p.LabelRef1Field);
            cp.Add("@LabelRef2Field", p.LabelRef2Field);
            cp.Add("@USDomesticAddressVal", p.USDomesticAddressVal);

            Database.ExecuteNonQuery(DataSources.WeltaZo, cmdText, cp, true, IsolationLevel.Serializable);
        }
        private static void UpdateAccountProperties(int siteAccountId, Account anAccount)
        {
            var p = anAccount.AccountProperties.Item as PbiAccountProperties;
            if (p == null)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(
                        MessageKeys.Exceptions.Parameters.Required,
                        "Account.AccountProperties.PbiAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            const string cmdText = @"
							update rstSiteAccountPbi set 
                               TransactionMode = ?,
                                SHIPPER_ID = ?,
		                        CLIENT_ID = ?,
		                        CLIENT_FACILITY_ID = ?,
		                        CARRIER_FACILITY_ID = ?,
		                        CARRIER_GATEWAY_FACILITY_ID = ?,
		                        Shipper_Rate_Plan = ?,
                                Integrator_Carrier_ID = ?,
                                InductionPostalCode = ?,
		                        TransRef1Field = ?,
                                TransRef2Field = ?,
                                TransRef3Field = ?,
                                LabelRef1Field = ?,
                                LabelRef2Field = ?,
                                USDomesticAddressVal = ?
                            where 
	                            SiteAccount_ID = ?
                            ";

            var cp = new StatementParameters();

            cp.Add("@TransactionMode", p.TransactionMode);
            cp.Add("@ShipperID", p.ShipperID);
            cp.Add("@ClientID", p.ClientID);
            cp.Add("@ClientFacilityID", p.ClientFacilityID);
            cp.Add("@CarrierFacilityID", p.CarrierFacilityID);
            cp.Add("@CarrierGatewayFacilityID", p.CarrierGatewayFacilityID);
            cp.Add("@ShipperRatePlan", p.ShipperRatePlan);
            cp.Add("@IntegratorCarrierID", p.IntegratorCarrierID);
            cp.Add("InductionPostalCode", p.InductionPostalCode);
            cp.Add("@TransRef1Field", p.TransRef1Field);
            cp.Add("@TransRef2Field", p.TransRef2Field);
            cp.Add("@TransRef3Field", p.TransRef3Field);
            cp.Add("@LabelRef1Field", p.LabelRef1Field);
            cp.Add("@LabelRef2Field", p.LabelRef2Field);
            cp.Add("@USDomesticAddressVal", p.USDomesticAddressVal);
            // SiteAccountId is added last because its placeholder is in the WHERE clause, after
            // all the SET values.
            cp.Add("@SiteAccountId", siteAccountId);


            Database.ExecuteNonQuery(DataSources.WeltaZo, cmdText, cp, true, IsolationLevel.Serializable);

        }

        /// <summary>
        /// The carrier filter joins every carrier of the site, so only the account number and site
        /// name narrow the rows, and only when the site uses the given carrier.
        /// </summary>
        public static void DeleteAccountProperties(Account anAccount)
        {
            const string cmdText = @"
                            delete from rstSiteAccountPbi
                            from 
	                            rstSiteAccountPbi
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            // Parameter names are ignored by the positional placeholders, so only the order site,
            // account, carrier matters.
            var p = new StatementParameters();
            p.Add("@DelSiteName", anAccount.SiteName);
            p.Add("@DelAccountNumber", anAccount.AccountNumber);
            p.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, cmdText, p, true, IsolationLevel.Serializable);
        }
    }
}
