/*
 * Reads every BASE_CARDTYPE row, ordered by CARDTYPE, into an ArrayList of new BASE_CARDTYPEInfo
 * objects through InfoMapper.
 */
using System.Collections;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_CARDTYPE: the card types.</summary>
	public class BASE_CARDTYPE
	{
		public ArrayList GetAll()
		{
			return InfoMapper.ToList(typeof(BASE_CARDTYPEInfo), DbHelper.Select("SELECT * FROM BASE_CARDTYPE ORDER BY CARDTYPE"));
		}
	}
}
