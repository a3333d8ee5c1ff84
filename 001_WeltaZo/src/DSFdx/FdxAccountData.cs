/*
 * Reads and writes the per-account FDX settings row in rstSiteAccountFdx, which is keyed by
 * SiteAccount_Id and found by joining from site name, account number and, in some queries, carrier
 * abbreviation. SaveAccountProperties is the write entry point. It resolves the site account id
 * with GetSiteAccountId, asks AccountPropertiesExist whether a row is already there, then routes
 * to the private update or insert. Other methods read the row back, list FSMS server endpoints
 * across active accounts, change only the FWS credential columns, delete the row, or append a
 * close-document failure to rstCarrierLog. Every statement uses positional ? markers, so
 * parameters must be added in marker order.
 */
using System;
using System.Data;
using Bx;
using WeltaZo.Data;
using at;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using System.Collections.Generic;

namespace DSFdx
{
    /// <summary>
    /// Static-only data access class: every member is static and goes through Database against the
    /// WeltaZo data source.
    /// </summary>
    internal sealed class FdxAccountData
    {
        static FdxAccountData()
        {
        }

        /// <summary>
        /// Loads the FDX settings for one account, matched on account number, site name and carrier
        /// abbreviation. When nothing matches it returns a new FdxAccountProperties rather than
        /// null, so a missing row yields default property values.
        /// </summary>
        public static FdxAccountProperties GetAccountProperties(Account anAccount)
        {
            FdxAccountProperties account = null;

            // The carrier joins only filter: the site must have a carrier with the given
            // abbreviation, and no carrier column is selected. DisableServer is mapped from NULL
            // to 0 in SQL because the C# side converts it without a DBNull check.
            const string sql = @"
                        select 
	                        rstSiteAccountFDX.MeterNumber,
                            rstSiteAccountFDX.ServerHostName,
                            rstSiteAccountFDX.ServerPort,
                            rstSiteAccountFDX.ServerVersion,
                            case when rstSiteAccountFDX.DisableServer is null then 0 else rstSiteAccountFDX.DisableServer end as DisableServer,
                            rstSiteAccountFDX.GroundSReferencePO,
                            rstSiteAccountFDX.GroundSReferenceIN,
                            rstSiteAccountFDX.GroundSReferenceCR,
                            rstSiteAccountFDX.GroundSReferenceSI,
                            rstSiteAccountFDX.GroundPReferencePO,
                            rstSiteAccountFDX.GroundPReferenceIN,
                            rstSiteAccountFDX.GroundPReferenceCR,
                            rstSiteAccountFDX.GroundMultiweightRef,
                            rstSiteAccountFDX.MeterType,
                            rstSiteAccountFDX.FwsAccountNumber,
                            rstSiteAccountFDX.FwsHubID,
                            rstSiteAccountFDX.FwsUserKey,
                            rstSiteAccountFDX.FwsUserPwd,
                            rstSiteAccountFDX.FwsUserVersion,
                            rstSiteAccountFDX.FwsMeterVersion,
                            rstSiteAccountFDX.Registered,
                            rstSiteAccountFDX.Subscribed,
                            rstSiteAccountFDX.GroundSReferenceDT,
                            rstSiteAccountFDX.FwsReferenceCR,
                            rstSiteAccountFDX.FwsReferenceSI,
                            rstSiteAccountFDX.FwsReferencePO,
                            rstSiteAccountFDX.FwsReferenceIN,
                            rstSiteAccountFDX.FwsReferenceDT
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountFdx on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";
            // Add order follows the ? markers in the SQL: account number, then site name, then
            // carrier abbreviation.
            var parameters = new StatementParameters();
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
            {
                // Only the first row is read; if several rows match, the rest are ignored.
                if (!reader.Read())
                {
                    return new FdxAccountProperties();
                }

                // String columns use ToString, so a NULL column (DBNull) becomes an empty string.
                // Registered and Subscribed check DBNull first and map NULL to false. MeterType
                // text is parsed to FdxMeterType with default(FdxMeterType) passed as the
                // fallback.
                account = new FdxAccountProperties(){
                    MeterNumber = reader["MeterNumber"].ToString(),
                    ServerHostName = reader["ServerHostName"].ToString(),
                    ServerPort = reader["ServerPort"].ToString(),
                    ServerVersion = reader["ServerVersion"].ToString(),
                    DisableServer =  Convert.ToBoolean(reader["DisableServer"]),
                    GroundSReferencePO = reader["GroundSReferencePO"].ToString(),
                    GroundSReferenceIN = reader["GroundSReferenceIN"].ToString(),
                    GroundSReferenceCR = reader["GroundSReferenceCR"].ToString(),
                    GroundSReferenceSI = reader["GroundSReferenceSI"].ToString(),
                    GroundPReferencePO = reader["GroundPReferencePO"].ToString(),
                    GroundPReferenceIN = reader["GroundPReferenceIN"].ToString(),
                    GroundPReferenceCR = reader["GroundPReferenceCR"].ToString(),
                    GroundMultiweightRef = reader["GroundMultiweightRef"].ToString(),
                    MeterType = App.Shipping.Support.ShipmentHelpers.ParseEnum<FdxMeterType>(reader["MeterType"].ToString(), default(FdxMeterType)),
                    FwsAccountNumber = reader["FwsAccountNumber"].ToString(),
                    FwsHubID = reader["FwsHubID"].ToString(),
                    FwsUserKey = reader["FwsUserKey"].ToString(),
                    FwsUserPwd = reader["FwsUserPwd"].ToString(),
                    FwsUserVersion = reader["FwsUserVersion"].ToString(),
                    FwsMeterVersion = reader["FwsMeterVersion"].ToString(),
                    Registered = reader["Registered"] != DBNull.Value && Convert.ToBoolean(reader["Registered"]),
                    Subscribed = reader["Subscribed"] != DBNull.Value && Convert.ToBoolean(reader["Subscribed"]),
                    GroundSReferenceDT = reader["GroundSReferenceDT"].ToString(),
                    FwsReferenceCR = reader["FwsReferenceCR"].ToString(),
                    FwsReferenceSI = reader["FwsReferenceSI"].ToString(),
                    FwsReferencePO = reader["FwsReferencePO"].ToString(),
                    FwsReferenceIN = reader["FwsReferenceIN"].ToString(),
                    FwsReferenceDT = reader["FwsReferenceDT"].ToString()
                };
            }

            return account;
        }

