using System;
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>REC_SUBSIDY_MONTH_PLAN: each customer's planned subsidy per month (MONTH = first day of the month).</summary>
	public class REC_SUBSIDY_MONTH_PLAN
	{
		/// <summary>
		/// Per card type: the month, planned / put out / not put out counts and sums of the month,
		/// then the sums and counts of the month before.
		/// </summary>
		public void GETSUBSIDYMONTHDS(string MONTH, ref DataSet ds)
		{
			DateTime m = DateTime.Parse(MONTH);
			ds = DbHelper.Select("SELECT @p0 AS MONTH, p.CARDTYPE,"
				+ " SUM(p.MONTH=@p0) AS PLANNO, ROUND(SUM(CASE WHEN p.MONTH=@p0 THEN p.SUBSIDYFARE ELSE 0 END),2) AS PLANMN,"
				+ " SUM(p.MONTH=@p0 AND o.PUTOUTFC IS NOT NULL) AS PUTNO, ROUND(SUM(CASE WHEN p.MONTH=@p0 AND o.PUTOUTFC IS NOT NULL THEN p.SUBSIDYFARE ELSE 0 END),2) AS PUTMN,"
				+ " SUM(p.MONTH=@p0 AND o.PUTOUTFC IS NULL) AS NOTPUTNO, ROUND(SUM(CASE WHEN p.MONTH=@p0 AND o.PUTOUTFC IS NULL THEN p.SUBSIDYFARE ELSE 0 END),2) AS NOTPUTMN,"
				+ " ROUND(SUM(CASE WHEN p.MONTH=@p1 THEN p.SUBSIDYFARE ELSE 0 END),2) AS PREPLANMN, SUM(p.MONTH=@p1) AS PREPLANNO,"
				+ " ROUND(SUM(CASE WHEN p.MONTH=@p1 AND o.PUTOUTFC IS NOT NULL THEN p.SUBSIDYFARE ELSE 0 END),2) AS PREPUTMN, SUM(p.MONTH=@p1 AND o.PUTOUTFC IS NOT NULL) AS PREPUTNO,"
				+ " ROUND(SUM(CASE WHEN p.MONTH=@p1 AND o.PUTOUTFC IS NULL THEN p.SUBSIDYFARE ELSE 0 END),2) AS PRENOTPUTMN, SUM(p.MONTH=@p1 AND o.PUTOUTFC IS NULL) AS PRENOTPUTNO"
				+ " FROM REC_SUBSIDY_MONTH_PLAN p LEFT JOIN REC_SUBSIDY_PUTOUT o ON o.CUSTOMERID=p.CUSTOMERID AND o.MONTH=p.MONTH"
				+ " WHERE p.MONTH IN (@p0,@p1) GROUP BY p.CARDTYPE ORDER BY p.CARDTYPE",
				m.ToString("yyyy-MM-01"), m.AddMonths(-1).ToString("yyyy-MM-01"));
		}

		/// <summary>The plans of a month whose card type or subsidy is to change.</summary>
		public void GETSUBSIDYMONTHPLANCHANGEDS(string MONTH, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT c.NAME, c.OUTID, p.CARDTYPE, p.SUBSIDYFARE, p.NEWCARDTYPE, p.NEWSUBSIDYFARE FROM REC_SUBSIDY_MONTH_PLAN p"
				+ " JOIN BASE_CUSTOMERS c ON c.CUSTOMERID=p.CUSTOMERID WHERE p.MONTH=@p0 AND (p.NEWCARDTYPE<>p.CARDTYPE OR p.NEWSUBSIDYFARE<>p.SUBSIDYFARE)"
				+ " ORDER BY c.CUSTOMERID", DateTime.Parse(MONTH).ToString("yyyy-MM-01"));
		}
	}
}
