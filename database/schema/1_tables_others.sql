-- Tables that only the site (009), its engine (010), the management console (004) and the plug-ins
-- (002, 006, 007, 014) name.
-- Columns are those the code reads and writes; a table's own ID column is its identity.

CREATE TABLE `AMZ_MWS_DATA` (
    `ShipmentId` INT NULL,
    `SiteName` VARCHAR(255) NULL,
    `Data` LONGBLOB NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `TransactionDate` DATETIME NULL,
    `DataFormat` VARCHAR(255) NULL
);

CREATE TABLE `AMZ_MWS_GROUP` (
    `GroupName` VARCHAR(255) NULL,
    `GROUP_ID` INT AUTO_INCREMENT PRIMARY KEY,
    `Enabled` TINYINT(1) NOT NULL DEFAULT 1,
    `Description` VARCHAR(255) NULL
);

CREATE TABLE `AMZ_MWS_GROUP_ITEM` (
    `ITEM_ID` INT AUTO_INCREMENT PRIMARY KEY,
    `GROUP_ID` INT NULL,
    `ShippingserviceId` VARCHAR(255) NULL
);

CREATE TABLE `AMZ_MWS_PROPERTY` (
    `PropertyValue` VARCHAR(255) NULL,
    `PropertyName` VARCHAR(255) NULL
);

CREATE TABLE `AMZ_MWS_SERVICE` (
    `Enabled` TINYINT(1) NOT NULL DEFAULT 0,
    `ROWID` INT AUTO_INCREMENT PRIMARY KEY,
    `ShippingServiceName` VARCHAR(255) NULL,
    `SiteServiceCode` VARCHAR(255) NULL,
    `ShippingServiceId` VARCHAR(255) NULL
);

CREATE TABLE `BatchAddressElements` (
    `Position` INT NULL,
    `Start` VARCHAR(255) NULL,
    `BatchAddressFormat_ID` INT NULL,
    `End` VARCHAR(255) NULL,
    `Name` VARCHAR(255) NULL
);

CREATE TABLE `BatchAddressFormats` (
    `FormatName` VARCHAR(255) NULL,
    `BatchAddressFormatID` INT AUTO_INCREMENT PRIMARY KEY,
    `FormatType` VARCHAR(255) NULL,
    `HasHeader` TINYINT(1) NULL,
    `BatchMode` VARCHAR(255) NULL
);

CREATE TABLE `CarrierNotificationConditions` (
    `Enabled` TINYINT(1) NULL,
    `AllSites` TINYINT(1) NULL,
    `SiteName` VARCHAR(255) NULL,
    `CarrierNotificationConditionID` INT AUTO_INCREMENT PRIMARY KEY,
    `Carrier` VARCHAR(255) NULL,
    `Description` VARCHAR(255) NULL,
    `SpecialService` VARCHAR(255) NULL,
    `EmailField` VARCHAR(255) NULL,
    `MobileField` VARCHAR(255) NULL,
    `MessageType` VARCHAR(255) NULL,
    `MessageText` VARCHAR(255) NULL,
    `MessageField` VARCHAR(255) NULL,
    `ConditionField` VARCHAR(255) NULL,
    `ConditionOperator` VARCHAR(255) NULL,
    `ConditionValue` VARCHAR(255) NULL
);

-- The site's features (menus, landing page, role rights). select * readers take Updated by position (7th column).
CREATE TABLE `Features` (
    `FeatureCode` VARCHAR(255) NOT NULL,
    `AppType` VARCHAR(255) NOT NULL,
    `Title` VARCHAR(255) NOT NULL,
    `Description` VARCHAR(1000) NULL,
    `Link` VARCHAR(255) NOT NULL,
    `Enabled` TINYINT(1) NOT NULL DEFAULT 1,
    `Updated` DATETIME NULL,
    `X` INT NOT NULL,
    `Y` INT NOT NULL,
    `FeatureFlags` INT NOT NULL,
    `FeatureHash` VARCHAR(64) NOT NULL,
    `Administrator` TINYINT(1) NOT NULL DEFAULT 0,
    `Power User` TINYINT(1) NOT NULL DEFAULT 0,
    `Standard User` TINYINT(1) NOT NULL DEFAULT 0,
    `CSR` TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (FeatureCode, AppType)
);

