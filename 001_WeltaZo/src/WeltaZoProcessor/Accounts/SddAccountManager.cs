/*
 * Reads, saves and deletes the per-account properties kept in rstSiteAccountSdd, where each row
 * hangs off one site account through SiteAccount_ID. GetAccountProperties maps one row onto a new
 * SddAccountProperties, turning NULL columns into empty strings or defaults. SaveAccountProperties
 * takes the object from Account.AccountProperties.Item, resolves the site account through
 * GetSiteAccountId and asks AccountPropertiesExist whether a row is already there. It then updates
 * that row or inserts a new one while holding a lock on the account number. Every statement uses
 * unnamed ? markers, so values bind by position and the order of the parameter Add calls must
 * match the order of the markers.
 */
namespace WeltaZoProcessor.Accounts
{
    using WeltaZo.Data;
    using Bx;
    using WeltaZo.Integration.DataObjects.Management;
    using System;
    using System.Data;

    /// <summary>
    /// Static-only helper with no fields; each method builds its own parameters and calls Database
    /// against the WeltaZo data source.
    /// </summary>
    internal sealed class SddAccountManager
    {
        static SddAccountManager()
        {
        }


        /// <summary>
        /// Looks up the row matching the account's number, site name and carrier abbreviation, and
        /// copies its columns into a new SddAccountProperties.
        /// </summary>
        public static SddAccountProperties GetAccountProperties(WeltaZo.Integration.DataObjects.Management.Account anAccount)
        {
            // The joins through rstSiteCarriers and rstCarriers let the row through only when the
            // site is linked to a carrier with the given abbreviation. IsNull turns a NULL
            // AllowEZR into 0, so the reader never hands bool.Parse an empty string for that
            // column, which it would reject.
            const string getSqlCommand =
                @"
                        select 
	                        rstSiteAccountSdd.TrackingNumberBegin,
                            rstSiteAccountSdd.TrackingNumberCurrent,
                            rstSiteAccountSdd.TrackingNumberEnd,
                            rstSiteAccountSdd.LabelRef1Text,
                            rstSiteAccountSdd.LabelRef1Field,
                            rstSiteAccountSdd.LabelRef2Text,
                            rstSiteAccountSdd.LabelRef2Field,
                            rstSiteAccountSdd.TransmitionType,
                            rstSiteAccountSdd.FtpServer,
                            rstSiteAccountSdd.FtpUserName,
                            rstSiteAccountSdd.FtpPassword,
                            rstSiteAccountSdd.EdiReferenceField1,
                            rstSiteAccountSdd.EdiReferenceField2,
                            rstSiteAccountSdd.EdiReferenceField3,
                            rstSiteAccountSdd.EdiReferenceField4,
                            rstSiteAccountSdd.IsInductionAddress,
                            rstSiteAccountSdd.CompanyName,
                            rstSiteAccountSdd.ContactName,
                            rstSiteAccountSdd.Address1,
                            rstSiteAccountSdd.Address2,
                            rstSiteAccountSdd.Address3,
                            rstSiteAccountSdd.City,
                            rstSiteAccountSdd.[State],
                            rstSiteAccountSdd.PostalCode,
                            rstSiteAccountSdd.PhoneNumber,
                            IsNull(rstSiteAccountSdd.AllowEZR, 0) AllowEZR
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountSdd on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // The three markers appear as account number, site name, carrier abbreviation, and the
            // Add calls follow that order; the @ names do not change which marker a value fills.
            var parameters = new StatementParameters();
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            // Only the first row is used; if the joins yield more than one row, the rest stay
            // unread when the reader is disposed.
            using (var dataReader = Database.ExecuteReader(WeltaZo.Integration.Resources.DataSources.WeltaZo, getSqlCommand, parameters))
            {
                // With no matching row the result is an SddAccountProperties built by its
                // parameterless constructor, not null, so callers cannot test for null to detect a
                // missing row.
                if (dataReader.Read() == false) return new SddAccountProperties();
                // Each column is read through ToString, so a NULL (DBNull) comes back as an empty
                // string rather than null. TransmitionType is parsed with Enum.Parse, giving
                // TransmissionType.Unknown when empty; a text that is neither a member name nor a
                // number makes Enum.Parse throw. IsInductionAddress is false when empty and
                // otherwise goes through bool.Parse of the column text.
                return new SddAccountProperties
                {
                    TrackingNumberBegin = dataReader["TrackingNumberBegin"].ToString(),
                    TrackingNumberCurrent = dataReader["TrackingNumberCurrent"].ToString(),
                    TrackingNumberEnd = dataReader["TrackingNumberEnd"].ToString(),
                    LabelRef1Text = dataReader["LabelRef1Text"].ToString(),
                    LabelRef1Field = dataReader["LabelRef1Field"].ToString(),
                    LabelRef2Text = dataReader["LabelRef2Text"].ToString(),
                    LabelRef2Field = dataReader["LabelRef2Field"].ToString(),
                    TransmissionType = string.IsNullOrEmpty(dataReader["TransmitionType"].ToString()) ? TransmissionType.Unknown : (TransmissionType)Enum.Parse(typeof(TransmissionType), dataReader["TransmitionType"].ToString()),
                    FtpServer = dataReader["FtpServer"].ToString(),
                    FtpUserName = dataReader["FtpUserName"].ToString(),
                    FtpPassword = dataReader["FtpPassword"].ToString(),
                    EdiRef1Field = dataReader["EdiReferenceField1"].ToString(),
                    EdiRef2Field = dataReader["EdiReferenceField2"].ToString(),
                    EdiRef3Field = dataReader["EdiReferenceField3"].ToString(),
                    EdiRef4Field = dataReader["EdiReferenceField4"].ToString(),
                    IsInductionAddress = !string.IsNullOrEmpty(dataReader["IsInductionAddress"].ToString()) && bool.Parse(dataReader["IsInductionAddress"].ToString()),
                    InductionCompanyName = dataReader["CompanyName"].ToString(),
                    InductionContactName = dataReader["ContactName"].ToString(),
                    InductionAddress1 = dataReader["Address1"].ToString(),
                    InductionAddress2 = dataReader["Address2"].ToString(),
                    InductionAddress3 = dataReader["Address3"].ToString(),
                    InductionCity = dataReader["City"].ToString(),
                    InductionState = dataReader["State"].ToString(),
                    InductionZip = dataReader["PostalCode"].ToString(),
                    InductionPhone = dataReader["PhoneNumber"].ToString(),
                    AllowEZR = bool.Parse(dataReader["AllowEZR"].ToString())
                };
            }
        }

