/*
 * Seeds one customer's day of card records once, then checks the shift, daily, department,
 * merchant, cashier, bill and analysis reports for that day against sums of the seeded amounts.
 * The constructor writes the records and then runs the terminal, cashier-shift and department-day
 * statistics, so reports that read statistics tables find rows. Tests that need other data add
 * records under dates of their own (2023-03-02, -03, -05 and -06), so the shared day keeps its
 * totals. Each report object is created, filled by one call and read back through its DataSet or
 * DataTable.
 */
using System.Collections;
using System.Data;
using AlviRia.BLL;
using AlviRia.Eums;
using Xunit;

namespace AlviRia.Tests
{
    /// <summary>
    /// Reports over one day (D) of their own: customer 900001 (department 0101, area 2) consumed 10 and
    /// 6 at terminal 11 and 4 at terminal 12 (department 003) with a correction of 2; operator E01
    /// (department 004, area 2) took a deposit of 100, a bank transfer of 50, a subsidy of 30,
    /// paid out 20 and made a new card costing 20.
    /// </summary>
    [Collection("AlviRia")]
    public class ReportTests
    {
        /// <summary>
        /// The day that every constructor record and most assertions use; it is passed as a string
        /// straight into the report calls.
        /// </summary>
        private const string D = "2023-03-01";
        /// <summary>
        /// Static so it outlives the per-test instances that xUnit creates; zero means the day has
        /// not been seeded yet, and the id kept here is reused by tests that add their own records.
        /// </summary>
        private static decimal cust;
        /// <summary>
        /// The collection fixture, kept for tests that write records of their own.
        /// </summary>
        private readonly AlviRiaDb db;

        public ReportTests(AlviRiaDb db)
        {
            this.db = db;
            // xUnit builds a new instance for every test, so without this guard the records would
            // be added again each time and every total would grow.
            if (cust != 0) return;
            // Issue returns an array, and its first element is kept as the customer id.
            cust = db.Issue("900001", "报表客户")[0];
            db.Exec("UPDATE BASE_CUSTOMERS SET SERVERID=2 WHERE CUSTOMERID=@p0", cust);
            // Arguments after the amount are a number that differs in every Record call of the
            // class, then the terminal, the department and the operator; terminal records pass
            // null for the operator.
            db.Record(cust, "210", 10, 1, 11, "003", null, D);
            db.Record(cust, "210", 6, 2, 11, "003", null, D);
            db.Record(cust, "211", 4, 3, 12, "003", null, D);
            db.Record(cust, "220", 2, 4, 11, "003", null, D);
            db.Record(cust, "101", 100, 5, 21, "004", "E01", D);
            db.Record(cust, "103", 50, 6, 21, "004", "E01", D);
            db.Record(cust, "104", 30, 7, 21, "004", "E01", D);
            db.Record(cust, "102", 20, 8, 21, "004", "E01", D);
            db.Record(cust, "401", 20, 9, 21, "004", "E01", D);
            // The door event that Mor_EventRec_Rpt reads back in CustomerAnalyses, recorded at
            // terminal 11 on the seeded day.
            db.Exec("INSERT INTO MOD_REC (CUSTOMERID, TERMID, OPDT, EVENTNAME) VALUES (@p0,11,'2023-03-01 07:30:00','进门')", cust);
            decimal ret = 0;
            string msg = "";
            // The statistics are run once here, by operator E02, so the reports in every test see
            // the day already counted.
            new Report().STTermpayment(D, "E02", ref ret, ref msg);
            new Report().StatEmpBanByEmpcode(D, new ArrayList { "E01" }, "E02", 1, ref ret, ref msg);
            new Report().ST_Dept_Day(D, "E02", ref ret, ref msg);
        }

        /// <summary>
        /// Wraps the codes in an ArrayList, the collection type that the report methods take.
        /// </summary>
        private static ArrayList List(params string[] items)
        {
            return new ArrayList(items);
        }

        [Fact]
        public void ShiftAndDailyStatistics()
        {
            decimal ret = 0;
            string msg = "";
            // The largest statistics number for root department 000 on the seeded day, after the
            // constructor's runs.
            Assert.Equal(2, new Report().GetMaxStatSN(List("000"), D, 1));
            new Report().ST_Dept_Day(D, "E02", ref ret, ref msg);
            // A second ST_Dept_Day run on the same day still sets ret to 201, the same value that
            // the department payment view sets below.
            Assert.Equal(201m, ret);
            new Report().ViewDeptPayment(D, "E02", List("003"), ref ret, ref msg);
            Assert.Equal(201m, ret);
            Report log = new Report();
            // The first row of the day's statistics log carries the department name and the name
            // of the operator who ran the statistics.
            log.Log_Query("E02", List("000"), D, D, 0, 1);
            Assert.Equal("结算中心", log.Termds.Tables[0].Rows[0]["DEPTNAME"]);
            Assert.Equal("李四", log.Termds.Tables[0].Rows[0]["STAT_EMPNAME"]);
        }

