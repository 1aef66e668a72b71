/*
 * Exercises region base data: creating, renumbering and deleting regions for a year, how a new
 * code spreads to schools and report tables, region lists and name lookups, the explanations of
 * auxiliary codes, the set-up region and the custom lists. The tests add regions of their own (42,
 * 4201, 45) next to the fixture's 11 and 1101, which they also read.
 */
using System;
using System.Data;
using BLL;
using BLL.CustomList;
using Xunit;

namespace EduStat.Tests
{
    /// <summary>Region base data: clsEntityDQ, DqFuZhuXinXi, clsCustomList.</summary>
    [Collection("EduStat")]
    public class RegionTests
    {
        private readonly EduFixture _db;

        public RegionTests(EduFixture db)
        {
            _db = db;
        }

        private static clsEntityDQ Region(string oid, string dqdm, string name)
        {
            // Builds a region whose full and short names are the same, with every attribute code
            // set to 1.
            clsEntityDQ dq = new clsEntityDQ();
            dq.P_OID = oid;
            dq.P_DQDM = dqdm;
            dq.P_MC = name;
            dq.P_JC = name;
            dq.P_JJSXDM = dq.P_XZQHDM = dq.P_PJJYQKDM = dq.P_BJSXDM = dq.P_SXMZDM = "1";
            return dq;
        }

        [Fact]
        public void CreateRenumberAndDeleteRegion()
        {
            // Create returns true once the region is saved for the given year.
            Assert.True(Region("DQ42", "42", "湖北省").Create(2010));
            Assert.True(Region("DQ4201", "4201", "武汉市").Create(2010));
            _db.AddSchool("WH1", "4201", "30001", "23", "4111", "武汉一中");
            // A report row whose region column and key both hold the old code 4201.
            _db.Exec("INSERT INTO T_F1_2010 VALUES ('4201', '4201')");
            // Create fills PPYSZM, which is WHS for this region.
            Assert.Equal("WHS", clsEntityDQ.GetDqByDm("4201", 2010).PPYSZM);

            // a new code is carried into the schools and the region's report tables
            clsEntityDQ wh = clsEntityDQ.Get_DQbyOID(2010, "DQ4201");
            wh.P_DQDM = "4202";
            // Renumbering rewrites the code in the region's schools and in both columns of its
            // report rows.
            Assert.True(wh.Update(2010));
            Assert.Equal("4202", _db.Scalar("SELECT PDQDM FROM T_XX_2010 WHERE POID = 'WH1'"));
            Assert.Equal("4202", _db.Scalar("SELECT P_KEY FROM T_F1_2010 WHERE PDQDM = '4202'"));

            // a region with sub-regions can't be deleted; a leaf takes its schools with it
            Assert.Equal("42有下级代码存在不允许删除！", Assert.Throws<Exception>(() => clsEntityDQ.GetDqByDm("42", 2010).Delete(2010)).Message);
            Assert.True(clsEntityDQ.GetDqByDm("4202", 2010).Delete(2010));
            Assert.False(clsEntityDQ.IsHas("4202", 2010));
            // Deleting the leaf region removes its school WH1 too.
            Assert.Null(clsEntityXX.Get_XXbyOID(2010, "WH1"));
        }

        [Fact]
        public void UpdateOfAnAbsentRegionChangesNothing()
        {
            // An OID that is not in the table makes Update return false, and the fixture region
            // 1101 keeps its code.
            Assert.False(Region("DQ99", "99", "无此地区").Update(2010));
            Assert.Equal("1101", clsEntityDQ.Get_DQbyOID(2010, "DQ1101").P_DQDM);
        }

        [Fact]
        public void NewCodeReachesTheLaterReportTablesOfLaterYears()
        {
            // a year after 2011 takes the default table list; its tables are made here
            _db.Exec("CREATE TABLE T_DQ_2012 AS SELECT * FROM T_DQ_2010 WHERE 0");
            _db.Exec("CREATE TABLE T_XX_2012 AS SELECT * FROM T_XX_2010 WHERE 0");
            // 28 report tables here and 28 F4 tables below; two columns, the region code and the
            // key, are enough for the renumbering.
            foreach (string t in "JB1_1 JB1_2 JB1_3 JB1_4 JB2_1 JB2_2 JB2_3 JB2_4 JB3_1 JB3_2 JB3_3 JB3_4 JB4 JB5 JBBC1 JBBC2 JBBC3 F1 F2_1 F2_1F F2_2 F2_2F F3 F3F F5_1 F5_1F F5_2 F5_2F".Split(' '))
                _db.Exec("CREATE TABLE T_" + t + "_2012 (PDQDM CHAR(8), P_KEY VARCHAR(8))");
            for (int i = 1; i <= 14; i++)
                foreach (string f in new[] { "", "F" })
                    _db.Exec("CREATE TABLE T_F4_" + i + f + "_2012 (PDQDM CHAR(8), P_KEY VARCHAR(8))");
            Assert.True(Region("DQ45", "45", "广西").Create(2012));
            // A row in T_F4_11, one of the later-year tables, holding the old code 45.
            _db.Exec("INSERT INTO T_F4_11_2012 VALUES ('45', '45')");
            clsEntityDQ gx = clsEntityDQ.Get_DQbyOID(2012, "DQ45");
            gx.P_DQDM = "46";
            Assert.True(gx.Update(2012));
            Assert.Equal("46", _db.Scalar("SELECT PDQDM FROM T_F4_11_2012"));
        }

        [Fact]
        public void RegionListsAndNames()
        {
            // The sub-regions of 11 begin with 1101.
            Assert.Equal("1101", clsEntityDQ.GetNextStage("11", 2010).Rows[0]["PDQDM"]);
            Assert.Equal(2, clsEntityDQ.GetDQTableFilterByDqdm(2010, "11", true).Rows.Count);
            string oid = null;
            // The name is returned, and the OID comes back through the ref argument.
            Assert.Equal("东城区", clsEntityDQ.GetAreaName(2010, "1101", ref oid));
            Assert.Equal("DQ1101", oid);
            Assert.True(clsEntityDQ.GetUpStage("1101", 2010));
            Assert.Equal("1", Array.Find(clsEntityDQ.Get_DQ(2010), d => d.P_DQDM == "1101").P_SXMZDM);
            Assert.Equal("1", clsEntityDQ.GetDqByDm("1101", 2010).P_SXMZDM);
            Assert.Equal("JJSX一", DqFuZhuXinXi.GetJiJingShuXing("1"));
            Assert.Equal("已普及", DqFuZhuXinXi.GetPuJiJiaoYu("1"));
            // A code without an explanation gives an empty string.
            Assert.Equal(string.Empty, DqFuZhuXinXi.GetZhengQuHua("9"));
        }

        [Fact]
        public void SetUpRegionIsSavedAndRead()
        {
            // The set-up region saved for 2010 is then read back by its code.
            Assert.True(clsEntityDQ.UpdateDqSetUpInfo("1101", "东城区", "2010"));
            Assert.Equal("1101", clsEntityDQ.GetSetUpDqdm("2010"));
        }

        [Fact]
        public void CustomListsAreSaved()
        {
            // The DataSet has tables named "1" and "2"; rows are added in place and the whole set
            // is saved at once.
            DataSet ds = clsCustomList.GetData("2010");
            ds.Tables["1"].Rows.Add(1, "山区县");
            ds.Tables["2"].Rows.Add(1, "1101");
            Assert.True(clsCustomList.SaveData("2010", ds));
            Assert.Equal("1101", clsCustomList.GetData("2010").Tables["2"].Rows[0]["PDQDM"]);
        }
    }
}
