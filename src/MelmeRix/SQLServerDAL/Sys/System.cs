/*
 * System access over Sys_System. It also reads each role's menu columns within a system and edits
 * the Sys_ClassProgram links between columns and programs.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.Sys
{
	/// <summary>
	/// 数据访问类System: 系统, and the program-class/program relation of the role power screens
	/// </summary>
	public class System : TableBase<MelmeRix.Model.Sys.System>
	{
		public System() : base("Sys_System", "SystemID", "SystemName,SystemPath")
		{}

		/// <summary>
		/// 角色所属的系统
		/// </summary>
		public DbDataReader GetListByRoleID(int roleID)
		{
			return DbHelperSQL.ExecuteReader("select s.* from Sys_System s join Sys_Role r on r.SystemID=s.SystemID where r.RoleID=@p0", roleID);
		}

		/// <summary>
		/// 系统下各角色的程序类型
		/// </summary>
		public DataSet GetListBySystemID(int SystemID)
		{
			// The inner join drops columns whose role is missing; rows are grouped by role, then
			// column order.
			return DbHelperSQL.Query("select pc.*,r.RoleName from Sys_ProgramClass pc join Sys_Role r on r.RoleID=pc.RoleID where r.SystemID=@p0 order by pc.RoleID,pc.ClassSort", SystemID);
		}

		public int DeleteProgramClassAndProgram(int ProgramClassID)
		{
			// Removes only the link rows; the column and its programs stay.
			return DbHelperSQL.ExecuteSql("delete from Sys_ClassProgram where ProgramClassID=@p0", ProgramClassID);
		}

		public int InsertProgramClassAndProgram(int ProgramClassID, int ProgramID)
		{
			// Adds one link row and returns 1.
			return DbHelperSQL.ExecuteSql("insert into Sys_ClassProgram(ProgramClassID,ProgramID) values(@p0,@p1)", ProgramClassID, ProgramID);
		}
	}
}
