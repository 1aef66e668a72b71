using System;
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>ST_DEPT_LOG: one row per statistics run (STATTYPE 1 terminal shift, 2 cashier shift, 3 daily).</summary>
	public class ST_DEPT_LOG
	{
		internal static void Add(DbHelper db, string DPTCODE, string STATDATE, decimal STATSN, decimal STATTYPE, decimal TERMNUM, decimal EMPNUM,
			string STATEMPCODE, decimal RESULT, string EMPCODE)
		{
			db.Exec("INSERT INTO ST_DEPT_LOG (DPTCODE, STATDATE, STATSN, STATTYPE, TERMNUM, EMPNUM, STATEMPCODE, RESULT, STATDT, EMPCODE)"
				+ " VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)", DPTCODE, STATDATE, STATSN, STATTYPE, TERMNUM, EMPNUM, STATEMPCODE, RESULT,
				DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), EMPCODE);
		}

		/// <summary>The highest shift number of a department (or, for cashier shifts, of a cashier) on a day; 0 when none.</summary>
		public void GetMaxStatSN(string CODE, string STATDATE, decimal STATTYPE, ref decimal STATSN)
		{
			using (DbHelper db = new DbHelper())
			{
				STATSN = db.Number("SELECT MAX(STATSN) FROM ST_DEPT_LOG WHERE STATDATE=@p1 AND STATTYPE=@p2 AND "
					+ (STATTYPE == 2 ? "EMPCODE" : "DPTCODE") + "=@p0", CODE, DbHelper.Day(STATDATE), STATTYPE);
			}
		}

		/// <summary>The runs of a department in a date range (STATSN 0 for every shift); TOTAL is their number.</summary>
		public void PROC_QUERYSTLOGDS(string DPTCODE, string SDATE, string EDATE, decimal STATSN, decimal STATTYPE, ref decimal TOTAL, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT * FROM ST_DEPT_LOG WHERE DPTCODE=@p0 AND STATDATE>=@p1 AND STATDATE<=@p2 AND (@p3=0 OR STATSN=@p3)"
				+ " AND STATTYPE=@p4 ORDER BY STATDATE, STATSN", DPTCODE, DbHelper.Day(SDATE), DbHelper.Day(EDATE), STATSN, STATTYPE);
			TOTAL = ds.Tables[0].Rows.Count;
		}
	}
}
