using System.Data;
using MelmeRix.Model.Sys;
namespace MelmeRix.BLL.Sys
{
	/// <summary>
	/// Power
	/// </summary>
	public partial class Power
	{
		/// <summary>
		/// Role permission records; every method forwards to the data-layer object.
		/// </summary>
		private readonly MelmeRix.SQLServerDAL.Sys.Power dal=new MelmeRix.SQLServerDAL.Sys.Power();
		public Power()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.Sys.Power model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.Sys.Power model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int PowerID)
		{
			
			dal.Delete(PowerID);
		}

		/// <summary>
		/// 根据RoleID获得数据
		/// 该方法可以获取某角色的权限集点
		/// </summary>
		public DataSet GetListByRoleID(int roleID)
		{
			// Each row holds a powerCode, which PowerSet.GetPowerList splits into branch and
			// department IDs.
			return dal.GetListByRoleID(roleID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			// The filter text is passed through unchanged.
			return dal.GetList(PageSize,PageIndex,strWhere);
		}
		#endregion  BasicMethod
	}
}
