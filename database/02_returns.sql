-- The returns' input load and validation (FrmCreateInstance): the sheets of each return's input
-- workbook (CONFIGURATION_M), their input tables, the reporting date, the result tables read into
-- Error.xml / Warning.xml, and the procedures the main window calls. CRILC (return 1011) here.
CREATE TABLE IF NOT EXISTS CONFIGURATION_M (
  ExcelName VARCHAR(50),
  ExcelSheetName VARCHAR(100),
  DBTableName VARCHAR(100),
  StartIndex VARCHAR(10),
  EndIndex VARCHAR(10)
);
CREATE TABLE IF NOT EXISTS REPORTINGDATE_M (ReportingDate VARCHAR(10));
CREATE TABLE IF NOT EXISTS VALIDATE_INTEGER (SheetName VARCHAR(100), ColumnName VARCHAR(100), Value VARCHAR(500), PAN VARCHAR(100));
CREATE TABLE IF NOT EXISTS VALIDATIONDTL (ErrorSheet VARCHAR(100), ErrorDesc VARCHAR(500), ErrorColumn VARCHAR(100), ErrorValue VARCHAR(500), keyField VARCHAR(100), KeyFieldValue VARCHAR(500));
CREATE TABLE IF NOT EXISTS VALIDATIONDTL_WARNING (ErrorSheet VARCHAR(100), ErrorDesc VARCHAR(500), ErrorColumn VARCHAR(100), ErrorValue VARCHAR(500), keyField VARCHAR(100), KeyFieldValue VARCHAR(500));

-- CRILC's LargeBorrowers sheet, columns A..N in sheet order (the bulk load fills them by
-- position; all text, as read from the workbook); LineEnd takes the empty field after the
-- ':;' that ends each line.
CREATE TABLE IF NOT EXISTS CRILC_LARGEBORR (
  PAN VARCHAR(100),
  BorrowerName VARCHAR(500),
  LEI VARCHAR(100),
  CIN VARCHAR(100),
  GroupCode VARCHAR(100),
  GroupName VARCHAR(500),
  IndustryCode VARCHAR(100),
  IndustryName VARCHAR(500),
  LeadBank VARCHAR(500),
  FundedLimit VARCHAR(100),
  FundedOutstanding VARCHAR(100),
  NonFundedLimit VARCHAR(100),
  NonFundedOutstanding VARCHAR(100),
  AggregateExposure VARCHAR(100),
  LineEnd VARCHAR(10)
);
DELETE FROM CONFIGURATION_M WHERE ExcelName = 'CRILC';
INSERT INTO CONFIGURATION_M (ExcelName, ExcelSheetName, DBTableName, StartIndex, EndIndex)
VALUES ('CRILC', 'LargeBorrowers', 'CRILC_LARGEBORR', 'A2', 'N500');

-- Master rows of the CRILC sample's borrowers (as the regulator's master service gives them).
INSERT IGNORE INTO panmaster (Code, Name) VALUES ('AAACA1234F', 'ALPHA STEELS LIMITED'), ('AABCB2345G', 'BETA POWER PROJECTS LIMITED'), ('AACCG3456H', 'GAMMA TEXTILES PRIVATE LIMITED');
INSERT IGNORE INTO groupmaster (Code, Name) VALUES ('GRP001', 'ALPHA GROUP'), ('GRP002', 'BETA GROUP'), ('GRP003', 'GAMMA GROUP');

DELIMITER //
DROP PROCEDURE IF EXISTS Sp_DeleteAllData //
CREATE PROCEDURE Sp_DeleteAllData()
BEGIN
  DELETE FROM CRILC_LARGEBORR;
  DELETE FROM GALVOVEL_WRITEOFF;
  DELETE FROM VALIDATE_INTEGER;
  DELETE FROM VALIDATIONDTL;
  DELETE FROM VALIDATIONDTL_WARNING;
END //

-- A group name left empty is taken from groupmaster by the group code.
DROP PROCEDURE IF EXISTS Sp_AutoPopulate //
CREATE PROCEDURE Sp_AutoPopulate()
BEGIN
  UPDATE CRILC_LARGEBORR b JOIN groupmaster g ON g.Code = b.GroupCode SET b.GroupName = g.Name WHERE IFNULL(b.GroupName, '') = '';
  UPDATE GALVOVEL_WRITEOFF w JOIN panmaster p ON p.Code = w.PAN SET w.BorrowerName = p.Name WHERE IFNULL(w.BorrowerName, '') = '';
END //

-- Rows with neither PAN nor name (blank lines of the range) are dropped.
DROP PROCEDURE IF EXISTS Sp_DeleteAllDataWithNullValues //
CREATE PROCEDURE Sp_DeleteAllDataWithNullValues()
BEGIN
  DELETE FROM CRILC_LARGEBORR WHERE IFNULL(PAN, '') = '' AND IFNULL(BorrowerName, '') = '';
  DELETE FROM GALVOVEL_WRITEOFF WHERE IFNULL(PAN, '') = '' AND IFNULL(BorrowerName, '') = '';
END //

