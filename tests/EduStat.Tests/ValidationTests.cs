/*
 * Tests validation formulas end to end. A rule saved through Rule is read back, split into field
 * units and a format template, and run over T_JB1_1 rows written by Pupils to find the schools
 * that fail it. Rules are read from the shared database, so most tests first empty T_JB_JY_2010
 * and T_JB_JY_YSGS_2010; a rule left by another test would change both the outcome and the IDs.
 * The checks by GetByID(1, ...) expect the first rule saved after that clear to get ID 1.
 */
using System;
using System.Collections;
using System.Data;
using BLL;
using DataAcc;
using GongShiYunSuan;
using Xunit;

namespace EduStat.Tests
{
    /// <summary>
    /// Validation formulas (clsJiaoYanGongShi, clsJiaoYanGongShiChaiFen), their run over a school's
    /// data (JiaoYanHandle, JiaoYanQi, clsJiaoYanResult) and the explanations of failures (clsJYTSSM).
    /// </summary>
    [Collection("EduStat")]
    public class ValidationTests
    {
        /// <summary>
        /// Requires PXSS_NMS to be at least PXSS_NCS in T_JB1_1, row index 1.
        /// </summary>
        private const string NotFewer = "F(F1(T_JB1_1,PXSS_NMS,1)>=F2(T_JB1_1,PXSS_NCS,1))";
        private readonly EduFixture _db;

        public ValidationTests(EduFixture db)
        {
            _db = db;
        }

        private static clsJiaoYanGongShi Rule(string formula, JiaoYanGongShiType type, string sort)
        {
            // Saves a rule for T_JB1_1 with a fixed message and a pJYBZDZ of 10; sort becomes
            // SortID, and later rules in a test get higher numbers.
            clsJiaoYanGongShi gs = new clsJiaoYanGongShi();
            gs.Year = "2010";
            gs.Name = formula;
            gs.Message = "年末学生数不应少于年初";
            gs.TableName = "T_JB1_1";
            gs.JiaoYanType = type;
            gs.SortID = sort;
            gs.pJYBZDZ = 10m;
            gs.Create();
            return gs;
        }

        private void Pupils(string poid, string dqdm, int atStart, int atEnd)
        {
            // The school's code is '3' plus its id (V1 gets 3V1), but its report row's PXXDM is
            // just '3'.
            _db.AddSchool(poid, dqdm, "3" + poid, "23", "4111", poid);
            _db.Exec("INSERT INTO T_JB1_1_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX, PXSS_NCS, PXSS_NMS) VALUES (@p0, @p1, '3', '23', '4111', '11', @p2, @p3)", poid, dqdm, atStart, atEnd);
        }

