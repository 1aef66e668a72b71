/*
 * Checks the lookups and operator functions of BllPublicInfo and PublicClass against the rows
 * seeded by AlviRiaDb. The tests cover the operator login results, password and status changes,
 * the reference tables, the department tree, host registration, and the import of customer
 * departments from a DataSet. A test that adds rows uses codes no other test uses, such as
 * operator E09, so the shared database stays predictable.
 */
using System.Data;
using AlviRia.BLL;
using AlviRia.DataModel;
using Xunit;

namespace AlviRia.Tests
{
    [Collection("AlviRia")]
    public class PublicTests
    {
        private readonly AlviRiaDb db;

        public PublicTests(AlviRiaDb db)
        {
            this.db = db;
        }

        [Fact]
        public void OperatorLoginRules()
        {
            BllPublicInfo bll = new BllPublicInfo();
            decimal card;
            bool needCard;
            // E02 logs in with result 0 and is marked as needing a card, with card 88 from its
            // seeded row.
            Assert.Equal(0, bll.CheckEmpInfo("E02", "456", out card, out needCard));
            Assert.True(needCard);
            Assert.Equal(88m, card);
            // A wrong password gives -2, an unknown operator -1, and the seeded operator with
            // status 3 gives -3.
            Assert.Equal(-2, bll.CheckEmpInfo("E02", "wrong", out card, out needCard));
            Assert.Equal(-1, bll.CheckEmpInfo("NOBODY", "456", out card, out needCard));
            Assert.Equal(-3, bll.CheckEmpInfo("E03", "789", out card, out needCard));
        }

        [Fact]
        public void PasswordAndStatusChange()
        {
            db.Exec("INSERT INTO BASE_EMP VALUES ('E09','004','新人',9,'old',1,1,0)");
            BllPublicInfo bll = new BllPublicInfo();
            decimal card;
            bool needCard;
            Assert.True(bll.UpdateEmpPwd("E09", "new"));
            Assert.Equal(0, bll.CheckEmpInfo("E09", "new", out card, out needCard));
            // After status 3 is set, the correct password also gives -3, the same as seeded E03.
            Assert.True(bll.UpdateEmpStatus("E09", 3));
            Assert.Equal(-3, bll.CheckEmpInfo("E09", "new", out card, out needCard));
            string name = "";
            int id = 0;
            bll.GetEmpInfo("E09", ref name, ref id);
            Assert.Equal("新人", name);
            Assert.Equal(9, id);
        }

        [Fact]
        public void PublicLookups()
        {
            BllPublicInfo bll = new BllPublicInfo();
            Assert.Equal("一卡通中心", bll.GetSysPara().DPNAME);
            Assert.Equal("中国", ((BASE_COUNTRYInfo)bll.GetCountry()[0]).COUNTRYNAME);
            Assert.Equal("学生卡", ((BASE_CARDTYPEInfo)bll.GetCardType()[0]).TYPENAME);
            Assert.Equal(3m, bll.GetBatNumInfo(3).BATNUM);
            Assert.Equal("软件系", bll.GetByDeptCode("0101").DPNAME2);
            Assert.Equal("软件系", bll.GetDP2("01").Tables[0].Rows[0]["DPNAME2"]);
            // Terminals 11 and 12 are the POS terminals at station 1, port 1; terminal 21 is on
            // port 2.
            Assert.Equal(2, bll.GetTermInfo(1, 1, "POS").Count);
            Assert.Single(bll.GetStationInfo());
            Assert.True(bll.GetEmpInfo().Count >= 3);

            PublicClass pc = new PublicClass();
            // For E01 the server id is 2, and the area name is that of area 2.
            Assert.Equal(2, pc.GetServerIDByEmpCode("E01"));
            Assert.Equal("西区", pc.GetAreaName("E01"));
            Assert.Equal("张三", pc.GetEmpName("E01"));
            Assert.Equal("一卡通中心", pc.SysName());
            // The children of 000 come back in code order and include 003, which sits under 002.
            DataTable children = pc.GetAllChildrenDept("000");
            Assert.Equal(new[] { "002", "003", "004" }, new[] { children.Rows[0][0], children.Rows[1][0], children.Rows[2][0] });
        }

        [Fact]
        public void RegisterHostAndImportCustomerDepartments()
        {
            BllPublicInfo bll = new BllPublicInfo();
            // RegisterSys returns the system parameter row, so its name matches the seeded one.
            Assert.Equal("一卡通中心", bll.RegisterSys("发卡机2", 2, "x").DPNAME);
            DataSet ds = new DataSet();
            DataTable t = ds.Tables.Add();
            t.Columns.Add("一级部门");
            t.Columns.Add("二级部门");
            t.Rows.Add("外语学院", "英语系");
            // Importing the same row with 1 and then with 2 leaves department 0201 named after the
            // second column.
            Assert.True(bll.InsertCustDept(ds, 1, 3, 1, 4));
            Assert.True(bll.InsertCustDept(ds, 2, 3, 1, 4));
            Assert.Equal("英语系", bll.GetByDeptCode("0201").DPNAME2);
            t.Rows.Clear();
            t.Rows.Add("计算机学院", "");
            t.Rows.Add("新闻学院", "");
            // For rows with an empty second column, 新闻学院 is added exactly once.
            Assert.True(bll.InsertCustDept(ds, 1, 3, 2, 4));
            Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM BASE_CUSTDEPT WHERE DPNAME1='新闻学院'"));
            // A first-level name with no matching department makes InsertCustDept throw an
            // exception carrying the message asserted.
            t.Rows[0][0] = "不存在学院";
            Assert.Contains("上级部门未找到", Assert.Throws<System.Exception>(() => bll.InsertCustDept(ds, 2, 3, 1, 4)).Message);
        }
    }
}
