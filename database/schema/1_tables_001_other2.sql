-- Account properties of the other package's carriers added after 1_tables_001_other.sql.

-- A GGI account's properties (WeltaZo.Business.Sites.GgiAccountPropertiesFactory).
CREATE TABLE `rstSiteAccountGgi` (
    `SiteAccount_Id` INT NOT NULL PRIMARY KEY,
    `GgiApiKey` VARCHAR(255) NULL,
    `GgiLoginName` VARCHAR(255) NULL,
    `GgiPassword` VARCHAR(255) NULL,
    `TransactionMode` VARCHAR(255) NULL,
    `BillingAccountNumber` VARCHAR(255) NULL,
    `BillingAccountZipCode` VARCHAR(255) NULL,
    `BillType` VARCHAR(255) NULL,
    `AddlPackageReference1` VARCHAR(255) NULL,
    `AddlPackageReference2` VARCHAR(255) NULL,
    `AddlPackageReference3` VARCHAR(255) NULL,
    `AddlPackageReference4` VARCHAR(255) NULL,
    `AddlPackageReference5` VARCHAR(255) NULL,
    `AddlPackageReference6` VARCHAR(255) NULL,
    `AddlPackageReference7` VARCHAR(255) NULL,
    `AddlPackageReference8` VARCHAR(255) NULL
);

-- A FIM account's properties (FimData.FimAccountDataAccess).
CREATE TABLE `rstSiteAccountFim` (
    `SiteAccount_Id` INT NOT NULL PRIMARY KEY,
    `CustCode` VARCHAR(255) NULL,
    `ServiceID` VARCHAR(255) NULL,
    `AWBMode` VARCHAR(255) NULL,
    `AWBReferenceField` VARCHAR(255) NULL,
    `ShipperReferenceField` VARCHAR(255) NULL
);
