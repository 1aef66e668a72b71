-- HotelCashier: front-desk cashier database (appSettings DB_ConnQt); the message tables news_* are the
-- message platform's (DB_ConnXXPT), news_receiver the front desk's.
-- AcctType: 0 guest, 1 group master, 2 company, 4 travel agency. Status: R reserved, I in house / open, O checked out, X cancelled.
CREATE TABLE Account (Acct TEXT, AcctType TEXT, Register TEXT, Room TEXT, GstName TEXT, GrpName TEXT, CompanyName TEXT,
  GrpAcct TEXT, Status TEXT DEFAULT 'I', ArrDate TEXT, DptDate TEXT, RmType TEXT, RoomFee DOUBLE DEFAULT 0, Share TEXT DEFAULT '1',
  Packages TEXT, Note TEXT, PayMethod TEXT, PostCtrl TEXT, MemCardNo TEXT, Secret INTEGER DEFAULT 0, HotelCode TEXT,
  HotelGstAcct TEXT, TaNo TEXT, Contact TEXT, Phone TEXT, Cronum TEXT, ConsumMark TEXT, Nation TEXT, Area TEXT,
  Closed INTEGER DEFAULT 0, Frozen INTEGER DEFAULT 0, NoPost INTEGER DEFAULT 0);
CREATE TABLE SpecialAcctType (AcctType TEXT, Descp TEXT);
-- CfgType: 1 charge, 2 deposit, 3 payment. RoomFee: 1 day room fee, 2 hour room fee. RunType: the account types it serves.
CREATE TABLE TransCfg (TransCode TEXT PRIMARY KEY, ChnDescp TEXT, EngDescp TEXT, CfgType INTEGER, TrnGrp TEXT,
  RoomFee INTEGER DEFAULT 0, RunType TEXT DEFAULT '0124', Currency TEXT DEFAULT 'RMB', Rate DOUBLE DEFAULT 1);
CREATE TABLE TransGrp (BillCode TEXT, Descp TEXT);
-- Settled: 0 open, 1 settled, 2 pre-settled. Mark: 0 normal, 1 reversed, 3 written off.
CREATE TABLE Trans (Serial INTEGER PRIMARY KEY AUTOINCREMENT, Acct TEXT, AcctType TEXT, Register TEXT, Room TEXT, Folio TEXT,
  TransCode TEXT, Amount DOUBLE, Debit DOUBLE DEFAULT 0, Credit DOUBLE DEFAULT 0, Refer TEXT, Comment TEXT, Remarks TEXT, Clerk TEXT,
  Module TEXT, MemoDate TEXT, MemoTime TEXT, Settled INTEGER DEFAULT 0, ReceiptNo INTEGER, Mark INTEGER DEFAULT 0,
  Discount DOUBLE DEFAULT 0, Meal INTEGER DEFAULT 0, AddRmFee INTEGER DEFAULT 0, IsPackage INTEGER DEFAULT 0,
  PackageSerial INTEGER DEFAULT 0, TxFrAcct TEXT, TxFrAcctType TEXT, TxFrRegister TEXT, TxFrFolio TEXT, YKTCardNo TEXT, YKTType TEXT);
CREATE TABLE Folio (Acct TEXT, AcctType TEXT, Register TEXT, Code TEXT, Descp TEXT, TxToRegister TEXT, TxToGrpAcct TEXT,
  TxToCompanyAcct TEXT, TxToArAcct TEXT, TxToMemCardNo TEXT, TxToFolio TEXT, TxType TEXT, TotalComm TEXT, Clerk TEXT);
CREATE TABLE FolioName (Code TEXT, Descp TEXT);
-- Status: 0 settled, 1 pre-settled, 9 cancelled
CREATE TABLE Receipt (ReceiptNo INTEGER PRIMARY KEY AUTOINCREMENT, Acct TEXT, AcctType TEXT, Register TEXT, Room TEXT, Folio TEXT,
  Amount DOUBLE, TransCode TEXT, Refer TEXT, Clerk TEXT, CompleteDate TEXT, Status INTEGER DEFAULT 0, HandRefer TEXT, Comment TEXT,
  PrintTimes INTEGER DEFAULT 0, AuPerson TEXT, AuReason TEXT, YKTCardNo TEXT, IsGrpCard TEXT, Balance TEXT, SaveAmt TEXT,
  TotalComm TEXT, Point TEXT, IsPointCard TEXT);
