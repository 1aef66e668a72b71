/*
 * Data access of the front-desk cashier on SQLite. Each public method builds parameterised SQL
 * through the DaBase helpers: P, And and In add values to a parameter list, and Query, Scalar,
 * Exec, Int, Str and Page run the SQL. The account, posting and settlement methods share a few
 * private steps. Account and IsOpen fetch and judge an account row, LockHolder finds another
 * user's lock, Post inserts a transaction, Move reassigns open items and Settle closes items under
 * a receipt. Open balance is always the sum of Debit-Credit over Settled=0 items, compared with a
 * 0.005 tolerance. Multi-step writes such as settling, transfers and card payments run inside
 * Begin() and only reach Commit when every step passed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace DA
{
	/// <summary>
	/// Data access of the cashier (Cashier2006BLL): accounts, folios, transactions, receipts, locks and
	/// member cards on the front-desk SQLite database. Each stored procedure the facade names is done
	/// here in C# with parameterised SQL. Result codes: "0"/0 done; 1 no such account (or row);
	/// 2 account closed, checked out, cancelled or frozen / open balance; 3 locked by another user;
	/// 4 unknown transaction code or same account; 5 bad amount.
	/// </summary>
	public class Cashier2006DA : DaBase
	{
		/// <summary>
		/// Used with TransFrom: c.ChnDescp comes from its left join, so a transaction whose code
		/// has no TransCfg row still appears, with a null description.
		/// </summary>
		private const string TransCols = "t.Serial,t.Acct,t.AcctType,t.Register,t.Room,t.Folio,t.TransCode,c.ChnDescp,t.Amount,t.Debit,t.Credit,t.Refer,t.Comment,t.Remarks,t.Clerk,t.MemoDate,t.MemoTime,t.Settled,t.ReceiptNo,t.Mark";
		private const string TransFrom = " FROM Trans t LEFT JOIN TransCfg c ON c.TransCode=t.TransCode";
		/// <summary>
		/// A correlated subquery on alias a, so it only fits queries that name Account as a. It
		/// gives 0 rather than null for an account with no open items.
		/// </summary>
		private const string BalanceCol = "(SELECT ifnull(sum(t.Debit-t.Credit),0) FROM Trans t WHERE t.Acct=a.Acct AND t.AcctType=a.AcctType AND t.Settled=0) AS Balance";
		/// <summary>
		/// Type '0' gives the guest name, '1' the group name, and every other type the company
		/// name. It also needs the alias a.
		/// </summary>
		private const string NameCol = "CASE a.AcctType WHEN '0' THEN a.GstName WHEN '1' THEN a.GrpName ELSE a.CompanyName END";

		#region helpers
		/// <summary>
		/// Local date in yyyy-MM-dd form, the text form that MemoDate and DptDate are written and
		/// compared in.
		/// </summary>
		private static string Today() { return DateTime.Now.ToString("yyyy-MM-dd"); }

		/// <summary>
		/// Keeps the first ten characters, so a value in yyyy-MM-dd HH:mm:ss form is cut to its
		/// day. Null and shorter strings pass unchanged.
		/// </summary>
		private static string Day(string date) { return date == null || date.Length < 10 ? date : date.Substring(0, 10); }

		/// <summary>
		/// Rounds to two places and formats with the invariant culture, so the decimal mark is
		/// always a point; 3.14159 gives "3.14".
		/// </summary>
		private static string Money(double d) { return Math.Round(d, 2).ToString(CultureInfo.InvariantCulture); }

		/// <summary>
		/// Returns the first matching row, or null when none match. The query has no ORDER BY, so
		/// with several matches the row is whichever SQLite returns first.
		/// </summary>
		private DataRow Account(string acct, string type, string register)
		{
			List<object> ps = new List<object>();
			DataTable t = Query("SELECT * FROM Account a WHERE Acct=" + P(ps, acct) + And(ps, "AcctType", "=", type) + And(ps, "Register", "=", register), ps.ToArray()).Tables[0];
			return t.Rows.Count == 0 ? null : t.Rows[0];
		}

		private static bool IsOpen(DataRow a)
		{
			string s = a["Status"].ToString();
			// Open means a status other than 'O' or 'X', with both Closed and Frozen at 0.
			return s != "O" && s != "X" && Convert.ToInt32(a["Closed"]) == 0 && Convert.ToInt32(a["Frozen"]) == 0;
		}

		/// <summary>The open balance (charges less payments not yet settled) of an account, or of one folio.</summary>
		private double Balance(string acct, string type, string folio)
		{
			List<object> ps = new List<object>();
			// Callers pass "" as folio when they want the whole account, for example the check-out
			// checks.
			return Convert.ToDouble(Scalar("SELECT ifnull(sum(Debit-Credit),0) FROM Trans WHERE Settled=0 AND Acct=" + P(ps, acct) + " AND AcctType=" + P(ps, type) + And(ps, "Folio", "=", folio), ps.ToArray()));
		}

		/// <summary>Whether a transaction may be posted: {"0",""} or {code, reason}.</summary>
		private string[] CanPost(string acct, string type, string register, string transCode, string clerk)
		{
			// The checks run in a fixed order and the first failure wins: missing account, closed
			// or no-post account, another user's lock, unknown code. The amount is checked
			// separately in inCashierCanPostTransDA.
			DataRow a = Account(acct, type, register);
			if (a == null) return new string[] { "1", "no such account" };
			if (!IsOpen(a) || Convert.ToInt32(a["NoPost"]) == 1) return new string[] { "2", "account closed" };
			string holder = LockHolder(acct, clerk);
			if (holder.Length > 0) return new string[] { "3", "locked by " + holder };
			if (Int("SELECT count(*) FROM TransCfg WHERE TransCode=@p0", transCode) == 0) return new string[] { "4", "unknown transaction code" };
			return new string[] { "0", "" };
		}

		/// <summary>The user who holds a lock on the account, other than this one; "" when none.</summary>
		private string LockHolder(string acct, string user)
		{
			// The lock is looked up by account key alone, whatever its table or key name. Callers
			// test Length, so the absence of a lock comes back as "".
			return Str("SELECT UserID FROM SdpLock WHERE KeyValue=@p0 AND UserID<>@p1", acct, user);
		}

		/// <summary>Inserts a transaction: a charge goes to Debit, a deposit or payment to Credit. Returns its serial.</summary>
		private long Post(string acct, string type, string register, string room, string folio, string transCode, double amount,
			string refer, string comment, string remarks, string clerk, string module, string date)
		{
			DataRow a = Account(acct, type, register);
			// CfgType 1 marks a charge, which fills Debit; any other type fills Credit. A code
			// with CfgType 1 and amount 100 gives Debit 100 and Credit 0, while a payment of 100
			// gives Credit 100. A negative amount on a charge code therefore lowers Debit, which
			// the gift and discount postings rely on.
			bool charge = Int("SELECT CfgType FROM TransCfg WHERE TransCode=@p0", transCode) == 1;
			// Register and, when none is given, room come from the account row if one was found.
			// The folio defaults to "1", the date to today or the day part of the given value, and
			// the time to now. last_insert_rowid() runs in the same batch, so it returns this
			// row's Serial.
			return Convert.ToInt64(Scalar("INSERT INTO Trans (Acct,AcctType,Register,Room,Folio,TransCode,Amount,Debit,Credit,Refer,Comment,Remarks,Clerk,Module,MemoDate,MemoTime) " +
				"VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15); SELECT last_insert_rowid()",
				acct, type, a == null ? register : a["Register"], string.IsNullOrEmpty(room) && a != null ? a["Room"] : room,
				string.IsNullOrEmpty(folio) ? "1" : folio, transCode, amount, charge ? amount : 0, charge ? 0 : amount, refer, comment, remarks,
				clerk, module, string.IsNullOrEmpty(date) ? Today() : Day(date), DateTime.Now.ToString("HH:mm:ss")));
		}

		private string TransWhere(List<object> ps, string acct, string type, string register, string settled, string folio,
			string codeList, string room, string receiptNo, string start, string end)
		{
			// "WHERE 1=1" lets every later term start with AND. The start and end dates are cut to
			// their day, so a time part cannot exclude items of the last day. The code list
			// becomes an IN term only when it has entries.
			return " WHERE 1=1" + And(ps, "t.Acct", "=", acct) + And(ps, "t.AcctType", "=", type) + And(ps, "t.Register", "=", register)
				+ And(ps, "t.Settled", "=", settled) + And(ps, "t.Folio", "=", folio) + And(ps, "t.Room", "=", room)
				+ And(ps, "t.ReceiptNo", "=", receiptNo) + And(ps, "t.MemoDate", ">=", Day(start)) + And(ps, "t.MemoDate", "<=", Day(end))
				+ (Split(codeList).Length > 0 ? " AND t.TransCode IN " + In(ps, codeList) : "");
		}

		private string GstWhere(List<object> ps, string type, string room, string grpName, string name, string arr1, string arr2,
			string dpt1, string dpt2, string status, string acct, string register, string company)
		{
			// Returns the FROM clause as well as the filters. LIKE terms take the caller's text as
			// the pattern; no wildcards are added here.
			return " FROM Account a WHERE 1=1" + And(ps, "a.AcctType", "=", type) + And(ps, "a.Room", "=", room) + And(ps, "a.GrpName", "LIKE", grpName)
				+ And(ps, "a.GstName", "LIKE", name) + And(ps, "a.ArrDate", ">=", Day(arr1)) + And(ps, "a.ArrDate", "<=", Day(arr2))
				+ And(ps, "a.DptDate", ">=", Day(dpt1)) + And(ps, "a.DptDate", "<=", Day(dpt2)) + And(ps, "a.Status", "=", status)
				+ And(ps, "a.Acct", "=", acct) + And(ps, "a.Register", "=", register) + And(ps, "a.CompanyName", "LIKE", company);
		}

		/// <summary>Moves the open transactions of a serial list (or of the source folio when the list is empty) to a target account and folio, keeping where they came from.</summary>
		private int Move(string acct, string type, string folio, string serialList, DataRow to, string toFolio)
		{
			List<object> ps = new List<object>();
			// In one SQLite UPDATE the right-hand sides read the row's old values, so
			// TxFrAcct=Acct stores the source before Acct is overwritten.
			// RightMenuCancelTxToReceiptDA later reads these TxFr columns to send items back. An
			// item moved twice keeps only its latest source.
			string sql = "UPDATE Trans SET TxFrAcct=Acct,TxFrAcctType=AcctType,TxFrRegister=Register,TxFrFolio=Folio,Acct=" + P(ps, to["Acct"])
				+ ",AcctType=" + P(ps, to["AcctType"]) + ",Register=" + P(ps, to["Register"]) + ",Room=" + P(ps, to["Room"])
				+ ",Folio=" + P(ps, string.IsNullOrEmpty(toFolio) ? "1" : toFolio) + " WHERE Settled=0 AND Acct=" + P(ps, acct) + " AND AcctType=" + P(ps, type);
			// A serial list wins over the folio. Only open items of the source account move in
			// either case, and the result is the number of rows changed.
			sql += Split(serialList).Length > 0 ? " AND Serial IN " + In(ps, serialList) : And(ps, "Folio", "=", folio);
			return Exec(sql, ps.ToArray());
		}

		/// <summary>Posts the payments of the lists, then settles the selected open transactions under a new receipt when they balance: {0, receipt} or {code, 0}.</summary>
		private int[] Settle(string acct, string register, string type, string room, string folio, string codeList, string amountList,
			string referList, string remarksList, string serialList, string clerk, int status, string completeDate)
		{
			// Each refusal returns inside this using block without reaching Commit, so only a
			// fully balanced settlement is committed.
			using (SqliteTransaction tr = Begin())
			{
				DataRow a = Account(acct, type, register);
				if (a == null) return new int[] { 1, 0 };
				if (LockHolder(acct, clerk).Length > 0) return new int[] { 3, 0 };
				// The amount list is read by the index of each code, so it must have an entry for
				// each code. References and remarks may be shorter.
				string[] codes = Split(codeList), amounts = (amountList ?? "").Split(','), refers = (referList ?? "").Split(','), remarks = (remarksList ?? "").Split(',');
				List<string> serials = new List<string>(Split(serialList));
				for (int i = 0; i < codes.Length; i++)
				{
					long s = Post(acct, type, register, room, folio, codes[i], Num(amounts[i]), i < refers.Length ? refers[i] : "",
						"", i < remarks.Length ? remarks[i] : "", clerk, "Settle", "");
					// With a serial list the new payments join the settled set explicitly. Without
					// one, the folio filter picks them up, since they were posted to the same
					// folio.
					if (serials.Count > 0) serials.Add(s.ToString());
				}
				List<object> ps = new List<object>();
				string where = " WHERE Settled=0 AND Acct=" + P(ps, acct) + " AND AcctType=" + P(ps, type)
					+ (serials.Count > 0 ? " AND Serial IN " + In(ps, string.Join(",", serials.ToArray())) : And(ps, "Folio", "=", folio));
				DataRow sum = Query("SELECT ifnull(sum(Debit),0) D, ifnull(sum(Debit-Credit),0) B, count(*) N FROM Trans" + where, ps.ToArray()).Tables[0].Rows[0];
				// D is the total of charges, B the remaining balance and N the item count. Charges
				// of 300 plus a posted payment of 300 give B 0 and N 2, which settles. Any balance
				// beyond 0.005, or nothing at all to settle, returns code 2.
				if (Math.Abs(Convert.ToDouble(sum["B"])) > 0.005 || Convert.ToInt32(sum["N"]) == 0) return new int[] { 2, 0 };
				// The receipt amount is the debit total, and the receipt's code and reference are
				// those of the first payment. Split on "" still yields one empty entry, so
				// refers[0] always exists.
				int receipt = Convert.ToInt32(Scalar("INSERT INTO Receipt (Acct,AcctType,Register,Room,Folio,Amount,TransCode,Refer,Clerk,CompleteDate,Status) " +
					"VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10); SELECT last_insert_rowid()", acct, type, a["Register"], a["Room"], folio,
					sum["D"], codes.Length > 0 ? codes[0] : "", refers[0], clerk, string.IsNullOrEmpty(completeDate) ? Today() : completeDate, status));
				// A pre-settlement (status 1) marks items Settled=2, a final one Settled=1. The
				// receipt parameter is added to ps after the where values, so the @p names used by
				// where still line up.
				Exec("UPDATE Trans SET Settled=" + (status == 1 ? 2 : 1) + ",ReceiptNo=" + P(ps, receipt) + where, ps.ToArray());
				tr.Commit();
				return new int[] { 0, receipt };
			}
		}
		#endregion

		#region guests, groups and special accounts
		public DataSet GetGstListData(string strRoom, string strGrpName, string strName, string strArrDate1, string strArrDate2, string strLeftDate1,
			string strLeftDate2, string strStatus, string strAcct, string strRegister, string strAcctType, string strWhereSql, string strCompanyName)
		{
			List<object> ps = new List<object>();
			string from = GstWhere(ps, strAcctType, strRoom, strGrpName, strName, strArrDate1, strArrDate2, strLeftDate1, strLeftDate2, strStatus, strAcct, strRegister, strCompanyName);
			// strWhereSql is appended as raw SQL after AND, so it must be a complete condition on
			// alias a.
			return Query("SELECT a.*," + BalanceCol + from + (string.IsNullOrEmpty(strWhereSql) ? "" : " AND " + strWhereSql) + " ORDER BY a.Room", ps.ToArray());
		}

		public DataSet GetBatchGstListDA(string m_strRoom, string m_strGstName, string m_strGrpName, string m_strArrDate1, string m_strArrDate2, string m_strDptDate1,
			string m_strDptDate2, string m_strStatus, string m_strAcct, string m_strRegister, string m_strAcctType, string m_strWhereSql)
		{
			// Arguments are passed in GetGstListData's order, where the group name comes before
			// the guest name; the company filter is left empty.
			return GetGstListData(m_strRoom, m_strGrpName, m_strGstName, m_strArrDate1, m_strArrDate2, m_strDptDate1, m_strDptDate2, m_strStatus,
				m_strAcct, m_strRegister, m_strAcctType, m_strWhereSql, "");
		}

		public DataSet GetMoreGstProfileForHeZhangDA(string strRoom, string strName, string strArrDate1, string strArrDate2, string strDptDate1, string strDptDate2,
			string strGrpName, string strCompanyName, string strCronum, string strGstAcct, string strMainRegister)
		{
			List<object> ps = new List<object>();
			// Limited to guest accounts ('0') with status 'I'; the main registration is excluded
			// by the <> term below.
			string from = GstWhere(ps, "0", strRoom, strGrpName, strName, strArrDate1, strArrDate2, strDptDate1, strDptDate2, "I", strGstAcct, "", strCompanyName)
				+ And(ps, "a.Cronum", "=", strCronum) + And(ps, "a.Register", "<>", strMainRegister);
			return Query("SELECT a.*," + BalanceCol + from, ps.ToArray());
		}

		public DataSet GetGrpProfileListDA(string strStatus, string strGrpName, string strArrDate1, string strArrDate2, string strDptDate1, string strDptDate2,
			string strCompanyName, string strPageNum, string strPageRows, string strCronum, string strGstAcct)
		{
			List<object> ps = new List<object>();
			string from = GstWhere(ps, "1", "", strGrpName, "", strArrDate1, strArrDate2, strDptDate1, strDptDate2, strStatus, "", "", strCompanyName)
				+ And(ps, "a.Cronum", "=", strCronum);
			// When a guest account is given, the list narrows to that guest's own group.
			if (!string.IsNullOrEmpty(strGstAcct)) from += " AND a.Acct=(SELECT GrpAcct FROM Account WHERE AcctType='0' AND Acct=" + P(ps, strGstAcct) + ")";
			return Page(from + " ORDER BY a.Acct", "a.*," + BalanceCol, ps, strPageNum, strPageRows, "");
		}

		public DataSet GetGstProfileListDA(string strStatus, string strGstName, string strRoom, string strArrDate1, string strArrDate2, string strDptDate1,
			string strDptDate2, string strCompanyName, string strPageNum, string strPageRows, string strCronum, string strGstAcct)
		{
			List<object> ps = new List<object>();
			string from = GstWhere(ps, "0", strRoom, "", strGstName, strArrDate1, strArrDate2, strDptDate1, strDptDate2, strStatus, strGstAcct, "", strCompanyName)
				+ And(ps, "a.Cronum", "=", strCronum);
			return Page(from + " ORDER BY a.Room", "a.*," + BalanceCol, ps, strPageNum, strPageRows, "");
		}

		public DataSet GetAcctListByFastSearchMenuDA(string strSql, string strPageNum, string strPageRows)
		{
			// The caller's condition is used as raw SQL with no parameters; an empty one lists
			// every account.
			return Page(" FROM Account a WHERE " + (string.IsNullOrEmpty(strSql) ? "1=1" : strSql), "a.*," + BalanceCol, new List<object>(), strPageNum, strPageRows, "");
		}

		public DataSet GetSpecialListDA(string strTaNo, string strChnName, string strContact, string strOrgDate1, string strOrgDate2, string strStatus,
			string strAcct, string strPhone, string strClerk, string strTop, string strNoPost, string strPageNumber, string strPageRows)
		{
			List<object> ps = new List<object>();
			string from = " FROM Account a WHERE a.AcctType IN ('2','4')" + And(ps, "a.TaNo", "=", strTaNo) + And(ps, "a.CompanyName", "LIKE", strChnName)
				+ And(ps, "a.Contact", "LIKE", strContact) + And(ps, "a.ArrDate", ">=", Day(strOrgDate1)) + And(ps, "a.ArrDate", "<=", Day(strOrgDate2))
				+ And(ps, "a.Status", "=", strStatus) + And(ps, "a.Acct", "=", strAcct) + And(ps, "a.Phone", "LIKE", strPhone) + And(ps, "a.NoPost", "=", strNoPost);
			// Special accounts are types '2' and '4'. The extra query returns the SpecialAcctType
			// rows alongside the page.
			DataSet page = Page(from + " ORDER BY a.Acct", "a.*," + BalanceCol, ps, strPageNumber, strPageRows, "SELECT * FROM SpecialAcctType");
			DataTable rows = page.Tables[1];
			// Removing table 1 and adding it again moves it to the end of the set; the tables
			// after it shift down by one.
			page.Tables.Remove(rows);
			page.Tables.Add(rows);
			return page;
		}

		public DataSet GetGstReservationData(string strRegister)
		{
			return Query("SELECT * FROM Account WHERE AcctType='0' AND Register=@p0", strRegister);
		}

		public DataSet GetGrpMasterInfoDA(string strAcct)
		{
			// GuestNum counts the guest accounts whose GrpAcct points at this group.
			return Query("SELECT a.*,(SELECT count(*) FROM Account g WHERE g.AcctType='0' AND g.GrpAcct=a.Acct) AS GuestNum," + BalanceCol
				+ " FROM Account a WHERE a.AcctType='1' AND a.Acct=@p0", strAcct);
		}

		public DataSet GetSpecialInfoDA(string strAcct)
		{
			return Query("SELECT a.*," + BalanceCol + " FROM Account a WHERE a.AcctType IN ('2','4') AND a.Acct=@p0", strAcct);
		}

		public DataSet GetGstListByGrpAcctDA(string strGrpAcct)
		{
			return Query("SELECT a.*," + BalanceCol + " FROM Account a WHERE a.AcctType='0' AND a.GrpAcct=@p0 ORDER BY a.Room", strGrpAcct);
		}

		public DataSet GetLianFangOrGrpListDA(string strAcct, string strAcctType, string strRegister)
		{
			// A group account is its own group. For any other type the group is looked up, and Str
			// yields "" when there is none.
			string grp = strAcctType == "1" ? strAcct : Str("SELECT GrpAcct FROM Account WHERE Acct=@p0 AND AcctType=@p1", strAcct, strAcctType);
			// The @p1<>'' guard keeps an empty group from matching every guest without a group.
			// The second statement lists the distinct registrations under the same filter and
			// parameters.
			string where = " FROM Account a WHERE a.AcctType='0' AND (a.Acct=@p0 OR (@p1<>'' AND a.GrpAcct=@p1))";
			return Query("SELECT a.*," + BalanceCol + where + ";SELECT DISTINCT a.Register" + where, strAcct, grp);
		}

		public DataSet GetUnitGstListDA(string strRoom, string strRegister)
		{
			// An empty room falls back to the room of the given registration. Only guests with
			// status 'R' or 'I' are listed.
			return Query("SELECT a.*," + BalanceCol + " FROM Account a WHERE a.AcctType='0' AND a.Status IN ('R','I') AND a.Room=" +
				"(CASE WHEN @p0<>'' THEN @p0 ELSE (SELECT Room FROM Account WHERE AcctType='0' AND Register=@p1) END) ORDER BY a.Register", strRoom ?? "", strRegister);
		}

		public int GetUnitGstNumberDA(string strRoom, string strRegister)
		{
			// Counts the other checked-in guests of the room; a null registration becomes "", so
			// every guest in the room is counted.
			return Int("SELECT count(*) FROM Account WHERE AcctType='0' AND Status='I' AND Room=@p0 AND Register<>@p1", strRoom, strRegister ?? "");
		}

		public DataSet GetUnitGstByRoomNoDA(string strRoom)
		{
			return Query("SELECT * FROM Account WHERE AcctType='0' AND Status='I' AND Room=@p0 ORDER BY Register", strRoom);
		}

		public int GetUnitGstShareCountByRoomDA(string strRoom)
		{
			return Int("SELECT count(*) FROM Account WHERE AcctType='0' AND Status='I' AND Room=@p0", strRoom);
		}

		public int IfExistOtherOneInRoomDA(string strRoom)
		{
			// Same count as GetUnitGstShareCountByRoomDA.
			return GetUnitGstShareCountByRoomDA(strRoom);
		}

		/// <summary>The share marker of a room: "register:ratio" of each guest in it, comma separated.</summary>
		public string GetUnitGstSharDA(string strRoom)
		{
			// A guest without a Share value counts as ratio 1, so two such guests give a marker
			// like "A:1,B:1".
			return Str("SELECT group_concat(Register||':'||ifnull(Share,'1')) FROM Account WHERE AcctType='0' AND Status='I' AND Room=@p0", strRoom);
		}

		/// <summary>Shares the room rate among the guests of a share marker, in proportion to their ratios; returns how many were priced.</summary>
		public string ModifyUnitRoomPriceDA(string strUserID, string strModule, string strClerk, string strShare)
		{
			double total = 0;
			// The first pass sums the ratios, so each guest's part can be taken as ratio divided
			// by total.
			foreach (string item in Split(strShare)) total += Num(item.Substring(item.IndexOf(':') + 1));
			int n = 0;
			foreach (string item in Split(strShare))
			{
				string ratio = item.Substring(item.IndexOf(':') + 1);
				// With marker "A:1,B:2" and a room rate of 300 the total is 3, so A gets 100 and B
				// gets 200, each rounded to two places. A zero total prices every guest at 0. The
				// result counts the rows updated, not the guests in the marker.
				n += Exec("UPDATE Account SET Share=@p1,RoomFee=round((SELECT Rate FROM Room r WHERE r.Room=Account.Room)*@p2,2) WHERE AcctType='0' AND Register=@p0",
					item.Split(':')[0], ratio, total > 0 ? Num(ratio) / total : 0);
			}
			return n.ToString();
		}

		public int GetCurGuestNumberInGrpDA(string strAcct)
		{
			return Int("SELECT count(*) FROM Account WHERE AcctType='0' AND Status='I' AND GrpAcct=@p0", strAcct);
		}

		public string GetGstIsInGrpDA(string strRegister)
		{
			return Str("SELECT GrpAcct FROM Account WHERE AcctType='0' AND Register=@p0", strRegister);
		}

		public string GetGstPayMethodOnGrpByGrpAcctDA(string strGrpAcct)
		{
			return Str("SELECT PayMethod FROM Account WHERE AcctType='1' AND Acct=@p0", strGrpAcct);
		}

		public string[] GetTopGstFromGrpByGrpAcctDA(string strGrpAcct)
		{
			// The first guest by numeric registration; three "" when the group has none.
			DataTable t = Query("SELECT Acct,Register,Room FROM Account WHERE AcctType='0' AND GrpAcct=@p0 ORDER BY CAST(Register AS INTEGER) LIMIT 1", strGrpAcct).Tables[0];
			return t.Rows.Count == 0 ? new string[] { "", "", "" } : new string[] { t.Rows[0][0].ToString(), t.Rows[0][1].ToString(), t.Rows[0][2].ToString() };
		}

		public string GetGstNameByAcctDA(string strAcct, string strAcctType)
		{
			return GetTxTransGstNameByAcctDA(strAcct, strAcctType, "");
		}

		public string GetTxTransGstNameByAcctDA(string strAcct, string strAcctType, string strRegister)
		{
			List<object> ps = new List<object>();
			// The account type and registration are optional narrowing terms; callers pass "" to
			// leave them open.
			return Str("SELECT " + NameCol + " FROM Account a WHERE a.Acct=" + P(ps, strAcct) + And(ps, "a.AcctType", "=", strAcctType) + And(ps, "a.Register", "=", strRegister), ps.ToArray());
		}

		public string GetGstStatusDA(string strAcct, string strAcctType, string strRegister)
		{
			DataRow a = Account(strAcct, strAcctType, strRegister);
			return a == null ? "" : a["Status"].ToString();
		}

		public string GetIfSecretAcctDA(string strAcct)
		{
			return Str("SELECT Secret FROM Account WHERE Acct=@p0", strAcct);
		}

		public string GetParamByTransGstAcctDA(string strAcct, string strAcctType, string strRegister)
		{
			DataRow a = Account(strAcct, strAcctType, strRegister);
			return a == null ? "" : a["Note"].ToString();
		}

		public string GetRoomTypeForReservationByRegisterDA(string strRoom, string strRegister)
		{
			List<object> ps = new List<object>();
			return Str("SELECT RmType FROM Account WHERE AcctType='0' AND Register=" + P(ps, strRegister) + And(ps, "Room", "=", strRoom), ps.ToArray());
		}

		public string GetGstPackagesFromReservationDA(string strRegister)
		{
			return Str("SELECT Packages FROM Account WHERE AcctType='0' AND Register=@p0", strRegister);
		}

		public void ModifyGstPackagesDA(string strPackages, string strRegister)
		{
			Exec("UPDATE Account SET Packages=@p0 WHERE AcctType='0' AND Register=@p1", strPackages, strRegister);
		}

		public string GetHotelGstAcctDA(string strRegister)
		{
			return Str("SELECT HotelGstAcct FROM Account WHERE AcctType='0' AND Register=@p0", strRegister);
		}

		public string GetGuestConsumMarkDA(string strRegister)
		{
			return Str("SELECT ConsumMark FROM Account WHERE AcctType='0' AND Register=@p0", strRegister);
		}

		public string GetGstMemCardNoDA(string strAcct)
		{
			return Str("SELECT MemCardNo FROM Account WHERE AcctType='0' AND Acct=@p0", strAcct);
		}

		public string GetMemberCardNoDA(string strAcct, string strAcctType)
		{
			return Str("SELECT MemCardNo FROM Account WHERE Acct=@p0 AND AcctType=@p1", strAcct, strAcctType);
		}

		public void UpdateReservatioonNoteCashDA(string strNote, string strRegister, string strClerk)
		{
			Exec("UPDATE Account SET Note=@p0 WHERE AcctType='0' AND Register=@p1", strNote, strRegister);
		}

		public void UpdateGrpOrTaMainNoteDA(string strNote, string strAcct, string strAcctType, string strClerk)
		{
			Exec("UPDATE Account SET Note=@p0 WHERE Acct=@p1 AND AcctType=@p2", strNote, strAcct, strAcctType);
		}

		public void ModifyGstDptDateDA(string strAcct, string strAcctType, string strRegister)
		{
			// Sets the departure date to today through the restore method.
			ModifyGstDptDateRestoreDA(strAcct, strAcctType, strRegister, Today());
		}

		public void ModifyGstDptDateRestoreDA(string strAcct, string strAcctType, string strRegister, string strDptDate)
		{
			List<object> ps = new List<object>();
			// The registration is optional; without it every row of the account and type gets the
			// date.
			Exec("UPDATE Account SET DptDate=" + P(ps, strDptDate) + " WHERE Acct=" + P(ps, strAcct) + " AND AcctType=" + P(ps, strAcctType) + And(ps, "Register", "=", strRegister), ps.ToArray());
		}
		#endregion

		#region folios
		public DataSet GetGstFolioListDA(string strAcct, string strAcctType, string strRegister, string strClerk)
		{
			// Each folio's balance counts only its own open items. Codes are sorted as integers,
			// so "10" comes after "9".
			return Query("SELECT f.*,(SELECT ifnull(sum(t.Debit-t.Credit),0) FROM Trans t WHERE t.Acct=f.Acct AND t.AcctType=f.AcctType AND t.Folio=f.Code AND t.Settled=0) AS Balance" +
				" FROM Folio f WHERE f.Acct=@p0 AND f.AcctType=@p1 ORDER BY CAST(f.Code AS INTEGER)", strAcct, strAcctType);
		}

		public DataSet GetGstFolioByAcctDA(string strAcct, string strType)
		{
			return Query("SELECT * FROM Folio WHERE Acct=@p0 AND AcctType=@p1 ORDER BY CAST(Code AS INTEGER)", strAcct, strType);
		}

		public DataSet GetFolioItemForGstDA(string strAcct, string strRegister, string strAcctType, string strFolio)
		{
			return Query("SELECT f.*,(SELECT ifnull(sum(t.Debit-t.Credit),0) FROM Trans t WHERE t.Acct=f.Acct AND t.AcctType=f.AcctType AND t.Folio=f.Code AND t.Settled=0) AS Balance" +
				" FROM Folio f WHERE f.Acct=@p0 AND f.AcctType=@p1 AND f.Code=@p2", strAcct, strAcctType, strFolio);
		}

		public DataSet GetFolioCodeByAcctNoneSelfDA(string strAcct, string strAcctType, string strFolio)
		{
			return Query("SELECT * FROM Folio WHERE Acct=@p0 AND AcctType=@p1 AND Code<>@p2 ORDER BY CAST(Code AS INTEGER)", strAcct, strAcctType, strFolio ?? "");
		}

		public DataSet GetTransFolioListForAutoTransDA(string strAcct, string strAcctType)
		{
			// A folio counts as a transfer folio when any of its guest, group, company or AR
			// targets is set; TxToMemCardNo alone does not count.
			return Query("SELECT * FROM Folio WHERE Acct=@p0 AND AcctType=@p1 AND ifnull(TxToRegister,'')||ifnull(TxToGrpAcct,'')||ifnull(TxToCompanyAcct,'')||ifnull(TxToArAcct,'')<>''", strAcct, strAcctType);
		}

		public DataSet GetFolioItemListDA()
		{
			return Query("SELECT * FROM FolioName ORDER BY CAST(Code AS INTEGER)");
		}

		public DataSet GetFolioItemListByAcctDA(string strAcct, string strRegister, string strAcctType, string strIsSelected)
		{
			// Every folio name is listed with the account's own description when it has that
			// folio, and Selected is 1 or 0. With "1" only the folios the account has are
			// returned.
			string sql = "SELECT n.Code,ifnull(f.Descp,n.Descp) AS Descp,CASE WHEN f.Code IS NULL THEN 0 ELSE 1 END AS Selected" +
				" FROM FolioName n LEFT JOIN Folio f ON f.Code=n.Code AND f.Acct=@p0 AND f.AcctType=@p1";
			return Query(sql + (strIsSelected == "1" ? " WHERE f.Code IS NOT NULL" : "") + " ORDER BY CAST(n.Code AS INTEGER)", strAcct, strAcctType);
		}

		public int IfExistFolioCodeByCodeDA(string strAcct, string strCode)
		{
			// Matches the code on the account whatever its type.
			return Int("SELECT count(*) FROM Folio WHERE Acct=@p0 AND Code=@p1", strAcct, strCode);
		}

		/// <summary>Updates the folio, or inserts it when missing; code -1 takes the next free code. Returns the folio code.</summary>
		public int InsertOrUpdateFolioDA(string strAcct, string strAcctType, string strCode, string strDescp, string strTxToRegister, string strTxToGrpAcct,
			string strTxToCompanyAcct, string strTxToArAcct, string strTxToMemCardNo, string strTxToFolio, string strTxType, string strTotalComm,
			string strClerk, string strModule, int nInsertOrUpdate, string strRegister)
		{
			// An empty or -1 code takes the highest numeric code plus one, which is 1 when the
			// account has no folio yet.
			if (string.IsNullOrEmpty(strCode) || strCode == "-1")
				strCode = Str("SELECT ifnull(max(CAST(Code AS INTEGER)),0)+1 FROM Folio WHERE Acct=@p0 AND AcctType=@p1", strAcct, strAcctType);
			object[] v = { strAcct, strAcctType, strCode, strDescp, strTxToRegister, strTxToGrpAcct, strTxToCompanyAcct, strTxToArAcct, strTxToMemCardNo, strTxToFolio, strTxType, strTotalComm, strClerk, strRegister };
			// The update is tried first and the insert runs only when no row matched, so an
			// existing folio keeps its row. Both statements share one value array, and the update
			// just leaves @p13 unused.
			if (Exec("UPDATE Folio SET Descp=@p3,TxToRegister=@p4,TxToGrpAcct=@p5,TxToCompanyAcct=@p6,TxToArAcct=@p7,TxToMemCardNo=@p8,TxToFolio=@p9,TxType=@p10," +
				"TotalComm=@p11,Clerk=@p12 WHERE Acct=@p0 AND AcctType=@p1 AND Code=@p2", v) == 0)
				Exec("INSERT INTO Folio (Acct,AcctType,Code,Descp,TxToRegister,TxToGrpAcct,TxToCompanyAcct,TxToArAcct,TxToMemCardNo,TxToFolio,TxType,TotalComm,Clerk,Register)" +
					" VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13)", v);
			return (int)Num(strCode);
		}

		/// <summary>Deletes a folio that holds no open transactions: 1, else 0.</summary>
		public int DeleteGstFolioDA(string strAcct, string strAcctType, string strCode, string strClerk, string strModule)
		{
			// Any open item on the folio blocks the delete and returns 0.
			if (Int("SELECT count(*) FROM Trans WHERE Settled=0 AND Acct=@p0 AND AcctType=@p1 AND Folio=@p2", strAcct, strAcctType, strCode) > 0) return 0;
			return Exec("DELETE FROM Folio WHERE Acct=@p0 AND AcctType=@p1 AND Code=@p2", strAcct, strAcctType, strCode);
		}

		/// <summary>1 when the folio passes its items on to another account (a transfer relation), else 0.</summary>
		public int IsExistTransferRelationForFolioDA(string strAcct, string strAcctType, string strFolioCode)
		{
			// The code is quoted for the DataTable filter expression, with embedded quotes
			// doubled.
			return GetTransFolioListForAutoTransDA(strAcct, strAcctType).Tables[0].Select("Code='" + strFolioCode.Replace("'", "''") + "'").Length > 0 ? 1 : 0;
		}

		public string GrpQianDanSaveFolioDA(string strAcctList, string strAcctType, string strCode, string strDescp, string strTxToRegister, string strTxToGrpAcct,
			string strTxToCompanyAcct, string strTxToArAcct, string strTxToMemCardNo, string strTxToFolio, string strTxType, string strTotalComm,
			string strClerk, string strModule, string strRegisterList)
		{
			// The same folio is written to each account; registrations pair with accounts by
			// index, "" when the list is shorter. The result is the account count, not the rows
			// changed.
			string[] accts = Split(strAcctList), registers = Split(strRegisterList);
			for (int i = 0; i < accts.Length; i++)
				InsertOrUpdateFolioDA(accts[i], strAcctType, strCode, strDescp, strTxToRegister, strTxToGrpAcct, strTxToCompanyAcct, strTxToArAcct,
					strTxToMemCardNo, strTxToFolio, strTxType, strTotalComm, strClerk, strModule, 1, i < registers.Length ? registers[i] : "");
			return accts.Length.ToString();
		}

		public string GrpQianDanSaveFolioNewDA(string strAcctList, string strAcctType, string strCode, string strDescp, string strTxToRegister, string strTxToGrpAcct,
			string strTxToCompanyAcct, string strTxToArAcct, string strTxToMemCardNo, string strTxToFolio, string strTxType, string strTotalComm,
			string strClerk, string strModule, string strRegisterList, string strGrpAcct)
		{
			// A given group account replaces the TxToGrpAcct target.
			return GrpQianDanSaveFolioDA(strAcctList, strAcctType, strCode, strDescp, strTxToRegister, string.IsNullOrEmpty(strGrpAcct) ? strTxToGrpAcct : strGrpAcct,
				strTxToCompanyAcct, strTxToArAcct, strTxToMemCardNo, strTxToFolio, strTxType, strTotalComm, strClerk, strModule, strRegisterList);
		}
		#endregion

		#region transactions: lists and posting
		public DataSet GetAccountDetailData(string strAcctType, string strAcct, string strRegister, string strSettled, int nProcedureType, string strFolio,
			string strTranCodeList, string strRoom, string strTxReceiptno, string strStartDate, string strEndDate)
		{
			List<object> ps = new List<object>();
			string where = TransWhere(ps, strAcct, strAcctType, strRegister, strSettled, strFolio, strTranCodeList, strRoom, strTxReceiptno, strStartDate, strEndDate);
			// Type 1 returns one summary row per transaction code; any other value returns the
			// item lines in serial order.
			if (nProcedureType == 1)
				return Query("SELECT t.TransCode,c.ChnDescp,count(*) AS Items,sum(t.Debit) AS Debit,sum(t.Credit) AS Credit" + TransFrom + where + " GROUP BY t.TransCode,c.ChnDescp", ps.ToArray());
			return Query("SELECT " + TransCols + TransFrom + where + " ORDER BY t.Serial", ps.ToArray());
		}

		public DataSet GetTransDetailByPageDA(string strAcctType, string strAcct, string strRegister, string strSettled, string strFolio, string strTranCodeList,
			string strRoom, string strTxReceiptno, string strStartDate, string strEndDate, string strPageNum, string strPageRows)
		{
			List<object> ps = new List<object>();
			string from = TransFrom + TransWhere(ps, strAcct, strAcctType, strRegister, strSettled, strFolio, strTranCodeList, strRoom, strTxReceiptno, strStartDate, strEndDate);
			// The totals query reuses the same FROM and WHERE text, and so the same parameter
			// list, as the page.
			return Page(from + " ORDER BY t.Serial", TransCols, ps, strPageNum, strPageRows,
				"SELECT ifnull(sum(t.Debit),0) AS Debit,ifnull(sum(t.Credit),0) AS Credit,ifnull(sum(t.Debit-t.Credit),0) AS Balance" + from);
		}

		/// <summary>One row: the serials of the matching transactions (comma list) and their sums.</summary>
		public DataSet GetTransDetailSerialDA(string strAcctType, string strAcct, string strRegister, string strSettled, string strFolio, string strTranCodeList,
			string strRoom, string strTxReceiptno, string strStartDate, string strEndDate)
		{
			List<object> ps = new List<object>();
			string where = TransWhere(ps, strAcct, strAcctType, strRegister, strSettled, strFolio, strTranCodeList, strRoom, strTxReceiptno, strStartDate, strEndDate);
			// SQLite's group_concat joins with ',' by default, giving the comma list; none gives
			// "".
			return Query("SELECT ifnull(group_concat(t.Serial),'') AS SerialList,ifnull(sum(t.Debit),0) AS Debit,ifnull(sum(t.Credit),0) AS Credit" + TransFrom + where, ps.ToArray());
		}

		public DataSet GetClerkDetailDA(int nProcedureType, string strTranCodeList, string strStartDate, string strEndDate, string strClerk, string strIsMemo)
		{
			List<object> ps = new List<object>();
			// With strIsMemo "1" only open items count (Settled 0); otherwise settled items are
			// included.
			string where = TransWhere(ps, "", "", "", strIsMemo == "1" ? "0" : "", "", strTranCodeList, "", "", strStartDate, strEndDate) + And(ps, "t.Clerk", "=", strClerk);
			if (nProcedureType == 1)
				return Query("SELECT t.TransCode,c.ChnDescp,count(*) AS Items,sum(t.Debit) AS Debit,sum(t.Credit) AS Credit" + TransFrom + where + " GROUP BY t.TransCode,c.ChnDescp", ps.ToArray());
			return Query("SELECT " + TransCols + TransFrom + where + " ORDER BY t.Serial", ps.ToArray());
		}

		public DataSet GetHkTransDataListDA(string strAcct, string strAcctType, string strRegister)
		{
			List<object> ps = new List<object>();
			// Only open items of the account.
			return Query("SELECT " + TransCols + TransFrom + TransWhere(ps, strAcct, strAcctType, strRegister, "0", "", "", "", "", "", "") + " ORDER BY t.Serial", ps.ToArray());
		}

		public DataSet GetTxTransInforDA(string strAcct, string strAcctType, string strRegister, string strFolio)
		{
			List<object> ps = new List<object>();
			// Only items brought in from another account, which Move marks by filling TxFrAcct.
			return Query("SELECT " + TransCols + ",t.TxFrAcct,t.TxFrAcctType,t.TxFrRegister,t.TxFrFolio" + TransFrom
				+ TransWhere(ps, strAcct, strAcctType, strRegister, "", strFolio, "", "", "", "", "") + " AND t.TxFrAcct IS NOT NULL ORDER BY t.Serial", ps.ToArray());
		}

		public DataSet GetGstInforByTransSerialDA(string strSerial)
		{
			return Query("SELECT a.*,t.Serial,t.Folio,t.TransCode,t.Amount FROM Trans t JOIN Account a ON a.Acct=t.Acct AND a.AcctType=t.AcctType WHERE t.Serial=@p0", strSerial);
		}

		public DataSet GetUnitBillBySerialDA(string strRegister)
		{
			return Query("SELECT t.TransCode,c.ChnDescp,sum(t.Debit) AS Debit,sum(t.Credit) AS Credit" + TransFrom + " WHERE t.Register=@p0 GROUP BY t.TransCode,c.ChnDescp", strRegister);
		}

		public DataSet GetSumFeeByItemSelDA(string strRegisterList, string strSerialList)
		{
			List<object> ps = new List<object>();
			// The serial list is required; the registration list narrows only when given.
			string where = " WHERE Serial IN " + In(ps, strSerialList) + (Split(strRegisterList).Length > 0 ? " AND Register IN " + In(ps, strRegisterList) : "");
			return Query("SELECT ifnull(sum(Debit),0) AS Debit,ifnull(sum(Credit),0) AS Credit,ifnull(sum(Debit-Credit),0) AS Balance FROM Trans" + where, ps.ToArray());
		}

		/// <summary>The serials of the open, unmarked items of a folio (within a serial list when given).</summary>
		public DataSet GetSerialListByItemListDA(string strFolio, string strRoom, string strRegister, string strWholeSerial)
		{
			List<object> ps = new List<object>();
			// Mark=0 leaves out reversed items and their negative copies (Mark 1) and written-off
			// items (Mark 3).
			string where = TransWhere(ps, "", "", strRegister, "0", strFolio, "", strRoom, "", "", "") + " AND t.Mark=0"
				+ (Split(strWholeSerial).Length > 0 ? " AND t.Serial IN " + In(ps, strWholeSerial) : "");
			return Query("SELECT t.Serial FROM Trans t" + where + " ORDER BY t.Serial", ps.ToArray());
		}

		public int GetTransItemNumberDA(string strRegister, string strAcct, string strAcctType)
		{
			return GetTransItemNumberByFolioDA(strRegister, strAcct, strAcctType, "");
		}

		public int GetTransItemNumberByFolioDA(string strRegister, string strAcct, string strAcctType, string strFolio)
		{
			List<object> ps = new List<object>();
			// Counts open items; an empty folio counts the whole account.
			return Int("SELECT count(*) FROM Trans t" + TransWhere(ps, strAcct, strAcctType, strRegister, "0", strFolio, "", "", "", "", ""), ps.ToArray());
		}

		public int IfExistAccountInTransByRegisterDA(string strRegister)
		{
			return Int("SELECT count(*) FROM Trans WHERE Register=@p0", strRegister);
		}

		public string GetGstMaxSerialDA(string strAcct, string strAcctType, string strRegister)
		{
			List<object> ps = new List<object>();
			// Covers settled items too, so this is the newest serial the account ever had.
			return Str("SELECT max(t.Serial) FROM Trans t" + TransWhere(ps, strAcct, strAcctType, strRegister, "", "", "", "", "", "", ""), ps.ToArray());
		}

		/// <summary>Deletes the account's last transaction, if it is that serial and still open.</summary>
		public void DeleteGstTransByMaxSerialDA(string strAcct, string strAcctType, string strRegister, string strSerial)
		{
			// Only when the serial is still the newest one, and only while it is open, is the row
			// removed.
			if (GetGstMaxSerialDA(strAcct, strAcctType, strRegister) == strSerial)
				Exec("DELETE FROM Trans WHERE Serial=@p0 AND Settled=0", strSerial);
		}

		public int GetIfExistDebitTransForYKTDA(string strAcct, string strAcctType, string strRegister)
		{
			List<object> ps = new List<object>();
			// Counts open charges (Debit>0) of the account.
			return Int("SELECT count(*) FROM Trans t" + TransWhere(ps, strAcct, strAcctType, strRegister, "0", "", "", "", "", "", "") + " AND t.Debit>0", ps.ToArray());
		}

		public int GetIfExistDebittransForYKTBySerialDA(string strSerial)
		{
			List<object> ps = new List<object>();
			return Int("SELECT count(*) FROM Trans WHERE Debit>0 AND Serial IN " + In(ps, strSerial), ps.ToArray());
		}

		/// <summary>Posts one transaction when the account takes postings: {"0", serial} or {code, reason}.</summary>
		public string[] inCashierPostTransDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strDate, string strRefer,
			string strTransCode, string strSubTransCode, string strAmount, string strTotalComm, string strFolio, string strReMarks, string strIgnore,
			string strClerk, string strModule)
		{
			// The amount is checked first, then the account, lock and code.
			string[] check = inCashierCanPostTransDA(strAcct, strRegister, strAcctType, strAmount, strTransCode, strClerk);
			if (check[0] != "0") return check;
			// strTotalComm is stored as the item's Comment, and strReMarks as its Remarks.
			return new string[] { "0", Post(strAcct, strAcctType, strRegister, strRoom, strFolio, strTransCode, Num(strAmount), strRefer, strTotalComm,
				strReMarks, strClerk, strModule, strDate).ToString() };
		}

		public string[] inCashierCanPostTransDA(string strAcct, string strRegister, string strAcctType, string strAmount, string strTransCode, string strClerk)
		{
			double d;
			// Any number style in the invariant culture is accepted; an unparsable or zero amount
			// returns "5". Negative amounts pass.
			if (!double.TryParse(strAmount, NumberStyles.Any, CultureInfo.InvariantCulture, out d) || d == 0) return new string[] { "5", "bad amount" };
			return CanPost(strAcct, strAcctType, strRegister, strTransCode, strClerk);
		}

		/// <summary>Inserts a gift (a negative charge of the gift's code) taken from a member card; returns its serial.</summary>
		public string InsertTransByMemGiftDA(string strAcct, string strAcctType, string strRegister, string strTransCode, string strAmount, string strCardNo, string strFolio)
		{
			// The gift is posted as the negative of the amount, so on a charge code it lowers
			// Debit. It carries no clerk and the comment "gift".
			long serial = Post(strAcct, strAcctType, strRegister, "", strFolio, strTransCode, -Num(strAmount), "", "gift", "", "", "YKT", "");
			// YKTType 'G' tags the line as a gift, so receipt and cancellation queries can find it
			// by card.
			Exec("UPDATE Trans SET YKTCardNo=@p0,YKTType='G' WHERE Serial=@p1", strCardNo, serial);
			return serial.ToString();
		}

		/// <summary>Pays from the stored value of a member card with the code of system setting YKTSaveTransCode; returns its serial, "" without that code.</summary>
		public string InsertTransSaveAmountDA(string strAcct, string strAcctType, string strRegister, string strAmount, string strCardNo, string strFolio, string strClerk)
		{
			string code = GetCodeValueFromSystemInforDA("YKTSaveTransCode");
			// Without the setting nothing is posted and "" is returned.
			if (code.Length == 0) return "";
			long serial = Post(strAcct, strAcctType, strRegister, "", strFolio, code, Num(strAmount), "", "", "", strClerk, "YKT", "");
			Exec("UPDATE Trans SET YKTCardNo=@p0,YKTType='S' WHERE Serial=@p1", strCardNo, serial);
			return serial.ToString();
		}

		public string GetTransYKTSaveAmountDA(string strSerial)
		{
			// Only lines tagged 'S' (stored value) give an amount.
			return Str("SELECT Amount FROM Trans WHERE YKTType='S' AND Serial=@p0", strSerial);
		}
		#endregion

		#region account transfer check list
		public DataSet SelTransCheckDataListDA(string strAcct, string strAcctType, string strRegister)
		{
			// Each pick in TransCheckTemp belongs to a target account; the join shows the picked
			// item's current code, amounts and source account.
			return Query("SELECT k.Serial,t.TransCode,c.ChnDescp,t.Debit,t.Credit,t.Amount,t.Acct AS FrAcct,t.Register AS FrRegister FROM TransCheckTemp k" +
				" JOIN Trans t ON t.Serial=k.Serial LEFT JOIN TransCfg c ON c.TransCode=t.TransCode WHERE k.Acct=@p0 AND k.AcctType=@p1 AND k.Register=@p2", strAcct, strAcctType, strRegister);
		}

		public int SelTransCheckDataCountDA(string strAcct, string strAcctType, string strRegister)
		{
			return Int("SELECT count(*) FROM TransCheckTemp WHERE Acct=@p0 AND AcctType=@p1 AND Register=@p2", strAcct, strAcctType, strRegister);
		}

		public DataSet SelTransCheckGetAmountDA(string strSerial)
		{
			return GetSumFeeByItemSelDA("", strSerial);
		}

		public void SelTransCheckDeleteDA(string strSerial)
		{
			List<object> ps = new List<object>();
			// Removes picks by serial, whatever target they belong to.
			Exec("DELETE FROM TransCheckTemp WHERE Serial IN " + In(ps, strSerial), ps.ToArray());
		}

		/// <summary>Picks open transactions for transfer into this account; those of the same registration are left out.</summary>
		public void SelTransCheckInsertIntoDA(string strAcct, string strAcctType, string strRegister, string strClerk, string strSerialList, string strCredit,
			string strDebit, string strAmount)
		{
			List<object> ps = new List<object>();
			// Values are inserted by position: target account, type, registration, clerk, then the
			// item's serial, credit, debit and amount. @p2 is the third value added, the target
			// registration, so items already on that registration are left out. An item picked for
			// any target is not picked again.
			string sql = "INSERT INTO TransCheckTemp SELECT " + P(ps, strAcct) + "," + P(ps, strAcctType) + "," + P(ps, strRegister) + "," + P(ps, strClerk)
				+ ",Serial,Credit,Debit,Amount FROM Trans WHERE Settled=0 AND Register<>@p2 AND Serial IN " + In(ps, strSerialList)
				+ " AND Serial NOT IN (SELECT Serial FROM TransCheckTemp)";
			Exec(sql, ps.ToArray());
		}

		public void DeleteTransTempDA(string strRegister, string strClerk, string strUserID)
		{
			// Both deletes share the parameters; the fee rows are matched by user ID rather than
			// clerk.
			Exec("DELETE FROM TransCheckTemp WHERE Register=@p0 AND Clerk=@p1;DELETE FROM RoomFeeTemp WHERE Register=@p0 AND UserID=@p2", strRegister, strClerk, strUserID);
		}
		#endregion

		#region settle, check-out and transfers
		public int[] inCashierPreSettleDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strFolio, string strTransCodeList,
			string strAmountList, string strReferList, string strRemarksList, string strSerialList, string strSelectDebit, string strSelectDeposit,
			string strSelectPayment, string strClerk, string strUserID, string strCompleteDate, string strAddRmFee)
		{
			// Status 1 makes a pre-settlement: the receipt gets Status 1 and its items Settled=2,
			// with the given complete date.
			return Settle(strAcct, strRegister, strAcctType, strRoom, strFolio, strTransCodeList, strAmountList, strReferList, strRemarksList, strSerialList, strClerk, 1, strCompleteDate);
		}

		/// <summary>Settles; with strPresettleCheckout "1" the account is checked out as well once nothing is left to pay.</summary>
		public int[] inCashierSettleDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strFolio, string strTransCodeList,
			string strAmountList, string strReferList, string strRemarksList, string strType, string strSerialList, string strSelectDebit, string strSelectDeposit,
			string strSelectPayment, string strPresettlermfee, string strpresettlermfee, string strPresettleCheckout, string strClerk, string strUserID)
		{
			int[] code = Settle(strAcct, strRegister, strAcctType, strRoom, strFolio, strTransCodeList, strAmountList, strReferList, strRemarksList, strSerialList, strClerk, 0, "");
			// The check-out test uses the whole account's balance after the settlement, not only
			// the settled items.
			if (code[0] == 0 && strPresettleCheckout == "1" && Math.Abs(Balance(strAcct, strAcctType, "")) <= 0.005)
				Exec("UPDATE Account SET Status='O',DptDate=@p2 WHERE Acct=@p0 AND AcctType=@p1", strAcct, strAcctType, Today());
			return code;
		}

		/// <summary>Undoes a pre-settlement: its items are open again and the receipt is cancelled. 0, or 1 when it is no pre-settled receipt of the account.</summary>
		public int OperBackPreSettledDA(string strAcct, string strRegister, string strInvoice, string strDate, string strAddRmFee, string strRoom, string strClerk)
		{
			// Only a receipt of this account with Status 1 (pre-settled) is cancelled, and its
			// status becomes 9.
			if (Exec("UPDATE Receipt SET Status=9 WHERE Status=1 AND ReceiptNo=@p0 AND Acct=@p1", strInvoice, strAcct) == 0) return 1;
			// Every item of that receipt becomes open again and loses its receipt number.
			Exec("UPDATE Trans SET Settled=0,ReceiptNo=NULL WHERE ReceiptNo=@p0", strInvoice);
			return 0;
		}

		public DataSet GetPreReceiptListDA(string strAcct, string strAcctType, string strRegister)
		{
			return Query("SELECT * FROM Receipt WHERE Status=1 AND Acct=@p0 AND AcctType=@p1 ORDER BY ReceiptNo", strAcct, strAcctType);
		}

		public string GetMaxCompleteDateFromReceiptDA(string strRegister)
		{
			// Cancelled receipts (Status 9) are left out; the maximum compares dates as text.
			return Str("SELECT max(CompleteDate) FROM Receipt WHERE Status<>9 AND Register=@p0", strRegister);
		}

		/// <summary>Checks a guest out when nothing is left to pay: 0; 1 open balance; 2 no such guest. strContinue "1" also checks out the room's other guests who owe nothing.</summary>
		public int CheckOutRoomByUnitInvoiceDA(string strAcct, string strRegister, string strRoom, string strClerk, string strContinue)
		{
			if (Account(strAcct, "0", strRegister) == null) return 2;
			// Any open balance beyond 0.005 refuses the check-out.
			if (Math.Abs(Balance(strAcct, "0", "")) > 0.005) return 1;
			// The update matches on the account, so every registration of that guest account is
			// checked out.
			Exec("UPDATE Account SET Status='O',DptDate=@p1 WHERE AcctType='0' AND Acct=@p0", strAcct, Today());
			// The room's list is read after the update and holds only status 'I' guests, so the
			// guest just checked out is not in it. Each remaining guest with a zero balance is
			// checked out too.
			if (strContinue == "1")
				foreach (DataRow other in GetUnitGstByRoomNoDA(strRoom).Tables[0].Rows)
					if (Math.Abs(Balance(other["Acct"].ToString(), "0", "")) <= 0.005)
						Exec("UPDATE Account SET Status='O',DptDate=@p1 WHERE AcctType='0' AND Acct=@p0", other["Acct"], Today());
			return 0;
		}

		/// <summary>Takes back a check-out (rows changed); refused (0) while someone else is in the room.</summary>
		public int CancelCheckOutRoomDA(string strRegister, string strRoom, string strClerk, string strModule)
		{
			// Any other checked-in guest in the room refuses the undo with 0.
			if (GetUnitGstNumberDA(strRoom, strRegister) > 0) return 0;
			return CancelCheckOutRoomForceDA(strRegister, strRoom, strClerk, strModule);
		}

		public int CancelCheckOutRoomForceDA(string strRegister, string strRoom, string strClerk, string strModule)
		{
			List<object> ps = new List<object>();
			// Only a checked-out guest ('O') goes back to 'I'; the room narrows the match when
			// given.
			return Exec("UPDATE Account SET Status='I' WHERE AcctType='0' AND Status='O' AND Register=" + P(ps, strRegister) + And(ps, "Room", "=", strRoom), ps.ToArray());
		}

		private DataRow OpenTarget(string acct, string type, string register)
		{
			DataRow to = Account(acct, type, register);
			// A missing account and a closed one both give null.
			return to != null && IsOpen(to) ? to : null;
		}

		/// <summary>Moves the selected items of each source account to the target: {0, items moved}; {1,0} target missing or closed; {4,0} source is the target.</summary>
		public int[] inCashierTransferToFrontDA(string[] strAcct, string[] strRegister, string[] strAcctType, string[] strRoom, string[] strFolio, string strTxType,
			string strAutoTranfer, string strTxToAcct, string strTxToRegister, string strTxToType, string strTxToFolio, string strReMarks, string strType,
			string[] strSerialList, string[] strSelectDebit, string[] strSelectDeposit, string[] strSelectPayment, string strClerk, string strUserID, string strModule)
		{
			// The target is checked once, before any item moves.
			DataRow to = OpenTarget(strTxToAcct, strTxToType, strTxToRegister);
			if (to == null) return new int[] { 1, 0 };
			int n = 0;
			using (SqliteTransaction tr = Begin())
			{
				for (int i = 0; i < strAcct.Length; i++)
				{
					// A source with the same account, type and folio as the target returns 4
					// without reaching Commit. The source arrays are read in parallel by index.
					if (strAcct[i] == strTxToAcct && strAcctType[i] == strTxToType && strFolio[i] == strTxToFolio) return new int[] { 4, 0 };
					// n sums the items moved over all sources.
					n += Move(strAcct[i], strAcctType[i], strFolio[i], strSerialList[i], to, strTxToFolio);
				}
				tr.Commit();
			}
			return new int[] { 0, n };
		}

		public string[] HeZhangTransferToFrontDA(string[] strAcct, string[] strRegister, string[] strAcctType, string[] strRoom, string[] strFolio, string strTxType,
			string strAutoTranfer, string strTxToAcct, string strTxToRegister, string strTxToType, string strTxToFolio, string strReMarks, string strType,
			string[] strSerialList, string[] strSelectDebit, string[] strSelectDeposit, string[] strSelectPayment, string strClerk, string strUserID, string strModule)
		{
			int[] code = inCashierTransferToFrontDA(strAcct, strRegister, strAcctType, strRoom, strFolio, strTxType, strAutoTranfer, strTxToAcct, strTxToRegister,
				strTxToType, strTxToFolio, strReMarks, strType, strSerialList, strSelectDebit, strSelectDeposit, strSelectPayment, strClerk, strUserID, strModule);
			return new string[] { code[0].ToString(), code[1].ToString() };
		}

		/// <summary>Moves items to a company or travel-agency account (accounts receivable): {0, items}; {1,0} no such open AR account.</summary>
		public int[] inCashierTransferToArDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strFolio, string strAutoTranfer,
			string strTxToArAcct, string strReMarks, string strType, string strSerialList, string strSelectDebit, string strSelectDeposit, string strSelectPayment,
			string strClerk, string strUserID, string strModule)
		{
			// An AR target must be of type '2' or '4' and open; items go to its folio "1".
			DataTable t = Query("SELECT * FROM Account a WHERE a.AcctType IN ('2','4') AND a.Acct=@p0", strTxToArAcct).Tables[0];
			if (t.Rows.Count == 0 || !IsOpen(t.Rows[0])) return new int[] { 1, 0 };
			return new int[] { 0, Move(strAcct, strAcctType, strFolio, strSerialList, t.Rows[0], "1") };
		}

		/// <summary>Pays the selected charges from a member card's balance: {"0", amount}; {"1",..} no such card; {"2",..} balance too low.</summary>
		public string[] inCashierTransferToMemberDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strFolio, string strAutoTranfer,
			string strTransCode, string strTxToCardID, string strTxToMemCardNO, string strRemarks, string strType, string strSerialList, string strSelectDebit,
			string strSelectDeposit, string strSelectPayment, string strClerk, string strUserID, string strModule)
		{
			DataTable card = Query("SELECT * FROM MemberCard WHERE CardID=@p0 AND CardNo=@p1", strTxToCardID, strTxToMemCardNO).Tables[0];
			if (card.Rows.Count == 0) return new string[] { "1", "no such card" };
			List<object> ps = new List<object>();
			// Only open items of the source account among the selected serials are paid.
			string where = " WHERE Settled=0 AND Acct=" + P(ps, strAcct) + " AND AcctType=" + P(ps, strAcctType) + " AND Serial IN " + In(ps, strSerialList);
			// Charges of 120 and a credit of 20 among the selection give an amount of 100. A card
			// balance of 80 then returns "2" and nothing changes.
			double amount = Convert.ToDouble(Scalar("SELECT ifnull(sum(Debit-Credit),0) FROM Trans" + where, ps.ToArray()));
			if (Convert.ToDouble(card.Rows[0]["Balance"]) < amount) return new string[] { "2", "balance too low" };
			using (SqliteTransaction tr = Begin())
			{
				// The card is debited and the items closed together. No receipt is written; the
				// items carry the card number and YKTType 'M'.
				Exec("UPDATE MemberCard SET Balance=Balance-@p0 WHERE CardID=@p1", amount, strTxToCardID);
				Exec("UPDATE Trans SET Settled=1,YKTCardNo=" + P(ps, strTxToMemCardNO) + ",YKTType='M'" + where, ps.ToArray());
				tr.Commit();
			}
			return new string[] { "0", Money(amount) };
		}

		/// <summary>Moves the open items of each folio that names a target (guest, group, company or travel agency) to it; returns items moved, -1 when a target is missing.</summary>
		private int AutoTransfer(string acct, string type, string folio, bool onlyAr)
		{
			int n = 0;
			foreach (DataRow f in GetTransFolioListForAutoTransDA(acct, type).Tables[0].Rows)
			{
				// A given folio restricts the transfer to that folio.
				if (!string.IsNullOrEmpty(folio) && f["Code"].ToString() != folio) continue;
				DataRow to = null;
				// An AR target is taken even when it is not open, while company and group targets
				// must be open. With onlyAr, folios without an AR target are skipped.
				if (f["TxToArAcct"].ToString().Length > 0)
				{
					DataTable t = Query("SELECT * FROM Account a WHERE a.AcctType IN ('2','4') AND a.Acct=@p0", f["TxToArAcct"]).Tables[0];
					to = t.Rows.Count > 0 ? t.Rows[0] : null;
				}
				else if (onlyAr) continue;
				else if (f["TxToCompanyAcct"].ToString().Length > 0) to = OpenTarget(f["TxToCompanyAcct"].ToString(), "2", "");
				else if (f["TxToGrpAcct"].ToString().Length > 0) to = OpenTarget(f["TxToGrpAcct"].ToString(), "1", "");
				else
				{
					// A guest target is found by its registration.
					DataTable t = Query("SELECT * FROM Account a WHERE a.AcctType='0' AND a.Register=@p0", f["TxToRegister"]).Tables[0];
					to = t.Rows.Count > 0 ? t.Rows[0] : null;
				}
				// A missing target returns -1 at once, even after earlier folios moved.
				if (to == null) return -1;
				// Items go to the folio the transfer names, or folio "1" when it names none.
				n += Move(acct, type, f["Code"].ToString(), "", to, f["TxToFolio"].ToString());
			}
			return n;
		}

		public int[] JieZhangAutoTrTransferDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strFolio, string strClerk,
			string strUserID, string strModule)
		{
			using (SqliteTransaction tr = Begin())
			{
				int n = AutoTransfer(strAcct, strAcctType, strFolio, false);
				// A missing target returns {1,0} before Commit.
				if (n < 0) return new int[] { 1, 0 };
				tr.Commit();
				return new int[] { 0, n };
			}
		}

		public int CheckOutAutoTxToTaMainDA(string strAcct, string strRegister, string strClerk)
		{
			// Moves only the guest's AR folios and runs without its own transaction.
			return AutoTransfer(strAcct, "0", "", true);
		}

		/// <summary>{open balance of the folio, that balance less the amount}.</summary>
		public string[] GetTransferTotalAmountDA(string strAcct, string strRegister, string strAcctType, string strAmount, string strFolio, string strClerk)
		{
			// An open balance of 500 and an amount of 200 give {"500","300"}.
			double b = Balance(strAcct, strAcctType, strFolio);
			return new string[] { Money(b), Money(b - Num(strAmount)) };
		}

		/// <summary>{open balance of the folios that pass their items on, that balance less the amount}.</summary>
		public string[] GetAutoTransferTotalAmountDA(string strAcct, string strRegister, string strAcctType, string strFolio, string strAmount, string strClerk)
		{
			double b = 0;
			// Adds the open balances of each transfer folio, or of the one given.
			foreach (DataRow f in GetTransFolioListForAutoTransDA(strAcct, strAcctType).Tables[0].Rows)
				if (string.IsNullOrEmpty(strFolio) || f["Code"].ToString() == strFolio) b += Balance(strAcct, strAcctType, f["Code"].ToString());
			return new string[] { Money(b), Money(b - Num(strAmount)) };
		}
		#endregion

		#region corrections (right menu)
		/// <summary>Moves items (the serial list, or all open items of folio 1) to folio 2; strIfNewFolio "1" makes folio 2 when missing. Returns items moved.</summary>
		public int RightMenuChangeFolioDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strFolio1, string strFolio2,
			string strIfNewFolio, string strSerialList, string strSelectDebit, string strSelectDeposit, string strSelectPayment, string strModule, string strClerk)
		{
			// Folio existence is checked by account and code, whatever the type.
			if (strIfNewFolio == "1" && IfExistFolioCodeByCodeDA(strAcct, strFolio2) == 0)
				InsertOrUpdateFolioDA(strAcct, strAcctType, strFolio2, "", "", "", "", "", "", "", "", "", strClerk, strModule, 0, strRegister);
			List<object> ps = new List<object>();
			// Only open items move; a serial list wins over strFolio1.
			string sql = "UPDATE Trans SET Folio=" + P(ps, strFolio2) + " WHERE Settled=0 AND Acct=" + P(ps, strAcct) + " AND AcctType=" + P(ps, strAcctType);
			return Exec(sql + (Split(strSerialList).Length > 0 ? " AND Serial IN " + In(ps, strSerialList) : And(ps, "Folio", "=", strFolio1)), ps.ToArray());
		}

		/// <summary>Reverses wrongly posted items: each is marked and a negative copy is posted with the reason. Returns items reversed.</summary>
		public int RightMenuTransScribeDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strFolio, string strSeriallist,
			string strAuPerson, string strAuReason, string strSelectDebit, string strSelectDeposit, string strSelectPayment, string strModule, string strClerk)
		{
			List<object> ps = new List<object>();
			// Only open items that are not already marked can be reversed.
			string where = " WHERE Settled=0 AND Mark=0 AND Acct=" + P(ps, strAcct) + " AND AcctType=" + P(ps, strAcctType) + " AND Serial IN " + In(ps, strSeriallist);
			string remarks = P(ps, strAuPerson + ": " + strAuReason), clerk = P(ps, strClerk);
			// The negative copies are inserted first, while the originals still have Mark=0, so
			// the shared WHERE still selects them; marking first would leave nothing to copy. A
			// charge of 100 gets a copy of -100, so the net is 0. Copies have Mark 1, so no later
			// reversal or write-off picks them up.
			Exec("INSERT INTO Trans (Acct,AcctType,Register,Room,Folio,TransCode,Amount,Debit,Credit,Refer,Comment,Remarks,Clerk,Module,MemoDate,MemoTime,Mark)" +
				" SELECT Acct,AcctType,Register,Room,Folio,TransCode,-Amount,-Debit,-Credit,Refer,Comment," + remarks + "," + clerk + ",'Scribe',date('now','localtime'),time('now','localtime'),1 FROM Trans" + where, ps.ToArray());
			// The originals get Mark 1 and the same "person: reason" remark; the result counts
			// originals only.
			return Exec("UPDATE Trans SET Mark=1,Remarks=" + remarks + where, ps.ToArray());
		}

		/// <summary>Writes items off (bad debt): they are marked and closed without payment. Returns items written off.</summary>
		public int RightMenuTransWriteOffDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strFolio, string strSerialList,
			string strAuPerson, string strAuReason, string strSelectDebit, string strSelectDeposit, string strSelectPayment, string strModule, string strClerk)
		{
			List<object> ps = new List<object>();
			// Written-off items are closed with Mark 3 and Settled 1 but no receipt.
			// CancelReceiptDA leaves Mark 3 items closed.
			return Exec("UPDATE Trans SET Mark=3,Settled=1,Remarks=" + P(ps, strAuPerson + ": " + strAuReason) + " WHERE Settled=0 AND Mark=0 AND Acct=" + P(ps, strAcct)
				+ " AND AcctType=" + P(ps, strAcctType) + " AND Serial IN " + In(ps, strSerialList), ps.ToArray());
		}

		/// <summary>Replaces the comment and reference of items that still carry the old ones. Returns items changed.</summary>
		public int RightMenuTransUpdateCommentDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strComment1, string strComment2,
			string strRefer1, string strRefer2, string strSerialList, string strModule, string strClerk)
		{
			List<object> ps = new List<object>();
			// A null comment or reference matches "" as the old value. The filter checks the
			// account and serials but not the type or Settled.
			return Exec("UPDATE Trans SET Comment=" + P(ps, strComment2) + ",Refer=" + P(ps, strRefer2) + " WHERE ifnull(Comment,'')=" + P(ps, strComment1 ?? "")
				+ " AND ifnull(Refer,'')=" + P(ps, strRefer1 ?? "") + " AND Acct=" + P(ps, strAcct) + " AND Serial IN " + In(ps, strSerialList), ps.ToArray());
		}

		public int IfFrontAutoTransferDA(string strSerial)
		{
			return Int("SELECT count(*) FROM Trans WHERE TxFrAcct IS NOT NULL AND Serial=@p0", strSerial);
		}

		/// <summary>Sends open items that came from an account (and folio) back to it. Returns items moved.</summary>
		public int RightMenuCancelTxToReceiptDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strFolio, string strTxTrReceipt,
			string strTxFrAcct, string strTxFrAcctType, string strTxFrFolio, string strAuPerson, string strAuReason, string strSelectDebit, string strSelectDeposit,
			string strSelectPayment, string strModule, string strClerk)
		{
			List<object> ps = new List<object>();
			// Restores account, type, registration and folio from the TxFr columns and clears
			// them, so the item looks native again. The type and folio narrow the match only when
			// given.
			return Exec("UPDATE Trans SET Acct=TxFrAcct,AcctType=TxFrAcctType,Register=TxFrRegister,Folio=TxFrFolio,TxFrAcct=NULL,TxFrAcctType=NULL,TxFrRegister=NULL,TxFrFolio=NULL" +
				" WHERE Settled=0 AND Acct=" + P(ps, strAcct) + " AND AcctType=" + P(ps, strAcctType) + " AND TxFrAcct=" + P(ps, strTxFrAcct)
				+ And(ps, "TxFrAcctType", "=", strTxFrAcctType) + And(ps, "TxFrFolio", "=", strTxFrFolio) + And(ps, "Folio", "=", strFolio), ps.ToArray());
		}

		public DataSet GetScribeOrCancleDA(string strClerk)
		{
			// Lists both the reversed originals and their negative copies, since both carry Mark
			// 1.
			return Query("SELECT " + TransCols + TransFrom + " WHERE t.Mark=1 AND t.Clerk=@p0 ORDER BY t.Serial", strClerk);
		}

		public void InserttmpSelPrintDA(string strClerk, string strUserID, string strSerialList)
		{
			// One saved selection per clerk and user: the old one is deleted before the new list
			// is stored.
			Exec("DELETE FROM TmpSelPrint WHERE Clerk=@p0 AND UserID=@p1;INSERT INTO TmpSelPrint VALUES (@p0,@p1,@p2)", strClerk, strUserID, strSerialList);
		}

		public void DeletetmpSelPrintDA(string strClerk, string strUserID)
		{
			Exec("DELETE FROM TmpSelPrint WHERE Clerk=@p0 AND UserID=@p1", strClerk, strUserID);
		}

		public string SelecttmpSelPrintDA(string strClerk, string strUserID)
		{
			// The saved serial list is read back from column LastName.
			return Str("SELECT LastName FROM TmpSelPrint WHERE Clerk=@p0 AND UserID=@p1", strClerk, strUserID);
		}

		/// <summary>Gives the items of the serial list (or of the clerk's saved selection) to another clerk.</summary>
		public void ModifyTransClerkDA(string strClerk, string strUserID, string strNewClerk, string strSerialList)
		{
			List<object> ps = new List<object>();
			// An empty list falls back to the selection saved by InserttmpSelPrintDA.
			string list = Split(strSerialList).Length > 0 ? strSerialList : SelecttmpSelPrintDA(strClerk, strUserID);
			Exec("UPDATE Trans SET Clerk=" + P(ps, strNewClerk) + " WHERE Serial IN " + In(ps, list), ps.ToArray());
		}
		#endregion

		#region receipts and invoices
		public DataSet GetReceiptListDA(string strAcct, string strAcctType, string strRegister, string strPageNum, string strPageRows)
		{
			// Zero or fewer rows means no paging, and a page below 1 is taken as 1. With 20 rows
			// on page 3 the query uses LIMIT 20 OFFSET 40. The second statement returns the
			// account's folios.
			int rows = (int)Num(strPageRows), page = Math.Max(1, (int)Num(strPageNum));
			return Query("SELECT * FROM Receipt WHERE Acct=@p0 AND AcctType=@p1 ORDER BY ReceiptNo" + (rows > 0 ? " LIMIT " + rows + " OFFSET " + (page - 1) * rows : "")
				+ ";SELECT * FROM Folio WHERE Acct=@p0 AND AcctType=@p1 ORDER BY CAST(Code AS INTEGER)", strAcct, strAcctType);
		}

		/// <summary>Cancels a settled receipt: its items are open again. "0", or "1" when there is no such settled receipt.</summary>
		public string CancelReceiptDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strInvoice, string strAuPerson,
			string strAuReason, string strModule, string strClerk)
		{
			// Only a settled receipt (Status 0) of this account can be cancelled; it gets Status 9
			// and the authoriser and reason.
			if (Exec("UPDATE Receipt SET Status=9,AuPerson=@p2,AuReason=@p3 WHERE Status=0 AND ReceiptNo=@p0 AND Acct=@p1", strInvoice, strAcct, strAuPerson, strAuReason) == 0) return "1";
			// Written-off items (Mark 3) stay closed.
			Exec("UPDATE Trans SET Settled=0,ReceiptNo=NULL WHERE ReceiptNo=@p0 AND Mark<>3", strInvoice);
			return "0";
		}

		/// <summary>Changes the payment code (and reference) of a settled receipt. "0"; "1" no such receipt; "4" not a payment code.</summary>
		public string UpdataPaymentTypeDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strInvoice, string strTransCode,
			string strRefer, string strModule, string strClerk)
		{
			// The new code must be a payment code (CfgType 3), else "4".
			if (Int("SELECT count(*) FROM TransCfg WHERE CfgType=3 AND TransCode=@p0", strTransCode) == 0) return "4";
			if (Exec("UPDATE Receipt SET TransCode=@p1,Refer=@p2 WHERE Status=0 AND ReceiptNo=@p0", strInvoice, strTransCode, strRefer) == 0) return "1";
			// Only the receipt's payment lines take the new code and reference; charge lines are
			// unchanged.
			Exec("UPDATE Trans SET TransCode=@p1,Refer=@p2 WHERE ReceiptNo=@p0 AND TransCode IN (SELECT TransCode FROM TransCfg WHERE CfgType=3)", strInvoice, strTransCode, strRefer);
			return "0";
		}

		public DataSet GetCancleReceiptDA(string strClerk)
		{
			return Query("SELECT * FROM Receipt WHERE Status=9 AND Clerk=@p0 ORDER BY ReceiptNo", strClerk);
		}

		public DataSet GetTransReferIsNullDA(string strClerk)
		{
			// Settled receipts that have no hand-written reference yet.
			return Query("SELECT * FROM Receipt WHERE Status=0 AND ifnull(HandRefer,'')='' AND Clerk=@p0 ORDER BY ReceiptNo", strClerk);
		}

		public DataSet GetTxToArReceiptByManDA(string strClerk)
		{
			// Items that came into special accounts from elsewhere, which Move marks with
			// TxFrAcct.
			return Query("SELECT " + TransCols + ",t.TxFrAcct,t.TxFrRegister" + TransFrom + " WHERE t.AcctType IN ('2','4') AND t.TxFrAcct IS NOT NULL AND t.Clerk=@p0 ORDER BY t.Serial", strClerk);
		}

		public void ModifyHandReferForReceiptDA(string strInvoice, string strHandRefer)
		{
			Exec("UPDATE Receipt SET HandRefer=@p1 WHERE ReceiptNo=@p0", strInvoice, strHandRefer);
		}

		public string GetCommentByReceiptNoDA(string strReceiptNo)
		{
			return Str("SELECT Comment FROM Receipt WHERE ReceiptNo=@p0", strReceiptNo);
		}

		public void UpdateCommentByReceiptNoDA(string strReceipt, string strComment)
		{
			Exec("UPDATE Receipt SET Comment=@p1 WHERE ReceiptNo=@p0", strReceipt, strComment);
		}

		public void SavePirntReceiptTimesDA(string strAcct, string strAcctType, string strRegister, string strInvoice, string strClerk, string strTimes)
		{
			// The count is stored as an integer.
			Exec("UPDATE Receipt SET PrintTimes=@p1 WHERE ReceiptNo=@p0", strInvoice, (int)Num(strTimes));
		}

		/// <summary>The invoice head of an account: whom it is made out to and its totals.</summary>
		public DataSet InvoiceUnintDA(string strType, string strAcct, string strRegister, string strRoom)
		{
			List<object> ps = new List<object>();
			// Debit and Credit total every item of the account, settled or not, while Balance
			// counts only open ones.
			return Query("SELECT a.Acct,a.AcctType,a.Register,a.Room," + NameCol + " AS Name,a.CompanyName,(SELECT ifnull(sum(Debit),0) FROM Trans t WHERE t.Acct=a.Acct AND t.AcctType=a.AcctType) AS Debit," +
				"(SELECT ifnull(sum(Credit),0) FROM Trans t WHERE t.Acct=a.Acct AND t.AcctType=a.AcctType) AS Credit," + BalanceCol + " FROM Account a WHERE a.Acct="
				+ P(ps, strAcct) + " AND a.AcctType=" + P(ps, strType) + And(ps, "a.Register", "=", strRegister), ps.ToArray());
		}

		public DataSet UnitInvoiceItemListDA(string strTransCodeList, string strRegisterList, string strBDate, string strEDate)
		{
			List<object> ps = new List<object>();
			// The registration list is required.
			string where = TransWhere(ps, "", "", "", "", "", strTransCodeList, "", "", strBDate, strEDate) + " AND t.Register IN " + In(ps, strRegisterList);
			return Query("SELECT t.TransCode,c.ChnDescp,sum(t.Debit) AS Debit,sum(t.Credit) AS Credit" + TransFrom + where + " GROUP BY t.TransCode,c.ChnDescp", ps.ToArray());
		}

		/// <summary>Closes an account to postings (rows changed).</summary>
		public int AccountCloseDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strModule, string strClerk)
		{
			// Closed=1 fails IsOpen, so CanPost refuses postings to the account.
			return Exec("UPDATE Account SET Closed=1 WHERE Acct=@p0 AND AcctType=@p1", strAcct, strAcctType);
		}

		public int AccountFreeDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strModule, string strClerk)
		{
			// Only a closed account is reopened; the result is 0 otherwise.
			return Exec("UPDATE Account SET Closed=0 WHERE Closed=1 AND Acct=@p0 AND AcctType=@p1", strAcct, strAcctType);
		}

		/// <summary>Closes a group master: "" when done, else the folios that still hold an open balance.</summary>
		public string GrpAcctCloseAccountDA(string strAcct, string strClerk)
		{
			// Sums each folio's open items; with folio 1 balanced and folio 2 owing 50 the result
			// is "2" and the status stays.
			string open = Str("SELECT group_concat(Folio) FROM (SELECT Folio FROM Trans WHERE Settled=0 AND AcctType='1' AND Acct=@p0 GROUP BY Folio HAVING abs(sum(Debit-Credit))>0.005)", strAcct);
			// Only with no owing folio is the group marked 'O'.
			if (open.Length == 0) Exec("UPDATE Account SET Status='O' WHERE AcctType='1' AND Acct=@p0", strAcct);
			return open;
		}
		#endregion

		#region room fees
		private string RoomFeeCode(int kind)
		{
			// RoomFee 1 selects the day-fee code; the lowest code wins when several match, and Str
			// gives "" for none.
			return Str("SELECT TransCode FROM TransCfg WHERE RoomFee=@p0 ORDER BY TransCode LIMIT 1", kind);
		}

		/// <summary>Hour-room fee: {"0", fee, hours} from the room's hourly rate, each hour begun counted; {"1","0","0"} for an unknown room.</summary>
		public string[] GetHourRoomFeeDA(string strRoom, string strMinutes, string strClerk)
		{
			DataTable t = Query("SELECT HourRate FROM Room WHERE Room=@p0", strRoom).Tables[0];
			if (t.Rows.Count == 0) return new string[] { "1", "0", "0" };
			// Every hour begun counts: 130 minutes give 3 hours, and at a rate of 40 the fee is
			// "120".
			int hours = (int)Math.Ceiling(Num(strMinutes) / 60);
			return new string[] { "0", Money(hours * Convert.ToDouble(t.Rows[0][0])), hours.ToString() };
		}

		/// <summary>Posts the night's room fee with the room-fee code: {"0", serial} or the posting check's {code, reason}.</summary>
		public string[] TransPostRoomFeeDA(string strAcct, string strRegister, string strRoom, string strRealRMFee, string strRoomFee, string strAddFeeMark,
			string strClerk, string strModule)
		{
			// Without a day-fee code the code is "", which CanPost refuses as unknown.
			string code = RoomFeeCode(1);
			string[] check = CanPost(strAcct, "0", strRegister, code, strClerk);
			if (check[0] != "0") return check;
			// Always posted to folio "1"; the real fee is used when given, else the list fee.
			long serial = Post(strAcct, "0", strRegister, strRoom, "1", code, Num(string.IsNullOrEmpty(strRealRMFee) ? strRoomFee : strRealRMFee), "", "", "", strClerk, strModule, "");
			Exec("UPDATE Trans SET AddRmFee=@p1 WHERE Serial=@p0", serial, (int)Num(strAddFeeMark));
			return new string[] { "0", serial.ToString() };
		}

		/// <summary>{"0", room fee times days (1 by default)}; {"1","0"} for an unknown account.</summary>
		public string[] GetForeordainRoomFeeDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strAddRMFeeMark, string strPreDays, string strClerk)
		{
			DataRow a = Account(strAcct, strAcctType, strRegister);
			if (a == null) return new string[] { "1", "0" };
			// Days below 1 count as 1; a room fee of 280 for 3 days gives "840".
			return new string[] { "0", Money(Convert.ToDouble(a["RoomFee"]) * Math.Max(1, (int)Num(strPreDays))) };
		}

		/// <summary>Keeps the pre-calculated room fee of an account in RoomFeeTemp and returns it like GetForeordainRoomFeeDA.</summary>
		public string[] PreCalRmFeeDA(string strAcct, string strAcctType, string strRegister, string strRoom, string strAddRmFeeMark, string strPreDays,
			string strClerk, string strUserID)
		{
			string[] fee = GetForeordainRoomFeeDA(strAcct, strRegister, strAcctType, strRoom, strAddRmFeeMark, strPreDays, strClerk);
			if (fee[0] != "0") return fee;
			// Any earlier pre-calculation of this account and clerk is removed first, so one row
			// stays.
			DeleteRoomFee_TempDA(strAcct, strAcctType, strRegister, strClerk);
			// Values are inserted by position: account, type, registration, room, clerk, user,
			// days, fee.
			Exec("INSERT INTO RoomFeeTemp VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)", strAcct, strAcctType, strRegister, strRoom, strClerk, strUserID,
				Math.Max(1, (int)Num(strPreDays)), Num(fee[1]));
			return fee;
		}

		public void DeleteRoomFee_TempDA(string strAcct, string strAcctType, string strRegister, string strClerk)
		{
			Exec("DELETE FROM RoomFeeTemp WHERE Acct=@p0 AND AcctType=@p1 AND Register=@p2 AND Clerk=@p3", strAcct, strAcctType, strRegister, strClerk);
		}

		/// <summary>How many day room fees the guest was charged today.</summary>
		public int IfAddRoomFeeDA(string strRegister)
		{
			// Counts today's day fees whether settled or not; reversed items (Mark 1) are left
			// out.
			return Int("SELECT count(*) FROM Trans WHERE Register=@p0 AND MemoDate=@p1 AND Mark=0 AND TransCode IN (SELECT TransCode FROM TransCfg WHERE RoomFee=1)", strRegister, Today());
		}

		/// <summary>How many open hour-room fees the guest has.</summary>
		public int IfAddHourRoomFeeDA(string strRegister)
		{
			return Int("SELECT count(*) FROM Trans WHERE Register=@p0 AND Settled=0 AND Mark=0 AND TransCode IN (SELECT TransCode FROM TransCfg WHERE RoomFee=2)", strRegister);
		}

		public string GetRoomFeeTransCodeForGstDA(string strRegister)
		{
			return Str("SELECT TransCode FROM Trans WHERE Register=@p0 AND TransCode IN (SELECT TransCode FROM TransCfg WHERE RoomFee>0) ORDER BY Serial LIMIT 1", strRegister);
		}

		/// <summary>The room fee still to add today: "0" when it was charged already, else the real fee (or the list fee).</summary>
		public string GetRoomFeeForGstDA(string strRegister, string strRealRmFee, string strRoomFee, string strAddType)
		{
			// A day fee already posted today returns "0".
			if (IfAddRoomFeeDA(strRegister) > 0) return "0";
			return Money(Num(string.IsNullOrEmpty(strRealRmFee) ? strRoomFee : strRealRmFee));
		}

		public DataSet GetCheckOutNoAddRoomFeeDA(string strClerk)
		{
			// Checked-out guests on whose account no room-fee code was ever posted.
			return Query("SELECT a.* FROM Account a WHERE a.AcctType='0' AND a.Status='O' AND NOT EXISTS (SELECT 1 FROM Trans t WHERE t.Acct=a.Acct AND t.AcctType='0'" +
				" AND t.TransCode IN (SELECT TransCode FROM TransCfg WHERE RoomFee>0))");
		}

		/// <summary>{long-stay fee hour, short-stay fee hour} of the system settings LongFee and ShortFee.</summary>
		public string[] GetLongShortFeeDA()
		{
			return new string[] { GetCodeValueFromSystemInforDA("LongFee"), GetCodeValueFromSystemInforDA("ShortFee") };
		}

		public DataSet GetHotelAcctRmTypeDA(string strRegister, string strAcct, string strAcctType)
		{
			// @p3 carries the day-fee code into each row as column TransCode.
			return Query("SELECT HotelCode,RmType,@p3 AS TransCode FROM Account WHERE Register=@p0 AND Acct=@p1 AND AcctType=@p2", strRegister, strAcct, strAcctType, RoomFeeCode(1));
		}
		#endregion

		#region sign bills and post control
		public DataSet GetPostCtrlTemplateDA()
		{
			return Query("SELECT * FROM PostCtrlTpl ORDER BY Code");
		}

		public DataSet GetPostCtrlTemplateNewDA(string strType)
		{
			return Query("SELECT * FROM PostCtrlTpl WHERE TplType=@p0 ORDER BY Code", strType);
		}

		public string GetPostCtrlArrayForTempleteDA(string strCode)
		{
			return Str("SELECT TransCodeList FROM PostCtrlTpl WHERE Code=@p0", strCode);
		}

		public string GetPostCtrlArrayForTempleteNewDA(string strCode, string strType)
		{
			return Str("SELECT TransCodeList FROM PostCtrlTpl WHERE Code=@p0 AND TplType=@p1", strCode, strType);
		}

		/// <summary>The transaction codes of a template.</summary>
		public DataSet GetPostTemplateDetailFolioListByCodeDA(string strCode)
		{
			List<object> ps = new List<object>();
			// The template's comma list of codes becomes the IN list.
			return Query("SELECT * FROM TransCfg WHERE TransCode IN " + In(ps, GetPostCtrlArrayForTempleteDA(strCode)) + " ORDER BY TransCode", ps.ToArray());
		}

		public DataSet GetPostTemplateDetailFolioListByCodeNewDA(string strCode, string strType)
		{
			List<object> ps = new List<object>();
			return Query("SELECT * FROM TransCfg WHERE TransCode IN " + In(ps, GetPostCtrlArrayForTempleteNewDA(strCode, strType)) + " ORDER BY TransCode", ps.ToArray());
		}

		/// <summary>The open items of an account whose codes the template lists.</summary>
		public DataSet GetFolioCodeByTempletAndAcctDA(string strAcct, string strAcctType, string strRegister, string strTplCode, string strTplType)
		{
			List<object> ps = new List<object>();
			// Only open items of the account whose codes the template of that type lists.
			string where = TransWhere(ps, strAcct, strAcctType, strRegister, "0", "", "", "", "", "", "") + " AND t.TransCode IN " + In(ps, GetPostCtrlArrayForTempleteNewDA(strTplCode, strTplType));
			return Query("SELECT " + TransCols + TransFrom + where + " ORDER BY t.Folio,t.Serial", ps.ToArray());
		}

		public int SavePostCtrlForQiandanDA(string strAcct, string strRegister, string strAcctType, string strPostCtrl, string strClerk, string strModule)
		{
			List<object> ps = new List<object>();
			// The registration narrows the update only when given.
			return Exec("UPDATE Account SET PostCtrl=" + P(ps, strPostCtrl) + " WHERE Acct=" + P(ps, strAcct) + " AND AcctType=" + P(ps, strAcctType) + And(ps, "Register", "=", strRegister), ps.ToArray());
		}

		public string GetGstFolioPostCtrlDA(string strAcct, string strRegister, string strAcctType)
		{
			DataRow a = Account(strAcct, strAcctType, strRegister);
			return a == null ? "" : a["PostCtrl"].ToString();
		}

		public string GrpQianDanSavePostCtrlDA(string strAcctList, string strRegisterList, string strAcctType, string strPostCtrl, string strClerk, string strModule)
		{
			int n = 0;
			// Registration "" is passed, so every row of each account is set; the result totals
			// the rows changed.
			foreach (string acct in Split(strAcctList)) n += SavePostCtrlForQiandanDA(acct, "", strAcctType, strPostCtrl, strClerk, strModule);
			return n.ToString();
		}

		/// <summary>Sets the codes the guest may sign for (replacing the old ones); returns how many.</summary>
		public int QianDanSavePostCtrlDetailDA(string strAcct, string strRegister, string strAcctType, string strTransCodeList, string strTotalComm, string strClerk, string strModule)
		{
			// The old codes are deleted by account and type first, whatever the registration.
			QianDanDeletePostCtrlDetailDA(strAcct, strRegister, strAcctType, strClerk, strModule);
			foreach (string code in Split(strTransCodeList))
				Exec("INSERT INTO PostCtrlDetail VALUES (@p0,@p1,@p2,@p3,@p4,@p5)", strAcct, strAcctType, strRegister, code, strTotalComm, strClerk);
			return Split(strTransCodeList).Length;
		}

		public int QianDanDeletePostCtrlDetailDA(string strAcct, string strRegister, string strAcctType, string strClerk, string strModule)
		{
			return Exec("DELETE FROM PostCtrlDetail WHERE Acct=@p0 AND AcctType=@p1", strAcct, strAcctType);
		}

		public DataSet GetQianDanDetailQuerryDA(string strAcct, string strAcctType, string strRegister)
		{
			return Query("SELECT d.*,c.ChnDescp FROM PostCtrlDetail d LEFT JOIN TransCfg c ON c.TransCode=d.TransCode WHERE d.Acct=@p0 AND d.AcctType=@p1 ORDER BY d.TransCode", strAcct, strAcctType);
		}

		/// <summary>A posted item with the sign-bill setting of its account and code.</summary>
		public DataSet GetQianDanDetailListDA(string strSerial)
		{
			// The inner join gives no row when the item's code is not in its account's sign-bill
			// detail.
			return Query("SELECT t.Serial,t.TransCode,t.Amount,t.Refer,d.TotalComm FROM Trans t JOIN PostCtrlDetail d ON d.Acct=t.Acct AND d.AcctType=t.AcctType AND d.TransCode=t.TransCode WHERE t.Serial=@p0", strSerial);
		}
		#endregion

		#region locks
		/// <summary>Locks a key for a user: {"1",""} locked now; {"2",..} already the user's own lock; {"0", holder} locked by another.</summary>
		public string[] InsertSdpLockNewDA(string strKeyValue, string strTableName, string strUserID, string strKeyName, string strIPAddress)
		{
			// A lock is identified by key value, table and key name together.
			DataTable t = Query("SELECT UserID FROM SdpLock WHERE KeyValue=@p0 AND TableName=@p1 AND KeyName=@p2", strKeyValue, strTableName, strKeyName).Tables[0];
			if (t.Rows.Count > 0)
				return t.Rows[0][0].ToString() == strUserID ? new string[] { "2", strUserID } : new string[] { "0", t.Rows[0][0].ToString() };
			// The insert also carries its own NOT EXISTS guard.
			InsertSdpLockDA(strKeyValue, strTableName, strUserID, strKeyName, strIPAddress);
			return new string[] { "1", "" };
		}

		public void InsertSdpLockDA(string strKeyValue, string strTableName, string strUserID, string strKeyName, string strIPAddress)
		{
			// Values are inserted by position: key value, table, key name, user, address, then the
			// local time.
			Exec("INSERT INTO SdpLock SELECT @p0,@p1,@p2,@p3,@p4,datetime('now','localtime') WHERE NOT EXISTS (SELECT 1 FROM SdpLock WHERE KeyValue=@p0 AND TableName=@p1 AND KeyName=@p2)",
				strKeyValue, strTableName, strKeyName, strUserID, strIPAddress);
		}

		public void DeltetSdpLockNewDA(string strKeyValue, string strTableName, string strUserID, string strKeyName, string strIPAddress)
		{
			// Removes only the caller's own lock.
			Exec("DELETE FROM SdpLock WHERE KeyValue=@p0 AND TableName=@p1 AND KeyName=@p2 AND UserID=@p3", strKeyValue, strTableName, strKeyName, strUserID);
		}

		public void DeleteSpdLockDA(string strKeyValue, string strTableName, string strKeyName)
		{
			// Removes the lock whoever holds it.
			Exec("DELETE FROM SdpLock WHERE KeyValue=@p0 AND TableName=@p1 AND KeyName=@p2", strKeyValue, strTableName, strKeyName);
		}

		/// <summary>"" when the key is free, else "TABLE locked by USER". The table name may be a LIKE pattern.</summary>
		public string IfExistSdpLockDA(string strKeyValue, string strTableName, string strKeyName)
		{
			return Str("SELECT TableName||' locked by '||UserID FROM SdpLock WHERE KeyValue=@p0 AND TableName LIKE @p1 AND KeyName=@p2", strKeyValue, strTableName, strKeyName);
		}

		public string IfExistSdpLockLocalhostDA(string strKeyValue, string strTableName, string strKeyName, string strIPAddress)
		{
			// The same test, limited to locks taken from the given address.
			return Str("SELECT TableName||' locked by '||UserID FROM SdpLock WHERE KeyValue=@p0 AND TableName LIKE @p1 AND KeyName=@p2 AND IPAddress=@p3", strKeyValue, strTableName, strKeyName, strIPAddress);
		}
		#endregion

		#region member cards and one-card (YKT) items
		private DataRow Card(string strCardID, string strPassword)
		{
			// Both card ID and password must match.
			DataTable t = Query("SELECT * FROM MemberCard WHERE CardID=@p0 AND Password=@p1", strCardID, strPassword).Tables[0];
			return t.Rows.Count == 0 ? null : t.Rows[0];
		}

		/// <summary>The card's balance, "" when the card or password is wrong.</summary>
		public string GetMemberCardBalanceDA(string strCardID, string strPassword)
		{
			DataRow c = Card(strCardID, strPassword);
			return c == null ? "" : Money(Convert.ToDouble(c["Balance"]));
		}

		/// <summary>{holder name, card number, company}, or three "" when the card or password is wrong.</summary>
		public string[] GetMemberCardNameDA(string strCardID, string strPassword)
		{
			DataRow c = Card(strCardID, strPassword);
			return c == null ? new string[] { "", "", "" } : new string[] { c["Name"].ToString(), c["CardNo"].ToString(), c["Company"].ToString() };
		}

		public string GetMemberCardIfExistDA(string strCardID, string strPassword)
		{
			return Card(strCardID, strPassword) == null ? "0" : "1";
		}

		/// <summary>{card id, card number} of the company's card, or two "".</summary>
		public string[] GetMemberCardIfExistByCompanyDA(string strCompany, string strPassword)
		{
			DataTable t = Query("SELECT CardID,CardNo FROM MemberCard WHERE Company=@p0 AND Password=@p1", strCompany, strPassword).Tables[0];
			return t.Rows.Count == 0 ? new string[] { "", "" } : new string[] { t.Rows[0][0].ToString(), t.Rows[0][1].ToString() };
		}

		/// <summary>Credits a settled receipt's amount (one point a unit) to a member card: "0"; "1" no such receipt or card.</summary>
		public string inCashierYKTToMemPointDA(string strAcct, string strRegister, string strAcctType, string strRoom, string strReceiptNo, string strTxToMemCardNo,
			string strClerk, string strUserID, string strModule)
		{
			// Only a settled receipt (Status 0) of the account counts.
			object amount = Scalar("SELECT Amount FROM Receipt WHERE Status=0 AND ReceiptNo=@p0 AND Acct=@p1", strReceiptNo, strAcct);
			if (amount == null || Int("SELECT count(*) FROM MemberCard WHERE CardNo=@p0", strTxToMemCardNo) == 0) return "1";
			// Fractions are dropped: a receipt of 259.8 gives 259 points.
			double points = Math.Floor(Convert.ToDouble(amount));
			Exec("UPDATE MemberCard SET Points=Points+@p1 WHERE CardNo=@p0", strTxToMemCardNo, points);
			Exec("UPDATE Receipt SET YKTCardNo=@p1,Point=@p2 WHERE ReceiptNo=@p0", strReceiptNo, strTxToMemCardNo, points.ToString());
			return "0";
		}

		public int IfExistInBadNoFormDA(string strCardNo)
		{
			return Int("SELECT count(*) FROM BadCard WHERE CardNo=@p0", strCardNo);
		}

		/// <summary>The description and open amount of a gift's transaction code on an account (no row when it has none).</summary>
		public DataSet GetTransGiftDA(string strAcct, string strAcctType, string strRegister, string strTransCode, string strFolio)
		{
			List<object> ps = new List<object>();
			// The single code goes through the code-list filter; only open items count.
			return Query("SELECT c.ChnDescp,sum(t.Debit) AS SumAmount" + TransFrom + TransWhere(ps, strAcct, strAcctType, strRegister, "0", strFolio, strTransCode, "", "", "", "")
				+ " GROUP BY c.ChnDescp", ps.ToArray());
		}

		public DataSet GetTransGiftBySerialDA(string strTransCode, string strSerialList)
		{
			List<object> ps = new List<object>();
			return Query("SELECT c.ChnDescp,sum(t.Debit) AS SumAmount" + TransFrom + " WHERE t.TransCode=" + P(ps, strTransCode) + " AND t.Serial IN " + In(ps, strSerialList)
				+ " GROUP BY c.ChnDescp", ps.ToArray());
		}

		/// <summary>What a discount rate (0.9 = pay 90%) takes off the open charges of a code: sum times (1 - rate).</summary>
		private double DiscountOf(string where, List<object> ps, string strDiscount)
		{
			// Open charges of 200 at rate 0.9 take off 20; a rate of 1 or more gives 0 or less.
			return Math.Round(Convert.ToDouble(Scalar("SELECT ifnull(sum(t.Debit),0) FROM Trans t" + where, ps.ToArray())) * (1 - Num(strDiscount)), 2);
		}

		public string InsertYKTTransDiscount_GetDiscountAmountDA(string strAcct, string strAcctType, string strRegister, string strDiscount, string strTransCode, string strFolio)
		{
			List<object> ps = new List<object>();
			// Lines already tagged by a card (YKTType set) are left out, so earlier gifts and
			// discounts are not discounted again.
			return Money(DiscountOf(TransWhere(ps, strAcct, strAcctType, strRegister, "0", strFolio, strTransCode, "", "", "", "") + " AND t.YKTType IS NULL", ps, strDiscount));
		}

		public string InsertYKTTransDiscount_GetAmountBySerialDA(string strTransCode, string strDiscount, string strSerialList)
		{
			List<object> ps = new List<object>();
			// Counts open items of the code within the serial list, with no YKTType filter.
			return Money(DiscountOf(" WHERE t.Settled=0 AND t.TransCode=" + P(ps, strTransCode) + " AND t.Serial IN " + In(ps, strSerialList), ps, strDiscount));
		}

		private long PostDiscount(string acct, string type, string register, string folio, string code, double amount, string discount, string cardNo)
		{
			// Posted as a negative charge of the same code, so it lowers Debit, then tagged 'D'
			// with the rate.
			long serial = Post(acct, type, register, "", folio, code, -amount, "", "discount", "", "", "YKT", "");
			Exec("UPDATE Trans SET YKTCardNo=@p1,YKTType='D',Discount=@p2 WHERE Serial=@p0", serial, cardNo, Num(discount));
			return serial;
		}

		/// <summary>Posts the card discount on a code's open charges as a negative charge, when there is anything to take off.</summary>
		public void InsertYKTTransDiscountDA(string strAcct, string strAcctType, string strRegister, string strDiscount, string strTransCode, string strCardNo, string strFolio)
		{
			double amount = Num(InsertYKTTransDiscount_GetDiscountAmountDA(strAcct, strAcctType, strRegister, strDiscount, strTransCode, strFolio));
			// Nothing is posted when the discount comes to zero or less.
			if (amount > 0) PostDiscount(strAcct, strAcctType, strRegister, strFolio, strTransCode, amount, strDiscount, strCardNo);
		}

		/// <summary>Posts the discount on the code's items of a serial list, one line for each account and folio; returns the lines posted.</summary>
		public DataSet InsertTransDiscountBySerialDA(string strTransCode, string strDiscount, string strCardNo, string strSerialList)
		{
			List<object> ps = new List<object>();
			// Groups the selected open items of the code by account, type, registration and folio,
			// with each group's serials joined.
			DataTable groups = Query("SELECT Acct,AcctType,Register,Folio,group_concat(Serial) AS Serials FROM Trans WHERE Settled=0 AND TransCode=" + P(ps, strTransCode)
				+ " AND Serial IN " + In(ps, strSerialList) + " GROUP BY Acct,AcctType,Register,Folio", ps.ToArray()).Tables[0];
			List<string> posted = new List<string>();
			foreach (DataRow g in groups.Rows)
			{
				double amount = Num(InsertYKTTransDiscount_GetAmountBySerialDA(strTransCode, strDiscount, g["Serials"].ToString()));
				if (amount > 0)
					posted.Add(PostDiscount(g["Acct"].ToString(), g["AcctType"].ToString(), g["Register"].ToString(), g["Folio"].ToString(), strTransCode, amount, strDiscount, strCardNo).ToString());
			}
			// The list is cleared so the last query's @p names start again at its first value.
			ps.Clear();
			return Query("SELECT " + TransCols + TransFrom + " WHERE t.Serial IN " + In(ps, string.Join(",", posted.ToArray())), ps.ToArray());
		}

		/// <summary>The receipt's consumption lines as the card service takes them.</summary>
		public DataSet GetTransListByReceiptNoDA(string strReceiptNo)
		{
			// Only lines with a debit, in serial order; Mark is returned as lower-case mark.
			return Query("SELECT MemoDate,Amount,TransCode,Clerk,Meal,Room,Refer,MemoTime,Discount,Comment,AddRmFee,Mark AS mark,IsPackage,PackageSerial FROM Trans" +
				" WHERE ReceiptNo=@p0 AND Debit<>0 ORDER BY Serial", strReceiptNo);
		}

		public void UpdateTransYKTCardNoIfIsYKTDA(string strCardNo, string strReceiptNo, string strBalance, string strSaveAmt, string strTotalComm, string strPoint, string strIsPointCard)
		{
			Exec("UPDATE Receipt SET YKTCardNo=@p0,Balance=@p2,SaveAmt=@p3,TotalComm=@p4,Point=@p5,IsPointCard=@p6 WHERE ReceiptNo=@p1",
				strCardNo, strReceiptNo, strBalance, strSaveAmt, strTotalComm, strPoint, strIsPointCard);
		}

		public void UpDateReceiptYKTCardNoDA(string strReceiptNo, string strYKTCardNo, string strIsGrpCard)
		{
			Exec("UPDATE Receipt SET YKTCardNo=@p1,IsGrpCard=@p2 WHERE ReceiptNo=@p0", strReceiptNo, strYKTCardNo, strIsGrpCard);
		}

		public DataSet GetMemCardInforByInvoiceDA(string strReceiptNo)
		{
			return Query("SELECT ReceiptNo,YKTCardNo,IsGrpCard,Balance,SaveAmt,TotalComm,Point,IsPointCard FROM Receipt WHERE ReceiptNo=@p0", strReceiptNo);
		}

		public DataSet GetYKTTypeByInvoiceDA(string strReceiptNo)
		{
			return Query("SELECT Serial,YKTType,YKTCardNo,Amount FROM Trans WHERE ReceiptNo=@p0 AND YKTType IS NOT NULL ORDER BY Serial", strReceiptNo);
		}

		public string GetCancelReceiptYKTSerialDA(string strReceiptNo, string strCardNo, string strType)
		{
			return Str("SELECT group_concat(Serial) FROM Trans WHERE ReceiptNo=@p0 AND YKTCardNo=@p1 AND YKTType=@p2", strReceiptNo, strCardNo, strType);
		}

		public void CancelYKTTransDA(string strReceiptNo, string strCardNo)
		{
			// Removes every card-tagged line of the receipt and card, whatever its type.
			Exec("DELETE FROM Trans WHERE ReceiptNo=@p0 AND YKTCardNo=@p1 AND YKTType IS NOT NULL", strReceiptNo, strCardNo);
		}

		public void CancelReceiptTransYKTBySerialDA(string strSerial, string strType)
		{
			List<object> ps = new List<object>();
			// Removes the lines of the given card type among the serials.
			Exec("DELETE FROM Trans WHERE YKTType=" + P(ps, strType) + " AND Serial IN " + In(ps, strSerial), ps.ToArray());
		}
		#endregion

		#region messages, borrowings, photos and check-room notices
		public int IfExistGstMessageDA(string strRegister)
		{
			// Unconfirmed messages only.
			return Int("SELECT count(*) FROM HotelMessage WHERE Confirmed=0 AND Register=@p0", strRegister);
		}

		public DataSet GetGstMessageDA(string strRegister)
		{
			return Query("SELECT * FROM HotelMessage WHERE Register=@p0", strRegister);
		}

		public int IfExistGstBorrowDA(string strRegister)
		{
			// Items not yet returned.
			return Int("SELECT count(*) FROM Borrower WHERE Returned=0 AND Register=@p0", strRegister);
		}

		public DataSet GetGstBorrowDA(string strRegister)
		{
			return Query("SELECT * FROM Borrower WHERE Register=@p0", strRegister);
		}

		public void InsertPhotoDA(string strAcct, string strAcctType, string strImgName, byte[] byteImgArray, string strImgSize, string strClerk)
		{
			// One photo per account: the old one is deleted in the same batch.
			Exec("DELETE FROM Photo WHERE Acct=@p0 AND AcctType=@p1;INSERT INTO Photo VALUES (@p0,@p1,@p2,@p3,@p4,@p5)", strAcct, strAcctType, strImgName, byteImgArray, strImgSize, strClerk);
		}

		public DataSet GetPhotoDA(string strAcct, string strAcctType)
		{
			return Query("SELECT * FROM Photo WHERE Acct=@p0 AND AcctType=@p1", strAcct, strAcctType);
		}

		/// <summary>The rooms of a list, each once, that exist and have no check-room notice pending.</summary>
		public string GetSendCheckMsgRoomListDA(string strRoomList)
		{
			List<object> ps = new List<object>();
			// Only rooms present in the Room table, and none with a notice still open (Done=0).
			return Str("SELECT group_concat(Room) FROM Room WHERE Room IN " + In(ps, strRoomList) + " AND Room NOT IN (SELECT Room FROM CheckRoomMsg WHERE Done=0)", ps.ToArray());
		}

		/// <summary>Queues a check-room notice for each room of the list.</summary>
		public void SendCheckRoomMsgDA(string strUserID, string strModule, string strClerk, string strOperation, string strRoomArray, string strSerial, string strDealName)
		{
			// The set drops repeated rooms; the order of the list is not kept.
			foreach (string room in new List<string>(new HashSet<string>(Split(strRoomArray))))
				Exec("INSERT INTO CheckRoomMsg (Room,Operation,Serial,DealName,Clerk,UserID,Module,SendTime) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,datetime('now','localtime'))",
					room, strOperation, strSerial, strDealName, strClerk, strUserID, strModule);
		}

		public void InsertPrnPostTempTableDA(string strTransCode, string strAmount, string strRefer, string strComment, string strClerk, string strUserID,
			string strAcct, string strAcctType, string strRegister, string strIsAR)
		{
			Exec("INSERT INTO PrnPostTemp VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)", strTransCode, strAmount, strRefer, strComment, strClerk, strUserID,
				strAcct, strAcctType, strRegister, strIsAR);
		}
		#endregion

		#region settings, codes, users and special accounts
		public string GetCodeValueFromSystemInforDA(string strCode)
		{
			return Str("SELECT CodeValue FROM SystemInfor WHERE Code=@p0", strCode);
		}

		/// <summary>The value of the setting described so.</summary>
		public string GetValueFromSystemInforDA(string strCode)
		{
			// Looks the setting up by its description rather than its code.
			return Str("SELECT CodeValue FROM SystemInfor WHERE Descp=@p0", strCode);
		}

		public string[] GetTrnCfgCodeBySystemInforDA(string strInfor)
		{
			// The value is split as a comma list of codes.
			return Split(GetValueFromSystemInforDA(strInfor));
		}

		public string GetHotelDateDA()
		{
			// Local time as yyyyMMdd HH:mm:ss on a 24-hour clock.
			return Str("SELECT strftime('%Y%m%d %H:%M:%S','now','localtime')");
		}

		public string GetServerTimeDA()
		{
			return Str("SELECT datetime('now','localtime')");
		}

		/// <summary>The database time as '20080126 06:14:14:14 PM'.</summary>
		public string GetSqlServerTimeDA()
		{
			// Reformats the SQLite time on a 12-hour clock with AM/PM; since datetime('now') has
			// whole seconds, the ff part is always 00.
			return DateTime.Parse(GetServerTimeDA(), CultureInfo.InvariantCulture).ToString("yyyyMMdd hh:mm:ss:ff tt", CultureInfo.InvariantCulture);
		}

		/// <summary>"1" when the hash is the clerk's password hash, else "0".</summary>
		public string IfCorectPassWordDA(string strClerk, string HashPassword)
		{
			// upper() on both sides makes the hash comparison ignore case.
			return Int("SELECT count(*) FROM TableUser WHERE Clerk=@p0 AND upper(Password)=upper(@p1)", strClerk, HashPassword) > 0 ? "1" : "0";
		}

		public DataSet GetTrnGrpListDA()
		{
			return Query("SELECT * FROM TransGrp ORDER BY BillCode");
		}

		public DataSet GetTrnCfgListDA()
		{
			return Query("SELECT * FROM TransCfg ORDER BY TransCode");
		}

		public DataSet GetTrnCfgByTrnGrpDA(string strBillCode)
		{
			return Query("SELECT * FROM TransCfg WHERE TrnGrp=@p0 ORDER BY TransCode", strBillCode);
		}

		/// <summary>The payment codes an account type may settle with.</summary>
		public DataSet GetJiezhangTrnCodeDA(string strType)
		{
			// RunType holds the account types as text, and instr tests whether the type appears in
			// it.
			return Query("SELECT * FROM TransCfg WHERE CfgType=3 AND instr(RunType,@p0)>0 ORDER BY TransCode", strType);
		}

		/// <summary>{Chinese, English description, kind} of a code the account type may use; three "" otherwise.</summary>
		public string[] GetTrnCfgDescpByCodeDA(string strCode, string strRunType)
		{
			// Three "" also when the code exists but the account type may not use it.
			DataTable t = Query("SELECT ChnDescp,EngDescp,CfgType FROM TransCfg WHERE TransCode=@p0 AND instr(RunType,@p1)>0", strCode, strRunType).Tables[0];
			return t.Rows.Count == 0 ? new string[] { "", "", "" } : new string[] { t.Rows[0][0].ToString(), t.Rows[0][1].ToString(), t.Rows[0][2].ToString() };
		}

		/// <summary>{amount converted at the code's rate (RMB to foreign, or back), rate, currency}; three "" for an unknown code.</summary>
		private string[] Exchange(string strTransCode, string strAmount, bool toForeign)
		{
			DataTable t = Query("SELECT Rate,Currency FROM TransCfg WHERE TransCode=@p0", strTransCode).Tables[0];
			if (t.Rows.Count == 0) return new string[] { "", "", "" };
			double rate = Convert.ToDouble(t.Rows[0][0]);
			// toForeign divides by the rate, otherwise it multiplies: at rate 6.5, 650 gives 100
			// and 100 gives 650.
			return new string[] { Money(toForeign ? Num(strAmount) / rate : Num(strAmount) * rate), rate.ToString(CultureInfo.InvariantCulture), t.Rows[0][1].ToString() };
		}

		public string[] GetAmountByForeignDA(string strTransCode, string strAmount, string strRegister)
		{
			// Divides by the code's rate.
			return Exchange(strTransCode, strAmount, true);
		}

		public string[] GetAmountForeignByRmbDA(string strTransCode, string strAmount, string strRegister)
		{
			// Multiplies by the code's rate.
			return Exchange(strTransCode, strAmount, false);
		}

		public DataSet GetTitleFastSearchMenuDA()
		{
			return Query("SELECT * FROM TitleFastSearchMenu");
		}

		public DataSet GetAuthorListDA(string strType)
		{
			return Query("SELECT * FROM AuthorList WHERE Type=@p0", strType);
		}

		public DataSet GetCancelationReasonDA(string strType)
		{
			return Query("SELECT * FROM CancelReason WHERE Type=@p0", strType);
		}

		public DataSet GetSpecialAcctTypeDA()
		{
			return Query("SELECT * FROM SpecialAcctType ORDER BY AcctType");
		}

		private DataRow Special(string strAcct)
		{
			DataTable t = GetSpecialInfoDA(strAcct).Tables[0];
			return t.Rows.Count == 0 ? null : t.Rows[0];
		}

		/// <summary>Cancels an active special account, or resumes a cancelled one: "0"; "1" no such account; "2" it still has an open balance.</summary>
		public string SpecialAcctCancelOrResumeDA(string strAcct, string strClerk, string strModule)
		{
			DataRow a = Special(strAcct);
			if (a == null) return "1";
			// A cancelled account ('X') is resumed as 'I'; any other is cancelled, and no row
			// changed means an open balance, "2".
			if (a["Status"].ToString() == "X")
				Exec("UPDATE Account SET Status='I' WHERE AcctType IN ('2','4') AND Acct=@p0", strAcct);
			else if (SetCancleForSpecialAcctDA(strAcct, strClerk) == 0) return "2";
			return "0";
		}

		/// <summary>Cancels a special account without an open balance (rows changed).</summary>
		public int SetCancleForSpecialAcctDA(string strAcct, string strClerk)
		{
			DataRow a = Special(strAcct);
			// An open balance beyond 0.005 or a missing account changes nothing.
			if (a == null || Math.Abs(Convert.ToDouble(a["Balance"])) > 0.005) return 0;
			return Exec("UPDATE Account SET Status='X' WHERE AcctType IN ('2','4') AND Status<>'X' AND Acct=@p0", strAcct);
		}

		/// <summary>Freezes or thaws a special account: "0", or "1" when there is none.</summary>
		public string SpecialAcctFrozeOrDefrozeDA(string strAcct, string strClerk, string strModule)
		{
			// 1-Frozen flips 0 and 1 in a single update.
			return Exec("UPDATE Account SET Frozen=1-Frozen WHERE AcctType IN ('2','4') AND Acct=@p0", strAcct) == 0 ? "1" : "0";
		}

		/// <summary>Deletes a special account that never had a transaction: "0"; "1" no such account; "2" it has transactions.</summary>
		public string SpecialAcctDeleteDA(string strAcct, string strClerk, string strModule)
		{
			DataRow a = Special(strAcct);
			if (a == null) return "1";
			// Any transaction, settled or not, blocks the delete.
			if (Int("SELECT count(*) FROM Trans WHERE Acct=@p0 AND AcctType=@p1", strAcct, a["AcctType"]) > 0) return "2";
			// The account and its folios are deleted in one batch.
			Exec("DELETE FROM Account WHERE Acct=@p0 AND AcctType=@p1;DELETE FROM Folio WHERE Acct=@p0 AND AcctType=@p1", strAcct, a["AcctType"]);
			return "0";
		}
		#endregion
	}
}
