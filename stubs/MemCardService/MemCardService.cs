// A replacement for the outside member-card web service (getmemcardinfo.asmx, namespace
// http://localhost/WelsaLioI/), written from the GetmemcardInfo proxy and its callers: the methods the
// cashier calls, answering from the service's own data (the tables of Data, filled by whoever starts it).
using System;
using System.Data;
using System.Globalization;

namespace Stubs
{
	public class MemCardService : IDisposable
	{
		/// <summary>Card (CardNo, hotelflag, CardID, Pwd, Status), Largess (CardNo, LargessCode, TransCode, Amount left),
		/// Discount (CardNo, TransCode, Discount), PointLevel (hotel_id, MemCardcode, RMcode, AmountMin),
		/// SaveAmt (CardNo, HotelID, Amount) and Trans (the consumption sent in).</summary>
		public readonly DataSet Data = new DataSet("MemCard");
		private readonly SoapHost host;

		public string Url { get { return host.Url; } }

		public MemCardService()
		{
			Table("Card", "CardNo", "hotelflag", "CardID", "Pwd", "Status");
			Table("Largess", "CardNo", "LargessCode", "TransCode", "Amount");
			Table("Discount", "CardNo", "TransCode", "Discount");
			Table("PointLevel", "hotel_id", "MemCardcode", "RMcode", "AmountMin");
			Table("SaveAmt", "CardNo", "HotelID", "Amount");
			Table("Trans", "Cardno", "Invoice", "Register", "TransCode", "Amount", "pointmark", "Clerk");
			host = new SoapHost(this, "http://localhost/WelsaLioI/", "hymemi/getmemcardinfo.asmx");
		}

		private void Table(string name, params string[] columns)
		{
			DataTable t = Data.Tables.Add(name);
			foreach (string c in columns) t.Columns.Add(c);
		}

		/// <summary>The live rows of a table that match a filter ({0}, {1}... are the quoted values).</summary>
		private DataRow[] Find(string table, string filter, params object[] values)
		{
			for (int i = 0; i < values.Length; i++) values[i] = Convert.ToString(values[i]).Replace("'", "''");
			return Data.Tables[table].Select(string.Format(filter, values));
		}

		/// <summary>Copies of the matching rows, as a one-table DataSet.</summary>
		private DataSet Rows(string table, string filter, params object[] values)
		{
			DataSet ds = new DataSet();
			DataTable t = Data.Tables[table].Clone();
			foreach (DataRow r in Find(table, filter, values)) t.ImportRow(r);
			ds.Tables.Add(t);
			return ds;
		}

		private static double Num(object o)
		{
			return Convert.ToDouble(o, CultureInfo.InvariantCulture);
		}

		public DataSet GetMem_PwdandStatus(string CardNo, string hotelflag, string CardID)
		{
			return Rows("Card", "CardNo='{0}' AND CardID='{1}'", CardNo, CardID);
		}

		/// <summary>The gifts still left on the card.</summary>
		public DataSet GetMem_Largess(string CardNo, string hotelflag, int posid, DateTime DTime)
		{
			return Rows("Largess", "CardNo='{0}' AND Convert(Amount,'System.Double')>0", CardNo);
		}

		public DataSet GetMem_Discount(string CardNo, string hotelflag, int posid, DateTime DTime, int HotelAcct)
		{
			return Rows("Discount", "CardNo='{0}'", CardNo);
		}

		/// <summary>Takes the used amounts (largesscode, Used) off the card's gifts: "0", or "1" when a gift is missing or too small.</summary>
		public string UpdateMem_Largess(string CardNo, string hotelflag, int posid, DateTime DTime, DataSet ds, string Clerk)
		{
			foreach (DataRow used in ds.Tables[0].Rows)
			{
				DataRow[] gift = Find("Largess", "CardNo='{0}' AND LargessCode='{1}'", CardNo, used["largesscode"]);
				if (gift.Length == 0 || Num(gift[0]["Amount"]) < Num(used["Used"])) return "1";
				gift[0]["Amount"] = (Num(gift[0]["Amount"]) - Num(used["Used"])).ToString(CultureInfo.InvariantCulture);
			}
			return "0";
		}

		public string InsertMem_Trans(string Cardno, string hotelflag, string Invoice, int Register, int GstAcct, int GrpAcct, int CompanyAcct, int PosAcct,
			int PosID, string Clerk, int TransCode, int Meal, int Persons, string Room, string Refer, DateTime MemoDate, string MemoTime, double Discount,
			double Saveamt, double Amount, int HotelAcct, string Comment, int AddRmFee, int mark, int pointmark, int ispackage, int packageserial,
			int Gstacct_Hotelcenter, string TxToMemClerk)
		{
			Data.Tables["Trans"].Rows.Add(Cardno, Invoice, Register, TransCode, Amount.ToString(CultureInfo.InvariantCulture), pointmark, Clerk);
			return "0";
		}

		/// <summary>Removes the consumption sent in for an invoice; returns how many lines.</summary>
		public string Cancel_settledTrans(string CardNo, string hotelflag, string Invoice, int Register, int accttype, int Acct, int posid, string Clerk)
		{
			DataRow[] rows = Find("Trans", "Cardno='{0}' AND Invoice='{1}'", CardNo, Invoice);
			foreach (DataRow r in rows) Data.Tables["Trans"].Rows.Remove(r);
			return rows.Length.ToString();
		}

		public DataSet hy2005_Card_p_getMem_Point_RMTYEP_Service(string CardNo, string HotelID, string hotelflag)
		{
			return Rows("PointLevel", "MemCardcode='{0}' AND hotel_id='{1}'", CardNo, HotelID);
		}

		/// <summary>The stored value of the card at the hotel, "" when it has none.</summary>
		public string hy2005_Card_p_Select_SvaeAmt_Service(string CardNo, string HotelID, string hotelflag)
		{
			DataRow[] rows = Find("SaveAmt", "CardNo='{0}' AND HotelID='{1}'", CardNo, HotelID);
			return rows.Length == 0 ? "" : rows[0]["Amount"].ToString();
		}

		/// <summary>Takes an amount off the stored value: "0", or "1" when there is none or too little.</summary>
		public string hy2005_Card_p_UpDate_SvaeAmt_Service(string CardNo, string HotelID, string hotelflag, float SaveAmt, string clerk, string Userid)
		{
			DataRow[] rows = Find("SaveAmt", "CardNo='{0}' AND HotelID='{1}'", CardNo, HotelID);
			if (rows.Length == 0 || Num(rows[0]["Amount"]) < SaveAmt) return "1";
			rows[0]["Amount"] = (Num(rows[0]["Amount"]) - SaveAmt).ToString(CultureInfo.InvariantCulture);
			return "0";
		}

		public void Dispose()
		{
			host.Dispose();
		}
	}
}
