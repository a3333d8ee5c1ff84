-- Procedures of the site (009, WeltaZo.Web): settings pages, address books, batch shipping, shipment history,
-- support views and the Amazon MWS extension. A filter procedure gives the rows numbered pageBegin to pageEnd
-- (inclusive, from 1) of those whose text holds criteria (all of them for an empty one), then one row with the
-- count of all that match.
DELIMITER $$

-- ---------------------------------------------------------------------------------------------------------
-- Settings pages
-- ---------------------------------------------------------------------------------------------------------

-- A site's customer preferences. A criteria ending in ":id" is an exact preference code.
CREATE PROCEDURE pelreto_FilterCustomerPreference(IN siteName VARCHAR(255), IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE exactCode VARCHAR(255) DEFAULT CASE WHEN IFNULL(criteria, '') LIKE '%:id' THEN LEFT(criteria, CHAR_LENGTH(criteria) - 3) END;
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    DROP TEMPORARY TABLE IF EXISTS preferenceRows;
    CREATE TEMPORARY TABLE preferenceRows AS
        SELECT s.SiteName, p.PreferenceCode, p.PreferenceDesc, COALESCE(ss.SiteServiceCode, p.PreferenceServiceCode) AS SiteServiceCode,
               p.CarrierAbbreviationOrRateShop, p.BillingAccount, p.BillingType, p.BillingCompany, p.BillingAddress1,
               p.BillingAddress2, p.BillingCity, p.BillingState, p.BillingZip, p.BillingCountryName, p.BillingPhone,
               p.ShipFromCompany, p.ShipFromContact, p.ShipFromAddress1, p.ShipFromAddress2, p.ShipFromCity, p.ShipFromState,
               p.ShipFromZip, p.ShipFromCountryName, p.ShipFromPhone, p.ShippingMethodSpecified, p.FromAddressSpecified,
               p.BillingOptionsSpecified, p.BillingAddressSpecified, p.NotificationEmailsSpecified, p.NotificationEmails,
               ROW_NUMBER() OVER (ORDER BY p.PreferenceCode) AS RowNum
        FROM rstCustomerPreference p
            INNER JOIN rstSites s ON s.SiteId = p.Site_Id
            LEFT JOIN rstSiteServices ss ON ss.SiteServiceID = p.SiteService_Id
        WHERE s.SiteName = siteName
          AND (CASE WHEN exactCode IS NOT NULL THEN p.PreferenceCode = exactCode
                    ELSE CONCAT_WS(' ', p.PreferenceCode, p.PreferenceDesc, ss.SiteServiceCode, p.PreferenceServiceCode,
                                   p.CarrierAbbreviationOrRateShop, p.BillingAccount, p.ShipFromCompany) LIKE pattern END);
    SELECT * FROM preferenceRows WHERE RowNum BETWEEN pageBegin AND pageEnd ORDER BY RowNum;
    SELECT COUNT(*) AS Total FROM preferenceRows;
    DROP TEMPORARY TABLE preferenceRows;
END$$

-- Adds or replaces a site's customer preference (the site and code name it); the service is the site's service of
-- that code, of the named carrier when it is one.
CREATE PROCEDURE pelreto_SaveCustomerPreference(
    IN PreferenceCode VARCHAR(255), IN PreferenceDesc VARCHAR(255), IN SiteName VARCHAR(255), IN SiteService VARCHAR(255),
    IN CarrierAbbreviationOrRateShopGroup VARCHAR(255), IN AccountNumber VARCHAR(255), IN BillingType VARCHAR(255),
    IN BillToCompany VARCHAR(255), IN BillToAddress1 VARCHAR(255), IN BillToAddress2 VARCHAR(255), IN BillToCity VARCHAR(255),
    IN BillToState VARCHAR(255), IN BillToZip VARCHAR(255), IN BillToCountryName VARCHAR(255), IN BillToPhoneNumber VARCHAR(255),
    IN ShipFromCompany VARCHAR(255), IN ShipFromContact VARCHAR(255), IN ShipFromAddress1 VARCHAR(255), IN ShipFromAddress2 VARCHAR(255),
    IN ShipFromCity VARCHAR(255), IN ShipFromState VARCHAR(255), IN ShipFromZip VARCHAR(255), IN ShipFromCountryName VARCHAR(255),
    IN ShipFromPhoneNumber VARCHAR(255), IN ShippingMethodSpecified TINYINT(1), IN FromAddressSpecified TINYINT(1),
    IN BillingOptionsSpecified TINYINT(1), IN BillingAddressSpecified TINYINT(1), IN NotificationEmailsSpecified TINYINT(1),
    IN NotificationEmails TEXT)
BEGIN
    DECLARE siteId INT DEFAULT (SELECT s.SiteId FROM rstSites s WHERE s.SiteName = SiteName LIMIT 1);
    DECLARE serviceId INT DEFAULT (
        SELECT ss.SiteServiceID
        FROM rstSiteServices ss
            LEFT JOIN rstSiteCarriers sc ON sc.SiteCarrierID = ss.SiteCarrier_ID
            LEFT JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
        WHERE ss.Site_Id = siteId AND ss.SiteServiceCode = SiteService
        ORDER BY c.CarrierAbbreviation = CarrierAbbreviationOrRateShopGroup DESC
        LIMIT 1);
    DELETE p FROM rstCustomerPreference p WHERE p.Site_Id = siteId AND p.PreferenceCode = PreferenceCode;
    INSERT INTO rstCustomerPreference (Site_Id, PreferenceCode, PreferenceDesc, SiteService_Id, PreferenceServiceCode,
        CarrierAbbreviationOrRateShop, BillingAccount, BillingType, BillingCompany, BillingAddress1, BillingAddress2, BillingCity,
        BillingState, BillingZip, BillingCountryName, BillingPhone, ShipFromCompany, ShipFromContact, ShipFromAddress1,
        ShipFromAddress2, ShipFromCity, ShipFromState, ShipFromZip, ShipFromCountryName, ShipFromPhone, ShippingMethodSpecified,
        FromAddressSpecified, BillingOptionsSpecified, BillingAddressSpecified, NotificationEmailsSpecified, NotificationEmails)
    VALUES (siteId, PreferenceCode, PreferenceDesc, serviceId, SiteService, CarrierAbbreviationOrRateShopGroup, AccountNumber,
        BillingType, BillToCompany, BillToAddress1, BillToAddress2, BillToCity, BillToState, BillToZip, BillToCountryName,
        BillToPhoneNumber, ShipFromCompany, ShipFromContact, ShipFromAddress1, ShipFromAddress2, ShipFromCity, ShipFromState,
        ShipFromZip, ShipFromCountryName, ShipFromPhoneNumber, ShippingMethodSpecified, FromAddressSpecified,
        BillingOptionsSpecified, BillingAddressSpecified, NotificationEmailsSpecified, NotificationEmails);
END$$

-- The carrier notification conditions.
CREATE PROCEDURE pelreto_FilterCarrierNotificationConditions(IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    SELECT v.* FROM (
        SELECT c.*, ROW_NUMBER() OVER (ORDER BY c.CarrierNotificationConditionID) AS RowNum
        FROM CarrierNotificationConditions c
        WHERE CONCAT_WS(' ', c.Description, c.SiteName, c.Carrier, c.SpecialService, c.MessageType, c.MessageText,
                        c.ConditionField, c.ConditionOperator, c.ConditionValue) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM CarrierNotificationConditions c
    WHERE CONCAT_WS(' ', c.Description, c.SiteName, c.Carrier, c.SpecialService, c.MessageType, c.MessageText,
                    c.ConditionField, c.ConditionOperator, c.ConditionValue) LIKE pattern;
END$$

-- A site's daily pickup times (every site's for an empty site name).
CREATE PROCEDURE pelreto_FilterDailyPickup(IN siteName VARCHAR(255), IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    SELECT v.* FROM (
        SELECT d.*, ROW_NUMBER() OVER (ORDER BY d.DailyPickupID) AS RowNum
        FROM rstDailyPickup d
        WHERE (IFNULL(siteName, '') = '' OR d.SiteName = siteName)
          AND CONCAT_WS(' ', d.SiteName, d.CarrierAbbreviation, d.ServiceType, d.TimeZone) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM rstDailyPickup d
    WHERE (IFNULL(siteName, '') = '' OR d.SiteName = siteName)
      AND CONCAT_WS(' ', d.SiteName, d.CarrierAbbreviation, d.ServiceType, d.TimeZone) LIKE pattern;
END$$

-- A site's extended labels (every site's for an empty site name).
CREATE PROCEDURE pelreto_FilterExtendedLabels(IN siteName VARCHAR(255), IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    SELECT v.* FROM (
        SELECT l.*, ROW_NUMBER() OVER (ORDER BY l.ExtendedLabelID) AS RowNum
        FROM rstExtendedLabels l
        WHERE (IFNULL(siteName, '') = '' OR l.SiteName = siteName)
          AND CONCAT_WS(' ', l.SiteName, l.LabelName, l.LabelText, l.LabelQR, l.ConditionWhen, l.ConditionValue) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM rstExtendedLabels l
    WHERE (IFNULL(siteName, '') = '' OR l.SiteName = siteName)
      AND CONCAT_WS(' ', l.SiteName, l.LabelName, l.LabelText, l.LabelQR, l.ConditionWhen, l.ConditionValue) LIKE pattern;
END$$

-- The shipments page templates.
CREATE PROCEDURE pelreto_FilterShipmentsPageSetup(IN searchCriteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(searchCriteria, ''), '%');
    SELECT v.* FROM (
        SELECT t.*, ROW_NUMBER() OVER (ORDER BY t.SiteName, t.WorkstationName, t.Name) AS RowNum
        FROM rstShipmentsPageSetup t
        WHERE CONCAT_WS(' ', t.Name, t.SiteName, t.WorkstationName) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM rstShipmentsPageSetup t WHERE CONCAT_WS(' ', t.Name, t.SiteName, t.WorkstationName) LIKE pattern;
END$$

-- Adds a template (TemplateID 0 or unknown) or changes one, and replaces its fields with the items of
-- <ShipmentsPageItems><Item Position= Field= Label= Domain= Bold= Required= Readonly= /></ShipmentsPageItems> (field and label
-- escaped as XML text).
CREATE PROCEDURE pelreto_ShipmentsPageTemplates_Save(IN TemplateID INT, IN TemplateName VARCHAR(255), IN SiteName VARCHAR(255),
    IN WorkstationName VARCHAR(255), IN LockCarrierFields TINYINT(1), IN ShipmentsPageFields LONGTEXT)
BEGIN
    DECLARE id INT DEFAULT (SELECT t.ShipmentsPageSetupID FROM rstShipmentsPageSetup t WHERE t.ShipmentsPageSetupID = TemplateID);
    DECLARE items INT DEFAULT IFNULL(ExtractValue(ShipmentsPageFields, 'count(/ShipmentsPageItems/Item)'), 0);
    DECLARE i INT DEFAULT 1;
    IF id IS NULL THEN
        INSERT INTO rstShipmentsPageSetup (Name, SiteName, WorkstationName, LockCarrierFields)
        VALUES (TemplateName, SiteName, WorkstationName, IFNULL(LockCarrierFields, 0));
        SET id = LAST_INSERT_ID();
    ELSE
        UPDATE rstShipmentsPageSetup t
           SET t.Name = TemplateName, t.SiteName = SiteName, t.WorkstationName = WorkstationName, t.LockCarrierFields = IFNULL(LockCarrierFields, 0)
         WHERE t.ShipmentsPageSetupID = id;
    END IF;
    DELETE f FROM rstShipmentsPageSetupFields f WHERE f.ShipmentsPageSetup_ID = id;
    WHILE i <= items DO
        INSERT INTO rstShipmentsPageSetupFields (ShipmentsPageSetup_ID, position, field, label, Domain, Bold, Required, Readonly)
        VALUES (id,
            ExtractValue(ShipmentsPageFields, CONCAT('/ShipmentsPageItems/Item[', i, ']/@Position')),
            REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(ShipmentsPageFields, CONCAT('/ShipmentsPageItems/Item[', i, ']/@Field')), '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&'),
            REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(ShipmentsPageFields, CONCAT('/ShipmentsPageItems/Item[', i, ']/@Label')), '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&'),
            ExtractValue(ShipmentsPageFields, CONCAT('/ShipmentsPageItems/Item[', i, ']/@Domain')),
            ExtractValue(ShipmentsPageFields, CONCAT('/ShipmentsPageItems/Item[', i, ']/@Bold')) = 'True',
            ExtractValue(ShipmentsPageFields, CONCAT('/ShipmentsPageItems/Item[', i, ']/@Required')) = 'True',
            ExtractValue(ShipmentsPageFields, CONCAT('/ShipmentsPageItems/Item[', i, ']/@Readonly')) = 'True');
        SET i = i + 1;
    END WHILE;
END$$

-- A site's hazardous material items.
CREATE PROCEDURE pelreto_FilterHazmatItems(IN siteName VARCHAR(255), IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    SELECT v.* FROM (
        SELECT h.*, ROW_NUMBER() OVER (ORDER BY h.GHItemLookupID) AS RowNum
        FROM rstGlobalHazmat h
        WHERE h.SiteName = siteName
          AND CONCAT_WS(' ', h.GHItemLookupID, h.GHProperShippingName, h.GHTechnicalName, h.GHClassDivisionNumber, h.GHUNIDNumber) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM rstGlobalHazmat h
    WHERE h.SiteName = siteName
      AND CONCAT_WS(' ', h.GHItemLookupID, h.GHProperShippingName, h.GHTechnicalName, h.GHClassDivisionNumber, h.GHUNIDNumber) LIKE pattern;
END$$

-- Adds a site's hazardous material item, or replaces the one of the same lookup id.
CREATE PROCEDURE pelreto_SaveHazmatItem(
    IN SiteName VARCHAR(255), IN GHItemLookupID VARCHAR(255), IN GHRegulationIndicator VARCHAR(255), IN GHProperShippingName VARCHAR(255),
    IN GHTechnicalName VARCHAR(255), IN GHClassDivisionNumber VARCHAR(255), IN GHSubriskClass VARCHAR(255), IN GHUNIDNumber VARCHAR(255),
    IN GHADRItemNumber VARCHAR(255), IN GHQuantity DECIMAL(19,4), IN GHUnitOfMeasure VARCHAR(255), IN GHRegulatoryQuantityCode VARCHAR(255),
    IN GHReportableQuantity VARCHAR(255), IN GHPackingType VARCHAR(255), IN GHPackingGroup VARCHAR(255), IN GHPackingInstructions VARCHAR(255),
    IN GHPackagingType VARCHAR(255), IN GHLabelsRequired VARCHAR(255), IN GHTransportationMode VARCHAR(255),
    IN GHHandlingInformation VARCHAR(255), IN GHAuthorizedContactName VARCHAR(255), IN GHAuthorizedContactTitle VARCHAR(255),
    IN GHEmergencyPhone VARCHAR(255), IN GHPlaceOfSignature VARCHAR(255), IN GHDGPackagesInShipment INT,
    IN GHCargoAircraftOnlyFlag TINYINT(1), IN GHConcentrationPercent INT, IN GHAllPackedInOneFlag TINYINT(1),
    IN GHOverpackFlag TINYINT(1), IN GHNumberOfOverpacks INT, IN GHConsignOfOverpacks VARCHAR(255), IN GHOuterContPackingType VARCHAR(255),
    IN GHDGAuthorization VARCHAR(255), IN GHRARadionuclideName VARCHAR(255), IN GHRAActivity DECIMAL(19,4),
    IN GHRAActivityMeasurement VARCHAR(255), IN GHTransportIndex INT, IN GHSurfaceReading VARCHAR(255), IN GHDimUnits VARCHAR(255),
    IN GHPhysicalForm VARCHAR(255), IN GHChemicalFormFormula VARCHAR(255), IN GHRAMaterialsIndicator VARCHAR(255),
    IN GHResponsibleParty VARCHAR(255), IN GHInfectiousPhone VARCHAR(255), IN GHA81Flag TINYINT(1), IN GHDGPackageLength INT,
    IN GHDGPackageWidth INT, IN GHDGPackageHeight INT, IN GHEmergencyPhoneContact VARCHAR(255), IN GHQValue DECIMAL(19,4))
BEGIN
    DELETE h FROM rstGlobalHazmat h WHERE h.SiteName = SiteName AND h.GHItemLookupID = GHItemLookupID;
    INSERT INTO rstGlobalHazmat (SiteName, GHItemLookupID, GHRegulationIndicator, GHProperShippingName, GHTechnicalName,
        GHClassDivisionNumber, GHSubriskClass, GHUNIDNumber, GHADRItemNumber, GHQuantity, GHUnitOfMeasure, GHRegulatoryQuantityCode,
        GHReportableQuantity, GHPackingType, GHPackingGroup, GHPackingInstructions, GHPackagingType, GHLabelsRequired,
        GHTransportationMode, GHHandlingInformation, GHAuthorizedContactName, GHAuthorizedContactTitle, GHEmergencyPhone,
        GHPlaceOfSignature, GHDGPackagesInShipment, GHCargoAircraftOnlyFlag, GHConcentrationPercent, GHAllPackedInOneFlag,
        GHOverpackFlag, GHNumberOfOverpacks, GHConsignOfOverpacks, GHOuterContPackingType, GHDGAuthorization, GHRARadionuclideName,
        GHRAActivity, GHRAActivityMeasurement, GHTransportIndex, GHSurfaceReading, GHDimUnits, GHPhysicalForm, GHChemicalFormFormula,
        GHRAMaterialsIndicator, GHResponsibleParty, GHInfectiousPhone, GHA81Flag, GHDGPackageLength, GHDGPackageWidth,
        GHDGPackageHeight, GHEmergencyPhoneContact, GHQValue)
    VALUES (SiteName, GHItemLookupID, GHRegulationIndicator, GHProperShippingName, GHTechnicalName, GHClassDivisionNumber,
        GHSubriskClass, GHUNIDNumber, GHADRItemNumber, GHQuantity, GHUnitOfMeasure, GHRegulatoryQuantityCode, GHReportableQuantity,
        GHPackingType, GHPackingGroup, GHPackingInstructions, GHPackagingType, GHLabelsRequired, GHTransportationMode,
        GHHandlingInformation, GHAuthorizedContactName, GHAuthorizedContactTitle, GHEmergencyPhone, GHPlaceOfSignature,
        GHDGPackagesInShipment, GHCargoAircraftOnlyFlag, GHConcentrationPercent, GHAllPackedInOneFlag, GHOverpackFlag,
        GHNumberOfOverpacks, GHConsignOfOverpacks, GHOuterContPackingType, GHDGAuthorization, GHRARadionuclideName, GHRAActivity,
        GHRAActivityMeasurement, GHTransportIndex, GHSurfaceReading, GHDimUnits, GHPhysicalForm, GHChemicalFormFormula,
        GHRAMaterialsIndicator, GHResponsibleParty, GHInfectiousPhone, GHA81Flag, GHDGPackageLength, GHDGPackageWidth,
        GHDGPackageHeight, GHEmergencyPhoneContact, GHQValue);
END$$

-- The first stop order not yet released, of the site or of all sites, whose condition field has its value in the
-- shipment.
CREATE PROCEDURE pelreto_GetShipmentStopOrder(IN siteName VARCHAR(255), IN orderNumber VARCHAR(255), IN internalShipmentNumber VARCHAR(255),
    IN requestedService VARCHAR(255), IN customerPreference VARCHAR(255), IN shipToCustomer VARCHAR(255), IN shipToState VARCHAR(255),
    IN shipToZip VARCHAR(255), IN referenceS1 VARCHAR(255), IN referenceS2 VARCHAR(255), IN referenceS3 VARCHAR(255), IN referenceS4 VARCHAR(255))
BEGIN
    SELECT o.SiteName, o.AppliesToAllSites, o.StopCondition, o.StopValue, o.StopMessage
    FROM rstStopOrders o
    WHERE IFNULL(o.IsReleased, 0) = 0
      AND (o.AppliesToAllSites = 1 OR o.SiteName = siteName)
      AND o.StopValue = CASE o.StopCondition
            WHEN 'OrderNumber' THEN orderNumber
            WHEN 'InternalShipmentNumber' THEN internalShipmentNumber
            WHEN 'RequestedService' THEN requestedService
            WHEN 'CustomerPreference' THEN customerPreference
            WHEN 'ShipToCustomer' THEN shipToCustomer
            WHEN 'ShipToState' THEN shipToState
            WHEN 'ShipToZip' THEN shipToZip
            WHEN 'ReferenceS1' THEN referenceS1
            WHEN 'ReferenceS2' THEN referenceS2
            WHEN 'ReferenceS3' THEN referenceS3
            WHEN 'ReferenceS4' THEN referenceS4
          END
    ORDER BY o.CreatedOn
    LIMIT 1;
END$$

-- Flags the user to change the password at the next login.
CREATE PROCEDURE pelreto_UserMustChangePassword(IN userName VARCHAR(255))
BEGIN
    UPDATE rstUsers u SET u.MustChangePassword = 1 WHERE u.UserName = userName;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Address book imports (a format-01 sheet arrives as the temporary table dt)
-- ---------------------------------------------------------------------------------------------------------

-- Imports the global address book: Replace first removes the entries of the sites in the sheet, Append replaces only
-- the entries of the same site and lookup id. The import is kept in the admin history.
CREATE PROCEDURE pelreto_ImportAddressBookFormat01(IN action VARCHAR(50), IN user VARCHAR(255), IN source VARCHAR(255))
BEGIN
    IF action = 'Replace' THEN
        DELETE g FROM rstGlobalAddressBook g WHERE IFNULL(g.SiteName, '') IN (SELECT IFNULL(d.SiteName, '') FROM dt d);
    ELSE
        DELETE g FROM rstGlobalAddressBook g
        WHERE EXISTS (SELECT 1 FROM dt d WHERE IFNULL(d.SiteName, '') = IFNULL(g.SiteName, '') AND d.LookupID = g.GABLookupID);
    END IF;
    INSERT INTO rstGlobalAddressBook (SiteName, GABLookupID, GABShipToCustomer, GABShipToCompany, GABShipToContact, GABShipToAddress1,
        GABShipToAddress2, GABShipToAddress3, GABShipToCity, GABShipToState, GABShipToZip, GABShipToCountry, GABShipToPhone,
        GABShipToReference, GABFromCompany, GABFromContact, GABFromAddress1, GABFromCity, GABFromState, GABFromZip, GABFromPhone,
        GABFromReference, GABCarrier, GABService, GABSiteAccount, GABPreferenceCode, GABShipToEmail, GABShipToIsResidential)
    SELECT NULLIF(d.SiteName, ''), d.LookupID, d.ShipToCustomer, d.ShipToCompany, d.ShipToContact, d.ShipToAddress1, d.ShipToAddress2,
        d.ShipToAddress3, d.ShipToCity, d.ShipToState, d.ShipToZip, d.ShipToCountry, d.ShipToPhone, d.ShipToReference, d.FromCompany,
        d.FromContact, d.FromAddress1, d.FromCity, d.FromState, d.FromZip, d.FromPhone, d.FromReference, d.Carrier, d.Service,
        d.SiteAccount, d.PreferenceCode, d.ShipToEmail, d.ShipToIsResidential = 'Y'
    FROM dt d
    WHERE IFNULL(d.LookupID, '') <> '';
    INSERT INTO rstAdminHistory (`DateTime`, ObjectType, ObjectName, EventType, ObjectID, UserName)
    VALUES (NOW(), 'Address Book', source, action, (SELECT COUNT(*) FROM dt d WHERE IFNULL(d.LookupID, '') <> ''), user);
END$$

-- Imports a user's address book (the user's own, whatever the sheet's user column says): Replace first removes the
-- user's entries, Append replaces only those of the same lookup id. The user's book header keeps the mode; the
-- import is kept in the user address book log, done by the importing user's group.
CREATE PROCEDURE pelreto_ImportUserAddressBookFormat01(IN action VARCHAR(50), IN user VARCHAR(255), IN mode VARCHAR(10),
    IN source VARCHAR(255), IN `group` VARCHAR(255))
BEGIN
    DECLARE headerId INT DEFAULT (SELECT h.UABHeaderID FROM rstUserAddressBookHeader h WHERE h.UserName = user ORDER BY h.UABHeaderID LIMIT 1);
    IF headerId IS NULL THEN
        INSERT INTO rstUserAddressBookHeader (UserName, Mode) VALUES (user, mode);
        SET headerId = LAST_INSERT_ID();
    ELSE
        UPDATE rstUserAddressBookHeader h SET h.Mode = mode WHERE h.UABHeaderID = headerId;
    END IF;
    IF action = 'Replace' THEN
        DELETE a FROM rstUserAddressBook a WHERE a.UserName = user;
    ELSE
        DELETE a FROM rstUserAddressBook a WHERE a.UserName = user AND a.UABLookupID IN (SELECT d.LookupID FROM dt d);
    END IF;
    INSERT INTO rstUserAddressBook (UserName, UABHeaderID, UABLookupID, UABShipToCustomer, UABShipToCompany, UABShipToContact,
        UABShipToAddress1, UABShipToAddress2, UABShipToAddress3, UABShipToCity, UABShipToState, UABShipToZip, UABShipToCountry,
        UABShipToPhone, UABShipToReference, UABFromCompany, UABFromContact, UABFromAddress1, UABFromCity, UABFromState, UABFromZip,
        UABFromPhone, UABFromReference, UABCarrier, UABService, UABSiteAccount, UABPreferenceCode, UABShipToEmail, UABShipToIsResidential)
    SELECT user, headerId, d.LookupID, d.ShipToCustomer, d.ShipToCompany, d.ShipToContact, d.ShipToAddress1, d.ShipToAddress2,
        d.ShipToAddress3, d.ShipToCity, d.ShipToState, d.ShipToZip, d.ShipToCountry, d.ShipToPhone, d.ShipToReference, d.FromCompany,
        d.FromContact, d.FromAddress1, d.FromCity, d.FromState, d.FromZip, d.FromPhone, d.FromReference, d.Carrier, d.Service,
        d.SiteAccount, d.PreferenceCode, d.ShipToEmail, d.ShipToIsResidential = 'Y'
    FROM dt d
    WHERE IFNULL(d.LookupID, '') <> '';
    INSERT INTO rstUserAddressBookLog (`DateTime`, ObjectType, ObjectName, EventType, ObjectID, UserName, DoneBy)
    VALUES (NOW(), 'User Address Book', source, action, (SELECT COUNT(*) FROM dt d WHERE IFNULL(d.LookupID, '') <> ''), user, `group`);
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Batch shipping: the log (rstBatchShippingLog, one row an event, the "create" row numbered 1 holds the file) and
-- the rows of a batch (rstBatchOrderData)
-- ---------------------------------------------------------------------------------------------------------

-- Logs an event of a batch; "create" starts a new batch and gives its id, the other events give the batch's id.
CREATE PROCEDURE pelreto_BatchOrderShipping(IN action VARCHAR(50), IN batchid VARCHAR(50), IN sitename VARCHAR(255), IN user VARCHAR(255),
    IN workstation VARCHAR(255), IN printertype VARCHAR(255), IN filename VARCHAR(255), IN rowcount VARCHAR(50),
    IN filedescription VARCHAR(255), IN printmode VARCHAR(255), IN importformat VARCHAR(255))
BEGIN
    DECLARE id INT DEFAULT CASE WHEN action = 'create' THEN NULL ELSE CAST(batchid AS INT) END;
    DECLARE messageNumber INT DEFAULT CASE action
        WHEN 'create' THEN 1 WHEN 'ratestart' THEN 2 WHEN 'rateend' THEN 3 WHEN 'shipstart' THEN 4 WHEN 'shiperror' THEN 5
        WHEN 'shipend' THEN 6 WHEN 'printstart' THEN 7 WHEN 'printend' THEN 8 WHEN 'print' THEN 8 WHEN 'voidstart' THEN 9
        WHEN 'voidend' THEN 10 WHEN 'void' THEN 11 END;
    IF messageNumber IS NOT NULL THEN
        IF id IS NULL THEN
            SET id = (SELECT IFNULL(MAX(l.BatchId), 0) + 1 FROM rstBatchShippingLog l);
        END IF;
        INSERT INTO rstBatchShippingLog (BatchId, BatchDate, MessageNumber, Message, FileName, FileDescription, ImportFormat,
            ImportRowCount, UserName, SiteName, Workstation, PrinterType, PrintMode)
        VALUES (id, NOW(), messageNumber,
            CASE action
                WHEN 'create' THEN 'Imported' WHEN 'ratestart' THEN 'Rating started' WHEN 'rateend' THEN 'Rating ended'
                WHEN 'shipstart' THEN 'Shipping started' WHEN 'shiperror' THEN 'Shipping error' WHEN 'shipend' THEN 'Shipping ended'
                WHEN 'printstart' THEN 'Printing started' WHEN 'printend' THEN 'Printing ended' WHEN 'print' THEN 'Printed'
                WHEN 'voidstart' THEN 'Void started' WHEN 'voidend' THEN 'Void ended' WHEN 'void' THEN 'Voided' END,
            NULLIF(filename, ''), NULLIF(filedescription, ''), NULLIF(importformat, ''),
            CASE WHEN rowcount REGEXP '^-?[0-9]+$' THEN CAST(rowcount AS INT) END, user, sitename, workstation, printertype, NULLIF(printmode, ''));
        SELECT id AS BatchId;
    END IF;
END$$

-- The rows of a new batch, numbered (pos) in sheet order.
CREATE PROCEDURE pelreto_ImportBatchOrderDataFormat01(IN batchid INT)
BEGIN
    INSERT INTO rstBatchOrderData (BatchID, pos, OrderNumber, ShipmentNumber, PackageNumber, RequestedService, ShipToCustomer,
        ShipToCompany, ShipToContact, ShipToAddress1, ShipToAddress2, ShipToAddress3, ShipToCity, ShipToState, ShipToZip, ShipToCountry,
        ShipToPhone, ShipToEmail, ShipToIsResidential, ShipToReference, PreferenceCode, BillingType, BillingAccount, PackageWeight,
        PackageLength, PackageWidth, PackageHeight, ShipDate, InhandDate, DeclaredValue, SignatureOption, FromCompany, FromContact,
        FromAddress1, FromAddress2, FromAddress3, FromCity, FromState, FromZip, FromPhone, FromReference, FromEmail, BillToCompany,
        BillToContact, BillToCustomer, BillToAddressLine1, BillToAddressLine2, BillToAddressLine3, BillToCity, BillToState, BillToZip,
        BillToPhone, BillToEmail, BillToCountry, InternationalReasonForExport, InternationalDescriptionOfGoods,
        DestinationControlStatement, AESExemptionOrNumber, PartNumber, CommodityDescription, CommodityQuantity, CommodityValue,
        CommodityWeight, HSTarifCode, CommodityCountryOfOrigin, DryIce, DryIceWeight, DryIceWeightUOM, ReferenceP1, ReferenceP2,
        ReferenceS1, ReferenceS2, ReferenceS3, ReferenceS4, ProductCode)
    SELECT batchid, ROW_NUMBER() OVER (), d.OrderNumber, d.ShipmentNumber, d.PackageNumber, d.RequestedService, d.ShipToCustomer,
        d.ShipToCompany, d.ShipToContact, d.ShipToAddress1, d.ShipToAddress2, d.ShipToAddress3, d.ShipToCity, d.ShipToState,
        d.ShipToZip, d.ShipToCountry, d.ShipToPhone, d.ShipToEmail, d.ShipToIsResidential, d.ShipToReference, d.PreferenceCode,
        d.BillingType, d.BillingAccount, d.PackageWeight, d.PackageLength, d.PackageWidth, d.PackageHeight, d.ShipDate, d.InhandDate,
        d.DeclaredValue, d.SignatureOption, d.FromCompany, d.FromContact, d.FromAddress1, d.FromAddress2, d.FromAddress3, d.FromCity,
        d.FromState, d.FromZip, d.FromPhone, d.FromReference, d.FromEmail, d.BillToCompany, d.BillToContact, d.BillToCustomer,
        d.BillToAddressLine1, d.BillToAddressLine2, d.BillToAddressLine3, d.BillToCity, d.BillToState, d.BillToZip, d.BillToPhone,
        d.BillToEmail, d.BillToCountry, d.InternationalReasonForExport, d.InternationalDescriptionOfGoods,
        d.DestinationControlStatement, d.AESExemptionOrNumber, d.PartNumber, d.CommodityDescription, d.CommodityQuantity,
        d.CommodityValue, d.CommodityWeight, d.HSTarifCode, d.CommodityCountryOfOrigin, d.DryIce, d.DryIceWeight, d.DryIceWeightUOM,
        d.ReferenceP1, d.ReferenceP2, d.ReferenceS1, d.ReferenceS2, d.ReferenceS3, d.ReferenceS4, d.ProductCode
    FROM dt d;
END$$

-- The place after a batch import where a site adds its own processing; none is needed here.
CREATE PROCEDURE usp_CustomBatchImportPost(IN batchid INT)
BEGIN
END$$

-- The rows of a batch in sheet order, with the columns of the import sheet.
CREATE PROCEDURE pelreto_SelectBatchOrderDataFormat01(IN batchid INT)
BEGIN
    SELECT d.pos, d.BatchID, d.AssignedServiceCode, d.Rate, d.TrackingNumber, d.OrderNumber, d.ShipmentNumber, d.PackageNumber,
        d.RequestedService, d.ShipToCustomer, d.ShipToCompany, d.ShipToContact, d.ShipToAddress1, d.ShipToAddress2, d.ShipToAddress3,
        d.ShipToCity, d.ShipToState, d.ShipToZip, d.ShipToCountry, d.ShipToPhone, d.ShipToEmail, d.ShipToIsResidential,
        d.ShipToReference, d.PreferenceCode, d.BillingType, d.BillingAccount, d.PackageWeight, d.PackageLength, d.PackageWidth,
        d.PackageHeight, d.ShipDate, d.InhandDate, d.DeclaredValue, d.SignatureOption, d.FromCompany, d.FromContact, d.FromAddress1,
        d.FromAddress2, d.FromAddress3, d.FromCity, d.FromState, d.FromZip, d.FromPhone, d.FromReference, d.FromEmail,
        d.BillToCompany, d.BillToContact, d.BillToCustomer, d.BillToAddressLine1, d.BillToAddressLine2, d.BillToAddressLine3,
        d.BillToCity, d.BillToState, d.BillToZip, d.BillToPhone, d.BillToEmail, d.BillToCountry, d.InternationalReasonForExport,
        d.InternationalDescriptionOfGoods, d.DestinationControlStatement, d.AESExemptionOrNumber, d.PartNumber,
        d.CommodityDescription, d.CommodityQuantity, d.CommodityValue, d.CommodityWeight, d.HSTarifCode, d.CommodityCountryOfOrigin,
        d.DryIce, d.DryIceWeight, d.DryIceWeightUOM, d.ReferenceP1, d.ReferenceP2, d.ReferenceS1, d.ReferenceS2, d.ReferenceS3,
        d.ReferenceS4, d.ProductCode
    FROM rstBatchOrderData d
    WHERE d.BatchID = batchid
    ORDER BY d.pos;
END$$

-- Keeps a row's rating or shipping result (service or message, rate or code, tracking number).
CREATE PROCEDURE pelreto_UpdateBatchOrderData(IN batchid INT, IN orderNumber VARCHAR(255), IN shipmentNumber VARCHAR(255),
    IN packageNumber VARCHAR(255), IN resultOrMessage VARCHAR(255), IN rateOrCode VARCHAR(255), IN trackingNumber VARCHAR(255))
BEGIN
    UPDATE rstBatchOrderData d
       SET d.AssignedServiceCode = resultOrMessage, d.Rate = rateOrCode, d.TrackingNumber = trackingNumber
     WHERE d.BatchID = batchid AND IFNULL(d.OrderNumber, '') = orderNumber AND IFNULL(d.ShipmentNumber, '') = shipmentNumber
       AND IFNULL(d.PackageNumber, '') = packageNumber;
END$$

-- Changes the ship-to address and requested service of a shipment's rows.
CREATE PROCEDURE pelreto_EditBatchOrderData(IN batchid VARCHAR(50), IN orderNumber VARCHAR(255), IN shipmentNumber VARCHAR(255),
    IN packageNumber VARCHAR(255), IN shipToCustomer VARCHAR(255), IN shipToCompany VARCHAR(255), IN shipToContact VARCHAR(255),
    IN shipToAddress1 VARCHAR(255), IN shipToAddress2 VARCHAR(255), IN shipToAddress3 VARCHAR(255), IN shipToCity VARCHAR(255),
    IN shipToState VARCHAR(255), IN shipToZip VARCHAR(255), IN shipToCountry VARCHAR(255), IN shipToPhone VARCHAR(255),
    IN shipToEmail VARCHAR(255), IN shipToReference VARCHAR(255), IN shipToIsResidential VARCHAR(255), IN requestedService VARCHAR(255))
BEGIN
    UPDATE rstBatchOrderData d
       SET d.ShipToCustomer = shipToCustomer, d.ShipToCompany = shipToCompany, d.ShipToContact = shipToContact,
           d.ShipToAddress1 = shipToAddress1, d.ShipToAddress2 = shipToAddress2, d.ShipToAddress3 = shipToAddress3,
           d.ShipToCity = shipToCity, d.ShipToState = shipToState, d.ShipToZip = shipToZip, d.ShipToCountry = shipToCountry,
           d.ShipToPhone = shipToPhone, d.ShipToEmail = shipToEmail, d.ShipToReference = shipToReference,
           d.ShipToIsResidential = shipToIsResidential, d.RequestedService = requestedService
     WHERE d.BatchID = batchid AND IFNULL(d.OrderNumber, '') = IFNULL(orderNumber, '')
       AND IFNULL(d.ShipmentNumber, '') = IFNULL(shipmentNumber, '');
END$$

-- Marks a batch row void when its shipment is voided from the history (the tracking number, when given, must match).
CREATE PROCEDURE pelreto_VoidBatchOrderData(IN batchId VARCHAR(50), IN orderNumber VARCHAR(255), IN shipmentNumber VARCHAR(255),
    IN trackingNumber VARCHAR(255))
BEGIN
    UPDATE rstBatchOrderData d
       SET d.AssignedServiceCode = 'VOID', d.Rate = 'VOID', d.TrackingNumber = 'VOID'
     WHERE d.BatchID = batchId AND d.OrderNumber = orderNumber
       AND (IFNULL(shipmentNumber, '') = '' OR d.ShipmentNumber = shipmentNumber)
       AND (IFNULL(trackingNumber, '') = '' OR d.TrackingNumber = trackingNumber);
END$$

-- Drops the rows of a batch whose import was cancelled, and logs it.
CREATE PROCEDURE pelreto_CancelBatchImport(IN sitename VARCHAR(255), IN batchid VARCHAR(50), IN user VARCHAR(255), IN workstation VARCHAR(255))
BEGIN
    DELETE d FROM rstBatchOrderData d WHERE d.BatchID = batchid;
    INSERT INTO rstBatchShippingLog (BatchId, BatchDate, MessageNumber, Message, UserName, SiteName, Workstation)
    VALUES (batchid, NOW(), 12, 'Import cancelled', user, sitename, workstation);
END$$

-- Deletes the rows of a batch (support page), and logs it.
CREATE PROCEDURE pelreto_DeleteBatchData(IN sitename VARCHAR(255), IN batchid INT, IN user VARCHAR(255), IN workstation VARCHAR(255))
BEGIN
    DELETE d FROM rstBatchOrderData d WHERE d.BatchID = batchid;
    INSERT INTO rstBatchShippingLog (BatchId, BatchDate, MessageNumber, Message, UserName, SiteName, Workstation)
    VALUES (batchid, NOW(), 13, 'Batch data deleted', user, sitename, workstation);
END$$

-- A site's batches, newest first: the count, then the page. Each with its file and its latest event
-- (ImportMessageNumber, LastMessage).
CREATE PROCEDURE pelreto_FetchBatchInfo(IN siteName VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    SELECT COUNT(*) FROM rstBatchShippingLog c WHERE c.MessageNumber = 1 AND c.SiteName = siteName;
    SELECT v.* FROM (
        SELECT c.BatchId AS BatchID, c.BatchDate AS ImportedOn, c.FileDescription AS Description, c.FileName, c.ImportFormat,
               c.ImportRowCount AS `Rows`, c.PrintMode, c.UserName, c.Workstation, last.MessageNumber AS ImportMessageNumber,
               last.Message AS LastMessage, last.BatchDate AS LastEventOn,
               (SELECT COUNT(*) FROM rstBatchOrderData d WHERE d.BatchID = c.BatchId) AS OrderRows,
               ROW_NUMBER() OVER (ORDER BY c.BatchDate DESC, c.BatchId DESC) AS RowNum
        FROM rstBatchShippingLog c
            INNER JOIN (
                SELECT l.BatchId, l.MessageNumber, l.Message, l.BatchDate,
                       ROW_NUMBER() OVER (PARTITION BY l.BatchId ORDER BY l.BatchDate DESC, l.MessageNumber DESC) AS Latest
                FROM rstBatchShippingLog l
            ) last ON last.BatchId = c.BatchId AND last.Latest = 1
        WHERE c.MessageNumber = 1 AND c.SiteName = siteName
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
END$$

-- How a batch came out: the rows by assigned service (or message) and requested service.
CREATE PROCEDURE pelreto_FetchBatchOrderCounts(IN batchId VARCHAR(50))
BEGIN
    SELECT COALESCE(MAX(ss.Description), d.AssignedServiceCode, '') AS Description, d.AssignedServiceCode AS Result,
           d.RequestedService AS Requested, COUNT(DISTINCT d.BatchOrderDataID) AS `Count`
    FROM rstBatchOrderData d
        LEFT JOIN rstBatchShippingLog c ON c.BatchId = d.BatchID AND c.MessageNumber = 1
        LEFT JOIN rstSites s ON s.SiteName = c.SiteName
        LEFT JOIN rstSiteServices ss ON ss.Site_Id = s.SiteId AND ss.SiteServiceCode = d.AssignedServiceCode
    WHERE d.BatchID = batchId
    GROUP BY d.AssignedServiceCode, d.RequestedService
    ORDER BY d.AssignedServiceCode, d.RequestedService;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Shipments
-- ---------------------------------------------------------------------------------------------------------

-- A site's shipments shipped from beginDate to endDate (by day), newest first: the page, then the count. The filters
-- keep non-order shipments ("Non-Order"), domestic or international ones, or those of generic carriers (carrier id
-- 9000 and up); searchField names the shipment or package field that must equal searchCriteria.
CREATE PROCEDURE pelreto_FetchShipmentHistory(IN siteName VARCHAR(255), IN beginDate DATETIME, IN endDate DATETIME,
    IN orderTypeFilter VARCHAR(50), IN shipmentTypeFilter VARCHAR(50), IN carrierTypeFilter VARCHAR(50), IN pageBegin INT,
    IN pageEnd INT, IN searchCriteria VARCHAR(255), IN searchField VARCHAR(100))
BEGIN
    DECLARE firstDay INT DEFAULT CAST(DATE_FORMAT(beginDate, '%Y%m%d') AS INT);
    DECLARE lastDay INT DEFAULT CAST(DATE_FORMAT(endDate, '%Y%m%d') AS INT);
    DECLARE field VARCHAR(100) DEFAULT IFNULL(searchField, '');
    DECLARE value VARCHAR(255) DEFAULT IFNULL(searchCriteria, '');
    DROP TEMPORARY TABLE IF EXISTS historyRows;
    CREATE TEMPORARY TABLE historyRows AS
    SELECT ROW_NUMBER() OVER (ORDER BY h.ShipDateTime DESC, h.ShipmentId DESC) AS RowNum, h.*
    FROM (
        SELECT si.SiteName, o.OrderNumber, sh.ShipmentNumber, sh.TotalPackages, MIN(p.ShipDateTime) AS ShipDateTime,
               sh.ShipmentStatus AS Status, c.CarrierAbbreviation, sh.ActualService, sa.AccountNumber AS BillingAccount,
               sh.GrandTotalPubRate AS PubRate, sh.GrandTotalNegRate AS NegRate, sh.ShipToContact, sh.ShipToCompany,
               sh.ShipToAddress1, sh.ShipToAddress2, sh.ShipToAddress3, sh.ShipToCity, sh.ShipToState, sh.ShipToZip,
               co.CountryName AS ShipToCountry, sh.ShipToReference, sh.Zone_Id AS Zone, sh.TotalActualWeight, sh.TotalShipWeight,
               COALESCE(NULLIF(sh.MasterTrackingNumber, ''), MIN(p.TrackingNumber)) AS LeadTrackingNumber, sh.FromCompany,
               sh.NonOrderShipment, IFNULL(c.CarrierID >= 9000, 0) AS IsGeneric, IFNULL(cs.ServiceIndicator = 'I', 0) AS IsInternational,
               MIN(p.ShippingDay_ID) AS ShippingDayID, sh.ShipmentId, sh.ShipToCustomer, sh.InternalShipmentNumber, sh.ProductCode,
               sh.ReferenceS1, sh.ReferenceS2, sh.ReferenceS3, sh.ReferenceS4, sh.EmailAddressTo, sh.UserName
        FROM rstSites si
            INNER JOIN rstOrders o ON o.Site_ID = si.SiteId
            INNER JOIN rstShipments sh ON sh.Order_ID = o.OrderId
            INNER JOIN rstPackages p ON p.Shipment_Id = sh.ShipmentId
            LEFT JOIN rstCarrierServices cs ON cs.CarrierServiceID = sh.CarrierService_Id
            LEFT JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
            LEFT JOIN rstSiteAccounts sa ON sa.SiteAccountId = sh.SiteAccount_ID
            LEFT JOIN rstCountries co ON co.CountryId = sh.ShipToCountry_Id
        WHERE si.SiteName = siteName
        GROUP BY sh.ShipmentId
    ) h
    WHERE CAST(DATE_FORMAT(h.ShipDateTime, '%Y%m%d') AS INT) BETWEEN firstDay AND lastDay
      AND (IFNULL(orderTypeFilter, '') <> 'Non-Order' OR h.NonOrderShipment = 1)
      AND (IFNULL(shipmentTypeFilter, '') <> 'Domestic' OR h.IsInternational = 0)
      AND (IFNULL(shipmentTypeFilter, '') <> 'International' OR h.IsInternational = 1)
      AND (IFNULL(carrierTypeFilter, '') <> 'Generic' OR h.IsGeneric = 1)
      AND (field = '' OR value = '' OR CASE field
            WHEN 'OrderNumber' THEN h.OrderNumber = value
            WHEN 'ShipmentNumber' THEN h.ShipmentNumber = value
            WHEN 'CarrierAbbreviation' THEN h.CarrierAbbreviation = value
            WHEN 'ActualService' THEN h.ActualService = value
            WHEN 'Status' THEN h.Status = value
            WHEN 'ShipDateTime' THEN DATE(h.ShipDateTime) = DATE(value)
            WHEN 'ShipToCustomer' THEN h.ShipToCustomer = value
            WHEN 'ShipToCompany' THEN h.ShipToCompany = value
            WHEN 'ShipToContact' THEN h.ShipToContact = value
            WHEN 'ShipToAddress1' THEN h.ShipToAddress1 = value
            WHEN 'ShipToCity' THEN h.ShipToCity = value
            WHEN 'ShipToState' THEN h.ShipToState = value
            WHEN 'ShipToZip' THEN h.ShipToZip = value
            WHEN 'ShipToCountry' THEN h.ShipToCountry = value
            WHEN 'ShipToReference' THEN h.ShipToReference = value
            WHEN 'InternalShipmentNumber' THEN h.InternalShipmentNumber = value
            WHEN 'ProductCode' THEN h.ProductCode = value
            WHEN 'ReferenceS1' THEN h.ReferenceS1 = value
            WHEN 'ReferenceS2' THEN h.ReferenceS2 = value
            WHEN 'ReferenceS3' THEN h.ReferenceS3 = value
            WHEN 'ReferenceS4' THEN h.ReferenceS4 = value
            WHEN 'EmailAddressTo' THEN h.EmailAddressTo = value
            WHEN 'UserName' THEN h.UserName = value
            WHEN 'LeadTrackingNumber' THEN h.LeadTrackingNumber = value
            WHEN 'TrackingNumber' THEN EXISTS (SELECT 1 FROM rstPackages p WHERE p.Shipment_Id = h.ShipmentId AND p.TrackingNumber = value)
            WHEN 'PackageNumber' THEN EXISTS (SELECT 1 FROM rstPackages p WHERE p.Shipment_Id = h.ShipmentId AND p.PackageNumber = value)
            WHEN 'PackageID' THEN EXISTS (SELECT 1 FROM rstPackages p WHERE p.Shipment_Id = h.ShipmentId AND p.PackageID = value)
            WHEN 'InvoiceNumber' THEN EXISTS (SELECT 1 FROM rstPackages p WHERE p.Shipment_Id = h.ShipmentId AND p.InvoiceNumber = value)
            WHEN 'ReferenceP1' THEN EXISTS (SELECT 1 FROM rstPackages p WHERE p.Shipment_Id = h.ShipmentId AND p.ReferenceP1 = value)
            WHEN 'ReferenceP2' THEN EXISTS (SELECT 1 FROM rstPackages p WHERE p.Shipment_Id = h.ShipmentId AND p.ReferenceP2 = value)
            ELSE 0 END);
    SELECT * FROM historyRows WHERE RowNum BETWEEN pageBegin AND pageEnd ORDER BY RowNum;
    SELECT COUNT(*) FROM historyRows;
    DROP TEMPORARY TABLE historyRows;
END$$

-- Keeps the summary of a package shipped, for an order host (the same package's summary is replaced).
CREATE PROCEDURE pelreto_RecordPackageSummary(IN SiteName VARCHAR(255), IN OrderNumber VARCHAR(255), IN ShipmentNumber VARCHAR(255),
    IN PackageNumber VARCHAR(255), IN TotalPackages INT, IN TrackingNumber VARCHAR(255), IN ShipWeight DECIMAL(19,4),
    IN ShipTimestamp BIGINT, IN FreightOutPub DECIMAL(19,4), IN FreightOutNeg DECIMAL(19,4), IN ReferenceP1 VARCHAR(255),
    IN ReferenceP2 VARCHAR(255), IN ShippedBy VARCHAR(255), IN ShippedAt VARCHAR(255), IN Height DECIMAL(19,4), IN Width DECIMAL(19,4),
    IN Length DECIMAL(19,4))
BEGIN
    DELETE s FROM rstPackageSummary s
    WHERE s.SiteName = SiteName AND s.OrderNumber = OrderNumber AND s.ShipmentNumber = ShipmentNumber AND s.PackageNumber = PackageNumber;
    INSERT INTO rstPackageSummary (SiteName, OrderNumber, ShipmentNumber, PackageNumber, TotalPackages, TrackingNumber, ShipWeight,
        ShipTimestamp, FreightOutPub, FreightOutNeg, ReferenceP1, ReferenceP2, ShippedBy, ShippedAt, Height, Width, Length, RecordedAt)
    VALUES (SiteName, OrderNumber, ShipmentNumber, PackageNumber, TotalPackages, TrackingNumber, ShipWeight, ShipTimestamp,
        FreightOutPub, FreightOutNeg, ReferenceP1, ReferenceP2, ShippedBy, ShippedAt, Height, Width, Length, NOW());
END$$

-- The packages shipped (not voided) from beginDate to endDate, a row each, for the custom package extract report.
CREATE PROCEDURE usp_CustomPackageExtract(IN beginDate DATETIME, IN endDate DATETIME)
BEGIN
    SELECT si.SiteName, o.OrderNumber, sh.ShipmentNumber, p.PackageNumber, p.TrackingNumber, p.`STATUS` AS Status, p.ShipDateTime,
           c.CarrierAbbreviation, cs.ServiceCode, cs.ServiceName, sa.AccountNumber, p.ActualWeight, p.ShipWeight, p.Length, p.Width,
           p.Height, p.ShipPubRate, p.ShipNegRate, p.PkgSSPubRate, p.PkgSSNegRate, p.InvoiceNumber, p.ReferenceP1, p.ReferenceP2,
           sh.ShipToCompany, sh.ShipToContact, sh.ShipToAddress1, sh.ShipToAddress2, sh.ShipToAddress3, sh.ShipToCity, sh.ShipToState,
           sh.ShipToZip, co.CountryName AS ShipToCountry, sh.ShipToPhone, sh.ReferenceS1, sh.ReferenceS2, sh.ReferenceS3, sh.ReferenceS4
    FROM rstSites si
        INNER JOIN rstOrders o ON o.Site_ID = si.SiteId
        INNER JOIN rstShipments sh ON sh.Order_ID = o.OrderId
        INNER JOIN rstPackages p ON p.Shipment_Id = sh.ShipmentId
        LEFT JOIN rstCarrierServices cs ON cs.CarrierServiceID = sh.CarrierService_Id
        LEFT JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
        LEFT JOIN rstSiteAccounts sa ON sa.SiteAccountId = sh.SiteAccount_ID
        LEFT JOIN rstCountries co ON co.CountryId = sh.ShipToCountry_Id
    WHERE p.ShipDateTime >= DATE(beginDate) AND p.ShipDateTime < DATE(endDate) + INTERVAL 1 DAY
      AND IFNULL(p.`STATUS`, '') <> 'VOID'
    ORDER BY p.ShipDateTime, si.SiteName, o.OrderNumber, sh.ShipmentNumber, p.PackageNumber;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Support views
-- ---------------------------------------------------------------------------------------------------------

-- The rate tables loaded, a row a carrier service and table: rateCategory 0 the package rates (published, negotiated,
-- corporate), any other the hundredweight ones.
CREATE PROCEDURE pelreto_RateSummary(IN rateCategory INT)
BEGIN
    SELECT c.CarrierAbbreviation, cs.ServiceCode, cs.ServiceName, r.RateTable, r.RateRows, r.FirstEffective, r.LastEffective, r.LastExpiration
    FROM (
        SELECT 'Published' AS RateTable, t.CarrierService_id AS ServiceId, COUNT(*) AS RateRows, MIN(t.EffectiveDate) AS FirstEffective,
               MAX(t.EffectiveDate) AS LastEffective, MAX(t.ExpirationDate) AS LastExpiration
        FROM rstPubRates t WHERE IFNULL(rateCategory, 0) = 0 GROUP BY t.CarrierService_id
        UNION ALL
        SELECT 'Negotiated', t.CarrierService_id, COUNT(*), MIN(t.EffectiveDate), MAX(t.EffectiveDate), MAX(t.ExpirationDate)
        FROM rstNegRates t WHERE IFNULL(rateCategory, 0) = 0 GROUP BY t.CarrierService_id
        UNION ALL
        SELECT 'Corporate', t.CarrierService_id, COUNT(*), MIN(t.EffectiveDate), MAX(t.EffectiveDate), MAX(t.ExpirationDate)
        FROM rstCorpRates t WHERE IFNULL(rateCategory, 0) = 0 GROUP BY t.CarrierService_id
        UNION ALL
        SELECT 'Published CWT', t.CarrierService_ID, COUNT(*), MIN(t.EffectiveDate), MAX(t.EffectiveDate), MAX(t.ExpirationDate)
        FROM rstCwtPubRates t WHERE IFNULL(rateCategory, 0) <> 0 GROUP BY t.CarrierService_ID
        UNION ALL
        SELECT 'Negotiated CWT', t.CarrierService_ID, COUNT(*), MIN(t.EffectiveDate), MAX(t.EffectiveDate), MAX(t.ExpirationDate)
        FROM rstCwtNegRates t WHERE IFNULL(rateCategory, 0) <> 0 GROUP BY t.CarrierService_ID
        UNION ALL
        SELECT 'Corporate CWT', t.CarrierService_ID, COUNT(*), MIN(t.EffectiveDate), MAX(t.EffectiveDate), MAX(t.ExpirationDate)
        FROM rstCWTCorpRates t WHERE IFNULL(rateCategory, 0) <> 0 GROUP BY t.CarrierService_ID
    ) r
        LEFT JOIN rstCarrierServices cs ON cs.CarrierServiceID = r.ServiceId
        LEFT JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
    ORDER BY c.CarrierAbbreviation, cs.ServiceCode, r.RateTable;
END$$

-- The freight (LTL) rates loaded, a row a freight company and origin country.
CREATE PROCEDURE pelreto_RateSummaryLtl()
BEGIN
    SELECT f.FreightCompany, co.CountryName AS OriginCountry, COUNT(*) AS RateRows, COUNT(DISTINCT f.FreightClass) AS FreightClasses,
           MIN(f.EffectiveDate) AS FirstEffective, MAX(f.EffectiveDate) AS LastEffective, MAX(f.ExpirationDate) AS LastExpiration
    FROM rstFreightPubRates f
        LEFT JOIN rstCountries co ON co.CountryId = f.OriginCountry_ID
    GROUP BY f.FreightCompany, co.CountryName
    ORDER BY f.FreightCompany, co.CountryName;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Amazon MWS extension
-- ---------------------------------------------------------------------------------------------------------

-- The service groups.
CREATE PROCEDURE pelreto_AmzMwsFilterServiceGroups(IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    SELECT v.* FROM (
        SELECT g.*, (SELECT COUNT(*) FROM AMZ_MWS_GROUP_ITEM i WHERE i.GROUP_ID = g.GROUP_ID) AS Services,
               ROW_NUMBER() OVER (ORDER BY g.GroupName) AS RowNum
        FROM AMZ_MWS_GROUP g
        WHERE CONCAT_WS(' ', g.GroupName, g.Description) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM AMZ_MWS_GROUP g WHERE CONCAT_WS(' ', g.GroupName, g.Description) LIKE pattern;
END$$

-- Puts a shipping service in a group (once).
CREATE PROCEDURE pelreto_AmzMwsAddGroupItem(IN GROUP_ID INT, IN ShippingSServiceId VARCHAR(255))
BEGIN
    INSERT INTO AMZ_MWS_GROUP_ITEM (GROUP_ID, ShippingserviceId)
    SELECT GROUP_ID, ShippingSServiceId FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM AMZ_MWS_GROUP_ITEM i WHERE i.GROUP_ID = GROUP_ID AND i.ShippingserviceId = ShippingSServiceId);
END$$

-- Sets a configuration property.
CREATE PROCEDURE pelreto_AmzMwsUpdateProperty(IN PropertyName VARCHAR(255), IN PropertyValue VARCHAR(255))
BEGIN
    UPDATE AMZ_MWS_PROPERTY p SET p.PropertyValue = PropertyValue WHERE p.PropertyName = PropertyName;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM AMZ_MWS_PROPERTY p WHERE p.PropertyName = PropertyName) THEN
        INSERT INTO AMZ_MWS_PROPERTY (PropertyName, PropertyValue) VALUES (PropertyName, PropertyValue);
    END IF;
END$$

DELIMITER ;
