/*
 * Integration tests that run the Midefen business classes against a real database file, built once
 * per test class by MidefenFixture. The fixture creates the file, stores its connection string as
 * the ConnectionString app setting, and seeds stations, devices, points, employees, alarms and
 * logged values. Each test then calls the business objects and checks counts or single cells of
 * the returned DataSet or ArrayList. Tests that need more rows insert them with Db.Exec on the
 * same file, so those rows persist for the later tests in the class.
 */
using System.Collections;
using System.Data;
using Example;
using Midefen.BLL;
using Midefen.DataModel;
using Xunit;

namespace Midefen.Tests
{
    /// <summary>
    /// One fresh database for the class, with one district, two stations, a generator and a door device,
    /// their points, three alarms (one handled) and some logged values.
    /// </summary>
    public class MidefenFixture
    {
        /// <summary>
        /// Db.Create runs as a field initializer, so the file exists before the constructor sets
        /// the connection string and seeds it.
        /// </summary>
        public readonly string File = Db.Create("Midefen");

        public MidefenFixture()
        {
            // The business objects are built without arguments in every test, so the file they
            // query is given here, before any test runs.
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
            // Alarm 1 is the handled one: bHis and bAffirm are 1, it was restored 30 minutes after
            // it was raised, and employee 1 affirmed it after 10 minutes. Alarm 2 is open on the
            // same point. Alarm 3 has no ObjectId. The three DLog values for object 1 (220, 230
            // and 180, logged at 08:00, 08:05 and 08:20) drive the value queries.
            Db.Exec(File, "insert into District values(1,'东区');" +
                "insert into Station values(1,1,'一号站','机房','GSM'),(2,1,'二号站','基站','CDMA');" +
                "insert into DeviceType values(1,'柴油机','generator'),(2,'门禁','door');" +
                "insert into Device values(1,1,1,'一号油机','G-100','2024-01-05'),(2,2,2,'二号门禁','D-200','2024-02-01');" +
                "insert into ObjectType values(1,1,'电压',1),(2,1,'运行',2);" +
                "insert into Object values(1,1,1,'输出电压',1),(2,1,2,'运行状态',2);" +
                "insert into Employee values(1,1,'admin','pw','W01','张工','C01','东区','123','139');" +
                "insert into Employee values(2,1,'li','pw2','W02','李工','C02','东区','456','138');" +
                "insert into Alarm(AlarmId,ObjectId,LXBM,AlarmLevel,AlarmValue,AlarmTime,RestoreTime,bHis,bAffirm,AffirmUserId,AffirmTime) values" +
                "(1,1,1,1,'HI','2024-03-01 08:00:00','2024-03-01 08:30:00',1,1,1,'2024-03-01 08:10:00')," +
                "(2,1,1,2,'LO','2024-03-01 09:00:00',null,0,0,null,null)," +
                "(3,null,0,3,'SYS','2024-03-02 10:00:00',null,0,0,null,null);" +
                "insert into DLog(ObjectId,LogTime,Value) values(1,'2024-03-01 08:00:00',220),(1,'2024-03-01 08:05:00',230),(1,'2024-03-01 08:20:00',180)");
        }
    }

    /// <summary>
    /// IClassFixture makes xUnit build one MidefenFixture for the whole class and pass that same
    /// instance to each test's constructor, so all tests share the seeded file.
    /// </summary>
    public class MidefenTests : IClassFixture<MidefenFixture>
    {
        private readonly string file;

        public MidefenTests(MidefenFixture f)
        {
            file = f.File;
        }

        /// <summary>
        /// Row count of the first table, for queries whose only check is how many rows they
        /// returned.
        /// </summary>
        private static int Rows(DataSet ds)
        {
            return ds.Tables[0].Rows.Count;
        }

