-- Tables of 001 (WeltaZo, the core): sites, users, workstations, carriers, services, accounts, orders, shipments,
-- packages, rates, zones, routes, closing and documents, and each carrier's account table.
-- Columns are those the code reads and writes; a table's own ID column is its identity.

CREATE TABLE `CarrierDocuments` (
    `CarrierAbbreviation` VARCHAR(255) NULL,
    `Subject` VARCHAR(255) NULL,
    `Name` VARCHAR(255) NULL,
    `Document` LONGBLOB NULL,
    `DocumentType` VARCHAR(255) NULL,
    `Modified` DATETIME NULL,
    `Expiration` VARCHAR(255) NULL
);

CREATE TABLE `ClosingDocument` (
    `SiteName` VARCHAR(255) NULL,
    `ExpiresAt` DATETIME NULL,
    `AccountNumber` VARCHAR(255) NULL,
    `ClosingDocumentId` INT AUTO_INCREMENT PRIMARY KEY,
    `CloseNumber` VARCHAR(255) NULL,
    `ClosingDocumentTypeId` INT NULL,
    `Name` VARCHAR(255) NULL,
    `Data` LONGBLOB NULL
);

CREATE TABLE `ClosingDocumentType` (
    `DocumentType` VARCHAR(255) NULL,
    `ContentType` VARCHAR(255) NULL,
    `ClosingDocumentTypeId` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `DALSALOR_MAILBOX_SHIPPER` (
    `Prop_Name` VARCHAR(255) NULL,
    `PROP_VALUE` VARCHAR(255) NULL,
    `SHIPPER_NUM` VARCHAR(255) NULL
);

CREATE TABLE `DALSALOR_MAILBOX_SYSTEM` (
    `Prop_Name` VARCHAR(255) NULL,
    `PROP_VALUE` VARCHAR(255) NULL
);

CREATE TABLE `DALSALOR_SEQUENCE_SHIPPER` (
    `SHIPPER_NUM` VARCHAR(255) NULL,
    `SEQ_NAME` VARCHAR(255) NULL,
    `SEQ_VALUE` VARCHAR(255) NULL
);

CREATE TABLE `DALSALOR_SEQUENCE_SYSTEM` (
    `SEQ_NAME` VARCHAR(255) NULL,
    `SEQ_VALUE` VARCHAR(255) NULL
);

CREATE TABLE `FreightLtlDocument` (
    `SiteName` VARCHAR(255) NULL,
    `ExpiresAt` DATETIME NULL,
    `FreightLtlDocumentId` INT AUTO_INCREMENT PRIMARY KEY,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `ShippingDocumentTypeId` INT NULL,
    `Data` LONGBLOB NULL
);

CREATE TABLE `MultiPartShippingDocument` (
    `SiteName` VARCHAR(255) NULL,
    `ExpiresAt` DATETIME NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `MultiPartShippingDocumentId` INT AUTO_INCREMENT PRIMARY KEY,
    `ShipmentNumber` VARCHAR(255) NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `ShippingDocumentTypeId` INT NULL,
    `DocumentIndex` INT NULL,
    `Data` LONGBLOB NULL
);

CREATE TABLE `PosRateExtension` (
    `Data` LONGBLOB NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL
);

CREATE TABLE `rstAdminHistory` (
    `ObjectType` VARCHAR(255) NULL,
    `DateTime` DATETIME NULL,
    `EventType` VARCHAR(255) NULL,
    `SiteName` VARCHAR(255) NULL,
    `ObjectName` VARCHAR(255) NULL,
    `ObjectID` VARCHAR(255) NULL,
    `UserName` VARCHAR(255) NULL
);

CREATE TABLE `rstAdminHistoryEventTypes` (
    `HistoryEventType` VARCHAR(255) NULL
);

CREATE TABLE `rstAdminHistoryObjectTypes` (
    `HistoryObjectType` VARCHAR(255) NULL,
    `HistoryID` INT NULL
);

CREATE TABLE `rstAPITokens` (
    `MerchantToken` VARCHAR(255) NULL,
    `Carrier` VARCHAR(255) NULL,
    `MerchantTokenExpiresAt` BIGINT NULL,
    `Mode` VARCHAR(255) NULL,
    `RefreshToken` VARCHAR(255) NULL,
    `RefreshTokenExpiresAt` BIGINT NULL
);

CREATE TABLE `rstAreaSurcharge` (
    `ShipToZip` VARCHAR(255) NULL,
    `CarrierService_Id` INT NULL,
    `EffectiveDateEnd` VARCHAR(255) NULL
);

CREATE TABLE `rstCarrierLog` (
    `SiteAccount_Id` INT NULL,
    `LogDateTime` DATETIME NULL,
    `CloseNumber` VARCHAR(255) NULL,
    `EventDesc` VARCHAR(255) NULL,
    `Status` VARCHAR(255) NULL,
    `ErrorNumber` INT NULL,
    `ErrorDesc` VARCHAR(255) NULL
);

CREATE TABLE `rstCarrierServices` (
    `Carrier_ID` INT NULL,
    `ServiceCode` VARCHAR(255) NULL,
    `ServiceName` VARCHAR(255) NULL,
    `CarrierServiceID` INT AUTO_INCREMENT PRIMARY KEY,
    `ServiceIndicator` VARCHAR(255) NULL,
    `ServiceLevel` INT NULL,
    `ServiceTypeCode` VARCHAR(255) NULL,
    `ServiceType` VARCHAR(255) NULL,
    `ExpirationDate` DATETIME NULL,
    `EffectiveDate` DATETIME NULL,
    `DefCwtMinShipmentWeight` DECIMAL(19,4) NULL,
    `DefCwtMinPackageWeight` DECIMAL(19,4) NULL,
    `DimWeightFactor` INT NULL,
    `DimWeightExpr` VARCHAR(255) NULL,
    `MaxWeight` DECIMAL(19,4) NULL,
    `MaxLength` INT NULL,
    `MaxWidth` INT NULL,
    `MaxHeight` INT NULL,
    `MaxLengthGirth` INT NULL,
    `DimMinVolume` INT NULL,
    `DimMinWeight` INT NULL,
    `DefCwtMinShipmentRate` DECIMAL(19,4) NULL,
    `DefCwtMaxShipmentWeight` DECIMAL(19,4) NULL,
    `DefCwtMinPackageRate` DECIMAL(19,4) NULL,
    `DefCwtWeightFactor` INT NULL,
    `CwtAvailable` TINYINT(1) NULL
);

CREATE TABLE `rstCarrierServicesSpecialServices` (
    `ShipmentPackageFlag` VARCHAR(255) NULL,
    `CarrierServiceSpecialServiceID` INT AUTO_INCREMENT PRIMARY KEY,
    `SpecialService_ID` INT NULL,
    `CarrierService_ID` INT NULL
);

CREATE TABLE `rstCloseAccountSubset` (
    `AccountNumber` VARCHAR(255) NULL,
    `SiteId` VARCHAR(255) NULL,
    `SubsetID` INT NULL,
    `SiteAccountID` INT NULL,
    `TrackingNumber` VARCHAR(255) NULL
);

CREATE TABLE `rstCloseAccountSubsetLog` (
    `SubsetID` INT AUTO_INCREMENT PRIMARY KEY,
    `SubsetStatus` VARCHAR(255) NULL,
    `RequestDate` DATETIME NULL,
    `SiteName` VARCHAR(255) NULL,
    `CarrierAbbreviation` VARCHAR(255) NULL,
    `SubsetType` VARCHAR(255) NULL,
    `SubsetValue` VARCHAR(255) NULL,
    `CloseReference1` VARCHAR(255) NULL,
    `CloseReference2` VARCHAR(255) NULL
);

CREATE TABLE `rstCloseSummary` (
    `SiteName` VARCHAR(255) NULL,
    `CloseReference1` VARCHAR(255) NULL,
    `CloseDateTime` DATETIME NULL,
    `CloseNumber` VARCHAR(255) NULL,
    `CarrierAbbreviation` VARCHAR(255) NULL,
    `AccountNumber` VARCHAR(255) NULL,
    `PackageCount` INT NULL,
    `CloseReference2` VARCHAR(255) NULL,
    `LastPackageDateTime` DATETIME NULL,
    `IsTransmitted` TINYINT(1) NULL,
    `InvoiceNumber` VARCHAR(255) NULL
);

CREATE TABLE `rstCompany` (
    `CompanyAlias` VARCHAR(255) NULL,
    `CompanyName` VARCHAR(255) NULL,
    `CompanyID` INT AUTO_INCREMENT PRIMARY KEY,
    `CompanyContact` VARCHAR(255) NULL,
    `CompanyAddress1` VARCHAR(255) NULL,
    `CompanyAddress2` VARCHAR(255) NULL,
    `CompanyAddress3` VARCHAR(255) NULL,
    `CompanyCity` VARCHAR(255) NULL,
    `CompanyState` VARCHAR(255) NULL,
    `CompanyZip` VARCHAR(255) NULL,
    `CompanyPhone` VARCHAR(255) NULL,
    `CompanyCountry_ID` INT NULL,
    `CompanyFax` VARCHAR(255) NULL,
    `CompanyEmail` VARCHAR(255) NULL
);

CREATE TABLE `rstCompanyCarriers` (
    `Active` TINYINT(1) NULL,
    `Carrier_Id` INT NULL,
    `CompanyCarrierId` INT AUTO_INCREMENT PRIMARY KEY,
    `Company_Id` INT NULL
);

CREATE TABLE `rstCompanyServices` (
    `CompanyServiceCode` VARCHAR(255) NULL,
    `Active` TINYINT(1) NULL,
    `Company_Id` INT NULL,
    `CompanyServiceId` INT AUTO_INCREMENT PRIMARY KEY,
    `Description` VARCHAR(255) NULL,
    `CompanyCarrier_ID` INT NULL,
    `CarrierService_ID` INT NULL
);

CREATE TABLE `rstCompanySpecialServices` (
    `Active` TINYINT(1) NULL,
    `CarrierServiceSpecialService_Id` INT NULL,
    `CompanyService_ID` INT NULL,
    `CompanySpecialServiceId` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstCorpRates` (
    `ShipWeight` DECIMAL(19,4) NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL,
    `CarrierService_id` INT NULL,
    `Zone_Id` INT NULL,
    `RateGroup_Id` INT NULL,
    `Residential` TINYINT(1) NOT NULL DEFAULT 0,
    `CorpRate` DECIMAL(19,4) NULL
);

CREATE TABLE `rstCountries` (
    `CountryName` VARCHAR(255) NULL,
    `CountryId` INT AUTO_INCREMENT PRIMARY KEY,
    `IsoAlpha2` VARCHAR(255) NULL,
    `IsoAlpha3` VARCHAR(255) NULL,
    `IsoNumeric3` VARCHAR(255) NULL,
    `StateCode` VARCHAR(255) NULL,
    `EIN` VARCHAR(255) NULL,
    `DALSALORCountry_ID` INT NULL,
    `LogRateHistory` TINYINT(1) NULL,
    `OriginCountry_Id` INT NULL
);

CREATE TABLE `rstCustomerPreference` (
    `PreferenceCode` VARCHAR(255) NULL,
    `ShippingMethodSpecified` TINYINT(1) NULL,
    `Site_Id` INT NULL,
    `FromAddressSpecified` TINYINT(1) NULL,
    `BillingOptionsSpecified` TINYINT(1) NULL,
    `BillingAddressSpecified` TINYINT(1) NULL,
    `NotificationEmailsSpecified` TINYINT(1) NULL,
    `PreferenceDesc` VARCHAR(255) NULL,
    `SiteService_Id` INT NULL,
    `SiteServiceCode` VARCHAR(255) NULL,
    `CarrierAbbreviationOrRateShop` VARCHAR(255) NULL,
    `BillingAccount` VARCHAR(255) NULL,
    `BillingType` VARCHAR(255) NULL,
    `BillingCompany` VARCHAR(255) NULL,
    `BillingAddress1` VARCHAR(255) NULL,
    `BillingAddress2` VARCHAR(255) NULL,
    `BillingCity` VARCHAR(255) NULL,
    `BillingState` VARCHAR(255) NULL,
    `BillingZip` VARCHAR(255) NULL,
    `BillingCountryName` VARCHAR(255) NULL,
    `BillingPhone` VARCHAR(255) NULL,
    `ShipFromCompany` VARCHAR(255) NULL,
    `ShipFromContact` VARCHAR(255) NULL,
    `ShipFromAddress1` VARCHAR(255) NULL,
    `ShipFromAddress2` VARCHAR(255) NULL,
    `ShipFromCity` VARCHAR(255) NULL,
    `ShipFromState` VARCHAR(255) NULL,
    `ShipFromZip` VARCHAR(255) NULL,
    `ShipFromCountryName` VARCHAR(255) NULL,
    `ShipFromPhone` VARCHAR(255) NULL,
    `NotificationEmails` TEXT NULL
);

CREATE TABLE `rstCWTCorpRates` (
    `OriginCountry_Id` INT NULL,
    `CWTCorpRate` DECIMAL(19,4) NULL,
    `ShipWeightFrom` INT NULL,
    `ShipWeightTo` VARCHAR(255) NULL,
    `Zone_ID` INT NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL,
    `CarrierService_ID` INT NULL,
    `RateGroup_Id` INT NULL,
    `Tier` VARCHAR(255) NULL,
    `MinimumCharge` DECIMAL(19,4) NULL,
    `PackageAverageWeight` INT NULL
);

CREATE TABLE `rstCwtNegRates` (
    `CWTNegRate` DECIMAL(19,4) NULL,
    `MinimumCharge` DECIMAL(19,4) NULL,
    `ShipWeightFrom` INT NULL,
    `PackageAverageWeight` INT NULL,
    `Tier` VARCHAR(255) NULL,
    `ShipWeightTo` VARCHAR(255) NULL,
    `CarrierService_ID` INT NULL,
    `SiteAccount_ID` INT NULL,
    `Zone_id` INT NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL,
    `RateGroup_ID` INT NULL
);

CREATE TABLE `rstCwtPubRates` (
    `IsoAlpha2` VARCHAR(255) NULL,
    `IsoAlpha3` VARCHAR(255) NULL,
    `CWTPubRate` DECIMAL(19,4) NULL,
    `IsoNumeric3` VARCHAR(255) NULL,
    `ShipWeightFrom` INT NULL,
    `MinimumCharge` DECIMAL(19,4) NULL,
    `ShipWeightTo` VARCHAR(255) NULL,
    `PackageAverageWeight` INT NULL,
    `Zone_ID` INT NULL,
    `Tier` VARCHAR(255) NULL,
    `EffectiveDate` DATETIME NULL,
    `CarrierService_ID` INT NULL,
    `ExpirationDate` DATETIME NULL,
    `RateGroup_ID` INT NULL
);

CREATE TABLE `rstErrorLog` (
    `ErrorDate` DATETIME NULL,
    `ErrorMessage` VARCHAR(1500) NULL,
    `ErrorSource` VARCHAR(255) NULL,
    `ErrorTime` DATETIME NULL,
    `SiteName` VARCHAR(255) NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `ErrorDescription` VARCHAR(255) NULL,
    `Workstation` VARCHAR(255) NULL,
    `ErrorNumber` VARCHAR(255) NULL
);

CREATE TABLE `rstFreightPubRates` (
    `FreightClass` VARCHAR(255) NULL,
    `FreightCompany` VARCHAR(255) NULL,
    `FreightPubRate` DECIMAL(19,4) NULL,
    `ShipToZipStart` VARCHAR(255) NULL,
    `MinimumCharge` DECIMAL(19,4) NULL,
    `ShipToZipEnd` VARCHAR(255) NULL,
    `OriginCountry_ID` INT NULL,
    `ExpirationDate` DATETIME NULL,
    `OriginZipStart` VARCHAR(255) NULL,
    `EffectiveDate` DATETIME NULL,
    `OriginZipEnd` VARCHAR(255) NULL,
    `ShipWeightFrom` INT NULL,
    `ShipWeightTo` VARCHAR(255) NULL
);

CREATE TABLE `rstNegRates` (
    `ShipWeight` DECIMAL(19,4) NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL,
    `CarrierService_id` INT NULL,
    `SiteAccount_ID` INT NULL,
    `Zone_Id` INT NULL,
    `RateGroup_Id` INT NULL,
    `Residential` TINYINT(1) NOT NULL DEFAULT 0,
    `NegRate` DECIMAL(19,4) NULL
);

CREATE TABLE `rstOrders` (
    `Site_ID` INT NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `OrderId` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstPackageCommodities` (
    `PartNumber` VARCHAR(255) NULL,
    `Package_Id` INT NULL,
    `PackageCommodityID` INT AUTO_INCREMENT PRIMARY KEY,
    `InvoiceLineNumber` VARCHAR(255) NULL,
    `CommodityDesc` VARCHAR(255) NULL,
    `CommodityQuantity` DECIMAL(19,4) NULL,
    `CommodityUOM` VARCHAR(255) NULL,
    `CommodityWeight` DECIMAL(19,4) NULL,
    `CommodityValue` DECIMAL(19,4) NULL,
    `CommodityRemarks` VARCHAR(255) NULL,
    `CommodityCurrencyType` VARCHAR(255) NULL,
    `CommodityCONumber` VARCHAR(255) NULL,
    `CommodityCOType` VARCHAR(255) NULL,
    `MfrCountry` VARCHAR(255) NULL,
    `HarmonizedCode` VARCHAR(255) NULL,
    `MarksAndNumbers` VARCHAR(255) NULL,
    `EECAgreement` VARCHAR(255) NULL,
    `EFTAAgreement` VARCHAR(255) NULL,
    `NAFTAAgreement` VARCHAR(255) NULL,
    `LicenseExceptionSymbol` VARCHAR(255) NULL,
    `LicenseExportNumber` VARCHAR(255) NULL,
    `LicenseExpirationDate` VARCHAR(255) NULL,
    `ECCN` VARCHAR(255) NULL,
    `SEDRequired` VARCHAR(255) NULL,
    `SEDLineAmount` DECIMAL(19,4) NULL,
    `ScheduleBCode` VARCHAR(255) NULL,
    `ScheduleB1UOM` VARCHAR(255) NULL,
    `ScheduleB1Quantity` DECIMAL(19,4) NULL,
    `ScheduleB2UOM` VARCHAR(255) NULL,
    `ScheduleB2Quantity` DECIMAL(19,4) NULL,
    `NAFTAPrefCriterion` VARCHAR(255) NULL,
    `NAFTAProducer` VARCHAR(255) NULL,
    `NAFTANetCost` VARCHAR(255) NULL,
    `PreferenceCriterionCode` VARCHAR(255) NULL,
    `ProducerOfGoodsCode` VARCHAR(255) NULL,
    `NetCostCode` VARCHAR(255) NULL,
    `NetCostRVCBegDate` VARCHAR(255) NULL,
    `NetCostRVCEndDate` VARCHAR(255) NULL,
    `MultipleCountriesInd` VARCHAR(255) NULL,
    `SalesOrderNumber` VARCHAR(255) NULL,
    `SalesOrderQty` DECIMAL(19,4) NULL
);

CREATE TABLE `rstPackageDeleteLog` (
    `PackageDeleteLogID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstPackageHazmat` (
    `Package_ID` INT NULL,
    `ProperShippingName` VARCHAR(255) NULL,
    `RegulationIndicator` VARCHAR(255) NULL,
    `TechnicalName` VARCHAR(255) NULL,
    `ClassDivisionNumber` VARCHAR(255) NULL,
    `SubriskClass` VARCHAR(255) NULL,
    `UNIDNumber` VARCHAR(255) NULL,
    `ADRItemNumber` VARCHAR(255) NULL,
    `Quantity` INT NULL,
    `UnitOfMeasure` VARCHAR(255) NULL,
    `ReportableQuantity` VARCHAR(255) NULL,
    `PackingType` VARCHAR(255) NULL,
    `PackingGroup` VARCHAR(255) NULL,
    `PackingInstructions` VARCHAR(255) NULL,
    `PackagingType` VARCHAR(255) NULL,
    `LabelsRequired` VARCHAR(255) NULL,
    `TransportationMode` VARCHAR(255) NULL,
    `HandlingInformation` VARCHAR(255) NULL,
    `AuthorizedContactName` VARCHAR(255) NULL,
    `AuthorizedContactTitle` VARCHAR(255) NULL,
    `EmergencyPhone` VARCHAR(255) NULL,
    `PlaceOfSignature` VARCHAR(255) NULL,
    `DGPackagesInShipment` INT NULL,
    `CargoAircraftOnlyFlag` TINYINT(1) NULL,
    `ConcentrationPercent` INT NULL,
    `AllPackedInOneFlag` TINYINT(1) NULL,
    `OverpackFlag` TINYINT(1) NULL,
    `NumberOfOverpacks` INT NULL,
    `ConsignOfOverpacks` VARCHAR(255) NULL,
    `OuterContPackingType` VARCHAR(255) NULL,
    `DGAuthorization` VARCHAR(255) NULL,
    `RARadionuclideName` VARCHAR(255) NULL,
    `RAActivity` VARCHAR(255) NULL,
    `RAActivityMeasurement` VARCHAR(255) NULL,
    `TransportIndex` VARCHAR(255) NULL,
    `SurfaceReading` VARCHAR(255) NULL,
    `DimUnits` VARCHAR(255) NULL,
    `PhysicalForm` VARCHAR(255) NULL,
    `ChemicalFormFormula` VARCHAR(255) NULL,
    `RAMaterialsIndicator` VARCHAR(255) NULL,
    `ResponsibleParty` VARCHAR(255) NULL,
    `InfectiousPhone` VARCHAR(255) NULL,
    `A81Flag` TINYINT(1) NULL,
    `DGPackageLength` INT NULL,
    `DGPackageWidth` INT NULL,
    `DGPackageHeight` INT NULL,
    `EmergencyPhoneContact` VARCHAR(255) NULL,
    `QValue` VARCHAR(255) NULL,
    `PackagingTypeQuantity` INT NULL,
    `RegulatoryQuantityCode` VARCHAR(255) NULL
);

CREATE TABLE `rstPackages` (
    `PackageHandlingCharge` DECIMAL(19,4) NULL,
    `STATUS` VARCHAR(255) NULL,
    `AltShipPubRate` DECIMAL(19,4) NULL,
    `ShipPubRate` DECIMAL(19,4) NULL,
    `ReservedField1` VARCHAR(255) NULL,
    `TrackingNumber` VARCHAR(255) NULL,
    `PkgSSPubRate` VARCHAR(255) NULL,
    `Shipment_Id` INT NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `PackageID` INT AUTO_INCREMENT PRIMARY KEY,
    `AltShipNegRate` DECIMAL(19,4) NULL,
    `ShipNegRate` DECIMAL(19,4) NULL,
    `LastUpdateDateTime` DATETIME NULL,
    `ShipDateTime` DATETIME NULL,
    `ShipWeight` DECIMAL(19,4) NULL,
    `ReturnTrackingNumber` VARCHAR(255) NULL,
    `ReservedField2` VARCHAR(255) NULL,
    `VoidNumber` INT NULL,
    `ReferenceP1` VARCHAR(255) NULL,
    `PkgSSNegRate` VARCHAR(255) NULL,
    `DeliveryDateTime` DATETIME NULL,
    `InvoiceNumber` VARCHAR(255) NULL,
    `CloseNumber` VARCHAR(255) NULL,
    `ActualWeight` DECIMAL(19,4) NULL,
    `OversizeCode` VARCHAR(255) NULL,
    `CloseDateTime` DATETIME NULL,
    `Length` DECIMAL(19,4) NULL,
    `DimWeight` DECIMAL(19,4) NULL,
    `Width` DECIMAL(19,4) NULL,
    `DimWeightFactor` INT NULL,
    `Height` DECIMAL(19,4) NULL,
    `ShippingDay_ID` INT NULL,
    `ReferenceP2` VARCHAR(255) NULL,
    `Picker` VARCHAR(255) NULL,
    `LoadId` VARCHAR(255) NULL,
    `Packer` VARCHAR(255) NULL,
    `BOLNumber` VARCHAR(255) NULL,
    `ShippingUnits` VARCHAR(255) NULL,
    `CreationDateTime` DATETIME NULL,
    `ShippingUnitsUOM` VARCHAR(255) NULL,
    `FreightClass` VARCHAR(255) NULL,
    `DimUOM` VARCHAR(255) NULL,
    `WeightUOM` VARCHAR(255) NULL,
    `Shipper` VARCHAR(255) NULL
);

CREATE TABLE `rstPackageSpecialServices` (
    `ssAmount` DECIMAL(19,4) NULL,
    `Shipment_ID` INT NULL,
    `SSPubCharge` DECIMAL(19,4) NULL,
    `SSNegCharge` DECIMAL(19,4) NULL,
    `PackageSpecialServiceId` INT AUTO_INCREMENT PRIMARY KEY,
    `Package_id` INT NULL,
    `SSValue1` VARCHAR(255) NULL,
    `SpecialService_Id` INT NULL,
    `SpecialServiceType_Id` INT NULL,
    `SSValue2` VARCHAR(255) NULL,
    `SSValue3` VARCHAR(255) NULL,
    `CarrierService_Id` INT NULL
);

CREATE TABLE `rstPeripheralProfilePeripherals` (
    `PeripheralProfile_ID` INT NULL,
    `Peripheral_Id` INT NULL,
    `ConnectMode` VARCHAR(255) NULL
);

CREATE TABLE `rstPeripheralProfiles` (
    `PeripheralProfileName` VARCHAR(255) NULL,
    `PeripheralProfileDesc` VARCHAR(255) NULL,
    `PeripheralProfileId` INT AUTO_INCREMENT PRIMARY KEY,
    `Port` VARCHAR(255) NULL,
    `BitRate` INT NULL,
    `Parity` VARCHAR(255) NULL,
    `DataBits` INT NULL,
    `StopBits` DECIMAL(19,4) NULL,
    `FlowControl` VARCHAR(255) NULL,
    `WindowsDeviceName` VARCHAR(255) NULL,
    `CmdPrefix` VARCHAR(255) NULL,
    `Cmd` VARCHAR(255) NULL,
    `CmdSuffix` VARCHAR(255) NULL,
    `VendorID` VARCHAR(255) NULL,
    `ProductID` VARCHAR(255) NULL
);

CREATE TABLE `rstPeripherals` (
    `PeripheralName` VARCHAR(255) NULL,
    `PeripheralType` VARCHAR(255) NULL,
    `Manufacturer` VARCHAR(255) NULL,
    `PeripheralId` INT AUTO_INCREMENT PRIMARY KEY,
    `ModelNumber` VARCHAR(255) NULL
);

CREATE TABLE `rstPubRates` (
    `ShipWeight` DECIMAL(19,4) NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL,
    `CarrierService_id` INT NULL,
    `Zone_Id` INT NULL,
    `RateGroup_Id` INT NULL,
    `PubRate` DECIMAL(19,4) NULL
);

CREATE TABLE `rstRateGroups` (
    `IsoAlpha2` VARCHAR(255) NULL,
    `RateGroupID` INT AUTO_INCREMENT PRIMARY KEY,
    `Carrier_Id` INT NULL,
    `RatingType` VARCHAR(255) NULL,
    `OriginCountry_ID` INT NULL,
    `ShipToCountry_ID` INT NULL
);

CREATE TABLE `rstRateShopGroups` (
    `GroupName` VARCHAR(255) NULL,
    `Site_Id` INT NULL,
    `Active` TINYINT(1) NULL,
    `RateShopGroupId` INT AUTO_INCREMENT PRIMARY KEY,
    `Description` VARCHAR(255) NULL
);

CREATE TABLE `rstRateShopGroupServices` (
    `RateShopGroup_ID` INT NULL,
    `RateShopGroupServiceID` INT AUTO_INCREMENT PRIMARY KEY,
    `SiteService_ID` INT NULL,
    `SiteAccount_ID` INT NULL
);

CREATE TABLE `rstReportSettings` (
    `ReportSettingsId` INT NULL,
    `ReportName` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteDALSALOR` (
    `VersionControl` VARCHAR(255) NULL,
    `BeginZip` VARCHAR(255) NULL,
    `EffectiveDate` DATETIME NULL,
    `EndZip` VARCHAR(255) NULL,
    `ExpirationDate` DATETIME NULL,
    `DALSALORRouteCode` VARCHAR(255) NULL,
    `ShipToCountry_ID` INT NULL
);

CREATE TABLE `rstRouteDALSALORAirCommit` (
    `BeginZip` VARCHAR(255) NULL,
    `EndZip` VARCHAR(255) NULL,
    `City` VARCHAR(255) NULL,
    `CommitTime` VARCHAR(255) NULL,
    `SatCommitTime` VARCHAR(255) NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL,
    `CarrierService_Id` INT NULL
);

CREATE TABLE `rstRouteDalsalorCIR` (
    `DestinationCountry` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteDALSALORCountriesPostcode` (
    `AddressFormat` VARCHAR(255) NULL,
    `PostCodeFormat` VARCHAR(255) NULL,
    `PostCodeMinLength` INT NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL
);

CREATE TABLE `rstRouteDalsalorDDO` (
    `DestinationCode` VARCHAR(255) NULL,
    `DirectDeliveryOnly` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteDalsalorFMD` (
    `ConsigneeZIPCode` VARCHAR(255) NULL,
    `SourceKey` VARCHAR(255) NULL,
    `PostOfficeFacilityType` VARCHAR(255) NULL,
    `PostOfficeAddress` VARCHAR(255) NULL,
    `PostOfficeCity` VARCHAR(255) NULL,
    `PostOfficeState` VARCHAR(255) NULL,
    `PostOfficeZIPCode` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteDalsalorPID` (
    `OriginCode` VARCHAR(255) NULL,
    `DestinationCode` VARCHAR(255) NULL,
    `CommercialInvoice` VARCHAR(255) NULL,
    `NaftaCO` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteDalsalorPSSDate` (
    `RouteDalsalorPSSDateID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstRouteDalsalorPSSRate` (
    `RouteDalsalorPSSRateID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstRouteDalsalorVciThreshold` (
    `RouteDalsalorVciThresholdID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstRouteDalsalorVciType` (
    `RouteDalsalorVciTypeID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstRouteDalsalorWWVAcc` (
    `GPN_XPT_CNY_CD` VARCHAR(255) NULL,
    `GPN_IPT_CNY_CD` VARCHAR(255) NULL,
    `SPM_LIN_CD` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteDalsalorWWVBaseService` (
    `OriginCountry` VARCHAR(255) NULL,
    `OriginPostalLow` VARCHAR(255) NULL,
    `OriginPostalHigh` VARCHAR(255) NULL,
    `OriginCityName` VARCHAR(255) NULL,
    `DestinationCountry` VARCHAR(255) NULL,
    `DestinationPostalLow` VARCHAR(255) NULL,
    `DestinationCityName` VARCHAR(255) NULL,
    `DestinationPostalHigh` VARCHAR(255) NULL,
    `ServiceCode` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteDalsalorWWVBill` (
    `GPN_XPT_CNY_CD` VARCHAR(255) NULL,
    `GPN_IPT_CNY_CD` VARCHAR(255) NULL,
    `BIL_TER_TYPE_CD` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteDalsalorWWVBillTerm` (
    `RouteDalsalorWWVBillTermID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstRouteDalsalorWWVCommit` (
    `RouteDalsalorWWVCommitID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstRouteDalsalorWWVPkg` (
    `RouteDalsalorWWVPkgID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstRouteDalsalorWWVSrv` (
    `GPN_XPT_CNY_CD` VARCHAR(255) NULL,
    `GPN_IPT_CNY_CD` VARCHAR(255) NULL,
    `SVC_TYPE_CD` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteDalsalorWWVSrvCode` (
    `DALSALORServiceType` VARCHAR(255) NULL,
    `IsDutyAssessable` TINYINT(1) NULL,
    `ServiceCode` VARCHAR(255) NULL,
    `Origin` VARCHAR(255) NULL,
    `Movement` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteFdxETD` (
    `IsoAlpha2` VARCHAR(255) NULL,
    `Destination` VARCHAR(255) NULL
);

CREATE TABLE `rstRouteGso` (
    `Zone` INT NULL,
    `Transit` VARCHAR(255) NULL,
    `RouteCode` VARCHAR(255) NULL,
    `OriginZip` VARCHAR(255) NULL,
    `DeliveryZip` VARCHAR(255) NULL
);

CREATE TABLE `rstRoutePIT` (
    `RouteCode` VARCHAR(255) NULL,
    `BeginZip` VARCHAR(255) NULL,
    `EndZip` VARCHAR(255) NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL
);

CREATE TABLE `rstRoutePmd` (
    `ServiceTypeCode` VARCHAR(255) NULL,
    `ZipCode` VARCHAR(255) NULL,
    `CityName` VARCHAR(255) NULL,
    `SortCode` VARCHAR(255) NULL,
    `SaturdayDelivery` INT NULL,
    `ExtendedArea` INT NULL
);

CREATE TABLE `rstRoutes` (
    `RouteCode` VARCHAR(255) NULL,
    `CarrierService_ID` INT NULL,
    `SaturdayDelivery` INT NULL,
    `BeginZip` VARCHAR(255) NULL,
    `EndZip` VARCHAR(255) NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL
);

CREATE TABLE `rstRouteSDD` (
    `SortCode` VARCHAR(255) NULL,
    `ZipCode` VARCHAR(255) NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL
);

CREATE TABLE `rstRouteSDDMetroRateZipCodes` (
    `RouteSDDMetroRateZipCodeID` INT AUTO_INCREMENT PRIMARY KEY,
    `ZipCode` VARCHAR(10) NULL
);

CREATE TABLE `rstRouteSddOversize` (
    `PubRate` DECIMAL(19,4) NULL,
    `CorpRate` DECIMAL(19,4) NULL,
    `ServiceCode` VARCHAR(255) NULL,
    `Zone` INT NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL
);

CREATE TABLE `rstServiceConfigurations` (
    `SiteAccount_Id` INT NULL,
    `CarrierService_ID` INT NULL,
    `ServiceConfigurationID` INT AUTO_INCREMENT PRIMARY KEY,
    `CWTMinShipmentWeight` DECIMAL(19,4) NULL,
    `CWTMinPackageWeight` DECIMAL(19,4) NULL,
    `OverrideMaxWeight` TINYINT(1) NOT NULL DEFAULT 0,
    `OverrideMaxDimensions` TINYINT(1) NOT NULL DEFAULT 0,
    `CWTActive` TINYINT(1) NULL,
    `CubicFactor` DECIMAL(19,4) NULL
);

CREATE TABLE `rstServiceMapEnd` (
    `ServiceCode` VARCHAR(255) NULL,
    `LabelType` VARCHAR(255) NULL,
    `LabelSubType` VARCHAR(255) NULL,
    `MailClass` VARCHAR(255) NULL,
    `MailPieceShape` VARCHAR(255) NULL,
    `IntegratedFormType` VARCHAR(255) NULL,
    `PackageTypeIndicator` VARCHAR(255) NULL,
    `SortType` VARCHAR(255) NULL,
    `EntryFacility` VARCHAR(255) NULL
);

CREATE TABLE `rstServiceMapUmi` (
    `ServiceCode` VARCHAR(255) NULL,
    `ServiceTypeCode` VARCHAR(255) NULL,
    `PackagingTypeCode` VARCHAR(255) NULL,
    `ProcessingCategoryDataMatrix` VARCHAR(255) NULL,
    `ProcessingCategoryPLD` VARCHAR(255) NULL,
    `UspsIndiciaImprint` VARCHAR(255) NULL,
    `UspsService` VARCHAR(255) NULL,
    `UspsServiceDCR` VARCHAR(255) NULL
);

CREATE TABLE `rstShipmentBOL` (
    `DeliveryCarrierSCAC` VARCHAR(255) NULL,
    `DeliveryCarrierName` VARCHAR(255) NULL,
    `Weight` DECIMAL(19,4) NULL,
    `Shipment_Id` INT NULL,
    `FreightClass` VARCHAR(255) NULL
);

CREATE TABLE `rstShipmentExports` (
    `Shipment_ID` INT NULL
);

CREATE TABLE `rstshipmentfreightdetail` (
    `FreightDetailID` INT NULL,
    `Shipment_ID` INT NULL,
    `BOLNumber` VARCHAR(255) NULL,
    `FreightTerms` VARCHAR(255) NULL,
    `DeliveryInstructions` VARCHAR(255) NULL,
    `HazmatContact` VARCHAR(255) NULL,
    `HazmatPhone` VARCHAR(255) NULL,
    `TotalHandlingUnits` VARCHAR(255) NULL,
    `TotalHandlingUnitsUOM` VARCHAR(255) NULL,
    `HazmatFlag` TINYINT(1) NULL,
    `AdditionalWeight` DECIMAL(19,4) NULL,
    `LoadId` VARCHAR(255) NULL,
    `QuoteId` VARCHAR(255) NULL,
    `ShipperReference` VARCHAR(255) NULL,
    `ConsigneeReference` VARCHAR(255) NULL
);

CREATE TABLE `rstshipmentfreightdetailitem` (
    `FreightDetailItemID` INT NULL,
    `FreightDetail_ID` INT NULL,
    `ItemID` VARCHAR(255) NULL,
    `NmfcItem` VARCHAR(255) NULL,
    `FreightClass` VARCHAR(255) NULL,
    `Weight` DECIMAL(19,4) NULL,
    `DescriptionOfGoods` VARCHAR(255) NULL,
    `HandlingUnits` INT NULL,
    `HandlingUnitsUOM` VARCHAR(255) NULL,
    `SubUnits` INT NULL,
    `SubUnitsUOM` VARCHAR(255) NULL,
    `ItemReference` VARCHAR(255) NULL,
    `HazmatFlag` TINYINT(1) NULL,
    `FreightDetailUnitID` INT NULL
);

CREATE TABLE `rstshipmentfreightdetailunit` (
    `FreightDetailUnitID` INT NULL,
    `FreightDetail_ID` INT NULL,
    `UnitID` VARCHAR(255) NULL,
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

CREATE TABLE `rstShipmentReferenceAddresses` (
    `Shipment_Id` INT NULL,
    `ReferenceType` VARCHAR(255) NULL,
    `ReferenceNumber` VARCHAR(255) NULL,
    `ReferenceCustomer` VARCHAR(255) NULL,
    `ReferenceCompany` VARCHAR(255) NULL,
    `ReferenceContact` VARCHAR(255) NULL,
    `ReferenceAddress1` VARCHAR(255) NULL,
    `ReferenceAddress2` VARCHAR(255) NULL,
    `ReferenceAddress3` VARCHAR(255) NULL,
    `ReferenceCity` VARCHAR(255) NULL,
    `ReferenceState` VARCHAR(255) NULL,
    `ReferenceZip` VARCHAR(255) NULL,
    `ReferenceCountry_ID` INT NULL,
    `ReferencePhone` VARCHAR(255) NULL,
    `ReferenceFax` VARCHAR(255) NULL,
    `ReferenceEmail` VARCHAR(255) NULL
);

CREATE TABLE `rstShipments` (
    `GrandTotalPubRate` DECIMAL(19,4) NULL,
    `ShipmentHandlingCharge` DECIMAL(19,4) NULL,
    `TotalPackages` INT NULL,
    `RequestedService` VARCHAR(255) NULL,
    `ReservedFieldS1` VARCHAR(255) NULL,
    `CarrierService_Id` INT NULL,
    `ShipmentStatus` VARCHAR(255) NULL,
    `ShipToCompany` VARCHAR(255) NULL,
    `TotalPkgSSPubRate` DECIMAL(19,4) NULL,
    `SiteAccount_ID` INT NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `GrandTotalNegRate` DECIMAL(19,4) NULL,
    `ShipmentId` INT AUTO_INCREMENT PRIMARY KEY,
    `ActualService` VARCHAR(255) NULL,
    `ShipToCustomer` VARCHAR(255) NULL,
    `Order_ID` INT NULL,
    `ProductCode` VARCHAR(255) NULL,
    `ShipToReference` VARCHAR(255) NULL,
    `ShipToAddress1` VARCHAR(255) NULL,
    `MasterTrackingNumber` VARCHAR(255) NULL,
    `HasClose` TINYINT(1) NULL,
    `ShipToContact` VARCHAR(255) NULL,
    `TotalActualWeight` DECIMAL(19,4) NULL,
    `TotalPkgSSNegRate` DECIMAL(19,4) NULL,
    `FwsUserPwd` VARCHAR(255) NULL,
    `ShipToAddress2` VARCHAR(255) NULL,
    `RouteCode` VARCHAR(255) NULL,
    `ConsolFlag` VARCHAR(255) NULL,
    `TotalShipPubRate` DECIMAL(19,4) NULL,
    `HasHold` TINYINT(1) NULL,
    `ShipToAddress3` VARCHAR(255) NULL,
    `AlternateService` VARCHAR(255) NULL,
    `TotalShipNegRate` DECIMAL(19,4) NULL,
    `SpmtSSNegRate` DECIMAL(19,4) NULL,
    `HasShip` TINYINT(1) NULL,
    `ShipToCity` VARCHAR(255) NULL,
    `ShipToState` VARCHAR(255) NULL,
    `TotalAltShipPubRate` DECIMAL(19,4) NULL,
    `TotalShipWeight` DECIMAL(19,4) NULL,
    `SpmtSSPubRate` DECIMAL(19,4) NULL,
    `HasVoid` TINYINT(1) NULL,
    `ShipToZip` VARCHAR(255) NULL,
    `TotalAltShipNegRate` DECIMAL(19,4) NULL,
    `Zone_Id` INT NULL,
    `ShipToPhone` VARCHAR(255) NULL,
    `FromReference` VARCHAR(255) NULL,
    `NonOrderShipment` TINYINT(1) NULL,
    `ReferenceS1` VARCHAR(255) NULL,
    `InternalShipmentNumber` VARCHAR(255) NULL,
    `EmailAddressTo` VARCHAR(255) NULL,
    `UserName` VARCHAR(255) NULL,
    `ReferenceS2` VARCHAR(255) NULL,
    `ShipToCountry_Id` INT NULL,
    `ReferenceS3` VARCHAR(255) NULL,
    `ReferenceS4` VARCHAR(255) NULL,
    `FromContact` VARCHAR(255) NULL,
    `FromCompany` VARCHAR(255) NULL,
    `Workstation_ID` INT NULL,
    `FromAddress1` VARCHAR(255) NULL,
    `FromCity` VARCHAR(255) NULL,
    `FromState` VARCHAR(255) NULL,
    `FromZip` VARCHAR(255) NULL,
    `FromPhone` VARCHAR(255) NULL,
    `InhandDate` DATETIME NULL,
    `EmailAddressFrom` VARCHAR(255) NULL,
    `SurePostTestMode` TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE `rstShipmentSpecialServices` (
    `Shipment_ID` INT NULL,
    `SSPubCharge` DECIMAL(19,4) NULL,
    `CarrierService_Id` INT NULL,
    `SpecialService_ID` INT NULL,
    `SSNegCharge` DECIMAL(19,4) NULL,
    `SSAmount` DECIMAL(19,4) NULL,
    `SSValue1` VARCHAR(255) NULL,
    `ShipmentSpecialServiceId` INT AUTO_INCREMENT PRIMARY KEY,
    `SSValue2` VARCHAR(255) NULL,
    `SpecialServiceType_Id` INT NULL,
    `SSValue3` VARCHAR(255) NULL
);

CREATE TABLE `rstShippingDay` (
    `ShippingDate` DATETIME NULL,
    `ShippingDayID` INT AUTO_INCREMENT PRIMARY KEY,
    `ShippingYear` VARCHAR(255) NULL,
    `ShippingDayOfYear` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountAsc` (
    `TransactionMode` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `ShipperNumber` VARCHAR(255) NULL,
    `SubaccountNumber` VARCHAR(255) NULL,
    `ProcessingLocation` VARCHAR(255) NULL,
    `DispatchNumRef` VARCHAR(255) NULL,
    `CustomerRef1Field` VARCHAR(255) NULL,
    `CustomerRef2Field` VARCHAR(255) NULL,
    `CustomerRef3Field` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountCal` (
    `SequenceNumber` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `TrackingNumberBegin` VARCHAR(255) NULL,
    `TrackingNumberCurrent` VARCHAR(255) NULL,
    `TrackingNumberEnd` VARCHAR(255) NULL,
    `ReferenceField` VARCHAR(255) NULL,
    `FtpServerName` VARCHAR(255) NULL,
    `FtpLogin` VARCHAR(255) NULL,
    `FtpPassword` VARCHAR(255) NULL,
    `FtpUploadPrefix` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL,
    `LabelType` VARCHAR(255) NULL,
    `AccountType` VARCHAR(255) NULL,
    `AccountMode` VARCHAR(255) NULL,
    `OwsAccountNumber` VARCHAR(255) NULL,
    `OwsAccountPassword` VARCHAR(255) NULL,
    `CustomerReference1` VARCHAR(255) NULL,
    `CustomerReference2` VARCHAR(255) NULL,
    `CustomerReference3` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountDalsalor` (
    `CommissionStatus` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `ShipperNumber` VARCHAR(255) NULL,
    `BookNumberCurrent` VARCHAR(255) NULL,
    `PageNumberCurrent` VARCHAR(255) NULL,
    `RefType1` VARCHAR(255) NULL,
    `QuantumViewSubjectCode` VARCHAR(255) NULL,
    `RefField1` VARCHAR(255) NULL,
    `RefType2` VARCHAR(255) NULL,
    `RefField2` VARCHAR(255) NULL,
    `RefType3` VARCHAR(255) NULL,
    `RefField3` VARCHAR(255) NULL,
    `RefType4` VARCHAR(255) NULL,
    `RefField4` VARCHAR(255) NULL,
    `RefType5` VARCHAR(255) NULL,
    `RefField5` VARCHAR(255) NULL,
    `RefType6` VARCHAR(255) NULL,
    `RefField6` VARCHAR(255) NULL,
    `RefType7` VARCHAR(255) NULL,
    `RefField7` VARCHAR(255) NULL,
    `CwtConsolidationMode` VARCHAR(255) NULL,
    `CwtConsolidationType` VARCHAR(255) NULL,
    `SurePostSeqRefreshCount` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL,
    `UmiSeqRefreshCount` VARCHAR(255) NULL,
    `InvoiceNumberCurrent` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountDhl` (
    `ShipperAccountNumber` VARCHAR(255) NULL,
    `SiteAccount_id` INT NULL,
    `UserName` VARCHAR(255) NULL,
    `Password` VARCHAR(255) NULL,
    `AccountType` VARCHAR(255) NULL,
    `LabelMode` VARCHAR(255) NULL,
    `TransactionMode` VARCHAR(255) NULL,
    `ShipmentRef1` VARCHAR(255) NULL,
    `ShipmentRef1Field` VARCHAR(255) NULL,
    `ShipmentRef2` VARCHAR(255) NULL,
    `ShipmentRef2Field` VARCHAR(255) NULL,
    `ShipmentRef3` VARCHAR(255) NULL,
    `ShipmentRef3Field` VARCHAR(255) NULL,
    `LabelRef1` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `ecsPickupNumber` VARCHAR(255) NULL,
    `ecsDistributionCenter` VARCHAR(255) NULL,
    `ecsBillingReference1` VARCHAR(255) NULL,
    `ecsBillingReference2` VARCHAR(255) NULL,
    `ecsOrderSource` VARCHAR(255) NULL,
    `ecsMerchantId` VARCHAR(255) NULL,
    `ecsCustomLabelText1` VARCHAR(255) NULL,
    `ecsCustomLabelText2` VARCHAR(255) NULL,
    `ecsPackageDescription` VARCHAR(255) NULL,
    `ecsPackageReference` VARCHAR(255) NULL,
    `ecsPackageId` VARCHAR(255) NULL,
    `ecsDefaultServiceEndorsement` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountDlv` (
    `TransactionMode` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `StoreID` VARCHAR(255) NULL,
    `StoreAlias` VARCHAR(255) NULL,
    `StoreType` VARCHAR(255) NULL,
    `StoreOffersDelivery` TINYINT(1) NULL,
    `StoreOffersFetches` TINYINT(1) NULL,
    `OrderReference` VARCHAR(255) NULL,
    `LatestReadyTime` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountEnd` (
    `AccountID` VARCHAR(255) NULL,
    `PassPhrase` VARCHAR(255) NULL,
    `Reference1Field` VARCHAR(255) NULL,
    `Reference2Field` VARCHAR(255) NULL,
    `SiteAccount_Id` INT NULL,
    `Reference3Field` VARCHAR(255) NULL,
    `Reference4Field` VARCHAR(255) NULL,
    `CostCenterField` VARCHAR(255) NULL,
    `RubberStamp1Field` VARCHAR(255) NULL,
    `RubberStamp2Field` VARCHAR(255) NULL,
    `RubberStamp3Field` VARCHAR(255) NULL,
    `SampleOnly` TINYINT(1) NULL,
    `FromAddressMode` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountFdx` (
    `FwsAccountNumber` VARCHAR(255) NULL,
    `MeterNumber` VARCHAR(255) NULL,
    `ServerHostName` VARCHAR(255) NULL,
    `SiteAccount_Id` INT NULL,
    `MeterType` VARCHAR(255) NULL,
    `FwsUserKey` VARCHAR(255) NULL,
    `ServerPort` VARCHAR(255) NULL,
    `FwsHubID` VARCHAR(255) NULL,
    `FwsUserPwd` VARCHAR(255) NULL,
    `ServerVersion` VARCHAR(255) NULL,
    `DisableServer` TINYINT(1) NULL,
    `Registered` TINYINT(1) NULL,
    `GroundSReferencePO` VARCHAR(255) NULL,
    `GroundSReferenceIN` VARCHAR(255) NULL,
    `GroundSReferenceCR` VARCHAR(255) NULL,
    `GroundSReferenceSI` VARCHAR(255) NULL,
    `GroundPReferencePO` VARCHAR(255) NULL,
    `GroundPReferenceIN` VARCHAR(255) NULL,
    `GroundPReferenceCR` VARCHAR(255) NULL,
    `GroundMultiweightRef` VARCHAR(255) NULL,
    `FwsUserVersion` VARCHAR(255) NULL,
    `FwsMeterVersion` VARCHAR(255) NULL,
    `Subscribed` TINYINT(1) NULL,
    `GroundSReferenceDT` VARCHAR(255) NULL,
    `FwsReferenceCR` VARCHAR(255) NULL,
    `FwsReferenceSI` VARCHAR(255) NULL,
    `FwsReferencePO` VARCHAR(255) NULL,
    `FwsReferenceIN` VARCHAR(255) NULL,
    `FwsReferenceDT` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountFsd` (
    `FsdUserName` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `FsdUserPassword` VARCHAR(255) NULL,
    `FsdUserKey` VARCHAR(255) NULL,
    `BillingAccountNumber` VARCHAR(255) NULL,
    `ProductDescription` VARCHAR(255) NULL,
    `PromoCode` VARCHAR(255) NULL,
    `ReadyTime` VARCHAR(255) NULL,
    `BusinessHoursOpenTime` VARCHAR(255) NULL,
    `BusinessHoursCloseTime` VARCHAR(255) NULL,
    `SignatureOption` VARCHAR(255) NULL,
    `ProductDescriptionRefField` VARCHAR(255) NULL,
    `ReferenceField1` VARCHAR(255) NULL,
    `ReferenceField2` VARCHAR(255) NULL,
    `ReferenceField3` VARCHAR(255) NULL,
    `ReferenceField4` VARCHAR(255) NULL,
    `ReferenceField5` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountFxf` (
    `MeterNumber` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `ShipmentReferencePO` VARCHAR(255) NULL,
    `ShipmentReferenceIN` VARCHAR(255) NULL,
    `ShipmentReferenceCR` VARCHAR(255) NULL,
    `ShipmentReferenceSI` VARCHAR(255) NULL,
    `PackageReferencePO` VARCHAR(255) NULL,
    `PackageReferenceIN` VARCHAR(255) NULL,
    `PackageReferenceCR` VARCHAR(255) NULL,
    `FwsAccountNumber` VARCHAR(255) NULL,
    `FwsHubID` VARCHAR(255) NULL,
    `FwsUserKey` VARCHAR(255) NULL,
    `FwsUserPwd` VARCHAR(255) NULL,
    `FwsUserVersion` VARCHAR(255) NULL,
    `FwsMeterVersion` VARCHAR(255) NULL,
    `Registered` TINYINT(1) NULL,
    `Subscribed` TINYINT(1) NULL,
    `BOLFormat` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountGen` (
    `ProNumberCurrent` VARCHAR(255) NULL,
    `ProNumberBegin` VARCHAR(255) NULL,
    `Rated` TINYINT(1) NULL,
    `SiteAccount_Id` INT NULL,
    `FreightRateActive` TINYINT(1) NULL,
    `FreightCompany` VARCHAR(255) NULL,
    `ProNumberEnd` VARCHAR(255) NULL,
    `TrackingNumberType` VARCHAR(255) NULL,
    `FreightDiscount` DECIMAL(19,4) NULL,
    `ProNumberRequired` TINYINT(1) NULL,
    `ProNumberRollover` TINYINT(1) NULL,
    `ProNumberAlgorithm` VARCHAR(255) NULL,
    `ProLevel` INT NULL,
    `ProFixedPrefix` VARCHAR(255) NULL,
    `ProFixedSuffix` VARCHAR(255) NULL,
    `ProLength` VARCHAR(255) NULL,
    `ProSequence` INT NULL,
    `ProMod` VARCHAR(255) NULL,
    `MeterNumber` VARCHAR(255) NULL,
    `FtpUrl` VARCHAR(255) NULL,
    `FtpUserName` VARCHAR(255) NULL,
    `FtpPassword` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL,
    `QRReferenceField` VARCHAR(255) NULL,
    `LabelTemplateOption` VARCHAR(255) NULL,
    `CloseDataOption` VARCHAR(255) NULL,
    `TransmissionType` VARCHAR(255) NULL,
    `TrackingNumberPrefix` VARCHAR(255) NULL,
    `TrackingNumberForm` VARCHAR(255) NULL,
    `PackageRateWeightBreak` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountGSO` (
    `GSOToken` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `AddnShipperReference1` VARCHAR(255) NULL,
    `GSOTokenExpiration` VARCHAR(255) NULL,
    `AddnShipperReference2` VARCHAR(255) NULL,
    `BillingAccountNumber` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `NotificationMessage` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `ShipmentReference` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `GSOUserName` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `GSOUserPassword` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountLSO` (
    `LsoMode` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `IsVerified` TINYINT(1) NULL,
    `LsoLabelType` VARCHAR(255) NULL,
    `CustomerNumber` VARCHAR(255) NULL,
    `EnablePublishRateRequest` TINYINT(1) NULL,
    `BillingReference1` VARCHAR(255) NULL,
    `BillingReference2` VARCHAR(255) NULL,
    `BillingReference3` VARCHAR(255) NULL,
    `BillingReference4` VARCHAR(255) NULL,
    `TrackingNumberBegin` VARCHAR(255) NULL,
    `FtpServerName` VARCHAR(255) NULL,
    `TrackingNumberCurrent` VARCHAR(255) NULL,
    `FtpLogin` VARCHAR(255) NULL,
    `TrackingNumberEnd` VARCHAR(255) NULL,
    `FtpPassword` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `IsSimple` TINYINT(1) NULL,
    `LabelRef3Field` VARCHAR(255) NULL,
    `MexicoServiceEnabled` TINYINT(1) NULL,
    `PlusServiceEnabled` TINYINT(1) NULL,
    `NoonServiceEnabled` TINYINT(1) NULL,
    `BillingAccountNumber` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountMireto` (
    `TransactionMode` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `StoreNumber` VARCHAR(255) NULL,
    `DefaultShipmentTitle` VARCHAR(255) NULL,
    `ShipmentTitlePrefix` VARCHAR(255) NULL,
    `ShipmentTitleReference` VARCHAR(255) NULL,
    `LatestReadyTime` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL,
    `ApiVersion` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountPbi` (
    `TransactionMode` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `SHIPPER_ID` INT NULL,
    `CLIENT_ID` VARCHAR(255) NULL,
    `CLIENT_FACILITY_ID` INT NULL,
    `CARRIER_FACILITY_ID` INT NULL,
    `CARRIER_GATEWAY_FACILITY_ID` INT NULL,
    `Shipper_Rate_Plan` VARCHAR(255) NULL,
    `Integrator_Carrier_ID` INT NULL,
    `InductionPostalCode` VARCHAR(255) NULL,
    `TransRef1Field` VARCHAR(255) NULL,
    `TransRef2Field` VARCHAR(255) NULL,
    `TransRef3Field` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `USDomesticAddressVal` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountPmd` (
    `BillingAccountNumber` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `ProductDescription` VARCHAR(255) NULL,
    `ProductDescriptionRefField` VARCHAR(255) NULL,
    `ReferenceField1` VARCHAR(255) NULL,
    `UploadTransmissionType` VARCHAR(255) NULL,
    `UploadServer` VARCHAR(255) NULL,
    `UploadUserName` VARCHAR(255) NULL,
    `UploadPassword` VARCHAR(255) NULL,
    `UploadPrivateKeyFile` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountPos` (
    `PermitCompany` TEXT NULL,
    `SiteAccount_ID` INT NULL,
    `TrackingNumberMode` TEXT NULL,
    `SequenceNumberCurrent` TEXT NULL,
    `PermitAddress` TEXT NULL,
    `PermitCity` TEXT NULL,
    `PermitState` TEXT NULL,
    `PermitZip` TEXT NULL,
    `PermitPhone` TEXT NULL,
    `PermitEmail` TEXT NULL,
    `EntryContactName` TEXT NULL,
    `EntryCompanyName` TEXT NULL,
    `EntryAddress` TEXT NULL,
    `EntryCity` TEXT NULL,
    `EntryState` TEXT NULL,
    `EntryZip` TEXT NULL,
    `FtpServerName` TEXT NULL,
    `FtpLogin` TEXT NULL,
    `FtpPassword` TEXT NULL,
    `Manifested` TINYINT(1) NULL,
    `PrintLandscapeLabel` TINYINT(1) NULL,
    `PrintPostageOnLabel` TINYINT(1) NULL,
    `ElectronicDCR` TINYINT(1) NULL,
    `DUNSNumber` TEXT NULL,
    `SequenceNumberBegin` TEXT NULL,
    `SequenceNumberEnd` TEXT NULL,
    `ReferenceField` TEXT NULL,
    `InvoiceBegin` TEXT NULL,
    `InvoiceCurrent` TEXT NULL,
    `InvoiceEnd` TEXT NULL,
    `IDCode` TEXT NULL,
    `Version` TEXT NULL,
    `CustomerRegistrationID` TEXT NULL,
    `AgentPhone` TEXT NULL,
    `LabelRef1Text` TEXT NULL,
    `AgentCompany` TEXT NULL,
    `LabelRef1Field` TEXT NULL,
    `AgentAddress` TEXT NULL,
    `LabelRef2Text` TEXT NULL,
    `AgentCity` TEXT NULL,
    `LabelRef2Field` TEXT NULL,
    `AgentState` TEXT NULL,
    `LabelRef3Text` TEXT NULL,
    `AgentZip` TEXT NULL,
    `LabelRef3Field` TEXT NULL,
    `AgentCRID` TEXT NULL,
    `PreparedForPhone` TEXT NULL,
    `PreparedForCompany` TEXT NULL,
    `PreparedForAddress` TEXT NULL,
    `PreparedForCity` TEXT NULL,
    `PreparedForState` TEXT NULL,
    `PreparedForZip` TEXT NULL,
    `PreparedForCRID` TEXT NULL,
    `CostCenterRefField` TEXT NULL,
    `PostageType` TEXT NULL,
    `CustomizedRateContractNumber` TEXT NULL,
    `PdxMode` TEXT NULL,
    `CustomerRef2Field` TEXT NULL,
    `MasterMailerID` TEXT NULL,
    `BarcodeConstruct` TEXT NULL,
    `ConfigurationMode` TEXT NULL,
    `IgnoreBadAddress` TINYINT(1) NULL,
    `TransactionMode` TEXT NULL,
    `OverwriteMailDate` TINYINT(1) NULL,
    `DestinationEntryFacilityType` TEXT NULL
);

CREATE TABLE `rstSiteAccountPOSApi` (
    `POSApiPaymentID` INT AUTO_INCREMENT PRIMARY KEY,
    `Role` VARCHAR(255) NULL,
    `CRID` VARCHAR(255) NULL,
    `MID` VARCHAR(255) NULL,
    `ManifestMID` VARCHAR(255) NULL,
    `AccountType` VARCHAR(255) NULL,
    `AccountNumber` VARCHAR(255) NULL,
    `PermitNumber` VARCHAR(255) NULL,
    `PermitZipCode` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL
);

CREATE TABLE `rstSiteAccountPWT` (
    `TransactionMode` VARCHAR(255) NULL,
    `PermitHolderName` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL,
    `WebToolsID` VARCHAR(255) NULL,
    `TransactionType` VARCHAR(255) NULL,
    `CustID` VARCHAR(255) NULL,
    `WebToolsPW` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountRsd` (
    `TransactionMode` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `StoreNumber` VARCHAR(255) NULL,
    `DefaultShipmentDescription` VARCHAR(255) NULL,
    `DefaultPickupContactName` VARCHAR(255) NULL,
    `DefaultPickupContactPhone` VARCHAR(255) NULL,
    `SetRecipientNotifications` VARCHAR(255) NULL,
    `PickupReadyEarliest` VARCHAR(255) NULL,
    `PickupReadyLatest` VARCHAR(255) NULL,
    `DeliverBetweenEarliest` VARCHAR(255) NULL,
    `DeliverBetweenLatest` VARCHAR(255) NULL,
    `IncludeShipmentNumberInID` INT NULL,
    `AlternateIdentifier1` VARCHAR(255) NULL,
    `AlternateIdentifier2` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL,
    `LabelBarcodeFormat` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccounts` (
    `AccountName` VARCHAR(255) NULL,
    `AccountNumber` VARCHAR(255) NULL,
    `Site_Id` INT NULL,
    `DefaultAccount` TINYINT(1) NULL,
    `Active` TINYINT(1) NULL,
    `HasShipment` TINYINT(1) NULL,
    `SiteAccountId` INT AUTO_INCREMENT PRIMARY KEY,
    `RatingOriginZip` VARCHAR(255) NULL,
    `SiteCarrier_ID` INT NULL
);

CREATE TABLE `rstSiteAccountSdd` (
    `TrackingNumberBegin` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `TrackingNumberCurrent` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `TrackingNumberEnd` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `TransmitionType` VARCHAR(255) NULL,
    `FtpServer` VARCHAR(255) NULL,
    `FtpUserName` VARCHAR(255) NULL,
    `FtpPassword` VARCHAR(255) NULL,
    `EdiReferenceField1` VARCHAR(255) NULL,
    `EdiReferenceField2` VARCHAR(255) NULL,
    `EdiReferenceField3` VARCHAR(255) NULL,
    `EdiReferenceField4` VARCHAR(255) NULL,
    `IsInductionAddress` TINYINT(1) NULL,
    `CompanyName` VARCHAR(255) NULL,
    `ContactName` VARCHAR(255) NULL,
    `Address1` VARCHAR(255) NULL,
    `Address2` VARCHAR(255) NULL,
    `Address3` VARCHAR(255) NULL,
    `City` VARCHAR(255) NULL,
    `State` VARCHAR(255) NULL,
    `PostalCode` VARCHAR(255) NULL,
    `PhoneNumber` VARCHAR(255) NULL,
    `AllowEZR` TINYINT(1) NULL
);

CREATE TABLE `rstSiteAccountSds` (
    `TransactionMode` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `StoreNumber` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL,
    `AccountTypeCode` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountStp` (
    `Username` VARCHAR(255) NULL,
    `Password` VARCHAR(255) NULL,
    `ReferenceField` VARCHAR(255) NULL,
    `SiteAccount_Id` INT NULL,
    `SampleOnly` TINYINT(1) NULL,
    `CostCodeField` VARCHAR(255) NULL,
    `FromAddressMode` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountUhs` (
    `TransactionMode` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `ShipperNumber` VARCHAR(255) NULL,
    `SimpleRate` TINYINT(1) NULL,
    `RefField1Code` VARCHAR(255) NULL,
    `RefField1Field` VARCHAR(255) NULL,
    `RefField2Code` VARCHAR(255) NULL,
    `RefField2Field` VARCHAR(255) NULL,
    `RefField3Code` VARCHAR(255) NULL,
    `RefField3Field` VARCHAR(255) NULL,
    `RefField4Code` VARCHAR(255) NULL,
    `RefField4Field` VARCHAR(255) NULL,
    `RefField5Code` VARCHAR(255) NULL,
    `RefField5Field` VARCHAR(255) NULL,
    `QVSubjectCode` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountUmi` (
    `SCNSequence` INT NULL,
    `MailerId` VARCHAR(255) NULL,
    `SiteAccount_id` INT NULL,
    `TrackingNumberMode` VARCHAR(255) NULL,
    `TrackingNumberBegin` VARCHAR(255) NULL,
    `TrackingNumberCurrent` VARCHAR(255) NULL,
    `TrackingNumberEnd` VARCHAR(255) NULL,
    `ReferencePrefix` VARCHAR(255) NULL,
    `ReferenceField` VARCHAR(255) NULL,
    `FtpServerName` VARCHAR(255) NULL,
    `FtpLogin` VARCHAR(255) NULL,
    `FtpPassword` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL,
    `EdiType` VARCHAR(255) NULL,
    `TransactionMode` VARCHAR(255) NULL,
    `DalsalorReadyAccount` INT NULL,
    `CostCenterValueField` VARCHAR(255) NULL,
    `CostCenterRefField` VARCHAR(255) NULL,
    `MailerAlphaCode` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteAccountXpo` (
    `ShipperNumber` VARCHAR(255) NULL,
    `SiteAccount_ID` INT NULL,
    `TransactionMode` VARCHAR(255) NULL,
    `LabelFormat` VARCHAR(255) NULL,
    `ShipperReferenceField` VARCHAR(255) NULL,
    `PurchaseOrderNumberReferenceField` VARCHAR(255) NULL,
    `AdditionalReference1Field` VARCHAR(255) NULL,
    `AdditionalReference1Code` VARCHAR(255) NULL,
    `AdditionalReference2Field` VARCHAR(255) NULL,
    `AdditionalReference2Code` VARCHAR(255) NULL,
    `AdditionalReference3Field` VARCHAR(255) NULL,
    `AdditionalReference3Code` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL
);

CREATE TABLE `rstSiteServices` (
    `SiteServiceCode` VARCHAR(255) NULL,
    `Site_Id` INT NULL,
    `DefDimWeightFactor` VARCHAR(255) NULL,
    `Active` TINYINT(1) NULL,
    `Description` VARCHAR(255) NULL,
    `SiteServiceID` INT AUTO_INCREMENT PRIMARY KEY,
    `SiteCarrier_ID` INT NULL,
    `CompanyService_ID` INT NULL,
    `DefDimMinVolume` VARCHAR(255) NULL,
    `CWTAvailable` TINYINT(1) NULL,
    `DefDimMinWeight` DECIMAL(19,4) NULL,
    `DefCWTMinShipmentRate` DECIMAL(19,4) NULL,
    `DefCWTMaxShipmentWeight` DECIMAL(19,4) NULL,
    `DefCWTMinPackageRate` DECIMAL(19,4) NULL,
    `DefCWTWeightFactor` VARCHAR(255) NULL,
    `DefCWTMinShipmentWeight` DECIMAL(19,4) NULL,
    `DefCWTMinPackageWeight` DECIMAL(19,4) NULL
);

CREATE TABLE `rstSiteSpecialServices` (
    `Active` TINYINT(1) NULL,
    `Required` TINYINT(1) NULL,
    `CarrierServiceSpecialService_Id` INT NULL,
    `SpecialServiceType_ID` INT NULL,
    `SiteSpecialServiceId` INT AUTO_INCREMENT PRIMARY KEY,
    `SiteService_ID` INT NULL,
    `CompanyCarrier_ID` INT NULL,
    `SSAmount` VARCHAR(255) NULL,
    `SSValue1` VARCHAR(255) NULL,
    `SSValue2` VARCHAR(255) NULL,
    `SSValue3` VARCHAR(255) NULL
);

CREATE TABLE `rstSpecialServiceConcurrences` (
    `Code` VARCHAR(255) NULL,
    `Description` VARCHAR(255) NULL,
    `Y_SpecialService_Id` INT NULL
);

CREATE TABLE `rstSpecialServiceConcurrenceTypes` (
    `ConcurrenceType_Id` INT NULL,
    `ConcurrenceTypeId` INT NULL
);

CREATE TABLE `rstSpecialServices` (
    `SpecialServiceName` VARCHAR(255) NULL,
    `Carrier_ID` INT NULL,
    `SSTypeDesc` VARCHAR(255) NULL,
    `SpecialServiceID` INT AUTO_INCREMENT PRIMARY KEY,
    `SSValue1Desc` VARCHAR(255) NULL,
    `SSTypeRule` VARCHAR(255) NULL,
    `SSAmountDesc` VARCHAR(255) NULL,
    `SSAmountRule` VARCHAR(255) NULL,
    `X_SpecialService_Id` INT NULL,
    `SSValue2Desc` VARCHAR(255) NULL,
    `SSValue1Rule` VARCHAR(255) NULL,
    `SSValue2Rule` VARCHAR(255) NULL,
    `SSValue3Desc` VARCHAR(255) NULL,
    `SSValue3Rule` VARCHAR(255) NULL,
    `RefAddrRule` VARCHAR(255) NULL,
    `RefAddrDesc` VARCHAR(255) NULL
);

CREATE TABLE `rstSpecialServicesCorpRates` (
    `ChargeFee` DECIMAL(19,4) NULL,
    `CarrierServiceSpecialService_ID` INT NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL,
    `CalculationField` VARCHAR(255) NULL,
    `ChargeType` VARCHAR(255) NULL,
    `ChargeUnit` VARCHAR(255) NULL,
    `MinimumAmount` DECIMAL(19,4) NULL,
    `MaximumAmount` DECIMAL(19,4) NULL,
    `MinimumCharge` DECIMAL(19,4) NULL,
    `MaximumCharge` DECIMAL(19,4) NULL
);

CREATE TABLE `rstSpecialServicesNegRates` (
    `ChargeFee` DECIMAL(19,4) NULL,
    `CarrierServiceSpecialService_ID` INT NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL,
    `SiteAccount_ID` INT NULL,
    `CalculationField` VARCHAR(255) NULL,
    `ChargeType` VARCHAR(255) NULL,
    `ChargeUnit` VARCHAR(255) NULL,
    `MinimumAmount` DECIMAL(19,4) NULL,
    `MaximumAmount` DECIMAL(19,4) NULL,
    `MinimumCharge` DECIMAL(19,4) NULL,
    `MaximumCharge` DECIMAL(19,4) NULL
);

CREATE TABLE `rstSpecialServicesPubRates` (
    `CarrierServiceSpecialService_ID` INT NULL,
    `ChargeFee` DECIMAL(19,4) NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL,
    `CalculationField` VARCHAR(255) NULL,
    `ChargeType` VARCHAR(255) NULL,
    `ChargeUnit` VARCHAR(255) NULL,
    `MinimumAmount` DECIMAL(19,4) NULL,
    `MaximumAmount` DECIMAL(19,4) NULL,
    `MinimumCharge` DECIMAL(19,4) NULL,
    `MaximumCharge` DECIMAL(19,4) NULL
);

CREATE TABLE `rstSpecialServicesTypes` (
    `SpecialServiceTypeId` INT AUTO_INCREMENT PRIMARY KEY,
    `SpecialService_Id` INT NULL,
    `TypeDescription` VARCHAR(255) NULL,
    `TypeValue` VARCHAR(255) NULL
);

CREATE TABLE `rstSwog` (
    `SiteName` VARCHAR(255) NULL,
    `SwogId` INT AUTO_INCREMENT PRIMARY KEY,
    `MasterOrderNumber` VARCHAR(255) NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `ProductCode` VARCHAR(255) NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `CreatedDateTime` DATETIME NULL,
    `SwogRef1` VARCHAR(255) NULL,
    `SwogRef2` VARCHAR(255) NULL,
    `SwogRef3` VARCHAR(255) NULL,
    `SwogRef4` VARCHAR(255) NULL
);

CREATE TABLE `rstSystem` (
    `SystemCounter` VARCHAR(255) NULL
);

CREATE TABLE `rstWorkstationPeripherals` (
    `Workstation_Id` INT NULL,
    `WorkstationPeripheralName` VARCHAR(255) NULL,
    `Peripheral_Id` INT NULL,
    `WorkstationPeripheralID` INT AUTO_INCREMENT PRIMARY KEY,
    `WorkstationPeripheralDesc` VARCHAR(255) NULL,
    `Port` VARCHAR(255) NULL,
    `BitRate` INT NULL,
    `Parity` VARCHAR(255) NULL,
    `DataBits` INT NULL,
    `StopBits` DECIMAL(19,4) NULL,
    `FlowControl` VARCHAR(255) NULL,
    `WindowsDeviceName` VARCHAR(255) NULL,
    `CmdPrefix` VARCHAR(255) NULL,
    `Cmd` VARCHAR(255) NULL,
    `CmdSuffix` VARCHAR(255) NULL,
    `VendorID` VARCHAR(255) NULL,
    `ProductID` VARCHAR(255) NULL,
    `ConnectMode` VARCHAR(255) NULL
);

CREATE TABLE `rstZones` (
    `CarrierService_ID` INT NULL,
    `ZoneId` INT AUTO_INCREMENT PRIMARY KEY,
    `OriginCountry_ID` INT NULL,
    `ShipToCountry_ID` INT NULL,
    `OriginZipStart` VARCHAR(255) NULL,
    `OriginZipEnd` VARCHAR(255) NULL,
    `ShipToZipStart` VARCHAR(255) NULL,
    `ShipToZipEnd` VARCHAR(255) NULL
);

CREATE TABLE `rstZonesRegion` (
    `ZoneRegionID` INT NULL,
    `ShipToZoneType` VARCHAR(255) NULL,
    `OriginZoneType` VARCHAR(255) NULL,
    `IsoAlpha2` VARCHAR(255) NULL,
    `OriginZipStart` VARCHAR(255) NULL,
    `IsoAlpha3` VARCHAR(255) NULL,
    `OriginZipEnd` VARCHAR(255) NULL,
    `IsoNumeric3` VARCHAR(255) NULL,
    `CarrierService_ID` INT NULL,
    `OriginState` VARCHAR(255) NULL,
    `OriginCity` VARCHAR(255) NULL,
    `ShipToZipStart` VARCHAR(255) NULL,
    `ShipToCountry_ID` INT NULL,
    `ShipToState` VARCHAR(255) NULL,
    `ShipToCity` VARCHAR(255) NULL,
    `ShipToZipEnd` VARCHAR(255) NULL
);

CREATE TABLE `ShippingDocument` (
    `SiteName` VARCHAR(255) NULL,
    `ExpiresAt` DATETIME NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShippingDocumentId` INT AUTO_INCREMENT PRIMARY KEY,
    `ShipmentNumber` VARCHAR(255) NULL,
    `ShippingDocumentTypeId` INT NULL,
    `PackageNumber` VARCHAR(255) NULL,
    `Data` LONGBLOB NULL
);

CREATE TABLE `ShippingDocumentType` (
    `DocumentType` VARCHAR(255) NULL,
    `SiteName` VARCHAR(255) NULL,
    `OrderNumber` VARCHAR(255) NULL,
    `ShipmentNumber` VARCHAR(255) NULL,
    `ContentType` VARCHAR(255) NULL,
    `ShippingDocumentTypeId` INT AUTO_INCREMENT PRIMARY KEY,
    `PackageNumber` VARCHAR(255) NULL
);

CREATE TABLE `USPS_STC` (
    `STC` VARCHAR(255) NULL
);

CREATE TABLE `Zones_Cal_Destination` (
    `SortCode` VARCHAR(255) NULL,
    `SunZone` INT NULL,
    `GoldZone` INT NULL,
    `CalZone` INT NULL,
    `SatDelivery` TINYINT(1) NULL,
    `SunGoldTransitDays` INT NULL,
    `CalTransitDays` INT NULL,
    `zipCode` VARCHAR(255) NULL,
    `OriginSortCode` VARCHAR(255) NULL
);

CREATE TABLE `Zones_Cal_Origin` (
    `ZipCode` VARCHAR(255) NULL,
    `SortCode` VARCHAR(255) NULL,
    `IsPickup` TINYINT(1) NULL
);

CREATE TABLE `Zones_Pos_Pmi` (
    `Zone` INT NULL,
    `Origin` VARCHAR(255) NULL,
    `DestinationCountry` VARCHAR(255) NULL,
    `DestinationCountryIndicator` VARCHAR(255) NULL
);

-- Fuel surcharges a carrier adds to its rates, by category (pelreto_FuelSurcharge*); a category's surcharge is in
-- effect from its effective date until the next one of the same category starts.
CREATE TABLE `rstFuelSurcharges` (
    `FuelSurchargeID` INT AUTO_INCREMENT PRIMARY KEY,
    `CarrierAbbreviation` VARCHAR(255) NOT NULL,
    `Category` VARCHAR(255) NOT NULL,
    `FuelSurchargePercent` DECIMAL(19,4) NOT NULL,
    `EffectiveDate` DATETIME NOT NULL,
    `Modified` DATETIME NULL,
    UNIQUE KEY UX_rstFuelSurcharges (CarrierAbbreviation, Category, EffectiveDate)
);

-- The fuel surcharge categories of a carrier; those of carrier '*' serve every carrier that has none of its own.
CREATE TABLE `rstFuelSurchargeCategories` (
    `CarrierAbbreviation` VARCHAR(255) NOT NULL,
    `Category` VARCHAR(255) NOT NULL,
    PRIMARY KEY (CarrierAbbreviation, Category)
);

-- The log of package rate imports and changes that the console shows (pelreto_GetPackageRateChangeLogs).
CREATE TABLE `rstPackageRateChangeLog` (
    `PackageRateChangeLogID` INT AUTO_INCREMENT PRIMARY KEY,
    `LogDate` DATETIME NOT NULL,
    `Action` VARCHAR(255) NULL,
    `Carrier` VARCHAR(255) NULL,
    `Description` VARCHAR(255) NULL,
    `EffectiveDate` DATETIME NOT NULL,
    `FileName` VARCHAR(255) NULL,
    `Mode` VARCHAR(255) NULL,
    `RateType` VARCHAR(255) NULL,
    `Reference` VARCHAR(255) NULL,
    `Result` VARCHAR(255) NULL,
    `UserName` VARCHAR(255) NULL
);

-- Settings of the regional carriers, a value a name (carrier '*' for those of all carriers).
CREATE TABLE `rstRegionalCarrierProperties` (
    `CARRIER_ABBREVIATION` VARCHAR(255) NOT NULL,
    `PROP_NAME` VARCHAR(255) NOT NULL,
    `PROP_VALUE` VARCHAR(4000) NULL,
    `MODIFIED` DATETIME NULL,
    PRIMARY KEY (CARRIER_ABBREVIATION, PROP_NAME)
);

-- Tracking numbers a carrier module has taken for a ship date (pelreto_Allocate_<carrier>_Next), so that no two
-- packages get the same one; a close drops those of past days (pelreto_Allocate_<carrier>_Close).
CREATE TABLE `rstTrackingNumberAllocations` (
    `Carrier` VARCHAR(50) NOT NULL,
    `TrackingNumber` VARCHAR(255) NOT NULL,
    `ShipDate` DATE NULL,
    `AllocatedAt` DATETIME NULL,
    PRIMARY KEY (Carrier, TrackingNumber)
);

-- Sequences that start again each ship date (pelreto_Allocate_Pos_LM_Next, pelreto_DailySequenceAsendia_Next).
CREATE TABLE `rstDailySequences` (
    `SequenceName` VARCHAR(100) NOT NULL,
    `ShipDate` DATE NOT NULL,
    `SequenceValue` INT NOT NULL,
    PRIMARY KEY (SequenceName, ShipDate)
);

-- Sequences of an account that its account table has no column for (pelreto_Increment_Rrd_Sequence).
CREATE TABLE `rstAccountSequences` (
    `SiteAccount_ID` INT NOT NULL,
    `SequenceName` VARCHAR(100) NOT NULL,
    `SequenceValue` BIGINT NOT NULL,
    PRIMARY KEY (SiteAccount_ID, SequenceName)
);

-- The DALSALOR Quantum View notifications of a shipment (Package_ID null) or a package.
CREATE TABLE `rstDalsalorQuantumView` (
    `QuantumViewID` INT AUTO_INCREMENT PRIMARY KEY,
    `Shipment_ID` INT NULL,
    `Package_ID` INT NULL,
    `SpecialServiceName` VARCHAR(255) NULL,
    `SubjectCode` VARCHAR(50) NULL,
    `Email1` VARCHAR(255) NULL,
    `Email2` VARCHAR(255) NULL,
    `Email3` VARCHAR(255) NULL,
    `Email4` VARCHAR(255) NULL,
    `Email5` VARCHAR(255) NULL
);

-- DALSALOR peak season surcharges: by origin and destination code (empty for any), service type, ship dates and
-- weight range; Condition names what the package must have (Residential, AdditionalHandling, LargePackage) or is
-- empty.
CREATE TABLE `rstDalsalorPeakSeasonSurcharges` (
    `PeakSeasonSurchargeID` INT AUTO_INCREMENT PRIMARY KEY,
    `SpecialServiceName` VARCHAR(255) NULL,
    `AccessoryCode` VARCHAR(50) NULL,
    `CalculationMethod` VARCHAR(50) NULL,
    `OriginCode` VARCHAR(50) NULL,
    `DestinationCode` VARCHAR(50) NULL,
    `ServiceTypeCode` VARCHAR(50) NULL,
    `StartDate` DATETIME NULL,
    `EndDate` DATETIME NULL,
    `StartWeightRange` DECIMAL(19,4) NULL,
    `EndWeightRange` DECIMAL(19,4) NULL,
    `FlatRate` DECIMAL(19,4) NULL,
    `MaximumRate` DECIMAL(19,4) NULL,
    `MinimumRate` DECIMAL(19,4) NULL,
    `MultiplierRate` DECIMAL(19,4) NULL,
    `Condition` VARCHAR(50) NULL
);

-- DALSALOR worldwide export zones: by origin state or ZIP range, service type code and destination country.
CREATE TABLE `rstRouteDalsalorWorldwideExportZones` (
    `ORIGIN_STATE` VARCHAR(10) NULL,
    `ORIGIN_ZIP_LOW` VARCHAR(10) NULL,
    `ORIGIN_ZIP_HIGH` VARCHAR(10) NULL,
    `STC` VARCHAR(10) NULL,
    `DESTINATION_COUNTRY` VARCHAR(10) NULL,
    `ZONE` INT NULL
);

-- LSO zones and service facts between origin and destination ZIP codes (five digits, or three digits).
CREATE TABLE `rstRouteLso` (
    `OriginZip` VARCHAR(10) NOT NULL,
    `DestinationZip` VARCHAR(10) NOT NULL,
    `Zone` VARCHAR(10) NULL,
    `SortCode` VARCHAR(50) NULL,
    `GroundTransit` INT NULL,
    `SaturdayAllowed` VARCHAR(10) NULL,
    `EarlyAllowed` VARCHAR(10) NULL,
    `EC` VARCHAR(10) NULL,
    KEY IX_rstRouteLso (OriginZip, DestinationZip)
);

-- SDD zones between origin and destination ZIP codes (the origin's first three digits), from an effective date.
CREATE TABLE `rstZonesSdd` (
    `OriginZip3` VARCHAR(3) NOT NULL,
    `DestinationZip` VARCHAR(10) NOT NULL,
    `Zone_ID` INT NOT NULL,
    `EffectiveDate` DATETIME NULL,
    `ExpirationDate` DATETIME NULL
);

-- The special service that gives a signature option of a carrier's service ('*' for any service), for residential,
-- commercial or (Residential null) any destinations.
CREATE TABLE `rstSignatureOptionSpecialServices` (
    `CarrierAbbreviation` VARCHAR(255) NOT NULL,
    `ServiceCode` VARCHAR(255) NOT NULL,
    `Residential` TINYINT(1) NULL,
    `SignatureOption` VARCHAR(255) NOT NULL,
    `SpecialServiceName` VARCHAR(255) NOT NULL
);
