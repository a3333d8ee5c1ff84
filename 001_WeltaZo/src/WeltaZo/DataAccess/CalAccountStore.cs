/*
 * Reads, inserts, updates and deletes the CAL settings row in rstSiteAccountCal, which is keyed by
 * the SiteAccountId of an account number within a named site. All members are static and send SQL
 * with unnamed `?` placeholders to the WeltaZo data source through Database, so values must be
 * added to StatementParameters in the same order as the placeholders appear. SaveAccountProperties
 * is the write entry point: it checks the payload type, resolves the site account id, checks
 * whether a CAL row already exists, and then, under a lock per account number, calls the private
 * insert or update. Reads turn database nulls into empty strings and enum text into enum values.
 * The update fills in defaults for test-mode accounts and keeps the current tracking number from
 * moving backwards.
 */
using Bx;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;
using System.Data;
using WeltaZo.Data;
using App.Shipping.Support;

/*
 Target CalAccountProperties

 SequenceNumber
 TrackingNumberBegin
 TrackingNumberCurrent
 TrackingNumberEnd
 ReferenceField
 FtpServerName
 FtpLogin
 FtpPassword
 FtpUploadPrefix
 LabelRef1Text
 LabelRef1Field
 LabelRef2Text
 LabelRef2Field
 LabelRef3Text
 LabelRef3Field
 LabelType
 AccountType
 AccountMode
 OwsAccountNumber
 OwsAccountPassword
 CustomerReference1
 CustomerReference2
 CustomerReference3
 */

namespace WeltaZo.DataAccess
{
    /// <summary>
    /// Static-only data access for CAL account settings; every call opens its own statement, and no
    /// state is held between calls.
    /// </summary>
    internal sealed class CalAccountStore
    {
        /// <summary>
        /// The private constructor blocks instantiation, since every member is static.
        /// </summary>
        private CalAccountStore() { }

        #region Public 

        /// <summary>
        /// Loads the CAL settings for the account's number, site name and carrier abbreviation. It
        /// never returns null: when no row matches, the caller gets a fresh, unfilled
        /// CalAccountProperties instead.
        /// </summary>
        public static CalAccountProperties GetAccountProperties(Account anAccount)
        {
            CalAccountProperties result = null;

            // The carrier filter works through rstSiteCarriers, so a row is found only when the
            // site is linked to a carrier with that abbreviation. If the joins yield several rows,
            // only the first one read is used.
            string query = @"
                        select 
	                        rstSiteAccountCal.SequenceNumber,
	                        rstSiteAccountCal.TrackingNumberBegin,
	                        rstSiteAccountCal.TrackingNumberCurrent,
	                        rstSiteAccountCal.TrackingNumberEnd,
	                        rstSiteAccountCal.ReferenceField,
	                        rstSiteAccountCal.FtpServerName,
	                        rstSiteAccountCal.FtpLogin,
	                        rstSiteAccountCal.FtpPassword,
	                        rstSiteAccountCal.FtpUploadPrefix,
                            rstSiteAccountCal.LabelRef1Text,
                            rstSiteAccountCal.LabelRef1Field,
                            rstSiteAccountCal.LabelRef2Text,
                            rstSiteAccountCal.LabelRef2Field,
                            rstSiteAccountCal.LabelRef3Text,
                            rstSiteAccountCal.LabelRef3Field,
                            rstSiteAccountCal.LabelType,
                            rstSiteAccountCal.AccountType,
                            rstSiteAccountCal.AccountMode, 
                            rstSiteAccountCal.OwsAccountNumber, 
                            rstSiteAccountCal.OwsAccountPassword, 
                            rstSiteAccountCal.CustomerReference1,
                            rstSiteAccountCal.CustomerReference2,
                            rstSiteAccountCal.CustomerReference3
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountCal on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // The placeholders are positional, so the names passed to Add do not bind anything.
            // The order account number, site name, carrier abbreviation must match the order of
            // the `?` marks in the query.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            // The using block disposes the reader on every path, including the early return when
            // no row is found.
            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters))
            {
                // An empty result is not an error here, unlike GetSiteAccountId, which throws when
                // nothing is found.
                if (!reader.Read())
                    return new CalAccountProperties();

                result = new CalAccountProperties();
                // A NULL column arrives as DBNull, and DBNull.ToString() yields an empty string,
                // so nullable text columns come back as "" rather than null.
                result.SequenceNumber = (reader)["SequenceNumber"].ToString();
                result.TrackingNumberBegin = (reader)["TrackingNumberBegin"].ToString();
                result.TrackingNumberCurrent = (reader)["TrackingNumberCurrent"].ToString();
                result.TrackingNumberEnd = (reader)["TrackingNumberEnd"].ToString();
                result.ReferenceField = (reader)["ReferenceField"].ToString();
                result.FtpServerName = (reader)["FtpServerName"].ToString();
                result.FtpLogin = (reader)["FtpLogin"].ToString();
                result.FtpPassword = (reader)["FtpPassword"].ToString();
                result.FtpUploadPrefix = (reader)["FtpUploadPrefix"].ToString();
                result.LabelRef1Text = (reader)["LabelRef1Text"].ToString();
                result.LabelRef1Field = (reader)["LabelRef1Field"].ToString();
                result.LabelRef2Text = (reader)["LabelRef2Text"].ToString();
                result.LabelRef2Field = (reader)["LabelRef2Field"].ToString();
                result.LabelRef3Text = (reader)["LabelRef3Text"].ToString();
                result.LabelRef3Field = (reader)["LabelRef3Field"].ToString();
                // Enum columns are read as text and passed to ShipmentHelpers.ParseEnum together
                // with a fixed value of the same enum type for each field.
                result.LabelType = ShipmentHelpers.ParseEnum<CalLabelType>((reader)["LabelType"].ToString(), CalLabelType.OneLabeloneReturnTrackingNoOnly);
                result.AccountType = ShipmentHelpers.ParseEnum<AccountType>((reader)["AccountType"].ToString(), AccountType.Discount);
                result.AccountMode = ShipmentHelpers.ParseEnum<CalAccountMode>((reader)["AccountMode"].ToString(), CalAccountMode.Test);
                result.OwsAccountNumber = (reader)["OwsAccountNumber"].ToString();
                result.OwsAccountPassword = (reader)["OwsAccountPassword"].ToString();
                result.CustomerReference1 = (reader)["CustomerReference1"].ToString();
                result.CustomerReference2 = (reader)["CustomerReference2"].ToString();
                result.CustomerReference3 = (reader)["CustomerReference3"].ToString();
            }

