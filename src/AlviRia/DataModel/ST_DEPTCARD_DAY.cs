using System;
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>ST_DEPTCARD_DAY: daily card business per department and operator, and the settlement bills.</summary>
	public class ST_DEPTCARD_DAY
	{
		// the day's card business per department and operator, in the table's column order;
		// @p0 day, @p1 next day, @p2 department ("000": all)
		internal static readonly string DaySelect = "SELECT a.DPTCODE, @p0 AS STATDATE, " + StatColumns.Of(StatColumns.Card) + ", 0 AS STATSN, "
			+ StatColumns.Of(StatColumns.CardTail) + ", a.EMPCODE FROM REC_CUST_ACC a WHERE a.OPDT>=@p0 AND a.OPDT<@p1 AND a.EMPCODE IS NOT NULL"
			+ " AND (@p2='000' OR a.DPTCODE=@p2) GROUP BY a.DPTCODE, a.EMPCODE ORDER BY a.DPTCODE, a.EMPCODE";

		/// <summary>Preview of a department's card business of a day (RESULT 101: no such department).</summary>
		public void DEPTCARD_DAYGETALLDS(string STATDATE, string DPTCODE, ref string MSG, ref decimal RESULT, ref DataSet ds)
		{
			ST_DEPTPAYMENT_DAY.Preview(DaySelect, STATDATE, DPTCODE, null, ref MSG, ref RESULT, ref ds);
		}

		/// <summary>A department's stored card business in a date range, as one row (RPTTYPE 0) or per operator (1); SUMMONEY is the cash taken in.</summary>
		public void RPT_CARDPAYMENTDS(string DPTCODE, string SDATE, string EDATE, int RPTTYPE, ref decimal SUMMONEY, ref DataSet ds)
		{
			string key = RPTTYPE == 1 ? "s.EMPCODE" : "s.DPTCODE";
			ds = DbHelper.Select("SELECT " + key + ", " + StatColumns.Sums(StatColumns.Card) + ", " + StatColumns.Sums(StatColumns.CardTail)
				+ " FROM ST_DEPTCARD_DAY s WHERE s.DPTCODE=@p0 AND s.STATDATE>=@p1 AND s.STATDATE<=@p2 GROUP BY " + key + " ORDER BY " + key,
				DPTCODE, DbHelper.Day(SDATE), DbHelper.Day(EDATE));
			SUMMONEY = 0;
			foreach (DataRow r in ds.Tables[0].Rows)
				SUMMONEY += Convert.ToDecimal(r["SAVMN"]);
		}

		/// <summary>
		/// The bank accounts of a department and of its parent (code, bank, account, parent), when it
		/// has a parent; DPTCODE_P gets the parent's code.
		/// </summary>
		public void RPT_DEPTCOUNTDS(string DPTCODE, ref string DPTCODE_P, ref DataSet ds)
		{
			using (DbHelper db = new DbHelper())
			{
				DPTCODE_P = db.Text("SELECT p.DPTCODE FROM BASE_DEPT s JOIN BASE_DEPT p ON p.DPTCODE=s.DPTCODE_P WHERE s.DPTCODE=@p0", DPTCODE) ?? "";
				ds = db.Query("SELECT DPTCODE, BANKNAME, BANKACCNO, DPTCODE_P FROM BASE_DEPT WHERE @p1<>'' AND DPTCODE IN (@p0, @p1) ORDER BY DPTCODE",
					DPTCODE, DPTCODE_P);
			}
		}

		/// <summary>The operators of a department with counter business in a date range; BALANCEMONTH is the month settled.</summary>
		public void RPT_EMPBILLDS(string DPTCODE, string SDATE, string EDATE, out string BALANCEMONTH, out DataSet ds)
		{
			ds = DbHelper.Select("SELECT DISTINCT a.EMPCODE FROM REC_CUST_ACC a JOIN BASE_EMP e ON e.EMPCODE=a.EMPCODE WHERE e.DPTCODE=@p0"
				+ " AND a.OPDT>=@p1 AND a.OPDT<@p2 ORDER BY a.EMPCODE", DPTCODE, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE));
			BALANCEMONTH = DateTime.Parse(SDATE).ToString("yyyy-MM");
		}

		/// <summary>The cash an operator took in less the cash paid out in a date range, per area of the customers served.</summary>
		public void RPT_EMPBILLOUTDS(string EMPCODE, string SDATE, string EDATE, out string BALANCEMONTH, out DataSet ds)
		{
			ds = DbHelper.Select("SELECT a.EMPCODE, ROUND(SUM(CASE WHEN a.ACCCODE='101' THEN a.OPFARE ELSE -a.OPFARE END),2) AS PAYMN,"
				+ " COALESCE(c.SERVERID,-1) AS serverid FROM REC_CUST_ACC a JOIN BASE_CUSTOMERS c ON c.CUSTOMERID=a.CUSTOMERID"
				+ " WHERE a.EMPCODE=@p0 AND a.ACCCODE IN ('101','102') AND a.OPDT>=@p1 AND a.OPDT<@p2 GROUP BY c.SERVERID",
				EMPCODE, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE));
			BALANCEMONTH = DateTime.Parse(SDATE).ToString("yyyy-MM");
		}
	}
}
