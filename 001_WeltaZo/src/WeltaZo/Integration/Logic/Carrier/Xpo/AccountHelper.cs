/*
 * Reads, writes and deletes the carrier-specific settings of a site account in rstSiteAccountXpo.
 * Rows are found by site name and account number; reads and deletes also match the carrier
 * abbreviation through rstSiteCarriers and rstCarriers. SaveAccountProperties first resolves the
 * SiteAccountId, then checks whether a settings row exists, and then inserts or updates. Every
 * statement uses positional ? placeholders, so parameters are added in the order the marks appear
 * in the SQL, whatever names they are given. The two enums are stored by name and parsed back on
 * read.
 */
namespace WeltaZo.Integration.Logic.Carrier.Xpo
{
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;
    using System;
    using System.Data;
    using WeltaZo.Integration.Common.Reflection;

    /// <summary>
    /// Holds only static members, and the private constructor keeps it from being instantiated.
    /// </summary>
    internal sealed class AccountHelper
    {
        private AccountHelper()
        {
        }

        /// <summary>
        /// Returns the settings for the account's site, account number and carrier abbreviation.
        /// When no row matches it returns a new XpoAccountProperties rather than null or an
        /// exception, so callers cannot tell a missing row from one with empty values. Only the
        /// first row is read.
        /// </summary>
        public static XpoAccountProperties GetAccountProperties(Account anAccount)
        {
            string query =
            @"select 
    [ShipperNumber],
	[TransactionMode],
    [LabelFormat],
    [ShipperReferenceField],
    [PurchaseOrderNumberReferenceField],
    [AdditionalReference1Field],
    [AdditionalReference1Code],
    [AdditionalReference2Field],
    [AdditionalReference2Code],
    [AdditionalReference3Field],
    [AdditionalReference3Code],
    [LabelRef1Text],
    [LabelRef1Field],
    [LabelRef2Text],
    [LabelRef2Field],
    [LabelRef3Text],
    [LabelRef3Field]
from 
	rstSiteAccounts 
	inner join rstSiteAccountXpo on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";
            global::WeltaZo.Data.StatementParameters dm = new global::WeltaZo.Data.StatementParameters();
            // Added in the order the ? marks appear: AccountNumber in the first join, then
            // SiteName, then CarrierAbbreviation.
            dm.Add("@AccountNumber", anAccount.AccountNumber);
            dm.Add("@SiteName", anAccount.SiteName);
            dm.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);
            using (System.Data.IDataReader reader = global::WeltaZo.Data.Database.ExecuteReader(Resources.DataSources.WeltaZo, query, dm))
            {
                if (!reader.Read())
                {
                    return new XpoAccountProperties();
                }

                // A NULL column arrives as DBNull, whose ToString() gives an empty string, so a
                // NULL LabelRef1Text comes back as "". The enums are parsed from their stored
                // names, with default(AccountType) and default(XpoLabelFormat) passed as the
                // fallback.
                XpoAccountProperties result = new XpoAccountProperties()
                {
                    ShipperNumber = reader["ShipperNumber"].ToString(),
                    TransactionMode = ((reader["TransactionMode"].ToString()).ToEnum<AccountType>(default(AccountType))),
                    LabelFormat = ((reader["LabelFormat"].ToString()).ToEnum<XpoLabelFormat>(default(XpoLabelFormat))),
                    ShipperReferenceField = reader["ShipperReferenceField"].ToString(),
                    PurchaseOrderNumberReferenceField = reader["PurchaseOrderNumberReferenceField"].ToString(),
                    AdditionalReference1Field = reader["AdditionalReference1Field"].ToString(),
                    AdditionalReference1Code = reader["AdditionalReference1Code"].ToString(),
                    AdditionalReference2Field = reader["AdditionalReference2Field"].ToString(),
                    AdditionalReference2Code = reader["AdditionalReference2Code"].ToString(),
                    AdditionalReference3Field = reader["AdditionalReference3Field"].ToString(),
                    AdditionalReference3Code = reader["AdditionalReference3Code"].ToString(),
                    LabelRef1Text = reader["LabelRef1Text"].ToString(),
                    LabelRef1Field = reader["LabelRef1Field"].ToString(),
                    LabelRef2Text = reader["LabelRef2Text"].ToString(),
                    LabelRef2Field = reader["LabelRef2Field"].ToString(),
                    LabelRef3Text = reader["LabelRef3Text"].ToString(),
                    LabelRef3Field = reader["LabelRef3Field"].ToString()
                };

                return result;
            }
        }