        [Fact]
        public void AlarmListsFilterByHandledStateLevelAndTime()
        {
            Alarm alarm = new Alarm();
            // The first row is expected to be alarm 2, the only seeded alarm with a point that has
            // both bHis and bAffirm at 0.
            ArrayList open = alarm.GetAlarmLists("1", "", "", "", 1, 0, "", "", "", "");
            // AlarmId comes back boxed as a 64-bit integer, so the expected value must be the long
            // 2L; a boxed int 2 would not compare equal.
            Assert.Equal(2L, ((DataRowView)open[0])["AlarmId"]);
            // The level list "1,3" drops alarm 2 (level 2), and the 2024-03-01 window drops alarm
            // 3 (raised 2024-03-02), so only alarm 1 remains.
            Assert.Single(alarm.GetAlarmLists("", "1", "1", "1", 1, 1, "1,3", "", "2024-03-01 00:00:00", "2024-03-01 23:59:59"));
            Assert.Empty(alarm.GetAlarmLists("", "2", "", "", 1, 1, "", "", "", ""));
            DataSet ds;
            // This overload returns its rows through the out DataSet. "HI" narrows it to alarm 1,
            // the only alarm with that AlarmValue.
            alarm.GetAlarmLists("AlarmInfo", "", "", "", "", 1, 1, 1, "", "HI", "", "", out ds);
            Assert.Equal(1, Rows(ds));
            alarm.GetAlarmAffirmLists("AlarmInfo", "", "", "", "", 1, "", "", "", "", out ds);
            // Only alarm 1 has an AffirmUserId, and it resolves to employee 1's name.
            Assert.Equal("张工", ds.Tables[0].Rows[0]["AffirmName"]);
            alarm.GetAlarmSysEvent("", "", "", out ds);
            // Alarm 3, the one with no ObjectId, is expected here.
            Assert.Equal("SYS", ds.Tables[0].Rows[0]["AlarmValue"]);
            alarm.GetAlarmLists(0, "", "", "", "", "", out ds);
            Assert.Equal(1, Rows(ds));
        }

        [Fact]
        public void AlarmStatisticsCountAndTime()
        {
            Alarm alarm = new Alarm();
            DataSet ds;
            alarm.GetAlarmStatistal("1", "", "", "", "", "", "AlarmInfo", out ds);
            Assert.Equal(2, Rows(ds));
            alarm.Getgenerator("", "", "generator", "", "", out ds);
            // Alarms 1 and 2 are both on object 1. Only alarm 1 has a RestoreTime, and 08:00 to
            // 08:30 gives the expected 30.0 minutes.
            Assert.Equal(2L, ds.Tables[0].Rows[0]["AlarmCount"]);
            Assert.Equal(30.0, ds.Tables[0].Rows[0]["Minutes"]);
            alarm.GetAlarmInterval("", "", "", "", "电压", 1, "1", "", "", out ds);
            Assert.Equal(30.0, ds.Tables[0].Rows[0]["Minutes"]);
            alarm.Getdynamic("", "", "", "", "", "AlarmInfo", out ds);
            // AlarmDate comes back as text, so a string is compared rather than a DateTime.
            Assert.Equal("2024-03-01", ds.Tables[0].Rows[0]["AlarmDate"]);
            alarm.Getstation("", "", "", "", out ds);
            // Only alarm 1 has bHis = 1.
            Assert.Equal(1L, ds.Tables[0].Rows[0]["HisCount"]);
            alarm.GetMonitoring("", "", "", "", 1, "", "", "", "AlarmInfo", out ds);
            Assert.Equal(1, Rows(ds));
            alarm.GetAlarmAnalysis("", "", "", "", "", "", "", "1", "", "", out ds);
            // Alarm 1 was raised at 08:00 and affirmed at 08:10, which gives 10.0.
            Assert.Equal(10.0, ds.Tables[0].Rows[0]["AffirmMinutes"]);
            // 2024-03-01 08:30:00 equals alarm 1's RestoreTime.
            alarm.GetAlarmLists("AlarmInfo", "1", "", "2024-03-01 08:30:00", "", out ds);
            Assert.Equal(1, Rows(ds));
        }

