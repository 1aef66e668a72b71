/*
 * Tests the course-selection business classes against one seeded database that xUnit builds once
 * through the CourseDb fixture and shares across every test in the class. Each test drives a
 * business object created with no connection argument, then reads the result back through the same
 * object or, where it offers no lookup, through raw SQL on the fixture's file. Rows persist
 * between tests, so assertions about totals compare two reads with each other instead of fixed
 * numbers, and new rows use names or IDs the seed data does not hold.
 */
using System;
using System.Data;
using BLL;
using Example;
using Model;
using Xunit;

namespace CourseElect.Tests
{
    /// <summary>A fresh database from src/CourseElect/schema.sql, with a school, a class, a term, a lesson opened by a teacher and a student.</summary>
    public class CourseDb
    {
        /// <summary>
        /// New database file made from the schema for this fixture; tests that run raw SQL use this
        /// path.
        /// </summary>
        public readonly string File = Db.Create("CourseElect");

        public CourseDb()
        {
            // Sets the ConnectionString app setting to the new file before any test creates a
            // business object.
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
            // Seed rows the tests rely on: teacher 1 opens lesson 1 for class 1 in term 1, amy has
            // status 4 and bob status 3 (the 'locked' row), and elective 1 for amy is
            // unauthorized.
            Db.Exec(File, "insert into T_school values (1,'North'); insert into T_series values (1,'Computing',1); insert into T_class values (1,'C1',1,'first class');" +
                " insert into T_status values (3,'locked'); insert into T_status values (4,'active'); insert into T_eduLevel values (1,'master');" +
                " insert into T_year values (1,'2024'); insert into T_grade values (1,1,1,'G1');" +
                " insert into T_term (termID,termName,termOrder,termInuse) values (1,'Spring',1,1);" +
                " insert into T_lesson (lsID,lsName,lsNum,lsCredits) values (1,'Databases','DB1',3);" +
                " insert into T_teacher (tcID,tcName,tcPwd,tcRealName,classID,statusID) values (1,'wang','pw','Wang Li',1,4);" +
                " insert into T_lessonOpen (loID,lsID,classID,tcID,termID) values (1,1,1,1,1);" +
                " insert into T_student (stID,stName,stPwd,stRealName,classID,statusID) values (1,'amy','pw','Amy',1,4);" +
                " insert into T_student (stID,stName,stPwd,stRealName,classID,statusID) values (2,'bob','pw','Bob',1,3);" +
                " insert into T_elect (electID,stID,loID,authorized) values (1,1,1,0)");
        }
    }

    /// <summary>
    /// Every test gets the same CourseDb instance, so a row one test leaves behind is seen by the
    /// others.
    /// </summary>
    public class CourseElectTests : IClassFixture<CourseDb>
    {
        private readonly CourseDb db;

        public CourseElectTests(CourseDb db)
        {
            this.db = db;
        }

        /// <summary>
        /// Takes an admin through add, login by name, field changes, IP record and delete. The
        /// email is set twice, first by Update and then by UpdateadminEmail, and the final c@x
        /// shows the later call wins; after Delete, login returns null.
        /// </summary>
        [Fact]
        public void AdminLoginAndUpkeep()
        {
            B_admin admin = new B_admin();
            admin.Add("a@x", "1.1.1.1", "root", "secret", "Root", "123");
            T_admin a = admin.login("root");
            Assert.Equal("secret", a.adminPwd);
            admin.Update("b@x", "Root2", "456", a.adminID.ToString());
            admin.UpdateadminEmail("c@x", a.adminID.ToString());
            admin.updateIP("root", "2.2.2.2");
            a = admin.login("root");
            Assert.Equal(new[] { "c@x", "Root2", "2.2.2.2" }, new[] { a.adminEmail, a.adminRealName, a.adminIP });
            admin.Delete(a.adminID.ToString());
            Assert.Null(admin.login("root"));
        }

        /// <summary>
        /// A name holding quote characters is expected to be matched as a literal name, so login
        /// finds no admin.
        /// </summary>
        [Fact]
        public void AdminLoginTakesTheNameAsText()
        {
            Assert.Null(new B_admin().login("x' or '1'='1"));
        }

