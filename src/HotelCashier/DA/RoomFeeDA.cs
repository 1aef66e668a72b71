/*
 * Each method builds one SQL text and runs it through the DaBase helpers. Lists come back as a
 * DataSet with the rows in table 0, and single values come back through Int and Str. Optional
 * filters go through And, which adds a clause and its @pN value only when the filter text is not
 * blank. With every filter empty, a list holds all rows its fixed conditions allow.
 */
using System.Collections.Generic;
using System.Data;

namespace DA
{
	/// <summary>Data access of the room-fee screens (RoomFeeBLL): in-house guests, special accounts, room articles and housekeeping receipts.</summary>
	public class RoomFeeDA : DaBase
	{
		/// <summary>In-house guests of a room range, building, floor, company and group.</summary>
		public DataSet GetGstListDB(string strRoom1, string strRoom2, string strBldg, string strFloor, string strCompanyName, string strGrpName)
		{
			// And appends to ps as the string is built left to right, so each clause's @pN matches
			// its place in ps.ToArray(). LIKE filters are wrapped in %...%, so a company or group
			// name matches anywhere in the text.
			List<object> ps = new List<object>();
			return Query("SELECT a.Acct,a.Register,a.Room,a.GstName,a.GrpName,a.CompanyName,a.RoomFee,r.Bldg,r.Floor,r.RmType FROM Account a JOIN Room r ON r.Room=a.Room" +
				" WHERE a.AcctType='0' AND a.Status='I'" + And(ps, "a.Room", ">=", strRoom1) + And(ps, "a.Room", "<=", strRoom2) + And(ps, "r.Bldg", "=", strBldg)
				+ And(ps, "r.Floor", "=", strFloor) + And(ps, "a.CompanyName", "LIKE", strCompanyName) + And(ps, "a.GrpName", "LIKE", strGrpName) + " ORDER BY a.Room", ps.ToArray());
		}

		public DataSet GetSpecAcctListData(string strAcct, string strName)
		{
			List<object> ps = new List<object>();
			return Query("SELECT Acct,AcctType,CompanyName,Status FROM Account WHERE AcctType IN ('2','4') AND Status<>'X'" + And(ps, "Acct", "=", strAcct)
				+ And(ps, "CompanyName", "LIKE", strName) + " ORDER BY Acct", ps.ToArray());
		}

		/// <summary>The kinds of special account.</summary>
		public DataSet GetAccountItemData()
		{
			return Query("SELECT * FROM SpecialAcctType ORDER BY AcctType");
		}

		/// <summary>The active special accounts of a kind.</summary>
		public DataSet GetAccountListData(string ItemType)
		{
			return Query("SELECT Acct,AcctType,CompanyName FROM Account WHERE AcctType=@p0 AND Status<>'X' ORDER BY Acct", ItemType);
		}

		public DataSet GetRoomArticleItemData(string strTemp, string strIsDel)
		{
			List<object> ps = new List<object>();
			return Query("SELECT * FROM RoomArticle WHERE 1=1" + And(ps, "ItemType", "=", strTemp) + And(ps, "IsDel", "=", strIsDel) + " ORDER BY Code", ps.ToArray());
		}

		public DataSet GetRoomArticleItemTypeData()
		{
			return Query("SELECT * FROM RoomArticleType ORDER BY ItemType");
		}

		public int GetRecourCountDA(string strCode)
		{
			// count(*) always yields one row, so an absent code gives 0 rather than an error.
			return Int("SELECT count(*) FROM RoomArticle WHERE Code=@p0", strCode);
		}

		public string GetPostCtrlData(string strRegister, string strAcct)
		{
			// Str gives "" both when no in-house account matches and when its PostCtrl is null.
			return Str("SELECT PostCtrl FROM Account WHERE AcctType='0' AND Register=@p0 AND Acct=@p1", strRegister, strAcct);
		}

		public DataSet GetHkReceiptData(string strInvoice, string strRoom, string strClerk, string strBDate, string strEDate)
		{
			List<object> ps = new List<object>();
			// The start is compared with the whole CompleteDate, but the end only with its first
			// ten characters. With text stamps that begin with the day, a receipt completed at any
			// time on the end day is kept.
			return Query("SELECT * FROM Receipt WHERE Status<>9" + And(ps, "ReceiptNo", "=", strInvoice) + And(ps, "Room", "=", strRoom) + And(ps, "Clerk", "=", strClerk)
				+ And(ps, "CompleteDate", ">=", strBDate) + And(ps, "substr(CompleteDate,1,10)", "<=", strEDate) + " ORDER BY ReceiptNo", ps.ToArray());
		}

		public DataSet GetHkTransData(string strInvoice)
		{
			// The LEFT JOIN keeps a charge whose code has no TransCfg row; its ChnDescp is then
			// null.
			return Query("SELECT t.Serial,t.TransCode,c.ChnDescp,t.Debit,t.Credit,t.MemoDate,t.Clerk FROM Trans t LEFT JOIN TransCfg c ON c.TransCode=t.TransCode" +
				" WHERE t.ReceiptNo=@p0 ORDER BY t.Serial", strInvoice);
		}

		/// <summary>The charge codes.</summary>
		public DataSet GetTrnCfgItemData()
		{
			return Query("SELECT * FROM TransCfg WHERE CfgType=1 ORDER BY TransCode");
		}
	}
}
