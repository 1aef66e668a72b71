/*
 * xUnit tests for the personnel-records and system-administration business layer, run against one
 * fresh database that the fixture points appSettings at. All tests share that database and their
 * order isn't fixed. Tests therefore use distinct department ids, ID-card and document codes, or
 * user ids, so that filtered lists only see their own rows. Results are read as DataSets, data
 * readers or models, and the tests check them by row counts and values. The dictionary tests read
 * id 1 back and assume the table was empty before.
 */
using System;
using System.Data;
using System.Data.Common;
using Example;
using Xunit;
using B = MelmeRix.BLL.MR;
using M = MelmeRix.Model.MR;
using BS = MelmeRix.BLL.Sys;
using SM = MelmeRix.Model.Sys;

namespace MelmeRix.Tests
{
    /// <summary>One fresh database for the class; the part reads appSettings "ConnectionString".</summary>
    public class MelmeRixFixture
    {
        /// <summary>
        /// Created once per test class through IClassFixture; the constructor then writes its
        /// connection string into the setting that the business layer reads.
        /// </summary>
        public readonly string File = Db.Create("MelmeRix");

        public MelmeRixFixture()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
        }
    }

    public class MelmeRixTests : IClassFixture<MelmeRixFixture>
    {
        private readonly string file;

        public MelmeRixTests(MelmeRixFixture f)
        {
            file = f.File;
        }

        /// <summary>
        /// Add returns 1 on success. The new EmpID is then found by department and name, so each
        /// caller uses a name that is unique within its department id. BranchID is set equal to the
        /// department id.
        /// </summary>
        private static int NewEmployee(string name, string idCard, string docCode, int depID)
        {
            Assert.Equal(1, new B.Employee().Add(new M.Employee { EmpName = name, IDCard = idCard, DocCode = docCode, DepID = depID, BranchID = depID }));
            return Convert.ToInt32(new B.Employee().GetList("", depID.ToString(), name).Tables[0].Rows[0]["EmpID"]);
        }

        private static int Rows(DataSet ds)
        {
            return ds.Tables[0].Rows.Count;
        }

        [Fact]
        public void EmployeesAreAddedUpdatedListedAndDeleted()
        {
            B.Employee bll = new B.Employee();
            int id = NewEmployee("张三", "E1", "D1", 11);
            M.Employee m = bll.GetModel(id);
            m.EmpName = "张三丰";
            Assert.Equal(1, bll.Update(m));
            bll.UpdateField(id.ToString(), "北京", "a@b.c", "139", "", "010", "", "HR");
            // The list filter takes a department id and a name fragment, so the updated name is
            // found by part of it. The reader is disposed before the delete runs.
            Assert.Equal("张三丰", bll.GetList(11, "", "三丰").Tables[0].Rows[0]["EmpName"]);
            using (DbDataReader dr = bll.GetModelByEmpID(id.ToString()))
            {
                Assert.True(dr.Read());
                Assert.Equal("北京", dr["Address"]);
            }
            // Deleting the same id again returns 0, and GetModel for a missing id returns null.
            Assert.Equal(1, bll.Delete(id));
            Assert.Null(bll.GetModel(id));
            Assert.Equal(0, bll.Delete(id));
        }

        [Fact]
        public void EmployeeDuplicatesAreRefused()
        {
            B.Employee bll = new B.Employee();
            int id = NewEmployee("李四", "E2", "D2", 12);
            // Add refuses a repeated ID card with 2 and a repeated document code with 3. Update
            // refuses a change to another employee's ID card with 2. A non-numeric EmpID throws
            // FormatException.
            Assert.Equal(2, bll.Add(new M.Employee { EmpName = "x", IDCard = "E2", DocCode = "new" }));
            Assert.Equal(3, bll.Add(new M.Employee { EmpName = "x", IDCard = "new", DocCode = "D2" }));
            NewEmployee("王五", "E3", "D3", 12);
            M.Employee m = bll.GetModel(id);
            m.IDCard = "E3";
            Assert.Equal(2, bll.Update(m));
            Assert.Throws<FormatException>(() => bll.GetModelByEmpID("x"));
        }

        [Fact]
        public void BlankIDCardsAndDocCodesAreNoDuplicates()
        {
            // Both adds must return 1: an empty or whitespace ID card and an empty document code
            // don't count as duplicates of each other.
            NewEmployee("吴十", "", "", 16);
            NewEmployee("郑十", " ", "", 16);
        }

        [Fact]
        public void EmployeeRecordsAreKeptAndGoWithTheEmployee()
        {
            int id = NewEmployee("赵六", "E4", "D4", 13);
            new B.Fam_Member().Add(new M.Fam_Member { EmpID = id, MemberName = "赵母", Relation = "母亲" });
            new B.EduLog().Add(new M.EduLog { EmpID = id, School = "北大" });
            // The job-log Add takes the department id separately, and GetList returns it as a long
            // (13L), as SQLite integers come back.
            new B.JobLog().Add(new M.JobLog { EmpID = id, WorkStatusID = 1 }, 13);
            new B.Rewa_Pani().Add(new M.Rewa_Pani { EmpID = id, RewaName = "先进" });
            new B.Train().Add(new M.Train { EmpID = id, TrainName = "安全" });
            new B.Profession().Add(new M.Profession { EmpID = id, ProfessName = "工程师" });
            // Update on the singleton record returns 1 for this new employee, and the date is
            // stored as the text given.
            Assert.Equal(1, new B.Singleton().Update(id, "2010-01-01", "独生"));
            Assert.Equal("赵母", new B.Fam_Member().GetList(id.ToString()).Tables[0].Rows[0]["MemberName"]);
            Assert.Equal(1, Rows(new B.EduLog().GetList(id)));
            Assert.Equal(13L, new B.JobLog().GetList(id.ToString(), "1").Tables[0].Rows[0]["DepID"]);
            Assert.Equal(1, Rows(new B.Rewa_Pani().GetList(id.ToString())));
            Assert.Equal(1, Rows(new B.Train().GetList(id.ToString())));
            Assert.Equal(1, Rows(new B.Profession().GetList(id)));
            Assert.Equal("2010-01-01", Db.Scalar(file, "select SingletonBirthday from Singleton_B where EmpID=@p0", id));
            // Deleting the employee also removes the family and job-log rows, so both lists come
            // back empty.
            new B.Employee().Delete(id);
            Assert.Equal(0, Rows(new B.Fam_Member().GetList(id.ToString())));
            Assert.Equal(0, Rows(new B.JobLog().GetList(id.ToString(), "1")));
        }

        [Fact]
        public void EmployeeListsFilterByTheirParameters()
        {
            int id = NewEmployee("孙七", "E5", "D5", 14);
            // The extra fields are set straight in SQL, and each list call is then tried with a
            // matching and a non-matching filter: the sex, retire, party and weave values must all
            // match.
            Db.Exec(file, "update Employee set Retire='退休',SexID=2,WeaveID=3,PartyID=4 where EmpID=@p0", id);
            Db.Exec(file, "insert into Singleton_B(EmpID,SingletonFlag) values(@p0,'光荣')", id);
            Assert.Equal(1, Rows(new B.Employee().GetOldCadreList(0, "孙", "2", "退休")));
            Assert.Equal(0, Rows(new B.Employee().GetOldCadreList(0, "孙", "1", "")));
            Assert.Equal(1, Rows(new B.Employee().GetListByParams("14", "", "4", "3", "", "", "孙")));
            Assert.Equal(0, Rows(new B.Employee().GetListByParams("14", "", "5", "", "", "", "孙")));
            Assert.Equal(1, Rows(new B.Employee().GetListBySingletonFlag("", "光荣", "3")));
            Assert.Equal(1, Rows(new B.Employee().GetWeaveList("3")));
        }

        [Fact]
        public void UserFindsItsEmployeeAndHomeInfo()
        {
            Db.Exec(file, "insert into Branch(BranchID,BranchName) values(15,'总公司')");
            Db.Exec(file, "insert into Department(DepID,BranchID,DepName) values(15,15,'人事部')");
            int id = NewEmployee("周八", "E6", "D6", 15);
            Db.Exec(file, "insert into Sys_User(UserID,LoginName,UserPsd,UserName,RoleID,EmpID) values(50,'zhou','pw','周八',5,@p0)", id);
            // An unknown user id gives EmpID 0, but GetUserName for the same unknown id throws
            // NullReferenceException. In the info array, index 2 is the user name and index 6 is
            // the department name.
            Assert.Equal(id, new B.Employee().GetEmpID(50));
            Assert.Equal(0, new B.Employee().GetEmpID(51));
            string[] info = new B.Employee().GetDepInfoByUserID(50);
            Assert.Equal("周八", info[2]);
            Assert.Equal("人事部", info[6]);
            Assert.Equal("周八", new BS.User().GetUserName(50));
            Assert.Throws<NullReferenceException>(() => new BS.User().GetUserName(51));
        }

        [Fact]
        public void DepartmentsAndBranchesAreKept()
        {
            B.Department bll = new B.Department();
            // Add returns the new DepID. Exists matches by department name. The branch-list filter
            // takes a comma-separated id list, and the unknown 9 is ignored.
            int id = bll.Add(new M.Department { BranchID = 2, DepName = "财务部" });
            Assert.True(bll.Exists("财务部"));
            Assert.False(bll.Exists("无此部"));
            bll.UpdateTelandFax(new M.Department { DepID = id, DepTel = "123", DepFax = "456" });
            Assert.Equal("456", bll.GetModel(id).DepFax);
            Assert.Equal(1, Rows(bll.GetListByBranchIDList("2,9")));
            new B.Branch().Add(new M.Branch { BranchName = "分公司" });
            // The new branch is read from the last row of the list, which assumes the list keeps
            // insert order.
            Assert.Equal("分公司", new B.Branch().GetList().Tables[0].Rows[Rows(new B.Branch().GetList()) - 1]["BranchName"]);
        }

        [Fact]
        public void RolePowersFilterBranchesAndDepartments()
        {
            Db.Exec(file, "insert into Branch(BranchID,BranchName) values(7,'七公司'),(8,'八公司')");
            Db.Exec(file, "insert into Department(DepID,BranchID,DepName) values(71,7,'a'),(72,7,'b'),(73,7,'c')");
            Db.Exec(file, "insert into Sys_Role(RoleID,RoleName,RoleParentID) values(20,'经理',2),(21,'管理员',1)");
            // The power code "7|71,73" gives role 20 branch 7 with departments 71 and 73. That
            // yields two power rows, and role 20 sees 2 of branch 7's 3 departments. Role 21 has
            // parent 1 and sees all 3.
            new BS.Power().Add(new SM.Power { RoleID = 20, PowerCode = "7|71,73" });
            DataSet powers = new B.PowerSet().GetPowerList(20);
            Assert.Equal(2, Rows(powers));
            Assert.Equal("73", powers.Tables[0].Rows[1]["DepID"]);
            Assert.Equal(2, Rows(new B.Department().GetList(7, 20)));
            Assert.Equal(3, Rows(new B.Department().GetList(7, 21)));
            Assert.Equal(1, Rows(new B.Branch().GetList(20)));
            Assert.Equal(2, new BS.Role().GetParentID(20));
            // After its powers are deleted, role 20 has no power rows but still shows up in the
            // list of roles under parent 2.
            new BS.Role().DeleteRolePower(20);
            Assert.Equal(0, Rows(new BS.Power().GetListByRoleID(20)));
            Assert.Equal(1, Rows(new BS.Role().GetList(2)));
        }

        [Fact]
        public void DictionariesAreKept()
        {
            // Each dictionary table is assumed empty before, so each first added row has id 1,
            // which the reads below use.
            new B.Nation_B().Add(new M.Nation_B { NationName = "汉族" });
            new B.Party_B().Add(new M.Party_B { PartyName = "群众" });
            new B.Position_B().Add(new M.Position_B { PositionName = "会计" });
            new B.Sex_B().Add(new M.Sex_B { SexName = "女" });
            new B.Wedlock_B().Add(new M.Wedlock_B { WedlockC = "已婚" });
            new B.Educat_B().Add(new M.Educat_B { EduCatName = "本科" });
            new B.Technicalevel_B().Add(new M.Technicalevel_B { TechnicalName = "高工" });
            Db.Exec(file, "insert into WorkStatus_B values(1,'在职')");
            Assert.Equal("汉族", new B.Nation_B().GetModel(1).NationName);
            Assert.Equal("群众", new B.Party_B().GetListByPartyID(1).Tables[0].Rows[0]["PartyName"]);
            using (DbDataReader dr = new B.Position_B().GetReaderByPositionID(1))
                Assert.True(dr.Read() && (string)dr["PositionName"] == "会计");
            Assert.Equal(1, Rows(new B.Sex_B().GetListBySexID(1)));
            Assert.Equal(1, Rows(new B.Wedlock_B().GetListByWedlockID(1)));
            Assert.Equal(1, Rows(new B.Educat_B().GetListByEduCatID(1)));
            Assert.Equal(1, Rows(new B.Technicalevel_B().GetListByTechnicalLevelID(1)));
            Assert.Equal("在职", new B.WorkStatus().GetList("1").Tables[0].Rows[0]["WorkStatusName"]);
            new B.Sex_B().Delete(1);
            Assert.Null(new B.Sex_B().GetModel(1));
        }

        [Fact]
        public void DiariesSmsAndTasksAreKept()
        {
            // Add returns the new diary id, which the reader lookup takes back as text together
            // with the EmpID.
            int diary = new B.Diary().Add(new M.Diary { EmpID = 90, DiaryTitle = "周报", DiaryDate = DateTime.Now });
            using (DbDataReader dr = new B.Diary().GetReaderByEmpIDAndDiaryID("90", diary.ToString()))
                Assert.True(dr.Read());
            B.Diary diaries = new B.Diary();
            Assert.True(Rows(diaries.GetAllList()) >= 1);
            MelmeRix.BLL.Sms.Sms sms = new MelmeRix.BLL.Sms.Sms();
            // The read-flag list for 90 holds the message until Update marks it read. The full
            // list for 90 still holds it.
            int sid = sms.Add(new MelmeRix.Model.Sms.Sms { SendUserID = 90, ReceiveUserID = 91, SmsContent = "开会" });
            Assert.Equal(1, Rows(sms.GetListReadFlag(90)));
            sms.Update(sid);
            Assert.Equal(0, Rows(sms.GetListReadFlag(90)));
            Assert.Equal(1, Rows(sms.GetList(90)));
            MelmeRix.BLL.Task.Task task = new MelmeRix.BLL.Task.Task();
            // Tasks are filtered by calendar day, so a task at 9:00 counts for its own day only.
            task.Add(new MelmeRix.Model.Task.Task { UserID = 90, TaskDate = new DateTime(2024, 3, 1, 9, 0, 0), TaskTitle = "盘点" });
            Assert.Equal(1, Rows(task.GetList(90, "2024-03-01")));
            Assert.Equal(0, Rows(task.GetList(90, "2024-03-02")));
        }

        [Fact]
        public void LoginAndProgramMenus()
        {
            Db.Exec(file, "insert into Sys_System(SystemID,SystemName,SystemPath) values(3,'人事','/hr/')");
            Db.Exec(file, "insert into Sys_Role(RoleID,RoleName,RoleParentID,SystemID) values(30,'人事员',3,3)");
            Db.Exec(file, "insert into Sys_User(UserID,LoginName,UserPsd,UserName,RoleID) values(60,'hr','pw','人事员',30)");
            // A good login returns "1" followed by the user id, the name and the role id. A wrong
            // password returns "2", and an unknown login "0".
            Assert.Equal(new[] { "1", "60", "人事员", "30" }, new BS.User().CheckLogin("hr", "pw"));
            Assert.Equal("2", new BS.User().CheckLogin("hr", "bad")[0]);
            Assert.Equal("0", new BS.User().CheckLogin("nobody", "pw")[0]);
            new BS.ProgramClass().Add(new SM.ProgramClass { ProgramClassName = "档案", RoleID = 30 });
            int cls = Convert.ToInt32(new BS.ProgramClass().GetDataSetByRoleID("30").Tables[0].Rows[0]["ProgramClassID"]);
            new BS.Program().Add(new SM.Program { SystemID = 3, ProgramClassID = cls, ProgramName = "雇员", ProgramPath = "emp.aspx", ProgramSort = 1 });
            new BS.Program().Add(new SM.Program { SystemID = 3, ProgramClassID = cls, ProgramName = "部门", ProgramPath = "dep.aspx", ProgramSort = 2 });
            DataTable progs = new BS.Program().GetList(3).Tables[0];
            int p1 = Convert.ToInt32(progs.Rows[0]["ProgramID"]), p2 = Convert.ToInt32(progs.Rows[1]["ProgramID"]);
            // Only the first program is linked to the class for the role, so the user can reach
            // emp.aspx but not dep.aspx, and the left frame lists one program.
            new BS.System().InsertProgramClassAndProgram(cls, p1);
            Assert.True(new BS.User().GetUserProgram(60, "emp.aspx"));
            Assert.False(new BS.User().GetUserProgram(60, "dep.aspx"));
            Assert.Equal(1, Rows(new BS.Program().GetListForFrameLeft(30)));
            Assert.Equal(1, Rows(new BS.Program().GetExistProgramByClassIDAndRoleID(cls, 30)));
            // SwapSort swaps the two sort values, so the program that was second now comes first
            // in the class list.
            new BS.Program().SwapSort(p1, p2);
            Assert.Equal("部门", new BS.Program().GetDataSetByProgramClassID(cls).Tables[0].Rows[0]["ProgramName"]);
            Assert.Equal("/hr/", new BS.System().GetSystemPath("30"));
            Assert.Equal(3, new BS.System().GetSystemIDByRoleID("30"));
            // An unknown role gives system id 0. Deleting the class returns 1 and leaves no
            // programs under it.
            Assert.Equal(0, new BS.System().GetSystemIDByRoleID("99"));
            Assert.Equal(1, new BS.System().DeleteProgramClassAndProgram(cls));
            Assert.Equal(0, Rows(new BS.Program().GetExistProgramByClassID(cls)));
        }

        [Fact]
        public void SystemLogPagesNewestFirst()
        {
            BS.LogInfo log = new BS.LogInfo();
            for (int i = 1; i <= 3; i++)
                log.Add(new SM.LogInfo { UserID = 70, LogTime = new DateTime(2024, 1, i), LogContent = "登录" + i });
            // The arguments are page size, page number and a where clause. Three entries with page
            // size 2 give entries 3 and 2 on page 1, newest first, and entry 1 alone on page 2.
            DataSet page = log.GetList(2, 1, "UserID=70");
            Assert.Equal(2, Rows(page));
            Assert.Equal("登录3", page.Tables[0].Rows[0]["LogContent"]);
            Assert.Equal("登录1", log.GetList(2, 2, "UserID=70").Tables[0].Rows[0]["LogContent"]);
        }
    }
}
