/*
 * Lists one station's ports from BASE_STATION_PORT, ordered by PORT, as a DataSet.
 */
using System.Data;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_STATION_PORT: the ports of a station.</summary>
	public class BASE_STATION_PORT
	{
		public DataSet GetByStationDS(int STATIONID)
		{
			return DbHelper.Select("SELECT * FROM BASE_STATION_PORT WHERE STATIONID=@p0 ORDER BY PORT", STATIONID);
		}
	}
}
