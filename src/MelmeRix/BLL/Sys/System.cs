using System.Data;
using MelmeRix.Model.Sys;
using SqlDataReader = System.Data.Common.DbDataReader;
namespace MelmeRix.BLL.Sys
{
	/// <summary>
	/// System
	/// </summary>
	public partial class System
	{
		/// <summary>
		/// This type shadows the System namespace inside MelmeRix.BLL.Sys, so framework types there
		/// need a full name.
		/// </summary>
		private readonly MelmeRix.SQLServerDAL.Sys.System dal=new MelmeRix.SQLServerDAL.Sys.System();
		public System()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.Sys.System model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.Sys.System model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int SystemID)
		{
			
			dal.Delete(SystemID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.Sys.System GetModel(int SystemID)
		{
			
			return dal.GetModel(SystemID);
		}
		/// <summary>
		/// 根据角色ID获取系统路径
		/// </summary>
		public string GetSystemPath(string curRoleID)
		{
			string systemPath=string.Empty;

			// int.Parse throws on a non-numeric role ID, before the reader is opened.
			SqlDataReader drSystem=dal.GetListByRoleID(int.Parse(curRoleID));
			if(drSystem.HasRows)
			{
				// Only the first row is read; any further systems for the role are ignored.
				drSystem.Read();
				systemPath=drSystem["SystemPath"].ToString();
			}
			// The reader is closed on the normal path only; an exception before this line leaves
			// it open.
			drSystem.Close();

			return systemPath;
		}

		/// <summary>
		/// 根据角色ID获取系统ID
		/// </summary>
		public int GetSystemIDByRoleID(string curRoleID)
		{
			// Stays 0 when the role has no system row.
			int systemID=0;

			SqlDataReader drSystem=dal.GetListByRoleID(int.Parse(curRoleID));
			if(drSystem.HasRows)
			{
				drSystem.Read();
				// int.Parse throws if SystemID is null or empty, and the reader is then never
				// closed.
				systemID=int.Parse(drSystem["SystemID"].ToString());
			}
			drSystem.Close();

			return systemID;
		}

		/// <summary>
		/// 根据系统ID获取程序类型和权限角色信息表数据集
		/// </summary>
		public DataSet GetListBySystemID(int SystemID)
		{
			return dal.GetListBySystemID(SystemID);
		}

		/// <summary>
		/// 在角色权限集治理模块中，根据角色—程序—权限关系集表主键ID删除记录
		/// </summary>
		public int DeleteProgramClassAndProgram(int ProgramClassID)
		{
			// Returns the data layer's result, passed on unchanged.
			return dal.DeleteProgramClassAndProgram(ProgramClassID);
		}

		/// <summary>
		/// 在角色权限集治理模块中，添加某权限角色的栏目信息
		/// </summary>
		public int InsertProgramClassAndProgram(int ProgramClassID,int ProgramID)
		{
			return dal.InsertProgramClassAndProgram(ProgramClassID,ProgramID);
		}
		#endregion  BasicMethod
	}
}
