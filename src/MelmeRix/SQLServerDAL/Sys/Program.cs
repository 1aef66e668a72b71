/*
 * Menu program access. Programs belong to a system and carry their own ProgramClassID, but menu
 * columns reach them through the Sys_ClassProgram link table. InClass and the role menu query join
 * that table. Most lists share Order, by ProgramSort then ProgramID.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.Sys
{
	/// <summary>
	/// 数据访问类Program: 程序 (menu programs)
	/// </summary>
	public class Program : TableBase<MelmeRix.Model.Sys.Program>
	{
		private const string Order = " order by p.ProgramSort,p.ProgramID";
		/// <summary>
		/// The inner join shows only programs linked to a column; the trailing space lets a join or
		/// where clause follow.
		/// </summary>
		private const string InClass = "select p.* from Sys_Program p join Sys_ClassProgram cp on cp.ProgramID=p.ProgramID ";

		public Program() : base("Sys_Program", "ProgramID", "SystemID,ProgramClassID,ProgramName,ProgramPath,ProgramSort")
		{}

		/// <summary>
		/// Deletes nothing when the program belongs to another system; returns the rows deleted.
		/// </summary>
		public int Delete(int ProgramID, int SystemID)
		{
			return DbHelperSQL.ExecuteSql("delete from Sys_Program where ProgramID=@p0 and SystemID=@p1", ProgramID, SystemID);
		}

		public DataSet GetList()
		{
			return DbHelperSQL.Query("select * from Sys_Program p" + Order);
		}

		/// <summary>
		/// 角色的程序菜单
		/// </summary>
		public DataSet GetListForFrameLeft(int roleID)
		{
			// Programs reach the role through the link table and the column's RoleID. Rows are
			// ordered by column, then program, so a program linked to two of the role's columns
			// appears twice.
			return DbHelperSQL.Query("select p.*,pc.ProgramClassName from Sys_Program p join Sys_ClassProgram cp on cp.ProgramID=p.ProgramID " +
				"join Sys_ProgramClass pc on pc.ProgramClassID=cp.ProgramClassID where pc.RoleID=@p0 order by pc.ClassSort,p.ProgramSort", roleID);
		}

		public DataSet GetList(int SystemID)
		{
			return DbHelperSQL.Query("select * from Sys_Program p where p.SystemID=@p0" + Order, SystemID);
		}

		public DbDataReader GetListByProgramClassID(int programClassID)
		{
			// Filters on the program's own ProgramClassID column, not on the link table.
			return DbHelperSQL.ExecuteReader("select * from Sys_Program p where p.ProgramClassID=@p0" + Order, programClassID);
		}

		public DataSet GetDataSetByProgramClassID(int programClassID)
		{
			return DbHelperSQL.Query("select * from Sys_Program p where p.ProgramClassID=@p0" + Order, programClassID);
		}

		/// <summary>
		/// 栏目中已有的程序
		/// </summary>
		public DataSet GetExistProgramByClassID(int ProgramClassID)
		{
			return DbHelperSQL.Query(InClass + "where cp.ProgramClassID=@p0" + Order, ProgramClassID);
		}

		public DataSet GetExistProgramByClassIDAndRoleID(int ProgramClassID, int RoleID)
		{
			// Empty unless the column belongs to the given role.
			return DbHelperSQL.Query(InClass + "join Sys_ProgramClass pc on pc.ProgramClassID=cp.ProgramClassID where cp.ProgramClassID=@p0 and pc.RoleID=@p1" + Order, ProgramClassID, RoleID);
		}

		/// <summary>
		/// 交换两个程序的排序
		/// </summary>
		public void SwapSort(int UpID, int DownID)
		{
			// Each row takes the pair's total minus its own sort: sorts 3 and 5 total 8, giving 5
			// and 3. If only one ID exists, or both are the same, that row's sort becomes 0.
			DbHelperSQL.ExecuteSql("update Sys_Program set ProgramSort=(select sum(ProgramSort) from Sys_Program where ProgramID in (@p0,@p1))-ProgramSort where ProgramID in (@p0,@p1)", UpID, DownID);
		}

		public DataSet GetProgramList7System7ProgramClass()
		{
			// Left joins keep programs whose system or class is missing, with null names.
			return DbHelperSQL.Query("select p.*,s.SystemName,pc.ProgramClassName from Sys_Program p left join Sys_System s on s.SystemID=p.SystemID " +
				"left join Sys_ProgramClass pc on pc.ProgramClassID=p.ProgramClassID" + Order);
		}
	}
}
