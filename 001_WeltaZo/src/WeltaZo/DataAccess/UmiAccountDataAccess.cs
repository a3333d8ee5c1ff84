/*
 * Reads, saves and deletes the per-account UMI settings row in rstSiteAccountUmi, keyed by site
 * name and account number, and for reads and deletes also by carrier abbreviation.
 * GetAccountProperties maps the row into UmiAccountProperties, filling defaults and padding the
 * tracking-number range to the digit count of the row's tracking mode. SaveAccountProperties
 * resolves the site account id, asks HasUmiAccount whether a row already exists, and then calls
 * UpdateAccountProperties or InsertAccountProperties under a lock on the interned account number.
 * Before an update, IsTrackingModeChanged reads the stored mode to decide whether the stored
 * current tracking number may be replaced outright or only moved forward. Every statement uses
 * unnamed ? markers, so each parameter list is bound by position and has to stay in the same order
 * as its markers.
 */
using Bx;
using at;
using System;
using System.Data;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;
using App.Shipping.Support;

namespace WeltaZo.DataAccess
{
    /// <summary>
    /// All methods are static and the class has no fields, so each call works only on its arguments
    /// and the database.
    /// </summary>
    internal sealed class UmiAccountDataAccess
    {
        /// <summary>
        /// Returns the UMI settings for the account's site, account number and carrier. When no row
        /// matches it returns a new object with 7-digit defaults rather than null; otherwise each
        /// column is copied from the row, and NULL columns become empty strings because
        /// DBNull.ToString returns an empty string.
        /// </summary>
        public static UmiAccountProperties GetAccountProperties(Account anAccount)
        {
            var accountProperties = default(UmiAccountProperties);
            // The joins to rstSiteCarriers and rstCarriers only require the site to offer a
            // carrier with the given abbreviation; they do not tie the carrier to the account row
            // itself.
            var sql = @"
                        select 
	                        rstSiteAccountUMI.MailerId,
                            rstSiteAccountUMI.TrackingNumberBegin,
                            rstSiteAccountUMI.TrackingNumberCurrent,
                            rstSiteAccountUMI.TrackingNumberEnd,
                            rstSiteAccountUMI.ReferencePrefix,
                            rstSiteAccountUMI.ReferenceField,
                            rstSiteAccountUMI.FtpServerName,
                            rstSiteAccountUMI.FtpLogin,
                            rstSiteAccountUMI.FtpPassword,
                            rstSiteAccountUMI.LabelRef1Text,
                            rstSiteAccountUMI.LabelRef1Field,
                            rstSiteAccountUMI.LabelRef2Text,
                            rstSiteAccountUMI.LabelRef2Field,
                            rstSiteAccountUMI.LabelRef3Text,
                            rstSiteAccountUMI.LabelRef3Field,
                            rstSiteAccountUMI.EdiType,
                            rstSiteAccountUMI.TrackingNumberMode,
                            rstSiteAccountUMI.TransactionMode,
                            rstSiteAccountUMI.DalsalorReadyAccount,
                            rstSiteAccountUMI.CostCenterValueField,
                            rstSiteAccountUMI.CostCenterRefField,
                            rstSiteAccountUMI.MailerAlphaCode
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountUmi on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            var parameters = new StatementParameters();
            // Added in the order of the ? markers: the account number from the first join, then
            // the site name, then the carrier abbreviation.
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);
            
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
            {
                // Only the first row is read; any further matching rows are ignored.
                if (reader.Read() == false)
                {
                    // Defaults for a missing row use 7 digits: begin "0".PadLeft(7,'0') gives
                    // "0000000", current gives "0000001" and end "9".PadLeft(7,'9') gives
                    // "9999999".
                    var defaultLen = UmiAccountDataAccess.GetTrackingNumberDigits(UspsTrackingNumberMode.Mode7Digit);
                    return new UmiAccountProperties()
                    {
                        TrackingNumberBegin = "0".PadLeft(defaultLen, '0'),
                        TrackingNumberCurrent = "1".PadLeft(defaultLen, '0'),
                        TrackingNumberEnd = "9".PadLeft(defaultLen, '9'),
                        EdiType = TransmissionType.API,
                        TrackingNumberMode = UspsTrackingNumberMode.Mode7Digit,
                        TransactionMode = UmiTransactionMode.Domestic
                    };
                }

                accountProperties = new UmiAccountProperties();
                accountProperties.MailerId = reader["MailerId"].ToString();
                accountProperties.ReferencePrefix = reader["ReferencePrefix"].ToString();
                accountProperties.ReferenceField = reader["ReferenceField"].ToString();
                accountProperties.FtpServerName = reader["FtpServerName"].ToString();
                accountProperties.FtpLogin = reader["FtpLogin"].ToString();
                accountProperties.FtpPassword = reader["FtpPassword"].ToString();
                accountProperties.LabelRef1Text = reader["LabelRef1Text"].ToString();
                accountProperties.LabelRef1Field = reader["LabelRef1Field"].ToString();
                accountProperties.LabelRef2Text = reader["LabelRef2Text"].ToString();
                accountProperties.LabelRef2Field = reader["LabelRef2Field"].ToString();
                accountProperties.LabelRef3Text = reader["LabelRef3Text"].ToString();
                accountProperties.LabelRef3Field = reader["LabelRef3Field"].ToString();
                // Enum columns hold the enum names written by ToString on save and are parsed back
                // here, with the second argument passed as the fallback value.
                accountProperties.EdiType = ShipmentHelpers.ParseEnum<TransmissionType>(reader["EdiType"].ToString(), TransmissionType.API);
                accountProperties.TrackingNumberMode = ShipmentHelpers.ParseEnum<UspsTrackingNumberMode>(reader["TrackingNumberMode"].ToString(), UspsTrackingNumberMode.Mode8Digit);
                // The mode has to be parsed before the three padding steps below, because it sets
                // their width: 8 for Mode8Digit and 7 for any other mode.
                var defaultTrackingNumberDigits = UmiAccountDataAccess.GetTrackingNumberDigits(accountProperties.TrackingNumberMode);
                // PadLeft only widens and never cuts: a stored "123" in 8-digit mode becomes
                // "00000123", an empty column becomes "00000000", and a value already 8 or more
                // characters long is left unchanged.
                accountProperties.TrackingNumberBegin = reader["TrackingNumberBegin"].ToString().PadLeft(defaultTrackingNumberDigits, '0');
                accountProperties.TrackingNumberCurrent = reader["TrackingNumberCurrent"].ToString().PadLeft(defaultTrackingNumberDigits, '0');
                // The end is padded with '9' instead of '0', so an empty end column becomes all
                // nines, for example "99999999" in 8-digit mode.
                accountProperties.TrackingNumberEnd = reader["TrackingNumberEnd"].ToString().PadLeft(defaultTrackingNumberDigits, '9');
                accountProperties.TransactionMode = ShipmentHelpers.ParseEnum<UmiTransactionMode>(reader["TransactionMode"].ToString(), UmiTransactionMode.Domestic);
                accountProperties.DalsalorReadyAccountNumber = reader["DalsalorReadyAccount"].ToString();
                accountProperties.CostCenterValField = reader["CostCenterValueField"].ToString();
                accountProperties.CostCenterRefField = reader["CostCenterRefField"].ToString();
                accountProperties.MailerAlphaCode = reader["MailerAlphaCode"].ToString();
            }
            // Reached only after a row was read, so accountProperties is non-null here.
            return accountProperties;
        }