        /// <summary>
        /// Reads the seeded school chain back through each lookup; schoolID comes back as a long,
        /// so the expected value is 1L rather than 1, and getGrade("1", "1") matches the single
        /// seeded grade row.
        /// </summary>
        [Fact]
        public void SchoolsSeriesAndClasses()
        {
            B_school s = new B_school();
            Assert.Equal("Computing", s.Getseries("1").Tables[0].Rows[0]["seriesName"]);
            Assert.Equal("C1", s.GetClass("1").Tables[0].Rows[0]["className"]);
            Assert.Equal(1L, s.GetSeriesClass("1").Tables[0].Rows[0]["schoolID"]);
            Assert.Equal("locked", s.GetStatus("3"));
            Assert.Single(s.getGrade("1", "1").Tables[0].Rows);
        }

        /// <summary>
        /// updataTerm makes the given term the one that GetTerm() with no arguments reports.
        /// GetTermDataSet("1") gives only term 1. The test switches back to term 1 before deleting
        /// the new term, so GetTerm() reports Spring again at the end.
        /// </summary>
        [Fact]
        public void TermsAddEditAndSwitch()
        {
            B_term t = new B_term();
            t.addTerm(new T_term { termName = "Autumn", termBeginTime = new DateTime(2024, 9, 1), termEndTime = new DateTime(2025, 1, 15), termOrder = 2 });
            DataRow added = t.GetTermDataSet().Tables[0].Select("termName='Autumn'")[0];
            T_term term = t.GetTerm(added["termID"].ToString());
            Assert.Equal(new DateTime(2024, 9, 1), term.termBeginTime);
            term.termName = "Fall";
            t.editTerm(term);
            t.updataTerm(term.termID.ToString());
            Assert.Equal("Fall", t.GetTerm());
            Assert.Single(t.GetTermDataSet("1").Tables[0].Rows);
            t.updataTerm("1");
            t.deletTerm(term.termID.ToString());
            Assert.Equal("Spring", t.GetTerm());
        }

        /// <summary>
        /// searchByName finds the lesson from part of its name, "etw" inside "Networks". lsNum
        /// reports whether a lesson number is in use, and deletLesson removes by that number, not
        /// by lsID.
        /// </summary>
        [Fact]
        public void LessonsAddFindEditDelete()
        {
            B_lesson l = new B_lesson();
            l.addlesson(new T_lesson { lsName = "Networks", lsNum = "NET1", lsIntro = "intro", lsCredits = 2, lsPrice = 10, lsLength = 30, addDate = new DateTime(2024, 1, 2), lsExpLength = 4 });
            Assert.True(l.lsNum("NET1"));
            DataRow row = l.searchByName("etw", "").Tables[0].Rows[0];
            T_lesson ls = l.GetLesson(row["lsID"].ToString());
            ls.lsCredits = 5;
            l.editlesson(ls);
            Assert.Equal(5, l.GetLesson(ls.lsID.ToString()).lsCredits);
            l.deletLesson("NET1");
            Assert.False(l.lsNum("NET1"));
        }

        /// <summary>
        /// Other tests add lessons to the shared database, so totals are compared between calls
        /// instead of to a constant. Row 1 of GetLessionDataSet(10, 0) equals row 0 of
        /// GetLessionDataSet(1, 1), which fits reading the arguments as page size and zero-based
        /// page index. searchByName matches the name or the number, so "Page1" and "PG2" find two
        /// different lessons, and two empty terms return every lesson.
        /// </summary>
        [Fact]
        public void LessonPagesAndSearchByEitherField()
        {
            B_lesson l = new B_lesson();
            for (int i = 0; i < 3; i++)
                l.addlesson(new T_lesson { lsName = "Page" + i, lsNum = "PG" + i, addDate = new DateTime(2020, 1, 1 + i) });
            Assert.Equal(l.GetLessionCount(), l.GetLessionName().Tables[0].Rows.Count);
            Assert.Equal(l.GetLessionDataSet(10, 0).Tables[0].Rows[1]["lsNum"], l.GetLessionDataSet(1, 1).Tables[0].Rows[0]["lsNum"]);
            Assert.Equal(2, l.searchByName("Page1", "PG2").Tables[0].Rows.Count);
            Assert.Equal(l.GetLessionCount(), l.searchByName("", "").Tables[0].Rows.Count);
        }

