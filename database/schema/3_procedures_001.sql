-- Procedures of the core (001, WeltaZo): shipments and packages, carriers and services of the company and its sites,
-- service configuration and rates, tracking number allocation and sequences, closing and its extracts, shipping
-- documents, and the data of the carrier modules. An id a caller reads back is selected (and, for the callers that
-- take T-SQL's return value, also given as ReturnValue).
DELIMITER $$

-- Reads a date written as text by .NET (M/d/yyyy with or without a 12 or 24 hour time, or yyyy-MM-dd); NULL for other
-- text.
CREATE PROCEDURE pelreto_ParseDateText(IN dateText VARCHAR(50), OUT dateValue DATETIME)
BEGIN
    DECLARE t VARCHAR(50) DEFAULT TRIM(IFNULL(dateText, ''));
    SET dateValue = CASE
        WHEN t REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4} [0-9]{1,2}:[0-9]{2}:[0-9]{2} [AaPp][Mm]$' THEN STR_TO_DATE(t, '%m/%d/%Y %h:%i:%s %p')
        WHEN t REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4} [0-9]{1,2}:[0-9]{2}:[0-9]{2}$' THEN STR_TO_DATE(t, '%m/%d/%Y %H:%i:%s')
        WHEN t REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}$' THEN STR_TO_DATE(t, '%m/%d/%Y')
        WHEN t REGEXP '^[0-9]{4}-[0-9]{2}-[0-9]{2}([ T][0-9]{2}:[0-9]{2}(:[0-9]{2})?)?$' THEN CAST(REPLACE(t, 'T', ' ') AS DATETIME)
    END;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Shipments and packages
-- ---------------------------------------------------------------------------------------------------------

-- The ids a new shipment needs: its order (added when new), the workstation, the ship-to country (by name or ISO code)
-- and the site's account (its default account when no number is given).
CREATE PROCEDURE pelreto_PrepareAddShipment(IN siteName VARCHAR(255), IN orderNumber VARCHAR(255), IN shipToCountry VARCHAR(255),
    IN workstationName VARCHAR(255), IN accountNumber VARCHAR(255))
BEGIN
    DECLARE siteId INT DEFAULT (SELECT s.SiteId FROM rstSites s WHERE s.SiteName = siteName LIMIT 1);
    DECLARE orderId INT DEFAULT (SELECT o.OrderId FROM rstOrders o WHERE o.Site_ID = siteId AND o.OrderNumber = orderNumber LIMIT 1);
    IF orderId IS NULL AND siteId IS NOT NULL THEN
        INSERT INTO rstOrders (Site_ID, OrderNumber) VALUES (siteId, orderNumber);
        SET orderId = LAST_INSERT_ID();
    END IF;
    SELECT orderId AS OrderID,
           (SELECT w.WorkstationID FROM rstWorkstations w WHERE w.WorkstationName = workstationName LIMIT 1) AS WorkstationId,
           (SELECT c.CountryId FROM rstCountries c
            WHERE c.CountryName = shipToCountry OR c.IsoAlpha2 = shipToCountry OR c.IsoAlpha3 = shipToCountry
            ORDER BY c.CountryName = shipToCountry DESC LIMIT 1) AS CountryId,
           (SELECT sa.SiteAccountId FROM rstSiteAccounts sa
            WHERE sa.Site_Id = siteId AND (IFNULL(accountNumber, '') = '' AND sa.DefaultAccount = 1 OR sa.AccountNumber = accountNumber)
            ORDER BY sa.Active DESC LIMIT 1) AS SiteAccountId;
END$$

-- Adds a shipment of an order and gives its id, or -1 when the order already has a shipment of that number. The
-- in-hand date comes as short date text (empty for none).
CREATE PROCEDURE pelreto_AddShipment(IN Order_ID INT, IN Workstation_ID INT, IN ShipToCountry_ID INT, IN SiteAccount_ID INT,
    IN ShipmentNumber VARCHAR(255), IN ShipToCustomer VARCHAR(255), IN ShipToCompany VARCHAR(255), IN ShipToContact VARCHAR(255),
    IN ShipToAddress1 VARCHAR(255), IN ShipToAddress2 VARCHAR(255), IN ShipToAddress3 VARCHAR(255), IN ShipToCity VARCHAR(255),
    IN ShipToState VARCHAR(255), IN ShipToZip VARCHAR(255), IN ShipToPhone VARCHAR(255), IN ShipToReference VARCHAR(255),
    IN FromCompany VARCHAR(255), IN FromContact VARCHAR(255), IN FromAddress1 VARCHAR(255), IN FromCity VARCHAR(255),
    IN FromState VARCHAR(255), IN FromZip VARCHAR(255), IN FromPhone VARCHAR(255), IN FromReference VARCHAR(255),
    IN TotalPackages INT, IN InhandDate VARCHAR(50), IN RequestedService VARCHAR(255), IN ProductCode VARCHAR(255),
    IN InternalShipmentNumber VARCHAR(255), IN UserName VARCHAR(255), IN NonOrderShipment TINYINT(1),
    IN ShipmentHandlingCharge DECIMAL(19,4), IN EmailAddressFrom VARCHAR(255), IN EmailAddressTo VARCHAR(255),
    IN ReferenceS1 VARCHAR(255), IN ReferenceS2 VARCHAR(255), IN ReferenceS3 VARCHAR(255), IN ReferenceS4 VARCHAR(255),
    OUT ReturnValue INT)
BEGIN
    DECLARE inhand DATETIME;
    CALL pelreto_ParseDateText(InhandDate, inhand);
    IF EXISTS (SELECT 1 FROM rstShipments s WHERE s.Order_ID = Order_ID AND s.ShipmentNumber = ShipmentNumber) THEN
        SET ReturnValue = -1;
    ELSE
        INSERT INTO rstShipments (Order_ID, Workstation_ID, ShipToCountry_Id, SiteAccount_ID, ShipmentNumber, ShipToCustomer, ShipToCompany,
            ShipToContact, ShipToAddress1, ShipToAddress2, ShipToAddress3, ShipToCity, ShipToState, ShipToZip, ShipToPhone, ShipToReference,
            FromCompany, FromContact, FromAddress1, FromCity, FromState, FromZip, FromPhone, FromReference, TotalPackages, InhandDate,
            RequestedService, ProductCode, InternalShipmentNumber, UserName, NonOrderShipment, ShipmentHandlingCharge, EmailAddressFrom,
            EmailAddressTo, ReferenceS1, ReferenceS2, ReferenceS3, ReferenceS4, ShipmentStatus, HasShip, HasVoid, HasHold, HasClose)
        VALUES (Order_ID, NULLIF(Workstation_ID, 0), NULLIF(ShipToCountry_ID, 0), NULLIF(SiteAccount_ID, 0), ShipmentNumber, ShipToCustomer,
            ShipToCompany, ShipToContact, ShipToAddress1, ShipToAddress2, ShipToAddress3, ShipToCity, ShipToState, ShipToZip, ShipToPhone,
            ShipToReference, FromCompany, FromContact, FromAddress1, FromCity, FromState, FromZip, FromPhone, FromReference, TotalPackages,
            inhand, RequestedService, ProductCode, InternalShipmentNumber, UserName, NonOrderShipment, ShipmentHandlingCharge,
            EmailAddressFrom, EmailAddressTo, ReferenceS1, ReferenceS2, ReferenceS3, ReferenceS4, 'NEW', 0, 0, 0, 0);
        SET ReturnValue = LAST_INSERT_ID();
    END IF;
    SELECT ReturnValue AS ShipmentId;
END$$

-- The number the next shipment of an order takes (1 for a new order).
CREATE PROCEDURE pelreto_ShipmentNumber_Next(IN SiteName VARCHAR(255), IN OrderNumber VARCHAR(255))
BEGIN
    SELECT IFNULL(MAX(CAST(sh.ShipmentNumber AS INT)), 0) + 1 AS ShipmentNumber
    FROM rstSites s
        INNER JOIN rstOrders o ON o.Site_ID = s.SiteId
        INNER JOIN rstShipments sh ON sh.Order_ID = o.OrderId
    WHERE s.SiteName = SiteName AND o.OrderNumber = OrderNumber AND sh.ShipmentNumber REGEXP '^[0-9]+$';
END$$

-- Adds a package of a shipment and gives its id, or -1 when the shipment already has a package of that number; the
-- shipping day (yyyymmdd) is added to rstShippingDay when new.
CREATE PROCEDURE pelreto_AddPackage(IN shipmentID INT, IN packageNumber VARCHAR(255), IN packageStatus VARCHAR(50), IN sequence INT,
    IN trackingNumber VARCHAR(255), IN actualWeight DECIMAL(19,4), IN shipWeight DECIMAL(19,4), IN length DECIMAL(19,4),
    IN width DECIMAL(19,4), IN height DECIMAL(19,4), IN dimWeightFactor INT, IN freightClass VARCHAR(255), IN shipPubRate DECIMAL(19,4),
    IN shipNegRate DECIMAL(19,4), IN invoiceNumber VARCHAR(255), IN voidNumber VARCHAR(50), IN picker VARCHAR(255), IN packer VARCHAR(255),
    IN referenceP1 VARCHAR(255), IN referenceP2 VARCHAR(255), IN packageHandlingCharge DECIMAL(19,4), IN altShipPubRate DECIMAL(19,4),
    IN altShipNegRate DECIMAL(19,4), IN weightUOM VARCHAR(50), IN dimUOM VARCHAR(50), IN shipper VARCHAR(255), IN shippingDayID INT,
    OUT ReturnValue INT)
BEGIN
    IF EXISTS (SELECT 1 FROM rstPackages p WHERE p.Shipment_Id = shipmentID AND p.PackageNumber = packageNumber) THEN
        SET ReturnValue = -1;
    ELSE
        IF shippingDayID IS NOT NULL AND NOT EXISTS (SELECT 1 FROM rstShippingDay d WHERE d.ShippingDayID = shippingDayID) THEN
            INSERT INTO rstShippingDay (ShippingDayID, ShippingDate, ShippingYear, ShippingDayOfYear)
            VALUES (shippingDayID, STR_TO_DATE(shippingDayID, '%Y%m%d'), YEAR(STR_TO_DATE(shippingDayID, '%Y%m%d')),
                    DAYOFYEAR(STR_TO_DATE(shippingDayID, '%Y%m%d')));
        END IF;
        INSERT INTO rstPackages (Shipment_Id, PackageNumber, `STATUS`, TrackingNumber, ActualWeight, ShipWeight, Length, Width, Height,
            DimWeightFactor, FreightClass, ShipPubRate, ShipNegRate, InvoiceNumber, VoidNumber, Picker, Packer, ReferenceP1, ReferenceP2,
            PackageHandlingCharge, AltShipPubRate, AltShipNegRate, WeightUOM, DimUOM, Shipper, ShippingDay_ID, CreationDateTime,
            LastUpdateDateTime)
        VALUES (shipmentID, packageNumber, packageStatus, trackingNumber, actualWeight, shipWeight, length, width, height, dimWeightFactor,
            freightClass, shipPubRate, shipNegRate, invoiceNumber, CASE WHEN voidNumber REGEXP '^[0-9]+$' THEN CAST(voidNumber AS INT) END,
            picker, packer, referenceP1, referenceP2, packageHandlingCharge, altShipPubRate, altShipNegRate, weightUOM, dimUOM, shipper,
            shippingDayID, NOW(), NOW());
        SET ReturnValue = LAST_INSERT_ID();
    END IF;
    SELECT ReturnValue AS PackageId;
END$$

-- A commodity of the package with the same sales order, part number and invoice line is replaced.
CREATE PROCEDURE pelreto_AddPackageCommodity(IN Package_ID INT, IN PartNumber VARCHAR(255), IN InvoiceLineNumber VARCHAR(255),
    IN CommodityDesc VARCHAR(255), IN CommodityQuantity DECIMAL(19,4), IN CommodityUOM VARCHAR(255), IN CommodityWeight DECIMAL(19,4),
    IN CommodityValue DECIMAL(19,4), IN CommodityRemarks VARCHAR(255), IN CommodityCurrencyType VARCHAR(255), IN CommodityCONumber VARCHAR(255),
    IN CommodityCOType VARCHAR(255), IN MfrCountry VARCHAR(255), IN HarmonizedCode VARCHAR(255), IN MarksAndNumbers VARCHAR(255),
    IN EECAgreement VARCHAR(255), IN EFTAAgreement VARCHAR(255), IN NAFTAAgreement VARCHAR(255), IN LicenseExceptionSymbol VARCHAR(255),
    IN LicenseExportNumber VARCHAR(255), IN LicenseExpirationDate VARCHAR(255), IN ECCN VARCHAR(255), IN SEDRequired VARCHAR(255),
    IN SEDLineAmount DECIMAL(19,4), IN ScheduleBCode VARCHAR(255), IN ScheduleB1UOM VARCHAR(255), IN ScheduleB1Quantity DECIMAL(19,4),
    IN ScheduleB2UOM VARCHAR(255), IN ScheduleB2Quantity DECIMAL(19,4), IN NAFTAPrefCriterion VARCHAR(255), IN NAFTAProducer VARCHAR(255),
    IN NAFTANetCost VARCHAR(255), IN PreferenceCriterionCode VARCHAR(255), IN ProducerOfGoodsCode VARCHAR(255), IN NetCostCode VARCHAR(255),
    IN NetCostRVCBegDate VARCHAR(255), IN NetCostRVCEndDate VARCHAR(255), IN MultipleCountriesInd VARCHAR(255), IN SalesOrderNumber VARCHAR(255),
    IN SalesOrderQty DECIMAL(19,4))
BEGIN
    DELETE c FROM rstPackageCommodities c WHERE c.Package_Id = Package_ID AND c.SalesOrderNumber <=> SalesOrderNumber
        AND c.PartNumber <=> PartNumber AND c.InvoiceLineNumber <=> InvoiceLineNumber;
    INSERT INTO rstPackageCommodities (Package_Id, PartNumber, InvoiceLineNumber, CommodityDesc, CommodityQuantity, CommodityUOM,
        CommodityWeight, CommodityValue, CommodityRemarks, CommodityCurrencyType, CommodityCONumber, CommodityCOType, MfrCountry,
        HarmonizedCode, MarksAndNumbers, EECAgreement, EFTAAgreement, NAFTAAgreement, LicenseExceptionSymbol, LicenseExportNumber,
        LicenseExpirationDate, ECCN, SEDRequired, SEDLineAmount, ScheduleBCode, ScheduleB1UOM, ScheduleB1Quantity, ScheduleB2UOM,
        ScheduleB2Quantity, NAFTAPrefCriterion, NAFTAProducer, NAFTANetCost, PreferenceCriterionCode, ProducerOfGoodsCode, NetCostCode,
        NetCostRVCBegDate, NetCostRVCEndDate, MultipleCountriesInd, SalesOrderNumber, SalesOrderQty)
    VALUES (Package_ID, PartNumber, InvoiceLineNumber, CommodityDesc, CommodityQuantity, CommodityUOM, CommodityWeight, CommodityValue,
        CommodityRemarks, CommodityCurrencyType, CommodityCONumber, CommodityCOType, MfrCountry, HarmonizedCode, MarksAndNumbers,
        EECAgreement, EFTAAgreement, NAFTAAgreement, LicenseExceptionSymbol, LicenseExportNumber, LicenseExpirationDate, ECCN, SEDRequired,
        SEDLineAmount, ScheduleBCode, ScheduleB1UOM, ScheduleB1Quantity, ScheduleB2UOM, ScheduleB2Quantity, NAFTAPrefCriterion,
        NAFTAProducer, NAFTANetCost, PreferenceCriterionCode, ProducerOfGoodsCode, NetCostCode, NetCostRVCBegDate, NetCostRVCEndDate,
        MultipleCountriesInd, SalesOrderNumber, SalesOrderQty);
