/*
 * Builds a fresh AlviRia database and inserts, by plain SQL, the department, employee, card type
 * and customer department rows that the card calls are given. It then issues a card, reports it
 * lost and runs CustUnLoss for a new card, printing each step's result and card state.
 */
using System;
using AlviRia.BLL;
using AlviRia.DataModel;

namespace Example
{
    /// <summary>Example.exe AlviRia: issues a card to a new customer, reports it lost, then gives a new card for it.</summary>
    public static class AlviRiaExample
    {
        public static void Run()
        {
            string file = Db.Create("AlviRia");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));
            Db.Exec(file, "INSERT INTO BASE_DEPT (DPTCODE, DPTNAME, DPTCODE_P, SERVERID) VALUES ('000','制卡中心','ZZZ',1)");
            Db.Exec(file, "INSERT INTO BASE_EMP (EMPCODE, DPTCODE, EMPNAME, EMPPWD) VALUES ('E01','000','张三','123')");
            // These two inserts name no columns, so their values must follow the column order of
            // the tables in schema.sql.
            Db.Exec(file, "INSERT INTO BASE_CARDTYPE VALUES (1,'学生卡',20,10)");
            Db.Exec(file, "INSERT INTO BASE_CUSTDEPT VALUES ('01','00','000','000','计算机学院','00','000','000',3,1,'2030-01-01',1)");
            BASE_CUSTDEPTInfo dept = new BllPublicInfo().GetByDeptCode("01");

            decimal id = 0, card = 0, ret = 0;
            string pwd = "", msg = "", push = "";
            // The ref arguments start at zero or empty and carry results out: id and card feed the
            // loss and unloss calls below, and msg is reused by each later call and printed after
            // it.
            bool ok = new BllPutoutCard().发放新卡("赵一", "ZY", "20230001", 1, 0, "CN", "01", 1, 1, 1, "110101200001010011", "", "01",
                DateTime.Today.ToString("yyyy-MM-dd"), "2030-01-01", "E01", 1, "", dept, 1, 0, ref id, ref card, ref pwd, ref msg, ref ret);
            Print("issue", ok, msg, card);
            ok = new BllCustLoss().CustLoss(id, "127.0.0.1", "E01", 1, 0, 1, ref msg, ref ret);
            Print("loss", ok, msg, card);
            decimal newCard = 0;
            // newCard receives the replacement card, while the last line asks for the state of the
            // old card number.
            ok = new BllCustUnloss().CustUnLoss("20230001", "E01", DateTime.Now, id, card, 0, 1, ref push, 0, 0, 0, 1, ref newCard, ref msg, ref ret, 1);
            Print("unloss", ok, msg, newCard);
            Console.WriteLine("old card " + card + " state: " + new BllCheckCust().GetCustStatus("20230001", card));
        }

        private static void Print(string job, bool ok, string msg, decimal card)
        {
            Console.WriteLine(job + ": " + ok + " (" + msg + "), card " + card + " state: " + new BllCheckCust().GetCustStatus("20230001", card));
        }
    }
}
