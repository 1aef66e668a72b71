/*
 * Exercises the school records in T_XX_2010 and the tables tied to them. It covers creating,
 * renaming and deleting a school together with its report rows, and the rules that reject a
 * school. It also covers code-name lookups, the add-or-rename helper, the check for a repeated
 * higher-education code, and the comparison with the XG_ copies of the tables. Since all tests
 * share one EduFixture database, each test works in regions of its own (5201, 6101, 33 and
 * others), and searches are filtered by region so that rows left by other tests do not change the
 * counts.
 */
using System;
using System.Data;
using BLL;
using BLL.Common;
using BLL.DataTransfers;
using Xunit;

namespace EduStat.Tests
{
    /// <summary>School base data: clsEntityXX, XXFuZhuXinXi, clsGetSchoolInfo, clsUpdateSchoolInfo, clsCheekSchoolCodeUnique, clsMoreData.</summary>
    [Collection("EduStat")]
    public class SchoolTests
    {
        private readonly EduFixture _db;

        public SchoolTests(EduFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Builds an unsaved 2010 school with affiliation 23; P_DQOID follows the fixture's
        /// DQ-plus-code naming, so the default region matches the DQ1101 row.
        /// </summary>
        private static clsEntityXX School(string xxdm, string name, string dqdm = "1101", string xxlb = "4111")
        {
            clsEntityXX xx = new clsEntityXX();
            xx.Year = 2010;
            xx.P_DQDM = dqdm;
            xx.P_DQOID = "DQ" + dqdm;
            xx.P_LSGXDM = "23";
            xx.P_XXLBDM = xxlb;
            xx.P_XXDM = xxdm;
            xx.P_XXMC = name;
            return xx;
        }

        [Fact]
        public void CreateUpdateAndDeleteSchool()
        {
            Assert.True(School("30001", "北京第一中学").Create());
            clsEntityXX xx = clsEntityXX.GetXXByLsgxXxdmDqdmXxlb("23", "30001", "1101", "4111", 2010);
            // Create stores the initial letters of the name, so 北京第一中学 gives BJDYZX.
            Assert.Equal("BJDYZX", xx.PPYSZM);
            // The report row is keyed by the P_OID that Create generated and carries PSJLX '11'.
            _db.Exec("INSERT INTO T_JB2_1_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX, PXSS_NCS) VALUES (@p0, '1101', '30001', '23', '4111', '11', 500)", xx.P_OID);

            // renaming the school moves its report rows and makes them temporary again
            xx.Year = 2010;
            xx.P_XXMC = "东城第一中学";
            xx.P_XXDM = "30009";
            // The name and the code change in one Update call.
            Assert.True(xx.Update());
            Assert.Equal("DCDYZX", clsEntityXX.Get_XXbyOID(2010, xx.P_OID).PPYSZM);
            // The report row now holds the new code 30009, and its PSJLX has changed from '11' to
            // '00'.
            Assert.Equal("30009|00", _db.Scalar("SELECT PXXDM || '|' || PSJLX FROM T_JB2_1_2010 WHERE POID = @p0", xx.P_OID));

            // A second report table holds a row too, so the delete below is checked against both
            // T_JB2_1 and T_JB1_4.
            _db.Exec("INSERT INTO T_JB1_4_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX, PFL, PX1) VALUES (@p0, '1101', '30009', '23', '4111', '11', '2', 1)", xx.P_OID);
            Assert.True(xx.DeleteByOID("2010", xx.P_OID));
            Assert.Null(clsEntityXX.Get_XXbyOID(2010, xx.P_OID));
            // COUNT(*) comes back as a long, hence 0L.
            Assert.Equal(0L, _db.Scalar("SELECT COUNT(*) FROM T_JB2_1_2010 WHERE POID = @p0", xx.P_OID));
            Assert.Equal(0L, _db.Scalar("SELECT COUNT(*) FROM T_JB1_4_2010 WHERE POID = @p0", xx.P_OID));
        }

        [Fact]
        public void SchoolRules()
        {
            // With Year left unset, Create throws a plain Exception carrying this message.
            Assert.Equal("没有指定年份", Assert.Throws<Exception>(() => new clsEntityXX { P_XXMC = "x" }.Create()).Message);
            // a higher-education code (starting with 1) may not be used in two provinces
            _db.AddSchool("GX1", "11", "10001", "21", "11", "北京大学");
            // Region 32 is a different province from region 11, where code 10001 already exists.
            Assert.Equal("省之间高校代码不允许重复", Assert.Throws<Exception>(() => School("10001", "某大学", "32", "11").Create()).Message);
            // another school with the same four codes in the region
            _db.AddSchool("DUP1", "1101", "30002", "23", "4111", "甲校");
            clsEntityXX other = School("30002", "乙校");
            other.P_OID = "DUP2";
            // DUP1 shares the region, code, affiliation and type, so a row other than DUP2 itself
            // matches and the result is true.
            Assert.True(other.IsHasRemoveItSelf());
            // the report group of a school: 1 higher education, 3 affiliation x4/x5, else 2
            Assert.Equal(1, new clsEntityXX { P_XXDM = "10001", P_LSGXDM = "21" }.GetJiBiaoIndex());
            // Code 10001 gives 1; with a code starting with 3, affiliation 24 gives 3 and
            // affiliation 23 gives 2.
            Assert.Equal(3, new clsEntityXX { P_XXDM = "30001", P_LSGXDM = "24" }.GetJiBiaoIndex());
            Assert.Equal(2, new clsEntityXX { P_XXDM = "30001", P_LSGXDM = "23" }.GetJiBiaoIndex());
        }

        [Fact]
        public void SchoolsWithTheSameNameOrData()
        {
            _db.AddSchool("D1", "52010000", "30001", "23", "4111", "同名学校");
            _db.AddSchool("D2", "52010001", "30002", "23", "4111", "同名学校");
            // Two schools with one name in regions under 5201 make GetCFXX list both.
            Assert.Equal(2, clsEntityXX.GetCFXX("2010").Select("PDQDM LIKE '5201%'").Length);
            // different schools of one type and region whose report rows hold the same figures
            _db.Exec("INSERT INTO T_JB1_1_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX, PXSS_NCS) VALUES ('D1', '52010000', '30001', '23', '4111', '11', 10), ('D2', '52010001', '30002', '23', '4111', '11', 10)");
            // Both schools have PXSS_NCS 10 in T_JB1_1, so GetCFDataXX lists both.
            Assert.Equal(2, clsEntityXX.GetCFDataXX("2010").Select("PDQDM LIKE '5201%'").Length);
            _db.Exec("UPDATE T_JB1_1_2010 SET PXSS_NCS = 11 WHERE POID = 'D2'");
            // Once the figures are 10 and 11, neither school is listed.
            Assert.Empty(clsEntityXX.GetCFDataXX("2010").Select("PDQDM LIKE '5201%'"));
        }

        [Fact]
        public void LookupsOfSchoolCodes()
        {
            Assert.Equal(3, XXFuZhuXinXi.GetXXLBByFirstChar("4", "2010").Rows.Count);
            // A first character that matches no type returns null, not an empty table.
            Assert.Null(XXFuZhuXinXi.GetXXLBByFirstChar("9", "2010"));
            Assert.Equal("城市初中", XXFuZhuXinXi.GetXXLBMCBYDM("4111", "2010"));
            Assert.Equal("县级", XXFuZhuXinXi.GetLSGXMCBYDM("23"));
            Assert.Equal(4, XXFuZhuXinXi.GetPiPeiGuanXiInnerLSGXAndLBDM("2010").Rows.Count);
            _db.AddSchool("GX2", "11", "10002", "21", "11", "清华大学");
            // GetGXDM is given only the year and the school code, and it finds the school inserted
            // in region 11.
            Assert.Equal("清华大学", new clsGetSchoolInfo().GetGXDM("2010", "10002").Tables[0].Rows[0]["PXXMC"]);
        }

        [Fact]
        public void UpdateSchoolInfoAddsOrRenames()
        {
            clsUpdateSchoolInfo up = new clsUpdateSchoolInfo();
            string oid = null;
            // The first call creates the school and hands its new OID back through the ref
            // argument.
            Assert.True(up.UpdateSchoolInfo("2010", "1101", "23", "4131", "30100", "东城高中", "区教委", ref oid));
            string again = null;
            // The same four codes with a new name rename the existing school: the OID returned
            // equals the first, and the initials follow the new name.
            Assert.True(up.UpdateSchoolInfo("2010", "1101", "23", "4131", "30100", "东城实验高中", "区教委", ref again));
            Assert.Equal(oid, again);
            Assert.Equal("DCSYGZ", _db.Scalar("SELECT PPYSZM FROM T_XX_2010 WHERE POID = @p0", oid));
            // The renamed school has no report rows, so CheckSchoolHasData is false.
            Assert.False(up.CheckSchoolHasData("2010", "1101", "23", "4131", "30100"));
            // A region code with no T_DQ_2010 row throws, with the code inside the message.
            Assert.Equal("不存在99地区代码", Assert.Throws<Exception>(() => up.UpdateSchoolInfo("2010", "99", "23", "4131", "1", "x", "", ref oid)).Message);
        }

        [Fact]
        public void DuplicateHigherEducationCodeInOneRegion()
        {
            string msg = null;
            // No school in region 6101 exists yet, so the check passes.
            Assert.True(clsCheekSchoolCodeUnique.CheckShoolCodeUnique("2010", "6101", ref msg));
            _db.AddSchool("U1", "61010000", "10501", "21", "11", "西北大学");
            _db.AddSchool("U2", "61010000", "10501", "21", "11", "西北大学分校");
            // Two schools in 61010000 share code 10501, which fails the check for 6101.
            Assert.False(clsCheekSchoolCodeUnique.CheckShoolCodeUnique("2010", "6101", ref msg));
        }

        [Fact]
        public void CompareWithModificationLibrary()
        {
            _db.AddSchool("M1", "33", "30001", "23", "4111", "本机学校");
            // M1 exists only in the local table and M2 only in the XG_ table, both in region 33.
            _db.Exec("INSERT INTO XG_T_XX_2010 (POID, PDQDM, PXXDM, PXXMC) VALUES ('M2', '33', '30002', '修改库学校')");
            clsMoreData more = new clsMoreData();
            Assert.True(more.IsHaveMoreSchool("2010", "XG_", "33"));
            DataSet ds = more.GetMoreSchool("2010", "XG_", "33");
            // Table 0 holds the school found only locally and table 1 the one found only in XG_.
            Assert.Equal("M1", ds.Tables[0].Rows[0]["POID"]);
            Assert.Equal("M2", ds.Tables[1].Rows[0]["POID"]);
            // An empty prefix deletes from the local tables.
            Assert.True(more.deleteSchool("2010", "", new[] { "M1" }));
            Assert.Null(clsEntityXX.Get_XXbyOID(2010, "M1"));
        }

        [Fact]
        public void DeleteSchoolFromModificationLibrary()
        {
            _db.Exec("INSERT INTO XG_T_XX_2010 (POID, PDQDM, PXXDM, PXXMC) VALUES ('M3', '33', '30003', '修改库学校'); INSERT INTO XG_T_JB2_1_2010 (POID) VALUES ('M3')");
            // With prefix XG_, both the school row and its report row are removed from the XG_
            // tables.
            Assert.True(new clsMoreData().deleteSchool("2010", "XG_", new[] { "M3" }));
            Assert.Equal(0L, _db.Scalar("SELECT (SELECT COUNT(*) FROM XG_T_XX_2010 WHERE POID = 'M3') + (SELECT COUNT(*) FROM XG_T_JB2_1_2010 WHERE POID = 'M3')"));
        }
    }
}
