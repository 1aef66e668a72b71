using System.Collections;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>V_DEPT: customer departments with the four level codes and names joined.</summary>
	public class V_DEPT
	{
		public ArrayList GetByName(string DPNAME)
		{
			return InfoMapper.ToList(typeof(V_DEPTInfo), DbHelper.Select("SELECT * FROM V_DEPT WHERE DPNAME=@p0", DPNAME));
		}
	}
}