        [Fact]
        public void LoggedValuesAreQueried()
        {
            DLogInfo log = new DLogInfo();
            DataSet ds;
            // Of the logged values 220, 230 and 180, only 220 lies between 200 and 225, which
            // gives one row.
            log.GetAccumulatorsVTag("", "", "generator", "", "1", 1, 200, 225, "", "", out ds);
            Assert.Equal(1, Rows(ds));
            log.GetDeviceTag("TagInfo", "", "", "", "", "", 1, "hour", "", "", out ds);
            // 230 is the largest of the three values logged for object 1.
            Assert.Equal(230.0, ds.Tables[0].Rows[0]["MaxValue"]);
            log.GetDeviceTag("TagInfo", "", "", "generator", 10, "", "", out ds);
            Assert.Equal(2, Rows(ds));
            log.GetDeviceTagByEnv("TagInfo", "1", "", "", 60, "", "", out ds);
            // 210.0 equals the mean of 220, 230 and 180, all logged within 60 minutes of 08:00.
            Assert.Equal(210.0, ds.Tables[0].Rows[0]["Value"]);
            // No values were logged for any object but object 1, and no rows are expected for "2".
            new Alarm().Get_tag("", "2", "", "", "", out ds);
            Assert.Equal(0, Rows(ds));
            // The partial time "2024-03-01 08:0" is a leading part of the 08:00 and 08:05 log
            // times but not of 08:20, which matches the two rows expected.
            log.GetDevices("", "", "1", "2024-03-01 08:0", out ds);
            Assert.Equal(2, Rows(ds));
            // Only the 08:00 and 08:05 values come before 08:10:00, which gives two rows.
            new Alarm().GetPowerload("", "", "", "", "电压", 1, "", "2024-03-01 08:10:00", out ds);
            Assert.Equal(2, Rows(ds));
        }

        [Fact]
        public void ObjectsDevicesAndTypesAreListed()
        {
            Object obj = new Object();
            // Both seeded stations belong to district 1.
            Assert.Equal(2, obj.GetStations("1").Count);
            Assert.Single(obj.GetDevices1("", "", ""));
            Assert.Single(obj.GetObject("", "", "1", 2));
            Assert.Equal(2, obj.Getstationtype().Count);
            // These are the two distinct alarm days in the seed, in ascending order. xUnit
            // compares the ArrayLists element by element.
            Assert.Equal(new ArrayList { "2024-03-01", "2024-03-02" }, obj.Getstr("", "", "day"));
            Assert.Single(new DeviceType().GetDevices("", "2", ""));
            // G-100 is stored on device 1; X matches nothing.
            Assert.True(new Device().CheckDeviceRecord("G-100"));
            Assert.False(new Device().CheckDeviceRecord("X"));
            DataSet ds;
            new Device().GetDevices("1", "", "1", out ds);
            Assert.Equal("一号油机", ds.Tables[0].Rows[0]["DeviceName"]);
            // "G-" and "2024-01" are partial values, and only device 1 (G-100, dated 2024-01-05)
            // matches both.
            new Device().GetDeviceRecord("", "", "", "G-", "", "2024-01", out ds);
            Assert.Equal(1, Rows(ds));
        }

        [Fact]
        public void CardsAreGivenOutAndSwiped()
        {
            // Card C01 is given to employee 1 on device 2 and swiped twice. X9 is swiped without
            // being given out. The plain record list counts all 3 swipes, while the per-card query
            // for C01 counts 2.
            Db.Exec(file, "insert into CardDistrib(CardNo,DeviceId,EmployeeId,DistribTime) values('C01',2,1,'2024-02-02');" +
                "insert into CardRecord(CardNo,DeviceId,RecordTime) values('C01',2,'2024-03-01 07:00'),('C01',2,'2024-03-01 19:00'),('X9',2,'2024-03-01 20:00')");
            Device dev = new Device();
            DataSet ds;
            dev.GetGDCardDistrib("", "", "2", "", "张", "W01", "", "", out ds);
            Assert.Equal(1, Rows(ds));
            dev.GetGDCardRecord("", "", "", "", "", "", "", "", out ds);
            Assert.Equal(3, Rows(ds));
            dev.GetGDCardRecordTag("", "", "", "C01", "", "", "", out ds);
            Assert.Equal(2L, ds.Tables[0].Rows[0]["RecordCount"]);
        }

