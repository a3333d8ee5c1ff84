/*
 * Reads and writes the per-site-account settings row in rstSiteAccountFsd, keyed by the
 * SiteAccountId found through rstSiteAccounts and rstSites. GetAccountProperties joins site,
 * account and carrier to load one row into FsdAccountProperties, and fills in time defaults when
 * values are missing. SaveAccount first resolves the SiteAccountId, which throws if the site
 * account is absent. It then checks whether a settings row exists and calls Update or Insert under
 * a lock on the account number. Writes turn empty strings into NULL inside the SQL and reads turn
 * NULL back into empty strings, so the two round-trip. DeleteAccount removes the row by site,
 * account and carrier.
 */
using System;
using System.Data;
using System.Linq;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

using FsdAccountProperties = WeltaZo.Integration.DataObjects.Management.FsdAccountProperties;
using Account = WeltaZo.Integration.DataObjects.Management.Account;

namespace FsdData
{
    /// <summary>
    /// Static-only data access: each method issues its own statement through Database against
    /// DataSources.WeltaZo, and no state is kept between calls.
    /// </summary>
    internal sealed class FsdAccountDataAccess
    {
        /// <summary>
        /// Empty static constructor; the class has no static fields for it to set up.
        /// </summary>
        static FsdAccountDataAccess()
        {
        }

        /// <summary>
        /// Private, so no instance can be created; callers use the static members.
        /// </summary>
        private FsdAccountDataAccess()
        {
        }

