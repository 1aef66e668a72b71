/*
 * Reads every nation, ordered by NATION, into a list of BASE_NATIONInfo objects.
 */
using System.Collections;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_NATION: the nations.</summary>
	public class BASE_NATION
	{
		public ArrayList GetAll()
		{
			return InfoMapper.ToList(typeof(BASE_NATIONInfo), DbHelper.Select("SELECT * FROM BASE_NATION ORDER BY NATION"));
		}
	}
}
