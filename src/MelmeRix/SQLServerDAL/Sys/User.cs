/*
 * Checks a login against Sys_User, tells whether a user's role reaches a program path, and lists
 * the users of a role. Adding, updating, deleting and fetching one user come from TableBase, using
 * the table, key and columns given to its constructor.
 */
using System;
using System.Data;

namespace MelmeRix.SQLServerDAL.Sys
{
	/// <summary>
	/// 数据访问类User: 用户
	/// </summary>
	public class User : TableBase<MelmeRix.Model.Sys.User>
	{
		/// <summary>
		/// TableBase builds its insert and update statements from this column list.
		/// </summary>
		public User() : base("Sys_User", "UserID", "LoginName,UserPsd,UserName,RoleID,EmpID")
		{}

		/// <summary>
		/// 登录检查: [0] 状态 ("0" 无此用户, "1" 成功, "2" 密码错误); on success [1] UserID, [2] UserName, [3] RoleID
		/// </summary>
		public string[] CheckLogin(string loginName, string userPsd)
		{
			MelmeRix.Model.Sys.User user = DbHelperSQL.GetModel<MelmeRix.Model.Sys.User>("select * from Sys_User where LoginName=@p0", loginName);
			if (user == null)
				return new string[] { "0" };
			// Exact, case-sensitive string comparison with the stored password.
			if (user.UserPsd != userPsd)
				return new string[] { "2" };
			return new string[] { "1", user.UserID.ToString(), user.UserName, user.RoleID.ToString() };
		}

		/// <summary>
		/// 用户的角色是否有该路径的程序
		/// </summary>
		public bool GetUserProgram(int userID, string programPath)
		{
			// Follows the user to the role's program classes, then to their programs. Any match at
			// the path, even through several classes, makes the result true.
			return Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from Sys_User u join Sys_ProgramClass pc on pc.RoleID=u.RoleID " +
				"join Sys_ClassProgram cp on cp.ProgramClassID=pc.ProgramClassID join Sys_Program p on p.ProgramID=cp.ProgramID " +
				"where u.UserID=@p0 and p.ProgramPath=@p1", userID, programPath)) > 0;
		}

		public DataSet GetUserRoleList(int RoleID)
		{
			return ListBy("RoleID", RoleID);
		}
	}
}
