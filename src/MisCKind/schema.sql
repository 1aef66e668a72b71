-- MisCKind: the MIS kinds table (SQLite)
CREATE TABLE tblMisCkindInfo (CKind TEXT PRIMARY KEY, CKindName TEXT, Memo TEXT);