        /// <summary>
        /// Loads the settings row for the account's site name, account number and carrier
        /// abbreviation. When nothing matches it returns defaults instead of null, so callers
        /// always get an object back. Database errors from the reader are not caught here.
        /// </summary>
        public static FsdAccountProperties GetAccountProperties(Account anAccount)
        {
            // A row comes back only when the account number has a rstSiteAccountFsd row, the site
            // name matches, and the site is linked through rstSiteCarriers to a carrier with the
            // given abbreviation. If the site links to several carriers with that abbreviation,
            // several rows with the same values can return, and only the first is read below.
            string commandText = @"
                        select 
	                        rstSiteAccountFSD.FsdUserName,
                            rstSiteAccountFSD.FsdUserPassword,
                            rstSiteAccountFSD.FsdUserKey,
                            rstSiteAccountFSD.BillingAccountNumber,
                            rstSiteAccountFSD.ProductDescription,
                            rstSiteAccountFSD.PromoCode,
                            rstSiteAccountFSD.ReadyTime,
                            rstSiteAccountFSD.BusinessHoursOpenTime,
                            rstSiteAccountFSD.BusinessHoursCloseTime,
                            rstSiteAccountFSD.SignatureOption,
                            rstSiteAccountFSD.ProductDescriptionRefField,
                            rstSiteAccountFSD.ReferenceField1,
                            rstSiteAccountFSD.ReferenceField2,
                            rstSiteAccountFSD.ReferenceField3,
                            rstSiteAccountFSD.ReferenceField4,
                            rstSiteAccountFSD.ReferenceField5,
                            rstSiteAccountFSD.LabelRef1Text,
                            rstSiteAccountFSD.LabelRef1Field,
                            rstSiteAccountFSD.LabelRef2Text,
                            rstSiteAccountFSD.LabelRef2Field,
                            rstSiteAccountFSD.LabelRef3Text,
                            rstSiteAccountFSD.LabelRef3Field
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountFsd on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // The ? markers carry no names, so the order of the Add calls must match them: account
            // number, then site name, then carrier abbreviation.
            StatementParameters commandObject = new StatementParameters();
            commandObject.Add("@AccountNumber", anAccount.AccountNumber);
            commandObject.Add("@SiteName", anAccount.SiteName);
            commandObject.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            // The using block disposes the reader on both return paths.
            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, commandText, commandObject))
            {
                // Return just an empty account object, since there is no data to retrieve.
                if (!reader.Read())
                {
                    // Only the three times and the four credential and billing fields get values
                    // here. ProductDescription, PromoCode, SignatureOption and the reference and
                    // label fields keep whatever the FsdAccountProperties constructor gives them.
                    return new FsdAccountProperties
                    {
                        ReadyTime = "00:00",
                        BusinessHoursOpenTime = "00:00",
                        BusinessHoursCloseTime = "00:00",
                        FsdUserName = string.Empty,
                        FsdUserPassword = string.Empty,
                        FsdUserKey = string.Empty,
                        BillingAccountNumber = string.Empty,
                    };
                }

                // Return the account object with all the data from the DB.
                FsdAccountProperties anAcct = new FsdAccountProperties();

                // A NULL column arrives as DBNull, whose ToString gives an empty string, so every
                // property read here is non-null. Values that Insert or Update stored as NULL come
                // back empty.
                anAcct.FsdUserName = reader["FsdUserName"].ToString();
                anAcct.FsdUserPassword = reader["FsdUserPassword"].ToString();
                anAcct.FsdUserKey = reader["FsdUserKey"].ToString();
                anAcct.BillingAccountNumber = reader["BillingAccountNumber"].ToString();
                anAcct.ProductDescription = reader["ProductDescription"].ToString();
                anAcct.PromoCode = reader["PromoCode"].ToString();
                anAcct.ReadyTime = reader["ReadyTime"].ToString();
                anAcct.BusinessHoursOpenTime = reader["BusinessHoursOpenTime"].ToString();
                anAcct.BusinessHoursCloseTime = reader["BusinessHoursCloseTime"].ToString();
                anAcct.SignatureOption = reader["SignatureOption"].ToString();
                anAcct.ProductDescriptionRefField = reader["ProductDescriptionRefField"].ToString();
                anAcct.ReferenceField1 = reader["ReferenceField1"].ToString();
                anAcct.ReferenceField2 = reader["ReferenceField2"].ToString();
                anAcct.ReferenceField3 = reader["ReferenceField3"].ToString();
                anAcct.ReferenceField4 = reader["ReferenceField4"].ToString();
                anAcct.ReferenceField5 = reader["ReferenceField5"].ToString();
                anAcct.LabelRef1Text = reader["LabelRef1Text"].ToString();
                anAcct.LabelRef1Field = reader["LabelRef1Field"].ToString();
                anAcct.LabelRef2Text = reader["LabelRef2Text"].ToString();
                anAcct.LabelRef2Field = reader["LabelRef2Field"].ToString();
                anAcct.LabelRef3Text = reader["LabelRef3Text"].ToString();
                anAcct.LabelRef3Field = reader["LabelRef3Field"].ToString();

                
                // Check for Default Values
                if (string.IsNullOrEmpty(anAcct.ReadyTime)){ anAcct.ReadyTime = "00:00"; }
                // These checks run after the reads because a NULL time comes back empty. Example:
                // a NULL BusinessHoursOpenTime reads as an empty string and is replaced by 00:00,
                // which matches the no-row default.
                if (string.IsNullOrEmpty(anAcct.BusinessHoursOpenTime)) { anAcct.BusinessHoursOpenTime = "00:00"; }
                if (string.IsNullOrEmpty(anAcct.BusinessHoursCloseTime)) { anAcct.BusinessHoursCloseTime = "00:00"; }
                return anAcct;
            }
        }

        /// <summary>
        /// Returns the rstSiteAccounts key for a site name and account number. It does not look at
        /// rstSiteAccountFsd, so it succeeds for a site account that has no settings row yet, which
        /// is what lets SaveAccount insert one.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            // Get the SiteAccountId
            const string commandText = "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";
            StatementParameters commandObject = new StatementParameters();
            commandObject.Add("@SiteName", siteName);
            commandObject.Add("@AccountNumber", accountNumber);

            // Parameter order follows the markers: site name, then account number.
            object result = Database.ExecuteScalar(DataSources.WeltaZo, commandText, commandObject);

            // A null or DBNull result is raised as a NotFound ManagementException rather than
            // returned as a sentinel id.
            if (result == null || result == DBNull.Value)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Fsd Account"),
                                              MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }

            // The unboxing cast needs the scalar to be a boxed int; any other numeric type throws
            // InvalidCastException.
            return (int)result;
        }

        /// <summary>
        /// Reports whether the site account already has a settings row. Unlike
        /// GetAccountProperties, it ignores the carrier. Example: one matching row gives a count of
        /// 1, so true; none gives 0, so false.
        /// </summary>
        public static bool AccountExists(string siteName, string accountNumber)
        {
            // Check if the account exist
            const string commandText = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountFsd on SiteAccountId = SiteAccount_Id 
                                ";

            StatementParameters commandObject = new StatementParameters();
            commandObject.Add("@SiteName", siteName);
            commandObject.Add("@AccountNumber", accountNumber);

            object result = Database.ExecuteScalar(DataSources.WeltaZo, commandText, commandObject);
            // count(1) normally yields 0 rather than no row, but a null or DBNull result is still
            // read as not existing.
            if (result == null || result == DBNull.Value)
            {
                return false;
            }

            // Same boxed-int requirement as in GetSiteAccountId.
            return (int)result > 0;
        }

        /// <summary>
        /// Creates or replaces the settings row for the account. The SiteAccountId lookup runs
        /// first, so a missing site account throws before anything is written. The existence check
        /// then picks Update or Insert.
        /// </summary>
        public static void SaveAccount(Account anAccount)
        {
            // The properties must be FsdAccountProperties; a null Item or any other type throws a
            // Required ManagementException. A null AccountProperties fails earlier with a
            // NullReferenceException on the member access.
            var anAcct = anAccount.AccountProperties.Item as FsdAccountProperties;
            if (anAcct == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FsdAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            int siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            bool recordExist = AccountExists(anAccount.SiteName, anAccount.AccountNumber);

            // string.Intern maps equal account-number strings to one object, so saves of the same
            // account number within this process run one at a time. Different numbers do not block
            // each other, while the same number on different sites shares the lock. A null
            // AccountNumber here makes string.Intern throw ArgumentNullException.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (recordExist)
                {
                    Update(siteAccountId, anAccount);
                }
                else
                {
                    Insert(siteAccountId, anAccount);
                }
            }
        }

        /// <summary>
        /// Adds the settings row for an existing site account, after repeating SaveAccount's type
        /// check on the properties.
        /// </summary>
        private static void Insert(int siteAccountId, Account anAccount)
        {
            var anAcct = anAccount.AccountProperties.Item as FsdAccountProperties;
            if (anAcct == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FsdAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Each value column uses two markers: the first feeds len() and the second supplies
            // the value, so an empty string is stored as NULL. T-SQL len ignores trailing blanks,
            // so an all-space value is stored as NULL too. A null parameter makes len null, the
            // case falls to else, and NULL is stored. Example: a PromoCode of "" becomes NULL,
            // while "AB" stays "AB".
            const string commandText = @"
                          insert into rstSiteAccountFsd
                          (
                                SiteAccount_ID,
                                FsdUserName,
                                FsdUserPassword,
                                FsdUserKey,
                                BillingAccountNumber,
                                ProductDescription,
                                PromoCode,
                                ReadyTime,
                                BusinessHoursOpenTime,
                                BusinessHoursCloseTime,
                                SignatureOption,
                                ProductDescriptionRefField,
                                ReferenceField1,
                                ReferenceField2,
                                ReferenceField3,
                                ReferenceField4,
                                ReferenceField5,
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
                            )
                            ";
            

            // Parameters go in marker order: SiteAccountId first, then for each column a Test copy
            // for len() followed by the value, in the same column order as the insert list. A
            // missing or swapped pair would shift every later value into the wrong column.
            StatementParameters commandObject = new StatementParameters();

            commandObject.Add("@SiteAccountId", siteAccountId);
            commandObject.Add("@FsdUserNameTest", anAcct.FsdUserName);
            commandObject.Add("@FsdUserName", anAcct.FsdUserName);
            commandObject.Add("@FsdUserPasswordTest", anAcct.FsdUserPassword);
            commandObject.Add("@FsdUserPassword", anAcct.FsdUserPassword);
            commandObject.Add("@FsdUserKeyTest", anAcct.FsdUserKey);
            commandObject.Add("@FsdUserKey", anAcct.FsdUserKey);
            commandObject.Add("@BillingAccountNumberTest", anAcct.BillingAccountNumber);
            commandObject.Add("@BillingAccountNumber", anAcct.BillingAccountNumber);
            commandObject.Add("@ProductDescriptionTest", anAcct.ProductDescription);
            commandObject.Add("@ProductDescription", anAcct.ProductDescription);
            commandObject.Add("@PromoCodeTest", anAcct.PromoCode);
            commandObject.Add("@PromoCode", anAcct.PromoCode);
            commandObject.Add("@ReadyTimeTest", anAcct.ReadyTime);
            commandObject.Add("@ReadyTime", anAcct.ReadyTime);
            commandObject.Add("@BusinessHoursOpenTimeTest", anAcct.BusinessHoursOpenTime);
            commandObject.Add("@BusinessHoursOpenTime", anAcct.BusinessHoursOpenTime);
            commandObject.Add("@BusinessHoursCloseTimeTest", anAcct.BusinessHoursCloseTime);
            commandObject.Add("@BusinessHoursCloseTime", anAcct.BusinessHoursCloseTime);
            commandObject.Add("@SignatureOptionTest", anAcct.SignatureOption);
            commandObject.Add("@SignatureOption", anAcct.SignatureOption);
            commandObject.Add("@ProductDescriptionRefFieldTest", anAcct.ProductDescriptionRefField);
            commandObject.Add("@ProductDescriptionRefField", anAcct.ProductDescriptionRefField);
            commandObject.Add("@ReferenceField1Test", anAcct.ReferenceField1);
            commandObject.Add("@ReferenceField1", anAcct.ReferenceField1);
            commandObject.Add("@ReferenceField2Test", anAcct.ReferenceField2);
            commandObject.Add("@ReferenceField2", anAcct.ReferenceField2);
            commandObject.Add("@ReferenceField3Test", anAcct.ReferenceField3);
            commandObject.Add("@ReferenceField3", anAcct.ReferenceField3);
            commandObject.Add("@ReferenceField4Test", anAcct.ReferenceField4);
            commandObject.Add("@ReferenceField4", anAcct.ReferenceField4);
            commandObject.Add("@ReferenceField5Test", anAcct.ReferenceField5);
            commandObject.Add("@ReferenceField5", anAcct.ReferenceField5);
            commandObject.Add("@LabelRef1TextTest", anAcct.LabelRef1Text);
            commandObject.Add("@LabelRef1Text", anAcct.LabelRef1Text);
            commandObject.Add("@LabelRef1FieldTest", anAcct.LabelRef1Field);
            commandObject.Add("@LabelRef1Field", anAcct.LabelRef1Field);
            commandObject.Add("@LabelRef2TextTest", anAcct.LabelRef2Text);
            commandObject.Add("@LabelRef2Text", anAcct.LabelRef2Text);
            commandObject.Add("@LabelRef2FieldTest", anAcct.LabelRef2Field);
            commandObject.Add("@LabelRef2Field", anAcct.LabelRef2Field);
            commandObject.Add("@LabelRef3TextTest", anAcct.LabelRef3Text);
            commandObject.Add("@LabelRef3Text", anAcct.LabelRef3Text);
            commandObject.Add("@LabelRef3FieldTest", anAcct.LabelRef3Field);
            commandObject.Add("@LabelRef3Field", anAcct.LabelRef3Field);
                

            // Passes true and Serializable isolation to the shared Database helper, as Update and
            // DeleteAccount do.
            Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, commandObject, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Overwrites every settings column of the row keyed by SiteAccount_ID. A property left
        /// empty or null clears that column to NULL instead of keeping the old value.
        /// </summary>
        private static void Update(int siteAccountId, Account anAccount)
        {
            var anAcct = anAccount.AccountProperties.Item as FsdAccountProperties;
            if (anAcct == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FsdAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Same two-marker pattern as Insert, but the SiteAccount_ID marker sits in the where
            // clause at the end, so its parameter is added last.
            const string commandText = @"
                            update rstSiteAccountFsd set 
	                            FsdUserName = case when len(?) = 0 then NULL else ? end,
                                FsdUserPassword = case when len(?) = 0 then NULL else ? end,
                                FsdUserKey = case when len(?) = 0 then NULL else ? end,
                                BillingAccountNumber = case when len(?) = 0 then NULL else ? end,
                                ProductDescription = case when len(?) = 0 then NULL else ? end,
                                PromoCode = case when len(?) = 0 then NULL else ? end,
                                ReadyTime = case when len(?) = 0 then NULL else ? end,
                                BusinessHoursOpenTime = case when len(?) = 0 then NULL else ? end,
                                BusinessHoursCloseTime = case when len(?) = 0 then NULL else ? end,
                                SignatureOption = case when len(?) = 0 then NULL else ? end,
                                ProductDescriptionRefField = case when len(?) = 0 then NULL else ? end,
                                ReferenceField1 = case when len(?) = 0 then NULL else ? end,
                                ReferenceField2 = case when len(?) = 0 then NULL else ? end,
                                ReferenceField3 = case when len(?) = 0 then NULL else ? end,
                                ReferenceField4 = case when len(?) = 0 then NULL else ? end,
                                ReferenceField5 = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Field = case when len(?) = 0 then NULL else ? end
                            where 
	                            SiteAccount_ID = ?
                            ";
                
            // The Test/value pairs follow the set list, from FsdUserName to LabelRef3Field.
            StatementParameters commandObject = new StatementParameters();

            commandObject.Add("@FsdUserNameTest", anAcct.FsdUserName);
            commandObject.Add("@FsdUserName", anAcct.FsdUserName);
            commandObject.Add("@FsdUserPasswordTest", anAcct.FsdUserPassword);
            commandObject.Add("@FsdUserPassword", anAcct.FsdUserPassword);
            commandObject.Add("@FsdUserKeyTest", anAcct.FsdUserKey);
            commandObject.Add("@FsdUserKey", anAcct.FsdUserKey);
            commandObject.Add("@BillingAccountNumberTest", anAcct.BillingAccountNumber);
            commandObject.Add("@BillingAccountNumber", anAcct.BillingAccountNumber);
            commandObject.Add("@ProductDescriptionTest", anAcct.ProductDescription);
            commandObject.Add("@ProductDescription", anAcct.ProductDescription);
            commandObject.Add("@PromoCodeTest", anAcct.PromoCode);
            commandObject.Add("@PromoCode", anAcct.PromoCode);
            commandObject.Add("@ReadyTimeTest", anAcct.ReadyTime);
            commandObject.Add("@ReadyTime", anAcct.ReadyTime);
            commandObject.Add("@BusinessHoursOpenTimeTest", anAcct.BusinessHoursOpenTime);
            commandObject.Add("@BusinessHoursOpenTime", anAcct.BusinessHoursOpenTime);
            commandObject.Add("@BusinessHoursCloseTimeTest", anAcct.BusinessHoursCloseTime);
            commandObject.Add("@BusinessHoursCloseTime", anAcct.BusinessHoursCloseTime);
            commandObject.Add("@SignatureOptionTest", anAcct.SignatureOption);
            commandObject.Add("@SignatureOption", anAcct.SignatureOption);
            commandObject.Add("@ProductDescriptionRefFieldTest", anAcct.ProductDescriptionRefField);
            commandObject.Add("@ProductDescriptionRefField", anAcct.ProductDescriptionRefField);
            commandObject.Add("@ReferenceField1Test", anAcct.ReferenceField1);
            commandObject.Add("@ReferenceField1", anAcct.ReferenceField1);
            commandObject.Add("@ReferenceField2Test", anAcct.ReferenceField2);
            commandObject.Add("@ReferenceField2", anAcct.ReferenceField2);
            commandObject.Add("@ReferenceField3Test", anAcct.ReferenceField3);
            commandObject.Add("@ReferenceField3", anAcct.ReferenceField3);
            commandObject.Add("@ReferenceField4Test", anAcct.ReferenceField4);
            commandObject.Add("@ReferenceField4", anAcct.ReferenceField4);
            commandObject.Add("@ReferenceField5Test", anAcct.ReferenceField5);
            commandObject.Add("@ReferenceField5", anAcct.ReferenceField5);
            commandObject.Add("@LabelRef1TextTest", anAcct.LabelRef1Text);
            commandObject.Add("@LabelRef1Text", anAcct.LabelRef1Text);
            commandObject.Add("@LabelRef1FieldTest", anAcct.LabelRef1Field);
            commandObject.Add("@LabelRef1Field", anAcct.LabelRef1Field);
            commandObject.Add("@LabelRef2TextTest", anAcct.LabelRef2Text);
            commandObject.Add("@LabelRef2Text", anAcct.LabelRef2Text);
            commandObject.Add("@LabelRef2FieldTest", anAcct.LabelRef2Field);
            commandObject.Add("@LabelRef2Field", anAcct.LabelRef2Field);
            commandObject.Add("@LabelRef3TextTest", anAcct.LabelRef3Text);
            commandObject.Add("@LabelRef3Text", anAcct.LabelRef3Text);
            commandObject.Add("@LabelRef3FieldTest", anAcct.LabelRef3Field);
            commandObject.Add("@LabelRef3Field", anAcct.LabelRef3Field);
            // Added last to match the where-clause marker. If no row has this id, the update
            // changes nothing.
            commandObject.Add("@SiteAccountId", siteAccountId);
                
            Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, commandObject, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Removes the settings row for the account's site name, account number and carrier,
        /// leaving the rstSiteAccounts row in place. If nothing matches, nothing is deleted and
        /// this code raises no error.
        /// </summary>
        public static void DeleteAccount(Account anAccount)
        {
            // T-SQL delete with a second from clause: only rstSiteAccountFsd rows are removed. The
            // joins limit them to the named site and account, on a site linked to a carrier with
            // the given abbreviation.
            const string commandText = @"
                            delete from rstSiteAccountFsd
                            from 
	                            rstSiteAccountFsd
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            // Marker order is site name, account number, carrier abbreviation; the Del prefixes on
            // the names do not change that order.
            StatementParameters commandObject = new StatementParameters();

            commandObject.Add("@DelSiteName", anAccount.SiteName);
            commandObject.Add("@DelAccountNumber", anAccount.AccountNumber);
            commandObject.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);
            // The affected-row count is discarded, so callers cannot tell whether a row was
            // removed.
            Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, commandObject, true, IsolationLevel.Serializable);
        }
    }
}
