-- ResidenceCard: the card production database (appSettings ConnStr).
-- Org holds the code tables by SetType: SUB sub-bureau, PCS police station (Other = its sub-bureau), SLREASON card-change
-- reason, GETTYPE, MADETYPE, CARDSTATE, ROLE, ERRORTYPE and TRCERRORTYPE alarm types, FSUSUB telecontrol unit and
-- FSUPCS monitoring host (Other = its unit).
CREATE TABLE Org (SetType TEXT, Code TEXT, Name TEXT, Other TEXT);
-- a residence card (Slnumber) or TRC card (CardNo) in a data pack; CardType TRC1, TRC2 or MAG1
CREATE TABLE Card (CardNo TEXT, Slnumber TEXT, Name TEXT, IdNo TEXT, SubCode TEXT, PcsCode TEXT, PackNo TEXT, AgreedNo TEXT,
  CardType TEXT, CardState TEXT, SlReason TEXT, GetType TEXT, MadeType TEXT, IsBL INTEGER DEFAULT 0, IsSupplement INTEGER DEFAULT 0,
  Special INTEGER DEFAULT 0, Duty TEXT, Cond TEXT, Roll TEXT, SlDate TEXT, MadeDate TEXT, HandDate TEXT, SignDate TEXT,
  CheckDate TEXT, OutDate TEXT, OutMan TEXT, RecvMan TEXT, Printed INTEGER DEFAULT 0, RePrint INTEGER DEFAULT 0,
  RePrintMan TEXT, RePrintTime TEXT);
CREATE TABLE Pack (PackNo TEXT, SubCode TEXT, PcsCode TEXT, PackTime TEXT, Operator TEXT, IntoDbTime TEXT, CmdName TEXT);
-- a task (command / send list) of packs
CREATE TABLE Task (CmdName TEXT, SubCode TEXT, Operator TEXT, CreateTime TEXT, IsAllowed INTEGER DEFAULT 0, AllowMan TEXT,
  AllowTime TEXT, ReportName TEXT, Printed INTEGER DEFAULT 0, IsSend INTEGER DEFAULT 0, SendTime TEXT);
CREATE TABLE MonthReport (Id INTEGER PRIMARY KEY AUTOINCREMENT, SubStationCode TEXT, BeginTime TEXT, EndTime TEXT, Type INTEGER,
  StateTime TEXT, CmdReportName TEXT, Num INTEGER, Sended INTEGER DEFAULT 0);
-- TRC report periods: RepType M month, 0 production week, 1 supplement week
CREATE TABLE TrcReport (ReportName TEXT, RepType TEXT, YMonth TEXT, WeekReportNo TEXT, StartDateTime TEXT, EndDateTime TEXT);
CREATE TABLE Broadcast (Id INTEGER PRIMARY KEY AUTOINCREMENT, InfoTitle TEXT, Content TEXT, PutTime TEXT);
CREATE TABLE Users (UserName TEXT, Pwd TEXT, TrueName TEXT, Role TEXT);
CREATE TABLE AccessState (LoginTime TEXT);
-- Kind FSU (telecontrol units) or TRC
CREATE TABLE Alarm (Id INTEGER PRIMARY KEY AUTOINCREMENT, Kind TEXT, SubCode TEXT, PcsCode TEXT, ErrorCode TEXT, ErrorTime TEXT, Content TEXT);
