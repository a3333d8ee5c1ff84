-- Tables of 021 (WeltaZo.Plugins.Login), beside the core ones of 001 that it reads (rstSites, ...).
-- Columns are those the code reads and writes; a table's own ID column is its identity.

CREATE TABLE `rstSiteWorkstations` (
    `Site_Id` INT NULL,
    `Workstation_Id` INT NULL
);

CREATE TABLE `rstUserHistory` (
    `UserName` VARCHAR(255) NULL,
    `ChangeDate` DATETIME NULL,
    `UserHistoryID` INT AUTO_INCREMENT PRIMARY KEY,
    `Password` VARCHAR(255) NULL
);

CREATE TABLE `rstUsers` (
    `UserName` VARCHAR(255) NULL,
    `UserID` INT AUTO_INCREMENT PRIMARY KEY,
    `Active` TINYINT(1) NULL,
    `Password` VARCHAR(255) NULL,
    `FirstName` VARCHAR(255) NULL,
    `LastName` VARCHAR(255) NULL,
    `EmailAddress` VARCHAR(255) NULL,
    `MustChangePassword` TINYINT(1) NULL,
    `PasswordChanged` DATETIME NULL,
    `UserGroup_ID` INT NULL,
    `FailedLoginCount` INT NULL,
    `LastFailedLogin` DATETIME NULL,
    `LastLogin` DATETIME NULL,
    `Company_ID` INT NULL
);

CREATE TABLE `rstUserSites` (
    `Site_Id` INT NULL,
    `User_Id` INT NULL,
    `UserSiteID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstUserWorkstations` (
    `Workstation_Id` INT NULL,
    `User_Id` INT NULL,
    `UserWorkstationID` INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `rstWorkstations` (
    `WorkstationName` VARCHAR(255) NULL,
    `ClientManagerPort` VARCHAR(255) NULL,
    `WorkstationID` INT AUTO_INCREMENT PRIMARY KEY,
    `Active` TINYINT(1) NULL,
    `WorkstationDescription` VARCHAR(255) NULL
);
