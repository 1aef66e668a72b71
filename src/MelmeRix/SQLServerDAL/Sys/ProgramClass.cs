/*
 * Access to a role's menu columns in Sys_ProgramClass. The role lists share ByRole as a reader or
 * a DataSet, and one lookup finds a column by exact name within a role.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.Sys
{
	/// <summary>
	/// 数据访问类ProgramClass: 程序类型 (a role's menu column)
	/// </summary>
	public class ProgramClass : TableBase<MelmeRix.Model.Sys.ProgramClass>
	{
		/// <summary>
		/// ProgramClassID breaks ties among equal ClassSort values.
		/// </summary>
		private const string ByRole = "select * from Sys_ProgramClass where RoleID=@p0 order by ClassSort,ProgramClassID";

		public ProgramClass() : base("Sys_ProgramClass", "ProgramClassID", "ProgramClassName,RoleID,ClassSort")
		{}

		public DbDataReader GetListByRoleID(string roleID)
		{
			return DbHelperSQL.ExecuteReader(ByRole, roleID);
		}

		public DataSet GetDataSetByRoleID(string roleID)
		{
			return DbHelperSQL.Query(ByRole, roleID);
		}

		public DbDataReader GetReaderByProgramClassNameAndRoleID(string ProgramClassName, int RoleID)
		{
			// Closing the reader closes its connection.
			return DbHelperSQL.ExecuteReader("select * from Sys_ProgramClass where ProgramClassName=@p0 and RoleID=@p1", ProgramClassName, RoleID);
		}
	}
}