        private static string Squeeze(string s)
        {
            // Collapses runs of spaces so that template checks do not depend on the parser's
            // spacing: 'VAR0  >   0' becomes 'VAR0 > 0'.
            return string.Join(" ", s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void FormulaIsSavedChangedAndDeleted()
        {
            _db.Exec("DELETE FROM T_JB_JY_2010; DELETE FROM T_JB_JY_YSGS_2010");
            Rule(NotFewer, JiaoYanGongShiType.Must, "1");
            // The tables were just emptied, so the saved rule is expected to get ID 1.
            clsJiaoYanGongShi gs = clsJiaoYanGongShi.GetByID(1, "2010");
            Assert.Equal(NotFewer, gs.Name);
            Assert.Equal(10m, Convert.ToDecimal(gs.pJYBZDZ));
            gs.Message = "改";
            gs.Update();
            Assert.Equal("改", clsJiaoYanGongShi.GetByID(1, "2010").Message);
            Assert.Equal(1, clsJiaoYanGongShi.GetAllJiaoYanGongShiTable("2010", "T_JB1_1", "1").Rows.Count);
            gs.Delete();
            Assert.Null(clsJiaoYanGongShi.GetByID(1, "2010"));
            // After Delete, no rule is left for the year.
            Assert.Empty(clsJiaoYanGongShi.GetAllJiaoYanGongShi("2010"));
        }

        [Fact]
        public void FormulaIsSplitIntoFieldsAndTemplate()
        {
            _db.Exec("DELETE FROM T_JB_JY_2010; DELETE FROM T_JB_JY_YSGS_2010");
            Rule("IF(F(F1(T_JB1_2,PX1,2)>0)|F(F1(T_JB1_1,PXSS_NCS,1)>0))", JiaoYanGongShiType.NoMust, "1");
            clsJiaoYanGongShi gs = clsJiaoYanGongShi.GetJiaoYanGongShiLikeTableName("T_JB1_1", "2010")[0];
            // There is one unit per branch of the IF. TableIndex 1 and RowIndex 2 come from the
            // first unit, F1(T_JB1_2,PX1,2).
            Assert.Equal(2, gs.UnitArray.Length);
            Assert.Equal(1, gs.UnitArray[0].TableIndex);
            Assert.Equal(2, gs.UnitArray[0].RowIndex);
            // Each unit's reference becomes VAR followed by its position: VAR0 for the first unit
            // and VAR1 for the second.
            Assert.Equal("VAR0 > 0", Squeeze(gs.GongShiFormatString[0, 0]));
            Assert.Equal("VAR1 > 0", Squeeze(gs.GongShiFormatString[1, 0]));
            // GetGongshiFarmatString numbers the references as {0}, {1} instead.
            Assert.Equal("{0} >= {1}", Squeeze(gs.GetGongshiFarmatString(NotFewer)));
            // An empty table name yields null rather than an empty array.
            Assert.Null(clsJiaoYanGongShi.GetJiaoYanGongShiLikeTableName("", "2010"));
        }

        [Fact]
        public void FunctionsNumberedAboveNineAreFound()
        {
            // F12 is read as one function reference, not as F1 followed by 2.
            Assert.Equal("{0} > 0", Squeeze(new clsJiaoYanGongShi().GetGongshiFarmatString("F(F12(T_JB1_1,PXSS_NCS,1)>0)")));
        }

        [Fact]
        public void SchoolsFailingAFormulaAreListed()
        {
            _db.Exec("DELETE FROM T_JB_JY_2010; DELETE FROM T_JB_JY_YSGS_2010");
            Rule(NotFewer, JiaoYanGongShiType.Must, "1");
            Pupils("V1", "4401", 100, 120);
            // V1 rises from 100 to 120 and passes; V2 falls from 100 to 80 and fails.
            Pupils("V2", "4401", 100, 80);
            ArrayList errors = JiaoYanHandle.ValidateJiBiaoDataFromDataBase(new[] { "T_JB1_1", "T_JB1_2", "T_JB1_3", "T_JB1_4" }, 2010, null, "4401");
            clsJiaoYanResult failed = Assert.IsType<clsJiaoYanResult>(Assert.Single(errors));
            Assert.Equal("V2", failed.Poid);
            Assert.Equal(false, failed.ResultValue);
            // The process text contains both compared values, 80 and 100.
            Assert.Contains("80", failed.JiaoYanGuoCheng);
            Assert.Contains("100", failed.JiaoYanGuoCheng);
        }

        [Fact]
        public void OnlyFailedMustFormulasStopTheCheck()
        {
            _db.Exec("DELETE FROM T_JB_JY_2010; DELETE FROM T_JB_JY_YSGS_2010");
            Pupils("W1", "4501", 100, 80);
            string[] tables = { "T_JB1_1_2010", "T_JB1_2_2010", "T_JB1_3_2010", "T_JB1_4_2010" };
            Func<DataSet> data = () => new OleDataAcc(ConstString.p_sConn).GetDataSet(Array.ConvertAll(tables, t => "select * from " + t + " where PDQDM = '4501'"), tables);
            Rule(NotFewer, JiaoYanGongShiType.NoMust, "1");
            // A failing NoMust rule on its own leaves the error list empty.
            Assert.Empty(JiaoYanHandle.ValidateReturnErrorList(data(), 2010));
            // a false condition passes the IF formula
            Rule("IF(F(F1(T_JB1_1,PXSS_NCS,1)>500)|F(F1(T_JB1_1,PXSS_NCS,1)<0))", JiaoYanGongShiType.Must, "2");
            // PXSS_NCS of 100 is not above 500, so the IF condition is false.
            Assert.Empty(JiaoYanHandle.ValidateReturnErrorList(data(), 2010));
            Rule(NotFewer, JiaoYanGongShiType.Must, "3");
            // With the failing Must rule sorted 3 added, the list for W1 holds two entries.
            Assert.Equal(2, JiaoYanHandle.ValidateReturnErrorList(data(), 2010).Count);
        }

        [Fact]
        public void ValidationPeriodHoldsParsedFormulas()
        {
            JiaoYanQi qi = new JiaoYanQi(2);
            // A new two-slot period is not full; after one parsed expression is placed at index 1,
            // it reports full.
            Assert.False(qi.IsFull());
            Parser p = new Parser();
            qi.FillOjectExpression(p.Parse("1 > 0"), null, 1);
            Assert.True(qi.IsFull());
            qi.Clear();
            // After Clear, IsFull throws with this message instead of returning false.
            Assert.Equal("为空", Assert.Throws<Exception>(() => qi.IsFull()).Message);
        }

        [Fact]
        public void ExplanationsOfFailures()
        {
            _db.Exec("DELETE FROM T_JB_JY_2010; DELETE FROM T_JB_JY_YSGS_2010");
            Rule(NotFewer, JiaoYanGongShiType.NoMust, "1");
            clsJYTSSM sm = new clsJYTSSM();
            // Adds an explanation for rule 1, field X9, region 1101; GetSMXX with the prefix T_JB1
            // returns it.
            sm.AddSMXX("2010", 1, "X9", "学生转出", "1101");
            Assert.Equal("学生转出", sm.GetSMXX("2010", "1101", "T_JB1").Rows[0]["GSSM"]);
            sm.UpdateSMXX("2010", 1, "X9", "学生外迁");
            Assert.Equal("学生外迁", sm.GetSMXXByID("2010", 1, "X9").Rows[0]["GSSM"]);
            sm.DelSMXX("2010", 1, "X9");
            // After deletion, the ID lookup returns an empty table, not null.
            Assert.Equal(0, sm.GetSMXXByID("2010", 1, "X9").Rows.Count);
        }
    }
}
