/*
 * Tests the copier service program's static BLL helpers on a database seeded by CopierDb. The seed
 * holds areas, machine models, a trouble, parts, customer Acme with two linkmen, two service
 * people and two machines. The tests read basic tables by name and stage import rows, then check
 * them against existing data. They also count due dates in day ranges around today. The last tests
 * exercise CommonMethod's text, path and WinForms helpers and the log writers, which write files
 * into the assembly's folder.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using BLL;
using Example;
using ModelInfo;
using Xunit;

namespace CopierTests
{
    /// <summary>A fresh database from src/System/schema.sql with a customer, two machines and the basic tables.</summary>
    public class CopierDb
    {
        public readonly string File = Db.Create("System");

        public CopierDb()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
            // N-01's warranty ends 3 days from today and N-02's ended 20 days ago, so each falls
            // in one BXQYC range.
            Db.Exec(File, "insert into d_area values ('A1','North'),('A2','South'); insert into d_machModel values ('M1','IR-2200','Canon'),('M2','AR-160','Sharp');" +
                " insert into d_customerTrouble values ('T1','paper jam','IR-2200'); insert into d_partVsConsume values ('C1','toner','consume','Canon'),('P1','drum','part','Canon');" +
                " insert into t_customer (customID, customName, customAddr, linkman, phone) values (1,'Acme','1 Main St','Lee','555-1');" +
                " insert into t_linkman (customID, linkmanName, phone) values (1,'Lee','555-1'),(1,'Kim','555-2');" +
                " insert into t_servicePers (servicePersName, isDimission) values ('Zhao',0),('Qian',1);" +
                " insert into t_machine (customID, machModel, machineNo, bxEndDate) values (1,'IR-2200','N-01',@p0),(1,'IR-2200','N-02',@p1)",
                DateTime.Today.AddDays(3).ToString("yyyy-MM-dd"), DateTime.Today.AddDays(-20).ToString("yyyy-MM-dd"));
        }
    }

    public class CopierTests : IClassFixture<CopierDb>
    {
        private readonly CopierDb db;

        public CopierTests(CopierDb db)
        {
            this.db = db;
        }

        private static string Day(int offset)
        {
            return DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd");
        }

        [Fact]
        public void BasicTablesReadAndDelete()
        {
            Assert.Equal(2, BasicTableBLL.GetBasicTableData("d_area").Tables[0].Rows.Count);
            Assert.Equal("North", BasicTableBLL.GetDataById("d_area", "A1").Tables[0].Rows[0]["Name"]);
            // A9 is inserted directly so that DelData has a row to remove by its Code column.
            Db.Exec(db.File, "insert into d_area values ('A9','Gone')");
            BasicTableBLL.DelData("d_area", "Code", "A9");
            Assert.Empty(BasicTableBLL.GetDataById("d_area", "A9").Tables[0].Rows);
            Assert.Equal(2, BasicTableBLL.GetMachmodelTable().Tables[0].Rows.Count);
            Assert.Equal("IR-2200", BasicTableBLL.GetBasicTableDataTwoParam("d_machModel", "Canon").Tables[0].Rows[0]["Name"]);
            // With a model given, the troubles of IR-2200 come back even though the table name
            // passed is "ignored".
            Assert.Equal("paper jam", BasicTableBLL.GetBasicTableData("ignored", "IR-2200").Tables[0].Rows[0]["troubleName"]);
            Assert.Equal("toner", BasicTableBLL.GetConsumeByNum("consume", "C1").Tables[0].Rows[0]["name"]);
            // OpenNewForm leaves the table name in the static TableName.
            BasicTableBLL.OpenNewForm("d_machModel");
            Assert.Equal("d_machModel", BasicTableBLL.TableName);
        }

        [Fact]
        public void LinkmenWithAndWithoutFilter()
        {
            // An empty phone returns both linkmen of customer 1, while a phone narrows the result
            // to Kim.
            Assert.Equal(2, BasicTableBLL.LinkmanNameAndPhone("t_linkman", 1, "").Tables[0].Rows.Count);
            Assert.Equal("Kim", BasicTableBLL.LinkmanNameAndPhone("t_linkman", 1, "555-2").Tables[0].Rows[0]["linkmanName"]);
            // An unknown table name throws XmlException.
            Assert.Throws<System.Xml.XmlException>(() => BasicTableBLL.GetBasicTableData("no_such_table"));
        }

        [Fact]
        public void ImportKeepsRowsAndChecksWhatExists()
        {
            // The staged import row is read back with its generated customerDataPipeInID, which is
            // then used to delete it.
            CustMachDataInBLL.SaveTempData(new CustomerDataPipeInInfo { CustomName = "Beta", MachModel = "AR-160", MachineNo = "N-09" });
            DataRow row = CustMachDataInBLL.ReadTempData().Tables[0].Rows[0];
            Assert.Equal("N-09", row["machineNo"]);
            CustMachDataInBLL.DelData(Convert.ToInt32(row["customerDataPipeInID"]));
            Assert.Empty(CustMachDataInBLL.ReadTempData().Tables[0].Rows);
            Assert.Equal("Acme", CustMachDataInBLL.DataCheckLine("t_customer", "customName", "Acme"));
            // The match is exact, so "acme" gives an empty string.
            Assert.Equal("", CustMachDataInBLL.DataCheckLine("t_customer", "customName", "acme"));
            // The four-argument form returns the Code of the row whose Name is AR-160.
            Assert.Equal("M2", CustMachDataInBLL.DataCheckLine("d_machModel", "Code", "Name", "AR-160"));
            Assert.Equal("Zhao", CustMachDataInBLL.DataCheckWeiXiuYuan("Zhao"));
            // Qian has isDimission 1, so the check gives an empty string.
            Assert.Equal("", CustMachDataInBLL.DataCheckWeiXiuYuan("Qian"));
            Assert.Equal("Lee", CustMachDataInBLL.KPDataSetInfo("t_customer", 1).Tables[0].Rows[0]["linkman"]);
            Assert.Equal("1", CustMachDataInBLL.GetCustomID("Acme"));
        }

        [Fact]
        public void DueChecksCountEachRangeAndTheTotal()
        {
            // Contracts fall 50 days ahead, 5 days ahead and 3 days ago, a check falls 10 days
            // ahead, and a management contract 40 days ago.
            Db.Exec(db.File, "insert into t_contract values (@p0),(@p1),(@p2)", Day(50), Day(5), Day(-3));
            Db.Exec(db.File, "insert into t_dqCheck values (@p0)", Day(10));
            Db.Exec(db.File, "insert into t_mgContract values (@p0)", Day(-40));
            DataTable yc = YCContralBLL.GetYCDatas("HTYC").Tables[0];
            // The HTYC table has nine rows, with counts in column 3. Row 0 is the 46-60 day future
            // range and holds the contract 50 days ahead. Row 4 holds the one 5 days ahead. Row 5
            // is the past 1-7 day range and holds the one 3 days ago. Row 8 gives the total of 3.
            Assert.Equal(9, yc.Rows.Count);
            Assert.Equal(new object[] { "未来预定实施", "46到60日内", "1件" }, new object[] { yc.Rows[0][0], yc.Rows[0][1], yc.Rows[0][3] });
            Assert.Equal(new object[] { "1件", "过去未实施", "1到7日内", "1件", "共：3件" }, new object[] { yc.Rows[4][3], yc.Rows[5][0], yc.Rows[5][1], yc.Rows[5][3], yc.Rows[8][3] });
            // In BXQYC, row 4 counts N-01, 3 days ahead, and row 7 counts N-02, 20 days ago.
            Assert.Equal("1件", YCContralBLL.GetYCDatas("BXQYC").Tables[0].Rows[4][3]);
            Assert.Equal("1件", YCContralBLL.GetYCDatas("BXQYC").Tables[0].Rows[7][3]);
            // In DQBYYC, row 3 counts the check 10 days ahead.
            Assert.Equal("1件", YCContralBLL.GetYCDatas("DQBYYC").Tables[0].Rows[3][3]);
            // MGJS gives a total of 0 even though t_mgContract has a row 40 days back.
            Assert.Equal("共：0件", YCContralBLL.GetYCDatas("MGJS").Tables[0].Rows[8][3]);
            // Any other kind still gives a table, with 0 in its first count.
            Assert.Equal("0件", YCContralBLL.GetYCDatas("other").Tables[0].Rows[0][3]);
        }

        [Fact]
        public void MachinesAndPartsOfACustomer()
        {
            BlockManage block = new BlockManage();
            // Models are found by customer name; an unknown customer gives no machine rows.
            Assert.Equal("IR-2200", block.GetMachmodelByCustom("Acme").Rows[0][0]);
            Assert.Equal(2, block.GetMachineNoByModel("Acme", "IR-2200").Rows.Count);
            Assert.Equal("P1", block.GetPartVSConsume("Canon", "part").Rows[0]["partVsConsumeCode"]);
            Assert.Empty(block.GetMachineNoByModel("Nobody", "IR-2200").Rows);
        }

        [Fact]
        public void CommonMethodRules()
        {
            // The sign code starts with the prefix followed by today's date as yyyyMMdd.
            Assert.StartsWith("PO" + DateTime.Now.ToString("yyyyMMdd"), CommonMethod.GetSignCode("PO"));
            CommonMethod cm = new CommonMethod();
            // ToSBC turns ASCII into full-width forms and the space into U+3000, and ToDBC turns
            // them back.
            Assert.Equal("Ａ\u3000１", cm.ToSBC("A 1"));
            Assert.Equal("A 1", cm.ToDBC("Ａ\u3000１"));
            Assert.True(CommonMethod.ValidateUrl("http://www.example.com"));
            Assert.False(CommonMethod.ValidateUrl("ftp://example.com"));
            // The run path is the assembly's folder with a trailing separator; the log files below
            // are read from there.
            Assert.Equal(Path.GetDirectoryName(typeof(CommonMethod).Assembly.Location) + Path.DirectorySeparatorChar, CommonMethod.GetSystemRunPath());
        }

        [Fact]
        public void WinFormsHelpersStyleLabelsAndGrids()
        {
            Label lbl = new Label();
            CommonMethod.ChangeLblBackColor(lbl);
            CommonMethod.ChangeLblForeColor(lbl);
            // Only the red channels are compared: 240 for the back color and 24 for the fore
            // color.
            Assert.Equal(new[] { 240, 24 }, new[] { (int)lbl.BackColor.R, (int)lbl.ForeColor.R });
            DataGridView dgv = new DataGridView();
            dgv.Columns.Add("a", "A");
            CommonMethod.AutoSiseDGV(dgv);
            Assert.Equal(DataGridViewAutoSizeColumnMode.AllCells, dgv.Columns[0].AutoSizeMode);
        }

        [Fact]
        public void LogsAreWrittenBesideTheAssembly()
        {
            string dir = CommonMethod.GetSystemRunPath();
            // The log files are read back for the lines written: the error message, a time
            // difference of 2 seconds from the first call, and from the second call, with "1", the
            // search condition "name=Acme".
            SystemLog.WriteLog("2024-01-01", "import", "boom");
            PerformanceLog.WritePerformanceLog("Customers", "0", DateTime.Now, DateTime.Now.AddSeconds(2), 5, "x");
            PerformanceLog.WritePerformanceLog("Customers", "1", DateTime.Now, DateTime.Now.AddSeconds(1), 5, "name=Acme");
            Assert.Contains("错误信息：boom", System.IO.File.ReadAllText(dir + "log.txt"));
            string perf = System.IO.File.ReadAllText(dir + "performanceLog.txt");
            Assert.Contains("时 间 差：2秒", perf);
            Assert.Contains("操作类别：检索", perf);
            Assert.Contains("检索条件：name=Acme", perf);
        }
    }
}