        [Fact]
        public void UsersAreCheckedAndFound()
        {
            Utls utls = new Utls();
            // Employee 1 is stored with login admin and password pw. A wrong password must fail.
            Assert.True(utls.CheckUser("admin", "pw"));
            Assert.False(utls.CheckUser("admin", "bad"));
            Assert.True(utls.TestDB());
            Assert.True(utls.CheckUserWorkNo("W01"));
            // The two employees hold cards C01 and C02 only.
            Assert.False(utls.CheckCardNo("C99"));
            Assert.Single(utls.GetUser("li"));
            Enterprise ent = new Enterprise();
            Assert.Equal(2, ent.GetUserList().Count);
            DataSet ds;
            ent.GetEmployee("1", "", "李", "", "", "", out ds);
            Assert.Equal("W02", ds.Tables[0].Rows[0]["WorkNo"]);
            // This department row is added here rather than in the fixture and stays in the shared
            // file for later tests.
            Db.Exec(file, "insert into Department values(1,'运维部','东区')");
            ent.GetDepartment("运维", "", out ds);
            Assert.Equal(1, Rows(ds));
            Assert.Single(ent.GetDepartment());
        }

        [Fact]
        public void ReportRightsAreGivenToRolesAndUsers()
        {
            // Nodes 3, 5 and 7 are the ids used in the right strings below.
            Db.Exec(file, "insert into RptNode(NodeId,NodeName) values(3,'日报'),(5,'月报'),(7,'年报')");
            RptRight rights = new RptRight();
            Assert.True(rights.AddRole("值班", "值班员"));
            // A second role with an existing name is refused.
            Assert.False(rights.AddRole("值班", "again"));
            Assert.True(rights.AddRole("主管", ""));
            // AddRole returns only a bool, so each role id is read back by name.
            short duty = System.Convert.ToInt16(((DataRowView)rights.GetRoleRight("值班")[0])["RoleId"]);
            short boss = System.Convert.ToInt16(((DataRowView)rights.GetRoleRight("主管")[0])["RoleId"]);
            // Right lists are node ids separated by commas, with a trailing comma.
            Assert.True(rights.UpdateRoleRight(duty, "3,5,"));
            Assert.True(rights.UpdateRoleRight(boss, "5,7,"));
            Assert.True(rights.AddUserRole(2, duty));
            Assert.True(rights.AddUserRole(2, boss));
            // User 2 holds both roles. Their rights 3,5 and 5,7 merge to 3,5,7 in ascending order,
            // with node 5 listed once.
            Assert.Equal(new ArrayList { "3", "5", "7" }, rights.GetUserRight(2));
            Assert.Equal(3, rights.GetListNode(2).Count);
            // Employee 1 was given no role and therefore has no rights.
            Assert.Empty(rights.GetUserRight(1));
            Assert.True(rights.RemoveRole(boss));
            Assert.Single(rights.GetUserRole(2));
            // Once the role is removed, updating its rights fails. Removing a user-role entry with
            // the unknown id 999 fails as well.
            Assert.False(rights.UpdateRoleRight(boss, "1,"));
            Assert.False(rights.RemoveUserRole(999));
        }

