/*
 * Passes add, update and delete calls for education-category dictionary rows to the SQL Server
 * data-access Educat_B class. The lookup by ID is offered both as a DataSet and as an open reader.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Educat_B
	/// </summary>
	public partial class Educat_B
	{
		private readonly MelmeRix.SQLServerDAL.MR.Educat_B dal=new MelmeRix.SQLServerDAL.MR.Educat_B();
		public Educat_B()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.MR.Educat_B model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Educat_B model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int EduCatID)
		{
			
			dal.Delete(EduCatID);
		}

		/// <summary>
		/// 根据学历ID获取学历信息数据集
		/// </summary>
		public DataSet GetListByEduCatID(int eduCatID)
		{
			return dal.GetListByEduCatID(eduCatID);
		}

		/// <summary>
		/// 根据学历ID获取学历信息数据读取器
		/// </summary>
		public System.Data.Common.DbDataReader GetReaderByEduCatID(int eduCatID)
		{
			// The reader stays open after return and the caller must close it after reading,
			// unlike the disconnected DataSet from GetListByEduCatID.
			return dal.GetReaderByEduCatID(eduCatID);
		}
		#endregion  BasicMethod
	}
}
