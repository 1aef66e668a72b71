/*
 * Passes program (menu entry) operations to the SQL Server data-access Program class. These cover
 * add, update, delete, single reads, lists by system, role or program class, and sort swapping.
 * Only GetProgramList7System7ProgramClass reshapes its result, returning a view of the first table
 * instead of the DataSet.
 */
using System.Data;
using MelmeRix.Model.Sys;
using SqlDataReader = System.Data.Common.DbDataReader;
namespace MelmeRix.BLL.Sys
{
	/// <summary>
	/// Program
	/// </summary>
	public partial class Program
	{
		private readonly MelmeRix.SQLServerDAL.Sys.Program dal=new MelmeRix.SQLServerDAL.Sys.Program();
		public Program()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.Sys.Program model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.Sys.Program model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ProgramID,int SystemID)
		{
			
			// Delete needs both ProgramID and SystemID, unlike GetModel, which takes ProgramID
			// alone.
			dal.Delete(ProgramID,SystemID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.Sys.Program GetModel(int ProgramID)
		{
			
			return dal.GetModel(ProgramID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			return dal.GetList();
		}

		/// <summary>
		/// 左侧显示某用户拥有的程序菜单
		/// </summary>
		public DataSet GetListForFrameLeft(int roleID)
		{
			// roleID selects the menu list for the left frame; the DAL does the filtering by role.
			return dal.GetListForFrameLeft(roleID);
		}

		/// <summary>
		/// 获得某系统下的程序名称列表
		/// </summary>
		public DataSet GetList(int SystemID)
		{
			return dal.GetList(SystemID);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 根据ProgramClassID获得数据列表
		/// </summary>
		public SqlDataReader GetListByProgramClassID(int programClassID)
		{
			// Returns an open reader that the caller must close. GetDataSetByProgramClassID takes
			// the same key and returns a DataSet instead.
			return dal.GetListByProgramClassID(programClassID);
		}

		/// <summary>
		/// 根据ProgramClassID获得数据列表
		/// 三级菜单根据栏目分类
		/// 主要用于权限代码表的
		/// 第一个二级菜单和第一个三级菜单显示时需要显示下一级的菜单公司及部门的checkbox（因为权限只针对菜单）
		/// </summary>
		public DataSet GetDataSetByProgramClassID(int programClassID)
		{
			return dal.GetDataSetByProgramClassID(programClassID);
		}

		/// <summary>
		/// 根据主菜单栏目ID获取数据集
		/// </summary>
		public DataSet GetExistProgramByClassID(int ProgramClassID)
		{
			return dal.GetExistProgramByClassID(ProgramClassID);
		}

		/// <summary>
		/// 根据角色ID，主菜单栏目ID获取数据集
		/// </summary>
		public DataSet GetExistProgramByClassIDAndRoleID(int ProgramClassID,int RoleID)
		{
			return dal.GetExistProgramByClassIDAndRoleID(ProgramClassID,RoleID);
		}

		/// <summary>
		/// 交换文件排序
		/// </summary>
		public void SwapSort(int UpID,int DownID)
		{
			// Both IDs go to the DAL in one call, which exchanges their sort positions.
			dal.SwapSort(UpID,DownID);
		}

		/// <summary>
		/// 获取程序列表，绑定系统和程序栏目
		/// </summary>
		public DataView GetProgramList7System7ProgramClass()
		{
			// Only Tables[0] is used. Its DefaultView lets callers sort or filter without copying
			// rows, and a DataSet with no tables would throw IndexOutOfRangeException here.
			return dal.GetProgramList7System7ProgramClass().Tables[0].DefaultView;
		}


		#endregion  ExtensionMethod
	}
}
