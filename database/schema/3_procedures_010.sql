-- Procedures of the site's engine (010, WeltaZo.Web.Core): address book pages, the packing station's held package
-- contents and the server's time zone history.
DELIMITER $$

-- A site's global address book entries (with those shared by all sites, which have no site name): the rows numbered
-- pageBegin to pageEnd (inclusive, from 1) of those whose text holds criteria, then the count of all that match.
CREATE PROCEDURE pelreto_FilterAddressBook(IN siteName VARCHAR(255), IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    SELECT v.* FROM (
        SELECT g.*, ROW_NUMBER() OVER (ORDER BY g.GABLookupID, g.GlobalAddressBookID) AS RowNum
        FROM rstGlobalAddressBook g
        WHERE (NULLIF(TRIM(g.SiteName), '') IS NULL OR g.SiteName = siteName)
          AND CONCAT_WS(' ', g.GABLookupID, g.GABShipToCustomer, g.GABShipToCompany, g.GABShipToContact, g.GABShipToAddress1,
                        g.GABShipToCity, g.GABShipToState, g.GABShipToZip, g.GABShipToCountry, g.GABShipToReference) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM rstGlobalAddressBook g
    WHERE (NULLIF(TRIM(g.SiteName), '') IS NULL OR g.SiteName = siteName)
      AND CONCAT_WS(' ', g.GABLookupID, g.GABShipToCustomer, g.GABShipToCompany, g.GABShipToContact, g.GABShipToAddress1,
                    g.GABShipToCity, g.GABShipToState, g.GABShipToZip, g.GABShipToCountry, g.GABShipToReference) LIKE pattern;
END$$

-- The same for a user's address book.
CREATE PROCEDURE pelreto_FilterUserAddressBook(IN userName VARCHAR(255), IN criteria VARCHAR(255), IN pageBegin INT, IN pageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(criteria, ''), '%');
    SELECT v.* FROM (
        SELECT a.*, ROW_NUMBER() OVER (ORDER BY a.UABLookupID, a.UserAddressBookID) AS RowNum
        FROM rstUserAddressBook a
        WHERE a.UserName = userName
          AND CONCAT_WS(' ', a.UABLookupID, a.UABShipToCustomer, a.UABShipToCompany, a.UABShipToContact, a.UABShipToAddress1,
                        a.UABShipToCity, a.UABShipToState, a.UABShipToZip, a.UABShipToCountry, a.UABShipToReference) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN pageBegin AND pageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM rstUserAddressBook a
    WHERE a.UserName = userName
      AND CONCAT_WS(' ', a.UABLookupID, a.UABShipToCustomer, a.UABShipToCompany, a.UABShipToContact, a.UABShipToAddress1,
                    a.UABShipToCity, a.UABShipToState, a.UABShipToZip, a.UABShipToCountry, a.UABShipToReference) LIKE pattern;
END$$

-- The contents a packing station holds for a shipment. "Save" replaces the shipment's held lines not yet shipped with
-- those of jsonArray (objects with PackageNumber, PackageWeight, OrderPackageLength, OrderPackageWidth,
-- OrderPackageHeight, InvoiceLineNumber, PartNumber, CommodityQuantity); "SetShipped" marks them shipped; "Void"
-- drops the shipment's lines.
CREATE PROCEDURE pelreto_SavePackageContentsHold(IN action VARCHAR(50), IN siteName VARCHAR(255), IN orderNumber VARCHAR(255),
    IN shipmentNumber VARCHAR(255), IN jsonArray LONGTEXT)
BEGIN
    IF action = 'Save' THEN
        DELETE h FROM PACKAGE_CONTENTS_HOLD h
        WHERE h.SiteName = siteName AND h.OrderNumber = orderNumber AND h.ShipmentNumber = shipmentNumber AND h.IsShipped = 0;
        INSERT INTO PACKAGE_CONTENTS_HOLD (SiteName, OrderNumber, ShipmentNumber, PackageNumber, PackageWeight, PackageLength,
            PackageWidth, PackageHeight, InvoiceLineNumber, PartNumber, AssignedQuantity, IsShipped, CreatedDateTime)
        SELECT siteName, orderNumber, shipmentNumber, j.PackageNumber, j.PackageWeight, j.PackageLength, j.PackageWidth,
               j.PackageHeight, j.InvoiceLineNumber, j.PartNumber, j.AssignedQuantity, 0, NOW()
        FROM JSON_TABLE(IFNULL(NULLIF(jsonArray, ''), '[]'), '$[*]' COLUMNS (
            PackageNumber VARCHAR(255) PATH '$.PackageNumber',
            PackageWeight DECIMAL(19,4) PATH '$.PackageWeight',
            PackageLength DECIMAL(19,4) PATH '$.OrderPackageLength',
            PackageWidth DECIMAL(19,4) PATH '$.OrderPackageWidth',
            PackageHeight DECIMAL(19,4) PATH '$.OrderPackageHeight',
            InvoiceLineNumber VARCHAR(255) PATH '$.InvoiceLineNumber',
            PartNumber VARCHAR(255) PATH '$.PartNumber',
            AssignedQuantity DECIMAL(19,4) PATH '$.CommodityQuantity')) j;
    ELSEIF action = 'SetShipped' THEN
        UPDATE PACKAGE_CONTENTS_HOLD h SET h.IsShipped = 1
        WHERE h.SiteName = siteName AND h.OrderNumber = orderNumber AND h.ShipmentNumber = shipmentNumber;
    ELSEIF action = 'Void' THEN
        DELETE h FROM PACKAGE_CONTENTS_HOLD h
        WHERE h.SiteName = siteName AND h.OrderNumber = orderNumber AND h.ShipmentNumber = shipmentNumber;
    END IF;
END$$

-- Drops held contents older than the given days.
CREATE PROCEDURE pelreto_CleanPackageContentsHold(IN deleteDaysOlderThan INT)
BEGIN
    DELETE h FROM PACKAGE_CONTENTS_HOLD h WHERE h.CreatedDateTime < NOW() - INTERVAL IFNULL(deleteDaysOlderThan, 30) DAY;
END$$

-- Records the server's time zone: when it differs from the open period's, that period ends now and a new one starts.
-- Gives the time zone in force.
CREATE PROCEDURE pelreto_SetServerTimezoneHistory(IN timezoneID VARCHAR(255))
BEGIN
    DECLARE current VARCHAR(255) DEFAULT (SELECT t.TimezoneID FROM rstServerTimezoneHistory t WHERE t.EndDate IS NULL ORDER BY t.StartDate DESC LIMIT 1);
    IF current IS NULL OR current <> timezoneID THEN
        UPDATE rstServerTimezoneHistory t SET t.EndDate = NOW() WHERE t.EndDate IS NULL;
        INSERT INTO rstServerTimezoneHistory (TimezoneID, StartDate) VALUES (timezoneID, NOW());
    END IF;
    SELECT t.TimezoneID FROM rstServerTimezoneHistory t WHERE t.EndDate IS NULL ORDER BY t.StartDate DESC LIMIT 1;
END$$

DELIMITER ;
