-- Procedures of 013 (WeltaZo.Plugins): the pages of Assurant and freight-out conditions. Each gives the rows
-- numbered PageBegin to PageEnd (inclusive, from 1, in id order) of those whose text matches Criteria (all of
-- them for an empty one), then one row with the count of all that match.
DELIMITER $$

CREATE PROCEDURE pelreto_FilterAssurantConditions(IN Criteria VARCHAR(255), IN PageBegin INT, IN PageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(Criteria, ''), '%');
    SELECT v.* FROM (
        SELECT c.*, ROW_NUMBER() OVER (ORDER BY c.AssurantConditionID) AS RowNum
        FROM AssurantConditions c
        WHERE CONCAT_WS(' ', c.SiteName, c.Carrier, c.Service, c.`Condition`, c.Operator, c.Value, c.Description,
                        c.TransactionReference, c.ReportingReference) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN PageBegin AND PageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM AssurantConditions c
    WHERE CONCAT_WS(' ', c.SiteName, c.Carrier, c.Service, c.`Condition`, c.Operator, c.Value, c.Description,
                    c.TransactionReference, c.ReportingReference) LIKE pattern;
END$$

CREATE PROCEDURE pelreto_FilterFreightOutConditions(IN Criteria VARCHAR(255), IN PageBegin INT, IN PageEnd INT)
BEGIN
    DECLARE pattern VARCHAR(260) DEFAULT CONCAT('%', IFNULL(Criteria, ''), '%');
    SELECT v.* FROM (
        SELECT c.*, ROW_NUMBER() OVER (ORDER BY c.FreightOutConditionID) AS RowNum
        FROM FreightOutConditions c
        WHERE CONCAT_WS(' ', c.Description, c.ConditionType, c.`Condition`, c.DestinationType, c.Operator, c.ConditionValue, c.Carrier) LIKE pattern
    ) v
    WHERE v.RowNum BETWEEN PageBegin AND PageEnd
    ORDER BY v.RowNum;
    SELECT COUNT(*) FROM FreightOutConditions c
    WHERE CONCAT_WS(' ', c.Description, c.ConditionType, c.`Condition`, c.DestinationType, c.Operator, c.ConditionValue, c.Carrier) LIKE pattern;
END$$

DELIMITER ;