            // At this point result is always set, because the no-row case has already returned.
            return result;
        }

        /// <summary>
        /// Resolves the rstSiteAccounts key for a site name and account number, with no carrier
        /// filter. Throws ManagementException with the "not found" message for "CAL Account" when
        /// no row matches.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            // The `?` order is site name first, then account number, matching the order of the Add
            // calls below.
            string query = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);

            // ExecuteScalar yields null when there is no row and DBNull when the column is NULL.
            // Both cases count as not found.
            if (result == null || result == DBNull.Value)
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "CAL Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));


            // The scalar is unboxed directly as int, so the column must come back as a 32-bit
            // integer.
            return (int)result;
        }

        /// <summary>
        /// Reports whether a CAL settings row exists for the site and account number. It joins the
        /// site account to rstSiteAccountCal and counts the matches.
        /// </summary>
        public static bool CalAccountExists(string siteName, string accountNumber)
        {
            // count(1) returns a single row even when nothing matches, so the normal "no CAL row"
            // answer is 0, not an empty result.
            string query =
                @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountCal on SiteAccountId = SiteAccount_Id 
                                ";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object count = Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);

            // This guard only covers a provider that returns null or DBNull; otherwise the count
            // is unboxed as int, and any positive value means a row exists.
            if (count == null || count == DBNull.Value)
                return false;

            return (int)count > 0;
        }

		/// <summary>
		/// Inserts or updates the CAL settings for the account. The payload in
		/// AccountProperties.Item must be a CalAccountProperties, otherwise ManagementException is
		/// thrown before any database access.
		/// </summary>
		public static void SaveAccountProperties(Account anAccount)
		{
            //
            // Check if account properties passed on valid object
            //
            if(!((anAccount.AccountProperties.Item) is CalAccountProperties))
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.CalAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // GetSiteAccountId throws if the site/account pair does not exist, so nothing is
            // written for an unknown account. The existence check and the id lookup both run
            // before the lock is taken.
            int siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            bool calAccountExists = CalAccountExists(anAccount.SiteName, anAccount.AccountNumber);

            // Interning maps equal account-number strings to one shared object. Two saves for the
            // same account number in this process therefore queue on the same lock, even when
            // their strings are separate instances. Saves for different numbers do not block each
            // other.
            lock (string.Intern(anAccount.AccountNumber))
            {
                // The choice between update and insert rests on the CalAccountExists result taken
                // just before the lock.
                if (calAccountExists)
                    UpdateAccountProperties(siteAccountId, anAccount);
                else
                    InsertAccountProperties(siteAccountId, anAccount);
            }
		}

        #endregion 

        #region Private

        /// <summary>
        /// Writes a new rstSiteAccountCal row for siteAccountId. Unlike the update, it stores the
        /// sequence and tracking values exactly as given, with no test-mode defaults and no
        /// tracking-number comparison.
        /// </summary>
        private static void InsertAccountProperties(int siteAccountId, Account anAccount)
        {
            CalAccountProperties properties = anAccount.AccountProperties.Item as CalAccountProperties;
            if(properties == null)
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.CalAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            
            // NullIf(?,'') stores NULL instead of an empty string for ReferenceField,
            // FtpUploadPrefix and the six label reference columns. Empty values in the other
            // columns are kept as empty strings.
            string query =
                @"
                          insert into rstSiteAccountCal
                          (
                                SiteAccount_ID,
                                SequenceNumber,
                                TrackingNumberBegin,
                                TrackingNumberCurrent,
                                TrackingNumberEnd,
                                ReferenceField,
                                FtpServerName,
                                FtpLogin,
                                FtpPassword,
                                FtpUploadPrefix,
                                LabelRef1Text,
                                LabelRef1Field,
                                LabelRef2Text,
                                LabelRef2Field,
                                LabelRef3Text,
                                LabelRef3Field,
                                LabelType,
                                AccountType,
                                AccountMode,
                                OwsAccountNumber, 
                                OwsAccountPassword, 
                                CustomerReference1,
                                CustomerReference2,
                                CustomerReference3
                            )
                            values
                            ( 
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                NullIf(?,''),
                                ?,
                                ?,
                                ?,
                                NullIf(?,''),
                                NullIf(?,''),
                                NullIf(?,''),
                                NullIf(?,''),
                                NullIf(?,''),
                                NullIf(?,''),
                                NullIf(?,''),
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

                // There are 24 values for 24 placeholders, in column order. The Ows account number
                // and password are added under the names @AccountNumber and @AccountPassword, but
                // only their position matters.
                StatementParameters parameters = new StatementParameters();
                parameters.Add("@SiteAccountId",  siteAccountId);
                parameters.Add("@SequenceNumber",  properties.SequenceNumber);
                parameters.Add("@TrackingNumberBegin",  properties.TrackingNumberBegin);
                parameters.Add("@TrackingNumberCurrent",   properties.TrackingNumberCurrent);
                parameters.Add("@TrackingNumberEnd",   properties.TrackingNumberEnd);
                parameters.Add("@ReferenceField",   properties.ReferenceField);
                parameters.Add("@FtpServerName",   properties.FtpServerName);
                parameters.Add("@FtpLogin",   properties.FtpLogin);
                parameters.Add("@FtpPassword",   properties.FtpPassword);
                parameters.Add("@FtpUploadPrefix",   properties.FtpUploadPrefix);
                parameters.Add("@LabelRef1Text",   properties.LabelRef1Text);
                parameters.Add("@LabelRef1Field",   properties.LabelRef1Field);
                parameters.Add("@LabelRef2Text",   properties.LabelRef2Text);
                parameters.Add("@LabelRef2Field",   properties.LabelRef2Field);
                parameters.Add("@LabelRef3Text",   properties.LabelRef3Text);
                parameters.Add("@LabelRef3Field",   properties.LabelRef3Field);
                parameters.Add("@LabelType",   properties.LabelType);
                parameters.Add("@AccountType",  properties.AccountType);
                parameters.Add("@AccountMode",  properties.AccountMode);
                parameters.Add("@AccountNumber",  properties.OwsAccountNumber);
                parameters.Add("@AccountPassword",   properties.OwsAccountPassword);
                parameters.Add("@CustomerReference1",   properties.CustomerReference1);
                parameters.Add("@CustomerReference2",   properties.CustomerReference2);
                parameters.Add("@CustomerReference3",   properties.CustomerReference3);
                
                
                // Runs the insert at Serializable isolation.
                Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Overwrites the existing rstSiteAccountCal row for siteAccountId. Several columns keep or
        /// default their values in SQL, so the stored row can differ from what was passed in.
        /// </summary>
        private static void UpdateAccountProperties(int siteAccountId, Account anAccount)
        {
            CalAccountProperties properties = anAccount.AccountProperties.Item as CalAccountProperties;
            if(properties == null)
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.CalAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // Each column written as "case when len(?) = 0 then X else ? end" uses two
            // placeholders, so each value is added twice. An empty string becomes X, for example
            // '0000001' for TrackingNumberBegin or '9999999' for TrackingNumberEnd. A NULL value
            // makes len() NULL, so the else branch stores NULL. TrackingNumberCurrent takes five
            // placeholders and only moves forward. If the stored value is numeric, stored
            // '0000150' with new '0000120' stays '0000150', while new '0000200' replaces it. If
            // the stored value is not numeric, it is kept when it is greater than the new value as
            // a string. If the stored value is NULL or empty, the new value is taken.
            string query =
                @"
                            update rstSiteAccountCal set 
	                            SequenceNumber = case when len(?) = 0 then '' else ? end,
                                TrackingNumberBegin = case when len(?) = 0 then '0000001' else ? end,
                                TrackingNumberCurrent = case 
							                            when NullIf(TrackingNumberCurrent,'') is null then ? 
							                            when IsNumeric(TrackingNumberCurrent) = 1 then case when (cast(? as decimal) > cast(TrackingNumberCurrent as decimal)) then ? else TrackingNumberCurrent end 
							                            when TrackingNumberCurrent > ? then TrackingNumberCurrent 
							                            else ? 
						                            end, 
                                TrackingNumberEnd = case when len(?) = 0 then '9999999' else ? end,
                                ReferenceField = case when len(?) = 0 then '' else ? end,
                                FtpServerName = case when len(?) = 0 then '' else ? end,
                                FtpLogin = case when len(?) = 0 then '' else ? end,
                                FtpPassword = case when len(?) = 0 then '' else ? end,
                                FtpUploadPrefix = case when len(?) = 0 then null else ? end,
                                LabelRef1Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Field = case when len(?) = 0 then NULL else ? end,
                                LabelType = ?,
                                AccountType = ?,
                                AccountMode = ?,
                                OwsAccountNumber = ?, 
                                OwsAccountPassword  = ?,
                                CustomerReference1 = ?,
                                CustomerReference2 = ?,
                                CustomerReference3 = ?
                            where 
	                            SiteAccount_ID = ?
                            ";

            // Every AccountMode other than Production counts as test mode, compared by the enums'
            // integer values.
            bool isTestMode = (int)properties.AccountMode != (int)CalAccountMode.Production;
            StatementParameters parameters = new StatementParameters();
            // In test mode, a null or empty sequence or tracking value is sent as "0". Its length
            // is then 1, so the SQL stores "0" instead of the production default. For example, an
            // empty TrackingNumberEnd gives "0" in test mode but '9999999' in production.
            parameters.Add("@SequenceNumberTest", string.IsNullOrEmpty(properties.SequenceNumber) && isTestMode ? "0" : properties.SequenceNumber);
            parameters.Add("@SequenceNumber", string.IsNullOrEmpty(properties.SequenceNumber) && isTestMode ? "0" : properties.SequenceNumber);
            parameters.Add("@TrackingNumberBeginTest", string.IsNullOrEmpty(properties.TrackingNumberBegin) && isTestMode ? "0" : properties.TrackingNumberBegin);
            parameters.Add("@TrackingNumberBegin", string.IsNullOrEmpty(properties.TrackingNumberBegin) && isTestMode ? "0" : properties.TrackingNumberBegin);
            // These five identical values fill the five placeholders of the TrackingNumberCurrent
            // case expression, in order: the empty-stored branch, the numeric comparison, the
            // numeric result, the string comparison and the else branch.
            parameters.Add("@TrackingNumberCurrent_A", string.IsNullOrEmpty(properties.TrackingNumberCurrent) && isTestMode ? "0" : properties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrent_B", string.IsNullOrEmpty(properties.TrackingNumberCurrent) && isTestMode ? "0" : properties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrent_C", string.IsNullOrEmpty(properties.TrackingNumberCurrent) && isTestMode ? "0" : properties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrent_D", string.IsNullOrEmpty(properties.TrackingNumberCurrent) && isTestMode ? "0" : properties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberCurrent_E", string.IsNullOrEmpty(properties.TrackingNumberCurrent) && isTestMode ? "0" : properties.TrackingNumberCurrent);
            parameters.Add("@TrackingNumberEndTest", string.IsNullOrEmpty(properties.TrackingNumberEnd) && isTestMode ? "0" : properties.TrackingNumberEnd);
            parameters.Add("@TrackingNumberEnd", string.IsNullOrEmpty(properties.TrackingNumberEnd) && isTestMode ? "0" : properties.TrackingNumberEnd);
            // The remaining paired values are sent unchanged. Their empty-string defaults come
            // only from the SQL case expressions, and there is no test-mode substitution.
            parameters.Add("@ReferenceFieldTest", properties.ReferenceField);
            parameters.Add("@ReferenceField", properties.ReferenceField);
            parameters.Add("@FtpServerNameTest", properties.FtpServerName);
            parameters.Add("@FtpServerName", properties.FtpServerName);
            parameters.Add("@FtpLoginTest", properties.FtpLogin);
            parameters.Add("@FtpLogin", properties.FtpLogin);
            parameters.Add("@FtpPasswordTest", properties.FtpPassword);
            parameters.Add("@FtpPassword", properties.FtpPassword);
            parameters.Add("@FtpUploadPrefixTest", properties.FtpUploadPrefix);
            parameters.Add("@FtpUploadPrefix", properties.FtpUploadPrefix);
            parameters.Add("@LabelRef1TextTest", properties.LabelRef1Text);
            parameters.Add("@LabelRef1Text", properties.LabelRef1Text);
            parameters.Add("@LabelRef1FieldTest", properties.LabelRef1Field);
            parameters.Add("@LabelRef1Field", properties.LabelRef1Field);
            parameters.Add("@LabelRef2TextTest", properties.LabelRef2Text);
            parameters.Add("@LabelRef2Text", properties.LabelRef2Text);
            parameters.Add("@LabelRef2FieldTest", properties.LabelRef2Field);
            parameters.Add("@LabelRef2Field", properties.LabelRef2Field);
            parameters.Add("@LabelRef3TextTest", properties.LabelRef3Text);
            parameters.Add("@LabelRef3Text", properties.LabelRef3Text);
            parameters.Add("@LabelRef3FieldTest", properties.LabelRef3Field);
            parameters.Add("@LabelRef3Field", properties.LabelRef3Field);
            parameters.Add("@LabelType", properties.LabelType);
            parameters.Add("@AccountType", properties.AccountType);
            parameters.Add("@AccountMode", properties.AccountMode);
            parameters.Add("@AccountNumber", properties.OwsAccountNumber);
            parameters.Add("@AccountPassword", properties.OwsAccountPassword);
            parameters.Add("@CustomerReference1", properties.CustomerReference1);
            parameters.Add("@CustomerReference2", properties.CustomerReference2);
            parameters.Add("@CustomerReference3", properties.CustomerReference3);
            // The row key is the last value added because the where clause holds the final
            // placeholder; there are 42 values in all.
            parameters.Add("@SiteAccountId", siteAccountId);

            // Runs the update at Serializable isolation. Only the row whose SiteAccount_ID equals
            // siteAccountId is changed.
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, IsolationLevel.Serializable);
        }
        #endregion

        /// <summary>
        /// Deletes the CAL settings row for the account's site name, account number and carrier
        /// abbreviation. The site account row itself is left in place, and if nothing matches, the
        /// statement affects no rows.
        /// </summary>
        public static void DeleteAccountProperties(Account anAccount)
        {
            // The delete uses a second FROM clause with joins, so a row is removed only when the
            // site, the account number and the linked carrier all match.
            string query =
                @"
                            delete from rstSiteAccountCal
                            from 
	                            rstSiteAccountCal
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            // The names carry a Del prefix, but binding is positional: site name, account number,
            // then carrier abbreviation.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@DelSiteName", anAccount.SiteName);
            parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
            parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);
            
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parameters, true, IsolationLevel.Serializable);
        }
    }
}
