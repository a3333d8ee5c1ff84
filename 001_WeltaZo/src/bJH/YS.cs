/*
 * Reads, inserts, updates and deletes the POS settings row of an account in rstSiteAccountPos,
 * along with its API payment account rows, using parameterised SQL against the WeltaZo data
 * source. bJI loads a PosAccountProperties for a site name, account number and carrier
 * abbreviation. bJJ is the save entry point: it resolves the site account id through YW, asks YX
 * whether a POS row already exists, and then, under a lock keyed on the account number, routes to
 * UpdateAccount or to bJK. UpdateAccount calls IsTrackingNumberModeChanged before it writes, so
 * the stored sequence counter can be reset, and calls UpdateApiPaymentAccounts afterwards when the
 * configuration mode is Simple. bJM removes the rows. Every inline statement uses positional ?
 * placeholders, so parameters must be added in the same order as the ? marks appear in the SQL
 * text.
 */
using System;
using System.Data;
using System.Linq;
using Bx;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;

namespace bJH
{
    /// <summary>
    /// Declares no fields and keeps no state between calls. Every member is static and works
    /// directly against the database, so each call builds its own parameters and runs its own
    /// statements.
    /// </summary>
    internal sealed class YS
    {
        /// <summary>
        /// Builds the POS settings for the account identified by account number, site name and
        /// carrier abbreviation. When no row matches, an empty PosAccountProperties is returned
        /// instead of null, so callers always get an object. When a row matches, the API payment
        /// rows are loaded first, and the main columns are then copied from the first reader, which
        /// is still open at that point.
        /// </summary>
        public static PosAccountProperties bJI(Account anAccount)
        {
            PosAccountProperties? accountProperties = null;

            // The CASE wrappers turn NULL flags into 0, and a NULL IgnoreBadAddress into 1, so the
            // Convert.ToBoolean calls below never receive DBNull, which Convert.ToBoolean rejects.
            // The join conditions filter on account number, site name and carrier abbreviation,
            // and their ? marks appear in that order.
            const string selectSignatureAccountInfo = @"
                        select 
	                        rstSiteAccountPOS.PermitCompany,
                            rstSiteAccountPOS.PermitAddress,
                            rstSiteAccountPOS.PermitCity,
                            rstSiteAccountPOS.PermitState,
                            rstSiteAccountPOS.PermitZip,
                            rstSiteAccountPOS.PermitPhone,
                            rstSiteAccountPOS.PermitEmail,
                            rstSiteAccountPOS.EntryContactName,
                            rstSiteAccountPOS.EntryCompanyName,
                            rstSiteAccountPOS.EntryAddress,
                            rstSiteAccountPOS.EntryCity,
                            rstSiteAccountPOS.EntryState,
                            rstSiteAccountPOS.EntryZip,
                            rstSiteAccountPOS.FtpServerName,
                            rstSiteAccountPOS.FtpLogin,
                            rstSiteAccountPOS.FtpPassword,
                            case when rstSiteAccountPOS.Manifested is null then 0 else rstSiteAccountPOS.Manifested end as Manifested,
                            case when rstSiteAccountPOS.PrintLandscapeLabel is null then 0 else rstSiteAccountPOS.PrintLandscapeLabel end as PrintLandscapeLabel,
                            case when rstSiteAccountPOS.PrintPostageOnLabel is null then 0 else rstSiteAccountPOS.PrintPostageOnLabel end as PrintPostageOnLabel,
                            case when rstSiteAccountPOS.ElectronicDCR is null then 0 else rstSiteAccountPOS.ElectronicDCR end as ElectronicDCR,
                            rstSiteAccountPOS.DUNSNumber,
                            rstSiteAccountPOS.SequenceNumberBegin,
                            rstSiteAccountPOS.SequenceNumberCurrent,
                            rstSiteAccountPOS.SequenceNumberEnd,
                            rstSiteAccountPOS.ReferenceField,
                            rstSiteAccountPOS.InvoiceBegin,
                            rstSiteAccountPOS.InvoiceCurrent,
                            rstSiteAccountPOS.InvoiceEnd,
                            rstSiteAccountPOS.IDCode,
                            rstSiteAccountPOS.Version,
                            rstSiteAccountPOS.CustomerRegistrationID,
                            rstSiteAccountPOS.AgentPhone,
                            rstSiteAccountPOS.AgentCompany,
                            rstSiteAccountPOS.AgentAddress,
                            rstSiteAccountPOS.AgentCity,
                            rstSiteAccountPOS.AgentState,
                            rstSiteAccountPOS.AgentZip,
                            rstSiteAccountPOS.AgentCRID,
                            rstSiteAccountPOS.PreparedForPhone,
                            rstSiteAccountPOS.PreparedForCompany,
                            rstSiteAccountPOS.PreparedForAddress,
                            rstSiteAccountPOS.PreparedForCity,
                            rstSiteAccountPOS.PreparedForState,
                            rstSiteAccountPOS.PreparedForZip,
                            rstSiteAccountPOS.PreparedForCRID,
                            rstSiteAccountPOS.TrackingNumberMode,
                            rstSiteAccountPOS.LabelRef1Text,
                            rstSiteAccountPOS.LabelRef1Field,
                            rstSiteAccountPOS.LabelRef2Text,
                            rstSiteAccountPOS.LabelRef2Field,
                            rstSiteAccountPOS.LabelRef3Text,
                            rstSiteAccountPOS.LabelRef3Field,
                            rstSiteAccountPOS.CostCenterRefField,
                            rstSiteAccountPOS.PostageType,
                            rstSiteAccountPOS.CustomizedRateContractNumber,
                            rstSiteAccountPOS.PdxMode,
                            rstSiteAccountPOS.CustomerRef2Field,
                            rstSiteAccountPOS.MasterMailerID,
                            rstSiteAccountPOS.BarcodeConstruct,
                            rstSiteAccountPOS.ConfigurationMode,
                            CASE WHEN rstSiteAccountPOS.IgnoreBadAddress IS NULL THEN 1 ELSE rstSiteAccountPOS.IgnoreBadAddress END AS IgnoreBadAddress,
                            rstSiteAccountPOS.TransactionMode,
                            CASE WHEN rstSiteAccountPOS.OverwriteMailDate IS NULL THEN 0 ELSE rstSiteAccountPOS.OverwriteMailDate END AS OverwriteMailDate,
                            rstSiteAccountPOS.DestinationEntryFacilityType
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountPos on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

            // Added in the same order as the three ? marks in the join conditions: account number,
            // site name, carrier abbreviation. Because the placeholders are positional, this
            // order, and not the parameter names, decides which value reaches which condition.
            StatementParameters selectDataItem = new();
            _ = selectDataItem.Add("@AccountNumber", anAccount.AccountNumber);
            _ = selectDataItem.Add("@SiteName", anAccount.SiteName);
            _ = selectDataItem.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);

            using IDataReader rdr = Database.ExecuteReader(DataSources.WeltaZo, selectSignatureAccountInfo, selectDataItem);

            // Only the first matching row is read. If the joins yield more than one row, the
            // others are ignored. With no row at all, a fresh object with default values is
            // returned and the API payment query is never run.
            if (!rdr.Read())
            {
                // returning no account.. standard stuff
                return new();
            }