        /// <summary>
        /// Writes the account's UMI settings, updating the existing row or inserting a new one.
        /// Throws ManagementException with the Required message when AccountProperties.Item is not
        /// UmiAccountProperties, and with the NotFound message (through GetSiteAccountId) when the
        /// site account does not exist.
        /// </summary>
        public static void SaveAccountProperties(Account anAccount)
        {
            // An is test is false for null as well, so a missing Item is rejected here along with
            // an Item of another type.
            if (anAccount.AccountProperties.Item is UmiAccountProperties == false)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.UmiAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // The lock below covers only the write; this lookup and the next one run before it is
            // taken.
            var siteAccountId = UmiAccountDataAccess.GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            // isDomesticCo holds the HasUmiAccount result, which matches on site name and account
            // number only.
            var isDomesticCo = UmiAccountDataAccess.HasUmiAccount(anAccount.SiteName, anAccount.AccountNumber);

            // string.Intern returns one shared instance for equal strings, so concurrent saves of
            // the same account number within this process wait on the same lock object; the lock
            // does not reach other processes.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (isDomesticCo)
                {
                    UmiAccountDataAccess.UpdateAccountProperties(siteAccountId, anAccount);
                }
                else
                {
                    UmiAccountDataAccess.InsertAccountProperties(siteAccountId, anAccount);
                }
            }
        }

        /// <summary>
        /// Deletes the UMI row of the site account found by site name and account number, provided
        /// the site also offers a carrier with the given abbreviation. The affected row count is
        /// not checked, so a call that matches nothing returns normally.
        /// </summary>
        public static void DeleteAccountProperties(Account anAccount)
        {
            // The T-SQL delete ... from form removes only the rstSiteAccountUmi rows that survive
            // all the joins.
            var sql = @"
                            delete from rstSiteAccountUmi
                            from 
	                            rstSiteAccountUmi
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";
            
            var parameters = new StatementParameters();
            parameters.Add("@DelSiteName", anAccount.SiteName);
            // Bound by position: site name, account number, then carrier abbreviation, matching
            // the three markers in the joins.
            parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
            parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            // Runs under Serializable isolation, as the insert and update statements do.
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Inserts a new UMI row. SiteAccount_ID is filled by a scalar subquery on site name and
        /// account number, which yields NULL when no site account matches.
        /// </summary>
        private static void InsertAccountProperties(int siteAccountId, Account anAccount)
        {
            var accountProperties = anAccount.AccountProperties.Item as UmiAccountProperties;
            // Repeats the type check of SaveAccountProperties so this method also rejects a
            // missing or wrong-typed Item on its own.
            if (accountProperties == null)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.UmiAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Each value column uses case when len(?) = 0 then null else ? end, so an empty string
            // is stored as NULL and a null value stays NULL; T-SQL len ignores trailing spaces, so
            // all-blank text also becomes NULL. Each such column therefore consumes two markers,
            // the test and the value.
            var sql = @"
                            insert into rstSiteAccountUmi(
                                SiteAccount_ID,
                                MailerId,
                                TrackingNumberBegin,
                                TrackingNumberCurrent,
                                TrackingNumberEnd,
                                ReferencePrefix,
                                ReferenceField,
                                FtpServerName,
                                FtpLogin,
                                FtpPassword,
                                LabelRef1Text,
                                LabelRef1Field,
                                LabelRef2Text,
                                LabelRef2Field,
                                LabelRef3Text,
                                LabelRef3Field,
                                EdiType,
                                TrackingNumberMode,
                                TransactionMode,
                                DalsalorReadyAccount,
                                CostCenterValueField,
                                CostCenterRefField,
                                MailerAlphaCode
                            )
                            select 
                                (select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?),
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end
                            ";
            
            // 46 values in all: site name and account number for the subquery, then a test/value
            // pair for each of the 22 columns in column order. Both members of a pair carry the
            // same value, so within a pair the order has no effect, but the pairs must follow the
            // column list.
            var parameters = new StatementParameters();
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@MailerIdTest", accountProperties.MailerId);
            parameters.Add("@MailerId", accountProperties.MailerId);
            parameters.Add("@TrackingNumberBeginTest", accountProperties.TrackingNumberBegin);
            parameters.Add("@TrackingNumberBegin", accountProperties.TrackingNumberBegin);
            parameters.Add("@TrackingNumberCurrentTest", accountProperties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrent", accountProperties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberEndTest", accountProperties.TrackingNumberEnd);
            parameters.Add("@TrackingNumberEnd", accountProperties.TrackingNumberEnd);
            parameters.Add("@ReferencePrefixTest", accountProperties.ReferencePrefix);
            parameters.Add("@ReferencePrefix", accountProperties.ReferencePrefix);
            parameters.Add("@ReferenceFieldTest", accountProperties.ReferenceField);
            parameters.Add("@ReferenceField", accountProperties.ReferenceField);
            parameters.Add("@FtpServerNameTest", accountProperties.FtpServerName);
            parameters.Add("@FtpServerName", accountProperties.FtpServerName);
            parameters.Add("@FtpLoginTest", accountProperties.FtpLogin);
            parameters.Add("@FtpLogin", accountProperties.FtpLogin);
            parameters.Add("@FtpPasswordTest", accountProperties.FtpPassword);
            parameters.Add("@FtpPassword", accountProperties.FtpPassword);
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
            // Enum values are written as their names, the text GetAccountProperties parses back;
            // an enum's ToString is never empty, so these three columns are never turned into
            // NULL.
            parameters.Add("@EdiTypeTest", accountProperties.EdiType.ToString());
            parameters.Add("@EdiType", accountProperties.EdiType.ToString());
            parameters.Add("@TrackingNumberModeTest", accountProperties.TrackingNumberMode.ToString());
            parameters.Add("@TrackingNumberMode", accountProperties.TrackingNumberMode.ToString());
            parameters.Add("@TransactionModeTest", accountProperties.TransactionMode.ToString());
            parameters.Add("@TransactionMode", accountProperties.TransactionMode.ToString());
            parameters.Add("@DalsalorReadyAccountTest", accountProperties.DalsalorReadyAccountNumber);
            parameters.Add("@DalsalorReadyAccount", accountProperties.DalsalorReadyAccountNumber);
            parameters.Add("@CostCenterValueField", accountProperties.CostCenterValField);
            parameters.Add("@CostCenterValueFieldTest", accountProperties.CostCenterValField);
            parameters.Add("@CostCenterRefFieldTest", accountProperties.CostCenterRefField);
            parameters.Add("@CostCenterRefField", accountProperties.CostCenterRefField);
            parameters.Add("@MailerAlphaCodeTest", accountProperties.MailerAlphaCode);
            parameters.Add("@MailerAlphaCode", accountProperties.MailerAlphaCode);

            // The boolean argument is passed through to Database.ExecuteNonQuery unchanged,
            // together with Serializable isolation.
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Rewrites every column of the existing row for siteAccountId with the same empty-to-NULL
        /// rule as the insert, except TrackingNumberCurrent, which keeps the stored counter from
        /// moving backward unless the tracking mode changed.
        /// </summary>
        private static void UpdateAccountProperties(int siteAccountId, Account anAccount)
        {
            var accountProperties = anAccount.AccountProperties.Item as UmiAccountProperties;
            if (accountProperties == null)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.UmiAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Must be read before the update runs, since it compares the incoming mode with the
            // stored one and the two would match afterwards.
            var allowTrackingCurrentOverride = UmiAccountDataAccess.IsTrackingModeChanged(siteAccountId, accountProperties);
            // TrackingNumberCurrent: with the override flag set the incoming value is written as
            // is; otherwise a NULL or empty stored value takes the incoming one, a numeric stored
            // value keeps the larger of the two by decimal value (the incoming text is cast to
            // decimal too, so it must be numeric there), and a non-numeric one keeps the larger by
            // string comparison. Example: stored "0000150" with incoming "0000120" stays
            // "0000150", while incoming "0000200" writes "0000200". This column has no len test,
            // so an empty incoming value is not turned into NULL.
            var sql = @"
                            Update rstSiteAccountUmi Set
                                MailerId = case when len(?) = 0 then NULL else ? end,
                                TrackingNumberBegin = case when len(?) = 0 then NULL else ? end,
                                TrackingNumberCurrent = case when 1 = ? then ? else 
                                                            case 
                                                                when NullIf(TrackingNumberCurrent,'') is null then ? 
                                                                when IsNumeric(TrackingNumberCurrent) = 1 then case when (cast(? as decimal) > cast(TrackingNumberCurrent as decimal)) then ? else TrackingNumberCurrent end 
                                                                when TrackingNumberCurrent > ? then TrackingNumberCurrent 
                                                                else ? 
                                                            end
                                                        end,
                                TrackingNumberEnd = case when len(?) = 0 then NULL else ? end,
                                ReferencePrefix = case when len(?) = 0 then NULL else ? end,
                                ReferenceField = case when len(?) = 0 then NULL else ? end,
                                FtpServerName = case when len(?) = 0 then NULL else ? end,
                                FtpLogin = case when len(?) = 0 then NULL else ? end,
                                FtpPassword = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Field = case when len(?) = 0 then NULL else ? end,
                                EdiType = case when len(?) = 0 then NULL else ? end,
                                TrackingNumberMode = case when len(?) = 0 then NULL else ? end,
                                TransactionMode = case when len(?) = 0 then NULL else ? end,
                                DalsalorReadyAccount = case when len(?) = 0 then NULL else ? end,
                                CostCenterValueField = case when len(?) = 0 then NULL else ?  end,
                                CostCenterRefField = case when len(?) = 0 then NULL else ? end,
                                MailerAlphaCode = case when len(?) = 0 then NULL else ? end
                            Where
                                SiteAccount_id = ?";

            var parameters = new StatementParameters();
            parameters.Add("@MailerIdTest", accountProperties.MailerId);
            parameters.Add("@MailerId", accountProperties.MailerId);
            parameters.Add("@TrackingNumberBeginTest", accountProperties.TrackingNumberBegin);
            parameters.Add("@TrackingNumberBegin", accountProperties.TrackingNumberBegin);
            // These seven values fill the seven markers of the TrackingNumberCurrent expression in
            // order: override flag, override value, null-case value, decimal comparand, larger
            // value, string comparand, else value; all but the flag carry the incoming current
            // number.
            parameters.Add("@AllowTrackingCurrentOverride", allowTrackingCurrentOverride);
            parameters.Add("@OverrideSequenceNumberCurrent", accountProperties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrentTest1", accountProperties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrentTest2", accountProperties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrentTest3", accountProperties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrentTest4", accountProperties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrent", accountProperties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberEndTest", accountProperties.TrackingNumberEnd);
            parameters.Add("@TrackingNumberEnd", accountProperties.TrackingNumberEnd);
            parameters.Add("@ReferencePrefixTest", accountProperties.ReferencePrefix);
            parameters.Add("@ReferencePrefix", accountProperties.ReferencePrefix);
            parameters.Add("@ReferenceFieldTest", accountProperties.ReferenceField);
            parameters.Add("@ReferenceField", accountProperties.ReferenceField);
            parameters.Add("@FtpServerNameTest", accountProperties.FtpServerName);
            parameters.Add("@FtpServerName", accountProperties.FtpServerName);
            parameters.Add("@FtpLoginTest", accountProperties.FtpLogin);
            parameters.Add("@FtpLogin", accountProperties.FtpLogin);
            parameters.Add("@FtpPasswordTest", accountProperties.FtpPassword);
            parameters.Add("@FtpPassword", accountProperties.FtpPassword);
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
            parameters.Add("@EdiTypeTest", accountProperties.EdiType.ToString());
            parameters.Add("@EdiType", accountProperties.EdiType.ToString());
            parameters.Add("@TrackingNumberModeTest", accountProperties.TrackingNumberMode.ToString());
            parameters.Add("@TrackingNumberMode", accountProperties.TrackingNumberMode.ToString());
            parameters.Add("@TransactionModeTest", accountProperties.TransactionMode.ToString());
            parameters.Add("@TransactionMode", accountProperties.TransactionMode.ToString());
            parameters.Add("@DalsalorReadyAccountTest", accountProperties.DalsalorReadyAccountNumber);
            parameters.Add("@DalsalorReadyAccount", accountProperties.DalsalorReadyAccountNumber);
            parameters.Add("@CostCenterValFieldTest", accountProperties.CostCenterValField);
            parameters.Add("@CostCenterValField", accountProperties.CostCenterValField);
            parameters.Add("@CostCenterRefFieldTest", accountProperties.CostCenterRefField);
            parameters.Add("@CostCenterRefField", accountProperties.CostCenterRefField);
            parameters.Add("@MailerAlphaCodeTest", accountProperties.MailerAlphaCode);
            parameters.Add("@MailerAlphaCode", accountProperties.MailerAlphaCode);
            // Last marker: the key in the WHERE clause, the id resolved by GetSiteAccountId.
            parameters.Add("@SiteAccountId", siteAccountId);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Returns true only when a row exists for siteAccountId with a non-NULL TrackingNumberMode
        /// whose parsed value differs from the incoming mode; null properties, no row or a NULL
        /// column all give false. Stored text that does not parse is read as Mode7Digit, the
        /// fallback passed below. Example: stored "Mode7Digit" with incoming Mode8Digit gives true,
        /// which lets the update overwrite the current tracking number.
        /// </summary>
        private static bool IsTrackingModeChanged(int siteAccountId, UmiAccountProperties accountProperties)
        {
            if (accountProperties == null)
            {
                return false;
            }

            var sql = @"select 
                                TrackingNumberMode  
                            from 
                                rstSiteAccountUmi
                            where 
                                SiteAccount_Id = ?
                            ";

            var parameters = new StatementParameters();
            parameters.Add("@SiteAccount_Id", siteAccountId);

            var result = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (result != null && result != DBNull.Value && ShipmentHelpers.ParseEnum<UspsTrackingNumberMode>(result.ToString(), UspsTrackingNumberMode.Mode7Digit) != accountProperties.TrackingNumberMode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns SiteAccountId for the site name and account number, throwing ManagementException
        /// with the NotFound message when nothing matches or the value is NULL. The result is
        /// unboxed straight to int, so the column has to come back as a 32-bit integer.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            var sql = @"select 
                                SiteAccountId 
                            from 
                                rstSiteAccounts 
                                inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            var parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            var data = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (data == null || data == DBNull.Value)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "UMI Account"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }

            return (int)data;
        }

        /// <summary>
        /// Reports whether a UMI row exists for the site and account. count(1) returns one row even
        /// when nothing joins, holding 0 in that case, so no match gives false and any positive
        /// count gives true.
        /// </summary>
        public static bool HasUmiAccount(string siteName, string accountNumber)
        {
            var sql = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountUmi on SiteAccountId = SiteAccount_Id 
                                ";

            var parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            var data = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (data == null || data == DBNull.Value)
            {
                return false;
            }

            return (int)data > 0;
        }

        /// <summary>
        /// Width used to pad tracking numbers: 8 for Mode8Digit, 7 for any other mode value.
        /// </summary>
        private static int GetTrackingNumberDigits(UspsTrackingNumberMode mode)
        {
            if (mode == UspsTrackingNumberMode.Mode8Digit)
            {
                return 8;
            }
            else
            {
                return 7;
            }
        }
    }
}
