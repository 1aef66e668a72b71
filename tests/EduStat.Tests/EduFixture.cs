/*
 * Builds one shared EduStat test database. The constructor creates a fresh database file, points
 * the static ConstString.p_sConn at it, and then fills it with plain INSERT statements: code
 * tables, field definitions and sample report rows. All helper methods go through Exec or Scalar,
 * which pass the file and positional values bound as @p0, @p1 and so on to Db. Because xUnit
 * creates the fixture once for the collection declared at the end, every test class in that
 * collection sees the same rows, including rows that other tests add.
 */
using System;
using BLL;
using Example;
using Xunit;

namespace EduStat.Tests
{
    /// <summary>
    /// A fresh database from src/EduStat/schema.sql with the code tables, the field definitions
    /// of the 2010 report tables and two regions (11 北京市, 1101 东城区).
    /// </summary>
    public class EduFixture
    {
        /// <summary>
        /// Path returned by Db.Create; every Exec and Scalar call targets this file.
        /// </summary>
        public readonly string File;

        public EduFixture()
        {
            File = Db.Create("EduStat");
            // Code that reads the static connection string, such as the OleDataAcc built in
            // FormulaTests, now reaches this file.
            ConstString.p_sConn = Db.ConnectionString(File);
            Exec("INSERT INTO T_ZTNFB VALUES (2009, 1), (2010, 0), (2011, 0)");
            Exec("INSERT INTO T_LSGX VALUES ('11', '中央部门'), ('14', '中央其他'), ('21', '省级'), ('22', '地级'), ('23', '县级')");
            // Three of these four school types start with 4, which is what LookupsOfSchoolCodes
            // counts through GetXXLBByFirstChar("4").
            Exec("INSERT INTO T_XXLB_2010 VALUES ('4111', '城市初中', '4'), ('4131', '城市高中', '4'), ('4121', '城市完全中学', '4'), ('11', '普通高校', '1')");
            // Four pairings of affiliation and school type, the row count
            // GetPiPeiGuanXiInnerLSGXAndLBDM is expected to return.
            Exec("INSERT INTO T_DMDZB_2010 VALUES ('23', '4111', '3'), ('23', '4131', '3'), ('23', '4121', '3'), ('21', '11', '1')");
            // Fills T_JJSXDM, T_XZQHDM and T_BJSXDM, each with a single code '1' whose name is the
            // table infix followed by 一.
            foreach (string t in new[] { "JJSX", "XZQH", "BJSX" })
                Exec("INSERT INTO T_" + t + "DM VALUES ('1', '" + t + "一')");
            Exec("INSERT INTO T_JYQKDM VALUES ('1', '已普及')");
            Exec("INSERT INTO T_SXMZSXDM VALUES ('1', '非少数民族')");
            AddRegion("DQ11", "11", "北京市");
            AddRegion("DQ1101", "1101", "东城区");
            // field definitions: every report table of 2010, in the order clsJBExplain reads them
            string[] pupils = { "PXSS_NCS", "PXSS_NMS" }, spending = { "PSP_BGF", "PSP_QT" }, items = { "PX1", "PX2" };
            // The column pair is chosen by suffix: _1 gives the pupil columns and _3 the spending
            // columns. Any other suffix gives PX1/PX2, so JBBC1, which ends in 1 but not _1, maps
            // X1 to PX1.
            foreach (string j in new[] { "J1_1", "J1_3", "J1_4", "J2_1", "J3_1", "J4", "J5", "JBBC1", "JBBC2" })
            {
                string[] cols = j.EndsWith("_1") ? pupils : j.EndsWith("_3") ? spending : items;
                Field(j, "X1", cols[0]);
                Field(j, "X2", cols[1]);
            }
            foreach (string j in new[] { "J1_2", "J2_2", "J3_2" })
            {
                // Each _2 table gets X1..X17 mapped to PX1..PX17 and F1..F7 mapped to PF1..PF7.
                for (int i = 1; i <= 17; i++) Field(j, "X" + i, "PX" + i);
                for (int i = 1; i <= 7; i++) Field(j, "F" + i, "PF" + i);
            }
            // the spending tables' items, which the automatic split rebalances
            foreach (string j in new[] { "J2_3", "J2_4", "J3_3", "J3_4" })
                for (int i = 1; i <= (j == "J2_3" ? 38 : j == "J3_3" ? 37 : 12); i++) Field(j, "X" + i, "PX" + i);
            Field("JBBC3", "X1", "PQTPXJGCZBK");

            // Shandong (37) with two cities, whose final report rows the range calculations read
            AddRegion("DQ37", "37", "山东省");
            AddRegion("DQ3701", "3701", "济南市");
            AddRegion("DQ3702", "3702", "青岛市");
            // Column list shared by the report-row INSERTs below; each row gives its school id,
            // region, school code, affiliation, type and PSJLX.
            const string key = "POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX";
            // S1 has two T_JB1_2 rows that differ only by PFL ('2' and '3'), with PX3 of 100 and
            // 40.
            Exec("INSERT INTO T_JB1_2_2010 (" + key + ", PFL, PX3) VALUES ('S1', '3701', '30001', '21', '4111', '11', '2', 100), ('S1', '3701', '30001', '21', '4111', '11', '3', 40), ('S2', '3702', '30002', '11', '4131', '11', '2', 7)");
            // The S9 row carries PSJLX '00' instead of '11', with figures of 1000.
            Exec("INSERT INTO T_JB2_2_2010 (" + key + ", PX3, PF1) VALUES ('S1', '3701', '30001', '21', '4111', '11', 10, 2), ('S9', '3701', '30009', '21', '4111', '00', 1000, 1000)");
            Exec("INSERT INTO T_JB3_2_2010 (" + key + ", PX3, PF1) VALUES ('S3', '3701', '10003', '14', '11', '11', 3, 1)");
            // PXSS_NCS of 500 in 3701 plus 300 in 3702 gives the 800 that
            // FigureFormulaBecomesQuery sums with PDQDM LIKE '37%'.
            Exec("INSERT INTO T_JB2_1_2010 (" + key + ", PXSS_NCS) VALUES ('S1', '3701', '30001', '21', '4111', '11', 500), ('S2', '3702', '30002', '11', '4131', '11', 300)");
            Exec("INSERT INTO T_JBBC1_2010 (" + key + ", PX1) VALUES ('S1', '3701', '30001', '21', '4111', '11', 1)");
            Exec("INSERT INTO T_JBBC2_2010 (" + key + ", PX1) VALUES ('S1', '3701', '30001', '21', '4111', '11', 2)");
        }

