/*
 * Covers consumption records and their correction, the monthly subsidy payout and the operator
 * shift change, each on a customer issued for that test. Account records are inserted through
 * AlviRiaDb.Record, dated today, and monthly plans are written straight into
 * REC_SUBSIDY_MONTH_PLAN. The BLL calls then read and change these rows and report through ref
 * ret.
 */
using System;
using System.Data;
using AlviRia.BLL;
using Xunit;

namespace AlviRia.Tests
{
    [Collection("AlviRia")]
    public class RecordTests
    {
        private readonly AlviRiaDb db;

        public RecordTests(AlviRiaDb db)
        {
            this.db = db;
        }

        [Fact]
        public void ConsumptionIsListedAndCorrected()
        {
            decimal[] c = db.Issue("R100", "消费者");
            // The record is for code 210 and 8.5 at op count 5, on terminal 11 of department 003.
            // It is dated today, so the today-to-today query finds it.
            db.Record(c[0], "210", 8.5m, 5, 11, "003");
            DataSet ds = new DataSet();
            new BllConsumeRec().GetConsumeRec(c[0], AlviRiaDb.Today, AlviRiaDb.Today, ref ds);
            Assert.Single(ds.Tables[0].Rows);
            decimal fc = 0, ret = 0;
            string msg = "";
            // Correcting the record with op count 5 gives ret 100. Its CORRECTFARE reads 2.5,
            // which is 8.5 less the 6 passed beside it.
            new BllConsumeRec().CorrectConsumeRec("E01", DateTime.Now.ToString(), c[0], 8.5m, 6, 5, 5, 6, 1, 11, 0, ref fc, ref msg, ref ret);
            Assert.Equal(100m, ret);
            DataSet rec = new BllCorrectRec().GetCorrectRec(fc, "E01");
            Assert.Equal(2.5m, Convert.ToDecimal(rec.Tables[0].Rows[0]["CORRECTFARE"]));
            // Op count 77 has no record, so the correction gives ret 102.
            new BllConsumeRec().CorrectConsumeRec("E01", DateTime.Now.ToString(), c[0], 1, 0, 77, 77, 7, 1, 11, 0, ref fc, ref msg, ref ret);
            Assert.Equal(102m, ret);
        }

        [Fact]
        public void SubsidyIsPutOutOncePerMonthPlan()
        {
            decimal[] c = db.Issue("R200", "补助者");
            string month = DateTime.Today.ToString("yyyy-MM-01");
            // The plan row holds 100 and 120 for this month, and GetSubsidyMonthPlanChange later
            // reports addfare 20, which is 120 - 100.
            db.Exec("INSERT INTO REC_SUBSIDY_MONTH_PLAN VALUES (@p0,@p1,1,100,2,120)", c[0], month);
            Subsidy s = new Subsidy();
            string msg = "";
            decimal ret = 0;
            // The first payout for the planned month gives ret 100.
            s.ProcSubsidyPre(c[0], DateTime.Now.ToString(), 100, 0, 100, 100, 0, "104", "补助", 1, 1, 11, "E01", 0, 0, "", 0, "", month, 1, 0, ref msg, ref ret);
            Assert.Equal(100m, ret);
            // Repeating the payout for the same month gives ret 103, and a month with no plan
            // gives 102.
            s.ProcSubsidyPre(c[0], DateTime.Now.ToString(), 100, 0, 100, 100, 0, "104", "补助", 1, 1, 11, "E01", 0, 0, "", 0, "", month, 1, 0, ref msg, ref ret);
            Assert.Equal(103m, ret);
            s.ProcSubsidyPre(c[0], DateTime.Now.ToString(), 100, 0, 100, 100, 0, "104", "补助", 1, 1, 11, "E01", 0, 0, "", 0, "", "2001-01-01", 1, 0, ref msg, ref ret);
            Assert.Equal(102m, ret);

            // After one payout, the month summary counts one paid out and none pending.
            DataTable byType = new Subsidy().GetSubsidyMonth(month);
            Assert.Equal(1, byType.Rows[0]["countout"]);
            Assert.Equal(0, byType.Rows[0]["countnot"]);
            Assert.Equal(1, new Subsidy().GetSubsidyMonthDS(month).Rows[0]["putno"]);
            Assert.Equal(20m, new Subsidy().GetSubsidyMonthPlanChange(month).Rows[0]["addfare"]);
            Assert.Equal("R200", new Subsidy().LoadCustomerByDept("01", month, month, "2").Rows[0]["outid"]);
            DataSet ds = new DataSet();
            // GetSubsidyPutout returns the one payout made today, and GetSubsidyNotPutout returns
            // none for the month.
            new Subsidy().GetSubsidyPutout(c[0], AlviRiaDb.Today, AlviRiaDb.Today, ref ds);
            Assert.Single(ds.Tables[0].Rows);
            new Subsidy().GetSubsidyNotPutout(c[0], month, ref ds);
            Assert.Empty(ds.Tables[0].Rows);
        }

        [Fact]
        public void EmployeeChangeRecalculatesTheShift()
        {
            decimal[] c = db.Issue("R300", "换岗者");
            BllEmpChg bll = new BllEmpChg();
            decimal sn = 0, ret = 0;
            string msg = "";
            // The first shift change for E01 today gives serial 1 and ret 100.
            bll.EmpChgProc(AlviRiaDb.Today, "E01", ref sn, ref msg, ref ret);
            Assert.Equal(1m, sn);
            Assert.Equal(100m, ret);
            DataSet ds = bll.GetEmpStInfo("E01", 1, AlviRiaDb.Today);
            Assert.True(Convert.ToInt32(ds.Tables[0].Rows[0]["NEWNO"]) >= 1);
            // A department log row with STATSN 8 is added for E01 today, after which EmpChgProc
            // gives the message asserted below.
            db.Exec("INSERT INTO ST_DEPT_LOG (EMPCODE, STATDATE, STATSN, STATTYPE) VALUES ('E01',@p0,8,2)", AlviRiaDb.Today);
            msg = "";
            bll.EmpChgProc(AlviRiaDb.Today, "E01", ref sn, ref msg, ref ret);
            Assert.Equal("已到最大班号！", msg);
        }
    }
}
