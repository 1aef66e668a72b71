/*
 * The PROC_ methods that change data each open one DbHelper, check the customer row or their
 * inputs, and return an error RET before reaching Commit when a check fails. STATUS is 0 once
 * Input records a customer and 1 after Issue. PROC_UNLOSS expects 2, query types 11 and 10 list 2
 * and 3, and WriteOff sets 4, which the OUTID checks in Input and PROC_MAKECARD_ALL skip. New card
 * numbers come from NextCardNo inside a key batch, and each balance change adds a REC_CUST_ACC
 * record whose ACCCODE QueryOps later selects on. Every PROC_ method hands its results back
 * through out or ref parameters.
 */
using System;
using System.Collections;
using System.Data;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>
	/// BASE_CUSTOMERS: the card holders, and the card and account business done on them. The
	/// procedures answer RET 100 on success, or another code with the reason in MSG.
	/// </summary>
	public class BASE_CUSTOMERS
	{
		// filler values the BLL passes for a search field left empty
		private const string NOOUTID = "000000000000000000";
		/// <summary>
		/// Find compares each argument with its filler exactly, so any other text, even a shorter
		/// run of zeros, is searched for.
		/// </summary>
		private const string NONAME = "00000000000000000000";
		private const string NOIDCARDNO = "111111111111111111";

		public void Load(BASE_CUSTOMERSInfo info)
		{
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM BASE_CUSTOMERS WHERE CUSTOMERID=@p0", info.CUSTOMERID));
		}

		public void Update(BASE_CUSTOMERSInfo info)
		{
			using (DbHelper db = new DbHelper())
			{
				// InfoMapper.Update writes every property except CUSTOMERID to the row with that
				// CUSTOMERID.
				InfoMapper.Update(db, "BASE_CUSTOMERS", info, "CUSTOMERID");
				db.Commit();
			}
		}

		public void UpdateIFPUSHFARE(string IFPUSHFARE, decimal CUSTOMERID)
		{
			using (DbHelper db = new DbHelper())
			{
				db.Exec("UPDATE BASE_CUSTOMERS SET IFPUSHFARE=@p0 WHERE CUSTOMERID=@p1", IFPUSHFARE, CUSTOMERID);
				db.Commit();
			}
		}

		public DataSet GetByOutIDDS(string OUTID)
		{
			// The newest customer comes first, so Rows[0] is the latest record for this OUTID,
			// closed ones included.
			return DbHelper.Select("SELECT * FROM BASE_CUSTOMERS WHERE OUTID=@p0 ORDER BY CUSTOMERID DESC", OUTID);
		}

		public ArrayList GetByOutID(string OUTID)
		{
			return InfoMapper.ToList(typeof(BASE_CUSTOMERSInfo), GetByOutIDDS(OUTID));
		}

		public DataSet GetByCustDeptDS(string CUSTDEPT)
		{
			return DbHelper.Select("SELECT * FROM BASE_CUSTOMERS WHERE CUSTDEPT=@p0 ORDER BY CUSTOMERID", CUSTDEPT);
		}

		#region 查询客户
		public void PROC_GETCUSTINFODS(string OUTID, string NAME, string IDCARDNO, ref DataSet ds)
		{
			ds = Find(false, OUTID, NAME, IDCARDNO);
		}

		public void PROC_GETCUSTINFO_darkDS(string OUTID, string NAME, string IDCARDNO, ref DataSet ds)
		{
			ds = Find(true, OUTID, NAME, IDCARDNO);
		}

		public void PROC_GETCUSTINFO_dark(string OUTID, string NAME, string IDCARDNO, ref ArrayList al)
		{
			// Results are appended to the list the caller passes in, so that list must not be null
			// and it keeps any earlier entries.
			al.AddRange(InfoMapper.ToList(typeof(BASE_CUSTOMERSInfo), Find(true, OUTID, NAME, IDCARDNO)));
		}

		/// <summary>Customers matching every field given (a filler value means "any"); dark matches parts.</summary>
		private static DataSet Find(bool dark, string OUTID, string NAME, string IDCARDNO)
		{
			// Starting with 1=1 lets each condition begin with AND whether or not one came before.
			// All three values are passed as @p0 to @p2 every time, so the marker numbers stay
			// fixed when a condition is left out. In dark mode a NAME of 'an' matches every name
			// containing 'an', with || joining the wildcards to the value.
			string where = "1=1";
			if (OUTID != NOOUTID) where += dark ? " AND OUTID LIKE '%' || @p0 || '%'" : " AND OUTID=@p0";
			if (NAME != NONAME) where += dark ? " AND NAME LIKE '%' || @p1 || '%'" : " AND NAME=@p1";
			if (IDCARDNO != NOIDCARDNO) where += dark ? " AND IDCARDNO LIKE '%' || @p2 || '%'" : " AND IDCARDNO=@p2";
			return DbHelper.Select("SELECT * FROM BASE_CUSTOMERS WHERE " + where + " ORDER BY CUSTOMERID", OUTID, NAME, IDCARDNO);
		}
		#endregion

		#region 发卡
		/// <summary>Records a card holder (status 0) with a card number of the key batch and a password.</summary>
		public void PROC_INPUTDATA(string NAME, string JPDM, string OUTID, decimal SEX, decimal MEDICALTYPE, string COUNTRY, string NATION,
			decimal CARDTYPE, decimal CARDSFID, decimal CARDFUNC, string IDCARDNO, string BANKCARDNO, string CUSTDEPT, string OPENDT,
			string NOUSEDT, string EMPCODE, decimal SERVERID, string SCARDSNR, decimal BATNUM,
			out decimal CUSTOMERID, out decimal CARDNO, out string PWD, out string MSG, out decimal RET)
		{
			using (DbHelper db = new DbHelper())
			{
				CUSTOMERID = Input(db, NAME, JPDM, OUTID, SEX, MEDICALTYPE, COUNTRY, NATION, CARDTYPE, CARDSFID, CARDFUNC, IDCARDNO,
					BANKCARDNO, CUSTDEPT, OPENDT, NOUSEDT, EMPCODE, SERVERID, SCARDSNR, BATNUM, out CARDNO, out PWD, out MSG, out RET);
				// Input returns before writing anything when the OUTID is taken, so on that path
				// nothing is inserted and Commit is skipped.
				if (RET != 100) return;
				db.Commit();
			}
		}

		/// <summary>Records a card holder and issues the card at once.</summary>
		public void PROC_MAKECARD_NEW(string NAME, string JPDM, string OUTID, decimal SEX, decimal MEDICALTYPE, string COUNTRY, string NATION,
			decimal CARDTYPE, decimal CARDSFID, decimal CARDFUNC, string IDCARDNO, string BANKCARDNO, string CUSTDEPT, string OPENDT,
			string NOUSEDT, string EMPCODE, decimal SERVERID, string SCARDSNR, decimal BATNUM, decimal TERMID, decimal RESTORE,
			out string PWD, out string MSG, out decimal RET, out decimal CUSTOMERID, out decimal CARDNO)
		{
			using (DbHelper db = new DbHelper())
			{
				CUSTOMERID = Input(db, NAME, JPDM, OUTID, SEX, MEDICALTYPE, COUNTRY, NATION, CARDTYPE, CARDSFID, CARDFUNC, IDCARDNO,
					BANKCARDNO, CUSTDEPT, OPENDT, NOUSEDT, EMPCODE, SERVERID, SCARDSNR, BATNUM, out CARDNO, out PWD, out MSG, out RET);
				if (RET != 100) return;
				// A first card gets CARDSN 1, and 0 for the old card number and the prior balance;
				// 401, 309 and 301 go in as ACCCODE, COSTCODE and FEECODE.
				Issue(db, CUSTOMERID, CARDNO, 1, Now(), EMPCODE, TERMID, RESTORE, "401", "309", "301", 0, 0);
				db.Commit();
				// RET keeps the 100 set by Input; only the message is replaced.
				MSG = "发卡成功";
			}
		}

		/// <summary>
		/// Issues the card of a recorded customer found by OUTID (OPTYPE 0), or changes the card of a
		/// customer in normal use for a new one (OPTYPE 1, the old card goes on the black list); the
		/// balances and the operation count carry onto the card, ODDFARE is frozen for later.
		/// </summary>
		public void PROC_MAKECARD_ALL(string OUTID, string EMPCODE, string OPENDT, string SCARDSNR, decimal OPTYPE, decimal SUMFARE,
			decimal SUMCONSUMEFARE, decimal SUMADDFARE, decimal OPCOUNT, decimal TERMID, decimal YFJE, string IFPUSHFARE, decimal ODDFARE,
			decimal SUBODDFARE, decimal RESTORE, out string PWD, out string MSG, out decimal RET, out decimal CUSTOMERID, out decimal CARDNO)
		{
			// The out values are assigned first because every early return must leave them set; a
			// failed call reports an empty password, customer 0 and card 0.
			PWD = "";
			CUSTOMERID = 0;
			CARDNO = 0;
			// Any OPTYPE other than 1, not only 0, takes the issue path.
			bool change = OPTYPE == 1;
			using (DbHelper db = new DbHelper())
			{
				// Closed customers (STATUS 4) are skipped, and the highest CUSTOMERID wins when
				// several rows share the OUTID.
				DataSet ds = db.Query("SELECT * FROM BASE_CUSTOMERS WHERE OUTID=@p0 AND STATUS<>4 ORDER BY CUSTOMERID DESC", OUTID);
				if (ds.Tables[0].Rows.Count == 0)
				{
					MSG = "客户不存在";
					RET = 101;
					return;
				}
				DataRow c = ds.Tables[0].Rows[0];
				// An issue needs STATUS 0, as Input leaves it, and a change needs 1, as Issue
				// leaves it; anything else gives RET 102.
				if (Convert.ToDecimal(c["STATUS"]) != (change ? 1 : 0))
				{
					MSG = change ? "卡状态不正常，不能换卡" : "该客户已发卡";
					RET = 102;
					return;
				}
				CUSTOMERID = Convert.ToDecimal(c["CUSTOMERID"]);
				CARDNO = Convert.ToDecimal(c["CARDNO"]);
				decimal oldCard = CARDNO;
				string now = Now();
				if (change)
				{
					// The new card stays in the old card's key batch: card 196613 is 3 * 65536 +
					// 5, so the next free number of batch 3 is drawn.
					CARDNO = NextCardNo(db, Math.Floor(oldCard / 65536));
					// The old card's REC_BLLT row gets the current time as LOSSDT; oldCard is
					// passed first for @p0 and now second for @p1.
					db.Exec("UPDATE REC_BLLT SET LOSSDT=@p1 WHERE CARDNO=@p0", oldCard, now);
				}
				// SUMFARE and ODDFARE both take the SUMFARE argument (@p1 appears twice), while
				// the ODDFARE argument is added onto FREEZEFARE.
				db.Exec("UPDATE BASE_CUSTOMERS SET SUMFARE=@p1, ODDFARE=@p1, OPCOUNT=@p2, IFPUSHFARE=@p3, FREEZEFARE=FREEZEFARE+@p4, CARDSNR=@p5,"
					+ " OPENDT=@p6 WHERE CUSTOMERID=@p0", CUSTOMERID, SUMFARE, OPCOUNT, IFPUSHFARE, ODDFARE, SCARDSNR, DbHelper.Day(OPENDT));
				// c was read before the update above, so Issue receives the ODDFARE stored before
				// this call. The card serial is the stored CARDSN plus 1, and the codes and the
				// old card number depend on change.
				Issue(db, CUSTOMERID, CARDNO, Convert.ToDecimal(c["CARDSN"]) + 1, now, EMPCODE, TERMID, RESTORE,
					change ? "405" : "401", change ? "310" : "309", change ? "302" : "301", change ? oldCard : 0, Convert.ToDecimal(c["ODDFARE"]));
				db.Commit();
				// The password is the one already stored for the customer, so issuing or changing
				// the card keeps it.
				PWD = c["PWD"].ToString();
				MSG = change ? "换卡成功" : "发卡成功";
				RET = 100;
			}
		}

		private static decimal Input(DbHelper db, string NAME, string JPDM, string OUTID, decimal SEX, decimal MEDICALTYPE, string COUNTRY,
			string NATION, decimal CARDTYPE, decimal CARDSFID, decimal CARDFUNC, string IDCARDNO, string BANKCARDNO, string CUSTDEPT,
			string OPENDT, string NOUSEDT, string EMPCODE, decimal SERVERID, string SCARDSNR, decimal BATNUM,
			out decimal CARDNO, out string PWD, out string MSG, out decimal RET)
		{
			CARDNO = 0;
			PWD = "";
			// Only customers that are not closed (STATUS 4) count as holding the OUTID; a failure
			// returns 0 as the customer id, with CARDNO 0 and an empty password.
			if (db.Number("SELECT COUNT(*) FROM BASE_CUSTOMERS WHERE OUTID=@p0 AND STATUS<>4", OUTID) > 0)
			{
				MSG = "证件号已存在";
				RET = 101;
				return 0;
			}
			CARDNO = NextCardNo(db, BATNUM);
			// Next(1000000) gives 0 to 999999, padded to six digits, so 4217 becomes "004217".
			PWD = new Random().Next(1000000).ToString("000000");
			// The new row starts at STATUS 0; OPENDT and NOUSEDT go through DbHelper.Day before
			// binding.
			db.Exec("INSERT INTO BASE_CUSTOMERS (NAME, JPDM, OUTID, SEX, MEDICALTYPE, COUNTRY, NATION, CARDTYPE, CARDSFID, CARDFUNC, IDCARDNO,"
				+ " BANKCARDNO, CUSTDEPT, OPENDT, NOUSEDT, EMPCODE, SERVERID, CARDSNR, CARDNO, PWD, STATUS)"
				+ " VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,0)",
				NAME, JPDM, OUTID, SEX, MEDICALTYPE, COUNTRY, NATION, CARDTYPE, CARDSFID, CARDFUNC, IDCARDNO, BANKCARDNO, CUSTDEPT,
				DbHelper.Day(OPENDT), DbHelper.Day(NOUSEDT), EMPCODE, SERVERID, SCARDSNR, CARDNO, PWD);
			MSG = "录入成功";
			RET = 100;
			// LastId is read on the same DbHelper straight after the insert, and the callers use
			// it as CUSTOMERID.
			return db.LastId();
		}

		/// <summary>The next card number of a key batch: BATNUM * 65536 plus one more than the highest in use.</summary>
		private static decimal NextCardNo(DbHelper db, decimal BATNUM)
		{
			// Numbers from both BASE_CUSTOMERS and REC_BLLT count, so a number held only by a
			// REC_BLLT row is not handed out again. Both bounds are exclusive, so batch 2 searches
			// 131072 < n < 196608.
			decimal max = db.Number("SELECT MAX(n) FROM (SELECT CARDNO AS n FROM BASE_CUSTOMERS UNION ALL SELECT CARDNO FROM REC_BLLT)"
				+ " WHERE n>@p0 AND n<@p1", BATNUM * 65536, (BATNUM + 1) * 65536);
			// A result of 0 is taken as an empty batch: batch 2 then starts at 131073, and with
			// 131080 the highest in use it gives 131081.
			return max == 0 ? BATNUM * 65536 + 1 : max + 1;
		}

		/// <summary>
		/// Puts a card in use for a customer: status 1, a card-make and a black-list row, an account
		/// record carrying the card cost and base fee of the customer's card type, and those cash fees.
		/// </summary>
		private static void Issue(DbHelper db, decimal CUSTOMERID, decimal CARDNO, decimal CARDSN, string OPDT, string EMPCODE, decimal TERMID,
			decimal RESTORE, string ACCCODE, string COSTCODE, string FEECODE, decimal OLDCARDNO, decimal ODDFAREPRE)
		{
			// STATUS 1 set here is what PROC_CHGACC and a card change in PROC_MAKECARD_ALL
			// require.
			db.Exec("UPDATE BASE_CUSTOMERS SET CARDNO=@p1, CARDSN=@p2, STATUS=1, RESTORE=@p3 WHERE CUSTOMERID=@p0", CUSTOMERID, CARDNO, CARDSN, RESTORE);
			// CFLG starts at 0; WriteOff later sets it to 1 on all of the customer's make rows.
			db.Exec("INSERT INTO REC_CARD_MAKE (CUSTOMERID, CARDNO, CARDSN, CFLG, OPDT, EMPCODE) VALUES (@p0,@p1,@p2,0,@p3,@p4)",
				CUSTOMERID, CARDNO, CARDSN, OPDT, EMPCODE);
			// INSERT OR REPLACE swaps out an existing row that clashes on a unique key instead of
			// failing. LOSSDT starts at 1900-01-01 and is set to a real time when the card is
			// changed or written off.
			db.Exec("INSERT OR REPLACE INTO REC_BLLT (CARDNO, CUSTOMERID, LOSSDT, OPDT) VALUES (@p0,@p1,'1900-01-01',@p2)", CARDNO, CUSTOMERID, OPDT);
			const string type = " FROM BASE_CARDTYPE t JOIN BASE_CUSTOMERS c ON c.CARDTYPE=t.CARDTYPE WHERE c.CUSTOMERID=@p0";
			decimal cost = db.Number("SELECT t.CARDCOST" + type, CUSTOMERID);
			// PROC_UNLOSS passes a null FEECODE, so no base fee is read, 0 is passed as the fee,
			// and no second cash row is added.
			decimal fee = FEECODE == null ? 0 : db.Number("SELECT t.BASEFEE" + type, CUSTOMERID);
			// The value Write returns is handed to each REC_CASH_ACC.Add call, so the cash rows
			// are written after the account record and carry its value.
			decimal recfc = REC_CUST_ACC.Write(db, CUSTOMERID, ACCCODE, cost, fee, ODDFAREPRE, OLDCARDNO, "", TERMID, EMPCODE, RESTORE, OPDT);
			REC_CASH_ACC.Add(db, recfc, COSTCODE, cost, EMPCODE, OPDT);
			if (FEECODE != null) REC_CASH_ACC.Add(db, recfc, FEECODE, fee, EMPCODE, OPDT);
		}
		#endregion

		#region 挂失卡换新卡
		/// <summary>
		/// Gives a lost card's customer a new card of the same key batch (account number + 1) and
		/// back to status 1; the old card stays on the black list and ODDFARE moves to FREEZEFARE until
		/// PROC_ADDFREEZEFARE adds it to the new card.
		/// </summary>
		public void PROC_UNLOSS(string OUTID, string EMPCODE, string OPDT, decimal CUSTOMERID, decimal OLDCARDNO, decimal ODDFARE, decimal CARDSN,
			ref string IFPUSHFARE, decimal SUBODDFARE, int OPCOUNT, decimal RESTORE, decimal SYSTEMID, out decimal CARDNO, out string MSG,
			out decimal RET, int TERMID)
		{
			CARDNO = 0;
			using (DbHelper db = new DbHelper())
			{
				// Before anything is written, CUSTOMERID and OUTID must both match, STATUS must be
				// 2, and the stored CARDNO must equal OLDCARDNO.
				DataSet ds = db.Query("SELECT * FROM BASE_CUSTOMERS WHERE CUSTOMERID=@p0 AND OUTID=@p1", CUSTOMERID, OUTID);
				if (ds.Tables[0].Rows.Count == 0)
				{
					MSG = "客户不存在";
					RET = 101;
					return;
				}
				DataRow c = ds.Tables[0].Rows[0];
				if (Convert.ToDecimal(c["STATUS"]) != 2)
				{
					MSG = "该卡未挂失";
					RET = 102;
					return;
				}
				if (Convert.ToDecimal(c["CARDNO"]) != OLDCARDNO)
				{
					MSG = "原卡号不符";
					RET = 103;
					return;
				}
				CARDNO = NextCardNo(db, Math.Floor(OLDCARDNO / 65536));
				string opdt = DbHelper.Time(OPDT);
				// This works on the passed ODDFARE, not the stored one: SUMFARE 100 and ODDFARE 80
				// with 80 passed become 20 and 0, and FREEZEFARE grows by 80.
				db.Exec("UPDATE BASE_CUSTOMERS SET SUMFARE=SUMFARE-@p1, ODDFARE=ODDFARE-@p1, FREEZEFARE=FREEZEFARE+@p1, OPCOUNT=@p2 WHERE CUSTOMERID=@p0",
					CUSTOMERID, ODDFARE, OPCOUNT);
				// Codes 404 and 303 with a null FEECODE charge the card cost but no base fee; the
				// card serial is the stored CARDSN plus 1.
				Issue(db, CUSTOMERID, CARDNO, Convert.ToDecimal(c["CARDSN"]) + 1, opdt, EMPCODE, TERMID, RESTORE, "404", "303", null, OLDCARDNO, ODDFARE);
				db.Commit();
				// IFPUSHFARE comes from the row read before the updates.
				IFPUSHFARE = c["IFPUSHFARE"].ToString();
				MSG = "解挂成功";
				RET = 100;
			}
		}

		/// <summary>Adds the frozen balance of a customer to the card (RET 102 when there is none).</summary>
		public void PROC_ADDFREEZEFARE(decimal CUSTOMERID, decimal SUMFARE, decimal ODDFARE, decimal RESTORE, out string MSG, out decimal RET,
			out decimal CARDSN, out decimal ADDFARE)
		{
			CARDSN = 0;
			ADDFARE = 0;
			using (DbHelper db = new DbHelper())
			{
				DataRow c = Row(db, CUSTOMERID);
				if (c == null)
				{
					MSG = "客户不存在";
					RET = 101;
					return;
				}
				CARDSN = Convert.ToDecimal(c["CARDSN"]);
				ADDFARE = Convert.ToDecimal(c["FREEZEFARE"]);
				// A zero or negative FREEZEFARE ends here with RET 102 and ADDFARE reported as 0.
				if (ADDFARE <= 0)
				{
					ADDFARE = 0;
					MSG = "没有冻结资金";
					RET = 102;
					return;
				}
				// The new balances start from the SUMFARE and ODDFARE passed in, not the stored
				// ones: ODDFARE 0 passed with 80 frozen stores 80.
				db.Exec("UPDATE BASE_CUSTOMERS SET SUMFARE=@p1, ODDFARE=@p2, FREEZEFARE=0, RESTORE=@p3 WHERE CUSTOMERID=@p0",
					CUSTOMERID, SUMFARE + ADDFARE, ODDFARE + ADDFARE, RESTORE);
				// Code 104 is the one QueryOps type 9 lists, written with terminal 0 and a null
				// operator.
				REC_CUST_ACC.Write(db, CUSTOMERID, "104", ADDFARE, 0, ODDFARE, 0, "冻结资金转入", 0, null, RESTORE, Now());
				db.Commit();
				MSG = "补助发放成功";
				RET = 100;
			}
		}
		#endregion

		#region 收付款、冲正、销户、修改
		/// <summary>Takes money onto (DIR 1) or pays it out of (DIR 2) the account of a customer in normal use.</summary>
		public void PROC_CHGACC(string EMPCODE, string OPDT, decimal CUSTOMERID, decimal OPFARE, decimal DIR, decimal SUMFARE, decimal ODDFARE,
			decimal OPCOUNT, decimal CARDSN, decimal TERMID, decimal RESTORE, ref string MSG, ref decimal RET)
		{
			using (DbHelper db = new DbHelper())
			{
				DataRow c = Row(db, CUSTOMERID);
				// A missing customer gives RET 101 and any STATUS other than 1 gives 102; both are
				// checked before DIR.
				if (c == null || Convert.ToDecimal(c["STATUS"]) != 1)
				{
					MSG = c == null ? "客户不存在" : "卡状态不正常";
					RET = c == null ? 101 : 102;
					return;
				}
				if (DIR != 1 && DIR != 2)
				{
					MSG = "收付方向错误";
					RET = 104;
					return;
				}
				decimal odd = Convert.ToDecimal(c["ODDFARE"]);
				// The amount is signed by DIR and tested against the stored balance: ODDFARE 20
				// with DIR 2 and OPFARE 30 gives -10 and RET 103, while DIR 1 gives 50.
				decimal fare = DIR == 1 ? OPFARE : -OPFARE;
				if (odd + fare < 0)
				{
					MSG = "余额不足";
					RET = 103;
					return;
				}
				// SUMFARE and ODDFARE become the stored values plus the signed amount, while
				// OPCOUNT becomes the passed count plus 1.
				db.Exec("UPDATE BASE_CUSTOMERS SET SUMFARE=@p1, ODDFARE=@p2, OPCOUNT=@p3, RESTORE=@p4 WHERE CUSTOMERID=@p0",
					CUSTOMERID, Convert.ToDecimal(c["SUMFARE"]) + fare, odd + fare, OPCOUNT + 1, RESTORE);
				// OPFARE is recorded unsigned; the direction lives in the code, 101 or 102, which
				// QueryOps types 2 and 3 select.
				REC_CUST_ACC.Write(db, CUSTOMERID, DIR == 1 ? "101" : "102", OPFARE, 0, odd, 0, DIR == 1 ? "收款" : "付款", TERMID, EMPCODE, RESTORE, DbHelper.Time(OPDT));
				db.Commit();
				MSG = DIR == 1 ? "收款成功" : "付款成功";
				RET = 100;
			}
		}

		/// <summary>
		/// Corrects the consumption record with operation count RECOPCOUNT from OLDOPFARE to
		/// NEWOPFARE; the difference goes back onto the account as a 220 record.
		/// </summary>
		public void PROC_CORRECT(string EMPCODE, string CONSUMEDT, decimal CUSTOMERID, decimal OLDOPFARE, decimal NEWOPFARE, decimal RECOPCOUNT,
			decimal OLDOPCOUNT, decimal OPCOUNT, decimal CARDSN, decimal TERMID, decimal RESTORE, ref decimal CORRECTFC, ref string MSG, ref decimal RET)
		{
			using (DbHelper db = new DbHelper())
			{
				DataRow c = Row(db, CUSTOMERID);
				if (c == null)
				{
					MSG = "客户不存在";
					RET = 101;
					return;
				}
				// ACCCODE is compared as text, so with three-digit codes BETWEEN '210' AND '215'
				// covers 210 to 215.
				if (db.Number("SELECT COUNT(*) FROM REC_CUST_ACC WHERE CUSTOMERID=@p0 AND OPCOUNT=@p1 AND ACCCODE BETWEEN '210' AND '215'", CUSTOMERID, RECOPCOUNT) == 0)
				{
					MSG = "原消费记录不存在";
					RET = 102;
					return;
				}
				string now = Now();
				// A positive difference goes back onto the account: OLDOPFARE 12 and NEWOPFARE 10
				// give +2, so ODDFARE 30 becomes 32; a higher new amount takes money off.
				decimal diff = OLDOPFARE - NEWOPFARE;
				decimal odd = Convert.ToDecimal(c["ODDFARE"]);
				db.Exec("INSERT INTO REC_CORRECT (CUSTOMERID, CONSUMEDT, OLDOPFARE, NEWOPFARE, RECOPCOUNT, OLDOPCOUNT, OPCOUNT, CARDSN, TERMID, EMPCODE, OPDT)"
					+ " VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
					CUSTOMERID, DbHelper.Time(CONSUMEDT), OLDOPFARE, NEWOPFARE, RECOPCOUNT, OLDOPCOUNT, OPCOUNT, CARDSN, TERMID, EMPCODE, now);
				// LastId is read straight after the REC_CORRECT insert, before any other statement
				// runs on db.
				CORRECTFC = db.LastId();
				// ODDFARE is set to the stored balance plus the difference, SUMFARE is raised by
				// the difference in place, and OPCOUNT takes the passed count.
				db.Exec("UPDATE BASE_CUSTOMERS SET SUMFARE=SUMFARE+@p1, ODDFARE=@p2, OPCOUNT=@p3 WHERE CUSTOMERID=@p0", CUSTOMERID, diff, odd + diff, OPCOUNT);
				// Code 220 is the one QueryOps type 4 lists.
				REC_CUST_ACC.Write(db, CUSTOMERID, "220", diff, 0, odd, 0, "冲正", TERMID, EMPCODE, RESTORE, now);
				db.Commit();
				MSG = "冲正成功";
				RET = 100;
			}
		}

		public void PROC_WRITEOFFCUSTOMERS(string EMPCODE, string OPDT, decimal CUSTOMERID, decimal CARDNO, decimal SUMFARE, decimal ODDFARE,
			decimal OPCOUNT, decimal CARDSN, decimal TERMID, decimal RESTORE, ref decimal BACKFARE, ref string MSG, ref decimal RET)
		{
			WriteOff(true, EMPCODE, OPDT, CUSTOMERID, CARDNO, ODDFARE, TERMID, RESTORE, ref BACKFARE, ref MSG, ref RET);
		}

		public void PROC_WRITEOFFCUSTOMERS_NOCARD(string EMPCODE, string OPDT, decimal CUSTOMERID, decimal CARDNO, decimal SUMFARE, decimal ODDFARE,
			decimal OPCOUNT, decimal CARDSN, decimal TERMID, decimal RESTORE, ref decimal BACKFARE, ref string MSG, ref decimal RET)
		{
			WriteOff(false, EMPCODE, OPDT, CUSTOMERID, CARDNO, ODDFARE, TERMID, RESTORE, ref BACKFARE, ref MSG, ref RET);
		}

		/// <summary>
		/// Closes a customer (status 4): the balance read from the card (with the card) or the one
		/// kept here (without it), plus the frozen balance, is paid back as BACKFARE; the card goes on
		/// the black list and its make records get flag 1.
		/// </summary>
		private static void WriteOff(bool withCard, string EMPCODE, string OPDT, decimal CUSTOMERID, decimal CARDNO, decimal ODDFARE, decimal TERMID,
			decimal RESTORE, ref decimal BACKFARE, ref string MSG, ref decimal RET)
		{
			using (DbHelper db = new DbHelper())
			{
				DataRow c = Row(db, CUSTOMERID);
				// A missing customer gives RET 101, and one already at STATUS 4 gives 102.
				if (c == null || Convert.ToDecimal(c["STATUS"]) == 4)
				{
					MSG = c == null ? "客户不存在" : "该客户已销户";
					RET = c == null ? 101 : 102;
					return;
				}
				if (withCard && Convert.ToDecimal(c["CARDNO"]) != CARDNO)
				{
					MSG = "卡号不符";
					RET = 103;
					return;
				}
				decimal odd = Convert.ToDecimal(c["ODDFARE"]);
				// The frozen money is always added: a card balance of 40 with FREEZEFARE 15
				// refunds 55.
				BACKFARE = (withCard ? ODDFARE : odd) + Convert.ToDecimal(c["FREEZEFARE"]);
				string opdt = DbHelper.Time(OPDT);
				db.Exec("UPDATE BASE_CUSTOMERS SET STATUS=4, SUMFARE=0, ODDFARE=0, FREEZEFARE=0 WHERE CUSTOMERID=@p0", CUSTOMERID);
				// LOSSDT is set on the REC_BLLT row of the stored card number, not of the CARDNO
				// argument, which the no-card path never checks.
				db.Exec("UPDATE REC_BLLT SET LOSSDT=@p1 WHERE CARDNO=@p0", c["CARDNO"], opdt);
				db.Exec("UPDATE REC_CARD_MAKE SET CFLG=1 WHERE CUSTOMERID=@p0", CUSTOMERID);
				// Code 402 carries BACKFARE as the amount, together with the stored ODDFARE.
				REC_CUST_ACC.Write(db, CUSTOMERID, "402", BACKFARE, 0, odd, 0, withCard ? "销户" : "无卡销户", TERMID, EMPCODE, RESTORE, opdt);
				db.Commit();
				MSG = "销户成功";
				RET = 100;
			}
		}

		public void PROC_UPDATECUSTINFO(string NAME, string JPDM, string OUTID, decimal SEX, decimal MEDICALTYPE, string COUNTRY, string NATION,
			decimal CARDTYPE, decimal CARDSFID, decimal CARDFUNC, string IDCARDNO, string BANKCARDNO, string CUSTDEPT, decimal RESTORE,
			decimal CUSTOMERID, int CERTIFICATEID, int ISBIGFARECARD, int REGSTARTYEAR, ref decimal CARDNO, ref string MSG, ref decimal RET)
		{
			using (DbHelper db = new DbHelper())
			{
				// The values bind by position, so CUSTOMERID is @p14 and CERTIFICATEID,
				// ISBIGFARECARD and REGSTARTYEAR follow as @p15 to @p17; the affected row count
				// decides whether the customer exists.
				int n = db.Exec("UPDATE BASE_CUSTOMERS SET NAME=@p0, JPDM=@p1, OUTID=@p2, SEX=@p3, MEDICALTYPE=@p4, COUNTRY=@p5, NATION=@p6,"
					+ " CARDTYPE=@p7, CARDSFID=@p8, CARDFUNC=@p9, IDCARDNO=@p10, BANKCARDNO=@p11, CUSTDEPT=@p12, RESTORE=@p13, CERTIFICATEID=@p15,"
					+ " ISBIGFARECARD=@p16, REGSTARTYEAR=@p17 WHERE CUSTOMERID=@p14", NAME, JPDM, OUTID, SEX, MEDICALTYPE, COUNTRY, NATION,
					CARDTYPE, CARDSFID, CARDFUNC, IDCARDNO, BANKCARDNO, CUSTDEPT, RESTORE, CUSTOMERID, CERTIFICATEID, ISBIGFARECARD, REGSTARTYEAR);
				if (n == 0)
				{
					MSG = "客户不存在";
					RET = 101;
					return;
				}
				// The row is read after a matching update, so it is present here and holds the new
				// data.
				DataRow c = Row(db, CUSTOMERID);
				CARDNO = Convert.ToDecimal(c["CARDNO"]);
				// A 409 record carries no amount, only the current balance and card number, so
				// data changes show up in QueryOps type 8.
				REC_CUST_ACC.Write(db, CUSTOMERID, "409", 0, 0, Convert.ToDecimal(c["ODDFARE"]), CARDNO, "修改资料", 0, null, RESTORE, Now());
				db.Commit();
				MSG = "修改成功";
				RET = 100;
			}
		}
		#endregion

		#region 业务查询
		/// <summary>The business of the customers of a customer department (and below) in a date range.</summary>
		public void PROC_QUERYALL(string DEPTCODE, string SDATE, string EDATE, int TYPE, ref DataSet ds)
		{
			// A null EMPCODE drops the operator filter, so the records of every operator are
			// included.
			ds = QueryOps(TYPE, null, DEPTCODE, SDATE, EDATE);
		}

		/// <summary>
		/// Business records of one query type, optionally of one operator and of one customer
		/// department: 1 new cards, 2 deposits, 3 withdrawals, 4 corrections, 5 new cards for lost
		/// ones, 6 losses, 7 card changes, 8 data changes, 9 subsidies; 10 frozen and 11 lost customers.
		/// </summary>
		internal static DataSet QueryOps(int TYPE, string EMPCODE, string CUSTDEPT, string SDATE, string EDATE)
		{
			string cols, code;
			switch (TYPE)
			{
				// Each type picks its column list and its ACCCODE; the aliases rename result
				// columns, so RECFC appears as CARDFC here.
				case 1: code = "401"; cols = "c.NAME, c.OUTID, a.CARDNO, a.OPDT, a.CARDSN, a.EMPCODE, a.RECFC AS CARDFC, a.OPFARE AS NEWMN, e.EMPNAME, a.MNGFARE AS OPFARE"; break;
				case 2: code = "101"; cols = "a.CUSTOMERID, a.OPFARE, a.ODDFARE, a.TERMID, a.EMPCODE, a.RECFC, a.OPDT, e.EMPNAME"; break;
				case 3: code = "102"; cols = "c.NAME, c.OUTID, a.OPFARE, a.ODDFARE, a.TERMID, a.EMPCODE, a.RECFC, a.OPDT, e.EMPNAME"; break;
				case 4: code = "220"; cols = "c.NAME, c.OUTID, a.OPFARE AS CORRECTFARE, a.EMPCODE, a.OPDT, e.EMPNAME"; break;
				case 5: case 6: code = TYPE == 5 ? "404" : "403"; cols = "c.NAME, c.OUTID, a.CARDNO, a.ODDFARE, a.OPDT, a.EMPCODE, a.RECFC, e.EMPNAME, a.MNGFARE AS OPFARE"; break;
				case 7: case 8: code = TYPE == 7 ? "405" : "409"; cols = "c.NAME, c.OUTID, a.CARDNO, a.OLDCARDNO, a.ODDFAREPRE, a.EMPCODE, a.OPDT, a.CARDSN, a.RECFC,"
					+ " a.OPFARE AS RENEWMN, e.EMPNAME, a.MNGFARE AS OPFARE"; break;
				case 9: code = "104"; cols = "c.NAME, c.OUTID, a.OPFARE, a.OPDT, a.SUMFARE, a.EMPCODE"; break;
				// Types 10 and 11 read BASE_CUSTOMERS alone, by STATUS 3 and 2, without the date
				// range.
				case 10: case 11:
					return DbHelper.Select("SELECT c.NAME, c.STATUS, c.OUTID, c.SEX FROM BASE_CUSTOMERS c WHERE c.STATUS=@p0"
						+ " AND (@p1 IS NULL OR c.EMPCODE=@p1) AND (@p2 IS NULL OR c.CUSTDEPT LIKE @p2 || '%') ORDER BY c.CUSTOMERID",
						TYPE == 10 ? 3 : 2, EMPCODE, CUSTDEPT);
				// An unlisted TYPE filters on ACCCODE '' and returns NAME only.
				default: code = ""; cols = "c.NAME"; break;
			}
			// A null EMPCODE or CUSTDEPT makes its IS NULL test true and drops that filter.
			// CUSTDEPT matches as a prefix, so '0302' takes in every department code starting with
			// 0302. OPDT must be at or after Day(SDATE) and before DayAfter(EDATE), and the LEFT
			// JOIN keeps records with no matching employee, whose EMPNAME is then NULL.
			return DbHelper.Select("SELECT " + cols + " FROM REC_CUST_ACC a JOIN BASE_CUSTOMERS c ON c.CUSTOMERID=a.CUSTOMERID"
				+ " LEFT JOIN BASE_EMP e ON e.EMPCODE=a.EMPCODE WHERE a.ACCCODE=@p0 AND a.OPDT>=@p1 AND a.OPDT<@p2"
				+ " AND (@p3 IS NULL OR a.EMPCODE=@p3) AND (@p4 IS NULL OR c.CUSTDEPT LIKE @p4 || '%') ORDER BY a.RECFC",
				code, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE), EMPCODE, CUSTDEPT);
		}
		#endregion

		/// <summary>
		/// Null when no row has this CUSTOMERID.
		/// </summary>
		private static DataRow Row(DbHelper db, decimal CUSTOMERID)
		{
			DataSet ds = db.Query("SELECT * FROM BASE_CUSTOMERS WHERE CUSTOMERID=@p0", CUSTOMERID);
			return ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0];
		}

		private static string Now()
		{
			// Local server time as text; it serves as the operation time where a method takes
			// none.
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}
}
