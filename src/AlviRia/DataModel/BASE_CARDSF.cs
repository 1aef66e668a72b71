/*
 * Reads every BASE_CARDSF row, ordered by CARDSF, into an ArrayList of BASE_CARDSFInfo objects
 * through InfoMapper.
 */
using System.Collections;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_CARDSF: the charging modes.</summary>
	public class BASE_CARDSF
	{
		public ArrayList GetAll()
		{
			return InfoMapper.ToList(typeof(BASE_CARDSFInfo), DbHelper.Select("SELECT * FROM BASE_CARDSF ORDER BY CARDSF"));
		}
	}
}
