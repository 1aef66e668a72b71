using System;
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>ST_REPORTS: the merchant department reports, made from the detail account records.</summary>
	public class ST_REPORTS
	{
		// records of a department in a date range: @p0 department, @p1 day, @p2 day after the end
		private const string Records = " FROM REC_CUST_ACC a WHERE a.DPTCODE=@p0 AND a.OPDT>=@p1 AND a.OPDT<@p2";

		/// <summary>
		/// Consumption, subsidies and cash deposits of a department with their totals, the number of
		/// customers who consumed, fees, corrections and the consumption's share of the total.
		/// </summary>
		public void ST_REPORTDS(string DPTCODE, string SDATE, string EDATE, ref decimal RECCOUNT, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT x.*, x.PAYNO + x.SUBSIDYNO + x.CASHNO AS TotalNO, ROUND(x.PAYMN + x.SUBSIDYMN + x.CASHMN,2) AS TotalMN,"
				+ " CASE WHEN x.PAYMN + x.SUBSIDYMN + x.CASHMN > 0 THEN ROUND(x.PAYMN / (x.PAYMN + x.SUBSIDYMN + x.CASHMN),4) ELSE 0 END AS ConsumRate"
				+ " FROM (SELECT a.DPTCODE, " + StatColumns.Of("PAYNO", "PAYMN", "SUBSIDYNO", "SUBSIDYMN", "CASHNO", "CASHMN", "MNGMN", "CORRECTNO", "CORRECTMN")
				+ ", COUNT(DISTINCT CASE WHEN a.ACCCODE BETWEEN '210' AND '215' THEN a.CUSTOMERID END) AS PERSONNUM" + Records + " GROUP BY a.DPTCODE) x",
				DPTCODE, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE));
			RECCOUNT = ds.Tables[0].Rows.Count;
		}

		/// <summary>
		/// A dining department's business: consumption, meals 1-3, eaters, average spend per meal,
		/// meals per eater, eaters per day and the share of the customers in use who ate there.
		/// MSG tells when there was none; PARANAME gets the department's name.
		/// </summary>
		public void RPT_BUSINESSSTATDS(string SDATE, string EDATE, string DPTCODE, ref DataSet ds, ref string MSG, ref string PARANAME)
		{
			ds = DbHelper.Select("SELECT x.DPTCODE, x.PAYMN, x.PAYNO, x.MEAL1, x.MEAL2, x.MEAL3, x.Eaters, ROUND(x.PAYMN / x.PAYNO,2) AS AveEat,"
				+ " x.PAYNO / x.Eaters AS AveCard, x.Eaters / x.DAYS AS AvePeople,"
				+ " ROUND(x.Eaters * 1.0 / MAX(1, (SELECT COUNT(*) FROM BASE_CUSTOMERS WHERE STATUS=1)),4) AS EatRate"
				+ " FROM (SELECT a.DPTCODE, " + StatColumns.Of("PAYMN", "PAYNO") + ", SUM(a.MEALID=1) AS MEAL1, SUM(a.MEALID=2) AS MEAL2, SUM(a.MEALID=3) AS MEAL3,"
				+ " COUNT(DISTINCT a.CUSTOMERID) AS Eaters, COUNT(DISTINCT substr(a.OPDT,1,10)) AS DAYS" + Records
				+ " AND a.ACCCODE BETWEEN '210' AND '215' GROUP BY a.DPTCODE) x", DPTCODE, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE));
			MSG = ds.Tables[0].Rows.Count == 0 ? "没有营业数据" : "";
			using (DbHelper db = new DbHelper())
			{
				PARANAME = db.Text("SELECT DPTNAME FROM BASE_DEPT WHERE DPTCODE=@p0", DPTCODE) ?? "";
			}
		}

		/// <summary>A customer's (by OUTID) records of one account code in a date range: count and sum.</summary>
		public void RPT_PERSONSYNQUERY(string OUTID, string ACCCODE, string SDATE, string EDATE, out DataSet ds)
		{
			ds = DbHelper.Select("SELECT c.OUTID, c.NAME, a.ACCCODE, COUNT(*) AS RECNO, ROUND(SUM(a.OPFARE),2) AS OPFARE FROM REC_CUST_ACC a"
				+ " JOIN BASE_CUSTOMERS c ON c.CUSTOMERID=a.CUSTOMERID WHERE c.OUTID=@p0 AND a.ACCCODE=@p1 AND a.OPDT>=@p2 AND a.OPDT<@p3"
				+ " GROUP BY c.OUTID, c.NAME, a.ACCCODE", OUTID, ACCCODE, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE));
		}

		/// <summary>A department's consumption, fees and corrections per sales day (TYPE 0) or in total, with the true takings.</summary>
		public void RPT_SalesDate_DeptStatTotal(string DPTCODE, string SDATE, string EDATE, int TYPE, ref DataSet ds)
		{
			string day = TYPE == 0 ? "substr(a.OPDT,1,10)" : "@p1";
			ds = DbHelper.Select("SELECT x.*, ROUND(x.PAYMN - x.CORRECTMN,2) AS TrueMN FROM (SELECT a.DPTCODE, " + day + " AS SALEDATE, "
				+ StatColumns.Of("PAYNO", "PAYMN", "MNGMN", "CORRECTNO", "CORRECTMN") + Records + " GROUP BY a.DPTCODE, " + day + ") x ORDER BY x.SALEDATE",
				DPTCODE, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE));
		}

		/// <summary>
		/// Consumption and cash deposits per terminal of a department, of one meal (MEALTYPE "0": all);
		/// BALAMT gets the consumption and DYAMT the deposits in all.
		/// </summary>
		public void RPT_TERMRECSTATDS(string SDATE, string EDATE, string DPTCODE, string MEALTYPE, ref DataSet ds, ref string BALAMT, ref string DYAMT)
		{
			ds = DbHelper.Select("SELECT x.*, ROUND(x.PAYMN + x.CASHMN,2) AS TotalMN, x.PAYNO + x.CASHNO AS TotalNO FROM (SELECT t.DPTCODE, d.DPTNAME, t.TERMID,"
				+ " t.TERMNAME, " + StatColumns.Of("PAYMN", "PAYNO", "CASHMN", "CASHNO") + " FROM REC_CUST_ACC a JOIN BASE_TERM t ON t.TERMID=a.TERMID"
				+ " LEFT JOIN BASE_DEPT d ON d.DPTCODE=t.DPTCODE WHERE t.DPTCODE=@p0 AND a.OPDT>=@p1 AND a.OPDT<@p2 AND (@p3='0' OR a.MEALID=@p3)"
				+ " GROUP BY t.TERMID) x ORDER BY x.TERMID", DPTCODE, DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE), MEALTYPE);
			decimal pay = 0, cash = 0;
			foreach (DataRow r in ds.Tables[0].Rows)
			{
				pay += Convert.ToDecimal(r["PAYMN"]);
				cash += Convert.ToDecimal(r["CASHMN"]);
			}
			BALAMT = pay.ToString("F2");
			DYAMT = cash.ToString("F2");
		}
	}
}
