using System.Data;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_AREA: the service areas (SERVERID of departments and customers).</summary>
	public class BASE_AREA
	{
		public void Load(BASE_AREAInfo info)
		{
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM BASE_AREA WHERE AREAID=@p0", info.AREAID));
		}

		public DataSet GetAllDS()
		{
			return DbHelper.Select("SELECT * FROM BASE_AREA ORDER BY AREAID");
		}
	}
}