END$$

-- A special service of a shipment or package; a type id or amount of -1 is none.
CREATE PROCEDURE pelreto_AddShipmentSpecialService(IN shipmentId INT, IN carrierServiceId INT, IN specialServiceId INT, IN specialServiceTypeId INT,
    IN amount DECIMAL(19,4), IN value1 VARCHAR(255), IN value2 VARCHAR(255), IN value3 VARCHAR(255), IN pubCharge DECIMAL(19,4), IN negCharge DECIMAL(19,4))
BEGIN
    INSERT INTO rstShipmentSpecialServices (Shipment_ID, CarrierService_Id, SpecialService_ID, SpecialServiceType_Id, SSAmount, SSValue1,
        SSValue2, SSValue3, SSPubCharge, SSNegCharge)
    VALUES (shipmentId, carrierServiceId, specialServiceId, NULLIF(specialServiceTypeId, -1), NULLIF(amount, -1), value1, value2, value3,
        pubCharge, negCharge);
END$$

CREATE PROCEDURE pelreto_AddPackageSpecialService(IN packageId INT, IN carrierServiceId INT, IN specialServiceId INT, IN specialServiceTypeId INT,
    IN amount DECIMAL(19,4), IN value1 VARCHAR(255), IN value2 VARCHAR(255), IN value3 VARCHAR(255), IN pubCharge DECIMAL(19,4), IN negCharge DECIMAL(19,4))
BEGIN
    INSERT INTO rstPackageSpecialServices (Package_id, Shipment_ID, CarrierService_Id, SpecialService_Id, SpecialServiceType_Id, ssAmount,
        SSValue1, SSValue2, SSValue3, SSPubCharge, SSNegCharge)
    SELECT packageId, p.Shipment_Id, carrierServiceId, specialServiceId, NULLIF(specialServiceTypeId, -1), NULLIF(amount, -1), value1, value2,
           value3, pubCharge, negCharge
    FROM rstPackages p WHERE p.PackageID = packageId;
END$$

-- Voids a package that is not closed: it gets the next void number, which is given; nothing for a closed or unknown
-- package.
CREATE PROCEDURE pelreto_VoidPackage(IN siteName VARCHAR(255), IN orderNumber VARCHAR(255), IN shipmentNumber VARCHAR(255), IN packageNumber VARCHAR(255))
BEGIN
    DECLARE packageId INT;
    DECLARE shipmentId INT;
    DECLARE voidNumber INT;
    SELECT p.PackageID, sh.ShipmentId INTO packageId, shipmentId
    FROM rstSites s
        INNER JOIN rstOrders o ON o.Site_ID = s.SiteId
        INNER JOIN rstShipments sh ON sh.Order_ID = o.OrderId
        INNER JOIN rstPackages p ON p.Shipment_Id = sh.ShipmentId
    WHERE s.SiteName = siteName AND o.OrderNumber = orderNumber AND sh.ShipmentNumber = shipmentNumber AND p.PackageNumber = packageNumber
      AND IFNULL(p.`STATUS`, '') <> 'CLOSE'
    LIMIT 1;
    IF packageId IS NOT NULL THEN
        SET voidNumber = (SELECT IFNULL(MAX(p.VoidNumber), 0) + 1 FROM rstPackages p);
        UPDATE rstPackages p SET p.`STATUS` = 'VOID', p.VoidNumber = voidNumber, p.LastUpdateDateTime = NOW() WHERE p.PackageID = packageId;
        UPDATE rstShipments sh
           SET sh.HasVoid = 1,
               sh.ShipmentStatus = IF(EXISTS (SELECT 1 FROM rstPackages p WHERE p.Shipment_Id = shipmentId AND IFNULL(p.`STATUS`, '') <> 'VOID'),
                                      sh.ShipmentStatus, 'VOID')
         WHERE sh.ShipmentId = shipmentId;
    END IF;
    SELECT voidNumber AS VoidNumber;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Shipping documents
-- ---------------------------------------------------------------------------------------------------------

-- Keeps a package's label (replacing the one it had) until ExpiresAt; its type is added when new.
CREATE PROCEDURE pelreto_AddShippingDocument(IN SiteName VARCHAR(255), IN OrderNumber VARCHAR(255), IN ShipmentNumber VARCHAR(255),
    IN PackageNumber VARCHAR(255), IN ExpiresAt DATETIME, IN DocumentType VARCHAR(255), IN Data LONGBLOB)
BEGIN
    DECLARE typeId INT DEFAULT (SELECT t.ShippingDocumentTypeId FROM ShippingDocumentType t WHERE t.DocumentType = DocumentType LIMIT 1);
    IF typeId IS NULL THEN
        INSERT INTO ShippingDocumentType (DocumentType) VALUES (DocumentType);
        SET typeId = LAST_INSERT_ID();
    END IF;
    DELETE d FROM ShippingDocument d
    WHERE d.SiteName = SiteName AND d.OrderNumber = OrderNumber AND d.ShipmentNumber = ShipmentNumber AND d.PackageNumber = PackageNumber;
    INSERT INTO ShippingDocument (SiteName, OrderNumber, ShipmentNumber, PackageNumber, ExpiresAt, ShippingDocumentTypeId, Data)
    VALUES (SiteName, OrderNumber, ShipmentNumber, PackageNumber, ExpiresAt, typeId, Data);
END$$

-- Drops a site's shipping documents that expired before TargetDate.
CREATE PROCEDURE pelreto_RemoveExpiredShippingDocuments(IN SiteName VARCHAR(255), IN TargetDate DATETIME)
BEGIN
    DELETE d FROM ShippingDocument d WHERE d.SiteName = SiteName AND d.ExpiresAt < TargetDate;
    DELETE d FROM MultiPartShippingDocument d WHERE d.SiteName = SiteName AND d.ExpiresAt < TargetDate;
    DELETE d FROM FreightLtlDocument d WHERE d.SiteName = SiteName AND d.ExpiresAt < TargetDate;
    DELETE d FROM ClosingDocument d WHERE d.SiteName = SiteName AND d.ExpiresAt < TargetDate;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Carriers, services and special services of the system, the company and its sites. Generic carriers have ids of
-- 9000 and up. A charge is the fee in effect today: published (SSPubCharge) and corporate (SSNegCharge).
-- ---------------------------------------------------------------------------------------------------------

-- Sets the site's address from the licence: the site of that name is changed, or added to the company.
CREATE PROCEDURE pelreto_SetSiteInfo(IN siteName VARCHAR(255), IN siteContact VARCHAR(255), IN siteAddress1 VARCHAR(255),
    IN siteAddress2 VARCHAR(255), IN siteAddress3 VARCHAR(255), IN siteCity VARCHAR(255), IN siteState VARCHAR(255), IN siteZip VARCHAR(255),
    IN siteCountry VARCHAR(255), IN sitePhone VARCHAR(255), IN siteFax VARCHAR(255), IN siteEmail VARCHAR(255))
BEGIN
    DECLARE countryId INT DEFAULT (SELECT c.CountryId FROM rstCountries c WHERE c.CountryName = siteCountry OR c.IsoAlpha2 = siteCountry
                                   ORDER BY c.CountryName = siteCountry DESC LIMIT 1);
    IF EXISTS (SELECT 1 FROM rstSites s WHERE s.SiteName = siteName) THEN
        UPDATE rstSites s
           SET s.SiteContact = siteContact, s.SiteAddress1 = siteAddress1, s.SiteAddress2 = siteAddress2, s.SiteAddress3 = siteAddress3,
               s.SiteCity = siteCity, s.SiteState = siteState, s.SiteZip = siteZip, s.SiteCountry_Id = countryId, s.SitePhone = sitePhone,
               s.SiteFax = siteFax, s.SiteEmail = siteEmail
         WHERE s.SiteName = siteName;
    ELSE
        INSERT INTO rstSites (Company_Id, SiteName, SiteContact, SiteAddress1, SiteAddress2, SiteAddress3, SiteCity, SiteState, SiteZip,
            SiteCountry_Id, SitePhone, SiteFax, SiteEmail, Active)
        VALUES ((SELECT MIN(c.CompanyID) FROM rstCompany c), siteName, siteContact, siteAddress1, siteAddress2, siteAddress3, siteCity,
            siteState, siteZip, countryId, sitePhone, siteFax, siteEmail, 1);
    END IF;
END$$

-- Gives the company a carrier with all its services and their special services (active).
CREATE PROCEDURE pelreto_AddCompanyCarrier(IN carrierAbbreviation VARCHAR(255))
BEGIN
    DECLARE carrierId INT DEFAULT (SELECT c.CarrierID FROM rstCarriers c WHERE c.CarrierAbbreviation = carrierAbbreviation LIMIT 1);
    DECLARE companyId INT DEFAULT (SELECT MIN(c.CompanyID) FROM rstCompany c);
    DECLARE companyCarrierId INT DEFAULT (SELECT cc.CompanyCarrierId FROM rstCompanyCarriers cc WHERE cc.Carrier_Id = carrierId LIMIT 1);
    IF carrierId IS NOT NULL THEN
        IF companyCarrierId IS NULL THEN
            INSERT INTO rstCompanyCarriers (Company_Id, Carrier_Id, Active) VALUES (companyId, carrierId, 1);
            SET companyCarrierId = LAST_INSERT_ID();
        ELSE
            UPDATE rstCompanyCarriers cc SET cc.Active = 1 WHERE cc.CompanyCarrierId = companyCarrierId;
        END IF;
        INSERT INTO rstCompanyServices (Company_Id, CompanyCarrier_ID, CarrierService_ID, CompanyServiceCode, Description, Active)
        SELECT companyId, companyCarrierId, cs.CarrierServiceID, cs.ServiceCode, cs.ServiceName, 1
        FROM rstCarrierServices cs
        WHERE cs.Carrier_ID = carrierId
          AND NOT EXISTS (SELECT 1 FROM rstCompanyServices x WHERE x.CompanyCarrier_ID = companyCarrierId AND x.CarrierService_ID = cs.CarrierServiceID);
        INSERT INTO rstCompanySpecialServices (CompanyService_ID, CarrierServiceSpecialService_Id, Active)
        SELECT cps.CompanyServiceId, css.CarrierServiceSpecialServiceID, 1
        FROM rstCompanyServices cps
            INNER JOIN rstCarrierServicesSpecialServices css ON css.CarrierService_ID = cps.CarrierService_ID
        WHERE cps.CompanyCarrier_ID = companyCarrierId
          AND NOT EXISTS (SELECT 1 FROM rstCompanySpecialServices x
                          WHERE x.CompanyService_ID = cps.CompanyServiceId AND x.CarrierServiceSpecialService_Id = css.CarrierServiceSpecialServiceID);
    END IF;
END$$

-- Takes a carrier from the company and from its sites; a generic carrier (9000 and up), which only the company has, goes
-- with its services and special services.
CREATE PROCEDURE pelreto_DeleteCompanyCarrier(IN carrierAbbreviation VARCHAR(255))
BEGIN
    DECLARE carrierId INT DEFAULT (SELECT c.CarrierID FROM rstCarriers c WHERE c.CarrierAbbreviation = carrierAbbreviation LIMIT 1);
    DELETE sss FROM rstSiteSpecialServices sss
        INNER JOIN rstSiteServices ss ON ss.SiteServiceID = sss.SiteService_ID
        INNER JOIN rstSiteCarriers sc ON sc.SiteCarrierID = ss.SiteCarrier_ID
    WHERE sc.Carrier_Id = carrierId;
    DELETE ss FROM rstSiteServices ss INNER JOIN rstSiteCarriers sc ON sc.SiteCarrierID = ss.SiteCarrier_ID WHERE sc.Carrier_Id = carrierId;
    DELETE sc FROM rstSiteCarriers sc WHERE sc.Carrier_Id = carrierId;
    DELETE cpss FROM rstCompanySpecialServices cpss
        INNER JOIN rstCompanyServices cps ON cps.CompanyServiceId = cpss.CompanyService_ID
        INNER JOIN rstCompanyCarriers cc ON cc.CompanyCarrierId = cps.CompanyCarrier_ID
    WHERE cc.Carrier_Id = carrierId;
    DELETE cps FROM rstCompanyServices cps INNER JOIN rstCompanyCarriers cc ON cc.CompanyCarrierId = cps.CompanyCarrier_ID WHERE cc.Carrier_Id = carrierId;
    DELETE cc FROM rstCompanyCarriers cc WHERE cc.Carrier_Id = carrierId;
    IF carrierId >= 9000 THEN
        DELETE css FROM rstCarrierServicesSpecialServices css INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = css.CarrierService_ID
        WHERE cs.Carrier_ID = carrierId;
        DELETE cs FROM rstCarrierServices cs WHERE cs.Carrier_ID = carrierId;
        DELETE ss FROM rstSpecialServices ss WHERE ss.Carrier_ID = carrierId;
        DELETE c FROM rstCarriers c WHERE c.CarrierID = carrierId;
    END IF;
END$$

-- Takes a service code from the company's services of a carrier, with the sites' services built on it.
CREATE PROCEDURE pelreto_RemoveServiceCode(IN carrierAbbreviation VARCHAR(255), IN serviceCode VARCHAR(255))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS removedServices;
    CREATE TEMPORARY TABLE removedServices AS
        SELECT cps.CompanyServiceId
        FROM rstCompanyServices cps
            INNER JOIN rstCompanyCarriers cc ON cc.CompanyCarrierId = cps.CompanyCarrier_ID
            INNER JOIN rstCarriers c ON c.CarrierID = cc.Carrier_Id
        WHERE c.CarrierAbbreviation = carrierAbbreviation AND cps.CompanyServiceCode = serviceCode;
    DELETE sss FROM rstSiteSpecialServices sss
        INNER JOIN rstSiteServices ss ON ss.SiteServiceID = sss.SiteService_ID
    WHERE ss.CompanyService_ID IN (SELECT r.CompanyServiceId FROM removedServices r);
    DELETE ss FROM rstSiteServices ss WHERE ss.CompanyService_ID IN (SELECT r.CompanyServiceId FROM removedServices r);
    DELETE cpss FROM rstCompanySpecialServices cpss WHERE cpss.CompanyService_ID IN (SELECT r.CompanyServiceId FROM removedServices r);
    DELETE cps FROM rstCompanyServices cps WHERE cps.CompanyServiceId IN (SELECT r.CompanyServiceId FROM removedServices r);
    DROP TEMPORARY TABLE removedServices;