CREATE TABLE PostCtrlTpl (Code TEXT, Descp TEXT, TplType TEXT, TransCodeList TEXT);
CREATE TABLE PostCtrlDetail (Acct TEXT, AcctType TEXT, Register TEXT, TransCode TEXT, TotalComm TEXT, Clerk TEXT);
CREATE TABLE TransCheckTemp (Acct TEXT, AcctType TEXT, Register TEXT, Clerk TEXT, Serial INTEGER, Credit TEXT, Debit TEXT, Amount TEXT);
CREATE TABLE RoomFeeTemp (Acct TEXT, AcctType TEXT, Register TEXT, Room TEXT, Clerk TEXT, UserID TEXT, Days INTEGER, Amount DOUBLE);
CREATE TABLE PrnPostTemp (TransCode TEXT, Amount TEXT, Refer TEXT, Comment TEXT, Clerk TEXT, UserID TEXT, Acct TEXT,
  AcctType TEXT, Register TEXT, IsAR TEXT);
CREATE TABLE TmpSelPrint (Clerk TEXT, UserID TEXT, LastName TEXT);
CREATE TABLE SdpLock (KeyValue TEXT, TableName TEXT, KeyName TEXT, UserID TEXT, IPAddress TEXT, LockTime TEXT);
CREATE TABLE SystemInfor (Code TEXT, CodeValue TEXT, Descp TEXT);
CREATE TABLE TableUser (UserID TEXT, Clerk TEXT, Name TEXT, Password TEXT);
CREATE TABLE HotelMessage (Register TEXT, Message TEXT, Confirmed INTEGER DEFAULT 0);
CREATE TABLE Borrower (Register TEXT, Item TEXT, Qty INTEGER, Returned INTEGER DEFAULT 0);
CREATE TABLE Photo (Acct TEXT, AcctType TEXT, ImgName TEXT, Img BLOB, ImgSize TEXT, Clerk TEXT);
CREATE TABLE BadCard (CardNo TEXT);
CREATE TABLE CancelReason (Type TEXT, Reason TEXT);
CREATE TABLE TitleFastSearchMenu (Title TEXT, Field TEXT, SearchType TEXT);
CREATE TABLE AuthorList (Type TEXT, Clerk TEXT, Name TEXT);
CREATE TABLE MemberCard (CardID TEXT, CardNo TEXT, Password TEXT, Name TEXT, Company TEXT, Balance DOUBLE DEFAULT 0, Points DOUBLE DEFAULT 0);
CREATE TABLE CheckRoomMsg (Id INTEGER PRIMARY KEY AUTOINCREMENT, Room TEXT, Operation TEXT, Serial TEXT, DealName TEXT,
  Clerk TEXT, UserID TEXT, Module TEXT, SendTime TEXT, Done INTEGER DEFAULT 0);
-- rooms: CD clean/dirty (C/D), IP inspected/pending (I/P), VO vacant/occupied (V/O)
CREATE TABLE Room (Room TEXT PRIMARY KEY, Bldg TEXT, Floor TEXT, Section TEXT, RmType TEXT, Rate DOUBLE, HourRate DOUBLE,
  CD TEXT, IP TEXT, VO TEXT);
CREATE TABLE Bldg (BldgID TEXT, Descp TEXT);
CREATE TABLE Floor (FloorID TEXT, BldgID TEXT, Descp TEXT);
CREATE TABLE RmSection (SectionID TEXT, Descp TEXT);
CREATE TABLE RoomArticle (Code TEXT, Descp TEXT, Price DOUBLE, ItemType TEXT, IsDel INTEGER DEFAULT 0);
CREATE TABLE RoomArticleType (ItemType TEXT, Descp TEXT);
CREATE TABLE Nation (Code TEXT, Name TEXT, FFT TEXT);
CREATE TABLE Area (Code TEXT, Name TEXT, FFT TEXT);
CREATE TABLE news_save (Id INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT, SobjCode TEXT, SobjType TEXT, SDateTime TEXT,
  Params TEXT, Sent INTEGER DEFAULT 0);
CREATE TABLE news_template (Code TEXT, Content TEXT);
CREATE TABLE news_receiver (Code TEXT, Mobile TEXT);
CREATE TABLE news_send (Id INTEGER PRIMARY KEY AUTOINCREMENT, MsgId INTEGER, Mobile TEXT, Content TEXT, SendTime TEXT);
