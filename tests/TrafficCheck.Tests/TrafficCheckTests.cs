/*
 * Drives the traffic-check Bll classes against one database per test class, created by
 * TrafficCheckFixture, whose path goes into the ConnectionString setting those classes read. The
 * fixture seeds a department, a site, a lane and a violation type. It also seeds user admin, whose
 * role has module CX at 1 and CL at 0, and three March passages, only one of which has a
 * violation. Write methods mostly answer with the string "1" on success and something else
 * otherwise, read methods return DataSets, and Db.Scalar checks the stored side effects. All tests
 * share the seeded rows and also see what earlier tests added, so tests that add passages date
 * them outside the windows that others count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using Example;
using Model;
using Xunit;

namespace TrafficCheck.Tests
{
    /// <summary>
    /// One fresh database for the class: a department with one site and lane, a violation type,
    /// the user admin (role 1, modules CX and CL) and three passages.
    /// </summary>
    public class TrafficCheckFixture
    {
        /// <summary>
        /// Db.Create makes a new database and returns the file path, once for the whole test class.
        /// </summary>
        public readonly string File = Db.Create("TrafficCheck");

        public TrafficCheckFixture()
        {
            // Points the Bll classes' ConnectionString setting at this file before any test builds
            // a Bll object.
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
            // Fixed ids the tests rely on: department 1, site 1 (D01) linked to it through
            // DEPTPOWER, lane 1, violation 1301, and role 1 with module 1 (CX) at 1 and module 2
            // (CL) at 0. The passages are 1 to 3; only passage 2 has a WFLX, and passage 3 carries
            // organisation 440300.
            Db.Exec(File, "insert into DEPT values(1,'交警支队',0); insert into DDXX values(1,'D01','东门卡口',1); insert into DEPTPOWER(DEPTID,DDID) values(1,1);" +
                "insert into CDXX values(1,1,'01','一车道','由东向西'); insert into WFLX values('1301','超速',200,6);" +
                "insert into USERINFO values(1,'admin','pw',1,1); insert into USERROLE values(1,'管理员',''); insert into MODULE values(1,'CX','查询'),(2,'CL','处理');" +
                "insert into ROLEPOWER(ROLEID,MKID,YHQX) values(1,1,1),(1,2,0);" +
                "insert into CLTXJL(JLID,HPHM,HPYS,DDID,CDID,JGSJ,CLSD,WFLX,ZZJGID) values(1,'粤A12345','02',1,1,'2024-03-01 08:10:00',60,null,'440100')," +
                "(2,'粤B54321','02',1,1,'2024-03-01 09:20:00',95,'1301','440100'),(3,'粤A12399','01',1,1,'2024-03-02 10:00:00',70,null,'440300')");
        }
    }

    /// <summary>
    /// Rows a test adds stay in the shared database, so later tests see them.
    /// </summary>
    public class TrafficCheckTests : IClassFixture<TrafficCheckFixture>
    {
        private readonly string file;

        public TrafficCheckTests(TrafficCheckFixture f)
        {
            file = f.File;
        }

        /// <summary>
        /// Row count of the first table, the shape most Bll read methods return.
        /// </summary>
        private static int Rows(DataSet ds)
        {
            return ds.Tables[0].Rows.Count;
        }

        /// <summary>
        /// A March 2024 window for organisation 440100 with no extra where text; size and index
        /// choose the page.
        /// </summary>
        private static PageWhere Where(int size, int index)
        {
            return new PageWhere { StrWhere = "", StartTime = "2024-03-01 00:00:00", EndTime = "2024-03-31 00:00:00", Zzjgid = "440100", PageSize = size, PageIndex = index };
        }

        [Fact]
        public void PassagesArePagedNewestFirst()
        {
            BllCLTXJL bll = new BllCLTXJL();
            // Newest first by passage time: page 1 of size 2 starts with passage 3 (2024-03-02),
            // and page 2 holds the one left over.
            DataSet page = bll.get_SpPageInfo(Where(2, 1));
            Assert.Equal(3L, page.Tables[0].Rows[0]["JLID"]);
            Assert.Equal(1, Rows(bll.get_SpPageInfo(Where(2, 2))));
            // For the same filter with room for ten, the quick variant returns two rows.
            Assert.Equal(2, Rows(bll.get_SpPageInfo_quick(Where(10, 1))));
            // Returns all three rows even though the page size is 1.
            Assert.Equal(3, Rows(bll.getQJCltxjl(Where(1, 1))));
            // Index 0 gives a full first page, and index 3, past the last page, gives nothing.
            Assert.Equal(2, Rows(bll.get_SpPageInfo(Where(2, 0))));
            Assert.Equal(0, Rows(bll.get_SpPageInfo(Where(2, 3))));
            // Runs the given SQL and returns its single value as an int.
            Assert.Equal(3, bll.GetCount("select count(*) from CLTXJL where JGSJ<'2024-03-03'"));
            // V_CLTXJL adds the site name DDMC to each passage.
            Assert.Equal("东门卡口", bll.getCLTXJL("select * from V_CLTXJL where JLID=1").Tables[0].Rows[0]["DDMC"]);
            // Selects passages 1 and 3 by an id list, with only the named columns.
            Assert.Equal(2, Rows(bll.getExportExcelColumn("1,3", "", "JLID,HPHM")));
            // Applies the where text as given; only passage 3 has HPYS 01.
            Assert.Equal(1, Rows(bll.getExportExcel("", "HPYS='01'")));
        }

        [Fact]
        public void PassageIsHandledBrowsedAndDeleted()
        {
            BllCLTXJL bll = new BllCLTXJL();
            // Passages 10 and 11 are dated April, outside the March windows that the other tests
            // count.
            Db.Exec(file, "insert into CLTXJL(JLID,HPHM,HPYS,DDID,CDID,JGSJ) values(10,'粤C11111','02',1,1,'2024-04-01 08:00:00'),(11,'粤C22222','02',1,1,'2024-04-01 08:01:00')");
            // Sets WFLX and CLZT on passage 10, stores the owner in CZXX and writes a TB_YHRZGL
            // entry, all three checked below; it returns "1" on success.
            Assert.Equal("1", bll.updateCLTXJL(new Cltxjl { JLID = 10, HPHM = "粤C11111", HPYS = "02", WFLX = "1301", CLZT = "1" },
                new Czxx { HPHM = "粤C11111", HPYS = "02", CZXM = "陈某" }, "admin"));
            Assert.Equal("超速", bll.getCLTXJL("select WFMC from V_CLTXJL where JLID=10").Tables[0].Rows[0][0]);
            Assert.Equal("陈某", Db.Scalar(file, "select CZXM from CZXX where HPHM='粤C11111'"));
            Assert.Equal("admin", Db.Scalar(file, "select YHM from TB_YHRZGL where RZLX='处理通行记录'"));
            // getLast and getFront take a where clause, the current JLID and a user. Within
            // JLID>=10, 11 follows 10 and nothing comes before 10.
            Assert.Equal(11L, bll.getLast("JLID>=10", "10", "admin").Tables[0].Rows[0]["JLID"]);
            Assert.Equal(0, Rows(bll.getFront("JLID>=10", "10", "admin")));
            // An unknown user gets no rows.
            Assert.Equal(0, Rows(bll.getLast("", "10", "nobody")));
            // After 11 is deleted, nothing follows 10.
            Assert.Equal("1", bll.deleteCLTXJL("11", "admin"));
            Assert.Equal(0, Rows(bll.getLast("JLID>=10", "10", "admin")));
            // Updating JLID 99, which has no row, returns "0".
            Assert.Equal("0", bll.updateCLTXJL(new Cltxjl { JLID = 99 }, "admin"));
            // Takes a comma-separated id list and returns the number of rows changed: 2 for ids 1
            // and 10.
            Assert.Equal(2, bll.UpdateScbj("1,10"));
        }

        [Fact]
        public void FlowStatisticsCountPassages()
        {
            BllCLTXJL bll = new BllCLTXJL();
            // Counts passages 1 and 2 at site 东门卡口 on 2024-03-01 into LL.
            Assert.Equal(2L, bll.getCLLTJ("2024-03-01 00:00:00", "2024-03-01 23:59:59", "东门卡口", "").Tables[0].Rows[0]["LL"]);
            // On lane 一车道 that day, one of the two passages has a WFLX, so WZS is 1 and WZBL is
            // the percentage 50.0.
            DataRow wz = bll.getWZBL("2024-03-01 00:00:00", "2024-03-01 23:59:59", "", "一车道").Tables[0].Rows[0];
            Assert.Equal(1L, wz["WZS"]);
            Assert.Equal(50.0, wz["WZBL"]);
            // Groups that day by hour in XS: 08 comes first, then 09.
            Assert.Equal("09", bll.getLLFX("2024-03-01", "", "").Tables[0].Rows[1]["XS"]);
            // Only passage 3 falls on 2024-03-02.
            Assert.Equal(1L, bll.getDayLLTJ("2024-03-02").Tables[0].Rows[0]["LL"]);
            // A passage two minutes old, in the same time format as the seeded ones, falls inside
            // the window "5" given to getRealtimeFlow below.
            Db.Exec(file, "insert into CLTXJL(HPHM,DDID,CDID,JGSJ) values('粤D1',1,1,@p0)", DateTime.Now.AddMinutes(-2).ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.Equal(1L, bll.getRealtimeFlow("", "", "5").Tables[0].Rows[0]["LL"]);
        }

        [Fact]
        public void BlackAndWhiteListsMatchPlatePatterns()
        {
            BllHMD hmd = new BllHMD();
            // The first insert for a HPHM/HPYS pair returns "1"; inserting the same pair again
            // does not.
            Assert.Equal("1", hmd.insertHMD(new Hmd { HPHM = "粤A12345", HPYS = "02", BKYY = "套牌" }, "admin"));
            Assert.NotEqual("1", hmd.insertHMD(new Hmd { HPHM = "粤A12345", HPYS = "02" }, "admin"));
            hmd.insertHMD(new Hmd { HPHM = "粤A88888", HPYS = "01" }, "admin");
            // Turns 粤A< into a LIKE pattern that matches both 粤A plates.
            string pattern = new KeyBord().getHPHM("粤A<");
            // "-1" as the second argument matches every HPYS, while "02" keeps one row.
            Assert.Equal(2, Rows(hmd.getHMD(pattern, "-1")));
            Assert.Equal(1, Rows(hmd.getHMD(pattern, "02")));
            // The two extra arguments cut the two matches down to a single row.
            Assert.Equal(1, Rows(hmd.getHMD(pattern, "-1", "1", "2")));
            // Returns the number of matches as a string.
            Assert.Equal("2", hmd.getCount(pattern, "-1"));
            Assert.Equal("1", hmd.deleteHMD("粤A88888", "01", "admin"));
            // Deleting an entry that is already gone returns "0".
            Assert.Equal("0", hmd.deleteHMD("粤A88888", "01", "admin"));
            BllBMD bmd = new BllBMD();
            Assert.Equal("1", bmd.insertBMD("粤O00001", "02", "警车", "全市", "admin"));
            // getBMD takes a LIKE pattern directly.
            Assert.Equal(1, Rows(bmd.getBMD("粤O%", "-1")));
            Assert.Equal("1", bmd.deleteBMD("粤O00001", "02", "admin"));
            // A null second argument ends in NullReferenceException.
            Assert.Throws<NullReferenceException>(() => hmd.getHMD("%", null));
        }

        [Fact]
        public void KeyBordTurnsPlateInputIntoLikePatterns()
        {
            KeyBord kb = new KeyBord();
            // Input is wrapped in % on both sides.
            Assert.Equal("%A%", kb.getHPHM("A"));
            // < becomes %, and it merges with the wrapping % next to it, so a lone < gives just %.
            Assert.Equal("%", kb.getHPHM("<"));
            Assert.Equal("%粤A123%", kb.getHPHM("粤A123"));
            // > becomes a single _, and the leading < merges into the leading %, so <>12 gives
            // %_12%.
            Assert.Equal("%_12%", kb.getHPHM("<>12"));
            Assert.Equal("%粤A_%", kb.getHPHM("粤A><"));
            // Uses the same mapping without the outer %, so 粤>1< gives 粤_1%.
            Assert.Equal("粤_1%", kb.getAdaptHPHM("粤>1<"));
        }

        [Fact]
        public void UploadsAreMarkedInChunks()
        {
            BllUpload bll = new BllUpload();
            Assert.Equal("1", bll.insertUpload("1", "审核员", "admin"));
            Assert.Equal("1", bll.insertUpload("2", "审核员", "admin"));
            // Sets one named column (dybj here, shzt below) to a value for each id in a
            // comma-ended list.
            Assert.Equal("1", bll.updateUpload("1,2,", "dybj", "1", "admin"));
            // Both uploads now have dybj 1 and are returned when searching on it.
            Assert.Equal(2, Rows(bll.searchUploadInfo("", "", "", "1", "", "", "1")));
            Assert.Equal("1", bll.updateUpload("2,", "shzt", "2", "admin"));
            Assert.Equal("2", bll.getUploadInfo("2").Tables[0].Rows[0]["SHZT"]);
            // Upload 1 keeps SHZT 0 because only 2 was listed.
            Assert.Equal("0", bll.getUploadInfo("1").Tables[0].Rows[0]["SHZT"]);
            // Naming column hphm does not return "1".
            Assert.NotEqual("1", bll.updateUpload("1,", "hphm", "x", "admin"));
        }

        [Fact]
        public void UsersLogInWithTheirRolesModulePowers()
        {
            BllUser bll = new BllUser();
            // Returns one row with a column per module code holding the role's power: CX "1" and
            // CL "0" from the seeded ROLEPOWER.
            DataTable login = bll.userLogin("admin", "pw");
            Assert.Equal("1", login.Rows[0]["CX"]);
            Assert.Equal("0", login.Rows[0]["CL"]);
            // A wrong password gives an empty table, not null.
            Assert.Equal(0, bll.userLogin("admin", "bad").Rows.Count);
            Assert.Equal("1", bll.addUser("li", "123", "1", "1", "admin"));
            // A second user with the same logon name is refused.
            Assert.NotEqual("1", bll.addUser("li", "456", "1", "1", "admin"));
            // Row 1 is the user just added, after admin in row 0.
            string id = bll.getUser("", "1").Tables[0].Rows[1]["ID"].ToString();
            // The old password is checked first; a wrong one returns "0".
            Assert.Equal("0", bll.updateUserPwd(id, "wrong", "789", "admin"));
            Assert.Equal("1", bll.updateUserPwd(id, "123", "789", "admin"));
            // Each user carries the name of their department.
            Assert.Equal("交警支队", bll.getAllUser().Tables[0].Rows[1]["DEPTNAME"]);
            Assert.Equal("1", bll.delUser(id, "admin"));
        }

        [Fact]
        public void RolesGetAPowerForEachModule()
        {
            BllUserRole bll = new BllUserRole();
            Assert.Equal("1", bll.insertUserRole("查询员", "只查询", "admin"));
            // Row 1 is the new role, after the seeded role 1.
            string role = bll.getUserRole("").Tables[0].Rows[1]["ID"].ToString();
            // Gives the role one ROLEPOWER row per module, so getUserPower then returns two rows.
            Assert.Equal("1", bll.roleModuleUpdate(role));
            Assert.Equal(2, Rows(bll.getUserPower(role)));
            // Sets the role's power for module 1 to "1".
            Assert.Equal("1", bll.updateModuleUserPower(role, 1, "1", "admin"));
            Assert.Equal(1L, bll.getSimpleUserPower(role).Tables[0].Rows[0]["YHQX"]);
            // Addresses one ROLEPOWER row by its own ID instead of by role and module.
            Assert.Equal("1", bll.updateUserPower(bll.getUserPower(role).Tables[0].Rows[1]["ID"].ToString(), 1, "admin"));
            Assert.Equal(2, Rows(bll.getUserModule()));
            // Deleting the role also removes its ROLEPOWER rows.
            Assert.Equal("1", bll.deleteUserRole(role, "admin"));
            Assert.Equal(0, Rows(bll.getUserPower(role)));
        }

        [Fact]
        public void DepartmentsAndTheirSites()
        {
            BllUserDept bll = new BllUserDept();
            // Takes a name and a parent id; the new department is then found as the first child of
            // department 1.
            Assert.Equal("1", bll.insertDept("一大队", "1", "admin"));
            string dept = bll.getChildDept("1").Tables[0].Rows[0]["ID"].ToString();
            // D02 is not yet linked to any department.
            Db.Exec(file, "insert into DDXX(DDBH,DDMC) values('D02','西门卡口')");
            // Two rows before D02 is linked and one after, as the next asserts show.
            Assert.Equal(2, Rows(bll.getOpDept(dept)));
            Assert.Equal("1", bll.insertDeptPower(dept, "D02", "admin"));
            Assert.Equal(1, Rows(bll.getOpDept(dept)));
            // A site number with no row returns "0".
            Assert.Equal("0", bll.insertDeptPower(dept, "D99", "admin"));
            DataTable sites = bll.getUserDept("admin", "pw");
            // deptID picks site 1, as text in ddid, out of the sites that admin's logon reaches.
            Assert.Equal("1", bll.deptID(sites, "3").Rows[0]["ddid"]);
            // A bad password gives no sites, so deptID returns nothing.
            Assert.Equal(0, bll.deptID(bll.getUserDept("admin", "bad"), "3").Rows.Count);
            Assert.Equal("1", bll.updateDept(dept, "一中队", "admin"));
            Assert.Equal("1", bll.deleteDeptPower(dept, "D02", "admin"));
            Assert.Equal("1", bll.deleteDept(dept, "admin"));
            // Once deleted, the department has no rows.
            Assert.Equal(0, Rows(bll.getDsDept(dept)));
        }

        [Fact]
        public void SitesLanesDevicesAndSettingsAreKept()
        {
            Assert.Equal("1", new BllDDXX().insertDDXX(new Ddxx { DDBH = "D03", DDMC = "南门卡口", DEPTID = 1 }));
            Assert.Equal(1, Rows(new BllDDXX().getDDXX("DDBH='D03'")));
            Assert.Equal("1", new BllCDXX().insertCDXX(new Cdxx { DDID = 1, CDBH = "02", CDMC = "二车道", XSFX = "由西向东" }));
            // Site 1 now has two lanes, 01 and 02.
            Assert.Equal(2, Rows(new BllCDXX().getXSFX("DDID=1")));
            // Each lane carries its site's name.
            Assert.Equal("东门卡口", new BllCDXX().getCDXX("CDBH='02'").Tables[0].Rows[0]["DDMC"]);
            Assert.Equal(2, Rows(new BllCDXX().getName("")));
            BllCDCS cdcs = new BllCDCS();
            // The asserts below take ID 1 to be this row; updateShortCDCS changes only the speeds
            // and leaves BZ as it was.
            cdcs.insertCDCS(new Cdcs { CDID = 1, XCXS = 80, DCXS = 60, ZDXS = 30, BZ = "晴" });
            Assert.Equal("1", cdcs.updateShortCDCS(new Cdcs { ID = 1, XCXS = 100, DCXS = 80, ZDXS = 40 }));
            Assert.Equal("晴", cdcs.getCDCS("ID=1").Tables[0].Rows[0]["BZ"]);
            Assert.Equal("1", new BllDevice().insertDevice(new Device { SBBS = "SB01", SBMC = "抓拍机", DDID = 1, CDID = 1, IP = "127.0.0.1" }));
            Assert.Equal("1", new BllDevice().deleteDevice("SB01"));
            Assert.Equal("1", new BllQJSZ().insertQJSZ(new QJSZ { QDDID = 1, ZDDID = 2, JL = 5000, XS = 100 }));
            Assert.Equal(1, Rows(new BllQJSZ().getQJSZ("JL=5000")));
            Assert.Equal("1", new BllSysconfig().insertSysconfig(new Sysconfig { CSMC = "TPFWQ", CSZ = "http://localhost/img" }));
            Assert.Equal(1, Rows(new BllSysconfig().getSysconfig("CSMC='TPFWQ'")));
            Assert.Equal("1", new bllWFLX().insertWFLX(new WFLX { BH = "1625", WFMC = "闯红灯", FKJE = 200, KF = 6 }, "admin"));
            // The seeded 1301 plus 1625 make two rows.
            Assert.Equal(2, Rows(new bllWFLX().getWFLX()));
            Assert.Equal("1", new bllWFLX().updateWFLX(new WFLX { BH = "1625", WFMC = "闯红灯", FKJE = 300, KF = 6 }, "admin"));
            // FKJE reads back as a long.
            Assert.Equal(300L, new bllWFLX().getWFLX("1625").Tables[0].Rows[0]["FKJE"]);
            // Deleting a site id that has no row returns "0".
            Assert.Equal("0", new BllDDXX().deleteDDXX("999"));
        }

        [Fact]
        public void RegionInterfacesVersionsAndPictures()
        {
            // One interface with config rows for sites 1 and 2, two version rows, and two pictures
            // of different TPLX for passage 1.
            Db.Exec(file, "insert into REGIONINTERFACE values(1,'广州','http://localhost/up','1'); insert into REGIONINTERFACECONFIG values(1,1,1,0),(2,1,2,0);" +
                "insert into SYSVER(BBH,GXSJ) values('1.0','2023-01-01'),('1.1','2024-01-01'); insert into TPJL(JLID,TPLX,TPLJ) values(1,'1','a.jpg'),(1,'2','b.jpg')");
            Assert.Equal(1, Rows(new BllRegionInterface().getRegionInterface("QYMC='广州'")));
            Assert.Equal("东门卡口", new BllRegionInterfaceConfig().getRegionInterfaceConfig("1").Tables[0].Rows[0]["DDMC"]);
            // Returns the number of rows changed: ID 1 exists and ID 9 does not, so the result is
            // 1.
            Assert.Equal(1, new BllRegionInterfaceConfig().updateRegionInterfaceConfig(new List<RegionInterfaceConfig> { new RegionInterfaceConfig { ID = 1, SFSC = 1 }, new RegionInterfaceConfig { ID = 9, SFSC = 1 } }, "admin"));
            // The later entry, 1.1, comes first.
            Assert.Equal("1.1", new BllSysver().getSysver().Tables[0].Rows[0]["BBH"]);
            // Takes the passage id and the TPLX.
            Assert.Equal("b.jpg", new BllTPJL().getTPJLById("1", "2").Tables[0].Rows[0]["TPLJ"]);
            Assert.Equal(2, Rows(new BllCLTXJL().getTPID("1")));
            Assert.Equal(2, Rows(new BllTPJL().getSingleTPJL("select * from TPJL where JLID=1")));
            Assert.Equal(2, Rows(new BllTPJL().getTPJL("select TPID from TPJL")));
        }

        [Fact]
        public void OwnersAreKeptOnePerPlate()
        {
            BllCZXX bll = new BllCZXX();
            // Inserts when the HPHM/HPYS pair is new and updates when it exists, so the second
            // call replaces the CZXM and leaves a single row.
            Assert.Equal("1", bll.addAndUpdate(new Czxx { HPHM = "粤E1", HPYS = "02", CZXM = "甲" }, "admin"));
            Assert.Equal("1", bll.addAndUpdate(new Czxx { HPHM = "粤E1", HPYS = "02", CZXM = "乙" }, "admin"));
            Assert.Equal("1", bll.insertCZXX(new Czxx { HPHM = "粤E2", HPYS = "02", CZXM = "丙" }, "admin"));
            // HPHM is treated as a LIKE pattern: 粤E% matches 粤E1 and 粤E2.
            Assert.Equal(2, bll.getCount(new Czxx { HPHM = "粤E%" }));
            Assert.Equal("乙", bll.getCZXX(new Czxx { HPHM = "粤E1" }).Tables[0].Rows[0]["CZXM"]);
            // With the paging arguments "1" and "2", 丙's row comes first.
            DataSet page = bll.getCZXX(new Czxx { HPHM = "粤E%" }, "1", "2");
            Assert.Equal("丙", page.Tables[0].Rows[0]["CZXM"]);
            string id = page.Tables[0].Rows[0]["ID"].ToString();
            Assert.Equal("1", bll.updateCZXX(new Czxx { ID = int.Parse(id), HPHM = "粤E2", HPYS = "01", CZXM = "丁" }, "admin"));
            Assert.Equal("1", bll.delCZXX(id, "admin"));
            // Unlike addAndUpdate, insertCZXX refuses a pair that is already stored.
            Assert.NotEqual("1", bll.insertCZXX(new Czxx { HPHM = "粤E1", HPYS = "02" }, "admin"));
        }

        [Fact]
        public void LogsAreFilteredAndPaged()
        {
            // Two 启动 entries a day apart and one 异常 entry.
            Db.Exec(file, "insert into SYSLOG(RZLX,RZNR,RZSJ) values('启动','服务启动','2024-03-01 08:00:00'),('异常','上传失败','2024-03-01 09:00:00'),('启动','服务启动','2024-03-02 08:00:00')");
            BllSysLog sys = new BllSysLog();
            // An empty bound is left open, so both 启动 entries from 2024-03-01 on are counted.
            Assert.Equal(2, sys.getCount("2024-03-01 00:00:00", "", "启动"));
            // With "1", "1" for paging, the first row is the later 启动 entry, so results run newest
            // first.
            Assert.Equal("2024-03-02 08:00:00", sys.getSysLogInfo("", "", "启动", "1", "1").Tables[0].Rows[0]["RZSJ"]);
            // Empty filters return all three entries.
            Assert.Equal(3, Rows(sys.getSysLogInfo("", "", "")));
            BllUserLog user = new BllUserLog();
            Db.Exec(file, "insert into TB_YHRZGL(YHM,RZLX,RZNR,CZSJ) values('zhang','登录','登录系统','2024-03-01 07:00:00')");
            // An end time on its own bounds the search.
            Assert.Equal(1, user.getCount("", "2024-03-01 23:00:00", "登录", "zhang"));
            Assert.Equal(1, Rows(user.getUserLogInfo("", "", "", "登录系统")));
            Assert.Equal(1, Rows(user.getUserLogInfo("", "", "登录", "", "10", "1")));
        }

        [Fact]
        public void TablesAreBackedUpAndRestored()
        {
            // A quote inside CSZ's neighbour CSMC and a null CSZ test how backup escapes values.
            Db.Exec(file, "insert into SYSCONFIG(ID,CSMC,CSZ) values(50,'it''s',null)");
            BllProBackup bll = new BllProBackup();
            // Scripts each row as an insert with bracketed names and quoted values. Quotes are
            // doubled, and nulls are written as NULL, including the unset BZ.
            string script = bll.backup("SYSCONFIG");
            Assert.Contains("insert into [SYSCONFIG]([ID],[CSMC],[CSZ],[BZ]) values('50','it''s',NULL,NULL);", script);
            Db.Exec(file, "delete from SYSCONFIG where ID=50");
            // Runs script text that starts at that row's insert; it returns "1" on success and
            // something else for a table that does not exist.
            Assert.Equal("1", bll.comeBack(script.Substring(script.IndexOf("insert into [SYSCONFIG]([ID],[CSMC],[CSZ],[BZ]) values('50'"))));
            Assert.Equal("it's", Db.Scalar(file, "select CSMC from SYSCONFIG where ID=50"));
            Assert.NotEqual("1", bll.comeBack("insert into NOSUCH values(1)"));
        }

        [Fact]
        public void UserConfigsAreSavedPerUser()
        {
            BllUserConfig bll = new BllUserConfig();
            // User 1's image settings as positional arguments; the sixth is TXWZ, read back below
            // as 左上.
            Assert.Equal("1", bll.update_imgConfig("1", "admin", "UTF-8", "1", "0", "左上", "cd", "rq", "wz", "{hphm}", "a", "b", "c", "1", "0"));
            // Stores per-user settings keyed by YHID; MYTS reads back as a long.
            Assert.Equal("1", bll.userConfig_config(new UserConfig { YHID = "1", MYTS = 20, MRDD = "D01", SXJG = 30 }));
            Assert.Equal("左上", bll.get_imgConfig("1").Tables[0].Rows[0]["TXWZ"]);
            Assert.Equal(20L, bll.getUserConfig("YHID='1'").Tables[0].Rows[0]["MYTS"]);
        }
    }
}
