/*
 * Wraps the SQL Server data-access User class for user update, delete and reads, login checks,
 * program-access checks and role user lists. GetUserName is the only method that builds on another
 * method here.
 */
using System.Data;
using MelmeRix.Model.Sys;
using System.Data.SqlClient;
namespace MelmeRix.BLL.Sys
{
	/// <summary>
	/// User
	/// </summary>
	public partial class User
	{
		private readonly MelmeRix.SQLServerDAL.Sys.User dal=new MelmeRix.SQLServerDAL.Sys.User();
		public User()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.Sys.User model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int UserID)
		{
			
			dal.Delete(UserID);
		}

		public MelmeRix.Model.Sys.User GetModel(int UserID)
		{
			
			return dal.GetModel(UserID);
		}

		/// <summary>
		/// 根据UserID获得用户的姓名
		/// </summary>
		public string GetUserName(int UserID)
		{
			// If GetModel returns null for an unknown UserID, reading UserName throws
			// NullReferenceException.
			MelmeRix.Model.Sys.User UserModel=GetModel(UserID);
			return UserModel.UserName;
		}
		#endregion  BasicMethod


		/// <summary>
		/// 检查用户是否能登录
		/// </summary>
		/// <returns>
		/// rtnText[0]:retStatus
		/// </returns>
		public string[] CheckLogin(string loginName,string userPsd)
		{
			// The credentials go to the DAL as given. The first element of the returned array
			// holds the login status.
			return dal.CheckLogin(loginName,userPsd);
		}

		/// <summary>
		/// 该用户的该角色是否具有该程序
		/// </summary>
		public bool GetUserProgram(int userID,string programPath)
		{
			return dal.GetUserProgram(userID,programPath);
		}

		/// <summary>
		/// 获取用户角色列表
		/// </summary>
		public DataSet GetUserRoleList(int RoleID)
		{
			return dal.GetUserRoleList(RoleID);
		}
	}
}