        /// <summary>
        /// Looks up SiteAccountId by site name and account number only, without regard to carrier.
        /// It throws a ManagementException with the NotFound message for "Xpo Account" when no row
        /// matches. The (int) unboxing needs the scalar to come back boxed as an int.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            string query = @"select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";
            global::WeltaZo.Data.StatementParameters dm = new global::WeltaZo.Data.StatementParameters();
            dm.Add("@SiteName", siteName);
            dm.Add("@AccountNumber", accountNumber);
            object result = global::WeltaZo.Data.Database.ExecuteScalar(Resources.DataSources.WeltaZo, query, dm);
            if ((result == null) || (result == DBNull.Value))
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Xpo Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }

            return (int)result;
        }

        /// <summary>
        /// True when at least one settings row exists for the site and account number. The carrier
        /// is not checked, and a null or DBNull scalar counts as false. For example, a count of 1
        /// gives true and a count of 0 gives false.
        /// </summary>
        public static bool AccountPropertiesExist(string siteName, string accountNumber)
        {
            string query = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountXpo on SiteAccountId = SiteAccount_Id 
                                ";
            global::WeltaZo.Data.StatementParameters dm = new global::WeltaZo.Data.StatementParameters();
            dm.Add("@SiteName", siteName);
            dm.Add("@AccountNumber", accountNumber);
            object objResult = global::WeltaZo.Data.Database.ExecuteScalar(Resources.DataSources.WeltaZo, query, dm);
            if ((objResult == null) || (objResult == DBNull.Value))
            {
                return false;
            }

            return (((int)objResult) > 0);
        }

        /// <summary>
        /// Stores the account's XpoAccountProperties by updating the existing row or inserting a
        /// new one.
        /// </summary>
        public static void SaveAccountProperties(Account anAccount)
        {
            // The is-check is also false when Item is null, so a missing Item throws the same
            // Required error as a wrong type.
            if (anAccount.AccountProperties.Item is XpoAccountProperties == false)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.XpoAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Throws NotFound before any write when the site and account pair does not exist, so
            // the insert always has a SiteAccountId to reference.
            int siteAccountID = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);

            bool exists = AccountPropertiesExist(anAccount.SiteName, anAccount.AccountNumber);

            // string.Intern maps equal account numbers to one string object. Saves for the same
            // account number in this process therefore take the same lock and run one at a time,
            // and different sites with the same account number share that lock.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (exists)
                {
                    UpdateAccountProperties(siteAccountID, anAccount);
                    return;
                }

                InsertAccountProperties(siteAccountID, anAccount);
            }
        }

        /// <summary>
        /// Inserts a new settings row keyed by siteAccountId, filling all eighteen columns.
        /// </summary>
        private static void InsertAccountProperties(int siteAccountId, Account anAccount)
        {
            // Checks the type again because this method reads the properties from the account
            // itself rather than receiving them.
            XpoAccountProperties xpoProps = anAccount.AccountProperties.Item as XpoAccountProperties;
            if (xpoProps == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.XpoAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            const string query =
@"insert into rstSiteAccountXpo
(
    SiteAccount_ID,
    ShipperNumber,
    TransactionMode,
    LabelFormat,
    ShipperReferenceField,
    PurchaseOrderNumberReferenceField,
    AdditionalReference1Field,
    AdditionalReference1Code,
    AdditionalReference2Field,
    AdditionalReference2Code,
    AdditionalReference3Field,
    AdditionalReference3Code,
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
            global::WeltaZo.Data.StatementParameters dm = new global::WeltaZo.Data.StatementParameters();
            // SiteAccountId comes first because SiteAccount_ID is the first column in the insert
            // list.
            dm.Add("@SiteAccountId", siteAccountId);
            dm.Add("@ShipperNumber", xpoProps.ShipperNumber);
            // Enums are stored by name through ToString(), and GetAccountProperties parses that
            // name back.
            dm.Add("@TransactionMode", xpoProps.TransactionMode.ToString());
            dm.Add("@LabelFormat", xpoProps.LabelFormat.ToString());
            dm.Add("@ShipperReferenceField", xpoProps.ShipperReferenceField);
            dm.Add("@PurchaseOrderNumberReferenceField", xpoProps.PurchaseOrderNumberReferenceField);
            dm.Add("@AdditionalReference1Field", xpoProps.AdditionalReference1Field);
            dm.Add("@AdditionalReference1Code", xpoProps.AdditionalReference1Code);
            dm.Add("@AdditionalReference2Field", xpoProps.AdditionalReference2Field);
            dm.Add("@AdditionalReference2Code", xpoProps.AdditionalReference2Code);
            dm.Add("@AdditionalReference3Field", xpoProps.AdditionalReference3Field);
            dm.Add("@AdditionalReference3Code", xpoProps.AdditionalReference3Code);
            dm.Add("@LabelRef1Text", xpoProps.LabelRef1Text);
            dm.Add("@LabelRef1Field", xpoProps.LabelRef1Field);
            dm.Add("@LabelRef2Text", xpoProps.LabelRef2Text);
            dm.Add("@LabelRef2Field", xpoProps.LabelRef2Field);
            dm.Add("@LabelRef3Text", xpoProps.LabelRef3Text);
            dm.Add("@LabelRef3Field", xpoProps.LabelRef3Field);

            // Runs with IsolationLevel.Serializable, like the update and the delete.
            global::WeltaZo.Data.Database.ExecuteNonQuery(Resources.DataSources.WeltaZo, query, dm, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Overwrites every settings column of the row for siteAccountId.
        /// </summary>
        private static void UpdateAccountProperties(int siteAccountId, Account anAccount)
        {
            XpoAccountProperties xpoProps = anAccount.AccountProperties.Item as XpoAccountProperties;
            if (xpoProps == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.XpoAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // NullIf(?, '') stores an empty string as NULL in the text columns, which matches the
            // read side turning NULL back into an empty string. The two enum columns are written
            // as given.
            const string query =
@"update rstSiteAccountXpo set 
    ShipperNumber = NullIf(?,''),
    TransactionMode = ?,
    LabelFormat = ?,
    ShipperReferenceField = NullIf(?,''),
    PurchaseOrderNumberReferenceField = NullIf(?,''),
    AdditionalReference1Field = NullIf(?,''),
    AdditionalReference1Code = NullIf(?,''),
    AdditionalReference2Field = NullIf(?,''),
    AdditionalReference2Code = NullIf(?,''),
    AdditionalReference3Field = NullIf(?,''),
    AdditionalReference3Code = NullIf(?,''),
    LabelRef1Text = NullIf(?,''),
    LabelRef1Field = NullIf(?,''),
    LabelRef2Text = NullIf(?,''),
    LabelRef2Field = NullIf(?,''),
    LabelRef3Text = NullIf(?,''),
    LabelRef3Field = NullIf(?,'')
where 
	SiteAccount_ID = ?
                            ";
            global::WeltaZo.Data.StatementParameters dm = new global::WeltaZo.Data.StatementParameters();
            dm.Add("@ShipperNumber", xpoProps.ShipperNumber);
            dm.Add("@TransactionMode", xpoProps.TransactionMode.ToString());
            dm.Add("@LabelFormat", xpoProps.LabelFormat.ToString());
            dm.Add("@ShipperReferenceField", xpoProps.ShipperReferenceField);
            dm.Add("@PurchaseOrderNumberReferenceField", xpoProps.PurchaseOrderNumberReferenceField);
            dm.Add("@AdditionalReference1Field", xpoProps.AdditionalReference1Field);
            dm.Add("@AdditionalReference1Code", xpoProps.AdditionalReference1Code);
            dm.Add("@AdditionalReference2Field", xpoProps.AdditionalReference2Field);
            dm.Add("@AdditionalReference2Code", xpoProps.AdditionalReference2Code);
            dm.Add("@AdditionalReference3Field", xpoProps.AdditionalReference3Field);
            dm.Add("@AdditionalReference3Code", xpoProps.AdditionalReference3Code);
            dm.Add("@LabelRef1Text", xpoProps.LabelRef1Text);
            dm.Add("@LabelRef1Field", xpoProps.LabelRef1Field);
            dm.Add("@LabelRef2Text", xpoProps.LabelRef2Text);
            dm.Add("@LabelRef2Field", xpoProps.LabelRef2Field);
            dm.Add("@LabelRef3Text", xpoProps.LabelRef3Text);
            dm.Add("@LabelRef3Field", xpoProps.LabelRef3Field);
            // Added last because the SiteAccount_ID placeholder is the last ? in the statement,
            // after all the SET values.
            dm.Add("@SiteAccountId", siteAccountId);

            global::WeltaZo.Data.Database.ExecuteNonQuery(Resources.DataSources.WeltaZo, query, dm, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Deletes the settings row for the account's site, account number and carrier
        /// abbreviation, using the T-SQL delete-with-join form. The rstSiteAccounts row is left in
        /// place, and nothing changes when no row matches.
        /// </summary>
        public static void DeleteAccountProperties(Account anAccount)
        {
            const string query =
@"
                            delete from rstSiteAccountXpo
                            from 
	                            rstSiteAccountXpo
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";
            global::WeltaZo.Data.StatementParameters dm = new global::WeltaZo.Data.StatementParameters();
            // Order matches the ? marks: SiteName, AccountNumber, then CarrierAbbreviation.
            dm.Add("@SiteName", anAccount.SiteName);
            dm.Add("@AccountNumber", anAccount.AccountNumber);
            dm.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            global::WeltaZo.Data.Database.ExecuteNonQuery(Resources.DataSources.WeltaZo, query, dm, true, IsolationLevel.Serializable);
        }
    }
}
