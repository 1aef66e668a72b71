/*
 * Sets up a fresh database with three transaction codes, one account and one folio. Through
 * Cashier2006BLL it posts two charges and a cash payment, prints the folio balances, settles, and
 * prints the receipt, its transactions and the account balance. Account 1001, register 5001, type
 * 0 and room 101 are repeated in every call and match the seeded Account and Folio rows.
 */
using System;
using System.Data;
using BLL;

namespace Example
{
	/// <summary>Example.exe HotelCashier: a guest in room 101 is charged twice, pays on account, settles; prints the folio, the receipt and the balance.</summary>
	public static class HotelCashierExample
	{
		public static void Run()
		{
			string file = Db.Create("HotelCashier");
			Db.SetAppSetting("DB_ConnQt", Db.ConnectionString(file));
			Db.Exec(file, "insert into TransCfg (TransCode,ChnDescp,EngDescp,CfgType,RoomFee) values ('1000','房费','Room',1,1),('2000','餐费','Restaurant',1,0),('9000','现金','Cash',3,0);" +
				"insert into Account (Acct,AcctType,Register,Room,GstName,Status,ArrDate,RoomFee) values ('1001','0','5001','101','Li Lei','I',date('now'),300);" +
				"insert into Folio (Acct,AcctType,Register,Code,Descp) values ('1001','0','5001','1','Main')");

			Cashier2006BLL bll = new Cashier2006BLL();
			Post(bll, "1000", "300");
			Post(bll, "2000", "88.50");
			Post(bll, "9000", "100");
			foreach (DataRow f in bll.GetGstFolioListBLL("1001", "0", "5001", "c1").Rows)
				Console.WriteLine("folio " + f["Code"] + " (" + f["Descp"] + "): balance " + f["Balance"]);

			// The settle amount follows from the posts: charges 300 + 88.50 = 388.50, less the 100
			// cash gives 288.50. settled[0] is printed as a code, and settled[1] as the receipt
			// number that later filters the transaction list.
			int[] settled = bll.inCashierSettleBLL("1001", "5001", "0", "101", "1", "9000", "288.50", "", "", "1", "", "", "", "", "", "", "0", "c1", "u1");
			Console.WriteLine("settle: code " + settled[0] + ", receipt " + settled[1]);
			DataRow receipt = bll.GetReceiptListBLL("1001", "0", "5001", "1", "10")[0].Rows[0];
			Console.WriteLine("receipt " + receipt["ReceiptNo"] + ": charges " + receipt["Amount"] + ", clerk " + receipt["Clerk"]);
			foreach (DataRow t in bll.GetAccountDetailTB("0", "1001", "", "", 0, "", "", "", settled[1].ToString(), "", "").Rows)
				Console.WriteLine("  " + t["TransCode"] + " " + t["ChnDescp"] + "  debit " + t["Debit"] + "  credit " + t["Credit"]);
			Console.WriteLine("balance: " + bll.GetGstListTB("", "", "", "", "", "", "", "", "1001", "", "0", "", "").Rows[0]["Balance"]);
		}

		private static void Post(Cashier2006BLL bll, string code, string amount)
		{
			// A result whose first element is "0" prints r[1] as the serial. Any other value
			// prints r[1] as the refusal.
			string[] r = bll.inCashierPostTransBLL("1001", "5001", "0", "101", "", "", code, "", amount, "", "1", "", "", "c1", "Example");
			Console.WriteLine("post " + code + " " + amount + ": " + (r[0] == "0" ? "serial " + r[1] : "refused " + r[1]));
		}
	}
}
