/*
 * Passes technical-level dictionary add, update, delete and single-row reads to the SQL Server
 * data-access Technicalevel_B class. Lookups by TechnicalLevelID come back either as a
 * disconnected DataSet or as an open DbDataReader.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Technicalevel_B
	/// </summary>
	public partial class Technicalevel_B
	{
		private readonly MelmeRix.SQLServerDAL.MR.Technicalevel_B dal=new MelmeRix.SQLServerDAL.MR.Technicalevel_B();
		public Technicalevel_B()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.MR.Technicalevel_B model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Technicalevel_B model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int TechnicalLevelID)
		{
			
			dal.Delete(TechnicalLevelID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Technicalevel_B GetModel(int TechnicalLevelID)
		{
			
			return dal.GetModel(TechnicalLevelID);
		}

		/// <summary>
		/// 根据职称ID获取职称字典数据列表
		/// </summary>
		public DataSet GetListByTechnicalLevelID(int TechnicalLevelID)
		{
			// The DataSet is filled before return, so no reader or connection is left for the
			// caller to close.
			return dal.GetListByTechnicalLevelID(TechnicalLevelID);
		}

		/// <summary>
		/// 根据职称ID获取职称字典数据读取器
		/// </summary>
		public System.Data.Common.DbDataReader GetReaderByTechnicalLevelID(int TechnicalLevelID)
		{
			// The reader stays open after return. The caller reads it and then closes it, as
			// GetSystemPath in the Sys System class does.
			return dal.GetReaderByTechnicalLevelID(TechnicalLevelID);
		}
        #endregion  BasicMethod
	}
}
