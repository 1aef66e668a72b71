/*
 * Lists departments, either all of them or those matched in part by name and location.
 */
using System.Collections;
using System.Data;

namespace Midefen.DAL
{
	/// <summary>
	/// 部门
	/// </summary>
	public class Department
	{
		public ArrayList Select()
		{
			return DbHelper.List("select * from Department order by DepartmentId");
		}

		/// <summary>
		/// 按名称、地点 (in part) 查询
		/// </summary>
		public void Select(string DepartName, string Location, out DataSet ds)
		{
			// Location is wrapped in ifnull, so a null location still matches an empty search.
			// DepartName is not wrapped, so a null name never matches.
			ds = DbHelper.Query("select * from Department where DepartName like '%'||@p0||'%' and ifnull(Location,'') like '%'||@p1||'%' order by DepartmentId", DepartName, Location);
		}
	}
}
