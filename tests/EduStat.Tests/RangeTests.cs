/*
 * Checks the range calculations that sum report fields over regions, schools and school types; the
 * super range calculations that lay categories out by region; their per-year variants; and the
 * code and field explanation lookups. clsRangeCalc is configured through properties, after which
 * Calc returns a DataSet. The super range classes take their settings in the constructor and
 * either build a clsReportData through Calc or fill one passed to SetupRD. Dialogs raised by the
 * code are counted through MessageBoxes.Closed.
 */
using System;
using System.Collections;
using System.Data;
using BLL;
using BLL.RangeCalc;
using BLL.RangeCalc.Explain;
using Xunit;

namespace EduStat.Tests
{
    /// <summary>
    /// Range calculations over the final report rows of Shandong (fixture data): clsRangeCalc, the
    /// super range calculations Z1/Z5/Z6 and their 2010/2011 versions, and the explanation lookups.
    /// </summary>
    [Collection("EduStat")]
    public class RangeTests
    {
        /// <summary>
        /// The fixture is requested for its data and is not stored.
        /// </summary>
        public RangeTests(EduFixture db)
        {
        }

        [Fact]
        public void RangeCalcSumsFieldsBySchoolAndSchoolType()
        {
            // One calc object is reused below, and each Calc reads the properties as they stand at
            // that moment, so the order of the assignments matters.
            clsRangeCalc calc = new clsRangeCalc();
            calc.Year = "2010";
            calc.Table = "T_JB2_1";
            calc.Fields = "X1";
            calc.RootDQDM = "37";
            calc.ListType = enumListType.XueXiao_DiFang;
            // tab1 has one row per school, and column 2 holds the summed X1.
            DataTable schools = calc.Calc().Tables["tab1"];
            Assert.Equal(2, schools.Rows.Count);
            Assert.Equal(500m, Convert.ToDecimal(schools.Select("PKEY = '30001'")[0][2]));

            calc.ListType = enumListType.XueXiaoLeiXing_Main;
            // GLJC 1 groups the figures one level below root 37.
            calc.GLJC = 1;
            DataTable types = calc.Calc().Tables["tab1"];
            // one row per school type (keys of clsXXLBListInfo) and region
            Assert.Equal(300m, Convert.ToDecimal(types.Select("DQDM = '3702'")[0][2]));
            // The first two rows are 500 and 300, so the school-type group with 500 comes before
            // region 3702's 300.
            Assert.Equal(new[] { 500m, 300m }, new[] { Convert.ToDecimal(types.Rows[0][2]), Convert.ToDecimal(types.Rows[1][2]) });
            calc.ListType = enumListType.None;
            // With no list type, Calc returns no DataSet at all rather than an empty one.
            Assert.Null(calc.Calc());
        }

        [Fact]
        public void SuperRangeCalcTotalsCategoriesAndRegions()
        {
            ISuperRangeCalc z1 = new clsSuperRangeCalc_Z1("Z1", "2010", "37", enumListType.ShouRuLeiBie_Main, 1, enumQSLX.NoCare, false);
            clsReportData rd = z1.Calc();
            // TempDatas is an object matrix indexed by row and then column; its values are boxed
            // decimals, so they compare equal to decimal literals.
            object[,] data = rd.TempDatas;
            // 19 categories by 3 regions (37, 3701, 3702); Jinan's total row: 100 + 40 + 10 + 3
            Assert.Equal(57, rd.GetDataRowCount());
            Assert.Equal(153m, data[1, 0]);
            Assert.Equal(7m, data[2, 0]);
            // GetExtraValues(0) is a separate matrix; its row 1 holds 3, the last term of the 153.
            Assert.Equal(3m, rd.GetExtraValues(0)[1, 0]);
            Assert.False(z1.IsYunSuan());
        }

        [Fact]
        public void YearVersionsOfTheSuperRangeCalc()
        {
            ISuperRangeCalc y2010 = new BLL.RangeCalc.Y2010.clsSuperRangeCalc_Z1("Z1", "2010", "3701", enumListType.ShouRuLeiBie_Main, 0, enumQSLX.NoCare, false);
            clsReportData rd = y2010.Calc();
            // Rooted at 3701 alone, the 2010 version has 20 rows, with the 153 total at row 3.
            Assert.Equal(20, rd.GetDataRowCount());
            Assert.Equal(153m, rd.TempDatas[3, 0]);
            // The 2011 version is given year 2010 and the attached list, and it yields 18 rows.
            ISuperRangeCalc y2011 = new BLL.RangeCalc.Y2011.clsSuperRangeCalc_Z1("Z1", "2010", "3701", enumListType.ShouRuLeiBie_Attach, 0, enumQSLX.NoCare, false);
            Assert.Equal(18, y2011.Calc().GetDataRowCount());
        }