CREATE TABLE `PACKAGE_CONTENTS_HOLD` (
    `SiteName` VARCHAR(255) NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `IsShipped` TINYINT(1) NOT NULL DEFAULT 0,
    `PackageNumber` VARCHAR(255) NULL,
    `PackageWeight` DECIMAL(19,4) NULL,
    `PackageLength` DECIMAL(19,4) NULL,
    `PackageWidth` DECIMAL(19,4) NULL,
    `PackageHeight` DECIMAL(19,4) NULL,
    `InvoiceLineNumber` VARCHAR(255) NULL,
    `PartNumber` VARCHAR(255) NULL,
    `AssignedQuantity` DECIMAL(19,4) NULL,
    `CreatedDateTime` DATETIME NULL
);

CREATE TABLE `PLUGIN_CHANGE_LOG` (
    `ImportDate` DATETIME NULL,
    `PluginType` VARCHAR(255) NULL,
    `FileName` VARCHAR(255) NULL,
    `UserName` VARCHAR(255) NULL,
    `FileVersion` VARCHAR(255) NULL,
    `Reason` VARCHAR(255) NULL,
    `LastModified` VARCHAR(255) NULL
);

CREATE TABLE `rstBatchControl` (
    `SiteName` VARCHAR(255) NULL,
    `BatchIdentifier` VARCHAR(255) NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `LabelStatus` VARCHAR(255) NULL,
    `ShipStatus` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `Customer` VARCHAR(255) NULL,
    `Company` VARCHAR(255) NULL,
    `Contact` VARCHAR(255) NULL,
    `AddressLine1` VARCHAR(255) NULL,
    `AddressLine2` VARCHAR(255) NULL,
    `AddressLine3` VARCHAR(255) NULL,
    `City` VARCHAR(255) NULL,
    `State` VARCHAR(255) NULL,
    `PostalCode` VARCHAR(255) NULL,
    `CountryName` VARCHAR(255) NULL,
    `PhoneNumber` VARCHAR(255) NULL,
    `FaxNumber` VARCHAR(255) NULL,
    `EmailAddress` VARCHAR(255) NULL,
    `Reference` VARCHAR(255) NULL,
    `InternalShipmentNumber` VARCHAR(255) NULL,
    `ProductCode` VARCHAR(255) NULL,
    `ReferenceS1` VARCHAR(255) NULL,
    `ReferenceS2` VARCHAR(255) NULL,
    `ReferenceS3` VARCHAR(255) NULL,
    `ReferenceS4` VARCHAR(255) NULL
);

CREATE TABLE `rstBatchImport` (
    `ImportId` VARCHAR(255) NULL,
    `Description` VARCHAR(255) NULL,
    `Source` VARCHAR(255) NULL,
    `FormatName` VARCHAR(255) NULL,
    `FormatType` VARCHAR(255) NULL,
    `Customer` VARCHAR(255) NULL,
    `Company` VARCHAR(255) NULL,
    `Contact` VARCHAR(255) NULL,
    `AddressLine1` VARCHAR(255) NULL,
    `AddressLine2` VARCHAR(255) NULL,
    `AddressLine3` VARCHAR(255) NULL,
    `City` VARCHAR(255) NULL,
    `State` VARCHAR(255) NULL,
    `PostalCode` VARCHAR(255) NULL,
    `Country` VARCHAR(255) NULL,
    `PhoneNumber` VARCHAR(255) NULL,
    `EmailAddress` VARCHAR(255) NULL,
    `Reference` VARCHAR(255) NULL,
    `InternalShipmentNumber` VARCHAR(255) NULL,
    `ProductCode` VARCHAR(255) NULL,
    `ReferenceS1` VARCHAR(255) NULL,
    `ReferenceS2` VARCHAR(255) NULL,
    `ReferenceS3` VARCHAR(255) NULL,
    `ReferenceS4` VARCHAR(255) NULL
);

CREATE TABLE `rstBatchShippingLog` (
    `BatchId` INT NULL,
    `Message` VARCHAR(255) NULL,
    `FileDescription` VARCHAR(255) NULL,
    `MessageNumber` INT NULL,
    `BatchDate` DATETIME NULL,
    `FileName` VARCHAR(255) NULL,
    `ImportFormat` VARCHAR(255) NULL,
    `UserName` VARCHAR(255) NULL,
    `SiteName` VARCHAR(255) NULL,
    `Workstation` VARCHAR(255) NULL,
    `PrinterType` VARCHAR(255) NULL,
    `PrintMode` VARCHAR(255) NULL,
    `ImportRowCount` INT NULL
);