END$$

-- Gives a site one of the company's carriers, with the company's services of it and their special services.
CREATE PROCEDURE pelreto_AddSiteCarrier(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255))
BEGIN
    DECLARE siteId INT DEFAULT (SELECT s.SiteId FROM rstSites s WHERE s.SiteName = siteName LIMIT 1);
    DECLARE carrierId INT DEFAULT (SELECT c.CarrierID FROM rstCarriers c WHERE c.CarrierAbbreviation = carrierAbbreviation LIMIT 1);
    DECLARE companyCarrierId INT DEFAULT (SELECT cc.CompanyCarrierId FROM rstCompanyCarriers cc WHERE cc.Carrier_Id = carrierId LIMIT 1);
    DECLARE siteCarrierId INT DEFAULT (SELECT sc.SiteCarrierID FROM rstSiteCarriers sc WHERE sc.Site_Id = siteId AND sc.Carrier_Id = carrierId LIMIT 1);
    IF siteId IS NOT NULL AND carrierId IS NOT NULL THEN
        IF siteCarrierId IS NULL THEN
            INSERT INTO rstSiteCarriers (Site_Id, Carrier_Id, Active) VALUES (siteId, carrierId, 1);
            SET siteCarrierId = LAST_INSERT_ID();
        ELSE
            UPDATE rstSiteCarriers sc SET sc.Active = 1 WHERE sc.SiteCarrierID = siteCarrierId;
        END IF;
        INSERT INTO rstSiteServices (Site_Id, SiteCarrier_ID, CompanyService_ID, SiteServiceCode, Description, Active)
        SELECT siteId, siteCarrierId, cps.CompanyServiceId, cps.CompanyServiceCode, cps.Description, 1
        FROM rstCompanyServices cps
        WHERE cps.CompanyCarrier_ID = companyCarrierId
          AND NOT EXISTS (SELECT 1 FROM rstSiteServices x WHERE x.SiteCarrier_ID = siteCarrierId AND x.CompanyService_ID = cps.CompanyServiceId);
        INSERT INTO rstSiteSpecialServices (SiteService_ID, CarrierServiceSpecialService_Id, CompanyCarrier_ID, Active, Required)
        SELECT ss.SiteServiceID, cpss.CarrierServiceSpecialService_Id, companyCarrierId, 1, 0
        FROM rstSiteServices ss
            INNER JOIN rstCompanySpecialServices cpss ON cpss.CompanyService_ID = ss.CompanyService_ID
        WHERE ss.SiteCarrier_ID = siteCarrierId
          AND NOT EXISTS (SELECT 1 FROM rstSiteSpecialServices x
                          WHERE x.SiteService_ID = ss.SiteServiceID AND x.CarrierServiceSpecialService_Id = cpss.CarrierServiceSpecialService_Id);
    END IF;
END$$

-- Gives a site each generic carrier of the company.
CREATE PROCEDURE pelreto_AddSiteCarrierFromGenericCarriers(IN siteName VARCHAR(255))
BEGIN
    DECLARE done INT DEFAULT 0;
    DECLARE abbreviation VARCHAR(255);
    DECLARE carriers CURSOR FOR
        SELECT c.CarrierAbbreviation FROM rstCarriers c INNER JOIN rstCompanyCarriers cc ON cc.Carrier_Id = c.CarrierID WHERE c.CarrierID >= 9000;
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
    OPEN carriers;
    next_carrier: LOOP
        FETCH carriers INTO abbreviation;
        IF done = 1 THEN LEAVE next_carrier; END IF;
        CALL pelreto_AddSiteCarrier(siteName, abbreviation);
    END LOOP;
    CLOSE carriers;
END$$

-- Takes a carrier from a site, with the site's services of it.
CREATE PROCEDURE pelreto_DeleteSiteCarrier(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255))
BEGIN
    DECLARE siteCarrierId INT DEFAULT (
        SELECT sc.SiteCarrierID FROM rstSiteCarriers sc
            INNER JOIN rstSites s ON s.SiteId = sc.Site_Id
            INNER JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
        WHERE s.SiteName = siteName AND c.CarrierAbbreviation = carrierAbbreviation LIMIT 1);
    DELETE sss FROM rstSiteSpecialServices sss INNER JOIN rstSiteServices ss ON ss.SiteServiceID = sss.SiteService_ID
    WHERE ss.SiteCarrier_ID = siteCarrierId;
    DELETE ss FROM rstSiteServices ss WHERE ss.SiteCarrier_ID = siteCarrierId;
    DELETE sc FROM rstSiteCarriers sc WHERE sc.SiteCarrierID = siteCarrierId;
END$$

-- Deletes a workstation with its peripherals and its links to users and sites.
CREATE PROCEDURE pelreto_WorkstationDelete(IN WorkstationName VARCHAR(255))
BEGIN
    DECLARE workstationId INT DEFAULT (SELECT w.WorkstationID FROM rstWorkstations w WHERE w.WorkstationName = WorkstationName LIMIT 1);
    DELETE p FROM rstWorkstationPeripherals p WHERE p.Workstation_Id = workstationId;
    DELETE uw FROM rstUserWorkstations uw WHERE uw.Workstation_Id = workstationId;
    DELETE sw FROM rstSiteWorkstations sw WHERE sw.Workstation_Id = workstationId;
    DELETE w FROM rstWorkstations w WHERE w.WorkstationID = workstationId;
END$$

-- The carriers of the system with their services and the services' special services, a row each.
CREATE PROCEDURE pelreto_ListSystemCarriers(IN carrierAbbreviation VARCHAR(255), IN carrierName VARCHAR(255), IN carrierServiceCode VARCHAR(255))
BEGIN
    SELECT c.CarrierAbbreviation, c.CarrierName,
           IF(EXISTS (SELECT 1 FROM rstCompanyCarriers cc WHERE cc.Carrier_Id = c.CarrierID AND cc.Active = 1), 1, 0) AS CarrierIsActive,
           IF(c.CarrierID >= 9000, 1, 0) AS IsGenericCarrier, cs.ServiceCode, cs.ServiceName AS ServiceDescription,
           cs.ServiceCode AS CarrierServiceCode, cs.ServiceName AS CarrierServiceDescription,
           IF(cs.ExpirationDate IS NULL OR cs.ExpirationDate >= CURDATE(), 1, 0) AS ServiceIsActive, cs.ServiceLevel, cs.ServiceTypeCode,
           cs.ServiceType, cs.ServiceIndicator, cs.EffectiveDate, cs.ExpirationDate, cs.MaxWeight, cs.MaxLength, cs.MaxWidth, cs.MaxHeight,
           cs.MaxLengthGirth, cs.DefDimWeightFactor, cs.DefDimMinVolume, cs.DefDimMinWeight,
           cs.DefCwtMinShipmentRate AS DefCWTMinShipmentRate, cs.DefCwtMinShipmentWeight AS DefCWTMinShipmentWeight,
           cs.DefCwtMaxShipmentWeight AS DefCWTMaxShipmentWeight, cs.DefCwtMinPackageRate AS DefCWTMinPackageRate,
           cs.DefCwtMinPackageWeight AS DefCWTMinPackageWeight, cs.DefCwtWeightFactor AS DefCWTWeightFactor, IFNULL(cs.CwtAvailable, 0) AS CWTAvailable,
           ss.SpecialServiceName, t.TypeValue, t.TypeDescription, css.ShipmentPackageFlag, 1 AS SpecialServiceIsActive, 0 AS RequiredSpecialService,
           IFNULL((SELECT r.ChargeFee FROM rstSpecialServicesPubRates r WHERE r.CarrierServiceSpecialService_ID = css.CarrierServiceSpecialServiceID
                   AND r.EffectiveDate <= NOW() ORDER BY r.EffectiveDate DESC LIMIT 1), 0) AS SSPubCharge,
           (SELECT r.ChargeFee FROM rstSpecialServicesCorpRates r WHERE r.CarrierServiceSpecialService_ID = css.CarrierServiceSpecialServiceID
                   AND r.EffectiveDate <= NOW() ORDER BY r.EffectiveDate DESC LIMIT 1) AS SSNegCharge,
           IF('R' IN (ss.SSAmountRule, ss.SSValue1Rule, ss.SSValue2Rule, ss.SSValue3Rule, ss.RefAddrRule), 1, 0) AS RequiresParameter,
           ss.SSAmountRule, ss.SSAmountDesc, ss.SSValue1Rule, ss.SSValue1Desc, ss.SSValue2Rule, ss.SSValue2Desc, ss.SSValue3Rule,
           ss.SSValue3Desc, ss.RefAddrRule, ss.RefAddrDesc
    FROM rstCarriers c
        LEFT JOIN rstCarrierServices cs ON cs.Carrier_ID = c.CarrierID
        LEFT JOIN rstCarrierServicesSpecialServices css ON css.CarrierService_ID = cs.CarrierServiceID
        LEFT JOIN rstSpecialServices ss ON ss.SpecialServiceID = css.SpecialService_ID
        LEFT JOIN rstSpecialServicesTypes t ON t.SpecialService_Id = ss.SpecialServiceID
    WHERE (IFNULL(carrierAbbreviation, '') = '' OR c.CarrierAbbreviation = carrierAbbreviation)
      AND (IFNULL(carrierName, '') = '' OR c.CarrierName = carrierName)
      AND (IFNULL(carrierServiceCode, '') = '' OR cs.ServiceCode = carrierServiceCode)
    ORDER BY c.CarrierAbbreviation, cs.ServiceCode, ss.SpecialServiceName, t.TypeValue;
END$$

-- The company's carriers, services (its codes) and special services, the same way.
CREATE PROCEDURE pelreto_ListCompanyCarriers(IN carrierAbbreviation VARCHAR(255), IN carrierName VARCHAR(255), IN companyServiceCode VARCHAR(255))
BEGIN
    SELECT c.CarrierAbbreviation, c.CarrierName, IFNULL(cc.Active, 0) AS CarrierIsActive, IF(c.CarrierID >= 9000, 1, 0) AS IsGenericCarrier,
           cps.CompanyServiceCode AS ServiceCode, cps.Description AS ServiceDescription, cs.ServiceCode AS CarrierServiceCode,
           cs.ServiceName AS CarrierServiceDescription, IFNULL(cps.Active, 0) AS ServiceIsActive, cs.ServiceLevel, cs.ServiceTypeCode,
           cs.ServiceType, cs.ServiceIndicator, cs.EffectiveDate, cs.ExpirationDate, cs.MaxWeight, cs.MaxLength, cs.MaxWidth, cs.MaxHeight,
           cs.MaxLengthGirth, cs.DefDimWeightFactor, cs.DefDimMinVolume, cs.DefDimMinWeight,
           cs.DefCwtMinShipmentRate AS DefCWTMinShipmentRate, cs.DefCwtMinShipmentWeight AS DefCWTMinShipmentWeight,
           cs.DefCwtMaxShipmentWeight AS DefCWTMaxShipmentWeight, cs.DefCwtMinPackageRate AS DefCWTMinPackageRate,
           cs.DefCwtMinPackageWeight AS DefCWTMinPackageWeight, cs.DefCwtWeightFactor AS DefCWTWeightFactor, IFNULL(cs.CwtAvailable, 0) AS CWTAvailable,
           ss.SpecialServiceName, t.TypeValue, t.TypeDescription, css.ShipmentPackageFlag, IFNULL(cpss.Active, 0) AS SpecialServiceIsActive,
           0 AS RequiredSpecialService,
           IFNULL((SELECT r.ChargeFee FROM rstSpecialServicesPubRates r WHERE r.CarrierServiceSpecialService_ID = css.CarrierServiceSpecialServiceID
                   AND r.EffectiveDate <= NOW() ORDER BY r.EffectiveDate DESC LIMIT 1), 0) AS SSPubCharge,
           (SELECT r.ChargeFee FROM rstSpecialServicesCorpRates r WHERE r.CarrierServiceSpecialService_ID = css.CarrierServiceSpecialServiceID
                   AND r.EffectiveDate <= NOW() ORDER BY r.EffectiveDate DESC LIMIT 1) AS SSNegCharge,
           IF('R' IN (ss.SSAmountRule, ss.SSValue1Rule, ss.SSValue2Rule, ss.SSValue3Rule, ss.RefAddrRule), 1, 0) AS RequiresParameter,
           ss.SSAmountRule, ss.SSAmountDesc, ss.SSValue1Rule, ss.SSValue1Desc, ss.SSValue2Rule, ss.SSValue2Desc, ss.SSValue3Rule,
           ss.SSValue3Desc, ss.RefAddrRule, ss.RefAddrDesc
    FROM rstCompanyCarriers cc
        INNER JOIN rstCarriers c ON c.CarrierID = cc.Carrier_Id
        LEFT JOIN rstCompanyServices cps ON cps.CompanyCarrier_ID = cc.CompanyCarrierId
        LEFT JOIN rstCarrierServices cs ON cs.CarrierServiceID = cps.CarrierService_ID
        LEFT JOIN rstCompanySpecialServices cpss ON cpss.CompanyService_ID = cps.CompanyServiceId
        LEFT JOIN rstCarrierServicesSpecialServices css ON css.CarrierServiceSpecialServiceID = cpss.CarrierServiceSpecialService_Id
        LEFT JOIN rstSpecialServices ss ON ss.SpecialServiceID = css.SpecialService_ID
        LEFT JOIN rstSpecialServicesTypes t ON t.SpecialService_Id = ss.SpecialServiceID
    WHERE (IFNULL(carrierAbbreviation, '') = '' OR c.CarrierAbbreviation = carrierAbbreviation)
      AND (IFNULL(carrierName, '') = '' OR c.CarrierName = carrierName)
      AND (IFNULL(companyServiceCode, '') = '' OR cps.CompanyServiceCode = companyServiceCode)
    ORDER BY c.CarrierAbbreviation, cps.CompanyServiceCode, ss.SpecialServiceName, t.TypeValue;
END$$

-- The sites' carriers, services (the site's codes, their defaults before the carrier's) and special services, the
-- same way, in site order.
CREATE PROCEDURE pelreto_ListSiteCarriers(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255), IN carrierName VARCHAR(255),
    IN siteServiceCode VARCHAR(255))
