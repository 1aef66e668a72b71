-- App (EVLALIO instrument/device management): tables of the data access in SQLiteDAL
CREATE TABLE ProductCategory (id INTEGER PRIMARY KEY, name TEXT, remark TEXT);
CREATE TABLE ProductKind (id INTEGER PRIMARY KEY, categoryId INTEGER, name TEXT);
CREATE TABLE ProductInstrument (id INTEGER PRIMARY KEY, kindId INTEGER, name TEXT, model TEXT, maker TEXT);
-- jdzch: 检定证书号; ccbh: 出厂编号; jdrq: 检定日期; yxq: 有效期至; jdjl: 检定结论
CREATE TABLE DeviceRecord (jdzch TEXT PRIMARY KEY, instrumentId INTEGER, ccbh TEXT, jdrq DATETIME, yxq DATETIME, jdjl TEXT);
-- zjbh: 记录编号; rq: 日期; nr: 内容; czr: 操作人
CREATE TABLE ProductDeviceLog (zjbh TEXT PRIMARY KEY, jdzch TEXT, rq DATETIME, nr TEXT, czr TEXT);