CREATE TABLE `rstBoxes` (
    `BoxName` VARCHAR(255) NULL,
    `Site_Id` INT NULL,
    `BoxLength` VARCHAR(255) NULL,
    `BoxWidth` VARCHAR(255) NULL,
    `BoxHeight` VARCHAR(255) NULL,
    `BoxWeight` DECIMAL(19,4) NULL,
    `BoxId` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstBranetorSettings` (
    `Enabled` TINYINT(1) NULL,
    `IncludedCarriers` VARCHAR(255) NULL,
    `ExcludedAccounts` VARCHAR(255) NULL,
    `Reference` VARCHAR(255) NULL,
    `EnableResend` TINYINT(1) NULL
);

CREATE TABLE `rstDailyPickup` (
    `SiteName` VARCHAR(255) NULL,
    `CarrierAbbreviation` VARCHAR(255) NULL,
    `Enabled` TINYINT(1) NULL,
    `DailyPickupID` INT AUTO_INCREMENT PRIMARY KEY,
    `ServiceType` VARCHAR(255) NULL,
    `TimeZone` VARCHAR(255) NULL,
    `SundayPickupTime` VARCHAR(255) NULL,
    `SundayAction` VARCHAR(255) NULL,
    `MondayPickupTime` VARCHAR(255) NULL,
    `MondayAction` VARCHAR(255) NULL,
    `TuesdayPickupTime` VARCHAR(255) NULL,
    `TuesdayAction` VARCHAR(255) NULL,
    `WednesdayPickupTime` VARCHAR(255) NULL,
    `WednesdayAction` VARCHAR(255) NULL,
    `ThursdayPickupTime` VARCHAR(255) NULL,
    `ThursdayAction` VARCHAR(255) NULL,
    `FridayPickupTime` VARCHAR(255) NULL,
    `FridayAction` VARCHAR(255) NULL,
    `SaturdayPickupTIme` VARCHAR(255) NULL,
    `SaturdayAction` VARCHAR(255) NULL
);

CREATE TABLE `rstExtendedLabels` (
    `SiteName` VARCHAR(255) NULL,
    `LabelName` VARCHAR(255) NULL,
    `Enabled` TINYINT(1) NULL,
    `LabelImage` LONGBLOB NULL,
    `ExtendedLabelID` INT AUTO_INCREMENT PRIMARY KEY,
    `LabelQR` VARCHAR(255) NULL,
    `LabelText` VARCHAR(255) NULL,
    `Layout` INT NULL,
    `ConditionWhen` VARCHAR(255) NULL,
    `ConditionValue` VARCHAR(255) NULL
);

CREATE TABLE `rstFormList` (
    `MenuName` VARCHAR(255) NULL,
    `FormName` VARCHAR(255) NULL,
    `ViewName` VARCHAR(255) NULL,
    `FormListID` INT AUTO_INCREMENT PRIMARY KEY,
    `Show` VARCHAR(255) NULL,
    `FormType` VARCHAR(255) NULL,
    `SetStartPage` VARCHAR(255) NULL
);

CREATE TABLE `rstFormListData` (
    `ListTextLong` VARCHAR(255) NULL,
    `ListValue` VARCHAR(255) NULL,
    `carrierAbbreviation` VARCHAR(255) NULL,
    `ListText` VARCHAR(255) NULL,
    `subject` VARCHAR(255) NULL,
    `IsDefault` TINYINT(1) NULL,
    `ListName` VARCHAR(255) NULL
);

CREATE TABLE `rstFormProfile` (
    `SiteName` VARCHAR(255) NULL,
    `PageSetupName` VARCHAR(255) NULL,
    `WorkstationProfile` VARCHAR(255) NULL,
    `ControlType` VARCHAR(255) NULL,
    `CTL_Position` VARCHAR(255) NULL,
    `TextBox_ID` INT NULL,
    `TextBoxName` VARCHAR(255) NULL,
    `TextBold` TINYINT(1) NULL,
    `TextBoxWidth` VARCHAR(255) NULL,
    `TextBoxCssClass` VARCHAR(255) NULL,
    `Label_ID` INT NULL,
    `LabelName` VARCHAR(255) NULL,
    `LabelBold` TINYINT(1) NULL,
    `LabelWidth` VARCHAR(255) NULL,
    `LabelCssClass` VARCHAR(255) NULL,
    `DefaultValue` INT NULL
);

CREATE TABLE `rstFormsUserGroups` (
    `FormUserGroupID` INT NULL,
    `FormList_ID` INT NULL,
    `UserGroup_ID` INT NULL
);

CREATE TABLE `rstFreightUnits` (
    `UnitID` VARCHAR(255) NULL,
    `Site_Id` INT NULL,
    `FreightUnitID` INT AUTO_INCREMENT PRIMARY KEY,
    `UnitUOM` VARCHAR(255) NULL,
    `DimLength` INT NULL,
    `DimWidth` INT NULL,
    `DimHeight` INT NULL,
    `DimUOM` VARCHAR(255) NULL,
    `Weight` DECIMAL(19,4) NULL,
    `WeightUOM` VARCHAR(255) NULL,
    `Ref1` VARCHAR(255) NULL,
    `Ref2` VARCHAR(255) NULL
);

CREATE TABLE `rstGlobalAddressBook` (
    `SiteName` VARCHAR(255) NULL,
    `GABLookupID` VARCHAR(255) NULL,
    `GABShipToCustomer` VARCHAR(255) NULL,
    `GlobalAddressBookID` INT AUTO_INCREMENT PRIMARY KEY,
    `GABShipToCompany` VARCHAR(255) NULL,
    `GABShipToContact` VARCHAR(255) NULL,
    `GABShipToAddress1` VARCHAR(255) NULL,
    `GABShipToAddress2` VARCHAR(255) NULL,
    `GABShipToAddress3` VARCHAR(255) NULL,
    `GABShipToCity` VARCHAR(255) NULL,
    `GABShipToState` VARCHAR(255) NULL,
    `GABShipToZip` VARCHAR(255) NULL,
    `GABShipToCountry` VARCHAR(255) NULL,
    `GABShipToPhone` VARCHAR(255) NULL,
    `GABShipToReference` VARCHAR(255) NULL,
    `GABFromCompany` VARCHAR(255) NULL,
    `GABFromContact` VARCHAR(255) NULL,
    `GABFromAddress1` VARCHAR(255) NULL,
    `GABFromCity` VARCHAR(255) NULL,
    `GABFromState` VARCHAR(255) NULL,
    `GABFromZip` VARCHAR(255) NULL,
    `GABFromPhone` VARCHAR(255) NULL,
    `GABFromReference` VARCHAR(255) NULL,
    `GABCarrier` VARCHAR(255) NULL,
    `GABShipToEmail` VARCHAR(255) NULL,
    `GABService` VARCHAR(255) NULL,
    `GABShipToIsResidential` VARCHAR(255) NULL,
    `GABSiteAccount` INT NULL,
    `GABPreferenceCode` VARCHAR(255) NULL
);

CREATE TABLE `rstGlobalBOL` (
    `gbolitemlookupid` INT NULL,
    `SiteName` VARCHAR(255) NULL,
    `globalbolid` INT AUTO_INCREMENT PRIMARY KEY,
    `GBOLShippingUnits` INT NULL,
    `GBOLDescriptionOfGoods` VARCHAR(255) NULL,
    `GBOLNmfcItem` VARCHAR(255) NULL,
    `GBOLWeight` INT NULL,
    `GBOLFreightClass` VARCHAR(255) NULL,
    `GBOLHazmatContact` VARCHAR(255) NULL,
    `GBOLHazmatPhone` VARCHAR(255) NULL,
    `GBOLShippingUnitsUOM` VARCHAR(255) NULL,
    `GBOLSubUnits` INT NULL,
    `GBOLSubUnitsUOM` VARCHAR(255) NULL,
    `GBOLItemReference` VARCHAR(255) NULL,
    `GBOLHazmatFlag` TINYINT(1) NULL
);

CREATE TABLE `rstGlobalCommodities` (
    `gcitemlookupid` INT NULL,
    `SiteName` VARCHAR(255) NULL,
    `globalcommodityid` INT AUTO_INCREMENT PRIMARY KEY,
    `GCPartNumber` VARCHAR(255) NULL,
    `GCInvoiceLineNumber` INT NULL,
    `GCCommodityDesc` VARCHAR(255) NULL,
    `GCCommodityQuantity` INT NULL,
    `GCCommodityUOM` VARCHAR(255) NULL,
    `GCCommodityWeight` DECIMAL(19,4) NULL,
    `GCCommodityValue` DECIMAL(19,4) NULL,
    `GCCommodityRemarks` VARCHAR(255) NULL,
    `GCCommodityCurrencyType` VARCHAR(255) NULL,
    `GCCommodityCONumber` VARCHAR(255) NULL,
    `GCCommodityCOType` VARCHAR(255) NULL,
    `GCMfrCountry_ID` INT NULL,
    `GCHarmonizedCode` VARCHAR(255) NULL,
    `GCMarksAndNumbers` VARCHAR(255) NULL,
    `GCEECAgreement` TINYINT(1) NULL,
    `GCEFTAAgreement` TINYINT(1) NULL,
    `GCNAFTAAgreement` TINYINT(1) NULL,
    `GCLicenseExceptionSymbol` VARCHAR(255) NULL,
    `GCLicenseExportNumber` VARCHAR(255) NULL,
    `GCLicenseExpirationDate` DATETIME NULL,
    `GCECCN` VARCHAR(255) NULL,
    `GCSEDRequired` TINYINT(1) NULL,
    `GCSEDLineAmount` DECIMAL(19,4) NULL,
    `GCScheduleBCode` VARCHAR(255) NULL,
    `GCScheduleB1UOM` VARCHAR(255) NULL,
    `GCScheduleB1Quantity` INT NULL,
    `GCScheduleB2UOM` VARCHAR(255) NULL,
    `GCScheduleB2Quantity` INT NULL,
    `GCNAFTAPrefCriterion` VARCHAR(255) NULL,
    `GCNAFTAProducer` VARCHAR(255) NULL,
    `GCNAFTANetCost` DECIMAL(19,4) NULL,
    `GCProducerOfGoods` VARCHAR(255) NULL,
    `GCNetCostRVCBegDate` DATETIME NULL,
    `GCNetCostRVCEndDate` DATETIME NULL
);

CREATE TABLE `rstGlobalHazmat` (
    `ghitemlookupid` VARCHAR(255) NULL,
    `SiteName` VARCHAR(255) NULL,
    `globalhazmatid` INT AUTO_INCREMENT PRIMARY KEY,
    `GHRegulationIndicator` VARCHAR(255) NULL,
    `GHProperShippingName` VARCHAR(255) NULL,
    `GHTechnicalName` VARCHAR(255) NULL,
    `GHClassDivisionNumber` VARCHAR(255) NULL,
    `GHSubriskClass` VARCHAR(255) NULL,
    `GHUNIDNumber` VARCHAR(255) NULL,
    `GHADRItemNumber` VARCHAR(255) NULL,
    `GHQuantity` DECIMAL(19,4) NULL,
    `GHUnitOfMeasure` VARCHAR(255) NULL,
    `GHReportableQuantity` VARCHAR(255) NULL,
    `GHPackingType` VARCHAR(255) NULL,
    `GHPackingGroup` VARCHAR(255) NULL,
    `GHPackingInstructions` VARCHAR(255) NULL,
    `GHPackagingType` VARCHAR(255) NULL,
    `GHLabelsRequired` VARCHAR(255) NULL,
    `GHTransportationMode` VARCHAR(255) NULL,
    `GHHandlingInformation` VARCHAR(255) NULL,
    `GHAuthorizedContactName` VARCHAR(255) NULL,
    `GHAuthorizedContactTitle` VARCHAR(255) NULL,
    `GHEmergencyPhone` VARCHAR(255) NULL,
    `GHPlaceOfSignature` VARCHAR(255) NULL,
    `GHDGPackagesInShipment` INT NULL,
    `GHCargoAircraftOnlyFlag` TINYINT(1) NULL,
    `GHConcentrationPercent` INT NULL,
    `GHAllPackedInOneFlag` TINYINT(1) NULL,
    `GHOverpackFlag` TINYINT(1) NULL,
    `GHNumberOfOverpacks` INT NULL,
    `GHConsignOfOverpacks` VARCHAR(255) NULL,
    `GHOuterContPackingType` VARCHAR(255) NULL,
    `GHDGAuthorization` VARCHAR(255) NULL,
    `GHRARadionuclideName` VARCHAR(255) NULL,
    `GHRAActivity` DECIMAL(19,4) NULL,
    `GHRAActivityMeasurement` VARCHAR(255) NULL,
    `GHTransportIndex` DECIMAL(19,4) NULL,
    `GHSurfaceReading` VARCHAR(255) NULL,
    `GHDimUnits` VARCHAR(255) NULL,
    `GHPhysicalForm` VARCHAR(255) NULL,
    `GHChemicalFormFormula` VARCHAR(255) NULL,
    `GHRAMaterialsIndicator` VARCHAR(255) NULL,
    `GHResponsibleParty` VARCHAR(255) NULL,
    `GHInfectiousPhone` VARCHAR(255) NULL,
    `GHA81Flag` TINYINT(1) NULL,
    `GHDGPackageLength` INT NULL,
    `GHDGPackageWidth` INT NULL,
    `GHDGPackageHeight` INT NULL,
    `GHEmergencyPhoneContact` VARCHAR(255) NULL,
    `GHQValue` DECIMAL(19,4) NULL,
    `GHPackagingTypeQuantity` INT NULL,
    `GHRegulatoryQuantityCode` VARCHAR(255) NULL
);

CREATE TABLE `rstRateLog` (
    `SiteName` VARCHAR(255) NULL,
    `CarrierAbbreviation` VARCHAR(255) NULL,
    `ServiceCode` VARCHAR(255) NULL,
    `DestinationZip` VARCHAR(255) NULL,
    `DestinationCountry` VARCHAR(255) NULL,
    `PackageDescription` VARCHAR(255) NULL,
    `DateTime` DATETIME NULL,
    `Message` TEXT NULL
);

CREATE TABLE `rstRouteDhlecDistributionCenter` (
    `FacilityCode` VARCHAR(255) NULL,
    `Location` VARCHAR(255) NULL
);

CREATE TABLE `rstSearchFields` (
    `SiteName` VARCHAR(255) NULL,
    `UserDefinedName` VARCHAR(255) NULL,
    `SearchFieldName` VARCHAR(255) NULL,
    `FormName` VARCHAR(255) NULL,
    `SearchOrder` INT NULL,
    `TableName` VARCHAR(255) NULL
);

CREATE TABLE `rstServerTimezoneHistory` (
    `TimezoneID` VARCHAR(255) NULL,
    `StartDate` DATETIME NULL,
    `EndDate` DATETIME NULL
);

CREATE TABLE `rstShipmentsPageSetup` (
    `SiteName` VARCHAR(255) NULL,
    `ShipmentsPageSetupID` INT AUTO_INCREMENT PRIMARY KEY,
    `WorkstationName` VARCHAR(255) NULL,
    `Name` VARCHAR(255) NULL,
    `LockCarrierFields` TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE `rstShipmentsPageSetupFields` (
    `ShipmentsPageSetup_ID` INT NULL,
    `position` INT NULL,
    `field` VARCHAR(255) NULL,
    `label` VARCHAR(255) NULL,
    `Domain` VARCHAR(255) NULL,
    `Bold` TINYINT(1) NOT NULL DEFAULT 0,
    `Required` TINYINT(1) NOT NULL DEFAULT 0,
    `Readonly` TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE `rstStartForm` (
    `StartFormName` VARCHAR(255) NULL,
    `UserName` VARCHAR(255) NULL,
    `WorkstationName` VARCHAR(255) NULL,
    `StartFormID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstStopOrders` (
    `SiteName` VARCHAR(255) NULL,
    `AppliesToAllSites` TINYINT(1) NULL,
    `StopCondition` VARCHAR(255) NULL,
    `StopValue` VARCHAR(255) NULL,
    `StopMessage` VARCHAR(255) NULL,
    `ReleasedBy` VARCHAR(255) NULL,
    `CreatedBy` VARCHAR(255) NULL,
    `ReleasedOn` DATETIME NULL,
    `CreatedOn` DATETIME NULL,
    `IsReleased` TINYINT(1) NULL
);

CREATE TABLE `rstUserAddressBook` (
    `UserName` VARCHAR(255) NULL,
    `UABLookupID` VARCHAR(255) NULL,
    `UABHeaderID` INT NULL,
    `UserAddressBookID` INT AUTO_INCREMENT PRIMARY KEY,
    `UABShipToCustomer` VARCHAR(255) NULL,
    `UABShipToCompany` VARCHAR(255) NULL,
    `UABShipToContact` VARCHAR(255) NULL,
    `UABShipToAddress1` VARCHAR(255) NULL,
    `UABShipToAddress2` VARCHAR(255) NULL,
    `UABShipToAddress3` VARCHAR(255) NULL,
    `UABShipToCity` VARCHAR(255) NULL,
    `UABShipToState` VARCHAR(255) NULL,
    `UABShipToZip` VARCHAR(255) NULL,
    `UABShipToCountry` VARCHAR(255) NULL,
    `UABShipToPhone` VARCHAR(255) NULL,
    `UABShipToReference` VARCHAR(255) NULL,
    `UABFromCompany` VARCHAR(255) NULL,
    `UABFromContact` VARCHAR(255) NULL,
    `UABFromAddress1` VARCHAR(255) NULL,
    `UABFromCity` VARCHAR(255) NULL,
    `UABFromState` VARCHAR(255) NULL,
    `UABFromZip` VARCHAR(255) NULL,
    `UABFromPhone` VARCHAR(255) NULL,
    `UABFromReference` VARCHAR(255) NULL,
    `UABCarrier` VARCHAR(255) NULL,
    `UABShipToEmail` VARCHAR(255) NULL,
    `UABService` VARCHAR(255) NULL,
    `UABShipToIsResidential` VARCHAR(255) NULL,
    `UABSiteAccount` INT NULL,
    `UABPreferenceCode` VARCHAR(255) NULL
);

CREATE TABLE `rstUserAddressBookHeader` (
    `UABHeaderID` INT AUTO_INCREMENT PRIMARY KEY,
    `UserName` VARCHAR(255) NULL,
    `Mode` VARCHAR(255) NULL
);

CREATE TABLE `rstUserAddressBookLog` (
    `DateTime` DATETIME NULL,
    `ObjectType` VARCHAR(255) NULL,
    `ObjectName` VARCHAR(255) NULL,
    `EventType` VARCHAR(255) NULL,
    `ObjectID` VARCHAR(255) NULL,
    `UserName` VARCHAR(255) NULL,
    `DoneBy` VARCHAR(255) NULL
);

CREATE TABLE `rstUserGroups` (
    `UserGroupName` VARCHAR(255) NULL,
    `UserGroupID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `ShipmentHistorySummary` (
    `Status` VARCHAR(255) NULL,
    `SiteName` VARCHAR(255) NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL
);

CREATE TABLE `TELMELIN_DOWNLOAD_LOG` (
    `ID` INT AUTO_INCREMENT PRIMARY KEY,
    `Workstation` VARCHAR(255) NULL,
    `UserName` VARCHAR(255) NULL,
    `UserAgent` VARCHAR(255) NULL,
    `Version` VARCHAR(255) NULL,
    `LastModified` VARCHAR(255) NULL
);

CREATE TABLE `TransactionExceptionLog` (
    `SourceType` VARCHAR(255) NULL,
    `DateTimeOccured` DATETIME NULL,
    `SourceMethod` VARCHAR(255) NULL,
    `Strength` VARCHAR(255) NULL,
    `ErrorRef1` VARCHAR(255) NULL,
    `ErrorRef2` VARCHAR(255) NULL,
    `ErrorMessage` VARCHAR(255) NULL,
    `StackTraceMin` VARCHAR(255) NULL
);

-- The rows of a batch shipping import (009's BatchShipping), one a package, written and read only through the
-- batch procedures (pelreto_ImportBatchOrderDataFormat01, pelreto_SelectBatchOrderDataFormat01, ...); the
-- columns are those of the import sheet (BatchShippingImportDataTables).
CREATE TABLE `rstBatchOrderData` (
    `BatchOrderDataID` INT AUTO_INCREMENT PRIMARY KEY,
    `pos` INT NULL,
    `BatchID` INT NULL,
    `AssignedServiceCode` VARCHAR(255) NULL,
    `Rate` VARCHAR(255) NULL,
    `TrackingNumber` VARCHAR(255) NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `RequestedService` TEXT NULL,
    `ShipToCustomer` TEXT NULL,
    `ShipToCompany` TEXT NULL,
    `ShipToContact` TEXT NULL,
    `ShipToAddress1` TEXT NULL,
    `ShipToAddress2` TEXT NULL,
    `ShipToAddress3` TEXT NULL,
    `ShipToCity` TEXT NULL,
    `ShipToState` TEXT NULL,
    `ShipToZip` TEXT NULL,
    `ShipToCountry` TEXT NULL,
    `ShipToPhone` TEXT NULL,
    `ShipToEmail` TEXT NULL,
    `ShipToIsResidential` TEXT NULL,
    `ShipToReference` TEXT NULL,
    `PreferenceCode` TEXT NULL,
    `BillingType` TEXT NULL,
    `BillingAccount` TEXT NULL,
    `PackageWeight` TEXT NULL,
    `PackageLength` TEXT NULL,
    `PackageWidth` TEXT NULL,
    `PackageHeight` TEXT NULL,
    `ShipDate` TEXT NULL,
    `InhandDate` TEXT NULL,
    `DeclaredValue` TEXT NULL,
    `SignatureOption` TEXT NULL,
    `FromCompany` TEXT NULL,
    `FromContact` TEXT NULL,
    `FromAddress1` TEXT NULL,
    `FromAddress2` TEXT NULL,
    `FromAddress3` TEXT NULL,
    `FromCity` TEXT NULL,
    `FromState` TEXT NULL,
    `FromZip` TEXT NULL,
    `FromPhone` TEXT NULL,
    `FromReference` TEXT NULL,
    `FromEmail` TEXT NULL,
    `BillToCompany` TEXT NULL,
    `BillToContact` TEXT NULL,
    `BillToCustomer` TEXT NULL,
    `BillToAddressLine1` TEXT NULL,
    `BillToAddressLine2` TEXT NULL,
    `BillToAddressLine3` TEXT NULL,
    `BillToCity` TEXT NULL,
    `BillToState` TEXT NULL,
    `BillToZip` TEXT NULL,
    `BillToPhone` TEXT NULL,
    `BillToEmail` TEXT NULL,
    `BillToCountry` TEXT NULL,
    `InternationalReasonForExport` TEXT NULL,
    `InternationalDescriptionOfGoods` TEXT NULL,
    `DestinationControlStatement` TEXT NULL,
    `AESExemptionOrNumber` TEXT NULL,
    `PartNumber` TEXT NULL,
    `CommodityDescription` TEXT NULL,
    `CommodityQuantity` TEXT NULL,
    `CommodityValue` TEXT NULL,
    `CommodityWeight` TEXT NULL,
    `HSTarifCode` TEXT NULL,
    `CommodityCountryOfOrigin` TEXT NULL,
    `DryIce` TEXT NULL,
    `DryIceWeight` TEXT NULL,
    `DryIceWeightUOM` TEXT NULL,
    `ReferenceP1` TEXT NULL,
    `ReferenceP2` TEXT NULL,
    `ReferenceS1` TEXT NULL,
    `ReferenceS2` TEXT NULL,
    `ReferenceS3` TEXT NULL,
    `ReferenceS4` TEXT NULL,
    `ProductCode` TEXT NULL,
    KEY IX_rstBatchOrderData_Batch (BatchID, OrderNumber, ShipmentNumber, PackageNumber)
);

-- One row a package shipped, kept for an order host when host messages are on (009's RecordPackage through
-- pelreto_RecordPackageSummary).
CREATE TABLE `rstPackageSummary` (
    `PackageSummaryID` INT AUTO_INCREMENT PRIMARY KEY,
    `SiteName` VARCHAR(255) NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `TotalPackages` INT NULL,
    `TrackingNumber` VARCHAR(255) NULL,
    `ShipWeight` DECIMAL(19,4) NULL,
    `ShipTimestamp` BIGINT NULL,
    `FreightOutPub` DECIMAL(19,4) NULL,
    `FreightOutNeg` DECIMAL(19,4) NULL,
    `ReferenceP1` VARCHAR(255) NULL,
    `ReferenceP2` VARCHAR(255) NULL,
    `ShippedBy` VARCHAR(255) NULL,
    `ShippedAt` VARCHAR(255) NULL,
    `Height` DECIMAL(19,4) NULL,
    `Width` DECIMAL(19,4) NULL,
    `Length` DECIMAL(19,4) NULL,
    `RecordedAt` DATETIME NULL
);