BEGIN
    SELECT s.SiteName, c.CarrierAbbreviation, c.CarrierName, IFNULL(sc.Active, 0) AS CarrierIsActive, IF(c.CarrierID >= 9000, 1, 0) AS IsGenericCarrier,
           ss.SiteServiceCode AS ServiceCode, ss.Description AS ServiceDescription, cs.ServiceCode AS CarrierServiceCode,
           cs.ServiceName AS CarrierServiceDescription, IFNULL(ss.Active, 0) AS ServiceIsActive, cs.ServiceLevel, cs.ServiceTypeCode,
           cs.ServiceType, cs.ServiceIndicator, cs.EffectiveDate, cs.ExpirationDate, cs.MaxWeight, cs.MaxLength, cs.MaxWidth, cs.MaxHeight,
           cs.MaxLengthGirth, cs.DefDimWeightFactor,
           cs.DefDimMinVolume, cs.DefDimMinWeight,
           cs.DefCwtMinShipmentRate AS DefCWTMinShipmentRate,
           cs.DefCwtMinShipmentWeight AS DefCWTMinShipmentWeight,
           cs.DefCwtMaxShipmentWeight AS DefCWTMaxShipmentWeight,
           cs.DefCwtMinPackageRate AS DefCWTMinPackageRate,
           cs.DefCwtMinPackageWeight AS DefCWTMinPackageWeight,
           cs.DefCwtWeightFactor AS DefCWTWeightFactor, IFNULL(cs.CwtAvailable, 0) AS CWTAvailable,
           spec.SpecialServiceName, t.TypeValue, t.TypeDescription, css.ShipmentPackageFlag, IFNULL(sss.Active, 0) AS SpecialServiceIsActive,
           IFNULL(sss.Required, 0) AS RequiredSpecialService,
           IFNULL((SELECT r.ChargeFee FROM rstSpecialServicesPubRates r WHERE r.CarrierServiceSpecialService_ID = css.CarrierServiceSpecialServiceID
                   AND r.EffectiveDate <= NOW() ORDER BY r.EffectiveDate DESC LIMIT 1), 0) AS SSPubCharge,
           (SELECT r.ChargeFee FROM rstSpecialServicesCorpRates r WHERE r.CarrierServiceSpecialService_ID = css.CarrierServiceSpecialServiceID
                   AND r.EffectiveDate <= NOW() ORDER BY r.EffectiveDate DESC LIMIT 1) AS SSNegCharge,
           IF('R' IN (spec.SSAmountRule, spec.SSValue1Rule, spec.SSValue2Rule, spec.SSValue3Rule, spec.RefAddrRule), 1, 0) AS RequiresParameter,
           spec.SSAmountRule, spec.SSAmountDesc, spec.SSValue1Rule, spec.SSValue1Desc, spec.SSValue2Rule, spec.SSValue2Desc, spec.SSValue3Rule,
           spec.SSValue3Desc, spec.RefAddrRule, spec.RefAddrDesc
    FROM rstSites s
        INNER JOIN rstSiteCarriers sc ON sc.Site_Id = s.SiteId
        INNER JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
        LEFT JOIN rstSiteServices ss ON ss.SiteCarrier_ID = sc.SiteCarrierID
        LEFT JOIN rstCompanyServices cps ON cps.CompanyServiceId = ss.CompanyService_ID
        LEFT JOIN rstCarrierServices cs ON cs.CarrierServiceID = cps.CarrierService_ID
        LEFT JOIN rstSiteSpecialServices sss ON sss.SiteService_ID = ss.SiteServiceID
        LEFT JOIN rstCarrierServicesSpecialServices css ON css.CarrierServiceSpecialServiceID = sss.CarrierServiceSpecialService_Id
        LEFT JOIN rstSpecialServices spec ON spec.SpecialServiceID = css.SpecialService_ID
        LEFT JOIN rstSpecialServicesTypes t ON t.SpecialService_Id = spec.SpecialServiceID
                                           AND (sss.SpecialServiceType_ID IS NULL OR t.SpecialServiceTypeId = sss.SpecialServiceType_ID)
    WHERE (IFNULL(siteName, '') = '' OR s.SiteName = siteName)
      AND (IFNULL(carrierAbbreviation, '') = '' OR c.CarrierAbbreviation = carrierAbbreviation)
      AND (IFNULL(carrierName, '') = '' OR c.CarrierName = carrierName)
      AND (IFNULL(siteServiceCode, '') = '' OR ss.SiteServiceCode = siteServiceCode)
    ORDER BY s.SiteName, c.CarrierAbbreviation, ss.SiteServiceCode, spec.SpecialServiceName, t.TypeValue;
END$$

-- The special services of the sites' services: only the required ones when requiredOnly, only those of shipments
-- (S) or packages (P) when a flag is given.
CREATE PROCEDURE pelreto_ListSpecialServices(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255), IN siteServiceCode VARCHAR(255),
    IN carrierServiceCode VARCHAR(255), IN specialServiceName VARCHAR(255), IN requiredOnly TINYINT(1), IN shipmentPackageFlag VARCHAR(10))
BEGIN
    SELECT s.SiteName, c.CarrierAbbreviation, ss.SiteServiceCode, ss.Description AS SiteServiceDescription, cs.ServiceCode AS CarrierServiceCode,
           cs.ServiceName AS CarrierServiceDescription, spec.SpecialServiceName, t.TypeDescription, t.TypeValue, css.ShipmentPackageFlag,
           IFNULL(sss.Required, 0) AS RequiredSpecialService, IFNULL(sss.Active, 0) AS IsActive,
           IF('R' IN (spec.SSAmountRule, spec.SSValue1Rule, spec.SSValue2Rule, spec.SSValue3Rule, spec.RefAddrRule), 1, 0) AS RequiresParameter,
           sss.SSAmount, sss.SSValue1, sss.SSValue2, sss.SSValue3, spec.SSAmountRule, spec.SSAmountDesc, spec.SSValue1Rule, spec.SSValue1Desc,
           spec.SSValue2Rule, spec.SSValue2Desc, spec.SSValue3Rule, spec.SSValue3Desc, spec.RefAddrRule, spec.RefAddrDesc,
           IFNULL((SELECT r.ChargeFee FROM rstSpecialServicesPubRates r WHERE r.CarrierServiceSpecialService_ID = css.CarrierServiceSpecialServiceID
                   AND r.EffectiveDate <= NOW() ORDER BY r.EffectiveDate DESC LIMIT 1), 0) AS SSPubCharge,
           (SELECT r.ChargeFee FROM rstSpecialServicesCorpRates r WHERE r.CarrierServiceSpecialService_ID = css.CarrierServiceSpecialServiceID
                   AND r.EffectiveDate <= NOW() ORDER BY r.EffectiveDate DESC LIMIT 1) AS SSNegCharge
    FROM rstSites s
        INNER JOIN rstSiteServices ss ON ss.Site_Id = s.SiteId
        INNER JOIN rstSiteCarriers sc ON sc.SiteCarrierID = ss.SiteCarrier_ID
        INNER JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
        INNER JOIN rstCompanyServices cps ON cps.CompanyServiceId = ss.CompanyService_ID
        INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = cps.CarrierService_ID
        INNER JOIN rstSiteSpecialServices sss ON sss.SiteService_ID = ss.SiteServiceID
        INNER JOIN rstCarrierServicesSpecialServices css ON css.CarrierServiceSpecialServiceID = sss.CarrierServiceSpecialService_Id
        INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = css.SpecialService_ID
        LEFT JOIN rstSpecialServicesTypes t ON t.SpecialService_Id = spec.SpecialServiceID
                                           AND (sss.SpecialServiceType_ID IS NULL OR t.SpecialServiceTypeId = sss.SpecialServiceType_ID)
    WHERE (IFNULL(siteName, '') = '' OR s.SiteName = siteName)
      AND (IFNULL(carrierAbbreviation, '') = '' OR c.CarrierAbbreviation = carrierAbbreviation)
      AND (IFNULL(siteServiceCode, '') = '' OR ss.SiteServiceCode = siteServiceCode)
      AND (IFNULL(carrierServiceCode, '') = '' OR cs.ServiceCode = carrierServiceCode)
      AND (IFNULL(specialServiceName, '') = '' OR spec.SpecialServiceName = specialServiceName)
      AND (IFNULL(requiredOnly, 0) = 0 OR sss.Required = 1)
      AND (IFNULL(shipmentPackageFlag, '') = '' OR css.ShipmentPackageFlag = shipmentPackageFlag)
    ORDER BY s.SiteName, c.CarrierAbbreviation, ss.SiteServiceCode, spec.SpecialServiceName, t.TypeValue;
END$$

-- A site's service with its carrier, a row a special service of it (one row without special services).
CREATE PROCEDURE pelreto_GetShippingServiceInfo(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255), IN siteServiceCode VARCHAR(255))
BEGIN
    SELECT s.SiteName, c.CarrierAbbreviation, c.CarrierName, IFNULL(sc.Active, 0) AS CarrierIsActive, IF(c.CarrierID >= 9000, 1, 0) AS IsGenericCarrier,
           ss.SiteServiceCode, ss.Description AS SiteServiceDescription, cs.ServiceCode, cs.ServiceName, cs.ServiceTypeCode,
           IF(cs.ServiceIndicator = 'I', 1, 0) AS IsInternational, cs.ServiceType, spec.SpecialServiceName, css.ShipmentPackageFlag,
           IFNULL(sss.Required, 0) AS RequiredSpecialService, IFNULL(sss.Active, 0) AS SpecialServiceIsActive
    FROM rstSites s
        INNER JOIN rstSiteServices ss ON ss.Site_Id = s.SiteId
        INNER JOIN rstSiteCarriers sc ON sc.SiteCarrierID = ss.SiteCarrier_ID
        INNER JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
        INNER JOIN rstCompanyServices cps ON cps.CompanyServiceId = ss.CompanyService_ID
        INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = cps.CarrierService_ID
        LEFT JOIN rstSiteSpecialServices sss ON sss.SiteService_ID = ss.SiteServiceID
        LEFT JOIN rstCarrierServicesSpecialServices css ON css.CarrierServiceSpecialServiceID = sss.CarrierServiceSpecialService_Id
        LEFT JOIN rstSpecialServices spec ON spec.SpecialServiceID = css.SpecialService_ID
    WHERE s.SiteName = siteName AND c.CarrierAbbreviation = carrierAbbreviation AND ss.SiteServiceCode = siteServiceCode
    ORDER BY spec.SpecialServiceName;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Service configuration and rates
-- ---------------------------------------------------------------------------------------------------------

-- The limits, dimensional weight and hundredweight settings of a carrier service at a site for an account: the
-- account's settings before the carrier service's defaults; a missing limit is -1.
CREATE PROCEDURE pelreto_SelectServiceConfig(IN carrierAbbreviation VARCHAR(255), IN serviceCode VARCHAR(255), IN siteName VARCHAR(255),
    IN siteServiceCode VARCHAR(255), IN accountNumber VARCHAR(255))
BEGIN
    SELECT IFNULL(cs.MaxWeight, -1) AS MaxWeight, CAST(IFNULL(cs.MaxLength, -1) AS INT) AS MaxLength, CAST(IFNULL(cs.MaxWidth, -1) AS INT) AS MaxWidth,
           CAST(IFNULL(cs.MaxHeight, -1) AS INT) AS MaxHeight, CAST(IFNULL(cs.MaxLengthGirth, -1) AS INT) AS MaxLengthGirth, cs.ServiceCode,
           cs.ServiceType, cs.ServiceIndicator, IFNULL(cfg.OverrideMaxWeight, 0) AS OverrideMaxWeight,
           IFNULL(cfg.OverrideMaxDimensions, 0) AS OverrideMaxDimensions,
           CAST(IFNULL(COALESCE(cfg.DimWeightFactor, cs.DefDimWeightFactor), 0) AS INT) AS DimWeightFactor, IFNULL(cs.DimWeightExpr, '') AS DimWeightExpr,
           CAST(IFNULL(COALESCE(cfg.DimMinVolume, cs.DefDimMinVolume), 0) AS INT) AS DimMinVolume,
           CAST(IFNULL(COALESCE(cfg.DimMinWeight, cs.DefDimMinWeight), 0) AS INT) AS DimMinWeight,
           IFNULL(COALESCE(cfg.CWTMinShipmentRate, cs.DefCwtMinShipmentRate), 0) AS CWTMinShipmentRate,
           IFNULL(COALESCE(cfg.CWTMinShipmentWeight, cs.DefCwtMinShipmentWeight), 0) AS CWTMinShipmentWeight,
           IFNULL(COALESCE(cfg.CWTMaxShipmentWeight, cs.DefCwtMaxShipmentWeight), 0) AS CWTMaxShipmentWeight,
           IFNULL(COALESCE(cfg.CWTMinPackageRate, cs.DefCwtMinPackageRate), 0) AS CWTMinPackageRate,
           IFNULL(COALESCE(cfg.CWTMinPackageWeight, cs.DefCwtMinPackageWeight), 0) AS CWTMinPackageWeight,
           CAST(IFNULL(COALESCE(cfg.CWTWeightFactor, cs.DefCwtWeightFactor), 0) AS INT) AS CWTWeightFactor,
           IFNULL(COALESCE(cfg.CWTActive, cs.CwtAvailable), 0) AS CWTActive, IFNULL(cfg.CubicFactor, -1) AS CubicFactor
    FROM rstCarrierServices cs
        INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
        LEFT JOIN (rstSiteServices ss
                   INNER JOIN rstSites s ON s.SiteId = ss.Site_Id
                   INNER JOIN rstCompanyServices cps ON cps.CompanyServiceId = ss.CompanyService_ID)
               ON cps.CarrierService_ID = cs.CarrierServiceID AND s.SiteName = siteName AND ss.SiteServiceCode = siteServiceCode
        LEFT JOIN (rstServiceConfigurations cfg
                   INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = cfg.SiteAccount_Id)
               ON cfg.CarrierService_ID = cs.CarrierServiceID AND sa.AccountNumber = accountNumber AND sa.Site_Id = s.SiteId
    WHERE c.CarrierAbbreviation = carrierAbbreviation AND cs.ServiceCode = serviceCode
    ORDER BY ss.SiteServiceID IS NULL, cfg.ServiceConfigurationID IS NULL
    LIMIT 1;
END$$

-- The rates of a package for a carrier service, ship weight (the first weight break at or above it), zone, ship date
-- and rate group: published (PUB), corporate (CORP, CORPRES) and the account's negotiated ones (NEG, NEGRES), a row
-- each in effect.
CREATE PROCEDURE pelreto_SelectPackageRate(IN carrierAbbreviation VARCHAR(255), IN serviceCode VARCHAR(255), IN shipWeight DECIMAL(19,4),
    IN zoneNumber INT, IN shipDate DATETIME, IN rateGroupID INT, IN siteAccountID INT, IN isResidential TINYINT(1))