        /// <summary>
        /// "Old" is added after "New" but has the earlier addDate and is listed first, so the order
        /// comes from addDate, not insertion; the pattern allows other lessons between the two.
        /// </summary>
        [Fact]
        public void LessonPagesSortByAddDate()
        {
            B_lesson l = new B_lesson();
            l.addlesson(new T_lesson { lsName = "New", lsNum = "D2024", addDate = new DateTime(2024, 1, 1) });
            l.addlesson(new T_lesson { lsName = "Old", lsNum = "D2023", addDate = new DateTime(2023, 12, 1) });
            string nums = "";
            foreach (DataRow row in l.GetLessionDataSet(100, 0).Tables[0].Rows) nums += row["lsNum"] + ",";
            Assert.Matches("D2023,.*D2024,", nums);
        }

        /// <summary>
        /// The new opening's ID is read with max(loID) straight from the file. In updatebyID the
        /// first value becomes courswwareURL and the ninth JPKCname, and addphoto sets picURL;
        /// showLesson takes the teacher and lesson names from seeded teacher 1 and lesson 1.
        /// </summary>
        [Fact]
        public void LessonOpenings()
        {
            B_lessonOpen o = new B_lessonOpen();
            o.InsertLessonOpen(new[] { "1", "1", "1", "2024-03-01", "cw", "cm", "ex", "tx", "pr", "exam", "idx", "1", "Best course", "", "1" });
            Assert.Equal(o.GetCountLessonlist(), o.GetLessonList(10, 0).Tables[0].Rows.Count);
            int loID = Convert.ToInt32(Db.Scalar(db.File, "select max(loID) from T_lessonOpen"));
            o.updatebyID(new[] { "cw2", "cm", "ex", "tx", "pr", "exam", "idx", "1", "Renamed" }, loID.ToString());
            o.addphoto("p.jpg", loID.ToString());
            Assert.Equal("cw2", o.GetLessonOpen(loID.ToString()).courswwareURL);
            V_showlesson show = o.showLesson(loID.ToString());
            Assert.Equal(new[] { "Renamed", "p.jpg", "Wang Li", "Databases" }, new[] { show.JPKCname, show.picURL, show.tcRealName, show.lsName });
            o.Delete(loID.ToString());
            Assert.Null(o.GetLessonOpen(loID.ToString()));
        }

        /// <summary>
        /// Valida returns true while a teacher name is free and false once it is taken. After one
        /// updateIP, tcLoginTimes is 1, so updateIP also counts a login. fillDg takes a condition
        /// on the tc alias and reaches the school name through the class. GetTeacherName("1") gives
        /// two rows, the seeded teacher and li, and status 3 makes login return null before delete
        /// removes the row.
        /// </summary>
        [Fact]
        public void TeachersRegisterLoginAndUpkeep()
        {
            B_teacher t = new B_teacher();
            Assert.True(t.Valida("li"));
            t.insert(new[] { "li", "pw", "Li Na", "Dr", "1", "1", "", "", "", "", "", "", "2024-01-01", "", "0", "", "F", "4" });
            Assert.False(t.Valida("li"));
            T_teacher li = t.login("li");
            string id = li.tcID.ToString();
            t.updateIP("li", "3.3.3.3");
            t.UpdatePwd(id, "new");
            Assert.True(t.checkPwd(id, "new"));
            Assert.False(t.checkPwd(id, "pw"));
            Assert.Equal(1, t.GetTeacher(id).tcLoginTimes);
            Assert.Equal("North", t.fillDg("tc.tcID=" + id).Tables[0].Rows[0]["schoolName"]);
            Assert.Equal(2, t.GetTeacherName("1").Tables[0].Rows.Count);
            Assert.Equal("Databases", t.T_LoBYteacherID("1").Tables[0].Rows[0]["lsName"]);
            t.UpdateStatus(id, "3");
            Assert.Null(t.login("li"));
            t.delete(id);
            Assert.Null(t.GetTeacher(id));
        }

        /// <summary>
        /// updateIP stores the address and brings amy's login count to 1; bob carries status 3 from
        /// the seed data, and login returns null for him.
        /// </summary>
        [Fact]
        public void StudentLoginSkipsLockedStudents()
        {
            B_student s = new B_student();
            s.updateIP("amy", "4.4.4.4");
            T_student amy = s.login("amy");
            Assert.Equal(new object[] { "4.4.4.4", 1 }, new object[] { amy.stLastIP, amy.stLoginTimes });
            Assert.Null(s.login("bob"));
        }

