/*
 * Reads BASE_STATION ordered by STATIONID, either as a DataSet or mapped to BASE_STATIONInfo
 * objects.
 */
using System.Collections;
using System.Data;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_STATION: the stations the terminals hang on.</summary>
	public class BASE_STATION
	{
		public DataSet GetAllDS()
		{
			return DbHelper.Select("SELECT * FROM BASE_STATION ORDER BY STATIONID");
		}

		public ArrayList GetAll()
		{
			// Maps GetAllDS's result, so the list keeps the same order.
			return InfoMapper.ToList(typeof(BASE_STATIONInfo), GetAllDS());
		}

		/// <summary>
		/// Looks up by the STATIONID already set on info.
		/// </summary>
		public void Load(BASE_STATIONInfo info)
		{
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM BASE_STATION WHERE STATIONID=@p0", info.STATIONID));
		}
	}
}
