/*
 * Passes job history record operations to the SQL Server data-access JobLog class. Add and Update
 * carry a department ID beside the model, and the list is queried by employee ID and work status
 * ID as strings.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// JobLog
	/// </summary>
	public partial class JobLog
	{
		private readonly MelmeRix.SQLServerDAL.MR.JobLog dal=new MelmeRix.SQLServerDAL.MR.JobLog();
		public JobLog()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(MelmeRix.Model.MR.JobLog model,int DepID)
		{
			// DepID travels separately from the model, so callers must supply it on every add and
			// update.
			return dal.Add(model,DepID);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.JobLog model,int DepID)
		{
			dal.Update(model,DepID);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int JobLogID)
		{
			
			dal.Delete(JobLogID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.JobLog GetModel(int JobLogID)
		{
			
			return dal.GetModel(JobLogID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string EmpID,string WorkStatusID)
		{
			return dal.GetList(EmpID,WorkStatusID);
		}


		#endregion  BasicMethod
	}
}
