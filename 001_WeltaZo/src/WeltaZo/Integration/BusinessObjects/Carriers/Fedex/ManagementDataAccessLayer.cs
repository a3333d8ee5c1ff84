/*
 * Reads and writes the per-account carrier settings stored in rstSiteAccountFxf. Each row is
 * linked to a site account found through site name and account number, and in some queries also
 * through carrier abbreviation. SaveAccount resolves the site account id, checks whether a
 * settings row already exists, and then either updates or inserts it. Writes run with serializable
 * isolation. LogError records a failed close-document event in rstCarrierLog. All SQL uses
 * positional ? placeholders, so the order of the Add calls must match the order of the
 * placeholders.
 */
namespace WeltaZo.Integration.BusinessObjects.Carriers.Fedex
{
    using System;
    using System.Data;
    using System.Linq;
    
    using WeltaZo.Integration.Data;
    using WeltaZo.Data;
    using WeltaZo.Integration.Common.Reflection;

    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Exceptions;
    
    internal sealed class ManagementDataAccessLayer
    {
        private ManagementDataAccessLayer()
        {
        }

        #region ManagementDataAccessLayer Methods
        /// <summary>
        /// Loads the settings row for the site, account number and carrier abbreviation on the
        /// given Account. The join through rstSiteCarriers limits results to sites linked to that
        /// carrier.
        /// </summary>
        public static FxfAccountProperties GetAccountProperties(Account anAccount)
        {
            string sqlText = @"select 
    [MeterNumber],
    [ShipmentReferencePO],
    [ShipmentReferenceIN],
    [ShipmentReferenceCR],
    [ShipmentReferenceSI],
    [PackageReferencePO],
    [PackageReferenceIN],
    [PackageReferenceCR],
    [FwsAccountNumber],
    [FwsHubID],
    [FwsUserKey],
    [FwsUserPwd],
    [FwsUserVersion],
    [FwsMeterVersion],
    [Registered],
    [Subscribed],
    [BOLFormat]
from 
	rstSiteAccounts 
	inner join rstSiteAccountFxf on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";
            // Added in placeholder order: account number first (in the rstSiteAccountFxf join),
            // then site name, then carrier abbreviation.
            StatementParameters sqlCommand = new StatementParameters();
            sqlCommand.Add("@AccountNumber", anAccount.AccountNumber);
            sqlCommand.Add("@SiteName", anAccount.SiteName);
            sqlCommand.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using (IDataReader accountReader = 
                Database.ExecuteReader(
                    DataSources.WeltaZo, 
                    sqlText, 
                    sqlCommand))
            {
                // If no row matches, a default FxfAccountProperties is returned instead of null.
                // Callers cannot tell "not configured" apart from "configured with defaults".
                if (accountReader.Read() == false)
                {
                    return new FxfAccountProperties();
                }

                // Only the first row is read. DBNull.ToString gives an empty string, so NULL text
                // columns come back as "". NULL Registered and Subscribed values become false. The
                // BOLFormat text is passed to ToEnum with FxfBOLFormat.NULL as the fallback value.
                return new FxfAccountProperties {
                    MeterNumber = accountReader["MeterNumber"].ToString(),
                    ShipmentReferencePO = accountReader["ShipmentReferencePO"].ToString(),
                    ShipmentReferenceIN = accountReader["ShipmentReferenceIN"].ToString(),
                    ShipmentReferenceCR = accountReader["ShipmentReferenceCR"].ToString(),
                    ShipmentReferenceSI = accountReader["ShipmentReferenceSI"].ToString(),
                    PackageReferencePO = accountReader["PackageReferencePO"].ToString(),
                    PackageReferenceIN = accountReader["PackageReferenceIN"].ToString(),
                    PackageReferenceCR = accountReader["PackageReferenceCR"].ToString(),
                    FwsAccountNumber = accountReader["FwsAccountNumber"].ToString(),
                    FwsHubID = accountReader["FwsHubID"].ToString(),
                    FwsUserKey = accountReader["FwsUserKey"].ToString(),
                    FwsUserPwd = accountReader["FwsUserPwd"].ToString(),
                    FwsUserVersion = accountReader["FwsUserVersion"].ToString(),
                    FwsMeterVersion = accountReader["FwsMeterVersion"].ToString(),
                    Registered = ((accountReader["Registered"] != DBNull.Value) && Convert.ToBoolean(accountReader["Registered"])),
                    Subscribed = ((accountReader["Subscribed"] != DBNull.Value) && Convert.ToBoolean(accountReader["Subscribed"])),
                    BOLFormat = ((accountReader["BOLFormat"].ToString()).ToEnum<FxfBOLFormat>(FxfBOLFormat.NULL))
                };
            }
        }

