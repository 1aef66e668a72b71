/*
 * Role power code access over Sys_Power: rows are read by role or in pages.
 */
using System.Data;

namespace MelmeRix.SQLServerDAL.Sys
{
	/// <summary>
	/// 数据访问类Power: 角色的权限代码 ("公司ID|部门ID,部门ID...")
	/// </summary>
	public class Power : TableBase<MelmeRix.Model.Sys.Power>
	{
		public Power() : base("Sys_Power", "PowerID", "RoleID,PowerCode")
		{}

		public DataSet GetListByRoleID(int roleID)
		{
			return ListBy("RoleID", roleID);
		}

		public DataSet GetList(int PageSize, int PageIndex, string strWhere)
		{
			// Pages are sorted by the key column, ascending; PageIndex 1 starts at offset 0.
			return DbHelperSQL.GetPage(Table, Key, PageSize, PageIndex, strWhere);
		}
	}
}
