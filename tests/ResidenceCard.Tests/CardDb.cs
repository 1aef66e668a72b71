/*
 * Seeds one database file for the ResidenceCard tests and stores its connection string under the
 * ConnStr setting. Org rows hold both places and code lists, keyed by kind. A station's last
 * column names the code of its sub-bureau, and lists such as CARDSTATE or ERRORTYPE map codes to
 * names.
 */
using Example;

namespace ResidenceCard.Tests
{
	/// <summary>
	/// A fresh database from src/ResidenceCard/schema.sql: two sub-bureaus with three stations, code tables, three packs
	/// of four cards (ID1 holds two), a user, two alarms and the May 2024 report periods.
	/// </summary>
	public class CardDb
	{
		/// <summary>
		/// Created as a field initializer, so the file exists before the constructor uses it.
		/// </summary>
		public readonly string File = Db.Create("ResidenceCard");

		public CardDb()
		{
			Db.SetAppSetting("ConnStr", Db.ConnectionString(File));
			// Cards C001 to C003 are in sub-bureau 110100 and dated May 2024. C004 and pack P003
			// fall in June, outside the May ranges the tests use. C002 is the only card with IsBL
			// 1 and an OutDate, and C003 is the only one with Special 1.
			Db.Exec(File, "insert into Org values ('SUB','110100','东城分局',null),('SUB','110200','西城分局',null),('PCS','110100001','和平里派出所','110100')," +
				"('PCS','110100002','安定门派出所','110100'),('PCS','110200001','什刹海派出所','110200'),('CARDSTATE','1','已合成',null),('CARDSTATE','2','已出库',null)," +
				"('SLREASON','1','遗失',null),('GETTYPE','1','邮寄',null),('MADETYPE','1','新办',null),('ROLE','1','管理员',null),('ERRORTYPE','3','通信中断',null)," +
				"('TRCERRORTYPE','3','卡机故障',null),('FSUSUB','F1','远动机一',null),('FSUPCS','H1','监控主机一','F1');" +
				"insert into Pack values ('P001','110100','110100001','2024-05-01 10:00','op1','2024-05-01 12:00',null),('P002','110100','110100002','2024-05-02 10:00','op2','2024-05-02 12:00',null)," +
				"('P003','110200','110200001','2024-06-01 10:00','op1','2024-06-01 12:00',null);" +
				"insert into Card (CardNo,Slnumber,Name,IdNo,SubCode,PcsCode,PackNo,CardType,CardState,SlReason,IsBL,Special,Duty,MadeDate,SlDate,OutDate) values " +
				"('C001','S001','张三','ID1','110100','110100001','P001','TRC1','1','1',0,0,null,'2024-05-01','2024-05-01',null)," +
				"('C002','S002','李四','ID2','110100','110100001','P001','TRC2','2','1',1,0,null,'2024-05-02','2024-05-02','2024-05-10')," +
				"('C003','S003','张三','ID1','110100','110100002','P002','MAG1','1','1',0,1,'D1','2024-05-03','2024-05-03',null)," +
				"('C004','S004','王五','ID3','110200','110200001','P003','TRC1','1','1',0,0,null,'2024-06-01','2024-06-01',null);" +
				"insert into Users values ('admin','pw','管理员','1');" +
				"insert into Alarm (Kind,SubCode,PcsCode,ErrorCode,ErrorTime,Content) values ('FSU','F1','H1','3','2024-05-01 08:00','link down'),('TRC','110100','110100001','3','2024-05-02 09:00','jam');" +
				"insert into TrcReport values ('2024年5月','M','2024-05',null,'2024-05-01','2024-05-31 23:59:59'),('第19周','0',null,'W19','2024-05-01','2024-05-07 23:59:59')");
		}
	}
}