        [Fact]
        public void ARepeatShiftRunKeepsOneLogRow()
        {
            // A day with no records, so only the log is checked.
            const string day = "2023-03-03";
            decimal ret = 0;
            string msg = "";
            new Report().STTermpayment(day, "E02", ref ret, ref msg);
            new Report().STTermDayBan(day, "E02", ref ret, ref msg);
            Report log = new Report();
            log.Log_Query("E02", List("000"), day, day, 0, 1);
            // STTermpayment and STTermDayBan both run for the same day and operator, yet a single
            // log row comes back.
            Assert.Single(log.Termds.Tables[0].Rows);
        }

        [Fact]
        public void ShiftPreviewsBeforeTheDay()
        {
            const string day = "2023-03-02";
            // 5 consumed at terminal 11 and a deposit of 40 by E01, the only records on this day.
            db.Record(cust, "210", 5, 10, 11, "003", null, day);
            db.Record(cust, "101", 40, 11, 21, "004", "E01", day);
            decimal ret = 0;
            string msg = "";
            // The view works on records whose statistics have not been run, and gives the
            // department path and the 5 consumed.
            DataTable terms = new Report().ViewTermPayment(day, "E02", List("003"), 1, ref ret, ref msg).Tables[0];
            Assert.Equal("食堂/一餐厅", terms.Rows[0]["DPTNAME"]);
            Assert.Equal(5m, terms.Rows[0]["PAYMN"]);
            // ViewDptCard takes msg before ret, unlike the other views.
            Assert.Equal(40m, new Report().ViewDptCard(day, "E02", List("004"), ref msg, ref ret).Tables[0].Rows[0]["SAVMN"]);
            Assert.Equal(40m, new Report().ViewEmpBanByEmpcode(day, List("E01"), 1, ref ret, ref msg).Tables[0].Rows[0]["SAVMN"]);
            // An unknown operator code in the list sets ret to 101, even though E01 has records.
            new Report().ViewEmpBanByEmpcode(day, List("NOBODY", "E01"), 1, ref ret, ref msg);
            Assert.Equal(101m, ret);
            Report bad = new Report();
            // A department code with no data also sets ret to 101, and it adds one row to Errds
            // instead of throwing.
            bad.ViewTermPayment(day, "E02", List("999"), 1, ref ret, ref msg);
            Assert.Equal(101m, ret);
            Assert.Single(bad.Errds.Tables[0].Rows);
        }

        [Fact]
        public void DepartmentDayReports()
        {
            ReportRpt rpt = new ReportRpt();
            // 20 is the whole consumption at department 003 on the seeded day: 10 + 6 + 4.
            rpt.AddDPTData("003", D, D, "E02");
            Assert.Equal(20m, rpt.RptDS.Tables[0].Rows[0]["PAYMN"]);
            decimal ret = 0;
            string msg = "";
            DataTable ls = new ReportRpt().AddDPTLsData("E02", D, D, "003", ref msg, ref ret).Tables[0];
            // 18 is the 20 consumed less the correction of 2; the other report classes below give
            // the same net amount.
            Assert.Equal(18m, ls.Rows[0]["TRANMN"]);
            ReportAcc acc = new ReportAcc();
            acc.AddDPTData("003", D, D, "E02", 1);
            Assert.Equal(18m, acc.RptDS.Tables[0].Rows[0]["TRANMN"]);
            DeptPay pay = new DeptPay();
            pay.AddDPTData("003", D, D, "E02", 1);
            Assert.Equal(18m, pay.RptDS.Tables[0].Rows[0]["TRANMN"]);
            SalesDateDeptTotal sales = new SalesDateDeptTotal();
            Assert.Equal(18m, sales.GetSalesDateDeptStatTotalDS("003", D, D, "E02").Tables[0].Rows[0]["TrueMN"]);
            // Querying parent department 002 returns a row for its child 003, named by its own
            // name rather than its path, with the 20 consumed.
            DataTable parent = new RptDeptConsume().AddGetRptData("002", D, D, 0, "E02");
            Assert.Equal("一餐厅", parent.Rows[0]["DPTNAME"]);
            Assert.Equal(20m, parent.Rows[0]["PAYMN"]);
        }