        /// <summary>
        /// Lists distinct server endpoints (host, port, version, meter) for active accounts whose
        /// MeterType is 'FSMS' and whose host and meter number are set. A NULL Active flag counts
        /// as inactive through isnull(...,0). Because distinct spans all four columns, two accounts
        /// on the same host with different meter numbers give two entries.
        /// </summary>
        public static IEnumerable<ServerQueryResult> GetActiveFsmsServers()
        {
            const string sql = @"
                        SELECT distinct 
	                        ServerHostName,
	                        ServerPort,
	                        ServerVersion,
	                        MeterNumber
                        FROM rstsites
	                        inner join rstSiteAccounts on SiteID = Site_ID
	                        inner JOIN rstSiteAccountFDX on SiteAccount_ID = SiteAccountID
                        WHERE
	                        isnull(rstSiteAccounts.Active,0) = 1
                            AND MeterType = 'FSMS' 
	                        AND ServerHostName IS NOT NULL
	                        AND MeterNumber IS NOT NULL
                        ";

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, sql))
            {
                // The list is filled completely before the reader is disposed, so callers get a
                // materialized result; no matching rows gives an empty list.
                var siteAddressList = new List<ServerQueryResult>();

                while (reader.Read())
                {
                    siteAddressList.Add(new ServerQueryResult { 
                        MeterNumber = reader["MeterNumber"].ToString(),
                        ServerHostName = reader["ServerHostName"].ToString(),
                        ServerPort = reader["ServerPort"].ToString(),
                        ServerVersion = reader["ServerVersion"].ToString()
                    });
                }

                return siteAddressList;
            }
        }

        /// <summary>
        /// Upserts the FDX row for the account. It throws ManagementException when
        /// AccountProperties.Item is not an FdxAccountProperties. GetSiteAccountId throws when the
        /// site/account pair does not exist, so nothing is written in either case.
        /// </summary>
        public static void SaveAccountProperties(Account anAccount)
        {
            if (!(anAccount.AccountProperties.Item is FdxAccountProperties))
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FdxAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            int siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            // Existence is checked by site name and account number only, not carrier, and is read
            // before the lock is taken.
            bool exists = AccountPropertiesExist(anAccount.SiteName, anAccount.AccountNumber);

            // Locks on the interned account number string, so within this process concurrent saves
            // for the same account number run their update or insert one at a time. Any other code
            // locking an equal interned string shares this lock.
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
        /// Deletes the FDX row for the account, matched on site, account number and carrier
        /// abbreviation, with IsolationLevel.Serializable. No match deletes nothing and raises no
        /// error here.
        /// </summary>
        public static void DeleteAccountProperties(Account anAccount)
        {
            const string sql = @"
                            delete from rstSiteAccountFdx
                            from 
	                            rstSiteAccountFdx
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            // The markers here run site name, account number, then carrier, which is a different
            // order from GetAccountProperties; the Add calls must keep it.
            var parameters = new StatementParameters();
            parameters.Add("@DelSiteName", anAccount.SiteName);
            parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
            parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Returns rstSiteAccounts.SiteAccountId for a site name and account number. It throws a
        /// NotFound ManagementException when the scalar comes back null or DBNull.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            const string sql = @"select 
                                SiteAccountId 
                            from 
                                rstSiteAccounts 
                                inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            var parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object returnValue = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (returnValue == null || returnValue == DBNull.Value)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "FDX Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }

            // The unboxing cast requires the column to arrive as an int; any other numeric type
            // would throw InvalidCastException.
            return ((int)returnValue);
        }

        /// <summary>
        /// True when at least one FDX row joins to the site/account pair; count(1) counts them, so
        /// duplicate rows also give true.
        /// </summary>
        public static bool AccountPropertiesExist(string siteName, string accountNumber)
        {
            const string sql = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountFdx on SiteAccountId = SiteAccount_Id 
                                ";

            var parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object returnValue = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            // A count query returns 0 rather than no row when nothing matches, and 0 yields false
            // below; this branch only covers a null scalar.
            if (returnValue == null || returnValue == DBNull.Value)
            {
                return false;
            }

            return ((int)returnValue) > 0;
        }

        /// <summary>
        /// Overwrites only the four FWS credential columns, on every FDX row under the site name
        /// and account number, with no carrier filter. Each new value is trimmed, and a null, empty
        /// or all-blank argument keeps the stored value. For example, hubId "  " trims to '',
        /// NullIf makes it NULL, and coalesce keeps the current FwsHubID, while userKey " K1 "
        /// stores "K1".
        /// </summary>
        public static void UpdateFwsCredentials(string siteName, string accountNumber, string fwsAccountNumber, string hubId, string userKey, string userPwd)
        {
            const string sql = @"
                                update rstSiteAccountFdx set
                                    FwsAccountNumber = coalesce(NullIf(ltrim(rtrim(?)),''),FwsAccountNumber),
                                    FwsHubID = coalesce(NullIf(ltrim(rtrim(?)),''),FwsHubID),
                                    FwsUserKey = coalesce(NullIf(ltrim(rtrim(?)),''),FwsUserKey),
                                    FwsUserPwd = coalesce(NullIf(ltrim(rtrim(?)),''),FwsUserPwd) 
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountFdx on SiteAccountId = SiteAccount_Id 
                                ";

            var parameters = new StatementParameters();
            // Nulls become empty strings here so the SQL NullIf turns them into NULL and coalesce
            // falls back to the stored column.
            parameters.Add("@FwsAccountNumber", fwsAccountNumber ?? string.Empty);
            parameters.Add("@HubId", hubId ?? string.Empty);
            parameters.Add("@UserKey", userKey ?? string.Empty);
            parameters.Add("@UserPwd", userPwd ?? string.Empty);
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
        }

        /// <summary>
        /// Rewrites the whole row with the given SiteAccount_Id. MeterNumber, ServerHostName and
        /// ServerPort are written as given, so a null lands as an empty string. The other text
        /// columns go through NullIF, so empty strings are stored as NULL. Null booleans are sent
        /// as false.
        /// </summary>
        private static void UpdateAccountProperties(int siteAccountId, Account anAccount) 
        {
            var ndAccountProperties = anAccount.AccountProperties.Item as FdxAccountProperties;

            // Repeats the caller's type check because this method does its own cast from
            // AccountProperties.Item.
            if (ndAccountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FdxAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            const string sql = @"Update rstSiteAccountFdx Set
                                    MeterNumber = ?,
                                    ServerHostName = ?,
                                    ServerPort = ?,
                                    ServerVersion = NullIF(?,''),
                                    DisableServer = NullIF(?,''),
                                    GroundSReferencePO = NullIF(?,''),
                                    GroundSReferenceIN = NullIF(?,''),
                                    GroundSReferenceCR = NullIF(?,''),
                                    GroundSReferenceSI = NullIF(?,''),
                                    GroundPReferencePO = NullIF(?,''),
                                    GroundPReferenceIN = NullIF(?,''),
                                    GroundPReferenceCR = NullIF(?,''),
                                    GroundMultiweightRef = NullIF(?,''),
                                    MeterType = NullIF(?,''),
                                    FwsAccountNumber = NullIF(?,''),
                                    FwsHubID = NullIF(?,''),
                                    FwsUserKey = NullIF(?,''),
                                    FwsUserPwd = NullIF(?,''),
                                    FwsUserVersion = NullIF(?,''),
                                    FwsMeterVersion = NullIF(?,''),
                                    Registered = NullIF(?,''),
                                    Subscribed = NullIF(?,''),
                                    GroundSReferenceDT = NullIF(?,''),
                                    FwsReferenceCR = NullIF(?,''),
                                    FwsReferenceSI = NullIF(?,''),
                                    FwsReferencePO = NullIF(?,''),
                                    FwsReferenceIN = NullIF(?,''),
                                    FwsReferenceDT = NullIF(?,'')
                                Where
                                 SiteAccount_Id = ?";

            // Parameter order follows the SET list from top to bottom, with SiteAccountId last for
            // the WHERE marker.
            var parameters = new StatementParameters();
            parameters.Add("@MeterNumber", ndAccountProperties.MeterNumber ?? string.Empty);
            parameters.Add("@ServerHostName", ndAccountProperties.ServerHostName ?? string.Empty);
            parameters.Add("@ServerPort", ndAccountProperties.ServerPort ?? string.Empty);
            parameters.Add("@ServerVersion", ndAccountProperties.ServerVersion ?? string.Empty);
            parameters.Add("@DisableServer", ndAccountProperties.DisableServer ?? false);
            parameters.Add("@GroundSReferencePO", ndAccountProperties.GroundSReferencePO ?? string.Empty);
            parameters.Add("@GroundSReferenceIN", ndAccountProperties.GroundSReferenceIN ?? string.Empty);
            parameters.Add("@GroundSReferenceCR", ndAccountProperties.GroundSReferenceCR ?? string.Empty);
            parameters.Add("@GroundSReferenceSI", ndAccountProperties.GroundSReferenceSI ?? string.Empty);
            parameters.Add("@GroundPReferencePO", ndAccountProperties.GroundPReferencePO ?? string.Empty);
            parameters.Add("@GroundPReferenceIN", ndAccountProperties.GroundPReferenceIN ?? string.Empty);
            parameters.Add("@GroundPReferenceCR", ndAccountProperties.GroundPReferenceCR ?? string.Empty);
            parameters.Add("@GroundMultiweightRef", ndAccountProperties.GroundMultiweightRef ?? string.Empty);
            // MeterType is passed as the enum value itself, with no null fallback.
            parameters.Add("@MeterType", ndAccountProperties.MeterType);
            parameters.Add("@FwsAccountNumber", ndAccountProperties.FwsAccountNumber ?? string.Empty);
            parameters.Add("@FwsHubID", ndAccountProperties.FwsHubID ?? string.Empty);
            parameters.Add("@FwsUserKey", ndAccountProperties.FwsUserKey ?? string.Empty);
            parameters.Add("@FwsUserPwd", ndAccountProperties.FwsUserPwd ?? string.Empty);
            parameters.Add("@FwsUserVersion", ndAccountProperties.FwsUserVersion ?? string.Empty);
            parameters.Add("@FwsMeterVersion", ndAccountProperties.FwsMeterVersion ?? string.Empty);
            parameters.Add("@Registered", ndAccountProperties.Registered ?? false);
            parameters.Add("@Subscribed", ndAccountProperties.Subscribed ?? false);
            parameters.Add("@GroundSReferenceDT", ndAccountProperties.GroundSReferenceDT ?? string.Empty);
            parameters.Add("@FwsReferenceCR", ndAccountProperties.FwsReferenceCR ?? string.Empty);
            parameters.Add("@FwsReferenceSI", ndAccountProperties.FwsReferenceSI ?? string.Empty);
            parameters.Add("@FwsReferencePO", ndAccountProperties.FwsReferencePO ?? string.Empty);
            parameters.Add("@FwsReferenceIN", ndAccountProperties.FwsReferenceIN ?? string.Empty);
            parameters.Add("@FwsReferenceDT", ndAccountProperties.FwsReferenceDT ?? string.Empty);
            parameters.Add("@SiteAccountId", siteAccountId);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Inserts a new FDX row. SiteAccount_ID is taken from a subquery on site name and account
        /// number, which is why those two parameters are added first. Text values go through NullIF
        /// as in the update, except the first three after the id.
        /// </summary>
        private static void InsertAccountProperties(int siteAccountId, Account anAccount)
        {
            var ndAccountProperties = anAccount.AccountProperties.Item as FdxAccountProperties;

            if (ndAccountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FdxAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            const string sql = @"
                            insert into rstSiteAccountFdx(
                                    SiteAccount_ID,
                                    MeterNumber,
                                    ServerHostName,
                                    ServerPort,
                                    ServerVersion,
                                    DisableServer,
                                    GroundSReferencePO,
                                    GroundSReferenceIN,
                                    GroundSReferenceCR,
                                    GroundSReferenceSI,
                                    GroundPReferencePO,
                                    GroundPReferenceIN,
                                    GroundPReferenceCR,
                                    GroundMultiweightRef,
                                    MeterType,
                                    FwsAccountNumber,
                                    FwsHubID,
                                    FwsUserKey,
                                    FwsUserPwd,
                                    FwsUserVersion,
                                    FwsMeterVersion,
                                    Registered,
                                    Subscribed,
                                    GroundSReferenceDT,
                                    FwsReferenceCR,
                                    FwsReferenceSI,
                                    FwsReferencePO,
                                    FwsReferenceIN,
                                    FwsReferenceDT
                            )                         
                            select 
                                (select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?),
                                ?,
                                ?,
                                ?,
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,''),
                                NullIF(?,'')
                            ";

            var parameters = new StatementParameters();
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@MeterNumber", ndAccountProperties.MeterNumber ?? string.Empty);
            parameters.Add("@ServerHostName", ndAccountProperties.ServerHostName ?? string.Empty);
            // Unlike the update path, a null ServerPort becomes "2000" on insert rather than an
            // empty string.
            parameters.Add("@ServerPort", ndAccountProperties.ServerPort ?? "2000");
            parameters.Add("@ServerVersion", ndAccountProperties.ServerVersion ?? string.Empty);
            parameters.Add("@DisableServer", ndAccountProperties.DisableServer ?? false);
            parameters.Add("@GroundSReferencePO", ndAccountProperties.GroundSReferencePO ?? string.Empty);
            parameters.Add("@GroundSReferenceIN", ndAccountProperties.GroundSReferenceIN ?? string.Empty);
            parameters.Add("@GroundSReferenceCR", ndAccountProperties.GroundSReferenceCR ?? string.Empty);
            parameters.Add("@GroundSReferenceSI", ndAccountProperties.GroundSReferenceSI ?? string.Empty);
            parameters.Add("@GroundPReferencePO", ndAccountProperties.GroundPReferencePO ?? string.Empty);
            parameters.Add("@GroundPReferenceIN", ndAccountProperties.GroundPReferenceIN ?? string.Empty);
            parameters.Add("@GroundPReferenceCR", ndAccountProperties.GroundPReferenceCR ?? string.Empty);
            parameters.Add("@GroundMultiweightRef", ndAccountProperties.GroundMultiweightRef ?? string.Empty);
            parameters.Add("@MeterType", ndAccountProperties.MeterType);
            parameters.Add("@FwsAccountNumber", ndAccountProperties.FwsAccountNumber ?? string.Empty);
            parameters.Add("@FwsHubID", ndAccountProperties.FwsHubID ?? string.Empty);
            parameters.Add("@FwsUserKey", ndAccountProperties.FwsUserKey ?? string.Empty);
            parameters.Add("@FwsUserPwd", ndAccountProperties.FwsUserPwd ?? string.Empty);
            parameters.Add("@FwsUserVersion", ndAccountProperties.FwsUserVersion ?? string.Empty);
            parameters.Add("@FwsMeterVersion", ndAccountProperties.FwsMeterVersion ?? string.Empty);
            parameters.Add("@Registered", ndAccountProperties.Registered ?? false);
            parameters.Add("@Subscribed", ndAccountProperties.Subscribed ?? false);
            parameters.Add("@GroundSReferenceDT", ndAccountProperties.GroundSReferenceDT ?? string.Empty);
            parameters.Add("@FwsReferenceCR", ndAccountProperties.FwsReferenceCR ?? string.Empty);
            parameters.Add("@FwsReferenceSI", ndAccountProperties.FwsReferenceSI ?? string.Empty);
            parameters.Add("@FwsReferencePO", ndAccountProperties.FwsReferencePO ?? string.Empty);
            parameters.Add("@FwsReferenceIN", ndAccountProperties.FwsReferenceIN ?? string.Empty);
            parameters.Add("@FwsReferenceDT", ndAccountProperties.FwsReferenceDT ?? string.Empty);

            // Runs with IsolationLevel.Serializable, as the update and the delete do.
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }
        /// <summary>
        /// Appends a failure row to rstCarrierLog for each site account matching the site name and
        /// account number; if none match, nothing is inserted. The SQL sets the fixed event and
        /// status texts and a null CloseNumber. Severity is stored in ErrorNumber and the message
        /// in ErrorDesc.
        /// </summary>
        public static void LogCloseDocumentFailure(string siteName, string accountNumber, string severity, string errorMessage)
        {
            // Messages longer than 2000 characters are cut to their first 2000. For example, a
            // 2500-character message keeps characters 0 to 1999. Null or empty messages pass
            // through unchanged.
            if ((!string.IsNullOrEmpty(errorMessage)) && errorMessage.Length > 2000)
            {
                errorMessage = errorMessage.Substring(0, 2000);
            }
            const string sql = @"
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
	                            'FWS Close Document',
                                'Failed or Not Applicable',
	                            ?,
                                ?
                            from 
                                rstSites 
	                            inner join rstSiteAccounts on SiteId = Site_Id and SiteName = ?
                            where 
	                            AccountNumber = ?
                            ";

            var parameters = new StatementParameters();
            // The timestamp is the local clock of this process, not the database server's time.
            parameters.Add("@DateTime", DateTime.Now);
            parameters.Add("@Severity", severity);
            parameters.Add("@ErrorMessage", errorMessage);
            parameters.Add("@Sitename", siteName);
            parameters.Add("@AccountNumber", accountNumber);
            
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
        }
    }
}
