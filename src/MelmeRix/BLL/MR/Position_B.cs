/*
 * Passes position dictionary add, update, delete and single-row reads to the SQL Server
 * data-access Position_B class. Lookups by PositionID come back either as a disconnected DataSet
 * or as an open DbDataReader, so callers choose between holding data and holding a live reader.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Position_B
	/// </summary>
	public partial class Position_B
	{
		private readonly MelmeRix.SQLServerDAL.MR.Position_B dal=new MelmeRix.SQLServerDAL.MR.Position_B();
		public Position_B()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.MR.Position_B model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Position_B model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int PositionID)
		{
			
			dal.Delete(PositionID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Position_B GetModel(int PositionID)
		{
			
			return dal.GetModel(PositionID);
		}

		/// <summary>
		/// 根据职称ID获取职称字典数据列表
		/// </summary>
		public DataSet GetListByPositionID(int PositionID)
		{
			return dal.GetListByPositionID(PositionID);
		}

		/// <summary>
		/// 根据职称ID获取职称信息字典数据读取器
		/// </summary>
		public System.Data.Common.DbDataReader GetReaderByPositionID(int PositionID)
		{
			// The reader stays open after return. The caller reads it and then closes it, as
			// GetSystemPath in the Sys System class does.
			return dal.GetReaderByPositionID(PositionID);
		}
		#endregion  BasicMethod
	}
}
