using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>ST_DEPTPAYMENT_DAY: daily statistics per department and area, and the income / payout bills.</summary>
	public class ST_DEPTPAYMENT_DAY
	{
		// the day's figures of the departments; @p0 day, @p1 next day, @p2 department ("000": all)
		internal static readonly string DaySelect = "SELECT a.DPTCODE, @p0 AS STATDATE, " + StatColumns.Of(StatColumns.Pay)
			+ ", COALESCE(a.SERVERID,-1) AS SERVERID FROM REC_CUST_ACC a WHERE a.OPDT>=@p0 AND a.OPDT<@p1 AND a.DPTCODE IS NOT NULL"
			+ " AND (@p2='000' OR a.DPTCODE=@p2) GROUP BY a.DPTCODE, a.SERVERID";

		/// <summary>Preview of a department's daily statistics (RESULT 101: no such department).</summary>
		public void DEPTPAYMENT_DAYGETALLDS(string STATDATE, string DPTCODE, ref string MSG, ref decimal RESULT, ref DataSet ds)
		{
			Preview(DaySelect, STATDATE, DPTCODE, null, ref MSG, ref RESULT, ref ds);
		}

		/// <summary>
		/// A day's figures of one department by a select of @p0 day, @p1 next day, @p2 department and
		/// @p3 EXTRA; RESULT 101 (ds untouched) when there is no such department.
		/// </summary>
		internal static void Preview(string sql, string STATDATE, string DPTCODE, object EXTRA, ref string MSG, ref decimal RESULT, ref DataSet ds)
		{
			using (DbHelper db = new DbHelper())
			{
				if (db.Number("SELECT COUNT(*) FROM BASE_DEPT WHERE DPTCODE=@p0", DPTCODE) == 0)
				{
					MSG = "部门不存在";
					RESULT = 101;
					return;
				}
				ds = db.Query(sql, DbHelper.Day(STATDATE), DbHelper.DayAfter(STATDATE), DPTCODE, EXTRA);
				MSG = "";
				RESULT = 100;
			}
		}

		/// <summary>
		/// The daily statistics of all departments: department payments and card business are stored
		/// for the day, the day is marked done (BASE_STAT_SIGN 2) and the run logged. RESULT 201 when
		/// the day was done already.
		/// </summary>
		public void STATDEPTPAYMENT_DAYDS(string STATDATE, string EMPCODE, ref decimal RESULT, ref string MSG)
		{
			string day = DbHelper.Day(STATDATE);
			using (DbHelper db = new DbHelper())
			{
				if (db.Number("SELECT SIGN FROM BASE_STAT_SIGN WHERE STATDATE=@p0", day) == 2)
				{
					MSG = "已经做过日统计!";
					RESULT = 201;
					return;
				}
				db.Exec("DELETE FROM ST_DEPTPAYMENT_DAY WHERE STATDATE=@p0", day);
				db.Exec("DELETE FROM ST_DEPTCARD_DAY WHERE STATDATE=@p0", day);
				int depts = db.Exec("INSERT INTO ST_DEPTPAYMENT_DAY (DPTCODE, STATDATE, " + string.Join(", ", StatColumns.Pay) + ", SERVERID, EMPCODE)"
					+ " SELECT x.*, @p3 FROM (" + DaySelect + ") x", day, DbHelper.DayAfter(STATDATE), "000", EMPCODE);
				int emps = db.Exec("INSERT INTO ST_DEPTCARD_DAY " + ST_DEPTCARD_DAY.DaySelect, day, DbHelper.DayAfter(STATDATE), "000");
				db.Exec("INSERT OR REPLACE INTO BASE_STAT_SIGN (STATDATE, SIGN) VALUES (@p0, 2)", day);
				ST_DEPT_LOG.Add(db, "000", day, 0, 3, depts, emps, EMPCODE, 100, EMPCODE);
				db.Commit();
			}
			MSG = "日统计完成";
			RESULT = 100;
		}

		/// <summary>A department's stored daily figures in a date range by area.</summary>
		public void RPT_STATDEPTPAYMENT_DAYDS(string DPTCODE, string SDATE, string EDATE, ref decimal RECCOUNT, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT s.DPTCODE, " + StatColumns.Sums(StatColumns.Pay) + ", s.SERVERID, r.AREANAME FROM ST_DEPTPAYMENT_DAY s"
				+ " LEFT JOIN BASE_AREA r ON r.AREAID=s.SERVERID WHERE s.DPTCODE=@p0 AND s.STATDATE>=@p1 AND s.STATDATE<=@p2"
				+ " GROUP BY s.DPTCODE, s.SERVERID", DPTCODE, DbHelper.Day(SDATE), DbHelper.Day(EDATE));
			RECCOUNT = ds.Tables[0].Rows.Count;
		}

		/// <summary>A department's stored daily figures per day; TOTAL is the consumption sum.</summary>
		public void RPT_DEPTPAYMENT_ACC_DAY(string DPTCODE, string SDATE, string EDATE, ref decimal TOTAL, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT s.DPTCODE, " + StatColumns.Sums(StatColumns.Pay) + ", s.STATDATE FROM ST_DEPTPAYMENT_DAY s"
				+ " WHERE s.DPTCODE=@p0 AND s.STATDATE>=@p1 AND s.STATDATE<=@p2 GROUP BY s.DPTCODE, s.STATDATE ORDER BY s.STATDATE",
				DPTCODE, DbHelper.Day(SDATE), DbHelper.Day(EDATE));
			TOTAL = 0;
			foreach (DataRow r in ds.Tables[0].Rows)
				TOTAL += System.Convert.ToDecimal(r["PAYMN"]);
		}

		/// <summary>A department's consumption of one account code (COMTYPE 0: all) from the detail records.</summary>
		public void RPT_DEPT_CONSUMEDSDS(string DPTCODE, string SDATE, string EDATE, int COMTYPE, ref decimal RECCOUNT, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT a.DPTCODE, " + StatColumns.Of("PAYNO", "PAYMN") + " FROM REC_CUST_ACC a WHERE a.DPTCODE=@p0"
				+ " AND a.OPDT>=@p1 AND a.OPDT<@p2 AND (@p3=0 OR a.ACCCODE=CAST(@p3 AS TEXT)) GROUP BY a.DPTCODE",
				DPTCODE, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE), COMTYPE);
			RECCOUNT = ds.Tables[0].Rows.Count;
		}

		/// <summary>The settling departments (ACCPTY "A"); DPTCODE gets the first of them.</summary>
		public void RPT_DPTBILLDS(ref string DPTCODE, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT DPTCODE, DPTNAME, DPTCODE_P FROM BASE_DEPT WHERE ACCPTY='A' ORDER BY DPTCODE");
			if (ds.Tables[0].Rows.Count > 0) DPTCODE = ds.Tables[0].Rows[0][0].ToString();
		}

		public void BILL_INCOME_PAYOUTDS(string DPTCODE, string SDATE, string EDATE, decimal TYPE, out decimal RECCOUNT, out DataSet ds)
		{
			ds = Bill(-1, false, DPTCODE, SDATE, EDATE, TYPE);
			RECCOUNT = ds.Tables[0].Rows.Count;
		}

		/// <summary>As BILL_INCOME_PAYOUTDS for one area (SERVERID -1: all), the cash payout of type 2 per area.</summary>
		public void BILL_INCOME_PAYOUTDSBYSERVERCE(decimal SERVERID, string DPTCODE, string SDATE, string EDATE, decimal TYPE, ref decimal RECCOUNT, ref DataSet ds)
		{
			ds = Bill(SERVERID, true, DPTCODE, SDATE, EDATE, TYPE);
			RECCOUNT = ds.Tables[0].Rows.Count;
		}

		/// <summary>
		/// Bill figures from the detail records of a date range (and department when given): 0 card
		/// business per operator, 1 consumption to transfer per department, 2 cash paid out,
		/// 8 subsidies, 9 bank transfers per operator (every operator), 10 subsidies and 11 cash paid
		/// out per operator.
		/// </summary>
		private static DataSet Bill(decimal SERVERID, bool byServer, string DPTCODE, string SDATE, string EDATE, decimal TYPE)
		{
			string where = "a.OPDT>=@p0 AND a.OPDT<@p1 AND (@p2=-1 OR a.SERVERID=@p2) AND (@p3='' OR a.DPTCODE=@p3)";
			string sql;
			switch ((int)TYPE)
			{
				case 0:
					sql = "SELECT a.EMPCODE, a.SERVERID, " + StatColumns.Of("SAVNO", "SAVMN", "LODNO", "LODMN", "NEWNO", "NEWFARE", "NEWMN", "WRITEOFFNO",
						"WRITEOFFMN", "WRITEOFFFARE", "LOSSNO", "LOSSMN", "LOSSFARE", "UNLOSSNO", "UNLOSSMN", "UNLOSSFARE", "RENEWNO", "RENEWFARE", "RENEWMN",
						"CORRECTNO", "CORRECTFARE", "RENTNO", "RENTFARE", "BACKNO", "BACKFARE", "BANKNO", "BANKMN")
						+ " FROM REC_CUST_ACC a WHERE a.EMPCODE IS NOT NULL AND " + where + " GROUP BY a.EMPCODE, a.SERVERID ORDER BY a.SERVERID, a.EMPCODE";
					break;
				case 1:
					sql = "SELECT a.DPTCODE, " + StatColumns.Of("PAYNO:RECORDNO", "PAYMN:RECORDMN", "CORRECTNO", "CORRECTMN", "MNGMN")
						+ ", a.SERVERID AS SERVERID1 FROM REC_CUST_ACC a WHERE " + where + " AND a.ACCCODE IN ('210','211','212','213','214','215','220')"
						+ " GROUP BY a.DPTCODE, a.SERVERID";
					break;
				case 2:
					sql = byServer
						? "SELECT COUNT(*), ROUND(SUM(a.OPFARE),2), a.SERVERID AS SERVERID1 FROM REC_CUST_ACC a WHERE a.ACCCODE='102' AND " + where + " GROUP BY a.SERVERID"
						: "SELECT SUM(CASE WHEN a.ACCCODE='102' THEN 1 END), ROUND(SUM(CASE WHEN a.ACCCODE='102' THEN a.OPFARE END),2) FROM REC_CUST_ACC a WHERE " + where;
					break;
				case 8:
					sql = "SELECT COUNT(*) AS subsidyno, ROUND(COALESCE(SUM(a.OPFARE),0),2) AS subsidymn FROM REC_CUST_ACC a WHERE a.ACCCODE='104' AND " + where;
					break;
				default:
					string code = TYPE == 9 ? "103" : TYPE == 10 ? "104" : "102";
					sql = "SELECT e.EMPCODE, COUNT(a.RECFC) AS LODNO, ROUND(COALESCE(SUM(a.OPFARE),0),2) AS LODMN, COALESCE(d.SERVERID,-1) AS SERVERID, e.EMPNAME"
						+ " FROM BASE_EMP e LEFT JOIN BASE_DEPT d ON d.DPTCODE=e.DPTCODE " + (TYPE == 9 ? "LEFT " : "")
						+ "JOIN REC_CUST_ACC a ON a.EMPCODE=e.EMPCODE AND a.ACCCODE='" + code + "' AND " + where
						+ " GROUP BY e.EMPCODE ORDER BY LODMN DESC, e.EMPCODE";
					break;
			}
			return DbHelper.Select(sql, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE), SERVERID, DPTCODE ?? "");
		}
	}
}
