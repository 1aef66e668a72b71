/*
 * Integration tests for the OrgChart manager classes, on one database file that OrgDb creates,
 * points ConnectionString at and seeds with three trainees and a course. Most tests add a record,
 * find it again through getAll by a unique field, change it, read it back by id and delete it. All
 * tests share the file, so each uses values no other test uses. Lookups of missing records are
 * expected to return null, and modify or delete calls return 1 when a row matched and 0 when none
 * did.
 */
using System;
using System.Linq;
using Bll;
using Example;
using Model;
using Xunit;

namespace OrgChart.Tests
{
    /// <summary>A fresh database from src/OrgChart/schema.sql, with two trainees and a course of class B1.</summary>
    public class OrgDb
    {
        /// <summary>
        /// The field initializer creates the file before the constructor points the connection
        /// string at it.
        /// </summary>
        public readonly string File = Db.Create("OrgChart");

        public OrgDb()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
            // Two trainees are in class B1 and one in B2, and there is a course for B1 only. These
            // rows serve the class lookups in ClassTraineesAndCourses.
            Db.Exec(File, "insert into xueyuan (name,banji) values ('Zhang','B1'),('Li','B1'),('Wu','B2'); insert into kecheng (name,banji) values ('Safety','B1')");
        }
    }

    public class OrgChartTests : IClassFixture<OrgDb>
    {
        /// <summary>
        /// The parameter is unused, but requesting it makes xUnit create and seed OrgDb first.
        /// </summary>
        public OrgChartTests(OrgDb db)
        {
        }

        [Fact]
        public void AdminUpkeep()
        {
            adminManage m = new adminManage();
            Assert.Equal(1, m.Addadmin(new admin { Un = "root", Pwd = "pw" }));
            // Addadmin gives no id back, so the record is found again by its user name.
            admin a = m.getAll().Single(x => x.Un == "root");
            a.Pwd = "new";
            Assert.Equal(1, m.modifyadmin(a));
            Assert.Equal("new", m.getById(a.Id).Pwd);
            Assert.Equal(a.Id, m.GetadminByUn("root").Id);
            Assert.Equal(1, m.deladmin(a.Id));
            // After deletion, both lookups return null rather than an empty object.
            Assert.Null(m.GetadminByUn("root"));
            Assert.Null(m.getById(a.Id));
        }

        [Fact]
        public void EmployeesAddModifyDelete()
        {
            employeeManage m = new employeeManage();
            m.Addemployee(new employee { Num = "E01", Name = "Wang", Mart = "Sales", Msrid = "clerk", Rssj = new DateTime(2015, 3, 1) });
            employee e = m.getAll().Single(x => x.Num == "E01");
            // The join date must round-trip as the same DateTime.
            Assert.Equal(new DateTime(2015, 3, 1), e.Rssj);
            e.Mart = "Finance";
            m.modifyemployee(e);
            Assert.Equal("Finance", m.getById(e.Id).Mart);
            Assert.Equal(1, m.delemployee(e.Id));
        }

        [Fact]
        public void EmployeesByDepartmentNumberPositionAndYears()
        {
            employeeManage m = new employeeManage();
            m.Addemployee(new employee { Num = "S101", Name = "Ma", Mart = "Shop", Msrid = "seller", Rssj = new DateTime(2010, 1, 1) });
            m.Addemployee(new employee { Num = "S102", Name = "Niu", Mart = "Shop", Msrid = "head seller", Rssj = new DateTime(2022, 1, 1) });
            Assert.Equal(2, m.GetemployeeByMart("Shop").Count);
            // "S10" is only a leading part of both numbers, and both are found. GetemployeeDyNum
            // below needs the whole number.
            Assert.Equal(2, m.GetemployeeByNum("S10").Count);
            Assert.Equal("Niu", m.GetemployeeDyNum("S102").Name);
            // For a partial number GetemployeeDyNum still returns an object, only with Name null,
            // so the null check is made on the property.
            Assert.Null(m.GetemployeeDyNum("S1").Name);
            // "seller" does not pick up "head seller", so the position must match in full.
            Assert.Equal("Ma", m.GetemployeeseByNum("seller").Single().Name);
            Assert.Equal("Ma", m.GetemployeeseByNum("seller", "2019-01-01").Single().Name);
            // Ma joined in 2010, before 2019-01-01, and is listed. Niu joined in 2022 and is not.
            Assert.Contains(m.GetemployeeseByDate("2019-01-01"), x => x.Num == "S101");
            Assert.DoesNotContain(m.GetemployeeseByDate("2019-01-01"), x => x.Num == "S102");
        }

        [Fact]
        public void OrgChartPositions()
        {
            orgchartsetManage m = new orgchartsetManage();
            m.Addorgchartset(new orgchartset { Aid = "manager", Cs = "3" });
            orgchartset o = m.getAll().Single(x => x.Aid == "manager");
            o.Cs = "5";
            m.modifyorgchartset(o);
            Assert.Equal("5", m.getById(o.Id).Cs);
            // The update by Aid changes one row, replacing Cs 5 with 7.
            Assert.Equal(1, m.modifyorgchartsetByAid(new orgchartset { Aid = "manager", Cs = "7" }));
            Assert.Equal("7", m.GetorgchartsetByAid("manager").Cs);
            Assert.Equal(1, m.delorgchartset(o.Id));
            Assert.Null(m.GetorgchartsetByAid("manager"));
        }

        [Fact]
        public void Institutions()
        {
            jigouManage m = new jigouManage();
            m.Addjigou(new jigou { Name = "HQ", Addr = "Main St" });
            jigou j = m.getAll().Single(x => x.Name == "HQ");
            // Saving a null Addr stores null, and it reads back as null.
            j.Addr = null;
            m.modifyjigou(j);
            Assert.Null(m.getById(j.Id).Addr);
            Assert.Equal(1, m.deljigou(j.Id));
        }

        [Fact]
        public void ShoukaSlszAndTjsjTables()
        {
            shoukaManage sk = new shoukaManage();
            sk.Addshouka(new shouka { Enumber = "E01", Aid = "clerk", Cs = "1" });
            shouka s = sk.getAll().Single(x => x.Enumber == "E01");
            Assert.Equal("clerk", sk.getById(s.Id).Aid);
            Assert.Equal("1", sk.GetshoukaByEid("E01").Cs);
            Assert.Equal(1, sk.delshouka(s.Id));

            slszmanage sl = new slszmanage();
            sl.Addslsz(new slsz { Mart = "Sales", Sl = 12 });
            slsz z = sl.getAll().Single(x => x.Mart == "Sales");
            z.Sl = 15;
            sl.modifyslsz(z);
            Assert.Equal(15, sl.getById(z.Id).Sl);

            tjsjManage tj = new tjsjManage();
            tj.Addtjsj(new tjsj { Name = "Q1", Kssj = new DateTime(2024, 1, 1), Jssj = new DateTime(2024, 3, 31) });
            tjsj t = tj.getAll().Single(x => x.Name == "Q1");
            Assert.Equal(new DateTime(2024, 3, 31), tj.getById(t.Id).Jssj);
            Assert.Equal(1, tj.deltjsj(t.Id));
        }

        [Fact]
        public void ClassTraineesAndCourses()
        {
            banjitable b = new banjitable();
            // Zhang and Li are the B1 trainees and are expected in insertion order. Wu, in B2, is
            // left out.
            Assert.Equal(new[] { "Zhang", "Li" }, b.xueyuanxinxi("B1").Rows.Cast<System.Data.DataRow>().Select(r => (string)r["name"]));
            Assert.Equal("Safety", b.kecheng("B1").Rows[0]["name"]);
            // An unknown class gives an empty table, not null.
            Assert.Equal(0, b.kecheng("B9").Rows.Count);
        }

        [Fact]
        public void UnknownIdsChangeNothing()
        {
            Assert.Null(new employeeManage().getById(999));
            Assert.Equal(0, new employeeManage().delemployee(999));
            Assert.Equal(0, new jigouManage().modifyjigou(new jigou { Id = 999, Name = "none" }));
        }
    }
}
