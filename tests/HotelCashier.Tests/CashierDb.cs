using System;
using System.Threading;
using Example;
using Stubs;

namespace HotelCashier.Tests
{
	/// <summary>
	/// A fresh database from src/HotelCashier/schema.sql (front desk and message platform alike), with
	/// transaction codes, rooms, a clerk, a member card, two AR accounts and SMS templates; the member-card
	/// and reservation-centre services run on 127.0.0.1 and the settings point at them.
	/// </summary>
	public class CashierDb : IDisposable
	{
		public readonly string File = Db.Create("HotelCashier");
		public readonly MemCardService Cards = new MemCardService();
		public readonly HotelCenterService Center = new HotelCenterService();
		private int next = 1000;

		public CashierDb()
		{
			Db.SetAppSetting("DB_ConnQt", Db.ConnectionString(File));
			Db.SetAppSetting("DB_ConnXXPT", Db.ConnectionString(File));
			Db.SetAppSetting("CenterServiceUrl", Center.Url);
			// Once a SOAP proxy starts System.Web, Mono reads the settings from <base>/<entry assembly>.config:
			// System.Web.dll.config under the test host, which has no entry assembly. So that file gets them too.
			System.IO.File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
				System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.Web.dll.config"), true);
			Db.Exec(File, "insert into SystemInfor values ('WelsaLioCardWebServiceLocal',@p0,'card service');" +
				"insert into TransCfg (TransCode,ChnDescp,EngDescp,CfgType,TrnGrp,RoomFee) values ('1000','房费','Room',1,'RM',1),('1010','钟点房','Hour room',1,'RM',2)," +
				"('2000','餐费','Restaurant',1,'FB',0),('9000','现金','Cash',3,'',0),('9100','信用卡','Card',3,'',0);" +
				"insert into TransGrp values ('RM','Rooms'),('FB','Food');" +
				"insert into Room values ('101','A','1','S1','STD',300,50,'D','P','O'),('102','A','1','S1','STD',300,50,'C','I','V'),('201','A','2','S2','DLX',500,80,'C','I','V');" +
				"insert into Bldg values ('A','Main');insert into Floor values ('1','A','First'),('2','A','Second');" +
				"insert into TableUser values ('1','c1','Clerk One','E5E9FA1BA31ECD1AE84F75CAAA474F3A663F05F4');" +
				"insert into MemberCard values ('ID1','M001','pw','Li Lei','ACME',500,0);" +
				"insert into Account (Acct,AcctType,CompanyName) values ('5001','2','ACME Ltd'),('5002','4','Travel Co');" +
				"insert into news_template values ('CR','Please check room {room}');insert into news_receiver values ('CR','13800000000');" +
				"insert into PostCtrlTpl values ('T1','Meals','0','2000,1000');" +
				"insert into Nation values ('CN','China','Asia'),('JP','Japan','Asia')", Cards.Url);
		}

		/// <summary>Checks a new guest into a room (folio 1, rate 300) and returns the account; its registration is account + 5000.</summary>
		public string Guest(string room)
		{
			string acct = Interlocked.Increment(ref next).ToString();
			Db.Exec(File, "insert into Account (Acct,AcctType,Register,Room,GstName,Status,ArrDate,RoomFee,HotelCode,RmType,HotelGstAcct) values (@p0,'0',@p1,@p2,@p3,'I',date('now'),300,'H1','STD','77');" +
				"insert into Folio (Acct,AcctType,Register,Code,Descp) values (@p0,'0',@p1,'1','Main')", acct, Reg(acct), room, "Guest " + acct);
			return acct;
		}

		public static string Reg(string acct)
		{
			return (int.Parse(acct) + 5000).ToString();
		}

		public void Dispose()
		{
			Cards.Dispose();
			Center.Dispose();
		}
	}
}
