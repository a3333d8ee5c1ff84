/*
 * Reads and writes the GEN settings row of a site account in rstSiteAccountGEN, which is reached
 * through rstSiteAccounts and rstSites by site name and account number. Save is the write entry
 * point: it checks that the account carries GenAccountProperties, resolves the SiteAccountId with
 * GetSiteAccountId, uses Exists to choose Update or Insert, and runs that choice under a lock on
 * the interned account number. GetProperties and Delete also require the site to carry the carrier
 * named by the account's abbreviation. All statements use unnamed ? markers, so every value is
 * added in marker order, and empty inputs are mostly written as NULL.
 */
namespace WeltaZo.Management;
using App.Shipping.Support;
using WeltaZo.Data;
using WeltaZo.DataAccess;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Utilities;
using System;
using System.Data;

/// <summary>
/// Holds only static methods and no fields, so the only state shared between calls is the database
/// itself and the interned-string monitor taken in Save.
/// </summary>
internal sealed class GenAccountDataAccess
{
    /// <summary>
    /// Resets the PRO number range of the specified account when it matches the specified range
    /// </summary>
    /// <param name="siteName">The name of the site</param>
    /// <param name="accountNumber">The account number</param>
    /// <param name="begin">The first PRO number of the range</param>
    /// <param name="end">The last PRO number of the range</param>
    public static void ResetProNumberRange(string siteName, string accountNumber, string begin, string end)
    {
        // A stored NULL begin or end is compared as an empty value, so an empty argument matches
        // it; for example begin "" and end "500" reset a row whose begin is NULL and end is '500'.
        // When the stored range no longer equals the given one, no row matches and the reset does
        // nothing. All three columns are zeroed, including ProNumberCurrent.
        var commandText = @"
                            update rstSiteAccountGEN set 
                                ProNumberBegin = 0,
                                ProNumberCurrent = 0,
                                ProNumberEnd = 0
                            from 
                                rstSites 
                                inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
                                inner join rstSiteAccountGEN on SiteAccountID = SiteAccount_ID 
                            where 
                                IsNull(ProNumberBegin,'') = ? and 
                                IsNull(ProNumberEnd,'') = ?
                            ";

        // The text uses unnamed ? markers, so values must be added in marker order: site name,
        // account number, begin, end; the names given here do not decide where a value lands.
        var sqlCommandParameters1 = new StatementParameters();
        sqlCommandParameters1.Add("@SiteName", siteName);
        sqlCommandParameters1.Add("@AccountNumber", accountNumber);
        sqlCommandParameters1.Add("@Begin", begin);
        sqlCommandParameters1.Add("@End", end);

        // No affected-row count is read, so a range that did not match returns exactly like a
        // successful reset.
        Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, sqlCommandParameters1);
    }


    /// <summary>
    /// Matches the GEN row by account number, site name and carrier abbreviation; the carrier joins
    /// only pass when the site carries that carrier, so an account at a site without it reads as
    /// not found. The result is never null: a missing row yields a default GenAccountProperties.
    /// </summary>
    public static GenAccountProperties GetProperties(Account anAccount)
    {
        GenAccountProperties genAccountProperties = null;

        // The CASE expressions turn NULL into 0 for Rated, ProNumberRequired, ProNumberRollover,
        // FreightRateActive and FreightDiscount because Convert.ToBoolean and Convert.ToDecimal
        // throw on DBNull; the text columns are left nullable since they are read with ToString,
        // which turns DBNull into "".
        var commandText = @"
                        select 
	                        case when rstSiteAccountGEN.Rated is null then 0 else rstSiteAccountGEN.Rated end as Rated,
                            rstSiteAccountGEN.ProNumberBegin,
                            rstSiteAccountGEN.ProNumberCurrent,
                            rstSiteAccountGEN.ProNumberEnd,
                            case when rstSiteAccountGEN.ProNumberRequired is null then 0 else rstSiteAccountGEN.ProNumberRequired end as ProNumberRequired,
                            case when rstSiteAccountGEN.ProNumberRollover is null then 0 else rstSiteAccountGEN.ProNumberRollover end as ProNumberRollover,
                            rstSiteAccountGEN.ProNumberAlgorithm,
                            case when rstSiteAccountGEN.FreightRateActive is null then 0 else rstSiteAccountGEN.FreightRateActive end as FreightRateActive,
                            rstSiteAccountGEN.FreightCompany,
                            case when rstSiteAccountGEN.FreightDiscount is null then 0 else rstSiteAccountGEN.FreightDiscount end as FreightDiscount,
                            rstSiteAccountGEN.ProLevel,
                            rstSiteAccountGEN.ProFixedPrefix,
                            rstSiteAccountGEN.ProFixedSuffix,
                            rstSiteAccountGEN.ProLength,
                            rstSiteAccountGEN.ProSequence,
                            rstSiteAccountGEN.ProMod,
                            rstSiteAccountGEN.MeterNumber,
                            rstSiteAccountGEN.FtpUrl,
                            rstSiteAccountGEN.FtpUserName,
                            rstSiteAccountGEN.FtpPassword,
                            rstSiteAccountGEN.LabelRef1Text,
                            rstSiteAccountGEN.LabelRef1Field,
                            rstSiteAccountGEN.LabelRef2Text,
                            rstSiteAccountGEN.LabelRef2Field,
                            rstSiteAccountGEN.LabelRef3Text,
                            rstSiteAccountGEN.LabelRef3Field,
                            rstSiteAccountGEN.QRReferenceField,
                            rstSiteAccountGEN.LabelTemplateOption,
                            rstSiteAccountGEN.CloseDataOption,
                            rstSiteAccountGEN.TransmissionType,
                            rstSiteAccountGEN.TrackingNumberType,
                            rstSiteAccountGEN.TrackingNumberPrefix,
                            rstSiteAccountGEN.TrackingNumberForm,
                            rstSiteAccountGEN.PackageRateWeightBreak
                        from 
	                        rstSiteAccounts 
	                        inner join rstSiteAccountGen on SiteAccountId = SiteAccount_Id and AccountNumber = ?
	                        inner join rstSites on SiteId = rstSiteAccounts.Site_Id and SiteName = ?
	                        inner join rstSiteCarriers on SiteId = rstSiteCarriers.Site_Id
	                        inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ?
                            ";

        // Order follows the markers in the joins: account number first, then site name, then
        // carrier abbreviation, which differs from the site-first order used by the other methods.
        var sqlCommandParameters1 = new StatementParameters();
        sqlCommandParameters1.Add("@AccountNumber", anAccount.AccountNumber);
        sqlCommandParameters1.Add("@SiteName", anAccount.SiteName);
        sqlCommandParameters1.Add("@CarrierAbbreviation", anAccount.CarrierAbbreviation);
        using IDataReader dataReader = Database.ExecuteReader(DataSources.WeltaZo, commandText, sqlCommandParameters1);
        // Only the first row is read; any further rows produced by the joins are ignored.
        if (!dataReader.Read())
        {
            // An empty result returns a fresh default object, so callers cannot tell a missing row
            // from an all-default one by checking for null.
            return new GenAccountProperties();
        }

        genAccountProperties = new GenAccountProperties();

        // Rated reaches here already coalesced to 0, so the conversion yields false instead of
        // throwing for a NULL column.
        genAccountProperties.Rated = Convert.ToBoolean(dataReader["Rated"]);
        // DBNull.ToString returns an empty string, so a NULL PRO number reads back as "" and not
        // null.
        genAccountProperties.ProNumberBegin = dataReader["ProNumberBegin"].ToString();
        genAccountProperties.ProNumberCurrent = dataReader["ProNumberCurrent"].ToString();
        genAccountProperties.ProNumberEnd = dataReader["ProNumberEnd"].ToString();
        genAccountProperties.ProNumberRequired = Convert.ToBoolean(dataReader["ProNumberRequired"]);
        genAccountProperties.ProNumberRollover = Convert.ToBoolean(dataReader["ProNumberRollover"]);
        genAccountProperties.FreightRateActive = Convert.ToBoolean(dataReader["FreightRateActive"]);
        genAccountProperties.FreightCompany = dataReader["FreightCompany"].ToString();
        // A NULL discount reads back as 0 here, while Insert writes a discount with no value as
        // NULL.
        genAccountProperties.FreightDiscount = Convert.ToDecimal(dataReader["FreightDiscount"]);
        // The column and property names differ here: ProLevel fills ProNumberLevel. A NULL column
        // reaches ParseEnum as "", and the second argument is the default value passed for that
        // option.
        genAccountProperties.ProNumberLevel = ShipmentHelpers.ParseEnum(dataReader["ProLevel"].ToString(), ProNumberAssignmentOption.None);
        genAccountProperties.ProNumberFixedPrefix = dataReader["ProFixedPrefix"].ToString();
        genAccountProperties.ProNumberFixedSuffix = dataReader["ProFixedSuffix"].ToString();
        genAccountProperties.ProNumberLength = dataReader["ProLength"].ToString();
        // ProSequence fills ProNumberIncrement; Update and Insert keep the same pairing in the
        // other direction.
        genAccountProperties.ProNumberIncrement = dataReader["ProSequence"].ToString();
        // ProMod fills ProNumerCheckDigit, again parsed from text with None passed as the default.
        genAccountProperties.ProNumerCheckDigit = ShipmentHelpers.ParseEnum(dataReader["ProMod"].ToString(), ProNumerCheckDigitOption.None);
        genAccountProperties.MeterNumber = dataReader["MeterNumber"].ToString();
        genAccountProperties.FtpUrl = dataReader["FtpUrl"].ToString();
        genAccountProperties.FtpUserName = dataReader["FtpUserName"].ToString();
        genAccountProperties.FtpPassword = dataReader["FtpPassword"].ToString();
        genAccountProperties.LabelRef1Text = dataReader["LabelRef1Text"].ToString();
        genAccountProperties.LabelRef1Field = dataReader["LabelRef1Field"].ToString();
        genAccountProperties.LabelRef2Text = dataReader["LabelRef2Text"].ToString();
        genAccountProperties.LabelRef2Field = dataReader["LabelRef2Field"].ToString();
        genAccountProperties.LabelRef3Text = dataReader["LabelRef3Text"].ToString();
        genAccountProperties.LabelRef3Field = dataReader["LabelRef3Field"].ToString();
        genAccountProperties.QRReferenceField = dataReader["QRReferenceField"].ToString();
        // These three options pass DEFAULT, AfterPickup and OnSiteLogin as defaults, while the
        // other parsed options pass None.
        genAccountProperties.LabelTemplateOption = ShipmentHelpers.ParseEnum(dataReader["LabelTemplateOption"].ToString(), LabelTemplateOption.DEFAULT);
        genAccountProperties.CloseDataOption = ShipmentHelpers.ParseEnum(dataReader["CloseDataOption"].ToString(), CloseDataOption.AfterPickup);
        genAccountProperties.TransmissionType = ShipmentHelpers.ParseEnum(dataReader["TransmissionType"].ToString(), TransmissionType.OnSiteLogin);
        genAccountProperties.TrackingNumberType = ShipmentHelpers.ParseEnum(dataReader["TrackingNumberType"].ToString(), TrackingNumberTypeOption.None);
        genAccountProperties.TrackingNumberPrefix = dataReader["TrackingNumberPrefix"].ToString();
        genAccountProperties.TrackingNumberForm = ShipmentHelpers.ParseEnum(dataReader["TrackingNumberForm"].ToString(), TrackingNumberFormOption.None);
        genAccountProperties.PackageRateWeightBreak = ShipmentHelpers.ParseEnum(dataReader["PackageRateWeightBreak"].ToString(), PackageRateWeightBreakOption.None);


        // Reached only when a row was read, so every property has been set from that row.
        return genAccountProperties;
    }


    /// <summary>
    /// Inserts or updates the specified GEN account
    /// </summary>
    /// <param name="anAccount">The GEN account to insert or update</param>    
    public static void Save(Account anAccount)
    {
        // Verify
        if (!(anAccount.AccountProperties.Item is GenAccountProperties))
        {
            // The is test is false for a null Item as well as for any other properties type, so
            // both cases raise the Required message naming GenAccountProperties.
            throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GenAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
        }

        // Get siteAccountId
        var siteAccountId = GetSiteAccountId(anAccount.SiteName, anAccount.AccountNumber);

        // Determine insert/update
        var isUpdate = Exists(anAccount.SiteName, anAccount.AccountNumber);

        // By this point GetSiteAccountId has already run and throws NotFound when the site has no
        // such account, so nothing is written then. string.Intern returns one shared instance per
        // distinct value, so saves of equal account numbers in this process take the same monitor.
        // The key ignores the site name, so equal numbers at different sites also wait on each
        // other, and the lock does not reach other processes.
        lock (string.Intern(anAccount.AccountNumber))
        {
            // Insert-Update
            if (isUpdate)
            {
                // Update addresses the GEN row by the SiteAccountId already resolved above.
                Update(siteAccountId, anAccount);
            }
            else
            {
                // Insert looks the SiteAccountId up again inside its own statement from the site
                // name and account number.
                Insert(siteAccountId, anAccount);
            }
        }
    }

    /// <summary>
    /// Deletes the specified site account with the specified carrier
    /// </summary>
    /// <param name="anAccount">An Account</param>
    public static void Delete(Account anAccount)
    {
        
        // Removes only the GEN row; the rstSiteAccounts and rstSites rows stay. The carrier joins
        // make the delete happen only when the site carries the carrier with the given
        // abbreviation, otherwise no row is touched.
        var commandText = @"
                            delete from rstSiteAccountGen
                            from 
	                            rstSiteAccountGen
	                            inner join rstSiteAccounts on SiteAccount_Id = SiteAccountID
	                            inner join rstSites on SiteID = rstSiteAccounts.Site_Id and SiteName = ? and AccountNumber = ?
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                            inner join rstCarriers on CarrierID = Carrier_ID and CarrierAbbreviation = ? 
                            ;
                            ";

        // Values follow the marker order of the joins: site name, account number, carrier
        // abbreviation.
        var sqlCommandParameters1 = new StatementParameters();
        // Site Name
        sqlCommandParameters1.Add("@DelSiteName", anAccount.SiteName);
        // Site Account
        sqlCommandParameters1.Add("@DelAccountNumber", anAccount.AccountNumber);
        // Carrier Abbreviation
        sqlCommandParameters1.Add("@DelCarrierAbbreviation", anAccount.CarrierAbbreviation);

        // Runs with Serializable isolation like Update and Insert; no affected-row count is read,
        // so deleting a row that is not there returns normally.
        Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, sqlCommandParameters1, true, IsolationLevel.Serializable);
    }

    /// <summary>
    /// Internal use only
    /// </summary>
    /// <param name="siteName">The name of the site</param>
    /// <param name="accountNumber">The account number</param>
    /// <returns>SiteAccountId</returns>
    public static int GetSiteAccountId(string siteName, string accountNumber)
    {
        // Joins only the site and account tables, with no GEN or carrier table, so it finds the
        // base account row even before any GEN row exists, which is what lets Save reach Insert.
        var commandText = @"select 
                                SiteAccountId 
                            from 
                                rstSiteAccounts 
                                inner join rstSites on SiteId = Site_Id and SiteName = ? and AccountNumber = ?";

        var sqlCommandParameters1 = new StatementParameters();
        // Site Name
        sqlCommandParameters1.Add("@SiteName", siteName);
        // Site Account
        sqlCommandParameters1.Add("@AccountNumber", accountNumber);

        // ExecuteScalar returns the first column of the first row, so when several rows match only
        // the first id is used.
        var result = Database.ExecuteScalar(DataSources.WeltaZo, commandText, sqlCommandParameters1);

        // null stands for no matching row and DBNull for a row whose id is NULL; both are treated
        // as not found.
        if (result == null || result == DBNull.Value)
        {
            throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "GEN Account"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound));
        }

        // The cast is an unboxing, so it succeeds only when the id arrives boxed as a 32-bit int.
        return (int)result;
    }

    /// <summary>
    /// Determines if the specified site has the specified account in the GEN account type
    /// </summary>
    /// <param name="siteName">The name of the site</param>
    /// <param name="accountNumber">The account number</param>
    /// <returns>True if found, false if not</returns>
    public static bool Exists(string siteName, string accountNumber)
    {
        // Counts GEN rows for the account at the site without any carrier filter. An aggregate
        // with no GROUP BY always returns one row, so the count is 0 rather than no row when
        // nothing matches.
        var commandText = @"
                                select 
	                                count(1)
                                from 
	                                rstSites 
	                                inner join rstSiteAccounts on SiteId = Site_Id and SiteName = ? and AccountNumber = ?
	                                inner join rstSiteAccountGen on SiteAccountId = SiteAccount_Id 
                                ";

        var sqlCommandParameters1 = new StatementParameters();
        // Site Name
        sqlCommandParameters1.Add("@SiteName", siteName);
        // Site Account
        sqlCommandParameters1.Add("@AccountNumber", accountNumber);

        var result = Database.ExecuteScalar(DataSources.WeltaZo, commandText, sqlCommandParameters1);

        // Guard for a missing or NULL scalar; with count(1) a number is expected, but a missing
        // value still reads as false.
        if (result == null || result == DBNull.Value)
        {
            return false;
        }

        // For example one GEN row gives 1 and true, none gives 0 and false.
        return ((int)result > 0);
    }

    /// <summary>
    /// Updates the specified row within the GEN account type
    /// </summary>
    /// <param name="siteAccountId">The SiteAccountId of the associated rstSiteAccounts row</param>
    /// <param name="anAccount">The Account to update</param>
    private static void Update(int siteAccountId, Account anAccount)
    {
        // The type is checked again here, and a non-GEN properties object gives null from the as
        // cast and raises the same Required error as Save.
        var properties = anAccount.AccountProperties.Item as GenAccountProperties;

        if (properties == null)
        {
            throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GenAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
        }
        // Most columns use case when len(?) = 0 then NULL else ? end: an empty string writes NULL,
        // and a NULL value makes len NULL, so the test is not true and the ELSE writes the NULL
        // value anyway. T-SQL len ignores trailing spaces, so "   " also becomes NULL.
        // ProNumberRequired and ProNumberRollover write 0 instead of NULL, and the last four
        // columns use NullIf with a single marker each.
        var commandText = @"
                            Update rstSiteAccountGen Set
                                Rated = case when len(?) = 0 then NULL else ? end,
                                ProNumberBegin = case when len(?) = 0 then NULL else ? end,
                                ProNumberCurrent = case 
                                                            when NullIf(ProNumberCurrent,'') is null then ? 
                                                            when IsNumeric(ProNumberCurrent) = 1 then case when (cast(? as decimal) > cast(ProNumberCurrent as decimal)) then ? else ProNumberCurrent end 
                                                            when ProNumberCurrent > ? then ProNumberCurrent 
                                                            else ? 
                                                        end,
                                ProNumberEnd = case when len(?) = 0 then NULL else ? end,
                                ProNumberRequired = case when len(?) = 0 then 0 else ? end,
                                ProNumberRollover = case when len(?) = 0 then 0 else ? end,
                                FreightRateActive = case when len(?) = 0 then NULL else ? end,
                                FreightCompany = case when len(?) = 0 then NULL else ? end,
                                FreightDiscount = case when len(?) = 0 then NULL else ? end,
                                ProLevel = case when len(?) = 0 then NULL else ? end,
                                ProFixedPrefix = case when len(?) = 0 then NULL else ? end,
                                ProFixedSuffix = case when len(?) = 0 then NULL else ? end,
                                ProLength = case when len(?) = 0 then NULL else ? end,
                                ProSequence = case when len(?) = 0 then NULL else ? end,
                                ProMod = case when len(?) = 0 then NULL else ? end,
                                MeterNumber = case when len(?) = 0 then NULL else ? end,
                                FtpUrl = case when len(?) = 0 then NULL else ? end,
                                FtpUserName = case when len(?) = 0 then NULL else ? end,
                                FtpPassword = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef1Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef2Field = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Text = case when len(?) = 0 then NULL else ? end,
                                LabelRef3Field = case when len(?) = 0 then NULL else ? end,
                                QRReferenceField = case when len(?) = 0 then NULL else ? end,
                                LabelTemplateOption = case when len(?) = 0 then NULL else ? end,
                                CloseDataOption = case when len(?) = 0 then NULL else ? end,
                                TransmissionType = case when len(?) = 0 then NULL else ? end,
                                TrackingNumberType = NullIf(?,''),
                                TrackingNumberPrefix = NullIf(?,''),
                                TrackingNumberForm = NullIf(?,''),
                                PackageRateWeightBreak = NullIf(?,'')
                            Where
                                SiteAccount_Id = ?";

        // Each CASE consumes two markers, so each value is added twice, the Test copy first for
        // the len check and then the value; ProNumberCurrent needs five copies for its five
        // markers. Dropping or reordering any Add shifts every later value into the wrong column.
        var sqlCommandParameters1 = new StatementParameters();
        // Rated
        sqlCommandParameters1.Add("@RatedTest", properties.Rated);
        // Rated is added twice with the same value, once for its len test and once for the value
        // written.
        sqlCommandParameters1.Add("@Rated", properties.Rated);
        // ProNumberBegin
        sqlCommandParameters1.Add("@ProNumberBeginTest", properties.ProNumberBegin);
        // Same two-copy pattern for ProNumberBegin, which becomes NULL when empty.
        sqlCommandParameters1.Add("@ProNumberBegin", properties.ProNumberBegin);
        // ProNumberCurrent
        sqlCommandParameters1.Add("@ProNumberCurrentTest1", properties.ProNumberCurrent);
        // The Test1 copy above feeds the first branch: a stored NULL or '' takes the incoming
        // value as it is, even when that value is empty. This Test2 copy is cast to decimal and
        // compared with a numeric stored value; T-SQL decimal with no precision is decimal(18,0),
        // so fractional parts are rounded before the comparison.
        sqlCommandParameters1.Add("@ProNumberCurrentTest2", properties.ProNumberCurrent);
        // Written only when the incoming number is larger: stored "100" with incoming "150" gives
        // 150 > 100 and stores "150", while incoming "90" keeps "100", so a numeric counter never
        // moves backward here. A non-numeric incoming value against a numeric stored one makes the
        // cast raise a conversion error and the whole update fails.
        sqlCommandParameters1.Add("@ProNumberCurrentTest3", properties.ProNumberCurrent);
        // For a non-numeric stored value the comparison is on text: stored "B10" against incoming
        // "A99" sorts after it, so "B10" is kept.
        sqlCommandParameters1.Add("@ProNumberCurrentTest4", properties.ProNumberCurrent);
        // The last copy is the ELSE branch, written when a non-numeric stored value does not sort
        // after the incoming one.
        sqlCommandParameters1.Add("@ProNumberCurrent", properties.ProNumberCurrent);
        // ProNumberEnd
        sqlCommandParameters1.Add("@ProNumberEndTest", properties.ProNumberEnd);
        // ProNumberEnd follows the NULL-on-empty rule, so clearing it removes the upper bound
        // stored for the range.
        sqlCommandParameters1.Add("@ProNumberEnd", properties.ProNumberEnd);
        // ProNumberRequired
        sqlCommandParameters1.Add("@ProNumberRequiredTest", properties.ProNumberRequired);
        // For ProNumberRequired an empty value writes 0 rather than NULL, unlike most columns.
        sqlCommandParameters1.Add("@ProNumberRequired", properties.ProNumberRequired);
        // ProNumberRollover
        sqlCommandParameters1.Add("@ProNumberRolloverTest", properties.ProNumberRollover);
        // ProNumberRollover likewise writes 0 when empty.
        sqlCommandParameters1.Add("@ProNumberRollover", properties.ProNumberRollover);
        // FreightRateActive
        sqlCommandParameters1.Add("@FreightRateActiveTest", properties.FreightRateActive);
        sqlCommandParameters1.Add("@FreightRateActive", properties.FreightRateActive);
        // FreightCompany
        sqlCommandParameters1.Add("@FreightCompanyTest", properties.FreightCompany);
        sqlCommandParameters1.Add("@FreightCompany", properties.FreightCompany);
        // FreightDiscount
        sqlCommandParameters1.Add("@FreightDiscountTest", properties.FreightDiscount);
        // The nullable discount is passed as it is here, while Insert converts it to text first.
        sqlCommandParameters1.Add("@FreightDiscount", properties.FreightDiscount);
        // ProLevel
        sqlCommandParameters1.Add("@ProLevelTest", properties.ProNumberLevel);
        // The ProNumberLevel enum is passed as it is here, while Insert passes its name through
        // ToString.
        sqlCommandParameters1.Add("@ProLevel", properties.ProNumberLevel);
        // ProFixedPrefix
        sqlCommandParameters1.Add("@ProFixedPrefixTest", properties.ProNumberFixedPrefix);
        sqlCommandParameters1.Add("@ProFixedPrefix", properties.ProNumberFixedPrefix);
        // ProFixedSuffix
        sqlCommandParameters1.Add("@ProFixedSuffixTest", properties.ProNumberFixedSuffix);
        sqlCommandParameters1.Add("@ProFixedSuffix", properties.ProNumberFixedSuffix);
        // ProLength
        sqlCommandParameters1.Add("@ProLengthTest", properties.ProNumberLength);
        sqlCommandParameters1.Add("@ProLength", properties.ProNumberLength);
        // ProSequence
        sqlCommandParameters1.Add("@ProSequenceTest", properties.ProNumberIncrement);
        // ProSequence is fed from ProNumberIncrement, matching the pairing used by GetProperties.
        sqlCommandParameters1.Add("@ProSequence", properties.ProNumberIncrement);
        // ProMod
        sqlCommandParameters1.Add("@ProModTest", properties.ProNumerCheckDigit);
        // ProMod is fed from ProNumerCheckDigit, passed as the enum value.
        sqlCommandParameters1.Add("@ProMod", properties.ProNumerCheckDigit);
        // MeterNumber
        sqlCommandParameters1.Add("@MeterNumberTest", properties.MeterNumber);
        sqlCommandParameters1.Add("@MeterNumber", properties.MeterNumber);
        // FtpUrl
        sqlCommandParameters1.Add("@FtpUrlTest", properties.FtpUrl);
        sqlCommandParameters1.Add("@FtpUrl", properties.FtpUrl);
        // FtpUserName
        sqlCommandParameters1.Add("@FtpUserNameTest", properties.FtpUserName);
        sqlCommandParameters1.Add("@FtpUserName", properties.FtpUserName);
        // FtpPassword
        sqlCommandParameters1.Add("@FtpPasswordTest", properties.FtpPassword);
        // An empty FTP password clears the stored one to NULL, like every other text setting here.
        sqlCommandParameters1.Add("@FtpPassword", properties.FtpPassword);
        // LabelRef1Text
        sqlCommandParameters1.Add("@LabelRef1TextTest", properties.LabelRef1Text);
        sqlCommandParameters1.Add("@LabelRef1Text", properties.LabelRef1Text);
        // LabelRef1Field
        sqlCommandParameters1.Add("@LabelRef1FieldTest", properties.LabelRef1Field);
        sqlCommandParameters1.Add("@LabelRef1Field", properties.LabelRef1Field);
        // LabelRef2Text
        sqlCommandParameters1.Add("@LabelRef2TextTest", properties.LabelRef2Text);
        sqlCommandParameters1.Add("@LabelRef2Text", properties.LabelRef2Text);
        // LabelRef2Field
        sqlCommandParameters1.Add("@LabelRef2FieldTest", properties.LabelRef2Field);
        sqlCommandParameters1.Add("@LabelRef2Field", properties.LabelRef2Field);
        // LabelRef3Text
        sqlCommandParameters1.Add("@LabelRef3TextTest", properties.LabelRef3Text);
        sqlCommandParameters1.Add("@LabelRef3Text", properties.LabelRef3Text);
        // LabelRef3Field
        sqlCommandParameters1.Add("@LabelRef3FieldTest", properties.LabelRef3Field);
        sqlCommandParameters1.Add("@LabelRef3Field", properties.LabelRef3Field);
        // QRReferenceField
        sqlCommandParameters1.Add("@QRReferenceFieldTest", properties.QRReferenceField);
        sqlCommandParameters1.Add("@QRReferenceField", properties.QRReferenceField);
        // LabelTemplateOption
        sqlCommandParameters1.Add("@LabelTemplateOptionTest", properties.LabelTemplateOption);
        sqlCommandParameters1.Add("@LabelTemplateOption", properties.LabelTemplateOption);
        // CloseDataOption
        sqlCommandParameters1.Add("@CloseDataOptionTest", properties.CloseDataOption);
        sqlCommandParameters1.Add("@CloseDataOption", properties.CloseDataOption);
        // TransmissionType
        sqlCommandParameters1.Add("@TransmissionTypeTest", properties.TransmissionType);
        // TransmissionType is the last column using the two-marker pattern; the four added after
        // it use one marker each.
        sqlCommandParameters1.Add("@TransmissionType", properties.TransmissionType);
        // TrackingNumberType
        sqlCommandParameters1.Add("@TrackingNumberType", properties.TrackingNumberType);
        // TrackingNumberPrefix
        sqlCommandParameters1.Add("@TrackingNumberPrefix", properties.TrackingNumberPrefix);
        // TrackingNumberForm
        sqlCommandParameters1.Add("@TrackingNumberForm", properties.TrackingNumberForm);
        // PackageRateWeightBreak
        sqlCommandParameters1.Add("@PackageRateWeightBreak", properties.PackageRateWeightBreak);
        // Site Account Id
        sqlCommandParameters1.Add("@SiteAccountId", siteAccountId);

        // The WHERE uses the SiteAccountId resolved by Save; if no GEN row has that id the
        // statement changes nothing. Runs with Serializable isolation.
        Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, sqlCommandParameters1, true, IsolationLevel.Serializable);
    }

    /// <summary>
    /// Inserts the account 
    /// </summary>
    /// <param name="siteAccountId">The SiteAccountId to consider when inserting the row</param>
    /// <param name="anAccount">An Account</param>
    private static void Insert(int siteAccountId, Account anAccount)
    {
        var properties = anAccount.AccountProperties.Item as GenAccountProperties;

        // Same as-cast check as Update, so a non-GEN properties object raises the Required error
        // here too.
        if (properties == null)
        {
            throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GenAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
        }

        // SiteAccount_ID is filled by a scalar subquery on site name and account number; it yields
        // NULL when no account matches and an error when several do. Every value column uses the
        // len test, so empty or NULL values become NULL, including ProNumberRequired and
        // ProNumberRollover, which Update would set to 0. ProNumberCurrent is stored as given,
        // with no forward-only comparison since no earlier value exists.
        var commandText = @"
                            insert into rstSiteAccountGen(
                                SiteAccount_ID,
                                Rated,
                                ProNumberBegin,
                                ProNumberCurrent,
                                ProNumberEnd,
                                ProNumberRequired,
                                ProNumberRollover,
                                ProNumberAlgorithm,
                                FreightRateActive,
                                FreightCompany,
                                FreightDiscount,
                                ProLevel,
                                ProFixedPrefix,
                                ProFixedSuffix,
                                ProLength,
                                ProSequence,
                                ProMod,
                                MeterNumber,
                                FtpUrl,
                                FtpUserName,
                                FtpPassword,
                                LabelRef1Text,
                                LabelRef1Field,
                                LabelRef2Text,
                                LabelRef2Field,
                                LabelRef3Text,
                                LabelRef3Field,
                                QRReferenceField,
                                LabelTemplateOption,
                                CloseDataOption,
                                TransmissionType,
                                TrackingNumberType,
                                TrackingNumberPrefix,
                                TrackingNumberForm,
                                PackageRateWeightBreak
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
                                NullIf(?,''),
                                NullIf(?,''),
                                NullIf(?,''),
                                NullIf(?,'')
                            ";

        // The first two markers belong to the SiteAccount_ID subquery, so site name and account
        // number come first.
        var sqlCommandParameters1 = new StatementParameters();
        // Site Account Id
        sqlCommandParameters1.Add("@SiteName", anAccount.SiteName);
        // Account number is the second subquery marker; the SiteAccountId is looked up from these
        // inside the statement.
        sqlCommandParameters1.Add("@AccountNumber", anAccount.AccountNumber);
        // Rated
        sqlCommandParameters1.Add("@RatedTest", properties.Rated);
        sqlCommandParameters1.Add("@Rated", properties.Rated);
        // ProNumberBegin
        sqlCommandParameters1.Add("@ProNumberBeginTest", properties.ProNumberBegin);
        sqlCommandParameters1.Add("@ProNumberBegin", properties.ProNumberBegin);
        // ProNumberCurrent
        sqlCommandParameters1.Add("@ProNumberCurrentTest", properties.ProNumberCurrent);
        // Only two copies here, since the insert has no stored value to compare against, unlike
        // the five used by Update.
        sqlCommandParameters1.Add("@ProNumberCurrent", properties.ProNumberCurrent);
        // ProNumberEnd
        sqlCommandParameters1.Add("@ProNumberEndTest", properties.ProNumberEnd);
        sqlCommandParameters1.Add("@ProNumberEnd", properties.ProNumberEnd);
        // ProNumberRequired
        sqlCommandParameters1.Add("@ProNumberRequiredTest", properties.ProNumberRequired);
        sqlCommandParameters1.Add("@ProNumberRequired", properties.ProNumberRequired);
        // ProNumberRollover
        sqlCommandParameters1.Add("@ProNumberRolloverTest", properties.ProNumberRollover);
        sqlCommandParameters1.Add("@ProNumberRollover", properties.ProNumberRollover);
        // ProNumberAlgorithm
        sqlCommandParameters1.Add("@ProNumberAlgorithmTest", string.Empty);
        // ProNumberAlgorithm is always empty on insert and so stored as NULL; Update never sets
        // this column, so it stays as inserted.
        sqlCommandParameters1.Add("@ProNumberAlgorithm", string.Empty);
        // FreightRateActive
        sqlCommandParameters1.Add("@FreightRateActiveTest", properties.FreightRateActive);
        sqlCommandParameters1.Add("@FreightRateActive", properties.FreightRateActive);
        // FreightCompany
        sqlCommandParameters1.Add("@FreightCompanyTest", properties.FreightCompany);
        sqlCommandParameters1.Add("@FreightCompany", properties.FreightCompany);
        // FreightDiscount
        sqlCommandParameters1.Add("@FreightDiscountTest", !properties.FreightDiscount.HasValue ? string.Empty : properties.FreightDiscount.Value.ToString());
        // With no discount both copies are "" and the column becomes NULL; a discount of 12.5
        // passes the text "12.5". The two lines build the same string through mirrored
        // conditionals.
        sqlCommandParameters1.Add("@FreightDiscount", properties.FreightDiscount.HasValue ? properties.FreightDiscount.Value.ToString() : string.Empty);
        // ProLevel
        sqlCommandParameters1.Add("@ProLevelTest", properties.ProNumberLevel.ToString());
        // ToString gives the enum member name, for example None becomes "None", which is never
        // empty, so ProLevel is never NULL after an insert; GetProperties parses that name back.
        sqlCommandParameters1.Add("@ProLevel", properties.ProNumberLevel.ToString());
        // ProFixedPrefix
        sqlCommandParameters1.Add("@ProFixedPrefixTest", properties.ProNumberFixedPrefix);
        sqlCommandParameters1.Add("@ProFixedPrefix", properties.ProNumberFixedPrefix);
        // ProFixedSuffix
        sqlCommandParameters1.Add("@ProFixedSuffixTest", properties.ProNumberFixedSuffix);
        sqlCommandParameters1.Add("@ProFixedSuffix", properties.ProNumberFixedSuffix);
        // ProLength
        sqlCommandParameters1.Add("@ProLengthTest", properties.ProNumberLength);
        sqlCommandParameters1.Add("@ProLength", properties.ProNumberLength);
        // ProSequence
        sqlCommandParameters1.Add("@ProSequenceTest", properties.ProNumberIncrement);
        sqlCommandParameters1.Add("@ProSequence", properties.ProNumberIncrement);
        // ProMod
        sqlCommandParameters1.Add("@ProModTest", properties.ProNumerCheckDigit.ToString());
        // Same as ProLevel: the check-digit option is stored by its member name and is never NULL.
        sqlCommandParameters1.Add("@ProMod", properties.ProNumerCheckDigit.ToString());
        // MeterNumber
        sqlCommandParameters1.Add("@MeterNumberTest", properties.MeterNumber);
        sqlCommandParameters1.Add("@MeterNumber", properties.MeterNumber);
        // FtpUrl
        sqlCommandParameters1.Add("@FtpUrlTest", properties.FtpUrl);
        sqlCommandParameters1.Add("@FtpUrl", properties.FtpUrl);
        // FtpUserName
        sqlCommandParameters1.Add("@FtpUserNameTest", properties.FtpUserName);
        sqlCommandParameters1.Add("@FtpUserName", properties.FtpUserName);
        // FtpPassword
        sqlCommandParameters1.Add("@FtpPasswordTest", properties.FtpPassword);
        // An empty FTP password inserts NULL, which GetProperties later reads back as "".
        sqlCommandParameters1.Add("@FtpPassword", properties.FtpPassword);
        // LabelRef1Text
        sqlCommandParameters1.Add("@LabelRef1TextTest", properties.LabelRef1Text);
        sqlCommandParameters1.Add("@LabelRef1Text", properties.LabelRef1Text);
        // LabelRef1Field
        sqlCommandParameters1.Add("@LabelRef1FieldTest", properties.LabelRef1Field);
        sqlCommandParameters1.Add("@LabelRef1Field", properties.LabelRef1Field);
        // LabelRef2Text
        sqlCommandParameters1.Add("@LabelRef2TextTest", properties.LabelRef2Text);
        sqlCommandParameters1.Add("@LabelRef2Text", properties.LabelRef2Text);
        // LabelRef2Field
        sqlCommandParameters1.Add("@LabelRef2FieldTest", properties.LabelRef2Field);
        sqlCommandParameters1.Add("@LabelRef2Field", properties.LabelRef2Field);
        // LabelRef3Text
        sqlCommandParameters1.Add("@LabelRef3TextTest", properties.LabelRef3Text);
        sqlCommandParameters1.Add("@LabelRef3Text", properties.LabelRef3Text);
        // LabelRef3Field
        sqlCommandParameters1.Add("@LabelRef3FieldTest", properties.LabelRef3Field);
        sqlCommandParameters1.Add("@LabelRef3Field", properties.LabelRef3Field);
        // QRReferenceField
        sqlCommandParameters1.Add("@QRReferenceFieldTest", properties.QRReferenceField);
        sqlCommandParameters1.Add("@QRReferenceField", properties.QRReferenceField);
        // LabelTemplateOption
        sqlCommandParameters1.Add("@LabelTemplateOptionTest", properties.LabelTemplateOption);
        // LabelTemplateOption is passed as the enum itself, without the ToString used for ProLevel
        // and ProMod.
        sqlCommandParameters1.Add("@LabelTemplateOption", properties.LabelTemplateOption);
        // CloseDataOption
        sqlCommandParameters1.Add("@CloseDataOptionTest", properties.CloseDataOption);
        sqlCommandParameters1.Add("@CloseDataOption", properties.CloseDataOption);
        // TransmissionType
        sqlCommandParameters1.Add("@TransmissionTypeTest", properties.TransmissionType);
        sqlCommandParameters1.Add("@TransmissionType", properties.TransmissionType);
        // TrackingNumberType
        sqlCommandParameters1.Add("@TrackingNumberType", properties.TrackingNumberType);
        // TrackingNumberPrefix
        sqlCommandParameters1.Add("@TrackingNumberPrefix", properties.TrackingNumberPrefix);
        // TrackingNumberForm
        sqlCommandParameters1.Add("@TrackingNumberForm", properties.TrackingNumberForm);
        // PackageRateWeightBreak
        sqlCommandParameters1.Add("@PackageRateWeightBreak", properties.PackageRateWeightBreak);

        // Runs with Serializable isolation like Update and Delete; since Save checked the id
        // first, the subquery normally finds the account.
        Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, sqlCommandParameters1, true, IsolationLevel.Serializable);
    }
}