BEGIN
    DECLARE serviceId INT DEFAULT (SELECT cs.CarrierServiceID FROM rstCarrierServices cs INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
                                   WHERE c.CarrierAbbreviation = carrierAbbreviation AND cs.ServiceCode = serviceCode LIMIT 1);
    SELECT v.RateType, v.Rate FROM (
        SELECT 'PUB' AS RateType, r.PubRate AS Rate, r.ShipWeight, r.EffectiveDate
        FROM rstPubRates r
        WHERE r.CarrierService_id = serviceId AND r.Zone_Id = zoneNumber AND r.ShipWeight >= shipWeight
          AND (IFNULL(rateGroupID, 0) = 0 OR r.RateGroup_Id IS NULL OR r.RateGroup_Id = rateGroupID)
          AND r.EffectiveDate <= shipDate AND (r.ExpirationDate IS NULL OR r.ExpirationDate >= shipDate)
        UNION ALL
        SELECT IF(r.Residential = 1, 'CORPRES', 'CORP'), r.CorpRate, r.ShipWeight, r.EffectiveDate
        FROM rstCorpRates r
        WHERE r.CarrierService_id = serviceId AND r.Zone_Id = zoneNumber AND r.ShipWeight >= shipWeight
          AND (IFNULL(rateGroupID, 0) = 0 OR r.RateGroup_Id IS NULL OR r.RateGroup_Id = rateGroupID)
          AND r.EffectiveDate <= shipDate AND (r.ExpirationDate IS NULL OR r.ExpirationDate >= shipDate)
        UNION ALL
        SELECT IF(r.Residential = 1, 'NEGRES', 'NEG'), r.NegRate, r.ShipWeight, r.EffectiveDate
        FROM rstNegRates r
        WHERE r.CarrierService_id = serviceId AND r.SiteAccount_ID = siteAccountID AND r.Zone_Id = zoneNumber AND r.ShipWeight >= shipWeight
          AND (IFNULL(rateGroupID, 0) = 0 OR r.RateGroup_Id IS NULL OR r.RateGroup_Id = rateGroupID)
          AND r.EffectiveDate <= shipDate AND (r.ExpirationDate IS NULL OR r.ExpirationDate >= shipDate)
    ) v
    ORDER BY v.RateType, v.ShipWeight, v.EffectiveDate DESC;
END$$

-- The fees of a special service of a service (carrier code or the site's code) in effect on shipDate: published
-- (PUB), corporate (CORP) and the account's negotiated (NEG), the latest of each last.
CREATE PROCEDURE pelreto_SelectSpecialServiceRate(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255), IN serviceCode VARCHAR(255),
    IN specialServiceName VARCHAR(255), IN accountNumber VARCHAR(255), IN shipDate DATETIME)
BEGIN
    DECLARE accountId INT DEFAULT (SELECT sa.SiteAccountId FROM rstSiteAccounts sa INNER JOIN rstSites s ON s.SiteId = sa.Site_Id
                                   WHERE s.SiteName = siteName AND sa.AccountNumber = accountNumber LIMIT 1);
    DROP TEMPORARY TABLE IF EXISTS rateServices;
    CREATE TEMPORARY TABLE rateServices AS
        SELECT css.CarrierServiceSpecialServiceID AS Id, spec.SpecialServiceName, css.ShipmentPackageFlag
        FROM rstCarrierServicesSpecialServices css
            INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = css.SpecialService_ID
            INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = css.CarrierService_ID
            INNER JOIN rstCarriers c ON c.CarrierID = cs.Carrier_ID
        WHERE c.CarrierAbbreviation = carrierAbbreviation AND spec.SpecialServiceName = specialServiceName
          AND (cs.ServiceCode = serviceCode OR EXISTS (
                SELECT 1 FROM rstSiteServices ss INNER JOIN rstSites s ON s.SiteId = ss.Site_Id
                    INNER JOIN rstCompanyServices cps ON cps.CompanyServiceId = ss.CompanyService_ID
                WHERE s.SiteName = siteName AND ss.SiteServiceCode = serviceCode AND cps.CarrierService_ID = cs.CarrierServiceID));
    SELECT v.* FROM (
        SELECT 'PUB' AS RateType, x.SpecialServiceName, x.ShipmentPackageFlag, r.CalculationField, r.ChargeFee, r.ChargeType, r.ChargeUnit,
               r.MaximumAmount, r.MaximumCharge, r.MinimumAmount, r.MinimumCharge, r.EffectiveDate
        FROM rstSpecialServicesPubRates r INNER JOIN rateServices x ON x.Id = r.CarrierServiceSpecialService_ID
        WHERE r.EffectiveDate <= shipDate AND (r.ExpirationDate IS NULL OR r.ExpirationDate >= shipDate)
        UNION ALL
        SELECT 'CORP', x.SpecialServiceName, x.ShipmentPackageFlag, r.CalculationField, r.ChargeFee, r.ChargeType, r.ChargeUnit,
               r.MaximumAmount, r.MaximumCharge, r.MinimumAmount, r.MinimumCharge, r.EffectiveDate
        FROM rstSpecialServicesCorpRates r INNER JOIN rateServices x ON x.Id = r.CarrierServiceSpecialService_ID
        WHERE r.EffectiveDate <= shipDate AND (r.ExpirationDate IS NULL OR r.ExpirationDate >= shipDate)
        UNION ALL
        SELECT 'NEG', x.SpecialServiceName, x.ShipmentPackageFlag, r.CalculationField, r.ChargeFee, r.ChargeType, r.ChargeUnit,
               r.MaximumAmount, r.MaximumCharge, r.MinimumAmount, r.MinimumCharge, r.EffectiveDate
        FROM rstSpecialServicesNegRates r INNER JOIN rateServices x ON x.Id = r.CarrierServiceSpecialService_ID
        WHERE r.SiteAccount_ID = accountId AND r.EffectiveDate <= shipDate AND (r.ExpirationDate IS NULL OR r.ExpirationDate >= shipDate)
    ) v
    ORDER BY v.RateType, v.EffectiveDate;
    DROP TEMPORARY TABLE rateServices;
END$$

-- The special service that gives a signature option of a carrier's service (the service's own before '*', the
-- destination's kind before any).
CREATE PROCEDURE pelreto_SelectSignatureOptionSpecialService(IN carrierAbbreviation VARCHAR(255), IN serviceCode VARCHAR(255),
    IN isResidential TINYINT(1), IN signatureOption VARCHAR(255))
BEGIN
    SELECT o.SpecialServiceName
    FROM rstSignatureOptionSpecialServices o
    WHERE o.CarrierAbbreviation = carrierAbbreviation AND o.ServiceCode IN (serviceCode, '*') AND o.SignatureOption = signatureOption
      AND (o.Residential IS NULL OR o.Residential = isResidential)
    ORDER BY o.ServiceCode = '*', o.Residential IS NULL
    LIMIT 1;
END$$

-- A regional carrier setting.
CREATE PROCEDURE pelreto_SelectRegionalCarrierProperty(IN carrierAbbrevation VARCHAR(255), IN propName VARCHAR(255))
BEGIN
    SELECT p.PROP_VALUE FROM rstRegionalCarrierProperties p WHERE p.CARRIER_ABBREVIATION = carrierAbbrevation AND p.PROP_NAME = propName;
END$$

-- Keeps a rating message, dropping those older than daysToKeep days.
CREATE PROCEDURE pelreto_LogRateMessages(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255), IN serviceCode VARCHAR(255),
    IN destinationZip VARCHAR(255), IN destinationCountry VARCHAR(255), IN packageDescription VARCHAR(255), IN `dateTime` DATETIME,
    IN message TEXT, IN daysToKeep INT)
BEGIN
    DELETE l FROM rstRateLog l WHERE l.`DateTime` < NOW() - INTERVAL IFNULL(daysToKeep, 30) DAY;
    INSERT INTO rstRateLog (SiteName, CarrierAbbreviation, ServiceCode, DestinationZip, DestinationCountry, PackageDescription, `DateTime`, Message)
    VALUES (siteName, carrierAbbreviation, serviceCode, destinationZip, destinationCountry, packageDescription, `dateTime`, message);
END$$

-- Logs an error of a site; with perDayOnly the same message is logged once a day.
CREATE PROCEDURE pelreto_InsertSupplementalLogItem(IN siteName VARCHAR(255), IN errorNumber VARCHAR(255), IN errorSource VARCHAR(255),
    IN errorMessage VARCHAR(1500), IN perDayOnly INT)
BEGIN
    IF IFNULL(perDayOnly, 0) = 0 OR NOT EXISTS (
        SELECT 1 FROM rstErrorLog e WHERE e.SiteName = siteName AND e.ErrorNumber = errorNumber AND e.ErrorMessage = errorMessage
          AND e.ErrorDate = CURDATE()) THEN
        INSERT INTO rstErrorLog (ErrorDate, ErrorTime, SiteName, ErrorNumber, ErrorSource, ErrorMessage)
        VALUES (CURDATE(), NOW(), siteName, errorNumber, errorSource, errorMessage);
    END IF;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Tracking numbers and sequences
-- ---------------------------------------------------------------------------------------------------------

-- Takes the first candidate that is neither taken by the carrier nor a package's tracking number, and gives it
-- (nothing when all three are taken).
CREATE PROCEDURE pelreto_AllocateTrackingNumber(IN carrier VARCHAR(50), IN shipDate DATETIME, IN candidate1 VARCHAR(255),
    IN candidate2 VARCHAR(255), IN candidate3 VARCHAR(255))
BEGIN
    DECLARE chosen VARCHAR(255) DEFAULT NULL;
    DECLARE i INT DEFAULT 1;
    DECLARE candidate VARCHAR(255);
    WHILE i <= 3 AND chosen IS NULL DO
        SET candidate = CASE i WHEN 1 THEN candidate1 WHEN 2 THEN candidate2 ELSE candidate3 END;
        IF IFNULL(candidate, '') <> ''
           AND NOT EXISTS (SELECT 1 FROM rstPackages p WHERE p.TrackingNumber = candidate) THEN
            INSERT IGNORE INTO rstTrackingNumberAllocations (Carrier, TrackingNumber, ShipDate, AllocatedAt)
            VALUES (carrier, candidate, DATE(shipDate), NOW());
            IF ROW_COUNT() = 1 THEN
                SET chosen = candidate;
            END IF;
        END IF;
        SET i = i + 1;
    END WHILE;
    SELECT chosen AS TrackingNumber;
END$$

CREATE PROCEDURE pelreto_Allocate_Dalsalor_Next(IN shipDate DATETIME, IN candidate1 VARCHAR(255), IN candidate2 VARCHAR(255), IN candidate3 VARCHAR(255))
BEGIN
    CALL pelreto_AllocateTrackingNumber('Dalsalor', shipDate, candidate1, candidate2, candidate3);
END$$

CREATE PROCEDURE pelreto_Allocate_Dalsalor_Close()
BEGIN
    DELETE a FROM rstTrackingNumberAllocations a WHERE a.Carrier = 'Dalsalor' AND a.ShipDate < CURDATE();
END$$

CREATE PROCEDURE pelreto_Allocate_Gso_Next(IN shipDate DATETIME, IN candidate1 VARCHAR(255), IN candidate2 VARCHAR(255), IN candidate3 VARCHAR(255))
BEGIN
    CALL pelreto_AllocateTrackingNumber('Gso', shipDate, candidate1, candidate2, candidate3);
END$$

CREATE PROCEDURE pelreto_Allocate_Gso_Close()
BEGIN
    DELETE a FROM rstTrackingNumberAllocations a WHERE a.Carrier = 'Gso' AND a.ShipDate < CURDATE();
END$$

CREATE PROCEDURE pelreto_Allocate_Lso_Next(IN shipDate DATETIME, IN candidate1 VARCHAR(255), IN candidate2 VARCHAR(255), IN candidate3 VARCHAR(255))
BEGIN
    CALL pelreto_AllocateTrackingNumber('Lso', shipDate, candidate1, candidate2, candidate3);
END$$

CREATE PROCEDURE pelreto_Allocate_Lso_Close()
BEGIN
    DELETE a FROM rstTrackingNumberAllocations a WHERE a.Carrier = 'Lso' AND a.ShipDate < CURDATE();
END$$

CREATE PROCEDURE pelreto_Allocate_Pos_Next(IN shipDate DATETIME, IN candidate1 VARCHAR(255), IN candidate2 VARCHAR(255), IN candidate3 VARCHAR(255))
BEGIN
    CALL pelreto_AllocateTrackingNumber('Pos', shipDate, candidate1, candidate2, candidate3);
END$$

CREATE PROCEDURE pelreto_Allocate_Pos_Close()
BEGIN
    DELETE a FROM rstTrackingNumberAllocations a WHERE a.Carrier = 'Pos' AND a.ShipDate < CURDATE();
END$$

CREATE PROCEDURE pelreto_Allocate_Sdd_Next(IN shipDate DATETIME, IN candidate1 VARCHAR(255), IN candidate2 VARCHAR(255), IN candidate3 VARCHAR(255))
BEGIN
    CALL pelreto_AllocateTrackingNumber('Sdd', shipDate, candidate1, candidate2, candidate3);
END$$

CREATE PROCEDURE pelreto_Allocate_Sdd_Close()
BEGIN
    DELETE a FROM rstTrackingNumberAllocations a WHERE a.Carrier = 'Sdd' AND a.ShipDate < CURDATE();
END$$

CREATE PROCEDURE pelreto_Allocate_Sds_Next(IN shipDate DATETIME, IN candidate1 VARCHAR(255), IN candidate2 VARCHAR(255), IN candidate3 VARCHAR(255))
BEGIN
    CALL pelreto_AllocateTrackingNumber('Sds', shipDate, candidate1, candidate2, candidate3);
END$$

CREATE PROCEDURE pelreto_Allocate_Sds_Close()
BEGIN
    DELETE a FROM rstTrackingNumberAllocations a WHERE a.Carrier = 'Sds' AND a.ShipDate < CURDATE();
END$$

-- The generic carriers allocate by carrier abbreviation.
CREATE PROCEDURE pelreto_Allocate_Gen_Next(IN carrierAbbreviation VARCHAR(255), IN shipDate DATETIME, IN candidate1 VARCHAR(255),
    IN candidate2 VARCHAR(255), IN candidate3 VARCHAR(255))
BEGIN
    CALL pelreto_AllocateTrackingNumber(LEFT(CONCAT('Gen:', carrierAbbreviation), 50), shipDate, candidate1, candidate2, candidate3);
END$$

-- The next number of a sequence that starts again at 1 each ship date.
CREATE PROCEDURE pelreto_NextDailySequence(IN sequenceName VARCHAR(100), IN shipDate DATETIME)
BEGIN
    INSERT INTO rstDailySequences (SequenceName, ShipDate, SequenceValue) VALUES (sequenceName, DATE(shipDate), 1)
    ON DUPLICATE KEY UPDATE SequenceValue = SequenceValue + 1;
    SELECT d.SequenceValue FROM rstDailySequences d WHERE d.SequenceName = sequenceName AND d.ShipDate = DATE(shipDate);
END$$

CREATE PROCEDURE pelreto_Allocate_Pos_LM_Next(IN shipDate DATETIME)
BEGIN
    CALL pelreto_NextDailySequence('Pos_LM', shipDate);
END$$