        public void AddRegion(string oid, string dqdm, string name)
        {
            // Values are positional, so they must follow T_DQ_2010's column order; the name is
            // bound twice through @p2.
            Exec("INSERT INTO T_DQ_2010 VALUES (@p0, @p1, '1', '1', '1', '1', @p2, @p2, 0, '', '1')", oid, dqdm, name);
        }

        public void AddSchool(string oid, string dqdm, string xxdm, string lsgx, string xxlb, string name)
        {
            // Arguments arrive as oid, dqdm, xxdm, lsgx, xxlb, name, but the column list puts lsgx
            // (@p3) and xxlb (@p4) before the region. PDQOID is left empty and PSFJYTG is 0.
            Exec("INSERT INTO T_XX_2010 (POID, PLSGXDM, PXXLBDM, PDQOID, PDQDM, PXXDM, PXXMC, PSFJYTG) VALUES (@p0, @p3, @p4, '', @p1, @p2, @p5, 0)", oid, dqdm, xxdm, lsgx, xxlb, name);
        }

        private void Field(string table, string symbol, string column)
        {
            // The row id is the table and the symbol joined by a dash, e.g. J1_1-X1 for column
            // PXSS_NCS.
            Exec("INSERT INTO T_JBZDDY_2010 VALUES (@p0, @p1, @p2, @p3)", table, table + "-" + symbol, column, symbol);
        }

        public int Exec(string sql, params object[] values)
        {
            // Binds values in order to @p0, @p1 and so on, and returns Db.Exec's integer result.
            return Db.Exec(File, sql, values);
        }

        public object Scalar(string sql, params object[] values)
        {
            return Db.Scalar(File, sql, values);
        }
    }

    /// <summary>
    /// Test classes marked [Collection("EduStat")] share one EduFixture and, under xUnit's rules,
    /// do not run in parallel with each other.
    /// </summary>
    [CollectionDefinition("EduStat")]
    public class EduCollection : ICollectionFixture<EduFixture>
    {
    }
}
