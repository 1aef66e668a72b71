/*
 * Passes program class (first-level menu) operations to the SQL Server data-access ProgramClass
 * class. These are add, update, delete and read by ID, plus lookups by role returned as an open
 * reader or a DataSet. Role IDs arrive as strings for the list calls but as an int for the name
 * lookup.
 */
using System.Data;
using MelmeRix.Model.Sys;
using SqlDataReader = System.Data.Common.DbDataReader;
namespace MelmeRix.BLL.Sys
{
	/// <summary>
	/// ProgramClass 程序类型表
	/// </summary>
	public partial class ProgramClass
	{
		private readonly MelmeRix.SQLServerDAL.Sys.ProgramClass dal=new MelmeRix.SQLServerDAL.Sys.ProgramClass();
		public ProgramClass()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.Sys.ProgramClass model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.Sys.ProgramClass model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ProgramClassID)
		{
			
			dal.Delete(ProgramClassID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.Sys.ProgramClass GetModel(int ProgramClassID)
		{
			
			return dal.GetModel(ProgramClassID);
		}

		/// <summary>
		/// 根据角色ID获得程序类型列表
		/// </summary>
		public SqlDataReader GetListByRoleID(string roleID)
		{
			// roleID is a string here and reaches the DAL unchanged. The returned reader must be
			// closed by the caller.
			return dal.GetListByRoleID(roleID);
		}

		/// <summary>
		/// 根据角色ID获取程序一级类别列表
		/// </summary>
		public DataSet GetDataSetByRoleID(string roleID)
		{
			return dal.GetDataSetByRoleID(roleID);
		}

		/// <summary>
		/// 根据系统菜单一级目录名，和具体角色ID获得该栏目信息
		/// </summary>
		public SqlDataReader GetReaderByProgramClassNameAndRoleID(string ProgramClassName,int RoleID)
		{
			// Matches on the first-level menu name plus an int RoleID, unlike the string role IDs
			// above. The reader is returned open.
			return dal.GetReaderByProgramClassNameAndRoleID(ProgramClassName,RoleID);
		}
		#endregion  BasicMethod
	}
}
