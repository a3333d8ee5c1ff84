/*
 * Reads, creates, updates and deletes the PMD settings row that belongs to a site account. Rows
 * are found by site name and account number, and reads and deletes also match the carrier
 * abbreviation. SaveAccountProperties is the write entry point: it resolves the site account id,
 * asks AccountPropertiesExist whether a settings row is already there, and then runs either the
 * update or the insert statement. Every statement takes its values through ? placeholders, so
 * parameters must be added in the same order the placeholders appear. Optional text settings are
 * written as NULL when empty, and GetAccountProperties reads NULL columns back as empty strings,
 * so an empty value round-trips.
 */
using System;
using System.Data;

using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

using WeltaZo.Data;

namespace WeltaZo.Management.PMD
{
    /// <summary>
    /// Holds only static data-access helpers and keeps no instance state; each method runs its own
    /// statement through Database.
    /// </summary>
    internal sealed class PmdAccountManager
    {
        #region Constructor
        /// <summary>
        /// Private so the class cannot be instantiated; every member is static.
        /// </summary>
        private PmdAccountManager() { }
        #endregion

        #region Methods

        /// <summary>
        /// Loads the PMD settings for the account matched by account number, site name and carrier
        /// abbreviation. When no row matches it returns a new, unpopulated PmdAccountProperties
        /// rather than null, so a caller that must know whether a row exists uses
        /// AccountPropertiesExist instead.
        /// </summary>
        public static PmdAccountProperties GetAccountProperties(Account anAccount)
        {
            PmdAccountProperties pmdProperties = null;
            // The joins act as filters: a row comes back only if the site account has that account
            // number, its site has that name, and that site is linked to a carrier with that
            // abbreviation. Only the first row read is used.
            string selectString = @"
                        select 
	                        rstSiteAccountPmd.BillingAccountNumber,
                            rstSiteAccountPmd.ProductDescription,
                            rstSiteAccountPmd.ProductDescriptionRefField,
                            rstSiteAccountPmd.ReferenceField1,
                            rstSiteAccountPmd.UploadTransmissionType,
                            rstSiteAccountPmd.UploadServer,
                            rstSiteAccountPmd.UploadUserName,
                            rstSiteAccountPmd.UploadPassword,
                            rstSiteAccountPmd.UploadPrivateKeyFile,
                            rstSiteAccountPmd.LabelRef1Text,
                            rstSiteAccountPmd.LabelRef1Field,
                            rstSiteAccountPmd.LabelRef2Text,
                            rstSiteAccountPmd.LabelRef2Field,
                            rstSiteAccountPmd.LabelRef3Text,
                            rstSiteAccountPmd.LabelRef3Field
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountPmd on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";
            // Added in placeholder order (account number, site name, carrier abbreviation); the
            // parameter names do not appear in the SQL text.
            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@AccountNumber", anAccount.AccountNumber);
            sqlParameters.Add("@SiteName", anAccount.SiteName);
            sqlParameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            // The using block disposes the reader on every path, including the early return when
            // no row is found.
            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, selectString, sqlParameters))
            {
                if (!reader.Read())
                    return new PmdAccountProperties();

                pmdProperties = new PmdAccountProperties();
                // The stored text is parsed into the enum, with None passed to the helper as the
                // fallback value.
                pmdProperties.UploadTransmissionType = App.Shipping.Support.ShipmentHelpers.ParseEnum<PmdUploadTransmissionType>(reader["UploadTransmissionType"].ToString(), PmdUploadTransmissionType.None);
                // ToString on a DBNull column gives an empty string, so a NULL optional column,
                // such as a label reference the save methods stored as NULL, comes back as "".
                pmdProperties.BillingAccountNumber = reader["BillingAccountNumber"].ToString();
                pmdProperties.ProductDescription = reader["ProductDescription"].ToString();
                pmdProperties.ProductDescriptionRefField = reader["ProductDescriptionRefField"].ToString();
                pmdProperties.ReferenceField1 = reader["ReferenceField1"].ToString();
                pmdProperties.UploadPassword = reader["UploadPassword"].ToString();
                pmdProperties.UploadPrivateKeyFile = reader["UploadPrivateKeyFile"].ToString();
                pmdProperties.UploadServer = reader["UploadServer"].ToString();
                pmdProperties.UploadUserName = reader["UploadUserName"].ToString();
                pmdProperties.LabelRef1Text = reader["LabelRef1Text"].ToString();
                pmdProperties.LabelRef1Field = reader["LabelRef1Field"].ToString();
                pmdProperties.LabelRef2Text = reader["LabelRef2Text"].ToString();
                pmdProperties.LabelRef2Field = reader["LabelRef2Field"].ToString();
                pmdProperties.LabelRef3Text = reader["LabelRef3Text"].ToString();
                pmdProperties.LabelRef3Field = reader["LabelRef3Field"].ToString();
            }