        [Fact]
        public void MerchantReports()
        {
            DepartmentReport dep = new DepartmentReport();
            dep.AddDPTData("003", D, D, "E02");
            // PERSONNUM is converted before comparing because its cell is not compared as decimal;
            // one customer made all the records.
            Assert.Equal(1m, System.Convert.ToDecimal(dep.RptDS.Tables[0].Rows[0]["PERSONNUM"]));
            DeptBusinessCountRpt biz = new DeptBusinessCountRpt();
            biz.AddDPTData("003", D, D, "E02");
            // Compared as int, so the MEAL1 cell must hold a boxed Int32; a decimal 3 would not be
            // equal.
            Assert.Equal(3, biz.RptDS.Tables[0].Rows[0]["MEAL1"]);
            DeptTermReport term = new DeptTermReport();
            term.AddDPTData("003", D, D, "E02", "0");
            // 16 matches terminal 11's records, 10 + 6, in the first row.
            Assert.Equal(16m, term.RptDS.Tables[0].Rows[0]["PAYMN"]);
            RptTermPay tp = new RptTermPay();
            tp.AddDPTDataz("003", D, D, "E02", 1);
            // RptTermPay gives the full 20 of both terminals.
            Assert.Equal(20m, tp.RptDS.Tables[0].Rows[0]["PAYMN"]);
            Rpt_Device dev = new Rpt_Device();
            dev.AddDPTData("Term11", D, D, 1, "E02");
            // The device report for Term11 alone gives 16, without terminal 12's 4.
            Assert.Equal(16m, dev.RptDS.Tables[0].Rows[0]["PAYMN"]);
        }

        [Fact]
        public void ParentDepartmentRateComesFromTheSummedAmounts()
        {
            const string day = "2023-03-06";
            // Department 003 gets 10 consumed and 10 deposited, and department 002 itself gets 30
            // consumed and 10 deposited.
            db.Record(cust, "210", 10, 30, 11, "003", null, day);
            db.Record(cust, "101", 10, 31, 11, "003", null, day);
            db.Record(cust, "210", 30, 32, 21, "002", null, day);
            db.Record(cust, "101", 10, 33, 21, "002", null, day);
            DepartmentReport dep = new DepartmentReport();
            dep.AddDPTData("000", day, day, "E02");
            DataRow canteen = dep.RptDS.Tables[0].Select("DPTCODE='002'")[0];
            // TotalMN for 002 is its own 40 plus its child 003's 20.
            Assert.Equal(60m, canteen["TotalMN"]);
            // The rate is kept to four decimals, so 0.66666… is stored as 0.6667.
            Assert.Equal(0.6667m, canteen["ConsumRate"]); // 40 / 60, not 0.5 + 0.75
        }

        [Fact]
        public void CashierReports()
        {
            DataTable day = new RptEmpDay().Rpt_DptData("004", D, D, "E02");
            // The cashier day row for department 004 holds the 100 cash deposit and the 20
            // new-card fee in separate columns.
            Assert.Equal(100m, day.Rows[0]["SAVMN"]);
            Assert.Equal(20m, day.Rows[0]["NEWMN"]);
            // Rpt_EmpData puts the operator's name in its DPTNAME column.
            Assert.Equal("张三", new RptEmpDay().Rpt_EmpData("004", D, D, "E02").Rows[0]["DPTNAME"]);
            decimal ret = 0;
            // Only the 50 bank transfer appears as BANKMN; the cash deposit and the subsidy are
            // kept out of that column.
            Assert.Equal(50m, new EmpReport().ViewBanByEmp(List("E01"), D, D, 1, ref ret).Tables[0].Rows[0]["BANKMN"]);
            string msg = "";
            decimal no = 0, mn = 0, fare = 0;
            new SyntheEmployee().SyntheByEmployee("E01", D, D, 2, ref no, ref mn, ref fare);
            // One deposit of 100: no is the count and mn is the amount.
            Assert.Equal(new[] { 1m, 100m }, new[] { no, mn });
            SyntheEmp se = new SyntheEmp();
            se.CX_SyntheAll(D, D, 3, ref msg);
            // OpFare is 20, the cost of the new card made that day.
            Assert.Equal(20m, se.OpFare);
            Report_customermx mx = new Report_customermx();
            // The customer action type is passed as an int, and department 01 has one new-add row
            // on the seeded day.
            Assert.Single(mx.CX_SyntheAll("01", D, D, (int)CustomerActType.CAT_NEWADD).Tables[0].Rows);
        }

