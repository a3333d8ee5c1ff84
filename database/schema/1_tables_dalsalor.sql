-- The dalsalor package's additions to the tables: the surcharge an area surcharge zip code carries.
ALTER TABLE `rstAreaSurcharge` ADD COLUMN `SpecialServiceName` VARCHAR(255) NULL;
