using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>REC_BLLT_BAT: recalled card batches; an OPDT other than 1900-01-01 means the batch may not be sold.</summary>
	public class REC_BLLT_BAT
	{
		public void Load(REC_BLLT_BATInfo info)
		{
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM REC_BLLT_BAT WHERE BATNUM=@p0", info.BATNUM));
		}
	}
}