        [Fact]
        public void BillsAndTransfers()
        {
            decimal saving = 0, payout = 0;
            new BalanceReport().IncomePayout(D, D, ref saving, ref payout);
            // 180 = 100 cash + 50 bank + 30 subsidy; the 20 paid out is not part of saving.
            Assert.Equal(180m, saving);
            const string day = "2023-03-05";
            db.Record(cust, "103", 50, 20, 21, "004", "E01", day);
            // A second operator's transfer of 30 on this day is added to the first operator's 50,
            // giving 80.
            db.Record(cust, "103", 30, 21, 21, "004", "E02", day);
            new BalanceReport().IncomePayout(day, day, ref saving, ref payout);
            Assert.Equal(80m, saving);
            DataTable bill = new BillManage().IncomePayout(-1, D, D);
            // Amounts in the bill table are strings formatted with two decimals.
            Assert.Equal("100.00", bill.Select("NAME1='一、现金充值'")[0]["RECORDMN1"]);
            TranssferRpt tr = new TranssferRpt();
            tr.BillPayout(List("003"), D, D);
            DataRow t = tr.BillDS.Tables[0].Rows[0];
            // The transfer out of department 003 is the net 18, given in figures and in capital
            // Chinese numerals, from the child department to its parent.
            Assert.Equal(new object[] { "18.00", "壹拾捌元整", "一餐厅", "食堂" }, new[] { t["TRANSFERMN"], t["MTRANSFERMN"], t["SENDER"], t["RECEIVER"] });
            // ToUpper also handles a whole amount with no fraction part.
            Assert.Equal("壹仟元整", tr.ToUpper(1000m));
            EmpBillReport eb = new EmpBillReport();
            // GetAllEmp lists the operators who have records under root 000.
            Assert.Contains("E01", eb.GetAllEmp(D, D, "E02", List("000")).ToArray());
            DataTable emp = new EmpBillReport().BillPayout(List("E01"), D, D, ref payout).Tables[0];
            Assert.Equal(new object[] { 80m, "捌拾元整", "制卡中心", "结算中心" }, new[] { emp.Rows[0]["PAYMN"], emp.Rows[0]["MPAYMN"], emp.Rows[0]["SENDER"], emp.Rows[0]["RECEIVER"] });
        }

        [Fact]
        public void CustomerAnalyses()
        {
            RptAnalyse a = new RptAnalyse();
            // The five breakpoints split customers into consumption bands, and the one customer,
            // with 20 consumed, is counted in CONSUME4.
            a.TOTALCUSTOMER(List("01"), D, D, 5, 10, 20, 50, 100);
            Assert.Equal(1m, System.Convert.ToDecimal(a.AnalyTable.Rows[0]["CONSUME4"]));
            DataTable high = new RptAnalyse().High_Low_Rpt(List("0101"), D, D, 1, 5);
            Assert.Equal("计算机学院/软件系", high.Rows[0]["CLASS"]);
            // 6.67 is the 20 consumed over three consumption records, 6.666…, rounded to two
            // places.
            Assert.Equal(6.67m, high.Rows[0]["AVGFARE"]);
            Assert.Equal(20m, new RptAnalyse().DeptConsume(List("0101"), D, D).Rows[0]["TOTALFARE"]);
            Customer cus = new Customer();
            cus.DeptConsume(List("0101"), D, D);
            // Customer keeps the total in a property rather than returning a table.
            Assert.Equal(20m, cus.TotalFare);
            decimal total = 0;
            DataTable byCode = new ClientAnalyse().CustConsume("01", D, D, 2, 0, 1000, ref total);
            // CONSUME 16 matches the two 210 records, 10 + 6, and CONSUMETOTAL 20 adds the 4 of
            // the 211 record.
            Assert.Equal(new object[] { "餐饮支出", 16m, 20m }, new[] { byCode.Rows[0]["CONSUMETYPE"], byCode.Rows[0]["CONSUME"], byCode.Rows[0]["CONSUMETOTAL"] });
            // Account code 100 is reported under the all-consumption type label.
            Assert.Equal("所有消费", new ClientAnalyse().CustConsumeAcccode("01", D, D, "100", 2, 0, 1000, ref total).Rows[0]["CONSUMETYPE"]);
            // A lower bound of 50 excludes the customer with 20, so no rows are left.
            Assert.Empty(new ClientAnalyse().CustConsume("01", D, D, 2, 50, 1000, ref total).Rows);
            PersonSynth ps = new PersonSynth();
            // The record types are passed as one comma-separated string.
            Assert.Equal(2, ps.GetAllRec("900001", "210,211", D, D).Tables[0].Rows.Count);
            Assert.Equal("报表客户", ps.GetCustomerName("900001"));
            // The second argument is read as a customer code with kind 2; in the next call it is
            // read as terminal 11 with kind 1.
            DataTable events = new Mor_EventRec_Rpt().CX_GetAll("900001", D, D, 2).Tables[0];
            Assert.Equal(new object[] { "计算机学院/软件系", "一餐1号机", "进门" }, new[] { events.Rows[0]["alldpname"], events.Rows[0]["termname"], events.Rows[0]["eventname"] });
            Assert.Single(new Mor_EventRec_Rpt().CX_GetAll("11", D, D, 1).Tables[0].Rows);
        }
    }
}
