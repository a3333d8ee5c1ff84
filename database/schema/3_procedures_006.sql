-- Procedures of the Amazon MWS plug-in (006).
DELIMITER $$

-- Keeps a shipping service that Amazon offered: a new one is added (disabled until a site service is set for it), a
-- known one gets its name.
CREATE PROCEDURE pelreto_AmzMwsAddService(IN ShippingServiceId VARCHAR(255), IN ShippingServiceName VARCHAR(255))
BEGIN
    IF EXISTS (SELECT 1 FROM AMZ_MWS_SERVICE s WHERE s.ShippingServiceId = ShippingServiceId) THEN
        UPDATE AMZ_MWS_SERVICE s SET s.ShippingServiceName = ShippingServiceName WHERE s.ShippingServiceId = ShippingServiceId;
    ELSE
        INSERT INTO AMZ_MWS_SERVICE (ShippingServiceId, ShippingServiceName, Enabled) VALUES (ShippingServiceId, ShippingServiceName, 0);
    END IF;
END$$

DELIMITER ;
