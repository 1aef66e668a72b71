/*
 * Looks up terminals in BASE_TERM, either one by TERMID into an info object or those on a station
 * port, ordered by TERMID.
 */
using System.Collections;
using System.Data;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_TERM: the terminals, each on a station port and in a merchant department.</summary>
	public class BASE_TERM
	{
		public void Load(BASE_TERMInfo info)
		{
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM BASE_TERM WHERE TERMID=@p0", info.TERMID));
		}

		/// <summary>
		/// Takes int ids, while the typed-list lookup below takes decimals for the same columns.
		/// </summary>
		public DataSet GetByStationPortDS(int STATIONID, int PORT)
		{
			return DbHelper.Select("SELECT * FROM BASE_TERM WHERE STATIONID=@p0 AND PORT=@p1 ORDER BY TERMID", STATIONID, PORT);
		}

		/// <summary>
		/// Narrows one port's terminals to a single TERMTYPE and maps them to BASE_TERMInfo
		/// objects.
		/// </summary>
		public ArrayList GetByStationPortTerm(decimal STATIONID, decimal PORT, string TERMTYPE)
		{
			return InfoMapper.ToList(typeof(BASE_TERMInfo), DbHelper.Select(
				"SELECT * FROM BASE_TERM WHERE STATIONID=@p0 AND PORT=@p1 AND TERMTYPE=@p2 ORDER BY TERMID", STATIONID, PORT, TERMTYPE));
		}
	}
}
