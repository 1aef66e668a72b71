using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>MOD_REC: door and attendance events read at the terminals.</summary>
	public class MOD_REC
	{
		private const string Select = "SELECT c.OUTID AS outid, c.NAME AS name, c.SEX AS sex, v.ALLDPNAME AS alldpname, m.OPDT AS opdt,"
			+ " t.TERMNAME AS termname, m.EVENTNAME AS eventname FROM MOD_REC m JOIN BASE_CUSTOMERS c ON c.CUSTOMERID=m.CUSTOMERID"
			+ " LEFT JOIN BASE_TERM t ON t.TERMID=m.TERMID LEFT JOIN V_DEPT v ON v.DPCODE=substr(c.CUSTDEPT || '0000000000',1,10)"
			+ " WHERE m.OPDT>=@p0 AND m.OPDT<@p1 AND ";

		private static DataSet Query(string where, string SDATE, string EDATE, object value)
		{
			return DbHelper.Select(Select + where + " ORDER BY m.OPDT", DbHelper.Day(SDATE), DbHelper.DayAfter(EDATE), value);
		}

		/// <summary>Events of one terminal (type 1) or of all terminals of one station (type 3).</summary>
		public DataSet GetAllByTermID(string STATIONID, string TERMID, int TYPE, string SDATE, string EDATE)
		{
			if (TYPE == 3)
				return Query("t.STATIONID=@p2", SDATE, EDATE, STATIONID);
			return Query("m.TERMID=@p2", SDATE, EDATE, TERMID);
		}

		/// <summary>Events of a customer by external id (type 2), by name (type 4) or by card number (type 6).</summary>
		public DataSet GetAllByOutID(string VALUE, int TYPE, string SDATE, string EDATE)
		{
			if (TYPE == 4)
				return Query("c.NAME=@p2", SDATE, EDATE, VALUE);
			if (TYPE == 6)
				return Query("c.CARDNO=@p2", SDATE, EDATE, VALUE);
			return Query("c.OUTID=@p2", SDATE, EDATE, VALUE);
		}

		/// <summary>Events of the customers of a customer department and the departments below it.</summary>
		public DataSet GetAllByDeptID(string CUSTDEPT, string SDATE, string EDATE)
		{
			return Query("c.CUSTDEPT LIKE @p2 || '%'", SDATE, EDATE, CUSTDEPT);
		}
	}
}