        [Fact]
        public void SchedulesAndStepsAreKept()
        {
            Schedule schedule = new Schedule();
            Assert.True(schedule.AddSchedule(new ScheduleModel { ScheduleName = "夜间巡检", BeginTime = "22:00", Period = 60, bAvailab = true }));
            // AddSchedule gives no id back, so the new schedule is taken to be the one with the
            // largest id.
            int id = System.Convert.ToInt32(Db.Scalar(file, "select max(ScheduleId) from Schedule"));
            Assert.True(new ScheduleStep().AddStep(new ScheduleStepModel { ScheduleId = id, StepNo = 2, ObjectId = 2, SetValue = "0" }));
            Assert.True(new ScheduleStep().AddStep(new ScheduleStepModel { ScheduleId = id, StepNo = 1, ObjectId = 2, SetValue = "1", Delay = 5 }));
            // The steps were added as 2 and then 1, yet step 1 comes first, so GetStep returns
            // steps in StepNo order.
            Assert.Equal(1, ((ScheduleStepModel)new ScheduleStep().GetStep(id)[0]).StepNo);
            Assert.True(schedule.OperateSchedule(id, false));
            Assert.False(((ScheduleModel)schedule.GetSchedule(id)[0]).bAvailab);
            // Removing the schedule also clears its steps. A second removal, and an update of the
            // removed id, both return false.
            Assert.True(schedule.RemoveSchedule(id));
            Assert.Empty(new ScheduleStep().GetStep(id));
            Assert.False(schedule.RemoveSchedule(id));
            Assert.False(schedule.UpdateSchedule(new ScheduleModel { ScheduleId = id }));
        }

        [Fact]
        public void TempletsAreSelectedOnePerReport()
        {
            Templet templet = new Templet();
            Assert.True(templet.AddFiles(9, "a.xls"));
            Assert.True(templet.AddFiles(9, "b.xls"));
            int a = System.Convert.ToInt32(((DataRowView)templet.GetFiles(9)[0])["TempletId"]);
            // This relies on the two inserts getting consecutive ids and on GetFiles listing a.xls
            // first.
            int b = a + 1;
            Assert.True(templet.SetSelectFile(a, 9));
            // Selecting b must clear a, leaving exactly one selected templet for report 9.
            Assert.True(templet.SetSelectFile(b, 9));
            Assert.Equal(1L, Db.Scalar(file, "select count(*) from Templet where ReportId=9 and bSelect=1"));
            // Templet a belongs to report 9, so selecting it for report 8 fails.
            Assert.False(templet.SetSelectFile(a, 8));
            Assert.True(templet.RemoveTemplet(a));
            Assert.False(templet.RemoveTemplet(a));
        }

        [Fact]
        public void LogsHandoversAndKpis()
        {
            Db.Exec(file, "insert into Operate(StationId,DeviceTypeId,EmployeeId,OperateContent,OperateTime) values(1,1,1,'启动油机','2024-03-01 08:01');" +
                "insert into LoginLog(StationId,EmployeeId,LoginTime) values(1,2,'2024-03-01 07:58');" +
                "insert into SwitchAlarm(OutEmployeeId,InEmployeeId,SwitchTime,Content) values(1,2,'2024-03-01 18:00','油机告警未恢复');" +
                "insert into Assign(AlarmId,EmployeeId,AssignTime) values(2,2,'2024-03-01 09:05');" +
                "insert into StatusType values(1,'告警',0),(2,'恢复',1)");
            DataSet ds;
            new Operate().GetOperates("1", "", "", "张", "油机", "2024-03-01", "", "", out ds);
            Assert.Equal(1, Rows(ds));
            new Operate().GetUserLoginLog("", "", "W02", "", "", "", "", out ds);
            Assert.Equal("李工", ds.Tables[0].Rows[0]["ChinessName"]);
            new SwitchAlarm().GetSwitch("张", "李", "2024-03-01", "2024-03-02", out ds);
            Assert.Equal(1, Rows(ds));
            new Assign().GetAssignLists("", "", out ds);
            Assert.Equal("输出电压", ds.Tables[0].Rows[0]["ObjectName"]);
            Assert.Single(new StatusType().GetStatusTypere());
            new Kpi().GetKpi1st(out ds);
            Assert.Equal(1L, ds.Tables[0].Rows[0]["OpenAlarmCount"]);
            new Kpi().GetKpi2nd("2024-03-01", out ds);
            // Two alarms were raised on 2024-03-01, and one of them (alarm 1) has bHis = 1. One of
            // two is 50.0.
            Assert.Equal(50.0, ds.Tables[0].Rows[0]["HisRate"]);
            new DiskSpace().GetDiskSpace(out ds);
            Assert.NotEqual(0, Rows(ds));
        }
    }
}
