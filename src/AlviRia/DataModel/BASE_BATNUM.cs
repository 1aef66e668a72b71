using System.Collections;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_BATNUM: the card key batches; a card number is BATNUM * 65536 plus a running number.</summary>
	public class BASE_BATNUM
	{
		public ArrayList GetAll()
		{
			return InfoMapper.ToList(typeof(BASE_BATNUMInfo), DbHelper.Select("SELECT * FROM BASE_BATNUM ORDER BY BATNUM"));
		}

		public void Load(BASE_BATNUMInfo info)
		{
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM BASE_BATNUM WHERE BATNUM=@p0", info.BATNUM));
		}
	}
}
