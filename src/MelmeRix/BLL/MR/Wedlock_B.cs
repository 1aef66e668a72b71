/*
 * Passes marital-status dictionary add, update, delete and single-row reads to the SQL Server
 * data-access Wedlock_B class. Lookups by WedlockID come back either as a disconnected DataSet or
 * as an open DbDataReader.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Wedlock_B
	/// </summary>
	public partial class Wedlock_B
	{
		private readonly MelmeRix.SQLServerDAL.MR.Wedlock_B dal=new MelmeRix.SQLServerDAL.MR.Wedlock_B();
		public Wedlock_B()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.MR.Wedlock_B model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Wedlock_B model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int WedLockID)
		{
			
			dal.Delete(WedLockID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Wedlock_B GetModel(int WedLockID)
		{
			
			return dal.GetModel(WedLockID);
		}

		/// <summary>
		/// 根据婚姻ID获取婚姻字典数据列表
		/// </summary>
		public DataSet GetListByWedlockID(int WedlockID)
		{
			return dal.GetListByWedlockID(WedlockID);
		}

		/// <summary>
		/// 根据婚姻ID获取婚姻信息字典数据读取器
		/// </summary>
		public System.Data.Common.DbDataReader GetReaderByWedlockID(int WedlockID)
		{
			// The reader stays open after return. The caller reads it and then closes it, as
			// GetSystemPath in the Sys System class does.
			return dal.GetReaderByWedlockID(WedlockID);
		}
		#endregion  BasicMethod
	}
}
