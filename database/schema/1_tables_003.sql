-- Tables of 003 (WeltaZo.Integration): the property store read and written by DatabasePropertyManager
-- (003's and 013's) and read by 010's batch shipping.

CREATE TABLE PropertyType (
    PropertyTypeId INT AUTO_INCREMENT PRIMARY KEY,
    PropertyType VARCHAR(50) NOT NULL UNIQUE
);

CREATE TABLE Property (
    PropertyId INT AUTO_INCREMENT PRIMARY KEY,
    PropertyPath VARCHAR(450) NOT NULL,
    PropertyName VARCHAR(255) NOT NULL,
    PropertyValue TEXT NULL,
    PropertyTypeId INT NULL,
    KEY IX_Property_Path (PropertyPath, PropertyName)
);
