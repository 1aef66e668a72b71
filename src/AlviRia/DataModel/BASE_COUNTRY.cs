/*
 * Lists every BASE_COUNTRY row as BASE_COUNTRYInfo objects, ordered by the text code COUNTRY.
 */
using System.Collections;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_COUNTRY: the countries.</summary>
	public class BASE_COUNTRY
	{
		public ArrayList GetAll()
		{
			return InfoMapper.ToList(typeof(BASE_COUNTRYInfo), DbHelper.Select("SELECT * FROM BASE_COUNTRY ORDER BY COUNTRY"));
		}
	}
}