            // Reached only after a row was read, so pmdProperties is set here.
            return pmdProperties;
        }

        /// <summary>
        /// Returns the SiteAccountId of the account with the given number at the named site. When
        /// no row matches it throws ManagementException with the not-found message, and this stops
        /// SaveAccountProperties before any write for an unknown account.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            string sqlString = @"select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            StatementParameters sqlParameters = new StatementParameters();
            sqlParameters.Add("@SiteName", siteName);
            sqlParameters.Add("@AccountNumber", accountNumber);

            // ExecuteScalar returns the first column of the first row; both null and DBNull are
            // treated as not found.
            object id = Database.ExecuteScalar(DataSources.WeltaZo, sqlString, sqlParameters);

            if ((id is null) || (id == DBNull.Value))
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "PMD Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));

            // The boxed result is unboxed as an int, so the column value must arrive boxed as
            // exactly Int32.
            return (int)id;
        }

        /// <summary>
        /// Reports whether a PMD settings row exists for the account at the named site, without
        /// checking the carrier. The inner join to rstSiteAccountPmd counts only accounts that have
        /// a settings row, so an account with no PMD row gives a count of 0 and returns false.
        /// </summary>
        public static bool AccountPropertiesExist(string siteName, string accountNumber)
        {
            string selectString = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountPmd on SiteAccountId = SiteAccount_Id 
                                ";

            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@SiteName", siteName);
            sqlParameters.Add("@AccountNumber", accountNumber);

            object result = Database.ExecuteScalar(DataSources.WeltaZo, selectString, sqlParameters);

            // count(1) itself does not yield NULL, but this check keeps the method returning false
            // if the scalar call comes back empty.
            if ((result is null) || (result == DBNull.Value))
                return false;

            // As with the id lookup, the count is unboxed as an int.
            return (int)result > 0;
        }

        /// <summary>
        /// Writes the account's PmdAccountProperties, inserting a row the first time and updating
        /// it after that. The steps run in order: type check, id lookup (throws if the account is
        /// missing), existence check, then the write.
        /// </summary>
        public static void SaveAccountProperties(Account anAccount)
        {

            // Rejects any AccountProperties.Item that is not PmdAccountProperties, including null,
            // before the database is touched.
            if (!(anAccount.AccountProperties.Item is PmdAccountProperties))
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PmdAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            int siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            // The check ignores the carrier, so any PMD settings row for this site account counts
            // as existing.
            bool exists = AccountPropertiesExist(anAccount.SiteName, anAccount.AccountNumber);

            // string.Intern returns one shared instance for equal strings. As a result, threads in
            // this process that save the same account number run the insert or update one at a
            // time, while different account numbers do not block each other.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (exists)
                    UpdateAccountProperties(siteAccountId, anAccount);
                else
                    InsertAccountProperties(siteAccountId, anAccount);
            }
        }

        /// <summary>
        /// Inserts a new settings row linked to siteAccountId. The as cast yields null for any
        /// other Item type, and that case throws ManagementException.
        /// </summary>
        static void InsertAccountProperties(int siteAccountId, Account anAccount)
        {
            PmdAccountProperties properties = anAccount.AccountProperties.Item as PmdAccountProperties;

            if (properties is null)
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.DlvAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // Each case expression stores NULL when len of its value is 0 and stores the value
            // otherwise. T-SQL len ignores trailing spaces, so an all-space value also becomes
            // NULL. Each of these expressions uses two placeholders, one for the test and one for
            // the stored value. The billing account, product description and upload settings are
            // stored as given.
            string insertString = @"
                          insert into rstSiteAccountPmd
                          (
                                SiteAccount_ID,
                                BillingAccountNumber,
                                ProductDescription,
                                ProductDescriptionRefField,
                                ReferenceField1,
                                UploadTransmissionType,
                                UploadServer,
                                UploadUserName,
                                UploadPassword,
                                UploadPrivateKeyFile,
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
                                ?,
                                ?,
								case when len(?) = 0 then null else ? end,
								case when len(?) = 0 then null else ? end,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end,
                                case when len(?) = 0 then null else ? end
                            )
                            ";

            StatementParameters sqlParameters = new StatementParameters();

            // Parameters follow placeholder order. The site account id comes first here because
            // SiteAccount_ID is the first column, while the update adds it last for its WHERE
            // clause. Values used in a case expression are added twice, the ...Test copy for
            // len(?) and the second for the stored value, so 24 parameters fill 24 placeholders.
            sqlParameters.Add("@SiteAccountId", siteAccountId);
            sqlParameters.Add("@BillingAccountNumber", properties.BillingAccountNumber);
            sqlParameters.Add("@ProductDescription", properties.ProductDescription);
            sqlParameters.Add("@ProductDescriptionRefFieldTest", properties.ProductDescriptionRefField);
            sqlParameters.Add("@ProductDescriptionRefField", properties.ProductDescriptionRefField);
            sqlParameters.Add("@ReferenceField1Test", properties.ReferenceField1);
            sqlParameters.Add("@ReferenceField1", properties.ReferenceField1);
            sqlParameters.Add("@UploadTransmissionType", properties.UploadTransmissionType);
            sqlParameters.Add("@UploadServer", properties.UploadServer);
            sqlParameters.Add("@UploadUserName", properties.UploadUserName);
            sqlParameters.Add("@UploadPassword", properties.UploadPassword);
            sqlParameters.Add("@UploadPrivateKeyFile", properties.UploadPrivateKeyFile);
            sqlParameters.Add("@LabelRef1TextTest", properties.LabelRef1Text);
            sqlParameters.Add("@LabelRef1Text", properties.LabelRef1Text);
            sqlParameters.Add("@LabelRef1FieldTest", properties.LabelRef1Field);
            sqlParameters.Add("@LabelRef1Field", properties.LabelRef1Field);
            sqlParameters.Add("@LabelRef2TextTest", properties.LabelRef2Text);
            sqlParameters.Add("@LabelRef2Text", properties.LabelRef2Text);
            sqlParameters.Add("@LabelRef2FieldTest", properties.LabelRef2Field);
            sqlParameters.Add("@LabelRef2Field", properties.LabelRef2Field);
            sqlParameters.Add("@LabelRef3TextTest", properties.LabelRef3Text);
            sqlParameters.Add("@LabelRef3Text", properties.LabelRef3Text);
            sqlParameters.Add("@LabelRef3FieldTest", properties.LabelRef3Field);
            sqlParameters.Add("@LabelRef3Field", properties.LabelRef3Field);


            Database.ExecuteNonQuery(DataSources.WeltaZo, insertString, sqlParameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Overwrites every column of the settings row for siteAccountId with the account's
        /// PmdAccountProperties, and an empty value clears the matching optional column to NULL. If
        /// no row has that id, the update changes nothing and this method raises no error.
        /// </summary>
        static void UpdateAccountProperties(int siteAccountId, Account anAccount)
        {
            PmdAccountProperties properties = anAccount.AccountProperties.Item as PmdAccountProperties;

            if (properties is null)
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PmdAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            // Uses the same empty-to-NULL case expressions as the insert, each taking two
            // placeholders; 23 value placeholders come before the single one in the WHERE clause.
            string updateString = @"
							update rstSiteAccountPmd set 
	                            BillingAccountNumber = ?,
                                ProductDescription = ?,
                                ProductDescriptionRefField = case when len(?) = 0 then NULL else ? end,
                                ReferenceField1 = case when len(?) = 0 then NULL else ? end,
                                UploadTransmissionType = ?,
                                UploadServer = ?,
                                UploadUserName = ?,
                                UploadPassword = ?,
                                UploadPrivateKeyFile = ?,
                                LabelRef1Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Field = case when len(?) = 0 then NULL else ? end
                            where 
	                            SiteAccount_ID = ?
                            ";

            StatementParameters sqlParameters = new StatementParameters();

            sqlParameters.Add("@BillingAccountNumber", properties.BillingAccountNumber);
            sqlParameters.Add("@ProductDescription", properties.ProductDescription);
            sqlParameters.Add("@ProductDescriptionRefFieldTest", properties.ProductDescriptionRefField);
            sqlParameters.Add("@ProductDescriptionRefField", properties.ProductDescriptionRefField);
            sqlParameters.Add("@ReferenceField1Test", properties.ReferenceField1);
            sqlParameters.Add("@ReferenceField1", properties.ReferenceField1);
            sqlParameters.Add("@UploadTransmissionType", properties.UploadTransmissionType);
            sqlParameters.Add("@UploadServer", properties.UploadServer);
            sqlParameters.Add("@UploadUserName", properties.UploadUserName);
            sqlParameters.Add("@UploadPassword", properties.UploadPassword);
            sqlParameters.Add("@UploadPrivateKeyFile", properties.UploadPrivateKeyFile);
            sqlParameters.Add("@LabelRef1TextTest", properties.LabelRef1Text);
            sqlParameters.Add("@LabelRef1Text", properties.LabelRef1Text);
            sqlParameters.Add("@LabelRef1FieldTest", properties.LabelRef1Field);
            sqlParameters.Add("@LabelRef1Field", properties.LabelRef1Field);
            sqlParameters.Add("@LabelRef2TextTest", properties.LabelRef2Text);
            sqlParameters.Add("@LabelRef2Text", properties.LabelRef2Text);
            sqlParameters.Add("@LabelRef2FieldTest", properties.LabelRef2Field);
            sqlParameters.Add("@LabelRef2Field", properties.LabelRef2Field);
            sqlParameters.Add("@LabelRef3TextTest", properties.LabelRef3Text);
            sqlParameters.Add("@LabelRef3Text", properties.LabelRef3Text);
            sqlParameters.Add("@LabelRef3FieldTest", properties.LabelRef3Field);
            sqlParameters.Add("@LabelRef3Field", properties.LabelRef3Field);
            // Added last because its placeholder is the last one in the statement, in the WHERE
            // clause.
            sqlParameters.Add("@SiteAccountId", siteAccountId);

            Database.ExecuteNonQuery(DataSources.WeltaZo, updateString, sqlParameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Deletes the PMD settings row for the account matched by site name, account number and
        /// carrier abbreviation; the site account itself stays. If nothing matches, nothing is
        /// deleted and no error is raised here.
        /// </summary>
        public static void DeleteAccountProperties(Account anAccount)
        {
            // In the T-SQL delete ... from form, only rstSiteAccountPmd rows are removed; the
            // joined tables serve purely as the filter.
            string deleteString = @"
                            delete from rstSiteAccountPmd
                            from 
	                            rstSiteAccountPmd
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

            StatementParameters sqlParameters = new StatementParameters();

            // Added in placeholder order (site name, account number, carrier abbreviation); the
            // Del-prefixed names do not appear in the SQL.
            sqlParameters.Add("@DelSiteName", anAccount.SiteName);
            sqlParameters.Add("@DelAccountNumber", anAccount.AccountNumber);
            sqlParameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            Database.ExecuteNonQuery(DataSources.WeltaZo, deleteString, sqlParameters, true, IsolationLevel.Serializable);
        }
        #endregion
    }
}