CREATE PROCEDURE pelreto_Allocate_Pos_LM_Close()
BEGIN
    DELETE d FROM rstDailySequences d WHERE d.SequenceName = 'Pos_LM' AND d.ShipDate < CURDATE();
END$$

-- Asendia's daily sequence of a service type code.
CREATE PROCEDURE pelreto_DailySequenceAsendia_Next(IN shipDate DATETIME, IN stc VARCHAR(50))
BEGIN
    CALL pelreto_NextDailySequence(CONCAT('Asendia:', IFNULL(stc, '')), shipDate);
END$$

CREATE PROCEDURE pelreto_DailySequenceAsendia_Close()
BEGIN
    DELETE d FROM rstDailySequences d WHERE d.SequenceName LIKE 'Asendia:%' AND d.ShipDate < CURDATE();
END$$

-- The next number of an account's Begin..End range (Current is the last one given); nothing when the range is used up,
-- or from Begin again when rollover is allowed. Used through the account procedures below.
CREATE PROCEDURE pelreto_NextInRange(IN currentValue VARCHAR(255), IN beginValue VARCHAR(255), IN endValue VARCHAR(255), IN rollover INT,
    OUT nextValue DECIMAL(30,0))
BEGIN
    DECLARE first DECIMAL(30,0) DEFAULT IFNULL(CASE WHEN beginValue REGEXP '^[0-9]+$' THEN CAST(beginValue AS DECIMAL(30,0)) END, 1);
    DECLARE last DECIMAL(30,0) DEFAULT CASE WHEN endValue REGEXP '^[0-9]+$' THEN CAST(endValue AS DECIMAL(30,0)) END;
    SET nextValue = IFNULL(CASE WHEN currentValue REGEXP '^[0-9]+$' THEN CAST(currentValue AS DECIMAL(30,0)) + 1 END, first);
    IF nextValue < first THEN SET nextValue = first; END IF;
    IF last IS NOT NULL AND nextValue > last THEN
        SET nextValue = IF(IFNULL(rollover, 0) = 1, first, NULL);
    END IF;
END$$

-- The account of a site (and carrier, when given).
CREATE PROCEDURE pelreto_FindSiteAccount(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255), IN accountNumber VARCHAR(255), OUT siteAccountId INT)
BEGIN
    SET siteAccountId = (
        SELECT sa.SiteAccountId FROM rstSiteAccounts sa
            INNER JOIN rstSites s ON s.SiteId = sa.Site_Id
            LEFT JOIN rstSiteCarriers sc ON sc.SiteCarrierID = sa.SiteCarrier_ID
            LEFT JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id
        WHERE s.SiteName = siteName AND sa.AccountNumber = accountNumber
          AND (IFNULL(carrierAbbreviation, '') = '' OR c.CarrierAbbreviation = carrierAbbreviation)
        LIMIT 1);
END$$

CREATE PROCEDURE pelreto_Increment_Cal_TrackingNumber(IN siteName VARCHAR(255), IN accountNumber VARCHAR(255))
BEGIN
    DECLARE accountId INT;
    DECLARE nextValue DECIMAL(30,0);
    DECLARE currentValue, beginValue, endValue VARCHAR(255);
    CALL pelreto_FindSiteAccount(siteName, NULL, accountNumber, accountId);
    SELECT a.TrackingNumberCurrent, a.TrackingNumberBegin, a.TrackingNumberEnd INTO currentValue, beginValue, endValue
    FROM rstSiteAccountCal a WHERE a.SiteAccount_ID = accountId FOR UPDATE;
    CALL pelreto_NextInRange(currentValue, beginValue, endValue, 0, nextValue);
    IF nextValue IS NOT NULL THEN
        UPDATE rstSiteAccountCal a SET a.TrackingNumberCurrent = nextValue WHERE a.SiteAccount_ID = accountId;
    END IF;
    SELECT nextValue AS TrackingNumber;
END$$

CREATE PROCEDURE pelreto_Increment_Gen_ProNumber(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255), IN accountNumber VARCHAR(255))
BEGIN
    DECLARE accountId INT;
    DECLARE nextValue DECIMAL(30,0);
    DECLARE currentValue, beginValue, endValue VARCHAR(255);
    DECLARE rollover INT;
    CALL pelreto_FindSiteAccount(siteName, carrierAbbreviation, accountNumber, accountId);
    SELECT a.ProNumberCurrent, a.ProNumberBegin, a.ProNumberEnd, a.ProNumberRollover INTO currentValue, beginValue, endValue, rollover
    FROM rstSiteAccountGen a WHERE a.SiteAccount_Id = accountId FOR UPDATE;
    CALL pelreto_NextInRange(currentValue, beginValue, endValue, rollover, nextValue);
    IF nextValue IS NOT NULL THEN
        UPDATE rstSiteAccountGen a SET a.ProNumberCurrent = nextValue WHERE a.SiteAccount_Id = accountId;
    END IF;
    SELECT nextValue AS ProNumber;
END$$

CREATE PROCEDURE pelreto_Increment_Pos_InvoiceNumber(IN siteName VARCHAR(255), IN accountNumber VARCHAR(255))
BEGIN
    DECLARE accountId INT;
    DECLARE nextValue DECIMAL(30,0);
    DECLARE currentValue, beginValue, endValue VARCHAR(255);
    CALL pelreto_FindSiteAccount(siteName, NULL, accountNumber, accountId);
    SELECT a.InvoiceCurrent, a.InvoiceBegin, a.InvoiceEnd INTO currentValue, beginValue, endValue
    FROM rstSiteAccountPos a WHERE a.SiteAccount_ID = accountId FOR UPDATE;
    CALL pelreto_NextInRange(currentValue, beginValue, endValue, 1, nextValue);
    UPDATE rstSiteAccountPos a SET a.InvoiceCurrent = nextValue WHERE a.SiteAccount_ID = accountId;
    SELECT nextValue AS InvoiceNumber;
END$$

-- The DALSALOR invoice number of an account's next close; a rollback gives the last one back when it is still the
-- account's latest.
CREATE PROCEDURE pelreto_Increment_Dalsalor_InvoiceNumber(IN siteName VARCHAR(255), IN siteAccountNumber VARCHAR(255))
BEGIN
    DECLARE accountId INT;
    DECLARE nextValue DECIMAL(30,0);
    DECLARE currentValue VARCHAR(255);
    CALL pelreto_FindSiteAccount(siteName, NULL, siteAccountNumber, accountId);
    SELECT a.InvoiceNumberCurrent INTO currentValue FROM rstSiteAccountDalsalor a WHERE a.SiteAccount_ID = accountId FOR UPDATE;
    CALL pelreto_NextInRange(currentValue, '1', '999999999', 1, nextValue);
    UPDATE rstSiteAccountDalsalor a SET a.InvoiceNumberCurrent = nextValue WHERE a.SiteAccount_ID = accountId;
    SELECT nextValue AS InvoiceNumber;
END$$

CREATE PROCEDURE pelreto_Rollback_Dalsalor_InvoiceNumber(IN siteName VARCHAR(255), IN siteAccountNumber VARCHAR(255), IN lastInvoiceNumber VARCHAR(255))
BEGIN
    DECLARE accountId INT;
    CALL pelreto_FindSiteAccount(siteName, NULL, siteAccountNumber, accountId);
    UPDATE rstSiteAccountDalsalor a
       SET a.InvoiceNumberCurrent = CAST(a.InvoiceNumberCurrent AS DECIMAL(30,0)) - 1
     WHERE a.SiteAccount_ID = accountId AND lastInvoiceNumber REGEXP '^[0-9]+$'
       AND CAST(a.InvoiceNumberCurrent AS DECIMAL(30,0)) = CAST(lastInvoiceNumber AS DECIMAL(30,0));
END$$

-- An RRD account's next sequence number.
CREATE PROCEDURE pelreto_Increment_Rrd_Sequence(IN siteName VARCHAR(255), IN accountNumber VARCHAR(255))
BEGIN
    DECLARE accountId INT;
    CALL pelreto_FindSiteAccount(siteName, NULL, accountNumber, accountId);
    INSERT INTO rstAccountSequences (SiteAccount_ID, SequenceName, SequenceValue) VALUES (accountId, 'Rrd', 1)
    ON DUPLICATE KEY UPDATE SequenceValue = SequenceValue + 1;
    SELECT q.SequenceValue FROM rstAccountSequences q WHERE q.SiteAccount_ID = accountId AND q.SequenceName = 'Rrd';
END$$

-- A DALSALOR shipper's next mailbox sequence number: "sp" the SurePost one (SurePostCurrentSeqNum up to the mailbox
-- property lwsEndSeqNum), any other the package one (CurrentSeqNum up to endSeqNum); nothing when used up.
CREATE PROCEDURE pelreto_Increment_Dalsalor_Sequence_Shipper(IN shipperNumber VARCHAR(255), IN sequenceCode VARCHAR(50))
BEGIN
    DECLARE seqName VARCHAR(255) DEFAULT IF(sequenceCode = 'sp', 'SurePostCurrentSeqNum', 'CurrentSeqNum');
    DECLARE currentValue VARCHAR(255);
    DECLARE nextValue DECIMAL(30,0);
    SELECT q.SEQ_VALUE INTO currentValue FROM DALSALOR_SEQUENCE_SHIPPER q
    WHERE q.SHIPPER_NUM = shipperNumber AND q.SEQ_NAME = seqName LIMIT 1 FOR UPDATE;
    CALL pelreto_NextInRange(currentValue,
        (SELECT m.PROP_VALUE FROM DALSALOR_MAILBOX_SHIPPER m WHERE m.SHIPPER_NUM = shipperNumber
            AND m.Prop_Name = IF(sequenceCode = 'sp', 'lwsStartSeqNum', 'startSeqNum') LIMIT 1),
        (SELECT m.PROP_VALUE FROM DALSALOR_MAILBOX_SHIPPER m WHERE m.SHIPPER_NUM = shipperNumber
            AND m.Prop_Name = IF(sequenceCode = 'sp', 'lwsEndSeqNum', 'endSeqNum') LIMIT 1),
        0, nextValue);
    IF nextValue IS NOT NULL THEN
        IF currentValue IS NULL AND NOT EXISTS (SELECT 1 FROM DALSALOR_SEQUENCE_SHIPPER q WHERE q.SHIPPER_NUM = shipperNumber AND q.SEQ_NAME = seqName) THEN
            INSERT INTO DALSALOR_SEQUENCE_SHIPPER (SHIPPER_NUM, SEQ_NAME, SEQ_VALUE) VALUES (shipperNumber, seqName, nextValue);
        ELSE
            UPDATE DALSALOR_SEQUENCE_SHIPPER q SET q.SEQ_VALUE = nextValue WHERE q.SHIPPER_NUM = shipperNumber AND q.SEQ_NAME = seqName;
        END IF;
    END IF;
    SELECT nextValue AS SequenceNumber;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Closing
-- ---------------------------------------------------------------------------------------------------------

-- A subset of a site's carrier packages to close, by tracking numbers (the temporary table trackingNumbers). First a
-- row a tracking number: Code 000 when it can be closed, 100/110 when the numbers are of several carriers or another
-- one, 200/210 of several sites or another one, 310 when not shipped or already closed, 300 when none can be closed.
-- With requireAll any fault is reported and no subset is made; otherwise the faulty numbers are left out. Then the
-- subset's accounts (SubsetId, AccountNumber).
CREATE PROCEDURE pelreto_CreateCloseSubset(IN siteName VARCHAR(255), IN carrierAbbreviation VARCHAR(255), IN requireAll TINYINT(1),
    IN closeReference1 VARCHAR(255), IN closeReference2 VARCHAR(255))
BEGIN
    DECLARE faults INT;
    DECLARE subsetId INT DEFAULT 0;
    DECLARE carriers INT;
    DECLARE sites INT;
    DROP TEMPORARY TABLE IF EXISTS closeCandidates;
    CREATE TEMPORARY TABLE closeCandidates AS
        SELECT t.TrackingNumber, p.PackageID, p.`STATUS` AS CurrentStatus, p.CloseNumber, s.SiteId, s.SiteName, c.CarrierAbbreviation,
               sa.SiteAccountId, sa.AccountNumber, CAST('000' AS CHAR(3)) AS Code, CAST('' AS CHAR(255)) AS Description
        FROM trackingNumbers t
            LEFT JOIN rstPackages p ON p.TrackingNumber = t.TrackingNumber
            LEFT JOIN rstShipments sh ON sh.ShipmentId = p.Shipment_Id
            LEFT JOIN rstOrders o ON o.OrderId = sh.Order_ID
            LEFT JOIN rstSites s ON s.SiteId = o.Site_ID
            LEFT JOIN rstSiteAccounts sa ON sa.SiteAccountId = sh.SiteAccount_ID
            LEFT JOIN rstSiteCarriers sc ON sc.SiteCarrierID = sa.SiteCarrier_ID
            LEFT JOIN rstCarriers c ON c.CarrierID = sc.Carrier_Id;
    SET carriers = (SELECT COUNT(DISTINCT x.CarrierAbbreviation) FROM closeCandidates x WHERE x.PackageID IS NOT NULL);
    SET sites = (SELECT COUNT(DISTINCT x.SiteName) FROM closeCandidates x WHERE x.PackageID IS NOT NULL);
    UPDATE closeCandidates x SET x.Code = '310', x.Description = 'Tracking number not found' WHERE x.PackageID IS NULL;
    UPDATE closeCandidates x SET x.Code = IF(carriers > 1, '100', '110'), x.Description = 'Carrier does not match'
    WHERE x.Code = '000' AND IFNULL(x.CarrierAbbreviation, '') <> carrierAbbreviation;
    UPDATE closeCandidates x SET x.Code = IF(sites > 1, '200', '210'), x.Description = 'Site does not match'
    WHERE x.Code = '000' AND IFNULL(x.SiteName, '') <> siteName;
    UPDATE closeCandidates x SET x.Code = '310', x.Description = 'Package is not open to close'
    WHERE x.Code = '000' AND (IFNULL(x.CurrentStatus, '') NOT IN ('SHIP', 'VOID') OR IFNULL(x.CloseNumber, '') REGEXP '^[0-9]+$');
    SET faults = (SELECT COUNT(*) FROM closeCandidates x WHERE x.Code <> '000');
    IF NOT EXISTS (SELECT 1 FROM closeCandidates x WHERE x.Code = '000') THEN
        SELECT '300' AS Code, 'No tracking numbers found to close' AS Description, '' AS TrackingNumber, '' AS CurrentStatus;
    ELSEIF IFNULL(requireAll, 0) = 1 AND faults > 0 THEN
        SELECT x.Code, x.Description, x.TrackingNumber, IFNULL(x.CurrentStatus, '') AS CurrentStatus FROM closeCandidates x ORDER BY x.Code DESC;
    ELSE
        INSERT INTO rstCloseAccountSubsetLog (RequestDate, SiteName, CarrierAbbreviation, SubsetType, SubsetValue, CloseReference1,
            CloseReference2, SubsetStatus)
        VALUES (NOW(), siteName, carrierAbbreviation, 'TrackingNumbers', (SELECT COUNT(*) FROM closeCandidates x WHERE x.Code = '000'),
            NULLIF(closeReference1, ''), NULLIF(closeReference2, ''), 'Request');
        SET subsetId = LAST_INSERT_ID();
        INSERT INTO rstCloseAccountSubset (SubsetID, SiteId, SiteAccountID, AccountNumber, TrackingNumber)
        SELECT subsetId, x.SiteId, x.SiteAccountId, x.AccountNumber, x.TrackingNumber FROM closeCandidates x WHERE x.Code = '000';
        SELECT x.Code, x.Description, x.TrackingNumber, IFNULL(x.CurrentStatus, '') AS CurrentStatus FROM closeCandidates x WHERE x.Code = '000';
    END IF;
    SELECT DISTINCT subsetId AS SubsetId, a.AccountNumber FROM rstCloseAccountSubset a WHERE a.SubsetID = subsetId AND subsetId > 0;
    DROP TEMPORARY TABLE closeCandidates;
