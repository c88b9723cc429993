create table bscDataBill (iFormID int, sExcelTemplate text);
create table bscChildTables (iFormID int, sTableName text, sExcelTemplate text);
