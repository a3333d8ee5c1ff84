-- Tables of 013 (WeltaZo.Plugins): the settings managers, plug-in data sources and gateways.
-- Columns are those the code reads and writes; a table's own ID column is its identity.

CREATE TABLE `ApplicationObject` (
    `Json` VARCHAR(255) NULL,
    `Type` VARCHAR(255) NULL
);

CREATE TABLE `AssurantConditions` (
    `Enabled` TINYINT(1) NULL,
    `SiteName` VARCHAR(255) NULL,
    `AssurantConditionID` INT AUTO_INCREMENT PRIMARY KEY,
    `Carrier` VARCHAR(255) NULL,
    `Service` VARCHAR(255) NULL,
    `Condition` VARCHAR(255) NULL,
    `Operator` VARCHAR(255) NULL,
    `Value` VARCHAR(255) NULL,
    `MinimumDeclaredValue` DECIMAL(19,4) NULL,
    `BundleId` VARCHAR(255) NULL,
    `TransactionReference` VARCHAR(255) NULL,
    `ReportingReference` VARCHAR(255) NULL,
    `Description` VARCHAR(255) NULL,
    `DeclaredValueType` VARCHAR(255) NULL
);

CREATE TABLE `AssurantLimits` (
    `Value` VARCHAR(255) NULL,
    `Name` VARCHAR(255) NULL
);

CREATE TABLE `AssurantServiceAreas` (
    `CountryName` VARCHAR(255) NULL,
    `IsoAlpha2` VARCHAR(255) NULL
);

CREATE TABLE `AssurantSummary` (
    `SiteName` VARCHAR(255) NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `IsVoid` TINYINT(1) NULL,
    `TotalDeclaredValue` DECIMAL(19,4) NULL,
    `TransactionID` VARCHAR(255) NULL,
    `TransactionDateTime` DATETIME NULL,
    `VoidDateTime` DATETIME NULL,
    `TrackingNumber` VARCHAR(255) NULL,
    `BundleId` VARCHAR(255) NULL,
    `Reference1` VARCHAR(255) NULL,
    `Reference2` VARCHAR(255) NULL,
    `Rate` DECIMAL(19,4) NULL
);

CREATE TABLE `EvsaDexCarrierMappings` (
    `CourierCode` VARCHAR(255) NULL,
    `CarrierAbbreviation` VARCHAR(255) NULL
);

CREATE TABLE `EvsaDexMessageSettings` (
    `SiteName` VARCHAR(255) NULL,
    `SourceId` VARCHAR(255) NULL,
    `DestinationId` VARCHAR(255) NULL,
    `ShipperId` VARCHAR(255) NULL,
    `MessageId` BIGINT NULL
);

CREATE TABLE `EvsaDexOrderNumberMappings` (
    `OrderNumberMappingType` VARCHAR(255) NULL,
    `Value` VARCHAR(255) NULL,
    `Pattern` VARCHAR(255) NULL,
    `SourceId` VARCHAR(255) NULL,
    `ShipperId` VARCHAR(255) NULL,
    `OrderNumberMappingId` INT NULL
);

