-- Columns that the service layer's jobs (008's shipping and closing services) write and read beyond the tables above.
ALTER TABLE `rstWorkstationPeripherals` ADD COLUMN `Active` TINYINT(1) NULL;
