using System;
using System.Data;

using WeltaZo.Integration.Common.Reflection;
using StatementParameters = WeltaZo.Data.StatementParameters;
using WeltaZo.Integration.DataAccess;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Resources.Triggers;
using WeltaZo.Integration.Security.Cryptography;
#endif

namespace WeltaZo.Integration.Management.Core.Uhs
{
    internal sealed class Uhs
    {
        private Uhs()
        {
        }

        static Uhs()
        {
        }

        /// <summary>
        /// Reads the carrier-specific settings for one site account, matched on account number,
        /// site name and carrier abbreviation; when no row matches, a new empty properties object
        /// is returned instead of null.
        /// </summary>
        public static UhsAccountProperties GetAccountProperties(Account anAccount)
        {
            // The placeholders are positional, so parameters must be added in the order site
            // account number, site name, carrier abbreviation, matching the join conditions below;
            // the names given to Add do not bind them.
            string sql = @"select 
	[TransactionMode],
    [ShipperNumber],
    IsNull([SimpleRate],0) SimpleRate,
    [RefField1Code],
    [RefField1Field],
    [RefField2Code],
    [RefField2Field],
    [RefField3Code],
    [RefField3Field],
    [RefField4Code],
    [RefField4Field],
    [RefField5Code],
    [RefField5Field],
    [QVSubjectCode]
from 
	rstSiteAccounts 
	inner join rstSiteAccountUhs on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@AccountNumber", anAccount.AccountNumber);
            parameters.Add("@SiteName", anAccount.SiteName);
            parameters.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using (IDataReader reader = WeltaZo.Data.Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
            {

                // Only the first row is read; extra matches from the joins are ignored.
                if (reader.Read() == false)
                {
                    return new UhsAccountProperties();
                }

                UhsAccountProperties returnValue = new UhsAccountProperties
                {
                    TransactionMode = reader["TransactionMode"].ToString().ToEnum<AccountType>(AccountType.Prod),
                    ShipperNumber = reader["ShipperNumber"].ToString(),
                    SimpleRate = Convert.ToBoolean(reader["SimpleRate"]),
                    RefField1Code = reader["RefField1Code"].ToString(),
                    RefField1Field = reader["RefField1Field"].ToString(),
                    RefField2Code = reader["RefField2Code"].ToString(),
                    RefField2Field = reader["RefField2Field"].ToString(),
                    RefField3Code = reader["RefField3Code"].ToString(),
                    RefField3Field = reader["RefField3Field"].ToString(),
                    RefField4Code = reader["RefField4Code"].ToString(),
                    RefField4Field = reader["RefField4Field"].ToString(),
                    RefField5Code = reader["RefField5Code"].ToString(),
                    RefField5Field = reader["RefField5Field"].ToString(),
                    QVSubjectCode = reader["QVSubjectCode"].ToString()
                };

                return returnValue;
            }
        }

        /// <summary>
        /// Throws a not-found ManagementException when the site has no account with this number;
        /// any existing site account qualifies, with or without carrier settings.
        /// </summary>
        public static int GetId(string siteName, string accountNumber)
        {
            string sql = @"select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object result = WeltaZo.Data.Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (result == null || result == DBNull.Value)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Uhs Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }

            // Assumes the SiteAccountId column comes back as a boxed int; another numeric type
            // would fail this cast.
            return (int)result;
        }

        /// <summary>
        /// True only when the site account already has a row in rstSiteAccountUhs, which decides
        /// between update and insert on save.
        /// </summary>
        public static bool Exists(string siteName, string accountNumber)
        {
            string sql = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountUhs on SiteAccountId = SiteAccount_Id 
                                ";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);

            object result = WeltaZo.Data.Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (result == null || result == DBNull.Value)
            {
                return false;
            }

            return (int)result > 0;
        }

        /// <summary>
        /// Saves carrier settings for an existing site account; the site account itself must
        /// already exist or GetId throws before anything is written.
        /// </summary>
        public static void SaveAccount(Account anAccount)
        {
            if (!(anAccount.AccountProperties.Item is UhsAccountProperties))
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.UhsAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // GetId runs first so a missing site account fails before the existence check and
            // before any write.
            int siteAccountId = GetId(anAccount.SiteName, anAccount.AccountNumber);
            bool accountExists = Exists(anAccount.SiteName, anAccount.AccountNumber);

            // Interning makes every equal account number share one lock object within this
            // process, so concurrent saves of the same number are serialized here; this does not
            // cover other processes.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (accountExists)
                {
                    UpdateAccount(siteAccountId, anAccount);
                }
                else
                {
                    InsertAccount(siteAccountId, anAccount);
                }
            }
        }

