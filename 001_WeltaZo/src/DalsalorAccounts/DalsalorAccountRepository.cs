/*
 * Reads and writes DALSALOR carrier account data in the WeltaZo database. That data is name/value
 * properties kept in four tables (mailbox system, mailbox shipper, sequence system, sequence
 * shipper), one row per account in rstSiteAccountDalsalor joined to rstSites and rstSiteAccounts,
 * sequence numbers, mailbox credentials and a single-letter commission status.
 * GetDalsalorAccountProperties first reads the account row, then uses that row's shipper number to
 * merge all four property sources into one dictionary. It turns the status letter into a word and
 * attaches the merged pairs as a property bag. SaveDalsalorAccount resolves the site account id
 * before it inserts or updates, so the site account must already exist. The status letter changes
 * in several places: ApplyConfiguration turns 'P' or null into 'A', UpdateCommissionStatus never
 * touches 'M' rows, and ResetCommission sets every row to 'R'.
 */
using Bx;
using WeltaZo.Data;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace DalsalorAccounts
{
    /// <summary>
    /// Holds only static members and no fields, so nothing is shared between calls except the
    /// database. Most methods open and dispose their own connection or reader; ResetCommission is
    /// the one place where several writes share a transaction.
    /// </summary>
    internal sealed class DalsalorAccountRepository
    {
        /// <summary>
        /// Builds a new dictionary from every Prop_Name/Prop_Value row in DALSALOR_MAILBOX_SYSTEM.
        /// An empty table gives an empty dictionary. Dictionary.Add throws ArgumentException when
        /// two rows share a name, so names must be unique in the table.
        /// </summary>
        public static Dictionary<string, string> GetMailboxSystemProperties()
        {
            var results = new Dictionary<string, string>();
            var query = @"
                            select
                                [Prop_Name],
                                [Prop_Value]
                            from
                                [DALSALOR_MAILBOX_SYSTEM];";
            var parms = new StatementParameters();
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, query, parms))
            {
                while (reader.Read())
                {
                    var name = reader.GetString(0);
                    var value = reader.GetString(1);
                    results.Add(name, value);
                }
            }
            return results;
        }
        /// <summary>
        /// Runs the same query as GetMailboxSystemProperties but adds into the caller's dictionary,
        /// which lets GetAllDalsalorData merge several tables into one. If a name is already
        /// present, Add throws partway through, and the pairs added before that point stay in the
        /// dictionary.
        /// </summary>
        public static void LoadMailboxSystemProperties(Dictionary<string, string> properties)
        {
            var query = @"
                            select
                                [Prop_Name],
                                [Prop_Value]
                            from
                                [DALSALOR_MAILBOX_SYSTEM];";
            var parms = new StatementParameters();
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, query, parms))
            {
                while (reader.Read())
                {
                    var name = reader.GetString(0);
                    var value = reader.GetString(1);
                    properties.Add(name, value);
                }
            }
        }
        /// <summary>
        /// Same read as the system version, narrowed to one shipper through the single ? marker. A
        /// shipper with no rows yields an empty dictionary rather than an error.
        /// </summary>
        public static Dictionary<string, string> GetMailboxShipperProperties(string shipperNumber)
        {
            var results = new Dictionary<string, string>();
            var query = @"
                            select
                                [Prop_Name],
                                [Prop_Value]
                            from
                                [DALSALOR_MAILBOX_SHIPPER]
                            where
                                [SHIPPER_NUM] = ?;";
            var parms = new StatementParameters();
            parms.Add("@SHIPPER_NUM", shipperNumber);
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, query, parms))
            {
                while (reader.Read())
                {
                    var name = reader.GetString(0);
                    var value = reader.GetString(1);
                    results.Add(name, value);
                }
            }
            return results;
        }
        /// <summary>
        /// Caller-supplied counterpart of GetMailboxShipperProperties. Any name already in
        /// properties, for example one loaded from the system table, makes Add throw.
        /// </summary>
        public static void LoadMailboxShipperProperties(Dictionary<string, string> properties, string shipperNumber)
        {
            var query = @"
                            select
                                [Prop_Name],
                                [Prop_Value]
                            from
                                [DALSALOR_MAILBOX_SHIPPER]
                            where
                                [SHIPPER_NUM] = ?;";
            var parms = new StatementParameters();
            parms.Add("@SHIPPER_NUM", shipperNumber);
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, query, parms))
            {
                while (reader.Read())
                {
                    var name = reader.GetString(0);
                    var value = reader.GetString(1);
                    properties.Add(name, value);
                }
            }
        }
        /// <summary>
        /// Uses select *, so columns 1 and 2 must remain the name and value columns of
        /// DALSALOR_SEQUENCE_SHIPPER; column 0 is skipped.
        /// </summary>
        public static Dictionary<string, string> GetSequenceShipperProperties(string shipperNumber)
        {
            // Reads through its own DatabaseClient. The nested using blocks dispose the reader
            // first and the client after it.
            var result = new Dictionary<string, string>();
            var query = @"
                        select
                            *
                        from DALSALOR_SEQUENCE_SHIPPER
                        where
                            SHIPPER_NUM = @SHIPPER_NUM";
            var parms = new StatementParameters();
            parms.Add("@SHIPPER_NUM", shipperNumber);
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = db.ExecuteReader(query, parms))
                {
                    while (reader.Read())
                    {
                        var name = reader.GetString(1);
                        var value = reader.GetString(2);
                        result.Add(name, value);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Merging counterpart of GetSequenceShipperProperties; it must keep the same column
        /// positions as that method.
        /// </summary>
        public static void LoadSequenceShipperProperties(Dictionary<string, string> properties, string shipperNumber)
        {
            var query = @"
                        select
                            *
                        from DALSALOR_SEQUENCE_SHIPPER
                        where
                            SHIPPER_NUM = @SHIPPER_NUM";
            var parms = new StatementParameters();
            parms.Add("@SHIPPER_NUM", shipperNumber);
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = db.ExecuteReader(query, parms))
                {
                    while (reader.Read())
                    {
                        // Positions 1 and 2 match GetSequenceShipperProperties, so a change to the
                        // column order of DALSALOR_SEQUENCE_SHIPPER must update both methods
                        // together.
                        var name = reader.GetString(1);
                        var value = reader.GetString(2);
                        properties.Add(name, value);
                    }
                }
            }
        }
        /// <summary>
        /// Uses select *, so the name and value must remain the first two columns of
        /// DALSALOR_SEQUENCE_SYSTEM.
        /// </summary>
        public static Dictionary<string, string> GetSequenceSystemProperties()
        {
            var result = new Dictionary<string, string>();
            var query = @"
                        select
                            *
                        from DALSALOR_SEQUENCE_SYSTEM";
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = db.ExecuteReader(query, new StatementParameters()))
                {
                    while (reader.Read())
                    {
                        var name = reader.GetString(0);
                        var value = reader.GetString(1);
                        result.Add(name, value);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Merging counterpart of GetSequenceSystemProperties. A name already loaded from the
        /// mailbox tables makes Add throw.
        /// </summary>
        public static void LoadSequenceSystemProperties(Dictionary<string, string> properties)
        {
            var query = @"
                        select
                            *
                        from DALSALOR_SEQUENCE_SYSTEM";
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = db.ExecuteReader(query, new StatementParameters()))
                {
                    while (reader.Read())
                    {
                        // Positions 0 and 1 must match GetSequenceSystemProperties. The system
                        // table has no leading column to skip, unlike the shipper table.
                        var name = reader.GetString(0);
                        var value = reader.GetString(1);
                        properties.Add(name, value);
                    }
                }
            }
        }
        /// <summary>
        /// Fills a DalsalorAccountProperties from the joined site, site-account and DALSALOR rows
        /// for one site name and account number. If no row matches, the object comes back as
        /// constructed, with no field set from the reader; the caller still passes its
        /// ShipperNumber on.
        /// </summary>
        static DalsalorAccountProperties ReadAccountProperties(string siteName, string accountNumber)
        {
            var result = new DalsalorAccountProperties();
            // All three inner joins must match, so an account with no rstSiteAccountDALSALOR row
            // returns nothing. The site and account filters sit in the first join's ON clause.
            var query = @"select * from  rstSites (nolock) t1 inner join rstSiteAccounts (nolock) t2 on t1.SiteID = t2.Site_ID and t1.SiteName = @SiteName and AccountNumber = @AccountNumber inner join rstSiteAccountDALSALOR (nolock) t3 on t2.SiteAccountID = t3.SiteAccount_ID;";
            var parms = new StatementParameters();
            parms.Add("@SiteName", siteName);
            parms.Add("@AccountNumber", accountNumber);
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = db.ExecuteReader(query, parms))
                {
                    // Only the first row is read. A second matching row, if any, is ignored.
                    if (reader.Read())
                    {
                        // Columns are read by name, so the select * column order doesn't matter
                        // here. A database NULL turns into an empty string through
                        // DBNull.ToString.
                        result.ShipperNumber = reader["ShipperNumber"].ToString();
                        result.CommissionStatus = reader["CommissionStatus"].ToString();
                        result.BookNumberCurrent = reader["BookNumberCurrent"].ToString();
                        result.PageNumberCurrent = reader["PageNumberCurrent"].ToString();
                        result.SurePostSeqRefreshCount = reader["SurePostSeqRefreshCount"].ToString();
                        result.UmiSeqRefreshCount = reader["UmiSeqRefreshCount"].ToString();
                        // The two consolidation columns are the only ones turned into enums. Each
                        // goes through ShipmentHelpers.ParseEnum with 0 as its second argument;
                        // every other column is kept as text.
                        result.CwtConsolidationMode = App.Shipping.Support.ShipmentHelpers.ParseEnum<CwtConsolidationMode>(reader["CwtConsolidationMode"], 0);
                        result.CwtConsolidationType = App.Shipping.Support.ShipmentHelpers.ParseEnum<CwtConsolidationType>(reader["CwtConsolidationType"], 0);
                        result.LabelRef1Text = reader["LabelRef1Text"].ToString();
                        result.LabelRef1Field = reader["LabelRef1Field"].ToString();
                        result.LabelRef2Text = reader["LabelRef2Text"].ToString();
                        result.LabelRef2Field = reader["LabelRef2Field"].ToString();
                        result.LabelRef3Text = reader["LabelRef3Text"].ToString();
                        result.LabelRef3Field = reader["LabelRef3Field"].ToString();
                        result.QuantumViewSubjectCode = reader["QuantumViewSubjectCode"].ToString();
                        result.RefType1 = reader["RefType1"].ToString();
                        result.RefField1 = reader["RefField1"].ToString();
                        result.RefType2 = reader["RefType2"].ToString();
                        result.RefField2 = reader["RefField2"].ToString();
                        result.RefType3 = reader["RefType3"].ToString();
                        result.RefField3 = reader["RefField3"].ToString();
                        result.RefType4 = reader["RefType4"].ToString();
                        result.RefField4 = reader["RefField4"].ToString();
                        result.RefType5 = reader["RefType5"].ToString();
                        result.RefField5 = reader["RefField5"].ToString();
                        result.RefType6 = reader["RefType6"].ToString();
                        result.RefField6 = reader["RefField6"].ToString();
                        result.RefType7 = reader["RefType7"].ToString();
                        result.RefField7 = reader["RefField7"].ToString();
                    }
                }
            }
            return result;
        }
        public static string GetPublishedRatesYear()
        {
            // The year comes from the DALSALOR published-rate row that has no expiration date, taking
            // only the first row returned. An effective date in December counts toward the
            // following year, so a date of 2023-12-15 yields "2024" and 2024-01-02 yields "2024".
            var query = @"
select top 1 
    case 
        when datepart(m,rstPubRates.EffectiveDate ) = 12  then cast(datepart(year,dateadd(year,1,rstPubRates.EffectiveDate)) as varchar(4))
        else cast(datepart(year,rstPubRates.EffectiveDate) as varchar(4))
    end  as PropertyValue
from 
    rstPubRates 
    inner join rstCarrierServices on CarrierServiceId = CarrierService_Id
    inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = 'DALSALOR'
where     
    rstPubRates.ExpirationDate is null
";
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                return db.ExecuteScalar(query, new StatementParameters()).ToString();
            }
        }
        /// <summary>
        /// Merges the four property sources for one shipper into a single SerializableDictionary.
        /// It can be returned as a Dictionary&lt;string, string&gt; because it is passed to methods
        /// that take that type.
        /// </summary>
        public static Dictionary<string, string> GetAllDalsalorData(string shipperNumber)
        {
            var allData = new SerializableDictionary<string, string>();
            // Load order is mailbox system, mailbox shipper, sequence system, sequence shipper.
            // Because every step uses Add, a name that appears in more than one source throws
            // instead of being overwritten; names must therefore be unique across all four tables.
            LoadMailboxSystemProperties(allData);
            LoadMailboxShipperProperties(allData, shipperNumber);
            LoadSequenceSystemProperties(allData);
            LoadSequenceShipperProperties(allData, shipperNumber);
            return allData;
        }
        /// <summary>
        /// Chains the account read, the property merge and the status translation. The stored
        /// status letter is replaced by a word, for example "A" becomes "Child", so the
        /// CommissionStatus returned is no longer the raw column value.
        /// </summary>
        public static DalsalorAccountProperties GetDalsalorAccountProperties(string siteName, string accountNumber)
        {
            var result = ReadAccountProperties(siteName, accountNumber);
            // The shipper number comes from the account row just read, so a site or account with
            // no match looks up properties for whatever ShipperNumber the empty object holds.
            var allData = GetAllDalsalorData(result.ShipperNumber);
            // A missing or empty DalsalorVersion is treated as "DalsalorReady".
            result.CommissionStatus = DescribeCommissionStatus(NormalizeVersion(at.CommonExtensions.GetValueOrDefault(allData, "DalsalorVersion", null)), result.CommissionStatus);
            // The bag holds every merged pair, including the DalsalorVersion entry used just
            // above.
            result.DalsalorPropertiesBag = ToBagProperties(allData);
            return result;
        }
        /// <summary>
        /// Produces one DalsalorBagProperty per pair, in the dictionary's enumeration order. An
        /// empty dictionary gives an empty array.
        /// </summary>
        static DalsalorBagProperty[] ToBagProperties(Dictionary<string, string> dalsalorData)
        {
            return dalsalorData.Select(x => new DalsalorBagProperty
            {
                DalsalorPropertyName = x.Key,
                DalsalorPropertyValue = x.Value
            }).ToArray();
        }
        /// <summary>
        /// Uses only the account's SiteName and AccountNumber; the rest of the Account isn't read.
        /// </summary>
        public static DalsalorAccountProperties GetDalsalorAccountProperties(Account anAccount)
        {
            return GetDalsalorAccountProperties(anAccount.SiteName, anAccount.AccountNumber);
        }
        /// <summary>
        /// Reads the SurePostCurrentSeqNum entry of DALSALOR_SEQUENCE_SHIPPER for one shipper as a
        /// single scalar.
        /// </summary>
        public static string GetSurePostCurrentSequence(string shipperNumber)
        {
            var query =
                "select SEQ_VALUE from DALSALOR_SEQUENCE_SHIPPER (nolock) where SHIPPER_NUM=@shipperNum and SEQ_NAME='SurePostCurrentSeqNum'";
            var parms = new StatementParameters();
            parms.Add("@shipperNum", shipperNumber);
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                var result = db.ExecuteScalar(query, parms);
                // When DatabaseClient.IsNull reports the scalar as null, an empty string is
                // returned instead of calling ToString, so callers must handle "" as no sequence.
                if (DatabaseClient.IsNull(result)) return string.Empty;
                return result.ToString();
            }
        }
        /// <summary>
        /// Same shape as GetSurePostCurrentSequence, but for the CurrentSeqNum entry.
        /// </summary>
        public static string GetCurrentSequence(string shipperNumber)
        {
            var query =
                "select SEQ_VALUE from DALSALOR_SEQUENCE_SHIPPER (nolock) where SHIPPER_NUM=@shipperNum and SEQ_NAME='CurrentSeqNum'";
            var parms = new StatementParameters();
            parms.Add("@shipperNum", shipperNumber);
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                var result = db.ExecuteScalar(query, parms);
                if (DatabaseClient.IsNull(result)) return string.Empty;
                return result.ToString();
            }
        }
        /// <summary>
        /// The UMICN22CurrentSeqNum sequence lives in the system table, so it needs no shipper
        /// number, and null is passed in place of a parameter set.
        /// </summary>
        public static string GetUmiCurrentSequence()
        {
            var query =
                "select SEQ_VALUE from DALSALOR_SEQUENCE_SYSTEM (nolock) where SEQ_NAME='UMICN22CurrentSeqNum'";
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                var result = db.ExecuteScalar(query, null);
                if (DatabaseClient.IsNull(result)) return string.Empty;
                return result.ToString();
            }
        }
        /// <summary>
        /// Writes one mailbox system property through the pelreto_SetDalsalorMailboxSystemProperty
        /// procedure. ApplyConfiguration and ResetCommission call the same procedure directly.
        /// </summary>
        public static void SetMailboxSystemProperty(string property, string value)
        {
            var parms = new StatementParameters();
            parms.Add("@propName", property);
            parms.Add("@propValue", value);
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQueryProcedure("pelreto_SetDalsalorMailboxSystemProperty", parms);
            }
        }
        /// <summary>
        /// Hands the message to pelreto_SetDalsalorWwvImportComplete; nothing is read back.
        /// </summary>
        public static void SetWwvImportComplete(string message)
        {
            var parms = new StatementParameters();
            parms.Add("@message", message);
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQueryProcedure("pelreto_SetDalsalorWwvImportComplete", parms);
            }
        }
        /// <summary>
        /// Writes one shipper-scoped mailbox property through a stored procedure; SetTestMode and
        /// ApplyConfiguration both depend on it.
        /// </summary>
        public static void SetMailboxShipperProperty(string shipperNumber, string property, string value)
        {
            var parms = new StatementParameters();
            parms.Add("@shipperNumber", shipperNumber);
            parms.Add("@propName", property);
            parms.Add("@propValue", value);
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQueryProcedure("pelreto_SetDalsalorMailboxShipperProperty", parms);
            }
        }
        /// <summary>
        /// Sets the status letter for one site account, running serializably. It returns without
        /// writing when the account, its site name, its account number or the status code is null
        /// or empty.
        /// </summary>
        public static void UpdateCommissionStatus(AccountIdentifier account, string statusCode)
        {
            if (account == null) return;
            if (string.IsNullOrEmpty(account.SiteName) || string.IsNullOrEmpty(account.SiteAccountNumber)) return;
            if (string.IsNullOrEmpty(statusCode)) return;
            // The CommissionStatus <> 'M' condition means a master account is never changed here;
            // for that row the update matches nothing and no error is raised. The three ? markers
            // bind in the Add order below: status, site name, account number.
            var query = @"update rstSiteAccountDalsalor set
    CommissionStatus = ?
from
    rstSites
    inner join rstSiteAccounts on SiteId = Site_Id
    inner join rstSiteAccountDALSALOR on SiteAccountID = SiteAccount_ID
where
    CommissionStatus <> 'M' and 
    SiteName = ? and
    AccountNumber = ?
;";
            var parms = new StatementParameters();
            parms.Add("@commissionStatus", statusCode);
            parms.Add("@siteName", account.SiteName);
            parms.Add("@accountNumber", account.SiteAccountNumber);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parms, true, IsolationLevel.Serializable);
        }
        /// <summary>
        /// Sets the shipper's lwsTestMode mailbox property, writing "070" when status is true and
        /// "000" when it is false.
        /// </summary>
        public static void SetTestMode(string shipperNumber, bool status)
        {
            SetMailboxShipperProperty(shipperNumber, "lwsTestMode", status ? "070" : "000");
        }
        /// <summary>
        /// Finds the rstSiteAccounts id for a site name and account number. It does not require a
        /// DALSALOR row, which is why SaveDalsalorAccount can use it before an insert.
        /// </summary>
        public static int GetSiteAccountId(string siteName, string accountNumber)
        {
            var query =
                "select SiteAccountId from rstSiteAccounts inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";
            var parms = new StatementParameters();
            parms.Add("@SiteName", siteName);
            parms.Add("@AccountNumber", accountNumber);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parms);
            // With no match, the call throws a ManagementException carrying the NotFound message
            // and number, instead of returning a sentinel id.
            if (result == null || result == DBNull.Value)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "DALSALOR Account"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
            }
            // The unboxing cast needs the SiteAccountId column to come back as an int.
            return (int)result;
        }
        /// <summary>
        /// True only when the site, the site account and its rstSiteAccountDALSALOR row all join. A
        /// site account with no DALSALOR row returns false.
        /// </summary>
        public static bool DalsalorAccountExists(string siteName, string accountNumber)
        {
            var query = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteId= Site_Id and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountDALSALOR on SiteAccountId = SiteAccount_Id 
                                ";
            var parms = new StatementParameters();
            parms.Add("@SiteName", siteName);
            parms.Add("@AccountNumber", accountNumber);
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parms);
            // count(1) with no GROUP BY returns one row even when nothing joins, so the normal
            // no-match path is the count of 0 below.
            if (result == null || result == DBNull.Value)
            {
                return false;
            }
            return (int)result > 0;
        }
        /// <summary>
        /// Inserts or updates the DALSALOR row for an existing site account, picking the path by
        /// whether that row already exists.
        /// </summary>
        public static void SaveDalsalorAccount(Account anAccount)
        {
            // The properties item must be a DalsalorAccountProperties; anything else, including null,
            // is rejected before any database read.
            if (!(anAccount.AccountProperties.Item is DalsalorAccountProperties))
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
                        "Account.AccountProperties.DalsalorAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            // GetSiteAccountId runs first, so an unknown site or account number throws NotFound
            // before anything is written.
            var siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);
            var accountExists = DalsalorAccountExists(anAccount.SiteName, anAccount.AccountNumber);
            // Interning makes equal account-number strings share one lock object, so saves for the
            // same account number within this process run one at a time. AccountNumber must not be
            // null, because lock on null throws.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (accountExists)
                {
                    UpdateDalsalorAccount(siteAccountId, anAccount);
                }
                else
                {
                    InsertDalsalorAccount(siteAccountId, anAccount);
                }
            }
        }
        /// <summary>
        /// Writes a new rstSiteAccountDalsalor row keyed by siteAccountId, serializably. The type
        /// check repeats the one in SaveDalsalorAccount, so the method can also be reached with a
        /// bad item and still fail with the same Required message.
        /// </summary>
        static void InsertDalsalorAccount(int siteAccountId, Account anAccount)
        {
            var dalsalorAccountProperties = anAccount.AccountProperties.Item as DalsalorAccountProperties;
            if (dalsalorAccountProperties == null)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
                        "Account.AccountProperties.DalsalorAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            // Empty strings are stored as given; unlike the update, there is no NullIf.
            // CommissionStatus isn't in the column list, so a new row starts with whatever the
            // table supplies for it.
            var insert = @"
                            insert into rstSiteAccountDalsalor
                            (
                                SiteAccount_ID,
                                ShipperNumber,
                                BookNumberCurrent,
                                PageNumberCurrent,
                                RefType1,
                                RefField1,
                                RefType2,
                                RefField2,
                                RefType3,
                                RefField3,
                                RefType4,
                                RefField4,
                                RefType5,
                                RefField5,
                                RefType6,
                                RefField6,
                                RefType7,
                                RefField7,
                                CwtConsolidationMode,
                                CwtConsolidationType,
                                SurePostSeqRefreshCount,
                                QuantumViewSubjectCode,
                                LabelRef1Text,
                                LabelRef1Field,
                                LabelRef2Text,
                                LabelRef2Field,
                                LabelRef3Text,
                                LabelRef3Field,
                                UmiSeqRefreshCount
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
            // Each Add lines up with the column in the same position in the insert list,
            // SiteAccount_ID first and UmiSeqRefreshCount last. Adding, removing or moving a
            // column means moving its Add to the same place.
            var parms = new StatementParameters();
            parms.Add("@SiteAccountId", siteAccountId);
            parms.Add("@ShipperNumber", dalsalorAccountProperties.ShipperNumber);
            parms.Add("@BookNumberCurrent", dalsalorAccountProperties.BookNumberCurrent);
            parms.Add("@PageNumberCurrent", dalsalorAccountProperties.PageNumberCurrent);
            parms.Add("@RefType1", dalsalorAccountProperties.RefType1);
            parms.Add("@RefField1", dalsalorAccountProperties.RefField1);
            parms.Add("@RefType2", dalsalorAccountProperties.RefType2);
            parms.Add("@RefField2", dalsalorAccountProperties.RefField2);
            parms.Add("@RefType3", dalsalorAccountProperties.RefType3);
            parms.Add("@RefField3", dalsalorAccountProperties.RefField3);
            parms.Add("@RefType4", dalsalorAccountProperties.RefType4);
            parms.Add("@RefField4", dalsalorAccountProperties.RefField4);
            parms.Add("@RefType5", dalsalorAccountProperties.RefType5);
            parms.Add("@RefField5", dalsalorAccountProperties.RefField5);
            parms.Add("@RefType6", dalsalorAccountProperties.RefType6);
            parms.Add("@RefField6", dalsalorAccountProperties.RefField6);
            parms.Add("@RefType7", dalsalorAccountProperties.RefType7);
            parms.Add("@RefField7", dalsalorAccountProperties.RefField7);
            parms.Add("@CwtConsolidationMode", dalsalorAccountProperties.CwtConsolidationMode);
            parms.Add("@CwtConsolidationType", dalsalorAccountProperties.CwtConsolidationType);
            parms.Add("@SurePostSeqRefreshCount", dalsalorAccountProperties.SurePostSeqRefreshCount);
            parms.Add("QuantumViewSubjectCode", dalsalorAccountProperties.QuantumViewSubjectCode);
            parms.Add("@LabelRef1Text", dalsalorAccountProperties.LabelRef1Text);
            parms.Add("@LabelRef1Field", dalsalorAccountProperties.LabelRef1Field);
            parms.Add("@LabelRef2Text", dalsalorAccountProperties.LabelRef2Text);
            parms.Add("@LabelRef2Field", dalsalorAccountProperties.LabelRef2Field);
            parms.Add("@LabelRef3Text", dalsalorAccountProperties.LabelRef3Text);
            parms.Add("@LabelRef3Field", dalsalorAccountProperties.LabelRef3Field);
            parms.Add("@UmiSeqRefreshCount", dalsalorAccountProperties.UmiSeqRefreshCount);
            Database.ExecuteNonQuery(DataSources.WeltaZo, insert, parms, true, IsolationLevel.Serializable);
        }
        /// <summary>
        /// Overwrites the DALSALOR row for siteAccountId from the account's properties,
        /// serializably. CommissionStatus isn't touched, so status changes go only through the
        /// dedicated commission methods.
        /// </summary>
        static void UpdateDalsalorAccount(int siteAccountId, Account anAccount)
        {
            var dalsalorAccountProperties = anAccount.AccountProperties.Item as DalsalorAccountProperties;
            if (dalsalorAccountProperties == null)
            {
                throw new ManagementException(
                    MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
                        "Account.AccountProperties.DalsalorAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            // NullIf(?,'') stores NULL for an empty string, so an empty field clears the column.
            // BookNumberCurrent and PageNumberCurrent also go through coalesce, so an empty value
            // keeps what is stored: a stored book "12" stays "12" when "" is sent. The
            // consolidation and refresh-count columns take the value as passed.
            var update = @"
                            update rstSiteAccountDalsalor set 
                                ShipperNumber = NullIf(?,''),
                                BookNumberCurrent = coalesce(NullIf(?,''),BookNumberCurrent),
                                PageNumberCurrent = coalesce(NullIf(?,''),PageNumberCurrent),
                                QuantumViewSubjectCode = NullIf(?,''),
                                RefType1 = NullIf(?,''),
                                RefField1 = NullIf(?,''),
                                RefType2 = NullIf(?,''),
                                RefField2 = NullIf(?,''),
                                RefType3 = NullIf(?,''),
                                RefField3 = NullIf(?,''),
                                RefType4 = NullIf(?,''),
                                RefField4 = NullIf(?,''),
                                RefType5 = NullIf(?,''),
                                RefField5 = NullIf(?,''),
                                RefType6 = NullIf(?,''),
                                RefField6 = NullIf(?,''),
                                RefType7 = NullIf(?,''),
                                RefField7 = NullIf(?,''),
                                CwtConsolidationMode = ?,
                                CwtConsolidationType = ?,
                                SurePostSeqRefreshCount = ?,
                                LabelRef1Text = NullIf(?,''),
                                LabelRef1Field = NullIf(?,''),
                                LabelRef2Text = NullIf(?,''),
                                LabelRef2Field = NullIf(?,''),
                                LabelRef3Text = NullIf(?,''),
                                LabelRef3Field = NullIf(?,''),
                                UmiSeqRefreshCount = ?
                            where 
	                            SiteAccount_ID = ?
                            ";
            // The Add order must follow the SET list, which differs from the insert order.
            // QuantumViewSubjectCode comes fourth here rather than after SurePostSeqRefreshCount.
            var parms = new StatementParameters();
            parms.Add("@ShipperNumber", dalsalorAccountProperties.ShipperNumber);
            parms.Add("@BookNumberCurrent", dalsalorAccountProperties.BookNumberCurrent);
            parms.Add("@PageNumberCurrent", dalsalorAccountProperties.PageNumberCurrent);
            parms.Add("@QuantumViewSubjectCode", dalsalorAccountProperties.QuantumViewSubjectCode);
            parms.Add("@RefType1", dalsalorAccountProperties.RefType1);
            parms.Add("@RefField1", dalsalorAccountProperties.RefField1);
            parms.Add("@RefType2", dalsalorAccountProperties.RefType2);
            parms.Add("@RefField2", dalsalorAccountProperties.RefField2);
            parms.Add("@RefType3", dalsalorAccountProperties.RefType3);
            parms.Add("@RefField3", dalsalorAccountProperties.RefField3);
            parms.Add("@RefType4", dalsalorAccountProperties.RefType4);
            parms.Add("@RefField4", dalsalorAccountProperties.RefField4);
            parms.Add("@RefType5", dalsalorAccountProperties.RefType5);
            parms.Add("@RefField5", dalsalorAccountProperties.RefField5);
            parms.Add("@RefType6", dalsalorAccountProperties.RefType6);
            parms.Add("@RefField6", dalsalorAccountProperties.RefField6);
            parms.Add("@RefType7", dalsalorAccountProperties.RefType7);
            parms.Add("@RefField7", dalsalorAccountProperties.RefField7);
            parms.Add("@CwtConsolidationMode", dalsalorAccountProperties.CwtConsolidationMode);
            parms.Add("@CwtConsolidationType", dalsalorAccountProperties.CwtConsolidationType);
            parms.Add("@SurePostSeqRefreshCount", dalsalorAccountProperties.SurePostSeqRefreshCount);
            parms.Add("@LabelRef1Text", dalsalorAccountProperties.LabelRef1Text);
            parms.Add("@LabelRef1Field", dalsalorAccountProperties.LabelRef1Field);
            parms.Add("@LabelRef2Text", dalsalorAccountProperties.LabelRef2Text);
            parms.Add("@LabelRef2Field", dalsalorAccountProperties.LabelRef2Field);
            parms.Add("@LabelRef3Text", dalsalorAccountProperties.LabelRef3Text);
            parms.Add("@LabelRef3Field", dalsalorAccountProperties.LabelRef3Field);
            parms.Add("@UmiSeqRefreshCount", dalsalorAccountProperties.UmiSeqRefreshCount);
            // Added last because the WHERE marker comes after every SET marker.
            parms.Add("@SiteAccountId", siteAccountId);
            Database.ExecuteNonQuery(DataSources.WeltaZo, update, parms, true, IsolationLevel.Serializable);
        }
        /// <summary>
        /// Removes the DALSALOR row for a site name and account number, running serializably. The
        /// site must also be linked through rstSiteCarriers to a carrier whose abbreviation equals
        /// the account's CarrierAbbreviation, or nothing is deleted.
        /// </summary>
        public static void DeleteDalsalorAccount(Account anAccount)
        {
            // The three markers bind in the Add order below: site name, account number, carrier
            // abbreviation. The parameter names carry a Del prefix, but the order is what the
            // markers follow.
            var delete = @"
                            delete from rstSiteAccountDalsalor
                            from 
	                            rstSiteAccountDalsalor
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";
            var parms = new StatementParameters();
            parms.Add("@DelSiteName", anAccount.SiteName);
            parms.Add("@DelAccountNumber", anAccount.AccountNumber);
            parms.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);
            Database.ExecuteNonQuery(DataSources.WeltaZo, delete, parms, true, IsolationLevel.Serializable);
        }
        static string NormalizeVersion(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                return "DalsalorReady";
            }
            return version;
        }
        /// <summary>
        /// Reports whether any site account, on any site, has the 'M' commission status. It looks
        /// only at the status, not at a particular site or shipper.
        /// </summary>
        public static bool HasMasterAccount()
        {
            var query = @"
                            select 
	                            count(1)
                            from 
	                            rstSiteAccounts
                                inner join rstSiteAccountDALSALOR on SiteAccount_id = siteAccountid
                            where CommissionStatus = ?
                            ";
            var parms = new StatementParameters();
            parms.Add("@CommissionStatus", "M");
            object result = Database.ExecuteScalar(DataSources.WeltaZo, query, parms);
            // Database.IsNull guards the scalar before the int cast. The count itself still gives
            // a row when nothing matches, and that case ends as 0 > 0, which is false.
            if (Database.IsNull(result))
            {
                return false;
            }
            return (int)result > 0;
        }
        /// <summary>
        /// Writes host configuration into the mailbox tables, then updates the commission status of
        /// the configured account number. Each property opens its own connection and procedure call
        /// with no shared transaction, so a failure partway leaves the earlier properties written.
        /// </summary>
        public static void ApplyConfiguration(ajy.HostConfiguration configInfo)
        {
            // A null or empty SystemProperties skips this loop and goes straight on.
            if (configInfo?.SystemProperties != null && configInfo.SystemProperties.Count > 0)
            {
                foreach (var prop in configInfo.SystemProperties)
                {
                    var parms = new StatementParameters();
                    parms.Add("@propName", prop.Key);
                    parms.Add("@propValue", prop.Value);
                    using (var db = new DatabaseClient(DataSources.WeltaZo))
                    {
                        db.ExecuteNonQueryProcedure("pelreto_SetDalsalorMailboxSystemProperty", parms);
                    }
                }
            }
            // Shipper properties are keyed by configInfo.AccountNumber, which is bound as it stands even when
            // null.
            if (configInfo?.ShipperProperties != null && configInfo.ShipperProperties.Count > 0)
            {
                foreach (var prop in configInfo.ShipperProperties)
                {
                    var parms = new StatementParameters();
                    parms.Add("@shipperNumber", configInfo.AccountNumber);
                    parms.Add("@propName", prop.Key);
                    parms.Add("@propValue", prop.Value);
                    using (var db = new DatabaseClient(DataSources.WeltaZo))
                    {
                        db.ExecuteNonQueryProcedure("pelreto_SetDalsalorMailboxShipperProperty", parms);
                    }
                }
            }
            // NullIf(CommissionStatus, 'P') is null when the status is 'P' or already NULL, and
            // then 'A' is written; any other value is written back unchanged. So 'P' becomes 'A',
            // NULL becomes 'A', and 'M' or 'R' stay as they are. Only AccountNumber is matched, so
            // every site with that account number is affected.
            var query = @"
update rstSiteAccountDALSALOR
set CommissionStatus = case when NullIf(CommissionStatus, 'P') is null then 'A' else CommissionStatus end
from rstSiteAccountDALSALOR
inner join rstSiteAccounts on SiteAccount_id = siteAccountId
where AccountNumber = ?";
            var parms2 = new StatementParameters();
            // A null AccountNumber is bound as an empty string here, unlike the shipper loop
            // above. The update then matches only accounts whose number is empty.
            parms2.Add("@AccountNumber", configInfo.AccountNumber ?? string.Empty);
            Database.ExecuteNonQuery(DataSources.WeltaZo, query, parms2);
        }
        static int ToTriState(bool? property)
        {
            if (property.HasValue)
            {
                return property.Value ? 1 : 0;
            }
            return -1;
        }
        /// <summary>
        /// Returns the mailboxID and mailboxPassword system properties through out parameters. Both
        /// start as empty strings and stay empty if no row is read.
        /// </summary>
        public static void GetMailboxCredentials(out string mailboxId, out string mailboxPassword)
        {
            mailboxId = string.Empty;
            mailboxPassword = string.Empty;
            // Each scalar subquery yields NULL when its property is missing, and the outer select
            // still returns one row, so a missing value reaches the reader as DBNull and becomes
            // "" through ToString.
            var query =
                "select (select PROP_VALUE from DALSALOR_MAILBOX_SYSTEM where PROP_NAME = 'mailboxID') as MailboxID, (select PROP_VALUE from DALSALOR_MAILBOX_SYSTEM where PROP_NAME = 'mailboxPassword') as MailboxPassword;";
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, query))
            {
                if (reader.Read())
                {
                    mailboxId = reader["mailboxid"].ToString();
                    mailboxPassword = reader["mailboxPassword"].ToString();
                }
            }
        }
        /// <summary>
        /// Resets commissioning: it writes the fixed mailboxID and mailboxPassword values, then
        /// marks every DALSALOR account 'R'.
        /// </summary>
        public static void ResetCommission()
        {
            var mailboxParms = new StatementParameters();
            mailboxParms.Add("@propName", "mailboxID");
            mailboxParms.Add("@propValue", "PC_COMMISSION_REQ");
            var passwordParms = new StatementParameters();
            passwordParms.Add("@propName", "mailboxPassword");
            passwordParms.Add("@propValue", "<MAILBOX_PASSWORD>");
            using (var db = new DataWriter(DataSources.WeltaZo))
            {
                // The two property writes and the bulk update share one ReadCommitted transaction,
                // so they become visible together at Commit.
                db.BeginTransaction(IsolationLevel.ReadCommitted);
                db.ExecuteNonQueryProcedure("pelreto_SetDalsalorMailboxSystemProperty", mailboxParms);
                db.ExecuteNonQueryProcedure("pelreto_SetDalsalorMailboxSystemProperty", passwordParms);
                // Sets every DALSALOR account to 'R', including the 'M' account.
                db.ExecuteNonQuery("update rstSiteAccountDalsalor set CommissionStatus='R';");
                // Commit is reached only if all three statements succeed.
                db.Commit();
            }
        }
        /// <summary>
        /// Passes the site, account, mailbox credentials and status to
        /// pelreto_SetDalsalorCommissionStatus; how they are applied is up to that procedure. The
        /// account must not be null, because its fields are read before any call.
        /// </summary>
        public static void SetCommissionStatus(string commissionStatus, AccountIdentifier account, string mailboxId, string password)
        {
            var parms = new StatementParameters();
            parms.Add("@siteName", account.SiteName);
            parms.Add("@accountNumber", account.SiteAccountNumber);
            parms.Add("@mailboxId", mailboxId);
            parms.Add("@mailboxpassword", password);
            parms.Add("@commissionStatus", commissionStatus);
            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                db.ExecuteNonQueryProcedure("pelreto_SetDalsalorCommissionStatus", parms);
            }
        }
        /// <summary>
        /// Turns a version string and a status letter into a display word. A case-insensitive
        /// "HostAccess" version wins over any status, so "hostaccess" with status "M" gives
        /// "NotApplicable".
        /// </summary>
        static string DescribeCommissionStatus(string version, string status)
        {
            if (string.Compare(version, "HostAccess", true) == 0)
            {
                return "NotApplicable";
            }
            if (string.IsNullOrEmpty(status))
            {
                return "Unknown";
            }
            // Upper-casing makes the letters case-insensitive, so "p" gives "Pending". Any letter
            // other than M, A, P or R, including a multi-character value, falls to "Unknown", the
            // same result as an empty status.
            switch (status.ToUpper())
            {
                case "M":
                    return "Master";
                case "A":
                    return "Child";
                case "P":
                    return "Pending";
                case "R":
                    return "Reset";
                default:
                    return "Unknown";
            }
        }
    }
}