            // From here on, the method returns this instance filled from the first row, with its
            // ApiPaymentAccounts set by the second query.
            accountProperties = new();
            // The API payment query is keyed the same way as the main query, but its ? marks come
            // in a different order: site name in the rstSites join, carrier abbreviation in the
            // rstCarriers join, then account number in the WHERE clause. That is why apiDataItem
            // is filled in that order rather than the order used above.
            const string selectApiAccountInfo = @"
                    SELECT 
                    PA.POSApiPaymentID,
                    A.SiteAccountID,
                    PA.Role,
                    PA.CRID,
                    PA.MID,
                    PA.ManifestMID,
                    PA.AccountType,
                    PA.AccountNumber,
                    PA.PermitNumber,
                    PA.PermitZipCode
                    FROM rstSiteAccounts A
                    JOIN rstSiteAccountPOSApi PA ON A.SiteAccountID = PA.SiteAccount_ID
                    JOIN rstSites S on SiteId = A.Site_Id and S.SiteName = ?
                    JOIN rstSiteCarriers SC on S.SiteId = SC.Site_Id
                    JOIN rstCarriers C on C.CarrierId = SC.Carrier_ID and C.CarrierAbbreviation = ?
                    WHERE A.AccountNumber = ?
                    ";
            // Starts as an empty array, so an account with no API payment rows comes back with a
            // zero-length array rather than null, and the loop below can always append to it.
            accountProperties.ApiPaymentAccounts = new PosAccountApiPaymentInfo[] { };
            StatementParameters apiDataItem = new();
            _ = apiDataItem.Add("@SiteName", anAccount.SiteName);
            _ = apiDataItem.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);
            _ = apiDataItem.Add("@AccountNumber", anAccount.AccountNumber);
            // Runs while rdr is still open, because the main row's columns are copied only after
            // this block finishes. The second reader is disposed at the end of the using block;
            // rdr is disposed when the method returns.
            using (IDataReader rdr2 = Database.ExecuteReader(DataSources.WeltaZo, selectApiAccountInfo, apiDataItem))
            {
                // Each row becomes one PosAccountApiPaymentInfo. Every column is copied as text
                // through ToString, and DBNull.ToString returns an empty string, so a NULL column
                // such as a missing ManifestMID arrives as an empty string, not null.
                while (rdr2.Read())
                {
                    var apiPaymentAccount = new PosAccountApiPaymentInfo();
                    apiPaymentAccount.PosAccountApiPaymentID = rdr2["POSApiPaymentID"].ToString();
                    apiPaymentAccount.SiteAccountID = rdr2["SiteAccountID"].ToString();
                    apiPaymentAccount.Role = rdr2["Role"].ToString();
                    apiPaymentAccount.CRID = rdr2["CRID"].ToString();
                    apiPaymentAccount.MID = rdr2["MID"].ToString();
                    apiPaymentAccount.ManifestMID = rdr2["ManifestMID"].ToString();
                    apiPaymentAccount.AccountType = rdr2["AccountType"].ToString();
                    apiPaymentAccount.AccountNumber = rdr2["AccountNumber"].ToString();
                    apiPaymentAccount.PermitNumber = rdr2["PermitNumber"].ToString();
                    apiPaymentAccount.PermitZipCode = rdr2["PermitZipCode"].ToString();
                    // Concat followed by ToArray builds a new array on each row, with the new
                    // entry added at the end, so the array keeps the reader's row order. For three
                    // rows, the length goes from 0 to 1, to 2, and finally to 3.
                    accountProperties.ApiPaymentAccounts = accountProperties.ApiPaymentAccounts.Concat(new PosAccountApiPaymentInfo[] { apiPaymentAccount }).ToArray();
                }
            }

            // Text columns are copied with ToString, so a NULL in the database becomes an empty
            // string here. When such an object is saved again, bJK and UpdateAccount turn those
            // empty strings back into NULL through their len(?) = 0 tests.
            accountProperties.PermitCompany = rdr["PermitCompany"].ToString();
            accountProperties.PermitAddress = rdr["PermitAddress"].ToString();
            accountProperties.PermitCity = rdr["PermitCity"].ToString();
            accountProperties.PermitState = rdr["PermitState"].ToString();
            accountProperties.PermitZip = rdr["PermitZip"].ToString();
            accountProperties.PermitPhone = rdr["PermitPhone"].ToString();
            accountProperties.PermitEmail = rdr["PermitEmail"].ToString();
            accountProperties.EntryContactName = rdr["EntryContactName"].ToString();
            accountProperties.EntryCompanyName = rdr["EntryCompanyName"].ToString();
            accountProperties.EntryAddress = rdr["EntryAddress"].ToString();
            accountProperties.EntryCity = rdr["EntryCity"].ToString();
            accountProperties.EntryState = rdr["EntryState"].ToString();
            accountProperties.EntryZip = rdr["EntryZip"].ToString();
            accountProperties.FtpServerName = rdr["FtpServerName"].ToString();
            accountProperties.FtpLogin = rdr["FtpLogin"].ToString();

            accountProperties.FtpPassword = rdr["FtpPassword"].ToString();
            // These flags can be converted directly because the query already replaced NULL with
            // 0. Convert.ToBoolean therefore always receives a value and never DBNull.
            accountProperties.Manifested = Convert.ToBoolean(rdr["Manifested"]);
            accountProperties.PrintLandscapeLabel = Convert.ToBoolean(rdr["PrintLandscapeLabel"]);
            accountProperties.PrintPostageOnLabel = Convert.ToBoolean(rdr["PrintPostageOnLabel"]);
            accountProperties.ElectronicDCR = Convert.ToBoolean(rdr["ElectronicDCR"]);
            accountProperties.DUNSNumber = rdr["DUNSNumber"].ToString();
            // Sequence and invoice counters are kept as strings rather than numbers. That
            // preserves leading zeros such as those of the '0000001' default that UpdateAccount
            // writes for an empty SequenceNumberBegin.
            accountProperties.SequenceNumberBegin = rdr["SequenceNumberBegin"].ToString();
            accountProperties.SequenceNumberCurrent = rdr["SequenceNumberCurrent"].ToString();
            accountProperties.SequenceNumberEnd = rdr["SequenceNumberEnd"].ToString();
            accountProperties.ReferenceField = rdr["ReferenceField"].ToString();
            accountProperties.InvoiceBegin = rdr["InvoiceBegin"].ToString();
            accountProperties.InvoiceCurrent = rdr["InvoiceCurrent"].ToString();
            accountProperties.InvoiceEnd = rdr["InvoiceEnd"].ToString();
            accountProperties.IDCode = rdr["IDCode"].ToString();
            accountProperties.Version = rdr["Version"].ToString();
            accountProperties.CustomerRegistrationID = rdr["CustomerRegistrationID"].ToString();
            accountProperties.AgentPhone = rdr["AgentPhone"].ToString();
            accountProperties.AgentCompany = rdr["AgentCompany"].ToString();
            accountProperties.AgentAddress = rdr["AgentAddress"].ToString();
            accountProperties.AgentCity = rdr["AgentCity"].ToString();
            accountProperties.AgentState = rdr["AgentState"].ToString();
            accountProperties.AgentZip = rdr["AgentZip"].ToString();
            accountProperties.AgentCRID = rdr["AgentCRID"].ToString();
            accountProperties.PreparedForPhone = rdr["PreparedForPhone"].ToString();
            accountProperties.PreparedForCompany = rdr["PreparedForCompany"].ToString();
            accountProperties.PreparedForAddress = rdr["PreparedForAddress"].ToString();
            accountProperties.PreparedForCity = rdr["PreparedForCity"].ToString();
            accountProperties.PreparedForState = rdr["PreparedForState"].ToString();
            accountProperties.PreparedForZip = rdr["PreparedForZip"].ToString();
            accountProperties.PreparedForCRID = rdr["PreparedForCRID"].ToString();
            // Enum columns are read as text and passed to ShipmentHelpers.ParseEnum. The second
            // argument is a member of the target enum: Intelligent here, and below Normal,
            // Production, mailerIDPlus, Advanced, USPSApi and DESTINATION_SORTATION_FACILITY. A
            // NULL column reaches ParseEnum as an empty string.
            accountProperties.TrackingNumberMode = App.Shipping.Support.ShipmentHelpers.ParseEnum(rdr["TrackingNumberMode"].ToString(), UspsTrackingNumberMode.Intelligent);
            accountProperties.LabelRef1Text = rdr["LabelRef1Text"].ToString();
            accountProperties.LabelRef1Field = rdr["LabelRef1Field"].ToString();
            accountProperties.LabelRef2Text = rdr["LabelRef2Text"].ToString();
            accountProperties.LabelRef2Field = rdr["LabelRef2Field"].ToString();
            accountProperties.LabelRef3Text = rdr["LabelRef3Text"].ToString();
            accountProperties.LabelRef3Field = rdr["LabelRef3Field"].ToString();
            accountProperties.CostCenterRefField = rdr["CostCenterRefField"].ToString();
            accountProperties.PostageType = App.Shipping.Support.ShipmentHelpers.ParseEnum(rdr["PostageType"].ToString(), UspsPostageType.Normal);
            accountProperties.CustomizedRateContractNumber = rdr["CustomizedRateContractNumber"].ToString();
            accountProperties.PdxMode = App.Shipping.Support.ShipmentHelpers.ParseEnum(rdr["PdxMode"].ToString(), UspsPdxMode.Production);
            accountProperties.CustomerRef2Field = rdr["CustomerRef2Field"].ToString();
            accountProperties.MasterMailerID = rdr["MasterMailerID"].ToString();
            accountProperties.BarcodeConstruct = App.Shipping.Support.ShipmentHelpers.ParseEnum(rdr["BarcodeConstruct"].ToString(), UspsBarcodeConstruct.mailerIDPlus);
            accountProperties.ConfigurationMode = App.Shipping.Support.ShipmentHelpers.ParseEnum(rdr["ConfigurationMode"].ToString(), UspsConfigurationMode.Advanced);
            // IgnoreBadAddress was coalesced to 1 in the query, so an unset value reads as true
            // here. The other flags were coalesced to 0, so unset values read as false.
            accountProperties.IgnoreBadAddress = Convert.ToBoolean(rdr["IgnoreBadAddress"]);
            // TransactionMode is parsed into the AccountType enum, with USPSApi as the second
            // argument, not into one of the Usps-prefixed enums used for the neighbouring columns.
            accountProperties.TransactionMode = App.Shipping.Support.ShipmentHelpers.ParseEnum(rdr["TransactionMode"].ToString(), AccountType.USPSApi);
            accountProperties.OverwriteMailDate = Convert.ToBoolean((rdr["OverwriteMailDate"]));
            accountProperties.DestinationEntryFacilityType = App.Shipping.Support.ShipmentHelpers.ParseEnum(rdr["DestinationEntryFacilityType"].ToString(), UspsDestinationEntryFacilityType.DESTINATION_SORTATION_FACILITY);

