using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>ST_TERMPAYMENT: shift statistics per terminal and day.</summary>
	public class ST_TERMPAYMENT
	{
		private static readonly string Columns = "TERMID, STATDATE, STATSN, DPTCODE, " + string.Join(", ", StatColumns.Pay) + ", SERVERID, EMPCODE";

		// the day's figures per terminal of a merchant department ("000": all); @p0 day, @p1 next day, @p2 department, @p3 shift
		private static readonly string DaySelect = "SELECT a.TERMID, @p0 AS STATDATE, @p3 AS STATSN, t.DPTCODE, " + StatColumns.Of(StatColumns.Pay)
			+ ", COALESCE(d.SERVERID,-1) AS SERVERID FROM REC_CUST_ACC a JOIN BASE_TERM t ON t.TERMID=a.TERMID LEFT JOIN BASE_DEPT d ON d.DPTCODE=t.DPTCODE"
			+ " WHERE a.OPDT>=@p0 AND a.OPDT<@p1 AND (@p2='000' OR t.DPTCODE=@p2) GROUP BY a.TERMID ORDER BY a.TERMID";

		/// <summary>Preview of a department's terminal shift statistics of a day (RESULT 101: no such department).</summary>
		public void SPCCENSE_ST_TERMPAYMENTGETALLDS(string STATDATE, string DPTCODE, decimal STATSN, ref string MSG, ref decimal RESULT, ref DataSet ds)
		{
			ST_DEPTPAYMENT_DAY.Preview(DaySelect, STATDATE, DPTCODE, STATSN, ref MSG, ref RESULT, ref ds);
		}

		/// <summary>Stores the terminal shift statistics of a day (again, replacing a run of the same shift and its log row) and logs the run.</summary>
		public void SPCCENSE_ST_TERMPAYMENT(string STATDATE, string DPTCODE, decimal STATSN, decimal IFDAY, string EMPCODE, ref string MSG, ref decimal RESULT)
		{
			string day = DbHelper.Day(STATDATE);
			using (DbHelper db = new DbHelper())
			{
				db.Exec("DELETE FROM ST_TERMPAYMENT WHERE STATDATE=@p0 AND STATSN=@p1 AND (@p2='000' OR DPTCODE=@p2)", day, STATSN, DPTCODE);
				db.Exec("DELETE FROM ST_DEPT_LOG WHERE STATDATE=@p0 AND STATSN=@p1 AND DPTCODE=@p2 AND STATTYPE=1", day, STATSN, DPTCODE);
				int terms = db.Exec("INSERT INTO ST_TERMPAYMENT (" + Columns + ") SELECT x.*, @p4 FROM (" + DaySelect + ") x",
					day, DbHelper.DayAfter(STATDATE), DPTCODE, STATSN, EMPCODE);
				ST_DEPT_LOG.Add(db, DPTCODE, day, STATSN, 1, terms, 0, EMPCODE, 100, EMPCODE);
				db.Commit();
			}
			MSG = "班统计完成";
			RESULT = 100;
		}

		/// <summary>A department's stored terminal figures in a date range by area (STATSN 0: every shift).</summary>
		public void RPT_STATDEPTPAYMENT_DAYDS(string DPTCODE, string SDATE, string EDATE, int STATSN, ref decimal RECCOUNT, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT s.DPTCODE, " + StatColumns.Sums(StatColumns.Pay) + ", s.SERVERID, r.AREANAME FROM ST_TERMPAYMENT s"
				+ " LEFT JOIN BASE_AREA r ON r.AREAID=s.SERVERID WHERE s.DPTCODE=@p0 AND s.STATDATE>=@p1 AND s.STATDATE<=@p2 AND (@p3=0 OR s.STATSN=@p3)"
				+ " GROUP BY s.DPTCODE, s.SERVERID", DPTCODE, DbHelper.Day(SDATE), DbHelper.Day(EDATE), STATSN);
			RECCOUNT = ds.Tables[0].Rows.Count;
		}

		/// <summary>One terminal's stored figures in a date range per shift; TOTAL is the consumption sum.</summary>
		public void PRT_DEV_TERMPAYMENTDS(int TERMID, string SDATE, string EDATE, int STATSN, ref decimal TOTAL, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT s.TERMID, s.STATSN, " + StatColumns.Sums("PAYNO", "PAYMN", "SAVNO", "SAVMN", "LOADNO", "LOADMN", "SUBSIDYNO",
				"SUBSIDYMN", "MNGMN", "BANKNO", "BANKMN") + " FROM ST_TERMPAYMENT s WHERE s.TERMID=@p0 AND s.STATDATE>=@p1 AND s.STATDATE<=@p2"
				+ " AND (@p3=0 OR s.STATSN=@p3) GROUP BY s.TERMID, s.STATSN ORDER BY s.STATSN", TERMID, DbHelper.Day(SDATE), DbHelper.Day(EDATE), STATSN);
			TOTAL = 0;
			foreach (DataRow r in ds.Tables[0].Rows)
				TOTAL += System.Convert.ToDecimal(r["PAYMN"]);
		}
	}
}
