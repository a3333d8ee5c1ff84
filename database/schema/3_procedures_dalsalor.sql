-- Procedures of the dalsalor package that take the place of the core's plain ones.
DELIMITER $$

-- The DALSALOR package level detail (PLD) file of an account's close, as DalsalorFileProvider writes it: a header (the
-- file's first 40 characters, the pickup date at 40 and the file's sequence number, which the close stamps, at 48),
-- the shipper, then each shipment (its ShipmentId first) with its packages (ShipmentId, PackageId) and their special
-- services (PackageId). Each record is one line of fixed fields.
DROP PROCEDURE IF EXISTS pelreto_ExtractDalsalorPackageLevelDetail$$
CREATE PROCEDURE pelreto_ExtractDalsalorPackageLevelDetail(IN siteName VARCHAR(255), IN closeNumber INT, IN accountNumber VARCHAR(255),
    IN clientSoftwareVersion VARCHAR(255))
BEGIN
    DECLARE shipperNumber VARCHAR(255);
    DECLARE pickupDate DATETIME;
    DECLARE lineEnd VARCHAR(2) DEFAULT CONVERT(CHAR(13, 10) USING utf8mb4);
    CALL pelreto_ClosePackages(siteName, closeNumber, accountNumber);
    SELECT MAX(d.ShipperNumber) INTO shipperNumber
    FROM rstSiteAccountDalsalor d INNER JOIN rstSiteAccounts sa ON sa.SiteAccountId = d.SiteAccount_ID
    WHERE sa.SiteAccountId IN (SELECT cp.SiteAccountId FROM closePackages cp);
    SELECT MAX(p.CloseDateTime) INTO pickupDate FROM rstPackages p WHERE p.PackageID IN (SELECT cp.PackageId FROM closePackages cp);
    SELECT CONCAT(RPAD('*PLD0200', 10, ' '), RPAD(IFNULL(shipperNumber, accountNumber), 10, ' '), RPAD(IFNULL(clientSoftwareVersion, ''), 20, ' '))
               AS PLDHeader,
           DATE_FORMAT(IFNULL(pickupDate, NOW()), '%Y%m%d') AS PickupDate, RPAD('', 15, ' ') AS PLDSequenceNumber, lineEnd AS LineEnd;
    SELECT CONCAT('*SH', RPAD(IFNULL(shipperNumber, accountNumber), 10, ' '), RPAD(IFNULL(s.SiteName, ''), 35, ' '),
               RPAD(IFNULL(s.SiteZip, ''), 10, ' '), LPAD(closeNumber, 7, '0'), lineEnd) AS ShipperRecord
    FROM rstSites s WHERE s.SiteName = siteName;
    SELECT DISTINCT sh.ShipmentId,
           CONCAT('*SM', RPAD(IFNULL(o.OrderNumber, ''), 20, ' '), RPAD(IFNULL(sh.ShipmentNumber, ''), 10, ' '),
               RPAD(IFNULL(cp.ServiceTypeCode, ''), 3, ' '), RPAD(IFNULL(sh.ShipToCompany, ''), 35, ' '),
               RPAD(IFNULL(sh.ShipToZip, ''), 10, ' '), RPAD(IFNULL(co.IsoAlpha2, ''), 2, ' '), lineEnd) AS ShipmentRecord
    FROM closePackages cp
        INNER JOIN rstShipments sh ON sh.ShipmentId = cp.ShipmentId
        INNER JOIN rstOrders o ON o.OrderId = sh.Order_ID
        LEFT JOIN rstCountries co ON co.CountryId = sh.ShipToCountry_Id
    ORDER BY sh.ShipmentId;
    SELECT p.Shipment_Id AS ShipmentId, p.PackageID AS PackageId,
           CONCAT('*PA', RPAD(IFNULL(p.TrackingNumber, ''), 35, ' '), LPAD(CEILING(IFNULL(p.ActualWeight, 0)), 5, '0'),
               LPAD(ROUND(IFNULL(p.Length, 0)), 3, '0'), LPAD(ROUND(IFNULL(p.Width, 0)), 3, '0'), LPAD(ROUND(IFNULL(p.Height, 0)), 3, '0'),
               lineEnd) AS PackageRecord
    FROM rstPackages p
    WHERE p.PackageID IN (SELECT cp.PackageId FROM closePackages cp)
    ORDER BY p.Shipment_Id, p.PackageNumber;
    SELECT ps.Package_id AS PackageId, CONCAT('*AC', RPAD(spec.SpecialServiceName, 50, ' '), lineEnd) AS SpecialServiceRecord
    FROM rstPackageSpecialServices ps
        INNER JOIN rstSpecialServices spec ON spec.SpecialServiceID = ps.SpecialService_Id
    WHERE ps.Package_id IN (SELECT cp.PackageId FROM closePackages cp)
    ORDER BY ps.Package_id, spec.SpecialServiceName;
    DROP TEMPORARY TABLE closePackages;
END$$

DELIMITER ;