        /// <summary>
        /// Looks up the rstSiteAccounts id for a site name and account number. This lookup does not
        /// require a carrier settings row to exist.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            string sqlText = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";
            StatementParameters sqlCommand = new StatementParameters();
            sqlCommand.Add("@SiteName", siteName);
            sqlCommand.Add("@AccountNumber", accountNumber);
            object result = Database.ExecuteScalar(
                    DataSources.WeltaZo, 
                    sqlText,
                    sqlCommand);
            // ExecuteScalar gives null when no row matches. That case is reported as a not-found
            // ManagementException.
            if (result == null || result == DBNull.Value)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Fxf Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }
            // The unboxing cast only works if the column comes back as a boxed Int32. Any other
            // numeric type would throw InvalidCastException.
            return (Int32)result;
        }

        /// <summary>
        /// Counts the settings rows joined to the site account, so a site account with no
        /// rstSiteAccountFxf row gives false.
        /// </summary>
        public static bool AccountExists(string siteName, string accountNumber)
        {
            string sqlText = 
                @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountFxf on SiteAccountId = SiteAccount_Id 
                                ";
            StatementParameters sqlCommand = new StatementParameters();
            sqlCommand.Add("@SiteName", siteName);
            sqlCommand.Add("@AccountNumber", accountNumber);
            object result = Database.ExecuteScalar(
                    DataSources.WeltaZo, 
                    sqlText,
                    sqlCommand);
            // count(1) always returns a row, but null or DBNull are still treated as "not found"
            // rather than cast.
            if (result == null || result == DBNull.Value)
            {
                return false;
            }
            return (Int32)result > 0;
        }

        /// <summary>
        /// Requires AccountProperties.Item to be an FxfAccountProperties. It then chooses between
        /// update and insert depending on whether a settings row already exists for the site and
        /// account.
        /// </summary>
        public static void SaveAccount(Account anAccount)
        {
            if ((anAccount.AccountProperties.Item is FxfAccountProperties) == false)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FxfAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            // The id lookup runs first and throws if the site account is missing, so neither the
            // existence check nor any write happens in that case.
            int siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            bool exists = AccountExists(anAccount.SiteName, anAccount.AccountNumber);

            // String.Intern maps every equal account-number string to a single object, so calls in
            // this process for the same account number take the same lock.
            lock (String.Intern(anAccount.AccountNumber))
            {
                if (exists == true)
                {
                    UpdateAccount(siteAccountId, anAccount);
                }
                else
                {
                    InsertAccount(siteAccountId, anAccount);
                }
            }
        }

        /// <summary>
        /// Inserts a new settings row tied to siteAccountId. It repeats the type check from
        /// SaveAccount because it casts Item again.
        /// </summary>
        private static void InsertAccount(int siteAccountId, Account anAccount)
        {
            FxfAccountProperties accountProperties = anAccount.AccountProperties.Item as FxfAccountProperties;
            if (accountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FxfAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            string sqlText = 
@"insert into rstSiteAccountFxf
(
    SiteAccount_ID,
    [MeterNumber],
    [ShipmentReferencePO],
    [ShipmentReferenceIN],
    [ShipmentReferenceCR],
    [ShipmentReferenceSI],
    [PackageReferencePO],
    [PackageReferenceIN],
    [PackageReferenceCR],
    [FwsAccountNumber],
    [FwsHubID],
    [FwsUserKey],
    [FwsUserPwd],
    [FwsUserVersion],
    [FwsMeterVersion],
    [Registered],
    [Subscribed],
    [BOLFormat]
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
    ?
)
                            ";
            // The order follows the column list, with siteAccountId first for SiteAccount_ID.
            // BOLFormat is stored as the enum's name text, which GetAccountProperties parses back.
            StatementParameters sqlCommand = new StatementParameters();
            sqlCommand.Add("@SiteAccountId", siteAccountId);
            sqlCommand.Add("@MeterNumber", accountProperties.MeterNumber);
            sqlCommand.Add("@ShipmentReferencePO", accountProperties.ShipmentReferencePO);
            sqlCommand.Add("@ShipmentReferenceIN", accountProperties.ShipmentReferenceIN);
            sqlCommand.Add("@ShipmentReferenceCR", accountProperties.ShipmentReferenceCR);
            sqlCommand.Add("@ShipmentReferenceSI", accountProperties.ShipmentReferenceSI);
            sqlCommand.Add("@PackageReferencePO", accountProperties.PackageReferencePO);
            sqlCommand.Add("@PackageReferenceIN", accountProperties.PackageReferenceIN);
            sqlCommand.Add("@PackageReferenceCR", accountProperties.PackageReferenceCR);
            sqlCommand.Add("@FwsAccountNumber", accountProperties.FwsAccountNumber);
            sqlCommand.Add("@FwsHubID", accountProperties.FwsHubID);
            sqlCommand.Add("@FwsUserKey", accountProperties.FwsUserKey);
            sqlCommand.Add("@FwsUserPwd", accountProperties.FwsUserPwd);
            sqlCommand.Add("@FwsUserVersion", accountProperties.FwsUserVersion);
            sqlCommand.Add("@FwsMeterVersion", accountProperties.FwsMeterVersion);
            sqlCommand.Add("@Registered", accountProperties.Registered);
            sqlCommand.Add("@Subscribed", accountProperties.Subscribed);
            sqlCommand.Add("@BOLFormat", accountProperties.BOLFormat.ToString());

            // Runs under IsolationLevel.Serializable with true as the fourth argument, the same as
            // UpdateAccount and DeleteAccount.
            Database.ExecuteNonQuery(
                   DataSources.WeltaZo,
                   sqlText,
                   sqlCommand,
                   true,
                   IsolationLevel.Serializable);
        }
      
        /// <summary>
        /// Overwrites every settings column of the row for siteAccountId with the current property
        /// values.
        /// </summary>
        private static void UpdateAccount(int siteAccountId, Account anAccount)
        {
            FxfAccountProperties accountProperties = anAccount.AccountProperties.Item as FxfAccountProperties;
            if (accountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FxfAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            // Coalesce stores a null MeterNumber as an empty string. NullIf stores empty strings
            // in the other columns as NULL, and GetAccountProperties reads those NULLs back as "".
            string sqlText = 
@"update rstSiteAccountFxf set 
    MeterNumber = Coalesce(?,''),
    ShipmentReferencePO = NullIf(?,''),
    ShipmentReferenceIN = NullIf(?,''),
    ShipmentReferenceCR = NullIf(?,''),
    ShipmentReferenceSI = NullIf(?,''),
    PackageReferencePO = NullIf(?,''),
    PackageReferenceIN = NullIf(?,''),
    PackageReferenceCR = NullIf(?,''),
    FwsAccountNumber = NullIf(?,''),
    FwsHubID = NullIf(?,''),
    FwsUserKey = NullIf(?,''),
    FwsUserPwd = NullIf(?,''),
    FwsUserVersion = NullIf(?,''),
    FwsMeterVersion = NullIf(?,''),
    Registered = NullIf(?,''),
    Subscribed = NullIf(?,''),
    BOLFormat = ?
where 
	SiteAccount_ID = ?
                            ";
            StatementParameters sqlCommand = new StatementParameters();
            sqlCommand.Add("@MeterNumber", accountProperties.MeterNumber);
            sqlCommand.Add("@ShipmentReferencePO", accountProperties.ShipmentReferencePO);
            sqlCommand.Add("@ShipmentReferenceIN", accountProperties.ShipmentReferenceIN);
            sqlCommand.Add("@ShipmentReferenceCR", accountProperties.ShipmentReferenceCR);
            sqlCommand.Add("@ShipmentReferenceSI", accountProperties.ShipmentReferenceSI);
            sqlCommand.Add("@PackageReferencePO", accountProperties.PackageReferencePO);
            sqlCommand.Add("@PackageReferenceIN", accountProperties.PackageReferenceIN);
            sqlCommand.Add("@PackageReferenceCR", accountProperties.PackageReferenceCR);
            sqlCommand.Add("@FwsAccountNumber", accountProperties.FwsAccountNumber);
            sqlCommand.Add("@FwsHubID", accountProperties.FwsHubID);
            sqlCommand.Add("@FwsUserKey", accountProperties.FwsUserKey);
            sqlCommand.Add("@FwsUserPwd", accountProperties.FwsUserPwd);
            sqlCommand.Add("@FwsUserVersion", accountProperties.FwsUserVersion);
            sqlCommand.Add("@FwsMeterVersion", accountProperties.FwsMeterVersion);
            sqlCommand.Add("@Registered", accountProperties.Registered);
            sqlCommand.Add("@Subscribed", accountProperties.Subscribed);
            sqlCommand.Add("@BOLFormat", accountProperties.BOLFormat.ToString());
            // Added last because the WHERE clause placeholder comes after all the SET
            // placeholders.
            sqlCommand.Add("@SiteAccountId", siteAccountId);

            Database.ExecuteNonQuery(
                   DataSources.WeltaZo,
                   sqlText,
                   sqlCommand,
                   true,
                   IsolationLevel.Serializable);
        }

        /// <summary>
        /// Deletes the settings row found through site name, account number and carrier
        /// abbreviation, using the DELETE ... FROM join form. The rstSiteAccounts row itself is
        /// kept.
        /// </summary>
        public static void DeleteAccount(Account anAccount)
        {
            string sqlText = @"
                            delete from rstSiteAccountFxf
                            from 
	                            rstSiteAccountFxf
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            // Site name and account number come first because both placeholders sit in the
            // rstSites join, and the carrier abbreviation placeholder follows them.
            StatementParameters sqlCommand = new StatementParameters();
            sqlCommand.Add("@SiteName", anAccount.SiteName);
            sqlCommand.Add("@AccountNumber", anAccount.AccountNumber);
            sqlCommand.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            Database.ExecuteNonQuery(
                    DataSources.WeltaZo, 
                    sqlText,
                    sqlCommand,
                    true,
                    IsolationLevel.Serializable);
        }

        /// <summary>
        /// Writes one rstCarrierLog entry with a fixed event text and a fixed status. Unlike the
        /// account writes, it uses the default ExecuteNonQuery overload.
        /// </summary>
        public static void LogError(String siteName, String accountNumber, String severity, String errorMessage)
        {
            // Keeps at most 2000 characters, so a 2500-character message is stored as its first
            // 2000. A null message is passed through unchanged.
            if (String.IsNullOrEmpty(errorMessage) == false && errorMessage.Length > 2000)
            {
                errorMessage = errorMessage.Substring(0, 2000);
            }

            // INSERT ... SELECT writes one row for each matching site account. If the site and
            // account do not match, nothing is inserted and no error is raised.
            string sqlText = @"
                            INSERT INTO rstCarrierLog
                            (
	                            SiteAccount_ID,
	                            CloseNumber,
	                            LogDateTime,
	                            EventDesc,
                                Status,
	                            ErrorNumber,
                                ErrorDesc
                            )
                            select 
	                            SiteAccountId,
	                            null,
	                            ?,
	                            'FXF Close Document',
                                'Failed or Not Applicable',
	                            ?,
                                ?
                            from 
                                rstSites 
	                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName = ?
                            where 
	                            AccountNumber = ?
                            ";
            StatementParameters sqlCommand = new StatementParameters();
            // In placeholder order, the timestamp fills LogDateTime, severity fills ErrorNumber,
            // and the message fills ErrorDesc. Site name and account number feed the join and the
            // WHERE clause.
            sqlCommand.Add("@DateTime", DateTime.Now);
            sqlCommand.Add("@Severity", severity);
            sqlCommand.Add("@ErrorMessage", errorMessage);
            sqlCommand.Add("@Sitename", siteName);
            sqlCommand.Add("@AccountNumber", accountNumber);
           Database.ExecuteNonQuery(
                   DataSources.WeltaZo,
                   sqlText,
                   sqlCommand);
        }
        #endregion //ManagementDataAccessLayer Methods

    }
}