        /// <summary>
        /// Writes the account's SDD properties, either updating the existing row or inserting one.
        /// An Item that is null or not an SddAccountProperties is rejected with a
        /// ManagementException built from the Parameters.Required message.
        /// </summary>
        public static void SaveAccountProperties(WeltaZo.Integration.DataObjects.Management.Account anAccount)
        {
            var accountProperties = anAccount.AccountProperties.Item as SddAccountProperties;
            if (accountProperties == null) throw new WeltaZo.Integration.Exceptions.ManagementException(WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SddAccountProperties"), WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required));

            // Resolved before anything is written, so an unknown site name and account number
            // fails with NotFound and no write happens; UpdateAccountProperties uses this id in
            // its WHERE clause.
            var siteAccountId = SddAccountManager.GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            // True when this site account already has a rstSiteAccountSdd row; it picks update or
            // insert below.
            var exists = AccountPropertiesExist(anAccount.SiteName, anAccount.AccountNumber);
            // string.Intern returns one shared instance for equal strings, so saves of the same
            // account number within this process take the same monitor and run one at a time,
            // while different account numbers do not block each other.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (exists == true)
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
        /// Adds the row for a site account that has none. The SiteAccount_ID value comes from a
        /// subquery on site name and account number, using the same join as GetSiteAccountId.
        /// </summary>
        private static void InsertAccountProperties(int siteAccountId, WeltaZo.Integration.DataObjects.Management.Account anAccount)
        {
            // Repeats the type check from SaveAccountProperties, so this method rejects a missing
            // or foreign properties object with the same exception.
            var accountProperties = anAccount.AccountProperties.Item as SddAccountProperties;
            if (accountProperties == null) throw new WeltaZo.Integration.Exceptions.ManagementException(WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SddAccountProperties"), WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required));

            // Each case when len(?) = 0 then null else ? end takes two markers, a test copy and
            // the value. T-SQL LEN ignores trailing spaces, so "" and "   " both store NULL and
            // "ABC" stores "ABC". A null value makes LEN return NULL, the test does not match, and
            // the else branch stores NULL anyway. Marker order: 2 for the subquery, 3 tracking
            // numbers, 22 pairs, then AllowEZR, 50 in all.
            const string insertSqlCommand =
                @"
                            insert into rstSiteAccountSdd(
                                SiteAccount_ID,
                                TrackingNumberBegin,
                                TrackingNumberCurrent,
                                TrackingNumberEnd,
                                LabelRef1Text,
                                LabelRef1Field,
                                LabelRef2Text,
                                LabelRef2Field,
                                TransmitionType,
                                FtpServer,
                                FtpUserName,
                                FtpPassword,
                                EdiReferenceField1,
                                EdiReferenceField2,
                                EdiReferenceField3,
                                EdiReferenceField4,
                                IsInductionAddress,
	                            CompanyName,
	                            ContactName,
	                            Address1,
	                            Address2,
	                            Address3,
	                            City,
	                            [State],
	                            PostalCode,
	                            PhoneNumber,
                                AllowEZR
                                )
                            select 
                                (select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?),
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
                                ?
                            ";

            // Added in marker order. Each property goes in twice, the ...Test copy for LEN and the
            // plain copy for the stored value, so adding or removing a column means adding or
            // removing both Adds at the matching position.
            var parameters = new StatementParameters();
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            // "{0:D7}" pads 0 to "0000000". All three tracking columns start at that value, and
            // UpdateAccountProperties never changes them afterwards.
            parameters.Add("@TrackingNumberBegin", string.Format("{0:D7}", 0));
            parameters.Add("@TrackingNumberCurrent", string.Format("{0:D7}", 0));
            parameters.Add("@TrackingNumberEnd", string.Format("{0:D7}", 0));
            parameters.Add("@LabelRef1TextTest", accountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1Text", accountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1FieldTest", accountProperties.LabelRef1Field);
            parameters.Add("@LabelRef1Field", accountProperties.LabelRef1Field);
            parameters.Add("@LabelRef2TextTest", accountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2Text", accountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2FieldTest", accountProperties.LabelRef2Field);
            parameters.Add("@LabelRef2Field", accountProperties.LabelRef2Field);
            parameters.Add("@TransmitionTypeTest", accountProperties.TransmissionType);
            parameters.Add("@TransmitionType", accountProperties.TransmissionType);
            parameters.Add("@FtpServerTest", accountProperties.FtpServer);
            parameters.Add("@FtpServer", accountProperties.FtpServer);
            parameters.Add("@FtpUserNameTest", accountProperties.FtpUserName);
            parameters.Add("@FtpUserName", accountProperties.FtpUserName);
            parameters.Add("@FtpPasswordTest", accountProperties.FtpPassword);
            parameters.Add("@FtpPassword", accountProperties.FtpPassword);
            parameters.Add("@EdiReferenceField1Test", accountProperties.EdiRef1Field);
            parameters.Add("@EdiReferenceField1", accountProperties.EdiRef1Field);
            parameters.Add("@EdiReferenceField2Test", accountProperties.EdiRef2Field);
            parameters.Add("@EdiReferenceField2", accountProperties.EdiRef2Field);
            parameters.Add("@EdiReferenceField3Test", accountProperties.EdiRef3Field);
            parameters.Add("@EdiReferenceField3", accountProperties.EdiRef3Field);
            parameters.Add("@EdiReferenceField4Test", accountProperties.EdiRef4Field);
            parameters.Add("@EdiReferenceField4", accountProperties.EdiRef4Field);
            parameters.Add("@IsInductionAddressTest", accountProperties.IsInductionAddress);
            parameters.Add("@IsInductionAddress", accountProperties.IsInductionAddress);
            parameters.Add("@NameTest", accountProperties.InductionCompanyName);
            parameters.Add("@Name", accountProperties.InductionCompanyName);
            parameters.Add("@ContactNameTest", accountProperties.InductionContactName);
            parameters.Add("@ContactName", accountProperties.InductionContactName);
            parameters.Add("@AddressLine1Test", accountProperties.InductionAddress1);
            parameters.Add("@AddressLine1", accountProperties.InductionAddress1);
            parameters.Add("@AddressLine2Test", accountProperties.InductionAddress2);
            parameters.Add("@AddressLine2", accountProperties.InductionAddress2);
            parameters.Add("@AddressLine3Test", accountProperties.InductionAddress3);
            parameters.Add("@AddressLine3", accountProperties.InductionAddress3);
            parameters.Add("@CityTest", accountProperties.InductionCity);
            parameters.Add("@City", accountProperties.InductionCity);
            parameters.Add("@StateTest", accountProperties.InductionState);
            parameters.Add("@State", accountProperties.InductionState);
            parameters.Add("@PostalCodeTest", accountProperties.InductionZip);
            parameters.Add("@PostalCode", accountProperties.InductionZip);
            parameters.Add("@PhoneNumberTest", accountProperties.InductionPhone);
            parameters.Add("@PhoneNumber", accountProperties.InductionPhone);
            // AllowEZR is passed once and stored as given, without the empty-to-NULL test.
            parameters.Add("@AllowEZR", accountProperties.AllowEZR);


            // Run with IsolationLevel.Serializable, the same level the update and delete use.
            Database.ExecuteNonQuery(WeltaZo.Integration.Resources.DataSources.WeltaZo, insertSqlCommand, parameters, true, System.Data.IsolationLevel.Serializable);

        }

        /// <summary>
        /// Overwrites the 22 text and flag columns plus AllowEZR on the row whose SiteAccount_ID is
        /// the id resolved in SaveAccountProperties; the tracking-number columns are left as they
        /// are.
        /// </summary>
        private static void UpdateAccountProperties(int siteAccountId, WeltaZo.Integration.DataObjects.Management.Account anAccount)
        {
            var accountProperties = anAccount.AccountProperties.Item as SddAccountProperties;
            if (accountProperties == null) throw new WeltaZo.Integration.Exceptions.ManagementException(WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SddAccountProperties"), WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required));

            // Same two-marker pattern as the insert, except that IsInductionAddress falls back to
            // 0 instead of NULL when its test value is empty. Markers run 44 for the pairs, then
            // AllowEZR, then SiteAccount_ID last, 46 in all.
            const string updateSqlCommand =
                @"Update rstSiteAccountSdd Set
                                LabelRef1Text = case when len(?)=0 then NULL else ? end,
                                LabelRef1Field = case when len(?)=0 then NULL else ? end,
                                LabelRef2Text = case when len(?)=0 then NULL else ? end,
                                LabelRef2Field = case when len(?)=0 then NULL else ? end,
                                TransmitionType = case when len(?)=0 then NULL else ? end,
                                FtpServer = case when len(?)=0 then NULL else ? end,
                                FtpUserName = case when len(?)=0 then NULL else ? end,
                                FtpPassword = case when len(?)=0 then NULL else ? end,
                                EdiReferenceField1 = case when len(?)=0 then NULL else ? end,
                                EdiReferenceField2 = case when len(?)=0 then NULL else ? end,
                                EdiReferenceField3 = case when len(?)=0 then NULL else ? end,
                                EdiReferenceField4 = case when len(?)=0 then NULL else ? end,
                                IsInductionAddress = case when len(?)=0 then 0 else ? end,
                                CompanyName = case when len(?)=0 then NULL else ? end,
                                ContactName = case when len(?)=0 then NULL else ? end,
                                Address1 = case when len(?)=0 then NULL else ? end,
                                Address2 = case when len(?)=0 then NULL else ? end,
                                Address3 = case when len(?)=0 then NULL else ? end,
                                City = case when len(?)=0 then NULL else ? end,
                                State = case when len(?)=0 then NULL else ? end,
                                PostalCode = case when len(?)=0 then NULL else ? end,
                                PhoneNumber = case when len(?)=0 then NULL else ? end,
                                AllowEZR = ?
                            Where
	                            SiteAccount_ID = ?";

            // The Add order mirrors the SET list line by line; a column moved in the SQL has to
            // move here too, or values land in the wrong columns.
            var parameters = new StatementParameters();
            parameters.Add("@LabelRef1TextTest", accountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1Text", accountProperties.LabelRef1Text);
            parameters.Add("@LabelRef1FieldTest", accountProperties.LabelRef1Field);
            parameters.Add("@LabelRef1Field", accountProperties.LabelRef1Field);
            parameters.Add("@LabelRef2TextTest", accountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2Text", accountProperties.LabelRef2Text);
            parameters.Add("@LabelRef2FieldTest", accountProperties.LabelRef2Field);
            parameters.Add("@LabelRef2Field", accountProperties.LabelRef2Field);
            parameters.Add("@TransmitionTypeTest", accountProperties.TransmissionType);
            parameters.Add("@TransmitionType", accountProperties.TransmissionType);
            parameters.Add("@FtpServerTest", accountProperties.FtpServer);
            parameters.Add("@FtpServer", accountProperties.FtpServer);
            parameters.Add("@FtpUserNameTest", accountProperties.FtpUserName);
            parameters.Add("@FtpUserName", accountProperties.FtpUserName);
            parameters.Add("@FtpPasswordTest", accountProperties.FtpPassword);
            parameters.Add("@FtpPassword", accountProperties.FtpPassword);
            parameters.Add("@EdiReferenceField1Test", accountProperties.EdiRef1Field);
            parameters.Add("@EdiReferenceField1", accountProperties.EdiRef1Field);
            parameters.Add("@EdiReferenceField2Test", accountProperties.EdiRef2Field);
            parameters.Add("@EdiReferenceField2", accountProperties.EdiRef2Field);
            parameters.Add("@EdiReferenceField3Test", accountProperties.EdiRef3Field);
            parameters.Add("@EdiReferenceField3", accountProperties.EdiRef3Field);
            parameters.Add("@EdiReferenceField4Test", accountProperties.EdiRef4Field);
            parameters.Add("@EdiReferenceField4", accountProperties.EdiRef4Field);
            parameters.Add("@IsInductionAddressTest", accountProperties.IsInductionAddress);
            parameters.Add("@IsInductionAddress", accountProperties.IsInductionAddress);
            parameters.Add("@NameTest", accountProperties.InductionCompanyName);
            parameters.Add("@Name", accountProperties.InductionCompanyName);
            parameters.Add("@ContactNameTest", accountProperties.InductionContactName);
            parameters.Add("@ContactName", accountProperties.InductionContactName);
            parameters.Add("@AddressLine1Test", accountProperties.InductionAddress1);
            parameters.Add("@AddressLine1", accountProperties.InductionAddress1);
            parameters.Add("@AddressLine2Test", accountProperties.InductionAddress2);
            parameters.Add("@AddressLine2", accountProperties.InductionAddress2);
            parameters.Add("@AddressLine3Test", accountProperties.InductionAddress3);
            parameters.Add("@AddressLine3", accountProperties.InductionAddress3);
            parameters.Add("@CityTest", accountProperties.InductionCity);
            parameters.Add("@City", accountProperties.InductionCity);
            parameters.Add("@StateTest", accountProperties.InductionState);
            parameters.Add("@State", accountProperties.InductionState);
            parameters.Add("@PostalCodeTest", accountProperties.InductionZip);
            parameters.Add("@PostalCode", accountProperties.InductionZip);
            parameters.Add("@PhoneNumberTest", accountProperties.InductionPhone);
            parameters.Add("@PhoneNumber", accountProperties.InductionPhone);
            parameters.Add("@AllowEZR", accountProperties.AllowEZR);
            // The id goes last because its marker is the final one, in the WHERE clause.
            parameters.Add("@SiteAccountId", siteAccountId);


            Database.ExecuteNonQuery(WeltaZo.Integration.Resources.DataSources.WeltaZo, updateSqlCommand, parameters, true, System.Data.IsolationLevel.Serializable);

        }

        /// <summary>
        /// Removes the SDD properties row matched by site name, account number and carrier
        /// abbreviation. When no row matches, for example when the site has no carrier with that
        /// abbreviation, the statement affects nothing and no exception is raised here.
        /// </summary>
        public static void DeleteAccountProperties(WeltaZo.Integration.DataObjects.Management.Account anAccount)
        {

            // The DELETE ... FROM ... JOIN form removes only the rstSiteAccountSdd rows that
            // survive the joins; the other joined tables act as filters and lose no rows.
            const string deleteSqlCommand =
                @"
                            delete from rstSiteAccountSdd
                            from 
	                            rstSiteAccountSdd
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            // Marker order here is site name, account number, carrier abbreviation, which differs
            // from the read query that starts with the account number; the Del prefixes are only
            // names.
            var parameters = new StatementParameters();
            parameters.Add("@DelSiteName", anAccount.SiteName);
            parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
            parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            Database.ExecuteNonQuery(WeltaZo.Integration.Resources.DataSources.WeltaZo, deleteSqlCommand, parameters, true, System.Data.IsolationLevel.Serializable);

        }



        /// <summary>
        /// Returns rstSiteAccounts.SiteAccountId for the site and account number; unlike the read
        /// and delete, no carrier filter applies.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            const string sqlCommand =
                @"select 
                                SiteAccountId 
                            from 
                                rstSiteAccounts 
                                inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            var parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);
            var result = Database.ExecuteScalar(WeltaZo.Integration.Resources.DataSources.WeltaZo, sqlCommand, parameters);
            // A null or DBNull scalar, meaning no site account matched, becomes a
            // ManagementException carrying the NotFound message and number with "SDD Account" as
            // its argument.
            if (result == null || result == System.DBNull.Value) throw new WeltaZo.Integration.Exceptions.ManagementException(WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound, "SDD Account"), WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound));
            // Unboxing with (int) needs the value to come back as a 32-bit integer; any other
            // boxed type throws InvalidCastException.
            return (int)result;
        }

        /// <summary>
        /// Tells whether the site account already has a rstSiteAccountSdd row.
        /// </summary>
        public static bool AccountPropertiesExist(string siteName, string accountNumber)
        {
            // IF EXISTS with SELECT 1 or SELECT 0 yields one scalar in both branches, so the
            // caller reads a single value instead of rows.
            const string sqlCommand =
                @"if exists(select 1 from rstSites (nolock)  inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ? inner join rstSiteAccountSdd on SiteAccountId = SiteAccount_Id) begin select 1 end else begin select 0 end";

            var parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);
            var result = Database.ExecuteScalar(WeltaZo.Integration.Resources.DataSources.WeltaZo, sqlCommand, parameters);
            // A null or DBNull result counts as no row; otherwise 1 gives true and 0 gives false.
            if (result == null || result == System.DBNull.Value) return false;
            return (int)result > 0;
        }
    }
}