CREATE TABLE `EvsaDexOrderNumberMappingTypes` (
    `EvsaDexOrderNumberMappingTypeID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `EvsaDexSettings` (
    `Url` VARCHAR(255) NULL,
    `LoggingEnabled` TINYINT(1) NULL,
    `TestMode` TINYINT(1) NULL,
    `TransactionCertificatePath` VARCHAR(255) NULL
);

CREATE TABLE `EvsaDexSignatureRequiredSettings` (
    `Value` VARCHAR(255) NULL,
    `SignatureOption` VARCHAR(255) NULL
);

CREATE TABLE `FreightOutConditions` (
    `Enabled` TINYINT(1) NULL,
    `FreightOutConditionID` INT AUTO_INCREMENT PRIMARY KEY,
    `Description` VARCHAR(255) NULL,
    `ConditionType` VARCHAR(255) NULL,
    `Condition` VARCHAR(255) NULL,
    `DestinationType` VARCHAR(255) NULL,
    `Operator` VARCHAR(255) NULL,
    `ConditionValue` VARCHAR(255) NULL,
    `Carrier` VARCHAR(255) NULL,
    `BillingPrepaidPubRateAction` VARCHAR(255) NULL,
    `BillingPrepaidPubRateValue` VARCHAR(255) NULL,
    `BillingPrepaidNegRateAction` VARCHAR(255) NULL,
    `BillingPrepaidNegRateValue` VARCHAR(255) NULL,
    `BillingOtherPubRateAction` VARCHAR(255) NULL,
    `BillingOtherPubRateValue` VARCHAR(255) NULL,
    `BillingOtherNegRateAction` VARCHAR(255) NULL,
    `BillingOtherNegRateValue` VARCHAR(255) NULL,
    `ApplyPrepaidBillingActions` TINYINT(1) NULL,
    `ApplyOtherPartyBillingActions` TINYINT(1) NULL,
    `BillingPrepaidPubRateMinimum` DECIMAL(19,4) NULL,
    `BillingPrepaidNegRateMinimum` DECIMAL(19,4) NULL,
    `BillingOtherPubRateMinimum` DECIMAL(19,4) NULL,
    `BillingOtherNegRateMinimum` DECIMAL(19,4) NULL
);

CREATE TABLE `MessageState` (
    `ID` INT AUTO_INCREMENT PRIMARY KEY,
    `ExpiresAt` DATETIME NULL,
    `Content` VARCHAR(255) NULL,
    `Category` VARCHAR(255) NULL,
    `Data` LONGBLOB NULL
);

CREATE TABLE `rstAddressValidationRequest` (
    `RequestKey` VARCHAR(255) NULL,
    `RequestId` VARCHAR(255) NULL
);

CREATE TABLE `rstAddressValidationResponse` (
    `customer` VARCHAR(255) NULL,
    `requestid` VARCHAR(255) NULL,
    `ResponseKey` VARCHAR(255) NULL,
    `company` VARCHAR(255) NULL,
    `contact` VARCHAR(255) NULL,
    `addressline1` VARCHAR(255) NULL,
    `addressline2` VARCHAR(255) NULL,
    `addressline3` VARCHAR(255) NULL,
    `city` VARCHAR(255) NULL,
    `state` VARCHAR(255) NULL,
    `postalcode` VARCHAR(255) NULL,
    `country` VARCHAR(255) NULL,
    `phonenumber` VARCHAR(255) NULL,
    `faxnumber` VARCHAR(255) NULL,
    `emailaddress` VARCHAR(255) NULL,
    `isresidential` INT NULL,
    `ispobox` INT NULL
);

CREATE TABLE `rstCarriers` (
    `CarrierName` VARCHAR(255) NULL,
    `CarrierAbbreviation` VARCHAR(255) NULL,
    `CarrierID` INT AUTO_INCREMENT PRIMARY KEY,
    `ObjectType_Id` INT NULL
);

CREATE TABLE `rstDocTabSettings` (
    `WorkstationName` VARCHAR(255) NULL,
    `LabelPrinter` VARCHAR(255) NULL,
    `DocTabFormat` VARCHAR(255) NULL
);

CREATE TABLE `rstHandlingChargeSettings` (
    `SiteName` VARCHAR(255) NULL,
    `CarrierAbbreviation` VARCHAR(255) NULL,
    `Service` VARCHAR(255) NULL,
    `Level` VARCHAR(255) NULL,
    `Type` VARCHAR(255) NULL,
    `Amount` DECIMAL(19,4) NULL
);

CREATE TABLE `rstObjectDescriptions` (
    `ObjectName` VARCHAR(255) NULL,
    `ObjectDescription` VARCHAR(255) NULL,
    `ObjectType_Id` INT NULL
);

CREATE TABLE `rstObjectTypes` (
    `ObjectTypeCode` VARCHAR(255) NULL,
    `ObjectTypeId` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstPackingSettings` (
    `WorkstationName` VARCHAR(255) NULL,
    `PreventShippingWithUnpackedItems` TINYINT(1) NULL,
    `AllowOverpack` TINYINT(1) NULL
);

CREATE TABLE `rstSiteBOLSettings` (
    `SiteName` VARCHAR(255) NULL,
    `ShipperAddress` VARCHAR(255) NULL,
    `ShippersReference` VARCHAR(255) NULL,
    `ConsigneesReference` VARCHAR(255) NULL,
    `HazmatContactName` VARCHAR(255) NULL,
    `HazmatContactPhone` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteCarrierDefaults` (
    `Site_Id` INT NULL,
    `FieldName` VARCHAR(255) NULL,
    `FieldValue` VARCHAR(255) NULL,
    `Carrier_ID` INT NULL,
    `ObjectType_ID` INT NULL
);

CREATE TABLE `rstSiteCarriers` (
    `Active` TINYINT(1) NULL,
    `Site_Id` INT NULL,
    `SiteCarrierID` INT AUTO_INCREMENT PRIMARY KEY,
    `Carrier_Id` INT NULL
);

CREATE TABLE `rstSites` (
    `SiteName` VARCHAR(255) NULL,
    `SiteZip` VARCHAR(255) NULL,
    `Company_Id` INT NULL,
    `SiteAddress1` VARCHAR(255) NULL,
    `SiteId` INT AUTO_INCREMENT PRIMARY KEY,
    `SiteAlias` VARCHAR(255) NULL,
    `SiteCity` VARCHAR(255) NULL,
    `Active` TINYINT(1) NULL,
    `SiteContact` VARCHAR(255) NULL,
    `SitePhone` VARCHAR(255) NULL,
    `SiteEmail` VARCHAR(255) NULL,
    `SiteAddress2` VARCHAR(255) NULL,
    `SiteAddress3` VARCHAR(255) NULL,
    `Timezone` VARCHAR(255) NULL,
    `LocationID` VARCHAR(255) NULL,
    `LocationRef1` VARCHAR(255) NULL,
    `LocationRef2` VARCHAR(255) NULL,
    `SiteState` VARCHAR(255) NULL,
    `SiteFax` VARCHAR(255) NULL,
    `SiteCountry_Id` INT NULL
);

CREATE TABLE `rstSiteUSMCASettings` (
    `SiteName` VARCHAR(255) NULL,
    `AuthorizedName` VARCHAR(255) NULL,
    `AuthorizedTitle` VARCHAR(255) NULL,
    `DescriptionOfGoods` VARCHAR(255) NULL,
    `OriginCriterion` VARCHAR(255) NULL,
    `CertificationIndicator` VARCHAR(255) NULL,
    `MethodOfQualification` VARCHAR(255) NULL,
    `Producer` VARCHAR(255) NULL,
    `Importer` VARCHAR(255) NULL,
    `BlanketPeriodFrom` VARCHAR(255) NULL,
    `BlanketPeriodTo` VARCHAR(255) NULL
);
