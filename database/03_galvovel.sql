-- GALVOVEL (return 1009): the input table of its Sec-2 WriteOff sheet and that sheet's row of
-- CONFIGURATION_M (created by 02_returns.sql). The columns keep the sheet's order (A..I), as the
-- bulk load fills them by position; all are text, as read from the workbook, and the procedures
-- check the amounts. LineEnd takes the empty field after the ':;' that ends each line.
CREATE TABLE IF NOT EXISTS GALVOVEL_WRITEOFF (
  PAN VARCHAR(100),
  BorrowerName VARCHAR(500),
  GroupName VARCHAR(500),
  IndustryCode VARCHAR(100),
  AssetClassification VARCHAR(100),
  AmountOutstanding VARCHAR(100),
  AmountWrittenOff VARCHAR(100),
  AmountRecovered VARCHAR(100),
  Remarks VARCHAR(1000),
  LineEnd VARCHAR(10)
);
DELETE FROM CONFIGURATION_M WHERE ExcelName = 'GALVOVEL';
INSERT INTO CONFIGURATION_M (ExcelName, ExcelSheetName, DBTableName, StartIndex, EndIndex)
VALUES ('GALVOVEL', 'Sec-2 WriteOff', 'GALVOVEL_WRITEOFF', 'A2', 'I500');
