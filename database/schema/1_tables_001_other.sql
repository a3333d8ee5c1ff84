-- Tables of 001's other carrier package that the code names through data access written for it.

-- An RR Donnelley account's properties (WeltaZo.Modules.RrdGeneric.RrdData).
CREATE TABLE `rstSiteAccountRrd` (
    `SiteAccount_Id` INT NOT NULL PRIMARY KEY,
    `ShipperId` VARCHAR(255) NULL,
    `TrackingNumberBegin` VARCHAR(255) NULL,
    `TrackingNumberCurrent` VARCHAR(255) NULL,
    `TrackingNumberEnd` VARCHAR(255) NULL,
    `CostCenterRefField` VARCHAR(255) NULL,
    `CustomerRefText` VARCHAR(255) NULL,
    `CustomerRefField` VARCHAR(255) NULL,
    `FtpServerName` VARCHAR(255) NULL,
    `FtpLogin` VARCHAR(255) NULL,
    `FtpPassword` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL
);

-- A DEL account's properties (dpo.DelAccountRepository).
CREATE TABLE `rstSiteAccountDel` (
    `SiteAccount_Id` INT NOT NULL PRIMARY KEY,
    `TransactionMode` VARCHAR(255) NULL,
    `PickupContactName` VARCHAR(255) NULL,
    `PickupContactPhone` VARCHAR(255) NULL,
    `PickupContactEmail` VARCHAR(255) NULL,
    `PickupReadyTime` VARCHAR(255) NULL,
    `ServiceType` VARCHAR(255) NULL,
    `ParcelType` VARCHAR(255) NULL,
    `VehicleType` VARCHAR(255) NULL,
    `ReferenceNumber1` VARCHAR(255) NULL,
    `ReferenceNumber2` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL
);

-- A UPG account's properties (aGE.YS).
CREATE TABLE `rstSiteAccountUpg` (
    `SiteAccount_Id` INT NOT NULL PRIMARY KEY,
    `ShipperNumber` VARCHAR(255) NULL,
    `TransactionMode` VARCHAR(255) NULL,
    `BOLFormat` VARCHAR(255) NULL,
    `ShipperReferenceField` VARCHAR(255) NULL,
    `ConsigneeReferenceField` VARCHAR(255) NULL,
    `EmailNotificationSubject` VARCHAR(255) NULL,
    `EmailNotificationUndeliverableAddress` VARCHAR(255) NULL,
    `LabelRef1Text` VARCHAR(255) NULL,
    `LabelRef1Field` VARCHAR(255) NULL,
    `LabelRef2Text` VARCHAR(255) NULL,
    `LabelRef2Field` VARCHAR(255) NULL,
    `LabelRef3Text` VARCHAR(255) NULL,
    `LabelRef3Field` VARCHAR(255) NULL
);