-- Each amount that is not a number, with its sheet, column and the row's PAN.
DROP PROCEDURE IF EXISTS SP_VALIDATE_INTEGER //
CREATE PROCEDURE SP_VALIDATE_INTEGER()
BEGIN
  DELETE FROM VALIDATE_INTEGER;
  INSERT INTO VALIDATE_INTEGER (SheetName, ColumnName, Value, PAN)
  SELECT 'LargeBorrowers', c.ColumnName, c.Value, c.PAN FROM (
    SELECT 'FundedLimit' AS ColumnName, FundedLimit AS Value, PAN FROM CRILC_LARGEBORR
    UNION ALL SELECT 'FundedOutstanding', FundedOutstanding, PAN FROM CRILC_LARGEBORR
    UNION ALL SELECT 'NonFundedLimit', NonFundedLimit, PAN FROM CRILC_LARGEBORR
    UNION ALL SELECT 'NonFundedOutstanding', NonFundedOutstanding, PAN FROM CRILC_LARGEBORR
    UNION ALL SELECT 'AggregateExposure', AggregateExposure, PAN FROM CRILC_LARGEBORR) c
  WHERE IFNULL(c.Value, '') <> '' AND c.Value NOT REGEXP '^-?[0-9]+([.][0-9]+)?$';
  INSERT INTO VALIDATE_INTEGER (SheetName, ColumnName, Value, PAN)
  SELECT 'Sec-2 WriteOff', c.ColumnName, c.Value, c.PAN FROM (
    SELECT 'AmountOutstanding' AS ColumnName, AmountOutstanding AS Value, PAN FROM GALVOVEL_WRITEOFF
    UNION ALL SELECT 'AmountWrittenOff', AmountWrittenOff, PAN FROM GALVOVEL_WRITEOFF
    UNION ALL SELECT 'AmountRecovered', AmountRecovered, PAN FROM GALVOVEL_WRITEOFF) c
  WHERE IFNULL(c.Value, '') <> '' AND c.Value NOT REGEXP '^-?[0-9]+([.][0-9]+)?$';
END //

-- Errors of the return's data: a PAN missing or not of the form AAAAA9999A.
DROP PROCEDURE IF EXISTS Sp_ValidateData //
CREATE PROCEDURE Sp_ValidateData(IN ReturnName VARCHAR(50))
BEGIN
  DELETE FROM VALIDATIONDTL;
  IF ReturnName = 'CRILC' THEN
    INSERT INTO VALIDATIONDTL (ErrorSheet, ErrorDesc, ErrorColumn, ErrorValue, keyField, KeyFieldValue)
    SELECT 'LargeBorrowers', IF(IFNULL(PAN, '') = '', 'PAN is missing', 'PAN is not of the form AAAAA9999A'), 'PAN', IFNULL(PAN, ''), 'BorrowerName', BorrowerName
    FROM CRILC_LARGEBORR WHERE NOT (BINARY IFNULL(PAN, '') REGEXP '^[A-Z]{5}[0-9]{4}[A-Z]$');
  END IF;
  -- GALVOVEL: the same PAN rule, and an amount written off above the amount outstanding.
  IF ReturnName = 'GALVOVEL' THEN
    INSERT INTO VALIDATIONDTL (ErrorSheet, ErrorDesc, ErrorColumn, ErrorValue, keyField, KeyFieldValue)
    SELECT 'Sec-2 WriteOff', IF(IFNULL(PAN, '') = '', 'PAN is missing', 'PAN is not of the form AAAAA9999A'), 'PAN', IFNULL(PAN, ''), 'BorrowerName', BorrowerName
    FROM GALVOVEL_WRITEOFF WHERE NOT (BINARY IFNULL(PAN, '') REGEXP '^[A-Z]{5}[0-9]{4}[A-Z]$');
    INSERT INTO VALIDATIONDTL (ErrorSheet, ErrorDesc, ErrorColumn, ErrorValue, keyField, KeyFieldValue)
    SELECT 'Sec-2 WriteOff', 'Amount written off is more than the amount outstanding', 'AmountWrittenOff', AmountWrittenOff, 'PAN', PAN
    FROM GALVOVEL_WRITEOFF WHERE CASE WHEN AmountWrittenOff REGEXP '^-?[0-9]+([.][0-9]+)?$' AND AmountOutstanding REGEXP '^-?[0-9]+([.][0-9]+)?$'
      THEN CAST(AmountWrittenOff AS DECIMAL(20, 2)) > CAST(AmountOutstanding AS DECIMAL(20, 2)) ELSE 0 END;
  END IF;
END //

-- Warnings: a PAN that panmaster lacks.
DROP PROCEDURE IF EXISTS Sp_ValidateWarnings //
CREATE PROCEDURE Sp_ValidateWarnings()
BEGIN
  DELETE FROM VALIDATIONDTL_WARNING;
  INSERT INTO VALIDATIONDTL_WARNING (ErrorSheet, ErrorDesc, ErrorColumn, ErrorValue, keyField, KeyFieldValue)
  SELECT 'LargeBorrowers', 'PAN is not in the PAN master', 'PAN', b.PAN, 'BorrowerName', b.BorrowerName
  FROM CRILC_LARGEBORR b WHERE IFNULL(b.PAN, '') <> '' AND NOT EXISTS (SELECT 1 FROM panmaster p WHERE p.Code = b.PAN);
  -- GALVOVEL: more recovered than was written off.
  INSERT INTO VALIDATIONDTL_WARNING (ErrorSheet, ErrorDesc, ErrorColumn, ErrorValue, keyField, KeyFieldValue)
  SELECT 'Sec-2 WriteOff', 'Amount recovered is more than the amount written off', 'AmountRecovered', AmountRecovered, 'PAN', PAN
  FROM GALVOVEL_WRITEOFF WHERE CASE WHEN AmountRecovered REGEXP '^-?[0-9]+([.][0-9]+)?$' AND AmountWrittenOff REGEXP '^-?[0-9]+([.][0-9]+)?$'
    THEN CAST(AmountRecovered AS DECIMAL(20, 2)) > CAST(AmountWrittenOff AS DECIMAL(20, 2)) ELSE 0 END;
END //
DELIMITER ;
