using System;
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>REC_SUBSIDY_PUTOUT: subsidies put out on the cards.</summary>
	public class REC_SUBSIDY_PUTOUT
	{
		/// <summary>Per card type the sum and count of a month's subsidies: planned (TYPE 0), put out (1) or not put out (2).</summary>
		public void GETSUBSIDYMONTHDS(string MONTH, int TYPE, ref DataSet ds)
		{
			string table = TYPE == 1 ? "REC_SUBSIDY_PUTOUT" : TYPE == 2 ? "REC_SUBSIDY_NOT_PUTOUT" : "REC_SUBSIDY_MONTH_PLAN";
			ds = DbHelper.Select("SELECT CARDTYPE, ROUND(SUM(SUBSIDYFARE),2) AS SUBSIDYFARE, COUNT(*) AS SUBSIDYNO FROM " + table
				+ " WHERE MONTH=@p0 GROUP BY CARDTYPE ORDER BY CARDTYPE", DateTime.Parse(MONTH).ToString("yyyy-MM-01"));
		}

		public void GetByCustIDDateDS(decimal CUSTOMERID, string BEGINDT, string ENDDT, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT * FROM REC_SUBSIDY_PUTOUT WHERE CUSTOMERID=@p0 AND PUTOUTDT>=@p1 AND PUTOUTDT<@p2 ORDER BY PUTOUTDT",
				CUSTOMERID, DbHelper.Day(BEGINDT), DbHelper.DayAfter(ENDDT));
		}
	}
}
