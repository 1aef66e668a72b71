using System;
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>REC_SUBSIDY_NOT_PUTOUT: the view of planned subsidies not yet put out.</summary>
	public class REC_SUBSIDY_NOT_PUTOUT
	{
		// filler the BLL passes for "any identity card number"
		private const string NOIDCARDNO = "111111111111111111";

		/// <summary>A customer's subsidies not yet put out from the month of BEGINDT on.</summary>
		public void PROC_GETSUBSIDYNOTPUTOUTDS(decimal CUSTOMERID, string BEGINDT, ref DataSet ds)
		{
			ds = DbHelper.Select("SELECT * FROM REC_SUBSIDY_NOT_PUTOUT WHERE CUSTOMERID=@p0 AND MONTH>=@p1 ORDER BY MONTH",
				CUSTOMERID, DateTime.Parse(BEGINDT).ToString("yyyy-MM-01"));
		}

		/// <summary>
		/// Subsidies of the months from DT1 to DT2 for the customers of a customer department, not put
		/// out (FLAG 1) or put out (otherwise, with the station and terminal that put them out).
		/// </summary>
		public void PROC_Subsidy_not_putoutDS(string CUSTDEPT, decimal FLAG, string IDCARDNO, string DT1, string DT2, ref DataSet ds)
		{
			string where = " WHERE c.CUSTDEPT LIKE @p0 || '%' AND p.MONTH>=@p1 AND p.MONTH<=@p2 AND (@p3=@p4 OR c.IDCARDNO=@p3) ORDER BY c.CUSTOMERID, p.MONTH";
			string sql = FLAG == 1
				? "SELECT c.CUSTDEPT AS custdept, c.NAME AS name, p.CARDTYPE AS cardtype, p.SUBSIDYFARE AS subsidyfare, c.CARDSFID AS cardsf,"
					+ " p.MONTH, c.OUTID AS outid, c.STATUS AS status FROM REC_SUBSIDY_NOT_PUTOUT p JOIN BASE_CUSTOMERS c ON c.CUSTOMERID=p.CUSTOMERID"
				: "SELECT c.CUSTDEPT AS custdept, c.NAME AS name, p.CARDTYPE AS cardtype, p.SUBSIDYFARE AS subsidy, s.STATNAME AS statname,"
					+ " p.MONTH, c.OUTID AS outid, p.PUTOUTDT AS putoutdt, p.TERMID AS termid, c.STATUS AS status FROM REC_SUBSIDY_PUTOUT p"
					+ " JOIN BASE_CUSTOMERS c ON c.CUSTOMERID=p.CUSTOMERID LEFT JOIN BASE_TERM t ON t.TERMID=p.TERMID"
					+ " LEFT JOIN BASE_STATION s ON s.STATIONID=t.STATIONID";
			ds = DbHelper.Select(sql + where, CUSTDEPT, DateTime.Parse(DT1).ToString("yyyy-MM-01"), DateTime.Parse(DT2).ToString("yyyy-MM-01"),
				IDCARDNO, NOIDCARDNO);
		}
	}
}
