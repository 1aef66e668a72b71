using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>REC_BLLT: one row per card issued; a LOSSDT other than 1900-01-01 puts the card on the black list.</summary>
	public class REC_BLLT
	{
		public void Load(REC_BLLTInfo info)
		{
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM REC_BLLT WHERE CARDNO=@p0", info.CARDNO));
		}
	}
}
