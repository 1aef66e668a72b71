/*
 * Tests the formula evaluator: literal formulas, formulas whose VARn names read values from table
 * rows, the rewriter that turns field references into VARn names or real values, and the messages
 * thrown on bad input. Reader builds the shared data, two rows with columns XSS and JZGS and four
 * parameters mapping VAR0 to VAR3 onto those cells, and each data test takes a fresh copy so a
 * changed parameter stays local.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using BLL;
using GongShiYunSuan;
using Xunit;

namespace GongShiYunSuan.Tests
{
    public class YunSuanTests
    {
        private static YunSuanDataRead Reader()
        {
            DataTable table = new DataTable();
            table.Columns.Add("XSS");
            table.Columns.Add("JZGS");
            table.Rows.Add("120", "8");
            table.Rows.Add("95", "");
            YunSuanDataRead reader = new YunSuanDataRead();
            // RowCollection holds one array of rows, from Select on the whole table.
            reader.RowCollection = new ArrayList { table.Select() };
            // In ParamsList order VAR0 = XSS row 1 = 120, VAR1 = XSS row 2 = 95, VAR2 = JZGS row 1
            // = 8, VAR3 = the empty JZGS of row 2.
            reader.ParamsList = new object[] { new FieldUnit("T", "XSS", 1), new FieldUnit("T", "XSS", 2), new FieldUnit("T", "JZGS", 1), new FieldUnit("T", "JZGS", 2) };
            return reader;
        }

        [Fact]
        public void TestReaderEvaluatesLiteralFormulas()
        {
            Assert.True(YunSuan.TestYuanSuanBool("3 > 2 AND 1 <= 1"));
            Assert.Equal(12m, YunSuan.TestYuanSuanDecimal("(1 + 2) * 4"));
        }

        [Fact]
        public void DataReadEvaluatesFormulasOverRows()
        {
            Assert.True(YunSuan.YuanSuanBool("VAR0 > VAR1", Reader()));
            // 120 > 95 is true, and (120 + 95) / 8 = 215 / 8 = 26.875.
            Assert.Equal(26.875m, YunSuan.YuanSuanDecimal("(VAR0 + VAR1) / VAR2", Reader()));
        }

        [Fact]
        public void ExpressionSwitchRewritesWithParamsAndValues()
        {
            ExpressionSwitchJF sw = new ExpressionSwitchJF();
            sw.DataReader = Reader();
            // F1 and F2 pick row 1 and row 2 of XSS, which match the first two parameters, so they
            // become VAR0 and VAR1, or 120 and 95.
            Assert.Equal("VAR0 >= VAR1", Squeeze(sw.GetSwitchedExpressionWithParams("F(F1(XSS)>=F2(XSS))")));
            Assert.Equal("120 >= 95", Squeeze(sw.GetSwitchedExpressionWithRealValue("F(F1(XSS)>=F2(XSS))")));
        }

        [Fact]
        public void OperatorRules()
        {
            // Division by zero yields 0 instead of throwing, and "3 * 4 - 2" multiplies first,
            // giving 10.
            Assert.Equal(0, YunSuan.TestYuanSuanDecimal("5 / 0"));
            Assert.Equal(10m, YunSuan.TestYuanSuanDecimal("3 * 4 - 2"));
            Assert.True(YunSuan.TestYuanSuanBool("12% == 1234"));
            Assert.True(YunSuan.TestYuanSuanBool("3 != 4 OR 1 > 2"));
            // ∈ tests membership in a braced list, and ≮ is true when the value is not in it.
            Assert.True(YunSuan.TestYuanSuanBool("b ∈ {a,b}"));
            Assert.True(YunSuan.TestYuanSuanBool("c ≮ {a,b}"));
            Assert.False(YunSuan.TestYuanSuanBool("2 >= 3"));
        }

        [Fact]
        public void LeadingMinusNegatesTheOperand()
        {
            Assert.Equal(-2m, YunSuan.TestYuanSuanDecimal("-5 + 3"));
        }

        [Fact]
        public void LeadingPlusKeepsTheOperand()
        {
            Assert.Equal(2m, YunSuan.TestYuanSuanDecimal("+5 - 3"));
        }

        [Fact]
        public void WordsBeginningWithAKeywordStayWhole()
        {
            // "orange" begins with the keyword OR but is read as one word, so the membership
            // holds.
            Assert.True(YunSuan.TestYuanSuanBool("orange ∈ {apple,orange}"));
        }

        [Fact]
        public void DataReadFallsBackToZero()
        {
            // an empty field reads "0", a row or a parameter beyond the data reads 0
            Assert.Equal(0m, YunSuan.YuanSuanDecimal("VAR3", Reader()));
            Assert.Equal(0m, YunSuan.YuanSuanDecimal("VAR9", Reader()));
            YunSuanDataRead reader = Reader();
            // Row 5 lies beyond the two rows, so VAR0 reads 0.
            reader.ParamsList[0] = new FieldUnit("T", "XSS", 5);
            Assert.Equal(0m, YunSuan.YuanSuanDecimal("VAR0", reader));
        }

        [Fact]
        public void ErrorPaths()
        {
            Assert.ThrowsAny<Exception>(() => YunSuan.TestYuanSuanDecimal("1 +"));
            // A number where a true/false result is needed throws the message checked here; a
            // reader with no rows and a name like "VARx" that isn't VAR plus a number each throw
            // their own messages.
            Assert.Equal("不是逻辑运算值", Assert.Throws<Exception>(() => YunSuan.YuanSuanBool("VAR0", Reader())).Message);
            Assert.Equal("数据读取器没有数据!", Assert.Throws<Exception>(() => YunSuan.YuanSuanDecimal("VAR0", new YunSuanDataRead())).Message);
            Assert.Contains("公式参数不合法", Assert.Throws<Exception>(() => YunSuan.YuanSuanDecimal("VARx", Reader())).Message);
        }

        private static string Squeeze(string s)
        {
            // Collapses whitespace runs to one space and trims, so the checks don't depend on the
            // spacing the rewriter emits.
            return Regex.Replace(s, @"\s+", " ").Trim();
        }
    }
}
