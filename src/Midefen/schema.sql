-- Midefen (station and device alarm monitor): tables of the data-access classes in DAL
CREATE TABLE District (DistrictId INTEGER PRIMARY KEY, DistrictName TEXT);
CREATE TABLE Station (StationId INTEGER PRIMARY KEY, DistrictId INTEGER, StationName TEXT, StationType TEXT, Signal TEXT);
CREATE TABLE DeviceType (DeviceTypeId INTEGER PRIMARY KEY, DeviceTypeName TEXT, DeviceClass TEXT);
CREATE TABLE Device (DeviceId INTEGER PRIMARY KEY, StationId INTEGER, DeviceTypeId INTEGER, DeviceName TEXT, DeviceModel TEXT, OperateTime TEXT);
-- Type: the kind of monitored point (e.g. 1 analog, 2 digital)
CREATE TABLE ObjectType (ObjectTypeId INTEGER PRIMARY KEY, DeviceTypeId INTEGER, ObjectTypeName TEXT, Type INTEGER);
CREATE TABLE Object (ObjectId INTEGER PRIMARY KEY, DeviceId INTEGER, ObjectTypeId INTEGER, ObjectName TEXT, Type INTEGER);
-- LXBM: alarm kind code; bHis: 1 once the alarm is handled (history); bAffirm: 1 once confirmed by AffirmUserId
CREATE TABLE Alarm (AlarmId INTEGER PRIMARY KEY, ObjectId INTEGER, LXBM INTEGER, AlarmLevel INTEGER, AlarmValue TEXT,
  AlarmTime TEXT, RestoreTime TEXT, bHis INTEGER DEFAULT 0, bAffirm INTEGER DEFAULT 0, AffirmUserId INTEGER, AffirmTime TEXT);
-- values logged for the monitored points
CREATE TABLE DLog (LogId INTEGER PRIMARY KEY, ObjectId INTEGER, LogTime TEXT, Value REAL);
CREATE TABLE Department (DepartmentId INTEGER PRIMARY KEY, DepartName TEXT, Location TEXT);
CREATE TABLE Employee (EmployeeId INTEGER PRIMARY KEY, DepartmentId INTEGER, LogName TEXT, Password TEXT, WorkNo TEXT,
  ChinessName TEXT, CardNo TEXT, Location TEXT, TelHome TEXT, Mobile TEXT);
CREATE TABLE CardDistrib (Id INTEGER PRIMARY KEY, CardNo TEXT, DeviceId INTEGER, EmployeeId INTEGER, DistribTime TEXT);
CREATE TABLE CardRecord (Id INTEGER PRIMARY KEY, CardNo TEXT, DeviceId INTEGER, RecordTime TEXT);
CREATE TABLE Operate (OperateId INTEGER PRIMARY KEY, StationId INTEGER, DeviceTypeId INTEGER, EmployeeId INTEGER, OperateContent TEXT, OperateTime TEXT);
CREATE TABLE LoginLog (Id INTEGER PRIMARY KEY, StationId INTEGER, EmployeeId INTEGER, LoginTime TEXT);
CREATE TABLE Assign (AssignId INTEGER PRIMARY KEY, AlarmId INTEGER, EmployeeId INTEGER, AssignTime TEXT, Content TEXT);
CREATE TABLE SwitchAlarm (SwitchId INTEGER PRIMARY KEY, OutEmployeeId INTEGER, InEmployeeId INTEGER, SwitchTime TEXT, Content TEXT);
CREATE TABLE StatusType (StatusId INTEGER PRIMARY KEY, StatusName TEXT, bRestore INTEGER);
CREATE TABLE Schedule (ScheduleId INTEGER PRIMARY KEY, ScheduleName TEXT, BeginTime TEXT, Period INTEGER, bAvailab INTEGER);
CREATE TABLE ScheduleStep (StepId INTEGER PRIMARY KEY, ScheduleId INTEGER, StepNo INTEGER, ObjectId INTEGER, SetValue TEXT, Delay INTEGER);
CREATE TABLE Templet (TempletId INTEGER PRIMARY KEY, ReportId INTEGER, FileName TEXT, bSelect INTEGER DEFAULT 0);
-- report rights: Rights lists the report nodes of a role, each followed by a comma ("3,5,")
CREATE TABLE RptRole (RoleId INTEGER PRIMARY KEY, RoleName TEXT, Descript TEXT, Rights TEXT DEFAULT '');
CREATE TABLE RptUserRole (Id INTEGER PRIMARY KEY, UserId INTEGER, RoleId INTEGER);
CREATE TABLE RptNode (NodeId INTEGER PRIMARY KEY, NodeName TEXT, ParentId INTEGER, Url TEXT);
CREATE VIEW DeviceInfo AS SELECT d.*, t.DeviceTypeName, t.DeviceClass, s.StationName, s.DistrictId, di.DistrictName
  FROM Device d LEFT JOIN DeviceType t ON t.DeviceTypeId = d.DeviceTypeId LEFT JOIN Station s ON s.StationId = d.StationId
  LEFT JOIN District di ON di.DistrictId = s.DistrictId;
-- the alarm list the pages' alarm procedures read; system events are alarms of no object
CREATE VIEW AlarmInfo AS SELECT a.*, o.ObjectName, o.Type, o.ObjectTypeId, v.DeviceId, v.DeviceName, v.DeviceTypeId, v.DeviceClass,
  v.StationId, v.StationName, v.DistrictId, v.DistrictName, e.ChinessName AS AffirmName
  FROM Alarm a LEFT JOIN Object o ON o.ObjectId = a.ObjectId LEFT JOIN DeviceInfo v ON v.DeviceId = o.DeviceId
  LEFT JOIN Employee e ON e.EmployeeId = a.AffirmUserId;
-- the logged values the pages' tag procedures read
CREATE VIEW TagInfo AS SELECT l.*, o.ObjectName, o.Type, o.ObjectTypeId, ot.ObjectTypeName, v.DeviceId, v.DeviceName, v.DeviceTypeId,
  v.DeviceClass, v.StationId, v.StationName, v.DistrictId, v.DistrictName
  FROM DLog l JOIN Object o ON o.ObjectId = l.ObjectId LEFT JOIN ObjectType ot ON ot.ObjectTypeId = o.ObjectTypeId
  LEFT JOIN DeviceInfo v ON v.DeviceId = o.DeviceId;
