/*
 * Passes nation dictionary add, update, delete and single-row reads to the SQL Server data-access
 * Nation_B class. Lookups by NationID come back either as a disconnected DataSet or as an open
 * DbDataReader.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Nation_B
	/// </summary>
	public partial class Nation_B
	{
		private readonly MelmeRix.SQLServerDAL.MR.Nation_B dal=new MelmeRix.SQLServerDAL.MR.Nation_B();
		public Nation_B()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.MR.Nation_B model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Nation_B model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int NationID)
		{
			
			dal.Delete(NationID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Nation_B GetModel(int NationID)
		{
			
			return dal.GetModel(NationID);
		}

		/// <summary>
		/// 根据民族ID获取民族字典数据列表
		/// </summary>
		public DataSet GetListByNationID(int NationID)
		{
			return dal.GetListByNationID(NationID);
		}

		/// <summary>
		/// 根据民族ID获取民族字典数据读取器
		/// </summary>
		public System.Data.Common.DbDataReader GetReaderByNationID(int NationID)
		{
			// The reader stays open after return. The caller reads it and then closes it, as
			// GetSystemPath in the Sys System class does.
			return dal.GetReaderByNationID(NationID);
		}
		#endregion  BasicMethod
	}
}
