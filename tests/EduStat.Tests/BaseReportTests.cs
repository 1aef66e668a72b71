/*
 * Tests the yearly base-report input classes for 2010 against the shared EduStat fixture, whose
 * database every test class in the collection uses. Some tests seed rows with SQL and check them
 * through the business classes; the split tests build DataSets by hand or load them from the
 * database, set primary keys, and call clsAutoSplit directly. A combined school row marked "00" is
 * split into junior and senior rows marked "10" while the source row becomes "01", and a school
 * needing no split is marked "11". One test changes the static OleDataAcc.dbType and sets it back
 * to Oracle afterwards.
 */
using System;
using System.Data;
using BLL;
using BLL.BaseInput;
using BLL.BaseInput.B2010;
using BLL.Common;
using BLL.RangeCalc;
using CommonLib;
using DataAcc;
using Xunit;

namespace EduStat.Tests
{
    /// <summary>
    /// The yearly base-report input: clsBaseReportFactry/IBaseReport, clsJBBC3, clsAutoSplit,
    /// clsModifyData, clsComputeAverage, clsCheckBaseData and the field definitions (clsJiBiaoField).
    /// </summary>
    [Collection("EduStat")]
    public class BaseReportTests
    {
        private readonly EduFixture _db;

        public BaseReportTests(EduFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// DeleteBaseReportData removes by school ID R1 from the JB1 tables, and
        /// DeleteAnalyseReportData removes by region code 1101 from the named table; both seeded
        /// rows must be gone. JB2_2_T is refused by this delete with ApplicationException.
        /// </summary>
        [Fact]
        public void DeleteBaseReportDataOfOneSchoolAndOneRegion()
        {
            _db.Exec("INSERT INTO T_JB1_1_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX) VALUES ('R1', '1101', '3', '23', '4111', '11')");
            _db.Exec("INSERT INTO T_JB4_2010 (POID, PDQDM, PLSGXDM, PSJLX) VALUES ('R2', '1101', '23', '11')");
            IBaseReport report = clsBaseReportFactry.GetBaseReportMngr("2010");
            Assert.True(report.DeleteBaseReportData("2010", "R1", BaseTabe.JB1));
            Assert.True(report.DeleteAnalyseReportData("2010", "1101", "T_JB4_2010"));
            Assert.Equal(0L, _db.Scalar("SELECT (SELECT COUNT(*) FROM T_JB1_1_2010 WHERE POID = 'R1') + (SELECT COUNT(*) FROM T_JB4_2010 WHERE POID = 'R2')"));
            Assert.Throws<ApplicationException>(() => report.DeleteBaseReportData("2010", "R1", BaseTabe.JB2_2_T));
        }

        /// <summary>
        /// CheckAndCreateJBBC3 makes the 2010 supplementary table ready before the import.
        /// GetData("00") returns both rows with a region name filled in for 1101, and in the summed
        /// view the 11000000 row is totalled under its two-character code 11.
        /// </summary>
        [Fact]
        public void SupplementaryTable3IsImportedAndSummed()
        {
            clsJBBC3 bc3 = new clsJBBC3(2010);
            Assert.True(bc3.CheckAndCreateJBBC3());
            Assert.True(bc3.ImportData(new[] {
                "INSERT INTO T_JBBC3_2010 VALUES ('11000000', '0', '12', '0', '11', 40)",
                "INSERT INTO T_JBBC3_2010 VALUES ('1101', '0', '22', '0', '11', 2)" }));
            DataTable all = bc3.GetData("00").Tables[0];
            Assert.Equal(2, all.Rows.Count);
            Assert.Equal("东城区", all.Rows[1]["PDQMC"]);
            DataTable sums = bc3.GetDataWithGL("00", 1, enumQSLX.ZhongYang).Tables[0];
            Assert.Equal(40m, Convert.ToDecimal(sums.Select("PDQDM = '11'")[0]["PQTPXJGCZBK"]));
            // a four-character code: its total and rows cover that region only
            Assert.Equal(2m, Convert.ToDecimal(((DataRow)Assert.Single(bc3.GetDataWithGL("1101", 1, enumQSLX.NoCare).Tables[0].Rows))["PQTPXJGCZBK"]));

            // a region and affiliation given twice: the import is refused with a message
            bool ok = true;
            // The helper runs the import and is expected to report one message box, while ok comes
            // back false.
            Assert.Equal(1, MessageBoxes.Closed(() => ok = bc3.ImportData(new[] {
                "INSERT INTO T_JBBC3_2010 VALUES ('1101', '0', '22', '0', '11', 1)",
                "INSERT INTO T_JBBC3_2010 VALUES ('1101', '0', '22', '0', '11', 2)" })));
            Assert.False(ok);
        }

        /// <summary>
        /// Builds the smallest DataSet the split reads: a T_XX_2010 school row with PSFJYTG false
        /// and one T_JB2_1_2010 row carrying the given PSJLX.
        /// </summary>
        private static DataSet Split(string type, string psjlx)
        {
            DataSet ds = new DataSet();
            DataTable xx = ds.Tables.Add("T_XX_2010");
            xx.Columns.Add("POID");
            xx.Columns.Add("PSFJYTG", typeof(bool));
            xx.Rows.Add("S1", false);
            DataTable jb = ds.Tables.Add("T_JB2_1_2010");
            jb.Columns.Add("POID");
            jb.Columns.Add("PSJLX");
            jb.Rows.Add("S1", psjlx);
            return ds;
        }

        /// <summary>
        /// A plain school (4111) marked 00 needs no split: SplitData marks its row 11 and sets
        /// PSFJYTG true, and DeletesplitedData sets the mark back to 00. For a combined school
        /// (4121) both halves of the ratio are checked, and each bad shape raises
        /// ApplicationException with its own message.
        /// </summary>
        [Fact]
        public void AutoSplitMarksSchoolsThatNeedNoSplit()
        {
            DataSet ds = Split("4111", "00");
            clsAutoSplit.SplitData(ds, BaseTabe.JB2, "1:0.8|1:0.6", "4111", "", "2010", false);
            Assert.Equal("11", ds.Tables[1].Rows[0]["PSJLX"]);
            Assert.Equal(true, ds.Tables[0].Rows[0]["PSFJYTG"]);
            clsAutoSplit.DeletesplitedData(ds, BaseTabe.JB2, "4111", "2010");
            Assert.Equal("00", ds.Tables[1].Rows[0]["PSJLX"]);

            // combined schools need a ratio "primary:junior|junior:senior"
            Assert.Equal("数据库的系统设置表中拆分比例格式不正确", Assert.Throws<ApplicationException>(
                () => clsAutoSplit.SplitData(Split("4121", "00"), BaseTabe.JB2, "1:0.6", "4121", "", "2010", false)).Message);
            // Here the bar is present but the part after it is blank, which draws a different
            // message from the missing bar above.
            Assert.Equal("数据库的系统设置表中拆分比例的初中比高中的拆分比例不正确", Assert.Throws<ApplicationException>(
                () => clsAutoSplit.SplitData(Split("4121", "00"), BaseTabe.JB2, "1:0.8| ", "4121", "", "2010", false)).Message);
        }

        /// <summary>
        /// The combined row holds 120 in each pupil count, 40 in each PBCZL_WQZX count and 1000 in
        /// PNMXSM_J; the other three JB2 tables are empty copies so the split finds every table it
        /// writes to.
        /// </summary>
        [Fact]
        public void CombinedSchoolIsSplitByTheRatio()
        {
            DataSet ds = Split("4121", "00");
            DataTable jb = ds.Tables[1];
            foreach (string c in new[] { "PXXLBDM", "PXSS_NCS", "PXSS_NMS", "PBCZL_WQZX_NCGZS", "PBCZL_WQZX_NMGZS" }) jb.Columns.Add(c);
            jb.Columns.Add("PNMXSM_J", typeof(decimal));
            jb.Rows[0].ItemArray = new object[] { "S1", "00", "4121", 120, 120, 40, 40, 1000m };
            // The key lets the test find the split rows with Rows.Find, which throws
            // MissingPrimaryKeyException on a table without one.
            jb.PrimaryKey = new[] { jb.Columns["POID"], jb.Columns["PXXLBDM"], jb.Columns["PSJLX"] };
            foreach (string t in new[] { "T_JB2_2_2010", "T_JB2_3_2010", "T_JB2_4_2010" })
            {
                DataTable empty = jb.Clone();
                empty.TableName = t;
                ds.Tables.Add(empty);
            }
            clsAutoSplit.SplitData(ds, BaseTabe.JB2, "1:0.8|1:0.6", "4121", "POID,PXXLBDM,PSJLX,PXSS_NCS,PXSS_NMS", "2010", false);
            // senior part (4131): 80 average pupils, junior part (4111): 40 weighted by 0.6, so 1000 * 80 / 104
            Assert.Equal("01", jb.Rows[0]["PSJLX"]);
            DataRow senior = jb.Rows.Find(new object[] { "S1", "4131", "10" }), junior = jb.Rows.Find(new object[] { "S1", "4111", "10" });
            // 1000 × 80 / 104 is 769.2, kept as 769, and the junior row holds 231, so the two
            // parts add back to 1000.
            Assert.Equal(769m, senior["PNMXSM_J"]);
            Assert.Equal(231m, junior["PNMXSM_J"]);
            Assert.Equal("80|40", senior["PXSS_NCS"] + "|" + junior["PXSS_NCS"]);
        }

        [Fact]
        public void CombinedSchoolWithSpendingRowsIsSplitAndBalanced()
        {
            // AddSchool registers SP1 as a combined school (4121); the JB2_1 row holds the pupil
            // counts the ratio is built from, and the T_JB2_3 row with PFL '1' holds spending
            // items PX1 to PX5 of 1000, 1000, 1000, 600 and 400.
            _db.AddSchool("SP1", "1101", "30600", "23", "4121", "完中");
            const string key = "POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX";
            _db.Exec("INSERT INTO T_JB2_1_2010 (" + key + ", PXSS_NCS, PXSS_NMS, PBCZL_WQZX_NCGZS, PBCZL_WQZX_NMGZS) VALUES ('SP1', '1101', '30600', '23', '4121', '00', 120, 120, 40, 40)");
            _db.Exec("INSERT INTO T_JB2_3_2010 (" + key + ", PFL, PX1, PX2, PX3, PX4, PX5) VALUES ('SP1', '1101', '30600', '23', '4121', '00', '1', 1000, 1000, 1000, 600, 400)");
            string[] tables = { "T_XX_2010", "T_JB2_1_2010", "T_JB2_2_2010", "T_JB2_3_2010", "T_JB2_4_2010" };
            DataSet ds = new OleDataAcc(ConstString.p_sConn).GetDataSet(Array.ConvertAll(tables, t => "select * from " + t + " where POID = 'SP1'"), tables);
            DataTable jb1 = ds.Tables[1], jb3 = ds.Tables[3];
            // T_JB2_3 adds PFL to its key, matching the four-part Find below.
            jb1.PrimaryKey = new[] { jb1.Columns["POID"], jb1.Columns["PXXLBDM"], jb1.Columns["PSJLX"] };
            jb3.PrimaryKey = new[] { jb3.Columns["POID"], jb3.Columns["PFL"], jb3.Columns["PXXLBDM"], jb3.Columns["PSJLX"] };
            // 600 × 80 / 104 is 461.5 and 400 × 80 / 104 is 307.7, which come out as 461 and 307,
            // so the senior PX1 becomes 768 and the junior row gets 1000 − 768 = 232.
            clsAutoSplit.SplitData(ds, BaseTabe.JB2, "1:0.8|1:0.6", "4121", "POID,PXXLBDM,PSJLX,PFL,PXSS_NCS,PXSS_NMS", "2010", false);
            // the senior part's items 4 and 5 take 80/104 (461, 307) and its totals are rebuilt from them; the junior part takes the rest
            Assert.Equal("768|232", jb3.Rows.Find(new object[] { "SP1", "1", "4131", "10" })["PX1"] + "|" + jb3.Rows.Find(new object[] { "SP1", "1", "4111", "10" })["PX1"]);
        }

        /// <summary>
        /// The call fills its two counters by reference; all is expected to be 2 here.
        /// </summary>
        [Fact]
        public void RuralSeniorSchoolsGetTheirAveragesRecomputed()
        {
            _db.AddSchool("NC1", "1101", "30500", "23", "4122", "农村完中");
            _db.Exec("INSERT INTO T_JB2_1_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX, PXSS_NCS, PXSS_NMS) VALUES ('NC1', '1101', '30500', '23', '4122', '00', 121, 91)");
            _db.Exec("INSERT INTO T_JB2_2_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX, PSYSR_XF) VALUES ('NC1', '1101', '30500', '23', '4122', '00', 5)");
            int all = 0, done = 0;
            Assert.True(new clsModifyData().SetNongchunGaozhongSYSR("2010", ref all, ref done));
            Assert.Equal(2, all);
            // (121 * 8 + 91 * 4) / 12 = 111; the combined school's rows are now marked for splitting
            Assert.Equal("111|01", _db.Scalar("SELECT CAST(PFZ_NPJXSS AS INTEGER) || '|' || PSJLX FROM T_JB2_1_2010 WHERE POID = 'NC1'"));
        }

        /// <summary>
        /// GetNotSplitSchool refuses to run unless the static OleDataAcc.dbType says SQL Server.
        /// The test switches it, and the finally block sets it back to Oracle even when an
        /// assertion fails, so tests run later in the shared collection see the same type. A year
        /// that is not numeric throws ArgumentException.
        /// </summary>
        [Fact]
        public void NotSplitSchoolsNeedSqlServerType()
        {
            clsModifyData md = new clsModifyData();
            Assert.Equal("该功能目前只支持SQL Server数据库类型。", Assert.Throws<Exception>(() => md.GetNotSplitSchool("2010")).Message);
            OleDataAcc.dbType = DBConnInfo.enumConnType.SqlServer;
            try
            {
                _db.Exec("INSERT INTO T_JB3_1_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX) VALUES ('WZ1', '1101', '3', '23', '4121', '10')");
                Assert.Equal("WZ1", md.GetNotSplitSchool("2010").Tables[0].Rows[0]["POID"]);
                Assert.Throws<ArgumentException>(() => md.GetNotSplitSchool("20x0"));
            }
            finally
            {
                OleDataAcc.dbType = DBConnInfo.enumConnType.Oracle;
            }
        }

        /// <summary>
        /// SCYSNXX is expected to leave only the PFL '1' amount of C1's rows marked 11, so the sum
        /// of 5 and 6 becomes 6. The field lookups map table T_JB1_1 and code X2 to column PXSS_NMS
        /// and to the label J1_1-X2, and an unknown table gives an empty string.
        /// </summary>
        [Fact]
        public void ClearSpendingOfSplitRowsAndReportFieldNames()
        {
            _db.Exec("INSERT INTO T_JB1_3_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX, PFL, PSP_BGF) VALUES ('C1', '1101', '3', '23', '4111', '11', '2', 5), ('C1', '1101', '3', '23', '4111', '11', '1', 6)");
            Assert.True(clsCheckBaseData.SCYSNXX("2010"));
            Assert.Equal(6m, Convert.ToDecimal(_db.Scalar("SELECT SUM(PSP_BGF) FROM T_JB1_3_2010 WHERE POID = 'C1'")));

            Assert.Equal("PXSS_NMS", clsJiBiaoField.GetFieldByTableNameAndCode("T_JB1_1", "X2", "2010"));
            Assert.Equal("J1_1-X2", clsJiBiaoField.GetMessageByTableNameAndCode("T_JB1_1", "X2", "2010"));
            Assert.True(clsJiBiaoField.IsHasJiBiaoData("T_JB1_3", "C1", "2010"));
            Assert.Equal(string.Empty, clsJiBiaoField.GetFieldByTableNameAndCode("T_JB9", "X2", "2010"));
        }

        /// <summary>
        /// E1 has a JB2_1 row and E2 none; the state table includes a row for each, read here by
        /// POID.
        /// </summary>
        [Fact]
        public void EntryStateOfSchools()
        {
            _db.AddSchool("E1", "5101", "30001", "23", "4111", "录入完成");
            _db.AddSchool("E2", "5101", "30002", "23", "4111", "未录入");
            _db.Exec("INSERT INTO T_JB2_1_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX) VALUES ('E1', '5101', '30001', '23', '4111', '11')");
            DataTable state = clsJiBiaoField.GetXXJiBiaoLuRuState(2010, "5101");
            Assert.Equal("通过", state.Select("POID = 'E1'")[0]["JYTG"]);
            Assert.Equal("无数据", state.Select("POID = 'E2'")[0]["ShuJu"]);
        }

        /// <summary>
        /// With NC at 100 and NM empty the average is 67, matching (100 × 8 + 0 × 4) / 12 = 66.7
        /// rounded, the same 8 and 4 weights as the rural test, with the empty cell adding nothing.
        /// </summary>
        [Fact]
        public void WeightedAverage()
        {
            DataTable t = new DataTable();
            t.Columns.Add("NC", typeof(decimal));
            t.Columns.Add("NM", typeof(decimal));
            t.Columns.Add("PJ", typeof(decimal));
            DataRow r = t.Rows.Add(100m, DBNull.Value, null);
            new clsComputeAverage().ComputeAverage(r, "NC", "NM", "PJ");
            Assert.Equal(67m, r["PJ"]);
        }
    }
}
