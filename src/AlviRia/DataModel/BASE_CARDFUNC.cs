/*
 * Reads every BASE_CARDFUNC row, ordered by CARDFUNC, into a list of new BASE_CARDFUNCInfo objects
 * through InfoMapper.ToList.
 */
using System.Collections;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_CARDFUNC: the card functions.</summary>
	public class BASE_CARDFUNC
	{
		public ArrayList GetAll()
		{
			return InfoMapper.ToList(typeof(BASE_CARDFUNCInfo), DbHelper.Select("SELECT * FROM BASE_CARDFUNC ORDER BY CARDFUNC"));
		}
	}
}
