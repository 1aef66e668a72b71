/*
 * Checks that the formula parsers split formula text into a table, a field and a WHERE clause that
 * together build runnable SQL. It also checks that clsFX_NCYEY fills its analysis table from
 * report rows. The tests use the shared EduFixture rows and add a few rows of their own.
 */
using System;
using System.Data;
using BLL;
using BLL.RangeCalc.Y2010;
using DataAcc;
using Xunit;

namespace EduStat.Tests
{
    /// <summary>Formula parsing (clsFormulaParseG/L/S) into the SQL of their figures, and the rural-kindergarten analysis table (clsFX_NCYEY).</summary>
    [Collection("EduStat")]
    public class FormulaTests
    {
        private readonly EduFixture _db;

        public FormulaTests(EduFixture db)
        {
            _db = db;
        }

        [Fact]
        public void FigureFormulaBecomesQuery()
        {
            FormulaData[] data;
            string error;
            // The lower-case name fng is accepted. Because of the trailing %, PDQDM:37% becomes a
            // LIKE, and the year is appended to the table name.
            new clsFormulaParseG().Parse("2010", "fng{T_JB2_1;PXSS_NCS;AND:PDQDM:37%}", out data, out error);
            Assert.Equal("", error);
            CombineSQLInfo sql = new CombineSQLInfo { sTableName = data[0].p_sTableName, sFeilds = data[0].p_sFeild, sWhere = data[0].p_sWhere };
            Assert.Equal("SELECT  SUM(PXSS_NCS)  FROM T_JB2_1_2010  WHERE PDQDM  LIKE '37%' ", sql.sSQL);
            // 800 is the fixture's 500 for S1 plus 300 for S2.
            Assert.Equal(800m, Convert.ToDecimal(new OleDataAcc(ConstString.p_sConn).GetOnlyOneValue(sql.sSQL)));

            new clsFormulaParseG().Parse("2010", "FNG{T_JB2_1;PXSS_NCS;AND:PDQDM}", out data, out error);
            // With only one colon after AND, the error comes back through the out string instead
            // of an exception.
            Assert.Equal("公式中Where条件的格式不正确，必须用两个冒号分开。", error.Trim());
        }

        [Fact]
        public void TextAndTermFormulas()
        {
            string error;
            // The text before || becomes the format string, and the list 4111,4131 becomes an IN
            // clause.
            StringFormulaInfo text = new clsFormulaParseS().Parse("2010", "FNS{共有{0}人||FNG{T_JB2_1;PXSS_NCS;AND:PXXLBDM:4111,4131}}", out error);
            Assert.Equal("共有{0}人", text.p_sFormatString);
            Assert.Equal(" WHERE PXXLBDM  in (4111,4131) ", text.p_FormulaInfoList[0].p_FormulaDatas[0].p_sWhere);

            TermFormulaInfo term = new clsFormulaParseL().Parse("2010", "FNL{FNG{T_JB2_1:-1;PXSS_NMS}}>0", out error);
            // The :-1 offset moves the table one year back: 2010 - 1 = 2009.
            Assert.Equal("T_JB2_1_2009", term.p_RpliceFormulaInfoList[0].p_FormulaDatas[0].p_sTableName);
            // An unclosed brace makes this parser throw rather than report through error.
            Assert.Throws<Exception>(() => new clsFormulaParseL().Parse("2010", "FNL{FNG{T_JB2_1;X}", out error));
        }

        [Fact]
        public void RuralKindergartenTotals()
        {
            const string key = "POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX";
            _db.Exec("INSERT INTO T_JB2_1_2010 (" + key + ", PFZ_NPJXSS) VALUES ('K1', '3702', '30300', '23', '83', '11', 30)");
            _db.Exec("INSERT INTO T_JB2_3_2010 (" + key + ", PFL, PSPFW_XJ, PQTZB_ZXGYZC_XJ) VALUES ('K1', '3702', '30300', '23', '83', '11', '1', 5, 6), ('K1', '3702', '30300', '23', '83', '11', '2', 7, 8)");
            clsFX_NCYEY fx = new clsFX_NCYEY();
            fx.CreateTab();
            Assert.True(fx.CreateNCYEY("37", 1));
            // The PFL '1' row fills the _3 columns with 5 and 6, and the PFL '2' row fills the _4
            // columns with 7 and 8. X9 takes the 30 from PFZ_NPJXSS.
            Assert.Equal("30|5|6|7|8", _db.Scalar("SELECT X9 || '|' || X17_3 || '|' || X30_3 || '|' || X17_4 || '|' || X30_4 FROM " + clsFX_NCYEY.m_sTableName + " WHERE PDQDM = '3702'"));
            // A second argument of 4 raises ApplicationException, whereas 1 succeeded.
            Assert.Throws<ApplicationException>(() => fx.CreateNCYEY("37", 4));
        }
    }
}