        private static void InsertAccount(int siteAccountId, Account anAccount)
        {
            UhsAccountProperties accountProperties = anAccount.AccountProperties.Item as UhsAccountProperties;

            if (accountProperties == null)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.UhsAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Values are inserted as given, so empty strings are stored as empty strings, unlike
            // the update path, which turns them into NULL.
            string sql = @"insert into rstSiteAccountUhs
(
    SiteAccount_ID,
    TransactionMode,
    ShipperNumber,
    SimpleRate,
    RefField1Code,
    RefField1Field,
    RefField2Code,
    RefField2Field,
    RefField3Code,
    RefField3Field,
    RefField4Code,
    RefField4Field,
    RefField5Code,
    RefField5Field,
    QVSubjectCode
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
    ?
)
";
            StatementParameters parameters = new StatementParameters();
            // Order must follow the column list, starting with SiteAccount_ID.
            parameters.Add("@SiteAccountId", siteAccountId);
            parameters.Add("@TransactionMode", accountProperties.TransactionMode.ToString());
            parameters.Add("@ShipperNumber", accountProperties.ShipperNumber);
            parameters.Add("@SimpleRate", accountProperties.SimpleRate);
            parameters.Add("@RefField1Code", accountProperties.RefField1Code);
            parameters.Add("@RefField1Field", accountProperties.RefField1Field);
            parameters.Add("@RefField2Code", accountProperties.RefField2Code);
            parameters.Add("@RefField2Field", accountProperties.RefField2Field);
            parameters.Add("@RefField3Code", accountProperties.RefField3Code);
            parameters.Add("@RefField3Field", accountProperties.RefField3Field);
            parameters.Add("@RefField4Code", accountProperties.RefField4Code);
            parameters.Add("@RefField4Field", accountProperties.RefField4Field);
            parameters.Add("@RefField5Code", accountProperties.RefField5Code);
            parameters.Add("@RefField5Field", accountProperties.RefField5Field);
            parameters.Add("@QVSubjectCode", accountProperties.QVSubjectCode);

            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        private static void UpdateAccount(int siteAccountId, Account anAccount)
        {
            UhsAccountProperties accountProperties = anAccount.AccountProperties.Item as UhsAccountProperties;

            if (accountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.UhsAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // NullIf turns an empty string into NULL for every text field except TransactionMode.
            string sql = @"update rstSiteAccountUhs set 
    TransactionMode = ?,
    ShipperNumber = NullIf(?,''),
    SimpleRate = ?,
    RefField1Code = NullIf(?,''),
    RefField1Field = NullIf(?,''),
    RefField2Code = NullIf(?,''),
    RefField2Field = NullIf(?,''),
    RefField3Code = NullIf(?,''),
    RefField3Field = NullIf(?,''),
    RefField4Code = NullIf(?,''),
    RefField4Field = NullIf(?,''),
    RefField5Code = NullIf(?,''),
    RefField5Field = NullIf(?,''),
    QVSubjectCode = NullIf(?,'')
where 
	SiteAccount_ID = ?
                            ";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@TransactionMode", accountProperties.TransactionMode.ToString());
            parameters.Add("@ShipperNumber", accountProperties.ShipperNumber);
            parameters.Add("@SimpleRate", accountProperties.SimpleRate);
            parameters.Add("@RefField1Code", accountProperties.RefField1Code);
            parameters.Add("@RefField1Field", accountProperties.RefField1Field);
            parameters.Add("@RefField2Code", accountProperties.RefField2Code);
            parameters.Add("@RefField2Field", accountProperties.RefField2Field);
            parameters.Add("@RefField3Code", accountProperties.RefField3Code);
            parameters.Add("@RefField3Field", accountProperties.RefField3Field);
            parameters.Add("@RefField4Code", accountProperties.RefField4Code);
            parameters.Add("@RefField4Field", accountProperties.RefField4Field);
            parameters.Add("@RefField5Code", accountProperties.RefField5Code);
            parameters.Add("@RefField5Field", accountProperties.RefField5Field);
            parameters.Add("@QVSubjectCode", accountProperties.QVSubjectCode);
            // The key goes last because the where clause placeholder comes after all the set
            // placeholders.
            parameters.Add("@SiteAccountId", siteAccountId);

            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Removes only the carrier settings row; the site account row in rstSiteAccounts stays.
        /// </summary>
        public static void DeleteAccount(Account anAccount)
        {
            string sql = @"
                            delete from rstSiteAccountUhs
                            from 
	                            rstSiteAccountUhs
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";
            StatementParameters parameters = new StatementParameters();
            // Positional order must follow the query: site name, account number, carrier
            // abbreviation.
            parameters.Add("@DelSiteName", anAccount.SiteName);
            parameters.Add("@DelAccountNumber", anAccount.AccountNumber);
            parameters.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.Serializable);
        }
    }
}
