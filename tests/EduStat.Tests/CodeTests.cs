/*
 * Tests the code-matching, year, funding-table, print, copy and settings helpers against the
 * shared EduStat fixture. Rows each test inserts sit beside the fixture's own data for 2010 and
 * 2011, so assertions look at the first rows of ordered results or at values picked by code. The
 * settings test writes a temp file and reads it back with a second Config object, so it checks the
 * saved file rather than in-memory state.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using BLL;
using BLL.Common;
using Xunit;

namespace EduStat.Tests
{
    /// <summary>
    /// Code matching (clsDMPPGX), years (clsNianFen, clsNFConfig), funding tables (clsDataJFBXX,
    /// clsDataGLBXM, clsDataGLBBCZL), print setup and preview (clsPrintSet, clsPrintShow), XML settings (Config).
    /// </summary>
    [Collection("EduStat")]
    public class CodeTests
    {
        private readonly EduFixture _db;

        public CodeTests(EduFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Code 30001 passes for affiliation 23 and type 4111 in region 1101, while 60001 and an
        /// empty code fail. The inserted T_DMDZB rows make 14/91 and 24/91 known pairings, so the
        /// later cases turn on the region and affiliation rule alone.
        /// </summary>
        [Fact]
        public void SchoolCodeMatchesAffiliationAndType()
        {
            Assert.True(clsDMPPGX.JCPPGXDM("2010", "30001", "23", "4111", "1101"));
            Assert.False(clsDMPPGX.JCPPGXDM("2010", "60001", "23", "4111", "1101"));
            Assert.False(clsDMPPGX.JCPPGXDM("2010", "", "23", "4111", "1101"));
            // types 91/92 under affiliations x4/x5 are allowed only for "14" in the listed regions
            _db.Exec("INSERT INTO T_DMDZB_2010 VALUES ('14', '91', '9'), ('24', '91', '9')");
            Assert.True(clsDMPPGX.JCPPGXDM("2010", "90001", "14", "91", "65530000"));
            Assert.False(clsDMPPGX.JCPPGXDM("2010", "90001", "14", "91", "1101"));
            Assert.False(clsDMPPGX.JCPPGXDM("2010", "90001", "24", "91", "65530000"));
        }

        /// <summary>
        /// GetNianFen lists the newest year first; 2009 counts as locked and 2010 as open, and a
        /// year that is not a number does not exist. The table lists differ by year: three J2
        /// tables for 2008, and T_JB3_4 as the fourth J3 table for 2010.
        /// </summary>
        [Fact]
        public void Years()
        {
            DataTable years = clsNianFen.GetNianFen();
            Assert.Equal(new object[] { 2011L, 2010L }, new[] { years.Rows[0]["PNF"], years.Rows[1]["PNF"] });
            Assert.True(clsNianFen.IsYearAccountLocked("2009"));
            Assert.False(clsNianFen.IsYearAccountLocked("2010"));
            Assert.True(clsNianFen.YearExsist("2011"));
            Assert.False(clsNianFen.YearExsist("20x1"));
            Assert.Equal(3, clsNFConfig.GetTableListFromJ2Biao("2008").Length);
            Assert.Equal("T_JB3_4", clsNFConfig.GetTableListFromJ3Biao("2010")[3]);
        }

        /// <summary>
        /// Rows are inserted out of order and come back sorted: G2 leads the glb list although G1
        /// was added first, and B1 leads its list. The G2F item with flag 0 is left out, and the
        /// rest are ordered by their number, so item 1 comes first.
        /// </summary>
        [Fact]
        public void FundingTablesAndTheirItems()
        {
            _db.Exec("INSERT INTO T_JFBXX_2010 VALUES ('G1', '管1', '管理表一', 4, 2), ('J1', '基1', '基表一', 1, 1), ('G2', '管2', '管理表二', 4, 1)");
            _db.Exec("INSERT INTO T_GLBXM_2010 VALUES ('G2F', 2, '项目二', 1), ('G2F', 1, '项目一', 1), ('G2F', 3, '隐藏', 0)");
            _db.Exec("INSERT INTO T_GLBBCZL_2010 VALUES ('G1', 'B2', '资料二', 1), ('G1', 'B1', '资料一', 1)");
            DataTable glb = new clsDataJFBXX().get_JFBXXbyPBLB(JFBType.glb, "2010").Tables[0];
            Assert.Equal("G2", glb.Rows[0]["PBDM"]);
            Assert.Equal("J1", new clsDataJFBXX().get_JFBXXAll("2010").Tables[0].Rows[0]["PBDM"]);
            // every G3.., G4F_HJ.. template reads the G2/G2F items
            DataTable items = new clsDataGLBXM().Get_GLBXMbyGLBDM("G4F_HJ", "2010").Tables[0];
            Assert.Equal(2, items.Rows.Count);
            Assert.Equal("项目一", items.Rows[0]["XMMC"]);
            Assert.Equal("资料一", new clsDataGLBBCZL().Get_GLBBCZLbyGLBDM("G1", "2010").Tables[0].Rows[0]["ZLMC"]);
        }

        /// <summary>
        /// GetPrintSet gives a table for J1 that the test fills with one row. The array overload
        /// then writes the one edited row for both J1 and J2, leaving two rows with A3. PBJC joins
        /// the short and full names with three spaces, and GetStartPageNum gives the stored 5 for
        /// P1 and −1 for an unknown table.
        /// </summary>
        [Fact]
        public void PrintSettingsAndDirectory()
        {
            clsPrintSet set = new clsPrintSet();
            DataSet ds = set.GetPrintSet("J1", "2010");
            ds.Tables[0].Rows.Add("J1", "A4", 1);
            Assert.True(set.SavePrintSet("J1", ds, "2010"));
            DataSet one = set.GetPrintSet("J1", "2010");
            one.Tables[0].Rows[0]["PZZ"] = "A3";
            Assert.True(set.SavePrintSet(new[] { "J1", "J2" }, one, "2010"));
            Assert.Equal("A3|A3", _db.Scalar("SELECT GROUP_CONCAT(PZZ, '|') FROM T_PRINTINFO_2010"));

            _db.Exec("INSERT INTO T_JFBXX_2010 VALUES ('P1', '表1', '打印表', 1, 9)");
            _db.Exec("INSERT INTO T_PRINTDIRECTORY_2010 VALUES ('P1', 1, 0, 5, 2, 1)");
            clsPrintShow show = new clsPrintShow("2010");
            Assert.Equal("表1   打印表", show.GetPrintShow(new ArrayList { "P1" }, 1).Rows[0]["PBJC"]);
            Assert.Equal(5, show.GetStartPageNum("P1", ""));
            Assert.Equal(-1, show.GetStartPageNum("P9", "1"));
        }

        /// <summary>
        /// BackUpMSAccess copies the fixture file to the destination with .mdb appended, keeping
        /// its length.
        /// </summary>
        [Fact]
        public void DatabaseCopy()
        {
            string dest = Path.Combine(Path.GetTempPath(), "edustat" + Guid.NewGuid().ToString("N"));
            clsDBCopy copy = new clsDBCopy();
            Assert.True(copy.BackUpMSAccess(_db.File, dest));
            Assert.Equal(new FileInfo(_db.File).Length, new FileInfo(dest + ".mdb").Length);
            // the SQL Server backup statement needs that server
            Assert.False(copy.BackUpMSSQL(dest + ".bak", "EduStat"));
        }

        /// <summary>
        /// LoadConfig on a new empty temp file still lets values be set and saved. The word section
        /// stores the path-like key db\type, which GetKeyWord resolves from section and key and
        /// GetWordKey maps back to the bare key name.
        /// </summary>
        [Fact]
        public void XmlSettingsRoundTrip()
        {
            string file = Path.GetTempFileName();
            Config cfg = new Config();
            cfg.LoadConfig(file);
            cfg.SetConfigInt32("db", "type", 2);
            cfg.SetConfigString("word", "db\\type", "数据库类型");
            Assert.True(cfg.SaveConfig());

            Config read = new Config();
            Assert.True(read.LoadConfig(file));
            Assert.Equal(2, read.GetConfigInt32("db", "type", 0));
            Assert.Equal("数据库类型", read.GetKeyWord("db", "type"));
            Assert.Equal("type", read.GetWordKey("数据库类型"));
            // a missing key gives the default and is kept for the next save
            Assert.Equal(1.5f, read.GetConfigFloat("print", "scale", 1.5f));
            Assert.True(read.Sections.ContainsKey("print"));
        }
    }
}
