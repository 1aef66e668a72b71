/*
 * Fills a fresh database, built from the System schema, with one customer, two machines and a
 * contract. It then prints the customer's machines by model and the rows GetYCDatas returns for
 * two codes.
 */
using System;
using System.Data;
using BLL;

namespace Example
{
    /// <summary>Example.exe Copier: a customer with two machines and a contract, the due check, the machines and the contracts due.</summary>
    public static class CopierExample
    {
        public static void Run()
        {
            string file = Db.Create("System");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));
            // day gives a date relative to today as yyyy-MM-dd, so day(20) is 20 days ahead; the
            // warranties end at 20 and 90 days, the contract at 5.
            Func<int, string> day = d => DateTime.Today.AddDays(d).ToString("yyyy-MM-dd");
            Db.Exec(file, "insert into t_customer (customID, customName, customAddr, linkman, phone) values (1,'Acme Trading','1 Main St','Lee','555-0101')");
            Db.Exec(file, "insert into t_machine (customID, machModel, machineNo, bxEndDate) values (1,'IR-2200','N-01',@p0),(1,'AR-160','N-02',@p1)", day(20), day(90));
            Db.Exec(file, "insert into t_contract values (@p0)", day(5));

            BlockManage block = new BlockManage();
            // Models are found by customer name and numbers by name plus model, each read from the
            // first column.
            foreach (DataRow model in block.GetMachmodelByCustom("Acme Trading").Rows)
                foreach (DataRow no in block.GetMachineNoByModel("Acme Trading", model[0].ToString()).Rows)
                    Console.WriteLine("machine: " + model[0] + " " + no[0]);
            Console.WriteLine("contracts due (HTYC):");
            foreach (DataRow row in YCContralBLL.GetYCDatas("HTYC").Tables[0].Rows)
                Console.WriteLine("  " + row[0] + " " + row[1] + " " + row[2] + " " + row[3]);
            // Row 2, column 3 is printed under the 16-30 day label; machine N-01, ending in 20
            // days, is the one inside that span.
            Console.WriteLine("warranty ends in 16-30 days: " + YCContralBLL.GetYCDatas("BXQYC").Tables[0].Rows[2][3]);
        }
    }
}