        [Fact]
        public void ExtraFiguresAndMergeOfReportBlocks()
        {
            // An empty report data object for 3701, filled by SetupRD instead of by Calc.
            clsReportData rd = new clsReportData("Z5", "2010", "3701", 0, enumQSLX.HeJi, 10, "");
            ISuperRangeCalc z5 = new clsSuperRangeCalc_Z5("Z5", "2010", "3701", enumListType.ShouRuLeiBie_Main, 0, enumQSLX.HeJi, null, new[] { "表" });
            z5.SetupRD(rd);
            // Jinan's extra figure, 3, lands at row 0, column 0 of the first extra matrix.
            Assert.Equal(3m, rd.GetExtraValues(0)[0, 0]);
            Assert.True(z5.IsYunSuan());
            // grouped one level below Shandong: a column for 37, 3701 and 3702 (only Jinan has figures)
            foreach (ISuperRangeCalc grouped in new ISuperRangeCalc[] {
                new clsSuperRangeCalc_Z5("Z5", "2010", "37", enumListType.ShouRuLeiBie_Main, 1, enumQSLX.HeJi, null, new[] { "表" }),
                new clsSuperRangeCalc_Z6("Z6", "2010", "37", enumListType.ShouRuLeiBie_Main, 1, enumQSLX.HeJi, null, null) })
            {
                // Each grouped calculation gets a fresh report data object rooted at 37.
                clsReportData byRegion = new clsReportData("Z5", "2010", "37", 1, enumQSLX.HeJi, 10, "");
                // No dialog is raised while the grouped blocks are filled.
                Assert.Equal(0, MessageBoxes.Closed(() => grouped.SetupRD(byRegion)));
                Assert.Equal(new object[] { null, 3m, null }, new[] { byRegion.GetExtraValues(0)[0, 0], byRegion.GetExtraValues(0)[1, 0], byRegion.GetExtraValues(0)[2, 0] });
            }

            // a holds 1 marked present, and b holds 2 marked absent.
            clsReportData a = Block(1m, true), b = Block(2m, false);
            // Calc with an array merges the blocks into the first one and returns it.
            clsReportData merged = new clsSuperRangeCalc_Z6("Z6", "2010", "37", enumListType.ShouRuLeiBie_Main, 0, enumQSLX.HeJi, null, null).Calc(new[] { a, b });
            // a cell without a value counts as none; the merged cell has a value if either had one
            Assert.Same(a, merged);
            // b's 2 is marked absent, so the merged cell keeps a's 1.
            Assert.Equal(1m, merged.TempDatas[0, 0]);
            Assert.True(merged.GetIsNotNull()[0, 0]);
            // The merged data keeps no extra values, although a carried the 9 set by Block.
            Assert.Null(merged.GetExtraValues(0));
            Assert.Equal(enumQSLX.HeJi, merged.QSLX);
            // A null first block makes the merge return null.
            Assert.Null(new clsSuperRangeCalc_Z6("Z6", "2010", "37", enumListType.ShouRuLeiBie_Main, 0, enumQSLX.HeJi, null, null).Calc(new clsReportData[] { null, b }));
        }

        /// <summary>
        /// Builds a one-cell report block for region 37; present marks whether the value counts,
        /// and every block carries an extra value of 9.
        /// </summary>
        private static clsReportData Block(decimal value, bool present)
        {
            clsReportData rd = new clsReportData("Z6", "2010", "37", 0, enumQSLX.HeJi, 1, "");
            rd.SetData(new[] { "1" }, new[] { "合计" }, new[] { 1 }, new[] { "37" }, new decimal[,] { { value } }, new bool[,] { { present } });
            rd.SetInfo(null, null, new ArrayList { new decimal[,] { { 9m } } }, new ArrayList { new bool[,] { { true } } }, new ArrayList(), new ArrayList());
            return rd;
        }

        [Fact]
        public void ExplanationsOfCodesAndFields()
        {
            Assert.Equal("济南市", new clsDQExplain("2010").GetExplainByCode("3701"));
            clsJBExplain jb = new clsJBExplain("2010");
            // The intro name is given in lowercase and is still found.
            Assert.Equal("PXSS_NCS", jb.GetFieldNameByIntroName("T_JB2_1", "x1"));
            Assert.Equal("X17", jb.GetIntroNameByFieldName("T_JB1_2", "PX17"));
            Assert.Equal(24, jb.GetFieldsByTableName("T_JB2_2").Length);
            Assert.Equal("基补3", jb.GetTableNameStr("T_JBBC3"));
            Assert.Equal("县级", new clsLSGXExplain().GetExplainByCode("23"));
            Assert.Equal("城市高中", new clsXXLBExplain("2010").GetExplainByCode("4131"));
            // the shared cache freed through another instance is loaded again by the next lookup
            clsLSGXExplain lsgx = new clsLSGXExplain();
            clsXXLBExplain xxlb = new clsXXLBExplain("2010");
            new clsLSGXExplain().FreeMem();
            new clsXXLBExplain("2010").FreeMem();
            Assert.Equal("县级", lsgx.GetExplainByCode("23"));
            Assert.Equal("城市高中", xxlb.GetExplainByCode("4131"));
            // no field definitions for 2008 or 2009: nothing is found
            Assert.Equal("", clsJBExplain2008.GetFieldNameByIntroName("T_JB1_2", "X1"));
            Assert.Equal("", clsJBExplain2009.GetFieldNameByIntroName("T_JB1_2", "X1"));
            Assert.Equal("", new clsJBExplain("2008").GetFieldNameByIntroName("T_JB1_2", "X1"));
            // a year without tables: the failure is shown to the user and nothing is explained
            clsDQExplain none = null;
            Assert.Equal(1, MessageBoxes.Closed(() => none = new clsDQExplain("1999")));
            Assert.Equal("", none.GetExplainByCode("37"));
        }
    }
}