            return accountProperties;
        }

        /// <summary>
        /// Saves the POS settings held in anAccount.AccountProperties.Item, inserting a row when
        /// none exists and updating it otherwise. YW throws a NotFound ManagementException when the
        /// rstSiteAccounts row for the site name and account number is missing, so the base site
        /// account must exist before this is called.
        /// </summary>
        public static void bJJ(Account anAccount)
        {
            // The is-not pattern is true both for null and for any other type, so either case
            // throws the Required ManagementException. The message names the property path
            // Account.AccountProperties.PosAccountProperties and carries the matching message
            // number.
            if (anAccount.AccountProperties.Item is not PosAccountProperties)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PosAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            // Both lookups run before the lock is taken. The choice between update and insert
            // inside the lock rests on what YX returned at this point, and YW has already thrown
            // if the site account does not exist.
            int siteAccountId = YW(anAccount.SiteName, anAccount.AccountNumber);
            bool accountExists = YX(anAccount.SiteName, anAccount.AccountNumber);
            // string.Intern returns one shared string instance for each distinct account number in
            // this process. Two saves of the same account number therefore run their writes one
            // after the other here, while saves of different account numbers can proceed at the
            // same time.
            lock (string.Intern(anAccount.AccountNumber))
            {
                if (accountExists)
                {
                    // An existing POS row is updated in place, located by the site account id that
                    // YW returned.
                    UpdateAccount(siteAccountId, anAccount);
                }
                else
                {
                    // No POS row exists yet, so one is inserted. The insert statement looks up the
                    // site account id itself from the site name and account number.
                    bJK(siteAccountId, anAccount);
                }
            }
        }

        /// <summary>
        /// Inserts a new rstSiteAccountPos row from the PosAccountProperties in anAccount.
        /// SiteAccount_ID is filled by a subselect on site name and account number inside the SQL.
        /// API payment accounts are not written here; within this class, only UpdateAccount calls
        /// UpdateApiPaymentAccounts.
        /// </summary>
        public static void bJK(int siteAccountId, Account anAccount)
        {
            // Most values appear as a pair of ? marks inside case when len(?) = 0 then null else ?
            // end, so an empty string is stored as NULL. The first ? of each pair is the length
            // test and the second is the value, which is why each such property is added twice
            // below. The last six columns, BarcodeConstruct through DestinationEntryFacilityType,
            // each take a single ? and are stored as given. If the subselect finds no site
            // account, it yields NULL for SiteAccount_ID.
            const string insertApiAccounts = @"
                            insert into rstSiteAccountPos(
                                SiteAccount_ID,
                                PermitCompany,
                                PermitAddress,
                                PermitCity,
                                PermitState,
                                PermitZip,
                                PermitPhone,
                                PermitEmail,
                                EntryContactName,
                                EntryCompanyName,
                                EntryAddress,
                                EntryCity,
                                EntryState,
                                EntryZip,
                                FtpServerName,
                                FtpLogin,
                                FtpPassword,
                                Manifested,
                                PrintLandscapeLabel,
                                PrintPostageOnLabel,
                                ElectronicDCR,
                                DUNSNumber,
                                SequenceNumberBegin,
                                SequenceNumberCurrent,
                                SequenceNumberEnd,
                                ReferenceField,
                                InvoiceBegin,
                                InvoiceCurrent,
                                InvoiceEnd,
                                IDCode,
                                Version,
                                CustomerRegistrationID,
                                TrackingNumberMode,
                                LabelRef1Text,
                                LabelRef1Field,
                                LabelRef2Text,
                                LabelRef2Field,
                                LabelRef3Text,
                                LabelRef3Field,
                                AgentPhone,
                                AgentCompany,
                                AgentAddress,
                                AgentCity,
                                AgentState,
                                AgentZip,
                                AgentCRID,
                                PreparedForPhone,
                                PreparedForCompany,
                                PreparedForAddress,
                                PreparedForCity,
                                PreparedForState,
                                PreparedForZip,
                                PreparedForCRID,
                                CostCenterRefField,
                                PostageType,
                                CustomizedRateContractNumber,
                                PdxMode,
                                CustomerRef2Field,
                                MasterMailerID,
                                BarcodeConstruct,
                                ConfigurationMode,
                                IgnoreBadAddress,
                                TransactionMode,
                                OverwriteMailDate,
                                DestinationEntryFacilityType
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
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?
                            ";

            // Casts Item and throws the same Required exception as bJJ when Item is null or of
            // another type, so bJK gives the same error even when it is called directly rather
            // than through bJJ.
            PosAccountProperties accountProperties = anAccount.AccountProperties.Item as PosAccountProperties ?? throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PosAccountProperties"),
                                                                                                                                               MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            // The first two values feed the SiteAccount_ID subselect, in the order site name then
            // account number. After that, each paired property is added twice, test value first
            // and then the stored value, following the column order of the insert list.
            StatementParameters insertData = new();
            _ = insertData.Add("@SiteName", anAccount.SiteName);
            _ = insertData.Add("@AccountNumber", anAccount.AccountNumber);
            _ = insertData.Add("@PermitCompanyTest", accountProperties.PermitCompany);
            _ = insertData.Add("@PermitCompany", accountProperties.PermitCompany);
            _ = insertData.Add("@PermitAddressTest", accountProperties.PermitAddress);
            _ = insertData.Add("@PermitAddress", accountProperties.PermitAddress);
            _ = insertData.Add("@PermitCityTest", accountProperties.PermitCity);
            _ = insertData.Add("@PermitCity", accountProperties.PermitCity);
            _ = insertData.Add("@PermitStateTest", accountProperties.PermitState);
            _ = insertData.Add("@PermitState", accountProperties.PermitState);
            _ = insertData.Add("@PermitZipTest", accountProperties.PermitZip);
            _ = insertData.Add("@PermitZip", accountProperties.PermitZip);
            _ = insertData.Add("@PermitPhoneTest", accountProperties.PermitPhone);
            _ = insertData.Add("@PermitPhone", accountProperties.PermitPhone);
            _ = insertData.Add("@PermitEmailTest", accountProperties.PermitEmail);
            _ = insertData.Add("@PermitEmail", accountProperties.PermitEmail);
            _ = insertData.Add("@EntryContactNameTest", accountProperties.EntryContactName);
            _ = insertData.Add("@EntryContactName", accountProperties.EntryContactName);
            _ = insertData.Add("@EntryCompanyNameTest", accountProperties.EntryCompanyName);
            _ = insertData.Add("@EntryCompanyName", accountProperties.EntryCompanyName);
            _ = insertData.Add("@EntryAddressTest", accountProperties.EntryAddress);
            _ = insertData.Add("@EntryAddress", accountProperties.EntryAddress);
            _ = insertData.Add("@EntryCityTest", accountProperties.EntryCity);
            _ = insertData.Add("@EntryCity", accountProperties.EntryCity);
            _ = insertData.Add("@EntryStateTest", accountProperties.EntryState);
            _ = insertData.Add("@EntryState", accountProperties.EntryState);
            _ = insertData.Add("@EntryZipTest", accountProperties.EntryZip);
            _ = insertData.Add("@EntryZip", accountProperties.EntryZip);
            _ = insertData.Add("@FtpServerNameTest", accountProperties.FtpServerName);
            _ = insertData.Add("@FtpServerName", accountProperties.FtpServerName);
            _ = insertData.Add("@FtpLoginTest", accountProperties.FtpLogin);
            _ = insertData.Add("@FtpLogin", accountProperties.FtpLogin);
            _ = insertData.Add("@FtpPasswordTest", accountProperties.FtpPassword);
            _ = insertData.Add("@FtpPassword", accountProperties.FtpPassword);
            _ = insertData.Add("@ManifestedTest", accountProperties.Manifested);
            _ = insertData.Add("@Manifested", accountProperties.Manifested);
            _ = insertData.Add("@PrintLandscapeLabelTest", accountProperties.PrintLandscapeLabel);
            _ = insertData.Add("@PrintLandscapeLabel", accountProperties.PrintLandscapeLabel);
            _ = insertData.Add("@PrintPostageOnLabelTest", accountProperties.PrintPostageOnLabel);
            _ = insertData.Add("@PrintPostageOnLabel", accountProperties.PrintPostageOnLabel);
            _ = insertData.Add("@ElectronicDCRTest", accountProperties.ElectronicDCR);
            _ = insertData.Add("@ElectronicDCR", accountProperties.ElectronicDCR);
            _ = insertData.Add("@DUNSNumberTest", accountProperties.DUNSNumber);
            _ = insertData.Add("@DUNSNumber", accountProperties.DUNSNumber);
            _ = insertData.Add("@SequenceNumberBeginTest", accountProperties.SequenceNumberBegin);
            _ = insertData.Add("@SequenceNumberBegin", accountProperties.SequenceNumberBegin);
            _ = insertData.Add("@SequenceNumberCurrentTest", accountProperties.SequenceNumberCurrent);
            _ = insertData.Add("@SequenceNumberCurrent", accountProperties.SequenceNumberCurrent);
            _ = insertData.Add("@SequenceNumberEndTest", accountProperties.SequenceNumberEnd);
            _ = insertData.Add("@SequenceNumberEnd", accountProperties.SequenceNumberEnd);
            _ = insertData.Add("@ReferenceFieldTest", accountProperties.ReferenceField);
            _ = insertData.Add("@ReferenceField", accountProperties.ReferenceField);
            _ = insertData.Add("@InvoiceBeginTest", accountProperties.InvoiceBegin);
            _ = insertData.Add("@InvoiceBegin", accountProperties.InvoiceBegin);
            _ = insertData.Add("@InvoiceCurrentTest", accountProperties.InvoiceCurrent);
            _ = insertData.Add("@InvoiceCurrent", accountProperties.InvoiceCurrent);
            _ = insertData.Add("@InvoiceEndTest", accountProperties.InvoiceEnd);
            _ = insertData.Add("@InvoiceEnd", accountProperties.InvoiceEnd);
            _ = insertData.Add("@IDCodeTest", accountProperties.IDCode);
            _ = insertData.Add("@IDCode", accountProperties.IDCode);
            _ = insertData.Add("@VersionTest", accountProperties.Version);
            _ = insertData.Add("@Version", accountProperties.Version);
            _ = insertData.Add("@CustomerRegistrationIDTest", accountProperties.CustomerRegistrationID);
            _ = insertData.Add("@CustomerRegistrationID", accountProperties.CustomerRegistrationID);
            _ = insertData.Add("@TrackingNumberMode", accountProperties.TrackingNumberMode);
            _ = insertData.Add("@TrackingNumberMode", accountProperties.TrackingNumberMode);
            _ = insertData.Add("@LabelRef1TextTest", accountProperties.LabelRef1Text);
            _ = insertData.Add("@LabelRef1Text", accountProperties.LabelRef1Text);
            _ = insertData.Add("@LabelRef1FieldTest", accountProperties.LabelRef1Field);
            _ = insertData.Add("@LabelRef1Field", accountProperties.LabelRef1Field);
            _ = insertData.Add("@LabelRef2TextTest", accountProperties.LabelRef2Text);
            _ = insertData.Add("@LabelRef2Text", accountProperties.LabelRef2Text);
            _ = insertData.Add("@LabelRef2FieldTest", accountProperties.LabelRef2Field);
            _ = insertData.Add("@LabelRef2Field", accountProperties.LabelRef2Field);
            _ = insertData.Add("@LabelRef3TextTest", accountProperties.LabelRef3Text);
            _ = insertData.Add("@LabelRef3Text", accountProperties.LabelRef3Text);
            _ = insertData.Add("@LabelRef3FieldTest", accountProperties.LabelRef3Field);
            _ = insertData.Add("@LabelRef3Field", accountProperties.LabelRef3Field);
            _ = insertData.Add("@AgentPhoneTest", accountProperties.AgentPhone);
            _ = insertData.Add("@AgentPhone", accountProperties.AgentPhone);
            _ = insertData.Add("@AgentCompanyTest", accountProperties.AgentCompany);
            _ = insertData.Add("@AgentCompany", accountProperties.AgentCompany);
            _ = insertData.Add("@AgentAddressTest", accountProperties.AgentAddress);
            _ = insertData.Add("@AgentAddress", accountProperties.AgentAddress);
            _ = insertData.Add("@AgentCityTest", accountProperties.AgentCity);
            _ = insertData.Add("@AgentCity", accountProperties.AgentCity);
            _ = insertData.Add("@AgentStateTest", accountProperties.AgentState);
            _ = insertData.Add("@AgentState", accountProperties.AgentState);
            _ = insertData.Add("@AgentZipTest", accountProperties.AgentZip);
            _ = insertData.Add("@AgentZip", accountProperties.AgentZip);
            _ = insertData.Add("@AgentCRIDTest", accountProperties.AgentCRID);
            _ = insertData.Add("@AgentCRID", accountProperties.AgentCRID);
            _ = insertData.Add("@PreparedForPhoneTest", accountProperties.PreparedForPhone);
            _ = insertData.Add("@PreparedForPhone", accountProperties.PreparedForPhone);
            _ = insertData.Add("@PreparedForCompanyTest", accountProperties.PreparedForCompany);
            _ = insertData.Add("@PreparedForCompany", accountProperties.PreparedForCompany);
            _ = insertData.Add("@PreparedForAddressTest", accountProperties.PreparedForAddress);
            _ = insertData.Add("@PreparedForAddress", accountProperties.PreparedForAddress);
            _ = insertData.Add("@PreparedForCityTest", accountProperties.PreparedForCity);
            _ = insertData.Add("@PreparedForCity", accountProperties.PreparedForCity);
            _ = insertData.Add("@PreparedForStateTest", accountProperties.PreparedForState);
            _ = insertData.Add("@PreparedForState", accountProperties.PreparedForState);
            _ = insertData.Add("@PreparedForZipTest", accountProperties.PreparedForZip);
            _ = insertData.Add("@PreparedForZip", accountProperties.PreparedForZip);
            _ = insertData.Add("@PreparedForCRIDTest", accountProperties.PreparedForCRID);
            _ = insertData.Add("@PreparedForCRID", accountProperties.PreparedForCRID);
            _ = insertData.Add("@CostCenterRefFieldTest", accountProperties.CostCenterRefField);
            _ = insertData.Add("@CostCenterRefField", accountProperties.CostCenterRefField);
            _ = insertData.Add("@PostageTypeTest", accountProperties.PostageType);
            _ = insertData.Add("@PostageType", accountProperties.PostageType);
            _ = insertData.Add("@CustomizedRateContractNumberTest", accountProperties.CustomizedRateContractNumber);
            _ = insertData.Add("@CustomizedRateContractNumber", accountProperties.CustomizedRateContractNumber);
            _ = insertData.Add("@PdxModeTest", accountProperties.PdxMode);
            _ = insertData.Add("@PdxMode", accountProperties.PdxMode);
            _ = insertData.Add("@CustomerRef2FieldTest", accountProperties.CustomerRef2Field);
            _ = insertData.Add("@CustomerRef2Field", accountProperties.CustomerRef2Field);
            _ = insertData.Add("@MasterMailerIDTest", accountProperties.MasterMailerID);
            _ = insertData.Add("@MasterMailerIDField", accountProperties.MasterMailerID);
            // From here on, each value is added once, matching the six single ? marks at the end
            // of the select list. Those columns are stored as given, with no conversion of empty
            // values to NULL.
            _ = insertData.Add("@BarcodeConstruct", accountProperties.BarcodeConstruct);
            _ = insertData.Add("@ConfigurationMode", accountProperties.ConfigurationMode);
            _ = insertData.Add("@IgnoreBadAddress", accountProperties.IgnoreBadAddress);
            _ = insertData.Add("@TransactionMode", accountProperties.TransactionMode);
            _ = insertData.Add("@OverwriteMailDate", accountProperties.OverwriteMailDate);
            _ = insertData.Add("@DestinationEntryFacilityType", accountProperties.DestinationEntryFacilityType);

            // Runs under Serializable isolation, the strictest System.Data level. The subselect
            // that finds the site account and the insert that uses it are part of this one
            // statement.
            _ = Database.ExecuteNonQuery(DataSources.WeltaZo, insertApiAccounts, insertData, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Sends the account's ApiPaymentAccounts array, serialized to JSON by JsonHelper, to the
        /// stored procedure pelreto_UpdateUSPSApiPaymentAccounts. The site name, carrier
        /// abbreviation and account number go with it to identify the account. How the JSON is
        /// applied to the rows is decided inside the procedure.
        /// </summary>
        private static void UpdateApiPaymentAccounts(Account anAccount)
        {
            PosAccountProperties accountProperties = anAccount.AccountProperties.Item as PosAccountProperties ?? throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PosAccountProperties"),
                                                                                                                                                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            // The whole array goes over as a single parameter, and there is no check for an empty
            // array, so the procedure is called even when the account has no API payment accounts.
            var apiPaymentAccountsAsJson = App.Shipping.Support.JsonHelper.Serialize(accountProperties.ApiPaymentAccounts);
            var storedProcParams = new StatementParameters();
            storedProcParams.Add("@sitename", anAccount.SiteName);
            storedProcParams.Add("@carrierAbb", anAccount.CarrierAbbreviation);
            storedProcParams.Add("@accountNumber", anAccount.AccountNumber);
            storedProcParams.Add("@accountsAsJson", apiPaymentAccountsAsJson);
            // Runs under Serializable isolation, like the other writes in this class.
            Database.ExecuteStoredProcedure(DataSources.WeltaZo, "pelreto_UpdateUSPSApiPaymentAccounts", storedProcParams, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Deletes the POS settings of the account found by site name, account number and carrier
        /// abbreviation. The batch holds two DELETE ... FROM statements, the first targeting
        /// rstSiteAccountPosApi and the second rstSiteAccountPos, and sends both in a single call
        /// under Serializable isolation.
        /// </summary>
        public static void bJM(Account anAccount)
        {
            // Each statement has three ? marks in the order site name, account number, carrier
            // abbreviation, so the batch needs six values in total, consumed in statement order.
            const string deleteApiAccounts = @"
                            delete from rstSiteAccountPosApi
                            from 
	                            rstSiteAccountPos
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            delete from rstSiteAccountPos
                            from 
	                            rstSiteAccountPos
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            
                            ";

            // Two identical sets of the three values, one for each statement's ? marks in turn.
            // Because the values in both sets are the same, the name suffixes do not change what
            // either statement receives.
            StatementParameters deleteDataItem = new();
            _ = deleteDataItem.Add("@DelSiteName", anAccount.SiteName);
            _ = deleteDataItem.Add("@DelAccountNumber", anAccount.AccountNumber);
            _ = deleteDataItem.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);
            _ = deleteDataItem.Add("@DelSiteNameApi", anAccount.SiteName);
            _ = deleteDataItem.Add("@DelAccountNumberApi", anAccount.AccountNumber);
            _ = deleteDataItem.Add("@DelCarrierAbbreviationApi", anAccount.CarrierAbbreviation);

            _ = Database.ExecuteNonQuery(DataSources.WeltaZo, deleteApiAccounts, deleteDataItem, true, IsolationLevel.Serializable);
        }

        /// <summary>
        /// Overwrites each column of the existing POS row keyed by siteAccountId with the values in
        /// anAccount. It applies the same empty-becomes-NULL rule as bJK, with a few
        /// column-specific defaults, and guards the two counters against moving backwards. It then
        /// pushes API payment accounts when the mode is Simple.
        /// </summary>
        private static void UpdateAccount(int siteAccountId, Account anAccount)
        {
            // Throws Required when Item is null or not a PosAccountProperties, the same check bJJ
            // makes before calling here.
            PosAccountProperties accountProperties = anAccount.AccountProperties.Item as PosAccountProperties ?? throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PosAccountProperties"),
                                                                                                                                               MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            // Must run before the UPDATE, because it compares the incoming tracking number mode
            // with the value still stored; once the row is updated the two would match. A true
            // result lets the incoming SequenceNumberCurrent overwrite the stored value
            // unconditionally.
            bool allowSequencesNumberModification = IsTrackingNumberModeChanged(siteAccountId, accountProperties);

            // Empty text values become NULL, but some columns get fixed values instead. An empty
            // SequenceNumberBegin becomes '0000001' and an empty SequenceNumberEnd becomes
            // '9999999'. The four print, manifest and DCR flags and OverwriteMailDate become 0,
            // and IgnoreBadAddress becomes 1, matching the read defaults in bJI.
            const string updateApiAccounts = @"Update rstSiteAccountPos Set
	                            PermitCompany = case when len(?) = 0 then NULL else ? end,
                                PermitAddress = case when len(?) = 0 then NULL else ? end,
	                            PermitCity = case when len(?) = 0 then NULL else ? end,
	                            PermitState = case when len(?) = 0 then NULL else ? end,
	                            PermitZip = case when len(?) = 0 then NULL else ? end,
                                PermitPhone = case when len(?) = 0 then NULL else ? end,
                                PermitEmail = case when len(?) = 0 then NULL else ? end,
                                EntryContactName = case when len(?) = 0 then NULL else ? end,
                                EntryCompanyName = case when len(?) = 0 then NULL else ? end,
                                EntryAddress = case when len(?) = 0 then NULL else ? end,
	                            EntryCity = case when len(?) = 0 then NULL else ? end,
	                            EntryState = case when len(?) = 0 then NULL else ? end,
	                            EntryZip = case when len(?) = 0 then NULL else ? end,
	                            FtpServerName = case when len(?) = 0 then NULL else ? end,
	                            FtpLogin = case when len(?) = 0 then NULL else ? end,
	                            FtpPassword = case when len(?) = 0 then NULL else ? end,
	                            Manifested = case when len(?) = 0 then 0 else ? end,
	                            PrintLandscapeLabel = case when len(?) = 0 then 0 else ? end,
	                            PrintPostageOnLabel = case when len(?) = 0 then 0 else ? end,
	                            ElectronicDCR = case when len(?) = 0 then 0 else ? end,
	                            DUNSNumber = case when len(?) = 0 then NULL else ? end,
	                            SequenceNumberBegin = case when len(?) = 0 then '0000001' else ? end,
	                            SequenceNumberCurrent = case when 1 = ? then ? else 
							                            case 
								                            when NullIf(SequenceNumberCurrent,'') is null then ?
								                            when IsNumeric(SequenceNumberCurrent) = 1 then case when (cast(? as decimal) > cast(SequenceNumberCurrent as decimal)) then ? else SequenceNumberCurrent end 
								                            when SequenceNumberCurrent > ? then SequenceNumberCurrent 
								                            else ? 
							                            end
						                            end, 
	                            SequenceNumberEnd = case when len(?) = 0 then '9999999' else ? end,
	                            ReferenceField = case when len(?) = 0 then NULL else ? end,
	                            InvoiceBegin = case when len(?) = 0 then NULL else ? end,
	                            InvoiceCurrent = case 
	                                                        when NullIf(InvoiceCurrent,'') is null then ? 
	                                                        when IsNumeric(InvoiceCurrent) = 1 then case when (cast(? as decimal) > cast(InvoiceCurrent as decimal)) then ? else InvoiceCurrent end 
	                                                        when InvoiceCurrent > ? then InvoiceCurrent 
	                                                        else ? 
                                                        end,
	                            InvoiceEnd = case when len(?) = 0 then NULL else ? end,
	                            IDCode = case when len(?) = 0 then NULL else ? end,
	                            Version = case when len(?) = 0 then NULL else ? end,
                                CustomerRegistrationID = case when len(?) = 0 then null else ? end, 
                                TrackingNumberMode = case when len(?) = 0 then null else ? end,
                                LabelRef1Text = case when len(?) = 0 then null else ? end,
                                LabelRef1Field = case when len(?) = 0 then null else ? end,
                                LabelRef2Text = case when len(?) = 0 then null else ? end,
                                LabelRef2Field = case when len(?) = 0 then null else ? end,
                                LabelRef3Text = case when len(?) = 0 then null else ? end,
                                LabelRef3Field = case when len(?) = 0 then null else ? end,
                                AgentPhone = case when len(?) = 0 then null else ? end,
                                AgentCompany = case when len(?) = 0 then null else ? end,
                                AgentAddress = case when len(?) = 0 then null else ? end,
                                AgentCity = case when len(?) = 0 then null else ? end,
                                AgentState = case when len(?) = 0 then null else ? end,
                                AgentZip = case when len(?) = 0 then null else ? end,
                                AgentCRID = case when len(?) = 0 then null else ? end,
                                PreparedForPhone = case when len(?) = 0 then null else ? end,
                                PreparedForCompany = case when len(?) = 0 then null else ? end,
                                PreparedForAddress = case when len(?) = 0 then null else ? end,
                                PreparedForCity = case when len(?) = 0 then null else ? end,
                                PreparedForState = case when len(?) = 0 then null else ? end,
                                PreparedForZip = case when len(?) = 0 then null else ? end,
                                PreparedForCRID = case when len(?) = 0 then null else ? end,
                                CostCenterRefField = case when len(?) = 0 then null else ? end,
                                PostageType = case when len(?) = 0 then null else ? end,
                                CustomizedRateContractNumber = case when len(?) = 0 then null else ? end,
                                PdxMode = case when len(?) = 0 then null else ? end,
                                CustomerRef2Field = case when len(?) = 0 then null else ? end,
                                MasterMailerID = case when len(?) = 0 then null else ? end,
                                BarcodeConstruct = ?,
                                ConfigurationMode = ?,
                                IgnoreBadAddress = case when len(?) = 0 then 1 else ? end,
                                TransactionMode = ?,
                                OverwriteMailDate = case when len(?) = 0 then 0 else ? end,
                                DestinationEntryFacilityType = ?
                            Where
	                            SiteAccount_ID = ?";

            // Parameters must follow the ? marks of the SET list from top to bottom and end with
            // the site account id for the WHERE clause. A value added out of place would land in
            // the neighbouring column's test or value.
            StatementParameters updateData = new();
            _ = updateData.Add("@PermitCompanyTest", accountProperties.PermitCompany);
            _ = updateData.Add("@PermitCompany", accountProperties.PermitCompany);
            _ = updateData.Add("@PermitAddressTest", accountProperties.PermitAddress);
            _ = updateData.Add("@PermitAddress", accountProperties.PermitAddress);
            _ = updateData.Add("@PermitCityTest", accountProperties.PermitCity);
            _ = updateData.Add("@PermitCity", accountProperties.PermitCity);
            _ = updateData.Add("@PermitStateTest", accountProperties.PermitState);
            _ = updateData.Add("@PermitState", accountProperties.PermitState);
            _ = updateData.Add("@PermitZipTest", accountProperties.PermitZip);
            _ = updateData.Add("@PermitZip", accountProperties.PermitZip);
            _ = updateData.Add("@PPermitPhoneTest", accountProperties.PermitPhone);
            _ = updateData.Add("@PermitPhone", accountProperties.PermitPhone);
            _ = updateData.Add("@PermitEmailTest", accountProperties.PermitEmail);
            _ = updateData.Add("@PermitEmail", accountProperties.PermitEmail);
            _ = updateData.Add("@EntryContactNameTest", accountProperties.EntryContactName);
            _ = updateData.Add("@EntryContactName", accountProperties.EntryContactName);
            _ = updateData.Add("@EntryCompanyNameTest", accountProperties.EntryCompanyName);
            _ = updateData.Add("@EntryCompanyName", accountProperties.EntryCompanyName);
            _ = updateData.Add("@EntryAddressTest", accountProperties.EntryAddress);
            _ = updateData.Add("@EntryAddress", accountProperties.EntryAddress);
            _ = updateData.Add("@EntryCityTest", accountProperties.EntryCity);
            _ = updateData.Add("@EntryCity", accountProperties.EntryCity);
            _ = updateData.Add("@EntryStateTest", accountProperties.EntryState);
            _ = updateData.Add("@EntryState", accountProperties.EntryState);
            _ = updateData.Add("@EntryZipTest", accountProperties.EntryZip);
            _ = updateData.Add("@EntryZip", accountProperties.EntryZip);
            _ = updateData.Add("@FtpServerNameTest", accountProperties.FtpServerName);
            _ = updateData.Add("@FtpServerName", accountProperties.FtpServerName);
            _ = updateData.Add("@FtpLoginTest", accountProperties.FtpLogin);
            _ = updateData.Add("@FtpLogin", accountProperties.FtpLogin);
            _ = updateData.Add("@FtpPasswordTest", accountProperties.FtpPassword);
            _ = updateData.Add("@FtpPassword", accountProperties.FtpPassword);
            _ = updateData.Add("@ManifestedTest", accountProperties.Manifested);
            _ = updateData.Add("@Manifested", accountProperties.Manifested);
            _ = updateData.Add("@PrintLandscapeLabelTest", accountProperties.PrintLandscapeLabel);
            _ = updateData.Add("@PrintLandscapeLabel", accountProperties.PrintLandscapeLabel);
            _ = updateData.Add("@PrintPostageOnLabelTest", accountProperties.PrintPostageOnLabel);
            _ = updateData.Add("@PrintPostageOnLabel", accountProperties.PrintPostageOnLabel);
            _ = updateData.Add("@ElectronicDCRTest", accountProperties.ElectronicDCR);
            _ = updateData.Add("@ElectronicDCR", accountProperties.ElectronicDCR);
            _ = updateData.Add("@DUNSNumberTest", accountProperties.DUNSNumber);
            _ = updateData.Add("@DUNSNumber", accountProperties.DUNSNumber);
            _ = updateData.Add("@SequenceNumberBeginTest", accountProperties.SequenceNumberBegin);
            _ = updateData.Add("@SequenceNumberBegin", accountProperties.SequenceNumberBegin);
            // SequenceNumberCurrent consumes seven values in a row. If the override flag is 1, the
            // second value is written as is. Otherwise, an empty stored value is replaced; a
            // numeric stored value is replaced only when the incoming value is larger as a
            // decimal; and a non-numeric stored value is kept when it sorts above the incoming
            // string. Example: stored 0000150 with incoming 0000100 keeps 0000150; incoming
            // 0000200 writes 0000200; after a tracking mode change, incoming 0000001 is written.
            _ = updateData.Add("@AllowSequenceCurrentOverride", allowSequencesNumberModification);
            _ = updateData.Add("@OverrideSequenceNumberCurrent", accountProperties.SequenceNumberCurrent);
            _ = updateData.Add("@SequenceNumberCurrentTest1", accountProperties.SequenceNumberCurrent);
            _ = updateData.Add("@SequenceNumberCurrentTest2", accountProperties.SequenceNumberCurrent);
            _ = updateData.Add("@SequenceNumberCurrentTest3", accountProperties.SequenceNumberCurrent);
            _ = updateData.Add("@SequenceNumberCurrentTest4", accountProperties.SequenceNumberCurrent);
            _ = updateData.Add("@SequenceNumberCurrentTest5", accountProperties.SequenceNumberCurrent);
            // SequenceNumberEnd takes a plain test and value pair, so it is overwritten directly,
            // and an empty value falls back to '9999999' rather than NULL.
            _ = updateData.Add("@SequenceNumberEndTest", accountProperties.SequenceNumberEnd);
            _ = updateData.Add("@SequenceNumberEnd", accountProperties.SequenceNumberEnd);
            _ = updateData.Add("@ReferenceFieldTest", accountProperties.ReferenceField);
            _ = updateData.Add("@ReferenceField", accountProperties.ReferenceField);
            _ = updateData.Add("@InvoiceBeginTest", accountProperties.InvoiceBegin);
            _ = updateData.Add("@InvoiceBegin", accountProperties.InvoiceBegin);
            // InvoiceCurrent follows the same never-decrease rule as the sequence counter but has
            // no override. Its five values fill, in order, the NullIf branch, the decimal cast,
            // the then branch, the string comparison and the else branch. Example: stored 120 with
            // incoming 95 keeps 120; an empty stored value with incoming 95 writes 95.
            _ = updateData.Add("@InvoiceCurrent1", accountProperties.InvoiceCurrent);
            _ = updateData.Add("@InvoiceCurrent2", accountProperties.InvoiceCurrent);
            _ = updateData.Add("@InvoiceCurrent3", accountProperties.InvoiceCurrent);
            _ = updateData.Add("@InvoiceCurrent4", accountProperties.InvoiceCurrent);
            _ = updateData.Add("@InvoiceCurrent5", accountProperties.InvoiceCurrent);
            _ = updateData.Add("@InvoiceEndTest", accountProperties.InvoiceEnd);
            _ = updateData.Add("@InvoiceEnd", accountProperties.InvoiceEnd);
            _ = updateData.Add("@IDCodeTest", accountProperties.IDCode);
            _ = updateData.Add("@IDCode", accountProperties.IDCode);
            _ = updateData.Add("@VersionTest", accountProperties.Version);
            _ = updateData.Add("@Version", accountProperties.Version);
            _ = updateData.Add("@CustomerRegistrationIDTest", accountProperties.CustomerRegistrationID);
            _ = updateData.Add("@CustomerRegistrationID", accountProperties.CustomerRegistrationID);
            _ = updateData.Add("@TrackingNumberMode", accountProperties.TrackingNumberMode);
            _ = updateData.Add("@TrackingNumberMode", accountProperties.TrackingNumberMode);
            _ = updateData.Add("@LabelRef1TextTest", accountProperties.LabelRef1Text);
            _ = updateData.Add("@LabelRef1Text", accountProperties.LabelRef1Text);
            _ = updateData.Add("@LabelRef1FieldTest", accountProperties.LabelRef1Field);
            _ = updateData.Add("@LabelRef1Field", accountProperties.LabelRef1Field);
            _ = updateData.Add("@LabelRef2TextTest", accountProperties.LabelRef2Text);
            _ = updateData.Add("@LabelRef2Text", accountProperties.LabelRef2Text);
            _ = updateData.Add("@LabelRef2FieldTest", accountProperties.LabelRef2Field);
            _ = updateData.Add("@LabelRef2Field", accountProperties.LabelRef2Field);
            _ = updateData.Add("@LabelRef3TextTest", accountProperties.LabelRef3Text);
            _ = updateData.Add("@LabelRef3Text", accountProperties.LabelRef3Text);
            _ = updateData.Add("@LabelRef3FieldTest", accountProperties.LabelRef3Field);
            _ = updateData.Add("@LabelRef3Field", accountProperties.LabelRef3Field);
            _ = updateData.Add("@AgentPhoneTest", accountProperties.AgentPhone);
            _ = updateData.Add("@AgentPhone", accountProperties.AgentPhone);
            _ = updateData.Add("@AgentCompanyTest", accountProperties.AgentCompany);
            _ = updateData.Add("@AgentCompany", accountProperties.AgentCompany);
            _ = updateData.Add("@AgentAddressTest", accountProperties.AgentAddress);
            _ = updateData.Add("@AgentAddress", accountProperties.AgentAddress);
            _ = updateData.Add("@AgentCityTest", accountProperties.AgentCity);
            _ = updateData.Add("@AgentCity", accountProperties.AgentCity);
            _ = updateData.Add("@AgentStateTest", accountProperties.AgentState);
            _ = updateData.Add("@AgentState", accountProperties.AgentState);
            _ = updateData.Add("@AgentZipTest", accountProperties.AgentZip);
            _ = updateData.Add("@AgentZip", accountProperties.AgentZip);
            _ = updateData.Add("@AgentCRIDTest", accountProperties.AgentCRID);
            _ = updateData.Add("@AgentCRID", accountProperties.AgentCRID);
            _ = updateData.Add("@PreparedForPhoneTest", accountProperties.PreparedForPhone);
            _ = updateData.Add("@PreparedForPhone", accountProperties.PreparedForPhone);
            _ = updateData.Add("@PreparedForCompanyTest", accountProperties.PreparedForCompany);
            _ = updateData.Add("@PreparedForCompany", accountProperties.PreparedForCompany);
            _ = updateData.Add("@PreparedForAddressTest", accountProperties.PreparedForAddress);
            _ = updateData.Add("@PreparedForAddress", accountProperties.PreparedForAddress);
            _ = updateData.Add("@PreparedForCityTest", accountProperties.PreparedForCity);
            _ = updateData.Add("@PreparedForCity", accountProperties.PreparedForCity);
            _ = updateData.Add("@PreparedForStateTest", accountProperties.PreparedForState);
            _ = updateData.Add("@PreparedForState", accountProperties.PreparedForState);
            _ = updateData.Add("@PreparedForZipTest", accountProperties.PreparedForZip);
            _ = updateData.Add("@PreparedForZip", accountProperties.PreparedForZip);
            _ = updateData.Add("@PreparedForCRIDTest", accountProperties.PreparedForCRID);
            _ = updateData.Add("@PreparedForCRID", accountProperties.PreparedForCRID);
            _ = updateData.Add("@CostCenterRefFieldTest", accountProperties.CostCenterRefField);
            _ = updateData.Add("@CostCenterRefField", accountProperties.CostCenterRefField);
            _ = updateData.Add("@PostageTypeTest", accountProperties.PostageType);
            _ = updateData.Add("@PostageType", accountProperties.PostageType);
            _ = updateData.Add("@CustomizedRateContractNumberTest", accountProperties.CustomizedRateContractNumber);
            _ = updateData.Add("@CustomizedRateContractNumber", accountProperties.CustomizedRateContractNumber);
            _ = updateData.Add("@PdxModeTest", accountProperties.PdxMode);
            _ = updateData.Add("@PdxMode", accountProperties.PdxMode);
            _ = updateData.Add("@CustomerRef2FieldTest", accountProperties.CustomerRef2Field);
            _ = updateData.Add("@CustomerRef2Field", accountProperties.CustomerRef2Field);
            _ = updateData.Add("@MasterMailerIDTest", accountProperties.MasterMailerID);
            _ = updateData.Add("@MasterMailerIDField", accountProperties.MasterMailerID);
            // BarcodeConstruct, ConfigurationMode, TransactionMode and
            // DestinationEntryFacilityType each have a single ? in the SET list and are added
            // once. IgnoreBadAddress and OverwriteMailDate have a test and a value, so each of
            // those is added twice.
            _ = updateData.Add("@BarcodeConstruct", accountProperties.BarcodeConstruct);
            _ = updateData.Add("@ConfigurationMode", accountProperties.ConfigurationMode);
            _ = updateData.Add("@IgnoreBadAddressTest", accountProperties.IgnoreBadAddress);
            _ = updateData.Add("@IgnoreBadAddress", accountProperties.IgnoreBadAddress);
            _ = updateData.Add("@TransactionMode", accountProperties.TransactionMode);
            _ = updateData.Add("@OverwriteMailDateTest", accountProperties.OverwriteMailDate);
            _ = updateData.Add("@OverwriteMailDate", accountProperties.OverwriteMailDate);
            _ = updateData.Add("@DestinationEntryFacilityType", accountProperties.DestinationEntryFacilityType);
            // Fills the one ? of the WHERE clause, so only the row belonging to this site account
            // is changed.
            _ = updateData.Add("@SiteAccountId", siteAccountId);

            // The counter comparisons read the stored SequenceNumberCurrent and InvoiceCurrent
            // inside this same UPDATE, so the comparison and the write happen in one statement
            // under Serializable isolation.
            _ = Database.ExecuteNonQuery(DataSources.WeltaZo, updateApiAccounts, updateData, true, IsolationLevel.Serializable);

            // Only meant for updates where configmode becomes Simple
            if (accountProperties.ConfigurationMode == UspsConfigurationMode.Simple)
            {
                UpdateApiPaymentAccounts(anAccount);
            }
        }

        /// <summary>
        /// Reports whether the stored TrackingNumberMode differs from the incoming one. A missing
        /// row, a NULL stored value or a null accountProperties each give false, so setting a mode
        /// where none was stored before does not unlock the sequence override.
        /// </summary>
        private static bool IsTrackingNumberModeChanged(int siteAccountId, PosAccountProperties? accountProperties)
        {
            // A null argument counts as no change, so UpdateAccount keeps the never-decrease rule
            // for the sequence counter.
            if (accountProperties is null) return false;

            const string selectTrackingNumberMode = @"select 
                                TrackingNumberMode  
                            from 
                                rstSiteAccountPOS
                            where 
                                SiteAccount_Id = ?
                            ";
            StatementParameters selectDataItem = new();
            _ = selectDataItem.Add("@SiteAccount_Id", siteAccountId);
            // ExecuteScalar returns the first column of the first row, or nothing when no row
            // matches. The query filters on SiteAccount_Id alone, so it reads the POS row of that
            // site account.
            object trackingNumberModeObject = Database.ExecuteScalar(DataSources.WeltaZo, selectTrackingNumberMode, selectDataItem);
            // The stored text is parsed the same way bJI parses it, with Intelligent as the second
            // argument, so both sides compare as enum values. For example, stored text Intelligent
            // against an incoming Intelligent gives false, and the counter stays guarded.
            if (trackingNumberModeObject != null && trackingNumberModeObject != System.DBNull.Value && App.Shipping.Support.ShipmentHelpers.ParseEnum(trackingNumberModeObject.ToString(), UspsTrackingNumberMode.Intelligent) != accountProperties.TrackingNumberMode)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the rstSiteAccounts id for a site name and account number; the carrier is not
        /// part of this lookup. It throws a NotFound ManagementException naming POS Account when no
        /// row matches, which is how bJJ fails for an unknown account.
        /// </summary>
        public static int YW(string siteName, string accountNumber)
        {
            // Site name and account number both sit in the join condition, in that order, so the
            // two parameters below are added as site name and then account number.
            const string selectSiteAccountId = @"select 
                                SiteAccountId 
                            from 
                                rstSiteAccounts 
                                inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

            StatementParameters selectParams = new();
            _ = selectParams.Add("@SiteName", siteName);
            _ = selectParams.Add("@AccountNumber", accountNumber);

            object siteAccountIdObject = Database.ExecuteScalar(DataSources.WeltaZo, selectSiteAccountId, selectParams);

            // The direct (int) unboxing needs the column to come back as a 32-bit int. A NULL
            // value falls through to the throw, the same as a missing row.
            if (siteAccountIdObject is not null && siteAccountIdObject != System.DBNull.Value) return ((int)siteAccountIdObject);

            throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "POS Account"),
                                            MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
        }

        /// <summary>
        /// Answers whether a POS row already exists for the site name and account number, by
        /// counting rstSiteAccountPos rows joined to the site account. Zero makes bJJ insert; any
        /// higher count makes it update.
        /// </summary>
        public static bool YX(string siteName, string accountNumber)
        {
            // The inner join to rstSiteAccountPos makes the count reflect POS rows rather than
            // just the site account. The carrier is not filtered here, unlike in bJI and bJM.
            const string selectAccountExists = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountPos on SiteAccountId = SiteAccount_Id 
                                ";

            StatementParameters selectParams = new();
            _ = selectParams.Add("@SiteName", siteName);
            _ = selectParams.Add("@AccountNumber", accountNumber);

            object siteCountObject = Database.ExecuteScalar(DataSources.WeltaZo, selectAccountExists, selectParams);

            // An aggregate count with no GROUP BY always yields one row, so these checks only
            // matter if the data layer returns nothing at all.
            if (siteCountObject is null || siteCountObject is DBNull) return false;

            // The count arrives as a boxed int and is unboxed directly. Two or more matching POS
            // rows still count as existing.
            return ((int)siteCountObject) > 0;
        }
    }
}
