/*
 * Seeds one sub-bureau with two stations and three cards, with the connection string stored under
 * ConnStr. It then lists the stations of sub-bureau 110100 and runs a simple and a combined card
 * query through TRCBll. Each station row carries 110100 as its parent value, the code passed to
 * Get_Pcs_Info_By_SubCode.
 */
using System;
using System.Data;
using BLL;

namespace Example
{
	/// <summary>Example.exe ResidenceCard: a sub-bureau with two stations and three cards; lists the stations, then runs a simple and a combined query.</summary>
	public static class ResidenceCardExample
	{
		public static void Run()
		{
			string file = Db.Create("ResidenceCard");
			Db.SetAppSetting("ConnStr", Db.ConnectionString(file));
			Db.Exec(file, "insert into Org values ('SUB','110100','东城分局',null),('PCS','110100001','和平里派出所','110100'),('PCS','110100002','安定门派出所','110100');" +
				"insert into Card (CardNo,Name,IdNo,SubCode,PcsCode,PackNo,CardType,CardState,IsBL,MadeDate) values " +
				"('C001','张三','ID1','110100','110100001','P001','TRC1','1',0,'2024-05-01'),('C002','李四','ID2','110100','110100001','P001','TRC2','2',1,'2024-05-02')," +
				"('C003','王五','ID3','110100','110100002','P002','MAG1','1',0,'2024-05-03')");

			TRCBll bll = new TRCBll();
			foreach (DataRow r in bll.Get_Pcs_Info_By_SubCode("110100").Tables[0].Rows)
				Console.WriteLine("station " + r["Code"] + " " + r["Name"]);
			// total is passed by ref to both queries. C# evaluates arguments left to right, so
			// Print's last argument is read only after the query call before it has run and sees
			// whatever that query wrote into total.
			long total = 0;
			Print("simple query, pack P001", bll.Simple_Query(2, "P001", 0, 10, 0, ref total, false), total);
			Print("combined query, 110100 in May 2024, state 1", bll.Combin_Simple_Query("110100", "全部", "2024-05-01", "2024-05-31", "1", -1, 0, 10, 0, ref total), total);
		}

		private static void Print(string title, DataSet ds, long total)
		{
			Console.WriteLine(title + ": " + total + " card(s)");
			foreach (DataRow r in ds.Tables[0].Rows)
				Console.WriteLine("  " + r["CardNo"] + " " + r["Name"] + " " + r["PcsName"] + " " + r["CardType"] + " state " + r["CardState"] + " made " + r["MadeDate"]);
		}
	}
}
