/*
 * Role access over Sys_Role, plus removal of a role's power codes.
 */
using System.Data;

namespace MelmeRix.SQLServerDAL.Sys
{
	/// <summary>
	/// 数据访问类Role: 角色
	/// </summary>
	public class Role : TableBase<MelmeRix.Model.Sys.Role>
	{
		public Role() : base("Sys_Role", "RoleID", "RoleName,RoleParentID,SystemID")
		{}

		/// <summary>
		/// 删除角色的权限代码
		/// </summary>
		public int DeleteRolePower(int RoleID)
		{
			// Removes only the role's Sys_Power rows; the role row stays.
			return DbHelperSQL.ExecuteSql("delete from Sys_Power where RoleID=@p0", RoleID);
		}

		public DataSet GetList(int RoleParentID)
		{
			return ListBy("RoleParentID", RoleParentID);
		}
	}
}
