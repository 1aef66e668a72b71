using System.Data;
using MelmeRix.Model.Sys;
namespace MelmeRix.BLL.Sys
{
	/// <summary>
	/// Role
	/// </summary>
	public partial class Role
	{
		/// <summary>
		/// Roles; GetParentID decides whether the branch and department lists are filtered.
		/// </summary>
		private readonly MelmeRix.SQLServerDAL.Sys.Role dal=new MelmeRix.SQLServerDAL.Sys.Role();
		public Role()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.Sys.Role model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.Sys.Role model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int RoleID)
		{
			
			dal.Delete(RoleID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.Sys.Role GetModel(int RoleID)
		{
			
			return dal.GetModel(RoleID);
		}

		/// <summary>
		/// 根据RoleID获取父RoleID
		/// </summary>
		public int GetParentID(int RoleID)
		{
			MelmeRix.Model.Sys.Role roleModel=dal.GetModel(RoleID);
			// Throws if the role is not found; the filters above treat values above 1 as
			// restricted.
			return roleModel.RoleParentID;
		}

		/// <summary>
		/// 根据角色ID删除角色权限表中的相关权限记录
		/// </summary>
		public void DeleteRolePower(int RoleID)
		{
			// This deletes only the role's permission rows, not the role itself.
			dal.DeleteRolePower(RoleID);
		}

		/// <summary>
		/// 获得权限角色列表
		/// </summary>
		public DataSet GetList(int RoleParentID)
		{
			// Lists the child roles of the given parent ID.
			return dal.GetList(RoleParentID);
		}

		#endregion  BasicMethod
	}
}
