/*
 * Builds the database shared by the AlviRia test classes. The constructor creates a fresh file,
 * points "ConnectionString" at it and seeds the reference rows listed on the class. Its helpers
 * then run SQL on that file, issue cards through the business layer and insert account records the
 * way a terminal would. The collection definition makes xUnit create one instance for every class
 * marked [Collection("AlviRia")], so all of them share the file and its rows. Each test keeps its
 * customers apart by using its own outid.
 */
using System;
using AlviRia.BLL;
using AlviRia.DataModel;
using Example;
using Xunit;

namespace AlviRia.Tests
{
    /// <summary>
    /// One fresh database for the part's tests: departments 000 (top) > 002 > 003 and 000 > 004,
    /// operators E01 (issuer, 004), E02 (card login, 000), E03 (locked), terminals 11, 12 (003)
    /// and 21 (002), card type 1, key batch 3 and customer departments 01 > 0101.
    /// </summary>
    public class AlviRiaDb
    {
        /// <summary>
        /// The yyyy-MM-dd form matches the date strings that tests pass to the BLL methods and to
        /// Record.
        /// </summary>
        public static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");
        public readonly string File;

        public AlviRiaDb()
        {
            File = Db.Create("AlviRia");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(File));
            // The seed INSERTs give no column list, so each value list must follow the column
            // order of its table.
            Exec("INSERT INTO BASE_SYSPARA VALUES (1,'一卡通中心','pw',1,'2024-01-01')");
            Exec("INSERT INTO BASE_AREA VALUES (1,'东区'),(2,'西区')");
            Exec("INSERT INTO BASE_DEPT VALUES ('000','结算中心','ZZZ',1,'A','',0,1,'工行','6222-000'),('002','食堂','000',0,'A','',0,1,'农行','6228-002'),"
                + "('003','一餐厅','002',0,'A','',0,1,'农行','6228-003'),('004','制卡中心','000',0,'','',0,2,'','')");
            Exec("INSERT INTO BASE_EMP VALUES ('E01','004','张三',1,'123',1,1,0),('E02','000','李四',2,'456',1,2,88),('E03','002','王五',3,'789',3,1,0)");
            Exec("INSERT INTO BASE_STATION VALUES (1,'一号站')");
            Exec("INSERT INTO BASE_STATION_PORT VALUES (1,1,'1号口'),(1,2,'2号口')");
            Exec("INSERT INTO BASE_TERM VALUES (11,'一餐1号机',1,1,'POS','003'),(12,'一餐2号机',1,1,'POS','003'),(21,'收款机',1,2,'CASH','002')");
            Exec("INSERT INTO BASE_CARDTYPE VALUES (1,'学生卡',20,10)");
            Exec("INSERT INTO BASE_BATNUM VALUES (3)");
            Exec("INSERT INTO BASE_COUNTRY VALUES ('CN','中国')");
            // Customer department 01 gets two rows, and the second is the one
            // GetByDeptCode("0101") returns in the tests.
            Exec("INSERT INTO BASE_CUSTDEPT VALUES ('01','00','000','000','计算机学院','00','000','000',3,1,'2030-01-01',1),"
                + "('01','01','000','000','计算机学院','软件系','000','000',3,1,'2030-01-01',1)");
        }

        public void Exec(string sql, params object[] values)
        {
            Db.Exec(File, sql, values);
        }

        public object Scalar(string sql, params object[] values)
        {
            return Db.Scalar(File, sql, values);
        }

        /// <summary>Issues a card through the BLL to a new customer of department 0101 and returns its id and card number.</summary>
        public decimal[] Issue(string outid, string name)
        {
            // 发放新卡 takes both the department code and its info object, so the department is looked
            // up first.
            BASE_CUSTDEPTInfo dept = new BllPublicInfo().GetByDeptCode("0101");
            decimal id = 0, card = 0, ret = 0;
            string pwd = "", msg = "";
            // E01 and terminal 21 are seeded rows. Only id and card are returned, so a refused
            // issue shows up as id 0, as the test of a reused outid expects.
            new BllPutoutCard().发放新卡(name, "", outid, 1, 0, "CN", "01", 1, 1, 1, "ID" + outid, "", "0101", Today, "2030-01-01",
                "E01", 1, "", dept, 21, 0, ref id, ref card, ref pwd, ref msg, ref ret);
            return new decimal[] { id, card };
        }

        /// <summary>An account record as a terminal or counter writes it (fee 0.5, meal 1), today unless a day is given.</summary>
        public void Record(decimal customer, string code, decimal fare, int opcount, decimal term, string dept, string emp = null, string day = null)
        {
            // INSERT ... SELECT copies CARDNO and CARDSN from the customer row and SERVERID from
            // the department, so an unknown customer id inserts nothing. @p0 and @p7 are each used
            // twice. With no day given, OPDT becomes, for example, "2024-05-01 08:00:00".
            Exec("INSERT INTO REC_CUST_ACC (CUSTOMERID, OPCOUNT, OPDT, OPFARE, MNGFARE, ACCCODE, TERMID, EMPCODE, MEALID, DPTCODE, SERVERID, ODDFARE, CARDNO, CARDSN)"
                + " SELECT @p0,@p1,@p2,@p3,0.5,@p4,@p5,@p6,1,@p7,(SELECT SERVERID FROM BASE_DEPT WHERE DPTCODE=@p7),0,CARDNO,CARDSN"
                + " FROM BASE_CUSTOMERS WHERE CUSTOMERID=@p0",
                customer, opcount, (day ?? Today) + " 08:00:00", fare, code, term, emp, dept);
        }
    }

    /// <summary>
    /// The name must match the [Collection("AlviRia")] attribute on each test class for those
    /// classes to share this fixture.
    /// </summary>
    [CollectionDefinition("AlviRia")]
    public class AlviRiaCollection : ICollectionFixture<AlviRiaDb>
    {
    }
}
