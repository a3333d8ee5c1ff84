-- Procedures of the management console (004): users, carriers and accounts, rates, fuel surcharges, regional carrier
-- settings, go-live account checks, support lookups and extracts. The fuel surcharge, regional carrier and DALSALOR
-- mailbox procedures serve the core (001) as well. A filter procedure gives the rows numbered pageBegin to pageEnd
-- (inclusive, from 1) of those whose text holds criteria (all for an empty one), then one row with the count of all.
DELIMITER $$

-- ---------------------------------------------------------------------------------------------------------
-- Users (the login procedures pelreto_GetUser and pelreto_UserChangePassword are in 3_procedures_021.sql)
-- ---------------------------------------------------------------------------------------------------------

-- The users whose field holds searchValue (searchType 1 user name, 2 first name, 3 last name, 4 e-mail, 5 site,
-- 6 workstation, 7 group; 0 all), active ones (activeType 1), inactive ones (2) or all (0): a row a workstation of the
-- user, in user order.
CREATE PROCEDURE pelreto_FindUsers(IN searchType INT, IN searchValue VARCHAR(255), IN activeType INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(searchValue, ''), '%');
    SELECT u.UserName, u.Password, u.FirstName, u.LastName, u.EmailAddress, u.Active, u.MustChangePassword,
           g.UserGroupName, w.WorkstationName
    FROM rstUsers u
        LEFT JOIN rstUserGroups g ON g.UserGroupID = u.UserGroup_ID
        LEFT JOIN rstUserWorkstations uw ON uw.User_Id = u.UserID
        LEFT JOIN rstWorkstations w ON w.WorkstationID = uw.Workstation_Id
    WHERE (IFNULL(activeType, 0) = 0 OR (activeType = 1 AND u.Active = 1) OR (activeType = 2 AND IFNULL(u.Active, 0) = 0))
      AND CASE IFNULL(searchType, 0)
            WHEN 1 THEN u.UserName LIKE pattern
            WHEN 2 THEN u.FirstName LIKE pattern
            WHEN 3 THEN u.LastName LIKE pattern
            WHEN 4 THEN u.EmailAddress LIKE pattern
            WHEN 5 THEN EXISTS (SELECT 1 FROM rstUserSites us INNER JOIN rstSites s ON s.SiteId = us.Site_Id
                                WHERE us.User_Id = u.UserID AND s.SiteName LIKE pattern)
            WHEN 6 THEN EXISTS (SELECT 1 FROM rstUserWorkstations x INNER JOIN rstWorkstations xw ON xw.WorkstationID = x.Workstation_Id
                                WHERE x.User_Id = u.UserID AND xw.WorkstationName LIKE pattern)
            WHEN 7 THEN g.UserGroupName LIKE pattern
            ELSE 1 END
    ORDER BY u.UserName, w.WorkstationName;
END$$

-- Adds a user of the company in the named group.
CREATE PROCEDURE pelreto_UserAdd(IN CompanyID INT, IN UserName VARCHAR(255), IN Password VARCHAR(255), IN FirstName VARCHAR(255),
    IN LastName VARCHAR(255), IN EmailAddress VARCHAR(255), IN Active TINYINT(1), IN UserGroupName VARCHAR(255),
    IN MustChangePassword TINYINT(1))
BEGIN
    INSERT INTO rstUsers (Company_ID, UserName, Password, FirstName, LastName, EmailAddress, Active, MustChangePassword,
        PasswordChanged, UserGroup_ID, FailedLoginCount)
    VALUES (CompanyID, UserName, Password, FirstName, LastName, EmailAddress, Active, MustChangePassword, NOW(),
        (SELECT g.UserGroupID FROM rstUserGroups g WHERE g.UserGroupName = UserGroupName LIMIT 1), 0);
END$$

-- Changes a user's names, e-mail, flags and group.
CREATE PROCEDURE pelreto_UserEdit(IN FirstName VARCHAR(255), IN LastName VARCHAR(255), IN EmailAddress VARCHAR(255), IN Active TINYINT(1),
    IN MustChangePassword TINYINT(1), IN UserName VARCHAR(255), IN UserGroupName VARCHAR(255))
BEGIN
    UPDATE rstUsers u
       SET u.FirstName = FirstName, u.LastName = LastName, u.EmailAddress = EmailAddress, u.Active = Active,
           u.MustChangePassword = MustChangePassword,
           u.UserGroup_ID = (SELECT g.UserGroupID FROM rstUserGroups g WHERE g.UserGroupName = UserGroupName LIMIT 1)
     WHERE u.UserName = UserName;
END$$

-- Deletes a user with its sites, workstations and former passwords.
CREATE PROCEDURE pelreto_UserDelete(IN UserName VARCHAR(255))
BEGIN
    DELETE us FROM rstUserSites us INNER JOIN rstUsers u ON u.UserID = us.User_Id WHERE u.UserName = UserName;
    DELETE uw FROM rstUserWorkstations uw INNER JOIN rstUsers u ON u.UserID = uw.User_Id WHERE u.UserName = UserName;
    DELETE h FROM rstUserHistory h WHERE h.UserName = UserName;
    DELETE u FROM rstUsers u WHERE u.UserName = UserName;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Carriers and accounts
-- ---------------------------------------------------------------------------------------------------------

-- The company's carriers ('1' for an active and for a generic one: carrier id 9000 and up).
CREATE PROCEDURE pelreto_ListCompanyCarrierInfo()
BEGIN
    SELECT c.CarrierAbbreviation, c.CarrierName, IF(MAX(cc.Active) = 1, '1', '0') AS IsActive, IF(c.CarrierID >= 9000, '1', '0') AS IsGeneric
    FROM rstCompanyCarriers cc
        INNER JOIN rstCarriers c ON c.CarrierID = cc.Carrier_Id
    GROUP BY c.CarrierID, c.CarrierAbbreviation, c.CarrierName
    ORDER BY c.CarrierAbbreviation;