        /// <summary>
        /// Elective 7 is added beside seeded elective 1 for the same student and opening. Auth("7",
        /// 1) authorizes it, so GetAllElect with 1 returns only it and sets the ref total to 1
        /// while elective 1 stays unauthorized. The last of the seven score values, 85, is what the
        /// score field reads back, and GetStu_lo("1") lists both of student 1's electives. An
        /// unknown ID makes uptateSocore return false, and an ID that is not a number throws
        /// FormatException.
        /// </summary>
        [Fact]
        public void ElectivesAuthorizeListAndScore()
        {
            Db.Exec(db.File, "insert into T_elect (electID,stID,loID,authorized) values (7,1,1,0)");
            B_elect e = new B_elect();
            int all = 0;
            e.Auth("7", 1);
            DataSet ds = e.GetAllElect(1, ref all, 10, 0);
            Assert.Equal(new object[] { 1, 7L }, new object[] { all, ds.Tables[0].Rows[0]["electID"] });
            Assert.Equal(1, e.GetAllElectBy("stID=1", 1, ref all, 10, 0).Tables[0].Rows.Count);
            B_student_E_lo se = new B_student_E_lo();
            Assert.True(se.uptateSocore(new[] { "good", "90", "ok", "80", "fine", "well done", "85" }, "7"));
            Assert.Equal("85", se.GetLostInf("7").score);
            Assert.Equal(2, se.GetStu_lo("1").Tables[0].Rows.Count);
            Assert.Single(se.Get_Sercher("score='85'").Tables[0].Rows);
            Assert.False(se.uptateSocore(new[] { "", "", "", "", "", "", "" }, "999"));
            Assert.Throws<FormatException>(() => e.Auth("7 or 1=1", 1));
        }

        /// <summary>
        /// The termName filter is expected to keep every opening, so both counts match. Delete
        /// takes a comma-separated list of IDs and removes both rows 50 and 51.
        /// </summary>
        [Fact]
        public void LessonOpeningLookups()
        {
            B_lo lo = new B_lo();
            Assert.Equal("Databases", lo.Getls("1").Tables[0].Rows[0]["lsName"]);
            Assert.Equal("Wang Li", lo.GetTeacher("1").Tables[0].Rows[0]["tcRealName"]);
            Assert.Equal(lo.GetAlllo().Tables[0].Rows.Count, lo.GetAlllo("termName='Spring'").Tables[0].Rows.Count);
            Db.Exec(db.File, "insert into T_lessonOpen (loID,lsID,classID,tcID,termID) values (50,1,1,1,1),(51,1,1,1,1)");
            lo.Delete("50,51");
            Assert.Empty(lo.GetAlllo("loID in (50,51)").Tables[0].Rows);
        }

        /// <summary>
        /// Class 1 resolves to school North and teacher 1 to class C1; an unknown class ID gives
        /// null instead of throwing.
        /// </summary>
        [Fact]
        public void ClassAndTeacherInformation()
        {
            B_ShowClassInf s = new B_ShowClassInf();
            Assert.Equal("North", s.ShowClassInfBy("1").schoolName);
            Assert.Equal("C1", s.ShowteacherInfBy("1").className);
            Assert.Null(s.ShowClassInfBy("99"));
        }

        /// <summary>
        /// Insert returns the new U_ID, and ExistsUserInfo returns that ID for a matching name and
        /// password or 0 when the password differs. Update and Del return the count of affected
        /// rows, 1 here. RecordCount is read after GetcUserInfoList and holds the two users this
        /// test inserted.
        /// </summary>
        [Fact]
        public void UserInfoUpkeepAndPages()
        {
            cUserInfo u = new cUserInfo();
            int id = u.Insert(new cUserInfoInfo { U_Name = "u1", U_Pwd = "p" });
            u.Insert(new cUserInfoInfo { U_Name = "u2", U_Pwd = "p" });
            Assert.Equal(id, u.ExistsUserInfo(new cUserInfoInfo { U_Name = "u1", U_Pwd = "p" }));
            Assert.Equal(0, u.ExistsUserInfo(new cUserInfoInfo { U_Name = "u1", U_Pwd = "bad" }));
            Assert.Equal(1, u.Update(new cUserInfoInfo { U_ID = id, U_Name = "u1b", U_Pwd = "p" }));
            Assert.Equal("u1b", u.GetcUserInfoInfo(id).U_Name);
            Assert.Equal("u2", ((cUserInfoInfo)u.GetcUserInfoList(1, 2)[0]).U_Name);
            Assert.Equal(2, u.RecordCount);
            Assert.Equal(1, u.Del(id));
            Assert.Null(u.GetcUserInfoInfo(id));
        }
    }
}
