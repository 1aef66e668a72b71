using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>ST_EMPPAYMENT: shift statistics per cashier (counter operator) and day.</summary>
	public class ST_EMPPAYMENT
	{
		// a cashier's figures of a day in the table's column order; @p0 day, @p1 next day, @p2 shift,
		// @p3 who runs the statistics, @p4 department, @p5 type
		private static readonly string Figures = ", @p0 AS STATDATE, @p2 AS STATSN, @p3 AS STATEMPCODE, COALESCE(e.DPTCODE,@p4) AS DPTCODE, "
			+ StatColumns.Of(StatColumns.Card) + ", @p5 AS STATTYPE, " + StatColumns.Of(StatColumns.CardTail)
			+ " FROM REC_CUST_ACC a LEFT JOIN BASE_EMP e ON e.EMPCODE=a.EMPCODE WHERE a.OPDT>=@p0 AND a.OPDT<@p1 AND ";

		/// <summary>Preview of one cashier's shift figures of a day, always one row (RESULT 101: no such cashier).</summary>
		public void ST_EMPPAYMENTGETALLDS(string STATDATE, string DPTCODE, string EMPCODE, int STATSN, ref string MSG, ref decimal RESULT, ref DataSet ds)
		{
			using (DbHelper db = new DbHelper())
			{
				ds = db.Query("SELECT @p6 AS EMPCODE" + Figures + "a.EMPCODE=@p6", DbHelper.Day(STATDATE), DbHelper.DayAfter(STATDATE), STATSN,
					EMPCODE, DPTCODE, 0, EMPCODE);
				bool known = db.Number("SELECT COUNT(*) FROM BASE_EMP WHERE EMPCODE=@p0", EMPCODE) > 0;
				MSG = known ? "" : "操作员不存在";
				RESULT = known ? 100 : 101;
			}
		}

		/// <summary>
		/// Stores the shift figures of a day for one cashier, or for every cashier when STATTYPE is 1
		/// (the daily run), replacing a run of the same shift, and logs the run.
		/// </summary>
		public void SP_ST_EMPPAYMENT(string STATDATE, string DPTCODE, string EMPCODE, string STATEMPCODE, decimal STATSN, decimal STATTYPE, ref string MSG, ref decimal RESULT)
		{
			string day = DbHelper.Day(STATDATE);
			using (DbHelper db = new DbHelper())
			{
				db.Exec("DELETE FROM ST_EMPPAYMENT WHERE STATDATE=@p0 AND STATSN=@p1 AND (@p2=1 OR EMPCODE=@p3)", day, STATSN, STATTYPE, EMPCODE);
				int emps = db.Exec("INSERT INTO ST_EMPPAYMENT SELECT a.EMPCODE" + Figures + "a.EMPCODE IS NOT NULL AND (@p5=1 OR a.EMPCODE=@p6) GROUP BY a.EMPCODE",
					day, DbHelper.DayAfter(STATDATE), STATSN, STATEMPCODE, DPTCODE, STATTYPE, EMPCODE);
				ST_DEPT_LOG.Add(db, DPTCODE, day, STATSN, 2, 0, emps, STATEMPCODE, 100, EMPCODE);
				db.Commit();
			}
			MSG = "结算员班统计完成";
			RESULT = 100;
		}

		/// <summary>A cashier's stored figures in a date range per shift (STATSN 0: every shift); RESULT is the number of shifts.</summary>
		public void RPT_EMPPAYMENTBYEMPDS(string EMPCODE, string SDATE, string EDATE, int STATSN, ref decimal RESULT, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT s.EMPCODE, " + StatColumns.Sums("SAVNO", "SAVMN", "LODNO", "LODMN", "NEWNO", "NEWMN", "NEWFARE", "WRITEOFFNO",
				"WRITEOFFMN", "WRITEOFFFARE", "LOSSNO", "LOSSMN", "LOSSFARE", "UNLOSSNO", "UNLOSSMN", "UNLOSSFARE", "RENEWNO", "RENEWMN", "RENEWFARE",
				"CORRECTNO", "CORRECTFARE", "RENTNO", "RENTFARE", "BACKNO", "BACKFARE", "BANKNO", "BANKMN") + ", s.STATSN FROM ST_EMPPAYMENT s"
				+ " WHERE s.EMPCODE=@p0 AND s.STATDATE>=@p1 AND s.STATDATE<=@p2 AND (@p3=0 OR s.STATSN=@p3) GROUP BY s.EMPCODE, s.STATSN ORDER BY s.STATSN",
				EMPCODE, DbHelper.Day(SDATE), DbHelper.Day(EDATE), STATSN);
			RESULT = ds.Tables[0].Rows.Count;
		}

		/// <summary>The stored figures of one cashier's shift.</summary>
		public void RPT_EMPPAYMENTBYEMPBANDS(string EMPCODE, string STATDATE, decimal STATSN, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT * FROM ST_EMPPAYMENT WHERE EMPCODE=@p0 AND STATDATE=@p1 AND STATSN=@p2", EMPCODE, DbHelper.Day(STATDATE), STATSN);
		}
	}
}