END$$

-- Records whether a close's file went to the carrier (the carrier log's TransmitFile event and the close summary).
CREATE PROCEDURE pelreto_UpdateTransmitStatus(IN SiteName VARCHAR(255), IN CarrierAbbreviation VARCHAR(255), IN AccountNumber VARCHAR(255),
    IN CloseNumber VARCHAR(255), IN success INT)
BEGIN
    DECLARE accountId INT;
    CALL pelreto_FindSiteAccount(SiteName, CarrierAbbreviation, AccountNumber, accountId);
    INSERT INTO rstCarrierLog (SiteAccount_Id, LogDateTime, CloseNumber, EventDesc, Status)
    VALUES (accountId, NOW(), CloseNumber, 'TransmitFile', IF(success = 1, 'Successful', 'Failed'));
    UPDATE rstCloseSummary t SET t.IsTransmitted = IF(success = 1, 1, t.IsTransmitted)
    WHERE t.SiteName = SiteName AND t.CarrierAbbreviation = CarrierAbbreviation AND t.AccountNumber = AccountNumber AND t.CloseNumber = CloseNumber;
END$$

-- The packages of an account's close, with their shipment, site and service: the rows the close extracts read.
CREATE PROCEDURE pelreto_ClosePackages(IN siteName VARCHAR(255), IN closeNumber VARCHAR(255), IN accountNumber VARCHAR(255))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS closePackages;
    CREATE TEMPORARY TABLE closePackages AS
        SELECT p.PackageID AS PackageId, sh.ShipmentId, s.SiteId, sa.SiteAccountId, cs.CarrierServiceID, cs.ServiceCode, cs.ServiceName,
               cs.ServiceTypeCode, cs.ServiceLevel, cs.ServiceIndicator
        FROM rstSites s
            INNER JOIN rstOrders o ON o.Site_ID = s.SiteId
            INNER JOIN rstShipments sh ON sh.Order_ID = o.OrderId
            INNER JOIN rstPackages p ON p.Shipment_Id = sh.ShipmentId
            INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = sh.SiteAccount_ID
            LEFT JOIN rstCarrierServices cs ON cs.CarrierServiceID = sh.CarrierService_Id
        WHERE s.SiteName = siteName AND sa.AccountNumber = accountNumber AND p.CloseNumber = closeNumber;
END$$

-- The data of an account's close for the carrier's close file: the shipments, their special services, the packages,
-- their special services and their commodities, then the close itself.
CREATE PROCEDURE pelreto_ExtractCloseData(IN siteName VARCHAR(255), IN closeNumber VARCHAR(255), IN accountNumber VARCHAR(255),
    IN clientSoftwareVersion VARCHAR(255))
BEGIN
    CALL pelreto_ClosePackages(siteName, closeNumber, accountNumber);
    SELECT DISTINCT sh.*, o.OrderNumber, s.SiteName, s.SiteAlias, s.SiteAddress1, s.SiteAddress2, s.SiteCity, s.SiteState, s.SiteZip,
           s.SitePhone, sa.AccountNumber, sa.AccountName, co.CountryName AS ShipToCountry, co.IsoAlpha2 AS ShipToIsoAlpha2,
           cp.ServiceCode, cp.ServiceName, cp.ServiceTypeCode, cp.ServiceLevel, cp.ServiceIndicator
    FROM closePackages cp
        INNER JOIN rstShipments sh ON sh.ShipmentId = cp.ShipmentId
        INNER JOIN rstOrders o ON o.OrderId = sh.Order_ID
        INNER JOIN rstSites s ON s.SiteId = cp.SiteId
        INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = cp.SiteAccountId
        LEFT JOIN rstCountries co ON co.CountryId = sh.ShipToCountry_Id
    ORDER BY sh.ShipmentId;
    SELECT ss.Shipment_ID AS ShipmentId, spec.SpecialServiceName, ss.SSAmount, ss.SSValue1, ss.SSValue2, ss.SSValue3, ss.SSPubCharge, ss.SSNegCharge
    FROM rstShipmentSpecialServices ss
        INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = ss.SpecialService_ID
    WHERE ss.Shipment_ID IN (SELECT cp.ShipmentId FROM closePackages cp)
    ORDER BY ss.Shipment_ID, spec.SpecialServiceName;
    SELECT p.*, p.Shipment_Id AS ShipmentId
    FROM rstPackages p
    WHERE p.PackageID IN (SELECT cp.PackageId FROM closePackages cp)
    ORDER BY p.Shipment_Id, p.PackageNumber;
    SELECT ps.Package_id AS PackageId, spec.SpecialServiceName, ps.ssAmount AS SSAmount, ps.SSValue1, ps.SSValue2, ps.SSValue3, ps.SSPubCharge,
           ps.SSNegCharge
    FROM rstPackageSpecialServices ps
        INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = ps.SpecialService_Id
    WHERE ps.Package_id IN (SELECT cp.PackageId FROM closePackages cp)
    ORDER BY ps.Package_id, spec.SpecialServiceName;
    SELECT pc.*, pc.Package_Id AS PackageId
    FROM rstPackageCommodities pc
    WHERE pc.Package_Id IN (SELECT cp.PackageId FROM closePackages cp)
    ORDER BY pc.Package_Id, pc.PackageCommodityID;
    SELECT siteName AS SiteName, accountNumber AS AccountNumber, closeNumber AS CloseNumber, clientSoftwareVersion AS ClientSoftwareVersion,
           t.CloseDateTime, t.InvoiceNumber, (SELECT COUNT(*) FROM closePackages) AS PackageCount
    FROM (SELECT 1) one
        LEFT JOIN rstCloseSummary t ON t.SiteName = siteName AND t.AccountNumber = accountNumber AND t.CloseNumber = closeNumber;
    DROP TEMPORARY TABLE closePackages;
END$$

CREATE PROCEDURE pelreto_ExtractDalsalorPackageLevelDetail(IN siteName VARCHAR(255), IN closeNumber INT, IN accountNumber VARCHAR(255),
    IN clientSoftwareVersion VARCHAR(255))
BEGIN
    CALL pelreto_ExtractCloseData(siteName, closeNumber, accountNumber, clientSoftwareVersion);
END$$

CREATE PROCEDURE pelreto_ExtractUmiPackageLevelDetail(IN siteName VARCHAR(255), IN closeNumber INT, IN accountNumber VARCHAR(255),
    IN clientSoftwareVersion VARCHAR(255))
BEGIN
    CALL pelreto_ExtractCloseData(siteName, closeNumber, accountNumber, clientSoftwareVersion);
END$$

-- The POS close file's data, in the order the close reads them: the shipments (ShipmentId), their special services,
-- the packages (PackageId, ShipmentId), their special services, their extra services (those of the package with a
-- charge) and the close.
CREATE PROCEDURE pelreto_ExtractPosCloseData(IN siteName VARCHAR(255), IN accountNumber VARCHAR(255), IN closeNumber VARCHAR(255))
BEGIN
    CALL pelreto_ClosePackages(siteName, closeNumber, accountNumber);
    SELECT DISTINCT sh.*, o.OrderNumber, s.SiteName, s.SiteZip, sa.AccountNumber, co.IsoAlpha2 AS ShipToIsoAlpha2, cp.ServiceCode,
           cp.ServiceTypeCode, cp.ServiceIndicator
    FROM closePackages cp
        INNER JOIN rstShipments sh ON sh.ShipmentId = cp.ShipmentId
        INNER JOIN rstOrders o ON o.OrderId = sh.Order_ID
        INNER JOIN rstSites s ON s.SiteId = cp.SiteId
        INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = cp.SiteAccountId
        LEFT JOIN rstCountries co ON co.CountryId = sh.ShipToCountry_Id
    ORDER BY sh.ShipmentId;
    SELECT ss.Shipment_ID AS ShipmentId, spec.SpecialServiceName, ss.SSAmount, ss.SSValue1, ss.SSValue2, ss.SSValue3, ss.SSPubCharge, ss.SSNegCharge
    FROM rstShipmentSpecialServices ss INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = ss.SpecialService_ID
    WHERE ss.Shipment_ID IN (SELECT cp.ShipmentId FROM closePackages cp);
    SELECT p.*, p.PackageID AS PackageId, p.Shipment_Id AS ShipmentId
    FROM rstPackages p WHERE p.PackageID IN (SELECT cp.PackageId FROM closePackages cp)
    ORDER BY p.Shipment_Id, p.PackageNumber;
    SELECT ps.Package_id AS PackageId, spec.SpecialServiceName, ps.ssAmount AS SSAmount, ps.SSValue1, ps.SSValue2, ps.SSValue3, ps.SSPubCharge, ps.SSNegCharge
    FROM rstPackageSpecialServices ps INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = ps.SpecialService_Id
    WHERE ps.Package_id IN (SELECT cp.PackageId FROM closePackages cp);
    SELECT ps.Package_id AS PackageId, spec.SpecialServiceName, ps.SSPubCharge, ps.SSNegCharge
    FROM rstPackageSpecialServices ps INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = ps.SpecialService_Id
    WHERE ps.Package_id IN (SELECT cp.PackageId FROM closePackages cp) AND (IFNULL(ps.SSPubCharge, 0) <> 0 OR IFNULL(ps.SSNegCharge, 0) <> 0);
    SELECT siteName AS SiteName, accountNumber AS AccountNumber, closeNumber AS CloseNumber, t.CloseDateTime, t.InvoiceNumber,
           (SELECT COUNT(*) FROM closePackages) AS PackageCount
    FROM (SELECT 1) one
        LEFT JOIN rstCloseSummary t ON t.SiteName = siteName AND t.AccountNumber = accountNumber AND t.CloseNumber = closeNumber;
    DROP TEMPORARY TABLE closePackages;
END$$

-- The DALSALOR pickup summary of a close: the site, the close's invoice, the mailbox's application identifier and
-- the package counts (one, two and three day domestic by service level, international, COD, and high value ones
-- for the control log).
CREATE PROCEDURE pelreto_ExtractDalsalorPickupSummary(IN siteName VARCHAR(255), IN closeNumber INT, IN accountNumber VARCHAR(255))
BEGIN
    CALL pelreto_ClosePackages(siteName, closeNumber, accountNumber);
    SELECT s.SiteName, s.SiteAlias, s.SiteAddress1, s.SiteCity, s.SiteState, s.SiteZip, accountNumber AS AccountNumber,
           COALESCE(t.CloseDateTime, (SELECT MAX(p.CloseDateTime) FROM rstPackages p WHERE p.PackageID IN (SELECT cp.PackageId FROM closePackages cp))) AS CloseDateTime,
           IFNULL(t.InvoiceNumber, '') AS InvoiceNumber,
           (SELECT m.PROP_VALUE FROM DALSALOR_MAILBOX_SYSTEM m WHERE m.Prop_Name = 'ApplicationIdentifier' LIMIT 1) AS ApplicationIdentifier,
           (SELECT COUNT(*) FROM closePackages) AS TotalNumberOfPackages,
           (SELECT COUNT(*) FROM closePackages cp WHERE IFNULL(cp.ServiceIndicator, '') <> 'I' AND cp.ServiceLevel = 1) AS OneDayDomestic,
           (SELECT COUNT(*) FROM closePackages cp WHERE IFNULL(cp.ServiceIndicator, '') <> 'I' AND cp.ServiceLevel = 2) AS TwoDayDomestic,
           (SELECT COUNT(*) FROM closePackages cp WHERE IFNULL(cp.ServiceIndicator, '') <> 'I' AND cp.ServiceLevel = 3) AS ThreeDayDomestic,
           (SELECT COUNT(*) FROM closePackages cp WHERE cp.ServiceIndicator = 'I') AS InternationalPackages,
           (SELECT COUNT(DISTINCT cp.ShipmentId) FROM closePackages cp WHERE cp.ServiceIndicator = 'I') AS InternationalShipments,
           (SELECT COUNT(DISTINCT cp.PackageId) FROM closePackages cp
                INNER JOIN rstPackageSpecialServices ps ON ps.Package_id = cp.PackageId
                INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = ps.SpecialService_Id
            WHERE spec.SpecialServiceName LIKE '%COD%' OR spec.SpecialServiceName LIKE '%C.O.D.%' OR spec.SpecialServiceName LIKE '%Collect On Delivery%') AS CodCount,
           (SELECT COUNT(DISTINCT cp.PackageId) FROM closePackages cp
                INNER JOIN rstPackageSpecialServices ps ON ps.Package_id = cp.PackageId
                INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = ps.SpecialService_Id
            WHERE spec.SpecialServiceName LIKE '%Declared Value%' AND ps.ssAmount > 999) AS HighValueControlLog
    FROM rstSites s
        LEFT JOIN rstCloseSummary t ON t.SiteName = s.SiteName AND t.AccountNumber = accountNumber AND t.CloseNumber = closeNumber
    WHERE s.SiteName = siteName AND EXISTS (SELECT 1 FROM closePackages)
    LIMIT 1;
    DROP TEMPORARY TABLE closePackages;
END$$

