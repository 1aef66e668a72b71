/*
 * Seeds a checkpoint, a lane, a violation type and three passages, then puts one plate on the
 * black list through BllHMD. It prints a page of the day's passages, marking listed plates, and
 * two pattern counts against the black list.
 */
using System;
using System.Data;
using BLL;
using Model;

namespace Example
{
    /// <summary>Example.exe TrafficCheck: three passages, one plate on the black list; a page of passages and the black-list check.</summary>
    public static class TrafficCheckExample
    {
        public static void Run()
        {
            string file = Db.Create("TrafficCheck");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));
            Db.Exec(file, "insert into DDXX values(1,'D01','东门卡口',1); insert into CDXX values(1,1,'01','一车道','由东向西'); insert into WFLX values('1301','超速',200,6)");
            // the checkpoint cameras record the passages (no BLL job writes them)
            Db.Exec(file, "insert into CLTXJL(HPHM,HPYS,DDID,CDID,JGSJ,CLSD,WFLX,ZZJGID) values" +
                "('粤A12345','02',1,1,'2024-03-01 08:10:00',60,null,'440100'),('粤B54321','02',1,1,'2024-03-01 09:20:00',95,'1301','440100')," +
                "('粤A12399','01',1,1,'2024-03-01 10:00:00',70,null,'440100')");

            Console.WriteLine("black list 粤B54321: " + new BllHMD().insertHMD(new Hmd { HPHM = "粤B54321", HPYS = "02", BKYY = "逾期未检验" }, "admin"));

            // The first page of up to 10 rows is requested, with an empty StrWhere and a time
            // window spanning the whole day.
            DataSet page = new BllCLTXJL().get_SpPageInfo(new PageWhere { StrWhere = "", StartTime = "2024-03-01 00:00:00", EndTime = "2024-03-01 23:59:59", PageSize = 10, PageIndex = 1 });
            Console.WriteLine("passages:");
            foreach (DataRow row in page.Tables[0].Rows)
            {
                // getCount returns a string, and any value other than "0" marks the row as listed.
                string listed = new BllHMD().getCount(row["HPHM"].ToString(), row["HPYS"].ToString());
                Console.WriteLine("  " + row["JGSJ"] + " " + row["DDMC"] + " " + row["CDMC"] + " " + row["HPHM"] + " " + row["CLSD"] + "km/h " + row["WFMC"] + (listed != "0" ? " [black list]" : ""));
            }
            // getHPHM turns keyboard-style input into a search pattern. That pattern and a literal
            // pattern ending in % are both counted with "-1" in place of an HPYS value.
            string pattern = new KeyBord().getHPHM("粤A<");
            Console.WriteLine("black list search " + pattern + ": " + new BllHMD().getCount(pattern, "-1") + ", " + new BllHMD().getCount("粤B%", "-1"));
        }
    }
}
