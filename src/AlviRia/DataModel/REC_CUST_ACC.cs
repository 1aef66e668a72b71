using System;
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>
	/// REC_CUST_ACC: the account records of the customers (see schema.sql for the account codes),
	/// and the consumption analyses made from them.
	/// </summary>
	public class REC_CUST_ACC
	{
		// consumption records of customers of a customer department (and below) in a date range
		private const string Consumption = " FROM REC_CUST_ACC a JOIN BASE_CUSTOMERS c ON c.CUSTOMERID=a.CUSTOMERID"
			+ " WHERE c.CUSTDEPT LIKE @p0 || '%' AND a.ACCCODE BETWEEN '210' AND '215' AND a.OPDT>=@p1 AND a.OPDT<@p2";

		/// <summary>
		/// Writes an account record of a customer as the customer stands after the business; the
		/// department is the operator's, else the terminal's. Returns the record's RECFC.
		/// </summary>
		internal static decimal Write(DbHelper db, decimal CUSTOMERID, string ACCCODE, decimal OPFARE, decimal MNGFARE, decimal ODDFAREPRE,
			decimal OLDCARDNO, string DSCRP, decimal TERMID, string EMPCODE, decimal RESTORE, string OPDT)
		{
			db.Exec("INSERT INTO REC_CUST_ACC (CUSTOMERID, CARDNO, OLDCARDNO, CARDSN, OPCOUNT, OPDT, SUMFARE, ODDFAREPRE, ODDFARE, OPFARE, MNGFARE,"
				+ " ACCCODE, DSCRP, TERMID, EMPCODE, RESTORE, DPTCODE, SERVERID)"
				+ " SELECT c.CUSTOMERID, c.CARDNO, @p1, c.CARDSN, c.OPCOUNT, @p2, c.SUMFARE, @p3, c.ODDFARE, @p4, @p5, @p6, @p7, @p8, @p9, @p10,"
				+ " x.DPTCODE, COALESCE(d.SERVERID,-1) FROM BASE_CUSTOMERS c,"
				+ " (SELECT COALESCE((SELECT DPTCODE FROM BASE_EMP WHERE EMPCODE=@p9), (SELECT DPTCODE FROM BASE_TERM WHERE TERMID=@p8)) AS DPTCODE) x"
				+ " LEFT JOIN BASE_DEPT d ON d.DPTCODE=x.DPTCODE WHERE c.CUSTOMERID=@p0",
				CUSTOMERID, OLDCARDNO, OPDT, ODDFAREPRE, OPFARE, MNGFARE, ACCCODE, DSCRP, TERMID, EMPCODE, RESTORE);
			return db.LastId();
		}

		public void GetConsumeByCustIDDateDS(decimal CUSTOMERID, string BEGINDT, string ENDDT, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT * FROM REC_CUST_ACC WHERE CUSTOMERID=@p0 AND ACCCODE BETWEEN '210' AND '215' AND OPDT>=@p1 AND OPDT<@p2 ORDER BY OPDT",
				CUSTOMERID, DbHelper.Day(BEGINDT), DbHelper.DayAfter(ENDDT));
		}

		/// <summary>Consumption and corrections of a department from the detail records (流水统计).</summary>
		public void LSTJ_DEPTPAYMENT(string SDATE, string EDATE, string DPTCODE, ref string MSG, ref decimal RESULT, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT a.DPTCODE, " + StatColumns.Of("PAYNO", "PAYMN", "CORRECTNO", "CORRECTMN")
				+ " FROM REC_CUST_ACC a WHERE a.DPTCODE=@p0 AND a.OPDT>=@p1 AND a.OPDT<@p2 GROUP BY a.DPTCODE",
				DPTCODE, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE));
			MSG = "";
			RESULT = 100;
		}

		/// <summary>
		/// Records a subsidy put out on a card against the customer's plan for MONTH, and takes the
		/// card's new balances. RET 101 no such customer, 102 no plan for the month, 103 already put out.
		/// </summary>
		public void PROCESSSUBSIDYREC(decimal ROWTYPE, decimal CUSTOMERID, string OPDT, decimal SUMFARE, decimal ODDFAREPRE, decimal ODDFARE,
			decimal OPFARE, decimal MNGFARE, string ACCCODE, string DSCRP, decimal CARDSN, decimal OPCOUNT, decimal TERMID, string EMPCODE,
			decimal EMPCARDNO, decimal MEALID, string MENUID, decimal MENUNUM, decimal SPARE1, decimal SPARE2, decimal SPARE3,
			string COLLECTDT, string MONTH, decimal RECNO, decimal RESTORE, ref string MSG, ref decimal RET)
		{
			string month = DateTime.Parse(MONTH).ToString("yyyy-MM-01");
			using (DbHelper db = new DbHelper())
			{
				DataSet plan = db.Query("SELECT p.CARDTYPE FROM REC_SUBSIDY_MONTH_PLAN p WHERE p.CUSTOMERID=@p0 AND p.MONTH=@p1", CUSTOMERID, month);
				if (db.Number("SELECT COUNT(*) FROM BASE_CUSTOMERS WHERE CUSTOMERID=@p0", CUSTOMERID) == 0 || plan.Tables[0].Rows.Count == 0)
				{
					MSG = plan.Tables[0].Rows.Count == 0 ? "没有该月补助计划" : "客户不存在";
					RET = plan.Tables[0].Rows.Count == 0 ? 102 : 101;
					return;
				}
				if (db.Number("SELECT COUNT(*) FROM REC_SUBSIDY_PUTOUT WHERE CUSTOMERID=@p0 AND MONTH=@p1", CUSTOMERID, month) > 0)
				{
					MSG = "该月补助已发放";
					RET = 103;
					return;
				}
				string opdt = DbHelper.Time(OPDT);
				db.Exec("INSERT INTO REC_CUST_ACC (CUSTOMERID, CARDNO, CARDSN, OPCOUNT, OPDT, SUMFARE, ODDFAREPRE, ODDFARE, OPFARE, MNGFARE, ACCCODE,"
					+ " DSCRP, TERMID, EMPCODE, EMPCARDNO, MEALID, MENUID, MENUNUM, COLLECTDT, MONTH, RECNO, RESTORE, DPTCODE, SERVERID)"
					+ " SELECT c.CUSTOMERID, c.CARDNO, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18,"
					+ " @p19, @p20, t.DPTCODE, COALESCE(d.SERVERID,-1) FROM BASE_CUSTOMERS c LEFT JOIN BASE_TERM t ON t.TERMID=@p11"
					+ " LEFT JOIN BASE_DEPT d ON d.DPTCODE=t.DPTCODE WHERE c.CUSTOMERID=@p0",
					CUSTOMERID, CARDSN, OPCOUNT, opdt, SUMFARE, ODDFAREPRE, ODDFARE, OPFARE, MNGFARE, ACCCODE, DSCRP, TERMID, EMPCODE, EMPCARDNO,
					MEALID, MENUID, MENUNUM, COLLECTDT == "" ? null : DbHelper.Time(COLLECTDT), month, RECNO, RESTORE);
				decimal recfc = db.LastId();
				db.Exec("INSERT INTO REC_SUBSIDY_PUTOUT (CUSTOMERID, MONTH, CARDTYPE, SUBSIDYFARE, PUTOUTDT, TERMID, RECFC) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6)",
					CUSTOMERID, month, plan.Tables[0].Rows[0][0], OPFARE, opdt, TERMID, recfc);
				db.Exec("UPDATE BASE_CUSTOMERS SET SUMFARE=@p1, ODDFARE=@p2, OPCOUNT=@p3, RESTORE=@p4 WHERE CUSTOMERID=@p0", CUSTOMERID, SUMFARE, ODDFARE, OPCOUNT, RESTORE);
				db.Commit();
				MSG = "补助发放成功";
				RET = 100;
			}
		}

		#region 消费分析
		/// <summary>
		/// Consumption totals per customer of a customer department (SEX 0 or 1, any other value both)
		/// whose total lies between SMONEY and EMONEY; MAXCONSUME is the highest.
		/// </summary>
		public void PROC_CONSUME_ALLDS(string CUSTDEPT, string SDATE, string EDATE, decimal SEX, decimal SMONEY, decimal EMONEY,
			ref decimal MAXCONSUME, ref DataSet ds)
		{
			ds = Consume("a.CUSTOMERID, ROUND(SUM(a.OPFARE),2) AS CONSUMETOTAL", "", "", CUSTDEPT, SDATE, EDATE, SEX, SMONEY, EMONEY);
			MAXCONSUME = 0;
			foreach (DataRow r in ds.Tables[0].Rows)
				MAXCONSUME = Math.Max(MAXCONSUME, Convert.ToDecimal(r[1]));
		}

		/// <summary>Those customers' consumption per account code; OUTCONSUME is the sum, RETCONSUME the number of customers.</summary>
		public void PROC_CONSUME_ANAYSEDS(string CUSTDEPT, string SDATE, string EDATE, decimal SEX, decimal SMONEY, decimal EMONEY,
			ref decimal OUTCONSUME, ref decimal RETCONSUME, ref DataSet ds)
		{
			PROC_CONSUME_ACCCODEDS(CUSTDEPT, SDATE, EDATE, null, SEX, SMONEY, EMONEY, ref OUTCONSUME, ref RETCONSUME, ref ds);
		}

		/// <summary>As PROC_CONSUME_ANAYSEDS for one account code; "100" takes all consumption together.</summary>
		public void PROC_CONSUME_ACCCODEDS(string CUSTDEPT, string SDATE, string EDATE, string ACCCODE, decimal SEX, decimal SMONEY, decimal EMONEY,
			ref decimal OUTCONSUME, ref decimal RETCONSUME, ref DataSet ds)
		{
			string code = ACCCODE == "100" ? "'100'" : "a.ACCCODE";
			ds = Consume("a.CUSTOMERID, " + code + " AS ACCCODE, ROUND(SUM(a.OPFARE),2) AS CONSUME, COUNT(*) AS CONSUMENO",
				ACCCODE == null || ACCCODE == "100" ? "" : " AND a.ACCCODE=@p6", ACCCODE == "100" ? "" : ", a.ACCCODE",
				CUSTDEPT, SDATE, EDATE, SEX, SMONEY, EMONEY, ACCCODE);
			OUTCONSUME = 0;
			System.Collections.ArrayList customers = new System.Collections.ArrayList();
			foreach (DataRow r in ds.Tables[0].Rows)
			{
				OUTCONSUME += Convert.ToDecimal(r[2]);
				if (!customers.Contains(r[0].ToString())) customers.Add(r[0].ToString());
			}
			RETCONSUME = customers.Count;
		}

		private static DataSet Consume(string cols, string where, string group, string CUSTDEPT, string SDATE, string EDATE, decimal SEX,
			decimal SMONEY, decimal EMONEY, string ACCCODE = null)
		{
			string sex = " AND (@p3 NOT IN (0,1) OR c.SEX=@p3)";
			return DbHelper.Select("SELECT " + cols + Consumption + sex + where + " AND a.CUSTOMERID IN (SELECT a.CUSTOMERID" + Consumption + sex
				+ " GROUP BY a.CUSTOMERID HAVING SUM(a.OPFARE) BETWEEN @p4 AND @p5) GROUP BY a.CUSTOMERID" + group + " ORDER BY a.CUSTOMERID",
				CUSTDEPT, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE), SEX, SMONEY, EMONEY, ACCCODE);
		}

		/// <summary>Customer counts of a customer department by consumption total: below M1, M1-M2 ... M5 and over.</summary>
		public void PROC_TOTALCUSTOMER(string CUSTDEPT, string SDATE, string EDATE, decimal M1, decimal M2, decimal M3, decimal M4, decimal M5,
			ref decimal CONSUME1, ref decimal CONSUME2, ref decimal CONSUME3, ref decimal CONSUME4, ref decimal CONSUME5, ref decimal CONSUME6)
		{
			DataRow r = DbHelper.Select("SELECT COALESCE(SUM(t<@p3),0), COALESCE(SUM(t>=@p3 AND t<@p4),0), COALESCE(SUM(t>=@p4 AND t<@p5),0),"
				+ " COALESCE(SUM(t>=@p5 AND t<@p6),0), COALESCE(SUM(t>=@p6 AND t<@p7),0), COALESCE(SUM(t>=@p7),0) FROM"
				+ " (SELECT COALESCE((SELECT SUM(a.OPFARE) FROM REC_CUST_ACC a WHERE a.CUSTOMERID=c.CUSTOMERID AND a.ACCCODE BETWEEN '210' AND '215'"
				+ " AND a.OPDT>=@p1 AND a.OPDT<@p2),0) AS t FROM BASE_CUSTOMERS c WHERE c.CUSTDEPT LIKE @p0 || '%')",
				CUSTDEPT, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE), M1, M2, M3, M4, M5).Tables[0].Rows[0];
			CONSUME1 = Convert.ToDecimal(r[0]);
			CONSUME2 = Convert.ToDecimal(r[1]);
			CONSUME3 = Convert.ToDecimal(r[2]);
			CONSUME4 = Convert.ToDecimal(r[3]);
			CONSUME5 = Convert.ToDecimal(r[4]);
			CONSUME6 = Convert.ToDecimal(r[5]);
		}

		/// <summary>The serial for a new analysis run: above both RPTFC and every run stored.</summary>
		public void PROC_GETMAXRPTFC(decimal RPTFC, ref decimal MAXFC)
		{
			using (DbHelper db = new DbHelper())
			{
				MAXFC = Math.Max(db.Number("SELECT MAX(RPTFC) FROM REC_RPT_CUSTOMER"), RPTFC) + 1;
			}
		}

		/// <summary>Stores each customer's consumption count and total of a customer department under run RPTFC; FLAG 1 when there is no such department.</summary>
		public void PROC_DEPTCUSTOMER(string CUSTDEPT, string SDATE, string EDATE, decimal RPTFC, ref decimal FLAG)
		{
			using (DbHelper db = new DbHelper())
			{
				if (db.Number("SELECT COUNT(*) FROM V_DEPT WHERE DPCODE LIKE @p0 || '%'", CUSTDEPT) == 0)
				{
					FLAG = 1;
					return;
				}
				db.Exec("INSERT INTO REC_RPT_CUSTOMER (RPTFC, DPTCODE, CUSTOMERID, COUNTFARE, TOTALFARE) SELECT @p3, @p0, a.CUSTOMERID, COUNT(*),"
					+ " ROUND(SUM(a.OPFARE),2)" + Consumption + " GROUP BY a.CUSTOMERID", CUSTDEPT, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE), RPTFC);
				db.Commit();
				FLAG = 0;
			}
		}

		/// <summary>As PROC_DEPTCUSTOMER; the ranking by RPTTYPE and STUDNUM is made when the run is read.</summary>
		public void PROC_HIGHCUSTOMER(string CUSTDEPT, string SDATE, string EDATE, int RPTTYPE, decimal STUDNUM, decimal RPTFC, ref decimal FLAG)
		{
			PROC_DEPTCUSTOMER(CUSTDEPT, SDATE, EDATE, RPTFC, ref FLAG);
		}

		/// <summary>The customers stored under run RPTFC, highest total first; FLAG 1 when there are none.</summary>
		public void PROC_GETDEPTCUSTOMERDS(decimal RPTFC, ref decimal FLAG, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT CUSTOMERID, DPTCODE, COUNTFARE, TOTALFARE FROM REC_RPT_CUSTOMER WHERE RPTFC=@p0 ORDER BY TOTALFARE DESC", RPTFC);
			FLAG = ds.Tables[0].Rows.Count == 0 ? 1 : 0;
		}

		/// <summary>The STUDNUM customers of run RPTFC with the highest (RPTTYPE 1) or lowest (otherwise) totals.</summary>
		public void PROC_GETHIGHCUSTOMERDS(decimal RPTFC, decimal STUDNUM, int RPTTYPE, ref decimal FLAG, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT CUSTOMERID, DPTCODE, COUNTFARE, TOTALFARE FROM REC_RPT_CUSTOMER WHERE RPTFC=@p0 ORDER BY TOTALFARE "
				+ (RPTTYPE == 1 ? "DESC" : "ASC") + " LIMIT CAST(@p1 AS INTEGER)", RPTFC, STUDNUM);
			FLAG = ds.Tables[0].Rows.Count == 0 ? 1 : 0;
		}
		#endregion
	}
}
