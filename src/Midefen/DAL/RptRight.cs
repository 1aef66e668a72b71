using System.Collections;

namespace Midefen.DAL
{
	/// <summary>
	/// 报表权限: roles (RptRole, whose Rights lists report nodes as "3,5,"), the roles of users
	/// (RptUserRole) and the report nodes (RptNode)
	/// </summary>
	public class RptRight
	{
		/// <summary>同名的角色</summary>
		public ArrayList Select(string name)
		{
			return DbHelper.List("select * from RptRole where RoleName=@p0", name);
		}

		public int Create(string name, string descript)
		{
			return DbHelper.Execute("insert into RptRole(RoleName,Descript) values(@p0,@p1)", name, descript);
		}

		/// <summary>删除角色 and the users' links to it; returns the rows deleted</summary>
		public int Delete(short id)
		{
			return DbHelper.Execute("delete from RptUserRole where RoleId=@p0;delete from RptRole where RoleId=@p0", id);
		}

		/// <summary>设置角色的报表权限</summary>
		public int Update(short id, string right)
		{
			return DbHelper.Execute("update RptRole set Rights=@p1 where RoleId=@p0", id, right);
		}

		public int UpdateRole(short id, string descripion)
		{
			return DbHelper.Execute("update RptRole set Descript=@p1 where RoleId=@p0", id, descripion);
		}

		public ArrayList Select()
		{
			return DbHelper.List("select * from RptRole order by RoleId");
		}

		/// <summary>用户的角色 (Id is the link's key)</summary>
		public ArrayList Select(int UserId)
		{
			return DbHelper.List("select u.Id,r.* from RptUserRole u join RptRole r on r.RoleId=u.RoleId where u.UserId=@p0 order by r.RoleId", UserId);
		}

		/// <summary>角色的用户</summary>
		public ArrayList Select(short roleId)
		{
			return DbHelper.List("select u.Id,e.* from RptUserRole u join Employee e on e.EmployeeId=u.UserId where u.RoleId=@p0 order by e.EmployeeId", roleId);
		}

		/// <summary>删除用户的一个角色 (by the link's Id)</summary>
		public int Delete(int id)
		{
			return DbHelper.Execute("delete from RptUserRole where Id=@p0", id);
		}

		public int Create(int id, short rightId)
		{
			return DbHelper.Execute("insert into RptUserRole(UserId,RoleId) values(@p0,@p1)", id, rightId);
		}

		/// <summary>用户各角色的权限, one after the other ("3,5,3,")</summary>
		public string SelectRight(int userId)
		{
			return DbHelper.Scalar("select group_concat(ifnull(r.Rights,''),'') from RptUserRole u join RptRole r on r.RoleId=u.RoleId where u.UserId=@p0", userId) as string ?? "";
		}

		/// <summary>用户有权看的报表节点</summary>
		public ArrayList SelectNode(int UserId)
		{
			return DbHelper.List("select * from RptNode n where exists(select 1 from RptUserRole u join RptRole r on r.RoleId=u.RoleId " +
				"where u.UserId=@p0 and ','||r.Rights like '%,'||n.NodeId||',%') order by n.NodeId", UserId);
		}
	}
}