-- Consolidates the hundredweight shipments of a DALSALOR close: a shipment of a service offering hundredweight whose
-- ship weight reaches the service's hundredweight minimum is flagged consolidated (ConsolFlag); withRating also rates
-- it at the hundredweight rate of its zone (published and the account's negotiated rate, each per hundred pounds).
CREATE PROCEDURE sp_CwtConsolidateDalsalor(IN siteName VARCHAR(255), IN closeNumber INT, IN accountNumber VARCHAR(255), IN withRating TINYINT(1))
BEGIN
    CALL pelreto_ClosePackages(siteName, closeNumber, accountNumber);
    DROP TEMPORARY TABLE IF EXISTS cwtShipments;
    CREATE TEMPORARY TABLE cwtShipments AS
        SELECT sh.ShipmentId, sh.Zone_Id, sh.SiteAccount_ID, cs.CarrierServiceID, SUM(p.ShipWeight) AS Weight
        FROM rstShipments sh
            INNER JOIN rstPackages p ON p.Shipment_Id = sh.ShipmentId
            INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = sh.CarrierService_Id
        WHERE sh.ShipmentId IN (SELECT cp.ShipmentId FROM closePackages cp) AND IFNULL(cs.CwtAvailable, 0) = 1
          AND IFNULL(p.`STATUS`, '') <> 'VOID'
        GROUP BY sh.ShipmentId, sh.Zone_Id, sh.SiteAccount_ID, cs.CarrierServiceID, cs.DefCwtMinShipmentWeight
        HAVING SUM(p.ShipWeight) >= IFNULL(cs.DefCwtMinShipmentWeight, 0);
    UPDATE rstShipments sh INNER JOIN cwtShipments c ON c.ShipmentId = sh.ShipmentId SET sh.ConsolFlag = 1;
    IF IFNULL(withRating, 0) = 1 THEN
        UPDATE rstShipments sh INNER JOIN cwtShipments c ON c.ShipmentId = sh.ShipmentId
           SET sh.TotalShipPubRate = IFNULL((SELECT r.CWTPubRate * c.Weight / 100 FROM rstCwtPubRates r
                    WHERE r.CarrierService_ID = c.CarrierServiceID AND r.Zone_ID = c.Zone_Id AND c.Weight BETWEEN r.ShipWeightFrom AND r.ShipWeightTo
                      AND r.EffectiveDate <= NOW() AND (r.ExpirationDate IS NULL OR r.ExpirationDate >= NOW())
                    ORDER BY r.EffectiveDate DESC LIMIT 1), sh.TotalShipPubRate),
               sh.TotalShipNegRate = IFNULL((SELECT r.CWTNegRate * c.Weight / 100 FROM rstCwtNegRates r
                    WHERE r.CarrierService_ID = c.CarrierServiceID AND r.SiteAccount_ID = c.SiteAccount_ID AND r.Zone_id = c.Zone_Id
                      AND c.Weight BETWEEN r.ShipWeightFrom AND r.ShipWeightTo
                      AND r.EffectiveDate <= NOW() AND (r.ExpirationDate IS NULL OR r.ExpirationDate >= NOW())
                    ORDER BY r.EffectiveDate DESC LIMIT 1), sh.TotalShipNegRate);
    END IF;
    DROP TEMPORARY TABLE cwtShipments;
    DROP TEMPORARY TABLE closePackages;
END$$

-- ---------------------------------------------------------------------------------------------------------
-- Carrier data
-- ---------------------------------------------------------------------------------------------------------

-- Whether a DALSALOR peak season surcharge of the service type is in effect on shipDate (their count).
CREATE PROCEDURE pelreto_SeasonalSurchargeInEffect(IN carrierAbbreviation VARCHAR(255), IN serviceTypeCode VARCHAR(50), IN shipDate DATETIME)
BEGIN
    SELECT COUNT(*) FROM rstDalsalorPeakSeasonSurcharges p
    WHERE carrierAbbreviation = 'DALSALOR' AND p.ServiceTypeCode = serviceTypeCode AND shipDate >= p.StartDate
      AND (p.EndDate IS NULL OR shipDate < p.EndDate + INTERVAL 1 DAY);
END$$

-- The DALSALOR peak season surcharges of a package.
CREATE PROCEDURE pelreto_SelectDalsalorPeakSeasonSurcharge(IN originCode VARCHAR(50), IN destinationCode VARCHAR(50), IN serviceTypeCode VARCHAR(50),
    IN shipDate DATETIME, IN isResidential TINYINT(1), IN hasAdditionalHandling TINYINT(1), IN hasLargePackageSurcharge TINYINT(1))
BEGIN
    SELECT p.SpecialServiceName, p.AccessoryCode, p.CalculationMethod, p.OriginCode, p.DestinationCode, p.ServiceTypeCode, p.StartDate,
           p.EndDate, p.StartWeightRange, p.EndWeightRange, p.FlatRate, p.MaximumRate, p.MinimumRate, p.MultiplierRate
    FROM rstDalsalorPeakSeasonSurcharges p
    WHERE p.ServiceTypeCode = serviceTypeCode AND IFNULL(p.OriginCode, '') IN ('', originCode)
      AND IFNULL(p.DestinationCode, '') IN ('', destinationCode)
      AND shipDate >= p.StartDate AND (p.EndDate IS NULL OR shipDate < p.EndDate + INTERVAL 1 DAY)
      AND CASE IFNULL(p.`Condition`, '')
            WHEN 'Residential' THEN isResidential = 1
            WHEN 'AdditionalHandling' THEN hasAdditionalHandling = 1
            WHEN 'LargePackage' THEN hasLargePackageSurcharge = 1
            ELSE 1 END
    ORDER BY p.SpecialServiceName, p.StartWeightRange;
END$$

-- The DALSALOR worldwide export zones of a service type code to a country, from the origin's state or ZIP range.
CREATE PROCEDURE pelreto_SelectDalsalorWorldwideExportZone(IN originState VARCHAR(10), IN originZip VARCHAR(10), IN stc VARCHAR(10),
    IN destinationCountry VARCHAR(10))
BEGIN
    SELECT z.DESTINATION_COUNTRY, z.ZONE
    FROM rstRouteDalsalorWorldwideExportZones z
    WHERE z.STC = stc AND z.DESTINATION_COUNTRY = destinationCountry
      AND (IFNULL(z.ORIGIN_STATE, '') = '' OR z.ORIGIN_STATE = originState)
      AND (IFNULL(z.ORIGIN_ZIP_LOW, '') = '' OR LEFT(originZip, CHAR_LENGTH(z.ORIGIN_ZIP_LOW)) BETWEEN z.ORIGIN_ZIP_LOW AND z.ORIGIN_ZIP_HIGH);
END$$

-- Whether DALSALOR commits a Saturday delivery of a service type to a ZIP code (and area, when given).
CREATE PROCEDURE pelreto_RouteDalsalorDomesticAllowSaturdayCommit(IN serviceTypeCode VARCHAR(50), IN destinationZip VARCHAR(10), IN destinationArea VARCHAR(255))
BEGIN
    SELECT COUNT(*)
    FROM rstRouteDALSALORAirCommit r
        INNER JOIN rstCarrierServices cs ON cs.CarrierServiceID = r.CarrierService_Id
    WHERE cs.ServiceTypeCode = serviceTypeCode AND LEFT(destinationZip, 5) BETWEEN r.BeginZip AND r.EndZip
      AND IFNULL(r.SatCommitTime, '') <> '' AND (IFNULL(destinationArea, '') = '' OR r.City = destinationArea)
      AND (r.EffectiveDate IS NULL OR r.EffectiveDate <= NOW()) AND (r.ExpirationDate IS NULL OR r.ExpirationDate >= CURDATE());
END$$

-- The LSO zone between two ZIP codes: the five-digit pair, else (when allowed) the three-digit one.
CREATE PROCEDURE pelreto_SelectLsoZone(IN originZip VARCHAR(10), IN destinationZip VARCHAR(10), IN allowThreeDigitMatch INT)
BEGIN
    SELECT r.Zone, r.SortCode, r.GroundTransit, r.SaturdayAllowed, r.EarlyAllowed, r.EC
    FROM rstRouteLso r
    WHERE (r.OriginZip = LEFT(originZip, 5) AND r.DestinationZip = LEFT(destinationZip, 5))
       OR (allowThreeDigitMatch = 1 AND r.OriginZip = LEFT(originZip, 3) AND r.DestinationZip = LEFT(destinationZip, 3))
    ORDER BY CHAR_LENGTH(r.OriginZip) DESC
    LIMIT 1;
END$$

-- The SDD zone id between two ZIP codes in effect on shipDate.
CREATE PROCEDURE pelreto_SelectSddZone(IN originZip VARCHAR(10), IN shipToZip VARCHAR(10), IN shipDate DATETIME)
BEGIN
    SELECT z.Zone_ID FROM rstZonesSdd z
    WHERE z.OriginZip3 = LEFT(originZip, 3) AND z.DestinationZip = LEFT(shipToZip, 5)
      AND (z.EffectiveDate IS NULL OR z.EffectiveDate <= shipDate) AND (z.ExpirationDate IS NULL OR z.ExpirationDate >= shipDate)
    ORDER BY z.EffectiveDate DESC
    LIMIT 1;
END$$

-- Replaces the DALSALOR facility (FMD) routes with those of a new version (the temporary table dt).
CREATE PROCEDURE pelreto_ImportRouteDalsalorFmd(IN Version VARCHAR(255))
BEGIN
    DELETE f FROM rstRouteDalsalorFMD f;
    INSERT INTO rstRouteDalsalorFMD (SourceKey, ConsigneeZIPCode, PostOfficeFacilityType, PostOfficeAddress, PostOfficeCity, PostOfficeState, PostOfficeZIPCode)
    SELECT d.SourceKey, d.ConsigneeZIPCode, d.PostOfficeFacilityType, d.PostOfficeAddress, d.PostOfficeCity, d.PostOfficeState, d.PostOfficeZIPCode FROM dt d;
    INSERT INTO rstAdminHistory (`DateTime`, ObjectType, ObjectName, EventType) VALUES (NOW(), 'Route Data', CONCAT('DALSALOR FMD ', Version), 'Changed');
END$$

-- Marks the import of the DALSALOR worldwide routes done.
CREATE PROCEDURE pelreto_SetDalsalorWwvImportComplete(IN message VARCHAR(255))
BEGIN
    INSERT INTO rstAdminHistory (`DateTime`, ObjectType, ObjectName, EventType) VALUES (NOW(), 'Route Data', message, 'Changed');
END$$

CREATE PROCEDURE pelreto_SetDalsalorMailboxSystemProperty(IN propName VARCHAR(255), IN propValue VARCHAR(255))
BEGIN
    IF EXISTS (SELECT 1 FROM DALSALOR_MAILBOX_SYSTEM m WHERE m.Prop_Name = propName) THEN
        UPDATE DALSALOR_MAILBOX_SYSTEM m SET m.PROP_VALUE = propValue WHERE m.Prop_Name = propName;
    ELSE
        INSERT INTO DALSALOR_MAILBOX_SYSTEM (Prop_Name, PROP_VALUE) VALUES (propName, propValue);
    END IF;
END$$

-- Sets a DALSALOR account's commission status and the mailbox it was commissioned with.
CREATE PROCEDURE pelreto_SetDalsalorCommissionStatus(IN siteName VARCHAR(255), IN accountNumber VARCHAR(255), IN mailboxId VARCHAR(255),
    IN mailboxpassword VARCHAR(255), IN commissionStatus VARCHAR(10))
BEGIN
    DECLARE accountId INT;
    CALL pelreto_FindSiteAccount(siteName, NULL, accountNumber, accountId);
    UPDATE rstSiteAccountDalsalor d SET d.CommissionStatus = commissionStatus WHERE d.SiteAccount_ID = accountId;
    IF IFNULL(mailboxId, '') <> '' THEN
        CALL pelreto_SetDalsalorMailboxSystemProperty('mailboxID', mailboxId);
        CALL pelreto_SetDalsalorMailboxSystemProperty('mailboxPassword', mailboxpassword);
    END IF;
END$$

-- Keeps the Quantum View notification addresses of a shipment or a package.
CREATE PROCEDURE pelreto_RecordDalsalorQvShipment(IN shipmentID INT, IN specialServiceName VARCHAR(255), IN subjectCode VARCHAR(50),
    IN email1 VARCHAR(255), IN email2 VARCHAR(255), IN email3 VARCHAR(255), IN email4 VARCHAR(255), IN email5 VARCHAR(255))
BEGIN
    DELETE q FROM rstDalsalorQuantumView q WHERE q.Shipment_ID = shipmentID AND q.Package_ID IS NULL AND q.SpecialServiceName = specialServiceName;
    INSERT INTO rstDalsalorQuantumView (Shipment_ID, SpecialServiceName, SubjectCode, Email1, Email2, Email3, Email4, Email5)
    VALUES (shipmentID, specialServiceName, subjectCode, email1, email2, email3, email4, email5);
END$$

CREATE PROCEDURE pelreto_RecordDalsalorQvPackage(IN packageID INT, IN specialServiceName VARCHAR(255), IN subjectCode VARCHAR(50),
    IN email1 VARCHAR(255), IN email2 VARCHAR(255), IN email3 VARCHAR(255), IN email4 VARCHAR(255), IN email5 VARCHAR(255))
BEGIN
    DELETE q FROM rstDalsalorQuantumView q WHERE q.Package_ID = packageID AND q.SpecialServiceName = specialServiceName;
    INSERT INTO rstDalsalorQuantumView (Shipment_ID, Package_ID, SpecialServiceName, SubjectCode, Email1, Email2, Email3, Email4, Email5)
    SELECT p.Shipment_Id, packageID, specialServiceName, subjectCode, email1, email2, email3, email4, email5 FROM rstPackages p WHERE p.PackageID = packageID;
END$$

-- Marks a SurePost shipment made in the carrier's test mode.
CREATE PROCEDURE pelreto_RecordSurepostTestModeShipment(IN shipmentID INT)
BEGIN
    UPDATE rstShipments sh SET sh.SurePostTestMode = 1 WHERE sh.ShipmentId = shipmentID;
END$$

-- Replaces a POS account's API payment accounts with those of a JSON array (PosAccountApiPaymentInfo objects).
CREATE PROCEDURE pelreto_UpdateUSPSApiPaymentAccounts(IN sitename VARCHAR(255), IN carrierAbb VARCHAR(255), IN accountNumber VARCHAR(255),
    IN accountsAsJson LONGTEXT)
BEGIN
    DECLARE accountId INT;
    CALL pelreto_FindSiteAccount(sitename, carrierAbb, accountNumber, accountId);
    DELETE a FROM rstSiteAccountPOSApi a WHERE a.SiteAccount_ID = accountId;
    INSERT INTO rstSiteAccountPOSApi (SiteAccount_ID, Role, CRID, MID, ManifestMID, AccountType, AccountNumber, PermitNumber, PermitZipCode)
    SELECT accountId, j.Role, j.CRID, j.MID, j.ManifestMID, j.AccountType, j.AccountNumber, j.PermitNumber, j.PermitZipCode
    FROM JSON_TABLE(IFNULL(NULLIF(accountsAsJson, ''), '[]'), '$[*]' COLUMNS (
        Role VARCHAR(255) PATH '$.Role', CRID VARCHAR(255) PATH '$.CRID', MID VARCHAR(255) PATH '$.MID',
        ManifestMID VARCHAR(255) PATH '$.ManifestMID', AccountType VARCHAR(255) PATH '$.AccountType',
        AccountNumber VARCHAR(255) PATH '$.AccountNumber', PermitNumber VARCHAR(255) PATH '$.PermitNumber',
        PermitZipCode VARCHAR(255) PATH '$.PermitZipCode')) j
    WHERE accountId IS NOT NULL;
END$$

DELIMITER ;