END$$

-- A site's carriers, the same way.
CREATE PROCEDURE pelreto_ListSiteCarrierInfo(IN siteName VARCHAR(255))
BEGIN
    SELECT c.CarrierAbbreviation, c.CarrierName, IF(MAX(sc.Active) = 1, '1', '0') AS IsActive, IF(c.CarrierID >= 9000, '1', '0') AS IsGeneric
    FROM rstSites s
        INNER JOIN rstSiteCarriers sc ON sc.Site_Id = s.SiteId
        INNER JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
    WHERE s.SiteName = siteName
    GROUP BY c.CarrierID, c.CarrierAbbreviation, c.CarrierName
    ORDER BY c.CarrierAbbreviation;
END$$

-- DALSALOR accounts with their shipper number and commission status (M Master, A Child, P Pending, R Reset), active
-- accounts only when activeOnly.
CREATE PROCEDURE pelreto_FilterDalsalorAccountStatus(IN criteria VARCHAR(255), IN activeOnly TINYINT(1), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    DROP TEMPORARY TABLE IF EXISTS accountRows;
    CREATE TEMPORARY TABLE accountRows AS
        SELECT sa.AccountName, sa.AccountNumber, s.SiteName, IFNULL(d.ShipperNumber, '') AS ShipperNumber,
               CASE UPPER(d.CommissionStatus) WHEN 'M' THEN 'Master' WHEN 'A' THEN 'Child' WHEN 'P' THEN 'Pending'
                    WHEN 'R' THEN 'Reset' ELSE 'Unknown' END AS CommissionStatusFriendly,
               ROW_NUMBER() OVER (ORDER BY s.SiteName, sa.AccountName) AS RowNum
        FROM rstSiteAccountDalsalor d
            INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = d.SiteAccount_ID
            INNER JOIN rstSites s ON s.SiteId = sa.Site_Id
        WHERE (IFNULL(activeOnly, 0) = 0 OR sa.Active = 1)
          AND CONCAT_WS(' ', sa.AccountName, sa.AccountNumber, s.SiteName, d.ShipperNumber) LIKE pattern;
    SELECT * FROM accountRows WHERE RowNum BETWEEN pageBegin AND pageEnd ORDER BY RowNum;
    SELECT COUNT(*) FROM accountRows;
    DROP TEMPORARY TABLE accountRows;
END$$

-- FDX accounts with their web service settings.
CREATE PROCEDURE pelreto_FilterFdxAccountStatus(IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    DROP TEMPORARY TABLE IF EXISTS accountRows;
    CREATE TEMPORARY TABLE accountRows AS
        SELECT sa.AccountName, sa.AccountNumber, s.SiteName, f.MeterNumber, f.FwsAccountNumber, f.FwsMeterVersion, f.FwsUserVersion,
               f.MeterType, f.ServerHostName, f.ServerPort, f.FwsUserKey, f.FwsUserPwd, f.Registered, f.Subscribed,
               ROW_NUMBER() OVER (ORDER BY s.SiteName, sa.AccountName) AS RowNum
        FROM rstSiteAccountFdx f
            INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = f.SiteAccount_Id
            INNER JOIN rstSites s ON s.SiteId = sa.Site_Id
        WHERE CONCAT_WS(' ', sa.AccountName, sa.AccountNumber, s.SiteName, f.MeterNumber, f.FwsAccountNumber) LIKE pattern;
    SELECT * FROM accountRows WHERE RowNum BETWEEN pageBegin AND pageEnd ORDER BY RowNum;
    SELECT COUNT(*) FROM accountRows;
    DROP TEMPORARY TABLE accountRows;
END$$

-- LSO accounts with their settings.
CREATE PROCEDURE pelreto_FilterLsoAccountStatus(IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    DROP TEMPORARY TABLE IF EXISTS accountRows;
    CREATE TEMPORARY TABLE accountRows AS
        SELECT sa.AccountName, sa.AccountNumber, s.SiteName, l.LsoMode, l.BillingAccountNumber, l.CustomerNumber, l.FtpPassword,
               l.FtpServerName, l.FtpLogin, l.PlusServiceEnabled, l.IsSimple, l.IsVerified,
               ROW_NUMBER() OVER (ORDER BY s.SiteName, sa.AccountName) AS RowNum
        FROM rstSiteAccountLSO l
            INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = l.SiteAccount_ID
            INNER JOIN rstSites s ON s.SiteId = sa.Site_Id
        WHERE CONCAT_WS(' ', sa.AccountName, sa.AccountNumber, s.SiteName, l.CustomerNumber, l.BillingAccountNumber) LIKE pattern;
    SELECT * FROM accountRows WHERE RowNum BETWEEN pageBegin AND pageEnd ORDER BY RowNum;
    SELECT COUNT(*) FROM accountRows;
    DROP TEMPORARY TABLE accountRows;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Dimensional weight factors of a carrier's services
-- ---------------------------------------------------------------------------------------------------------

CREATE PROCEDURE pelreto_DimWeightFactor_Get(IN carrierAbbreviation VARCHAR(255))
BEGIN
    SELECT c.CarrierAbbreviation, cs.ServiceCode, cs.ServiceName, cs.DefDimWeightFactor AS DimWeightFactor, cs.DimWeightExpr,
           COALESCE((SELECT MAX(cps.Description) FROM rstCompanyServices cps WHERE cps.CarrierService_ID = cs.CarrierServiceID), cs.ServiceName) AS ServiceDesc
    FROM rstCarrierServices cs
        INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
    WHERE c.CarrierAbbreviation = carrierAbbreviation
    ORDER BY cs.ServiceCode;
END$$

-- Sets the factor and expression of the services of <root><item ca="carrier" cs="service code" /></root>.
CREATE PROCEDURE pelreto_DimWeightFactor_Set(IN dimWeightFactor INT, IN dimWeightFactorExpr VARCHAR(255), IN services LONGTEXT)
BEGIN
    DECLARE items INT DEFAULT IFNULL(ExtractValue(services, 'count(/root/item)'), 0);
    DECLARE i INT DEFAULT 1;
    WHILE i <= items DO
        UPDATE rstCarrierServices cs
            INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
           SET cs.DefDimWeightFactor = dimWeightFactor, cs.DimWeightExpr = NULLIF(dimWeightFactorExpr, '')
         WHERE c.CarrierAbbreviation = ExtractValue(services, CONCAT('/root/item[', i, ']/@ca'))
           AND cs.ServiceCode = ExtractValue(services, CONCAT('/root/item[', i, ']/@cs'));
        SET i = i + 1;
    END WHILE;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Fuel surcharges
-- ---------------------------------------------------------------------------------------------------------

-- The company's carriers, each with its group (Generic for carrier id 9000 and up, else Licensed).
CREATE PROCEDURE pelreto_FuelSuchargeCarriers()
BEGIN
    SELECT c.CarrierAbbreviation, IF(c.CarrierID >= 9000, 'Generic', 'Licensed') AS CarrierType
    FROM rstCarriers c
    WHERE EXISTS (SELECT 1 FROM rstCompanyCarriers cc WHERE cc.Carrier_Id = c.CarrierID AND cc.Active = 1)
    ORDER BY IF(c.CarrierID >= 9000, 1, 0), c.CarrierAbbreviation;
END$$

-- A carrier's fuel surcharge categories (those of '*' when it has none of its own).
CREATE PROCEDURE pelreto_FuelSuchargeCarrierCategories(IN carrierAbbreviation VARCHAR(255))
BEGIN
    SELECT f.Category
    FROM rstFuelSurchargeCategories f
    WHERE f.CarrierAbbreviation = IF(EXISTS (SELECT 1 FROM rstFuelSurchargeCategories x WHERE x.CarrierAbbreviation = carrierAbbreviation),
                                     carrierAbbreviation, '*')
    ORDER BY f.Category;
END$$

-- A carrier's fuel surcharges (every carrier's for an empty abbreviation), each with the date the next one of its
-- category starts (ExpirationDate); effectiveOnly keeps those in effect today or later.
CREATE PROCEDURE pelreto_FuelSurchargeSelect(IN carrierAbbreviation VARCHAR(255), IN effectiveOnly INT)
BEGIN
    SELECT v.CarrierAbbreviation, v.Category, v.FuelSurchargePercent, v.EffectiveDate, v.FuelSurchargeID, v.ExpirationDate, v.Modified
    FROM (
        SELECT f.CarrierAbbreviation, f.Category, f.FuelSurchargePercent, f.EffectiveDate, f.FuelSurchargeID, f.Modified,
               LEAD(f.EffectiveDate) OVER (PARTITION BY f.CarrierAbbreviation, f.Category ORDER BY f.EffectiveDate) AS ExpirationDate
        FROM rstFuelSurcharges f
        WHERE IFNULL(carrierAbbreviation, '') = '' OR f.CarrierAbbreviation = carrierAbbreviation
    ) v
    WHERE IFNULL(effectiveOnly, 0) = 0 OR v.ExpirationDate IS NULL OR v.ExpirationDate > CURDATE()
    ORDER BY v.CarrierAbbreviation, v.Category, v.EffectiveDate DESC;
END$$

-- Sets the surcharge of a carrier's category from a date (adds it, or changes the one of that date).
CREATE PROCEDURE pelreto_FuelSurchargeEdit(IN carrierAbbreviation VARCHAR(255), IN category VARCHAR(255), IN amount DECIMAL(19,4),
    IN effectiveDate DATETIME)
BEGIN
    INSERT INTO rstFuelSurcharges (CarrierAbbreviation, Category, FuelSurchargePercent, EffectiveDate, Modified)
    VALUES (carrierAbbreviation, category, amount, DATE(effectiveDate), NOW())
    ON DUPLICATE KEY UPDATE FuelSurchargePercent = VALUES(FuelSurchargePercent), Modified = NOW();
END$$

CREATE PROCEDURE pelreto_FuelSurchargeDelete(IN carrierAbbreviation VARCHAR(255), IN category VARCHAR(255), IN effectiveDate DATETIME)
BEGIN
    DELETE f FROM rstFuelSurcharges f
    WHERE f.CarrierAbbreviation = carrierAbbreviation AND f.Category = category AND f.EffectiveDate = DATE(effectiveDate);
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Regional carrier settings and the DALSALOR mailbox
-- ---------------------------------------------------------------------------------------------------------

CREATE PROCEDURE pelreto_SelectRegionalCarrierProperties(IN carrierAbbreviation VARCHAR(255))
BEGIN
    SELECT p.CARRIER_ABBREVIATION, p.PROP_NAME, p.PROP_VALUE, p.MODIFIED
    FROM rstRegionalCarrierProperties p
    WHERE p.CARRIER_ABBREVIATION = carrierAbbreviation
    ORDER BY p.PROP_NAME;
END$$

CREATE PROCEDURE pelreto_SetRegionalCarrierProperty(IN carrierAbbreviation VARCHAR(255), IN propertyName VARCHAR(255), IN propertyValue VARCHAR(4000))
BEGIN
    INSERT INTO rstRegionalCarrierProperties (CARRIER_ABBREVIATION, PROP_NAME, PROP_VALUE, MODIFIED)
    VALUES (carrierAbbreviation, propertyName, propertyValue, NOW())
    ON DUPLICATE KEY UPDATE PROP_VALUE = VALUES(PROP_VALUE), MODIFIED = NOW();
END$$

CREATE PROCEDURE pelreto_SetDalsalorMailboxShipperProperty(IN shipperNumber VARCHAR(255), IN propName VARCHAR(255), IN propValue VARCHAR(255))
BEGIN
    IF EXISTS (SELECT 1 FROM DALSALOR_MAILBOX_SHIPPER m WHERE m.SHIPPER_NUM = shipperNumber AND m.Prop_Name = propName) THEN
        UPDATE DALSALOR_MAILBOX_SHIPPER m SET m.PROP_VALUE = propValue WHERE m.SHIPPER_NUM = shipperNumber AND m.Prop_Name = propName;
    ELSE
        INSERT INTO DALSALOR_MAILBOX_SHIPPER (SHIPPER_NUM, Prop_Name, PROP_VALUE) VALUES (shipperNumber, propName, propValue);
    END IF;
END$$

-- The mailbox sequence numbers of each DALSALOR shipper, with its accounts.
CREATE PROCEDURE pelreto_DalsalorMailboxLwsSeqNumExtract()
BEGIN
    SELECT q.SHIPPER_NUM, q.SEQ_NAME, q.SEQ_VALUE, s.SiteName, sa.AccountName, sa.AccountNumber
    FROM DALSALOR_SEQUENCE_SHIPPER q
        LEFT JOIN rstSiteAccountDalsalor d ON d.ShipperNumber = q.SHIPPER_NUM
        LEFT JOIN rstSiteAccounts sa ON sa.SiteAccountId = d.SiteAccount_ID
        LEFT JOIN rstSites s ON s.SiteId = sa.Site_Id
    ORDER BY q.SHIPPER_NUM, q.SEQ_NAME;
END$$

-- The mailbox's system properties (its versions and settings).
CREATE PROCEDURE pelreto_DalsalorMailboxVersionExport()
BEGIN
    SELECT m.Prop_Name AS PROP_NAME, m.PROP_VALUE FROM DALSALOR_MAILBOX_SYSTEM m ORDER BY m.Prop_Name;
END$$

-- The sites with their addresses and each carrier account.
CREATE PROCEDURE pelreto_ExtractSiteInfo()
BEGIN
    SELECT s.SiteName, s.SiteAlias, s.Active AS SiteActive, s.SiteContact, s.SiteAddress1, s.SiteAddress2, s.SiteAddress3, s.SiteCity,
           s.SiteState, s.SiteZip, co.CountryName AS SiteCountry, s.SitePhone, s.SiteFax, s.SiteEmail, s.Timezone, c.CarrierAbbreviation,
           sa.AccountName, sa.AccountNumber, sa.Active AS AccountActive, sa.DefaultAccount
    FROM rstSites s
        LEFT JOIN rstCountries co ON co.CountryId = s.SiteCountry_Id
        LEFT JOIN rstSiteAccounts sa ON sa.Site_Id = s.SiteId
        LEFT JOIN rstSiteCarriers sc ON sc.SiteCarrierID = sa.SiteCarrier_ID
        LEFT JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
    ORDER BY s.SiteName, c.CarrierAbbreviation, sa.AccountName;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Package rates in effect: corporate rates (Corp) of the carriers, negotiated rates (Neg) of the accounts, each
-- commercial or residential (ComRes: Commercial, Residential), from an effective date. An empty filter value keeps all.
-- ---------------------------------------------------------------------------------------------------------

CREATE PROCEDURE pelreto_GetActiveRatesSummary(IN CarrierAbbr VARCHAR(255), IN CorpNeg VARCHAR(50), IN ComRes VARCHAR(50),
    IN SiteName VARCHAR(255), IN AccountNumber VARCHAR(255))
BEGIN
    SELECT v.CorpNeg, v.ComRes, v.CarrierAbbreviation, v.SiteName, v.AccountNumber, v.EffectiveDate, COUNT(*) AS Rates
    FROM (
        SELECT 'Corp' AS CorpNeg, IF(r.Residential = 1, 'Residential', 'Commercial') AS ComRes, c.CarrierAbbreviation,
               '' AS SiteName, '' AS AccountNumber, r.EffectiveDate
        FROM rstCorpRates r
            INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = r.CarrierService_id
            INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
        WHERE r.ExpirationDate IS NULL OR r.ExpirationDate >= CURDATE()
        UNION ALL
        SELECT 'Neg', IF(r.Residential = 1, 'Residential', 'Commercial'), c.CarrierAbbreviation, s.SiteName, sa.AccountNumber, r.EffectiveDate
        FROM rstNegRates r
            INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = r.CarrierService_id
            INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
            INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = r.SiteAccount_ID
            INNER JOIN rstSites s ON s.SiteId = sa.Site_Id
        WHERE r.ExpirationDate IS NULL OR r.ExpirationDate >= CURDATE()
    ) v
    WHERE (IFNULL(CarrierAbbr, '') = '' OR v.CarrierAbbreviation = CarrierAbbr)
      AND (IFNULL(CorpNeg, '') = '' OR LEFT(CorpNeg, 3) = v.CorpNeg)
      AND (IFNULL(ComRes, '') = '' OR v.ComRes = ComRes)
      AND (IFNULL(SiteName, '') = '' OR v.CorpNeg = 'Corp' OR v.SiteName = SiteName)
      AND (IFNULL(AccountNumber, '') = '' OR v.CorpNeg = 'Corp' OR v.AccountNumber = AccountNumber)
    GROUP BY v.CorpNeg, v.ComRes, v.CarrierAbbreviation, v.SiteName, v.AccountNumber, v.EffectiveDate
    ORDER BY v.CorpNeg, v.ComRes, v.CarrierAbbreviation, v.SiteName, v.AccountNumber, v.EffectiveDate DESC;
END$$

-- The services that have rates of a summary row (EffectiveDate yyyy-mm-dd, any for an empty one).
CREATE PROCEDURE pelreto_GetActiveRatesDetailServices(IN CarrierAbbr VARCHAR(255), IN CorpNeg VARCHAR(50), IN ComRes VARCHAR(50),
    IN SiteName VARCHAR(255), IN AccountNumber VARCHAR(255), IN EffectiveDate VARCHAR(50))
BEGIN
    DECLARE residential INT DEFAULT CASE ComRes WHEN 'Residential' THEN 1 WHEN 'Commercial' THEN 0 END;
    DECLARE fromDate DATE DEFAULT CASE WHEN IFNULL(EffectiveDate, '') <> '' THEN DATE(EffectiveDate) END;
    SELECT DISTINCT cs.ServiceCode, cs.ServiceName
    FROM rstCarrierServices cs
        INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
    WHERE c.CarrierAbbreviation = CarrierAbbr
      AND CASE WHEN LEFT(CorpNeg, 3) = 'Neg' THEN
              EXISTS (SELECT 1 FROM rstNegRates r INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = r.SiteAccount_ID
                          INNER JOIN rstSites s ON s.SiteId = sa.Site_Id
                      WHERE r.CarrierService_id = cs.CarrierServiceID AND (residential IS NULL OR r.Residential = residential)
                        AND (fromDate IS NULL OR DATE(r.EffectiveDate) = fromDate)
                        AND (IFNULL(SiteName, '') = '' OR s.SiteName = SiteName) AND (IFNULL(AccountNumber, '') = '' OR sa.AccountNumber = AccountNumber))
          ELSE
              EXISTS (SELECT 1 FROM rstCorpRates r
                      WHERE r.CarrierService_id = cs.CarrierServiceID AND (residential IS NULL OR r.Residential = residential)
                        AND (fromDate IS NULL OR DATE(r.EffectiveDate) = fromDate))
          END
    ORDER BY cs.ServiceCode;
END$$

-- The rates (ShipWeight, Zone_ID, Rate) of a service of a summary row.
CREATE PROCEDURE pelreto_GetActiveRatesDetailRates(IN CarrierAbbr VARCHAR(255), IN CorpNeg VARCHAR(50), IN ComRes VARCHAR(50),
    IN SiteName VARCHAR(255), IN AccountNumber VARCHAR(255), IN ServiceCode VARCHAR(255), IN EffectiveDate VARCHAR(50))
BEGIN
    DECLARE residential INT DEFAULT CASE ComRes WHEN 'Residential' THEN 1 WHEN 'Commercial' THEN 0 END;
    DECLARE fromDate DATE DEFAULT CASE WHEN IFNULL(EffectiveDate, '') <> '' THEN DATE(EffectiveDate) END;
    IF LEFT(CorpNeg, 3) = 'Neg' THEN
        SELECT r.ShipWeight, r.Zone_Id AS Zone_ID, r.NegRate AS Rate
        FROM rstNegRates r
            INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = r.CarrierService_id
            INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
            INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = r.SiteAccount_ID
            INNER JOIN rstSites s ON s.SiteId = sa.Site_Id
        WHERE c.CarrierAbbreviation = CarrierAbbr AND cs.ServiceCode = ServiceCode AND (residential IS NULL OR r.Residential = residential)
          AND (fromDate IS NULL OR DATE(r.EffectiveDate) = fromDate)
          AND (IFNULL(SiteName, '') = '' OR s.SiteName = SiteName) AND (IFNULL(AccountNumber, '') = '' OR sa.AccountNumber = AccountNumber)
        ORDER BY r.ShipWeight, r.Zone_Id;
    ELSE
        SELECT r.ShipWeight, r.Zone_Id AS Zone_ID, r.CorpRate AS Rate
        FROM rstCorpRates r
            INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = r.CarrierService_id
            INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
        WHERE c.CarrierAbbreviation = CarrierAbbr AND cs.ServiceCode = ServiceCode AND (residential IS NULL OR r.Residential = residential)
          AND (fromDate IS NULL OR DATE(r.EffectiveDate) = fromDate)
        ORDER BY r.ShipWeight, r.Zone_Id;
    END IF;
END$$

-- The carriers whose corporate package rates can be imported: the company's active ones.
CREATE PROCEDURE pelreto_GetPackageCorpRateImportCarriers()
BEGIN
    SELECT DISTINCT c.CarrierAbbreviation
    FROM rstCarriers c INNER JOIN rstCompanyCarriers cc ON cc.Carrier_Id = c.CarrierID AND cc.Active = 1
    ORDER BY c.CarrierAbbreviation;
END$$

-- The carriers of a site that have accounts, whose negotiated package rates can be imported.
CREATE PROCEDURE pelreto_GetPackageNegRateImportCarriers(IN siteName VARCHAR(255))
BEGIN
    SELECT DISTINCT c.CarrierAbbreviation
    FROM rstSites s
        INNER JOIN rstSiteCarriers sc ON sc.Site_Id = s.SiteId
        INNER JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
        INNER JOIN rstSiteAccounts sa ON sa.SiteCarrier_ID = sc.SiteCarrierID
    WHERE s.SiteName = siteName
    ORDER BY c.CarrierAbbreviation;
END$$

CREATE PROCEDURE pelreto_GetPackageNegRateImportAccounts(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255))
BEGIN
    SELECT sa.AccountNumber, sa.AccountName, sa.SiteAccountId
    FROM rstSites s
        INNER JOIN rstSiteAccounts sa ON sa.Site_Id = s.SiteId
        INNER JOIN rstSiteCarriers sc ON sc.SiteCarrierID = sa.SiteCarrier_ID
        INNER JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
    WHERE s.SiteName = siteName AND c.CarrierAbbreviation = carrierAbbreviation
    ORDER BY sa.AccountName;
END$$

-- The package rate change log, newest first.
CREATE PROCEDURE pelreto_GetPackageRateChangeLogs(IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    SELECT v.* FROM (
        SELECT l.*, ROW_NUMBER() OVER (ORDER BY l.LogDate DESC, l.PackageRateChangeLogID DESC) AS RowNum
        FROM rstPackageRateChangeLog l
        WHERE CONCAT_WS(' ', l.Action, l.Carrier, l.Description, l.FileName, l.Mode, l.RateType, l.Reference, l.Result, l.UserName) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM rstPackageRateChangeLog l
    WHERE CONCAT_WS(' ', l.Action, l.Carrier, l.Description, l.FileName, l.Mode, l.RateType, l.Reference, l.Result, l.UserName) LIKE pattern;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Special service fees: corporate ones of a carrier's services, negotiated ones of an account. A fee applies from its
-- effective date. The lists name the carrier service special services as <root><item cssi="id" e="date" /></root>;
-- each change is kept in the admin history.
-- ---------------------------------------------------------------------------------------------------------

-- The special services of the carriers that have services to rate.
CREATE PROCEDURE pelreto_SpecialServiceRateAvailability()
BEGIN
    SELECT DISTINCT c.CarrierAbbreviation, ss.SpecialServiceName
    FROM rstCarrierServicesSpecialServices css
        INNER JOIN rstSpecialServices ss ON ss.SpecialServiceID = css.SpecialService_ID
        INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = css.CarrierService_ID
        INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
    ORDER BY c.CarrierAbbreviation, ss.SpecialServiceName;
END$$

-- The services of a carrier that offer a special service.
CREATE PROCEDURE pelreto_SpecialServiceServiceAvailability(IN CarrierAbbreviation VARCHAR(255), IN SpecialServiceName VARCHAR(255))
BEGIN
    SELECT css.CarrierServiceSpecialServiceID, cs.ServiceName, cs.ServiceCode
    FROM rstCarrierServicesSpecialServices css
        INNER JOIN rstSpecialServices ss ON ss.SpecialServiceID = css.SpecialService_ID
        INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = css.CarrierService_ID
        INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
    WHERE c.CarrierAbbreviation = CarrierAbbreviation AND ss.SpecialServiceName = SpecialServiceName
    ORDER BY cs.ServiceCode;
END$$

-- The corporate fees.
CREATE PROCEDURE pelreto_SpecialServiceCorpRatesGet()
BEGIN
    SELECT css.CarrierServiceSpecialServiceID, c.CarrierAbbreviation, cs.ServiceName, ss.SpecialServiceName, r.ChargeFee, r.EffectiveDate
    FROM rstSpecialServicesCorpRates r
        INNER JOIN rstCarrierServicesSpecialServices css ON css.CarrierServiceSpecialServiceID = r.CarrierServiceSpecialService_ID
        INNER JOIN rstSpecialServices ss ON ss.SpecialServiceID = css.SpecialService_ID
        INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = css.CarrierService_ID
        INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
    ORDER BY c.CarrierAbbreviation, ss.SpecialServiceName, cs.ServiceName, r.EffectiveDate DESC;
END$$

CREATE PROCEDURE pelreto_SpecialServiceCorpRatesAdd(IN ChargeFee DECIMAL(19,4), IN EffectiveDate DATETIME, IN CarrierServiceSS LONGTEXT,
    IN AdminHistoryDescription VARCHAR(255))
BEGIN
    DECLARE items INT DEFAULT IFNULL(ExtractValue(CarrierServiceSS, 'count(/root/item)'), 0);
    DECLARE i INT DEFAULT 1;
    DECLARE id INT;
    WHILE i <= items DO
        SET id = CAST(ExtractValue(CarrierServiceSS, CONCAT('/root/item[', i, ']/@cssi')) AS INT);
        DELETE r FROM rstSpecialServicesCorpRates r WHERE r.CarrierServiceSpecialService_ID = id AND r.EffectiveDate = EffectiveDate;
        INSERT INTO rstSpecialServicesCorpRates (CarrierServiceSpecialService_ID, ChargeFee, EffectiveDate) VALUES (id, ChargeFee, EffectiveDate);
        SET i = i + 1;
    END WHILE;
    INSERT INTO rstAdminHistory (`DateTime`, ObjectType, ObjectName, EventType) VALUES (NOW(), 'Special Service Rate', AdminHistoryDescription, 'Added');
END$$

-- Reads the id and effective date of item i of a fee list (the date in the console's text form).
CREATE PROCEDURE pelreto_SpecialServiceRateItem(IN list LONGTEXT, IN i INT, OUT id INT, OUT effective DATETIME)
BEGIN
    SET id = CAST(ExtractValue(list, CONCAT('/root/item[', i, ']/@cssi')) AS INT);
    CALL pelreto_ParseDateText(ExtractValue(list, CONCAT('/root/item[', i, ']/@e')), effective);
END$$

CREATE PROCEDURE pelreto_SpecialServiceCorpRatesEdit(IN `xml` LONGTEXT, IN ChargeFee DECIMAL(19,4), IN AdminHistoryDescription VARCHAR(255))
BEGIN
    DECLARE items INT DEFAULT IFNULL(ExtractValue(`xml`, 'count(/root/item)'), 0);
    DECLARE i INT DEFAULT 1;
    DECLARE id INT;
    DECLARE effective DATETIME;
    WHILE i <= items DO
        CALL pelreto_SpecialServiceRateItem(`xml`, i, id, effective);
        UPDATE rstSpecialServicesCorpRates r SET r.ChargeFee = ChargeFee
         WHERE r.CarrierServiceSpecialService_ID = id AND (effective IS NULL OR r.EffectiveDate = effective);
        SET i = i + 1;
    END WHILE;
    INSERT INTO rstAdminHistory (`DateTime`, ObjectType, ObjectName, EventType) VALUES (NOW(), 'Special Service Rate', AdminHistoryDescription, 'Changed');
END$$

CREATE PROCEDURE pelreto_SpecialServiceCorpRatesDelete(IN CarrierServiceSpecialServiceIDs LONGTEXT, IN AdminHistoryDescription VARCHAR(255))
BEGIN
    DECLARE items INT DEFAULT IFNULL(ExtractValue(CarrierServiceSpecialServiceIDs, 'count(/root/item)'), 0);
    DECLARE i INT DEFAULT 1;
    DECLARE id INT;
    DECLARE effective DATETIME;
    WHILE i <= items DO
        CALL pelreto_SpecialServiceRateItem(CarrierServiceSpecialServiceIDs, i, id, effective);
        DELETE r FROM rstSpecialServicesCorpRates r
        WHERE r.CarrierServiceSpecialService_ID = id AND (effective IS NULL OR r.EffectiveDate = effective);
        SET i = i + 1;
    END WHILE;
    INSERT INTO rstAdminHistory (`DateTime`, ObjectType, ObjectName, EventType) VALUES (NOW(), 'Special Service Rate', AdminHistoryDescription, 'Deleted');
END$$

-- The account of the negotiated fee procedures: the console gives its number and its name, either way round.
CREATE PROCEDURE pelreto_SpecialServiceRateAccount(IN first VARCHAR(255), IN second VARCHAR(255), OUT siteAccountId INT)
BEGIN
    SET siteAccountId = (
        SELECT sa.SiteAccountId FROM rstSiteAccounts sa
        WHERE sa.AccountNumber IN (first, second) OR sa.AccountName IN (first, second)
        ORDER BY (sa.AccountNumber = first AND IFNULL(sa.AccountName = second, 1)) DESC, (sa.AccountNumber = first) DESC,
                 (sa.AccountNumber = second) DESC, sa.SiteAccountId
        LIMIT 1);
END$$

-- The negotiated fees of an account (its number or name), of a carrier and special service when given.
CREATE PROCEDURE pelreto_SpecialServiceNegRatesGet(IN CarrierAbbreviation VARCHAR(255), IN SpecialServiceName VARCHAR(255), IN AccountName VARCHAR(255))
BEGIN
    DECLARE accountId INT;
    CALL pelreto_SpecialServiceRateAccount(AccountName, NULL, accountId);
    SELECT css.CarrierServiceSpecialServiceID, c.CarrierAbbreviation, cs.ServiceName, ss.SpecialServiceName, r.ChargeFee, r.EffectiveDate
    FROM rstSpecialServicesNegRates r
        INNER JOIN rstCarrierServicesSpecialServices css ON css.CarrierServiceSpecialServiceID = r.CarrierServiceSpecialService_ID
        INNER JOIN rstSpecialServices ss ON ss.SpecialServiceID = css.SpecialService_ID
        INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = css.CarrierService_ID
        INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
    WHERE r.SiteAccount_ID = accountId
      AND (IFNULL(CarrierAbbreviation, '') = '' OR c.CarrierAbbreviation = CarrierAbbreviation)
      AND (IFNULL(SpecialServiceName, '') = '' OR ss.SpecialServiceName = SpecialServiceName)
    ORDER BY c.CarrierAbbreviation, ss.SpecialServiceName, cs.ServiceName, r.EffectiveDate DESC;
END$$

CREATE PROCEDURE pelreto_SpecialServiceNegRatesAdd(IN ChargeFee DECIMAL(19,4), IN EffectiveDate DATETIME, IN CarrierServiceSS LONGTEXT,
    IN AccountName VARCHAR(255), IN AdminHistoryDescription VARCHAR(255), IN AccountNumber VARCHAR(255))
BEGIN
    DECLARE items INT DEFAULT IFNULL(ExtractValue(CarrierServiceSS, 'count(/root/item)'), 0);
    DECLARE i INT DEFAULT 1;
    DECLARE id INT;
    DECLARE accountId INT;
    CALL pelreto_SpecialServiceRateAccount(AccountName, AccountNumber, accountId);
    WHILE i <= items DO
        SET id = CAST(ExtractValue(CarrierServiceSS, CONCAT('/root/item[', i, ']/@cssi')) AS INT);
        DELETE r FROM rstSpecialServicesNegRates r
        WHERE r.CarrierServiceSpecialService_ID = id AND r.SiteAccount_ID = accountId AND r.EffectiveDate = EffectiveDate;
        INSERT INTO rstSpecialServicesNegRates (CarrierServiceSpecialService_ID, SiteAccount_ID, ChargeFee, EffectiveDate)
        VALUES (id, accountId, ChargeFee, EffectiveDate);
        SET i = i + 1;
    END WHILE;
    INSERT INTO rstAdminHistory (`DateTime`, ObjectType, ObjectName, EventType, ObjectID)
    VALUES (NOW(), 'Special Service Rate', AdminHistoryDescription, 'Added', accountId);
END$$

CREATE PROCEDURE pelreto_SpecialServiceNegRatesEdit(IN `xml` LONGTEXT, IN ChargeFee DECIMAL(19,4), IN SiteAccountID VARCHAR(255),
    IN AdminHistoryDescription VARCHAR(255), IN AccountNumber VARCHAR(255))
BEGIN
    DECLARE items INT DEFAULT IFNULL(ExtractValue(`xml`, 'count(/root/item)'), 0);
    DECLARE i INT DEFAULT 1;
    DECLARE id INT;
    DECLARE effective DATETIME;
    DECLARE accountId INT;
    CALL pelreto_SpecialServiceRateAccount(SiteAccountID, AccountNumber, accountId);
    WHILE i <= items DO
        CALL pelreto_SpecialServiceRateItem(`xml`, i, id, effective);
        UPDATE rstSpecialServicesNegRates r SET r.ChargeFee = ChargeFee
         WHERE r.CarrierServiceSpecialService_ID = id AND r.SiteAccount_ID = accountId AND (effective IS NULL OR r.EffectiveDate = effective);
        SET i = i + 1;
    END WHILE;
    INSERT INTO rstAdminHistory (`DateTime`, ObjectType, ObjectName, EventType, ObjectID)
    VALUES (NOW(), 'Special Service Rate', AdminHistoryDescription, 'Changed', accountId);
END$$

CREATE PROCEDURE pelreto_SpecialServiceNegRatesDelete(IN AccountName VARCHAR(255), IN CarrierServiceSpecialServiceIDs LONGTEXT,
    IN AdminHistoryDescription VARCHAR(255), IN AccountNumber VARCHAR(255))
BEGIN
    DECLARE items INT DEFAULT IFNULL(ExtractValue(CarrierServiceSpecialServiceIDs, 'count(/root/item)'), 0);
    DECLARE i INT DEFAULT 1;
    DECLARE id INT;
    DECLARE effective DATETIME;
    DECLARE accountId INT;
    CALL pelreto_SpecialServiceRateAccount(AccountName, AccountNumber, accountId);
    WHILE i <= items DO
        CALL pelreto_SpecialServiceRateItem(CarrierServiceSpecialServiceIDs, i, id, effective);
        DELETE r FROM rstSpecialServicesNegRates r
        WHERE r.CarrierServiceSpecialService_ID = id AND r.SiteAccount_ID = accountId AND (effective IS NULL OR r.EffectiveDate = effective);
        SET i = i + 1;
    END WHILE;
    INSERT INTO rstAdminHistory (`DateTime`, ObjectType, ObjectName, EventType, ObjectID)
    VALUES (NOW(), 'Special Service Rate', AdminHistoryDescription, 'Deleted', accountId);
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Support lookups (the console's and the site's)
-- ---------------------------------------------------------------------------------------------------------

-- The packages of the orders whose number holds orderNumber: the count, then the rows betweenA to betweenB.
CREATE PROCEDURE pelreto_OrderNumberLookup(IN orderNumber VARCHAR(255), IN betweenA INT, IN betweenB INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS orderRows;
    CREATE TEMPORARY TABLE orderRows AS
        SELECT si.SiteName, o.OrderNumber, sh.ShipmentNumber, p.PackageNumber, p.TrackingNumber, p.`STATUS` AS PackageStatus,
               p.ShipDateTime, c.CarrierAbbreviation, cs.ServiceCode, cs.ServiceName, sa.AccountNumber, p.ActualWeight, p.ShipWeight,
               p.ShipPubRate, p.ShipNegRate, p.CloseNumber, p.CloseDateTime, sh.ShipToCompany, sh.ShipToContact, sh.ShipToCity,
               sh.ShipToState, sh.ShipToZip, sh.UserName,
               ROW_NUMBER() OVER (ORDER BY o.OrderNumber, sh.ShipmentNumber, p.PackageNumber, p.PackageID) AS RowNum
        FROM rstOrders o
            INNER JOIN rstSites si ON si.SiteId = o.Site_ID
            INNER JOIN rstShipments sh ON sh.Order_ID = o.OrderId
            LEFT JOIN rstPackages p ON p.Shipment_Id = sh.ShipmentId
            LEFT JOIN rstCarrierServices cs ON cs.CarrierServiceID = sh.CarrierService_Id
            LEFT JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
            LEFT JOIN rstSiteAccounts sa ON sa.SiteAccountId = sh.SiteAccount_ID
        WHERE o.OrderNumber LIKE CONCAT('%', IFNULL(orderNumber, ''), '%');
    SELECT COUNT(*) FROM orderRows;
    SELECT * FROM orderRows WHERE RowNum BETWEEN betweenA AND betweenB ORDER BY RowNum;
    DROP TEMPORARY TABLE orderRows;
END$$

-- The package of a tracking number (its own or its return one), with its shipment, service, account and workstation.
CREATE PROCEDURE pelreto_TrackingNumberLookup(IN trackingNumber VARCHAR(255))
BEGIN
    SELECT si.SiteName, o.OrderNumber, sh.ShipmentNumber, p.PackageNumber, p.TrackingNumber, p.ReturnTrackingNumber, p.`STATUS` AS PackageStatus,
           p.ShipDateTime, p.CloseNumber, p.CloseDateTime, p.VoidNumber, c.CarrierAbbreviation, cs.ServiceCode, cs.ServiceName,
           sa.AccountName, sa.AccountNumber, p.ActualWeight, p.ShipWeight, p.Length, p.Width, p.Height, p.ShipPubRate, p.ShipNegRate,
           p.PkgSSPubRate, p.PkgSSNegRate, p.InvoiceNumber, p.ReferenceP1, p.ReferenceP2, sh.TotalPackages, sh.ShipToCompany,
           sh.ShipToContact, sh.ShipToAddress1, sh.ShipToAddress2, sh.ShipToAddress3, sh.ShipToCity, sh.ShipToState, sh.ShipToZip,
           co.CountryName AS ShipToCountry, sh.ShipToPhone, sh.UserName, w.WorkstationName
    FROM rstPackages p
        INNER JOIN rstShipments sh ON sh.ShipmentId = p.Shipment_Id
        INNER JOIN rstOrders o ON o.OrderId = sh.Order_ID
        INNER JOIN rstSites si ON si.SiteId = o.Site_ID
        LEFT JOIN rstCarrierServices cs ON cs.CarrierServiceID = sh.CarrierService_Id
        LEFT JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
        LEFT JOIN rstSiteAccounts sa ON sa.SiteAccountId = sh.SiteAccount_ID
        LEFT JOIN rstCountries co ON co.CountryId = sh.ShipToCountry_Id
        LEFT JOIN rstWorkstations w ON w.WorkstationID = sh.Workstation_ID
    WHERE p.TrackingNumber = trackingNumber OR p.ReturnTrackingNumber = trackingNumber
    ORDER BY p.ShipDateTime DESC;
END$$

DELIMITER ;
