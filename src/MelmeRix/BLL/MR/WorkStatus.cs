/*
 * Gives read-only access to work status rows by passing a string WorkStatusID to the SQL Server
 * data-access WorkStatus class.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// WorkStatus
	/// </summary>
	public partial class WorkStatus
	{
		private readonly MelmeRix.SQLServerDAL.MR.WorkStatus dal=new MelmeRix.SQLServerDAL.MR.WorkStatus();
		public WorkStatus()
		{}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string WorkStatusID)
		{
			return dal.GetList(WorkStatusID);
		}


	}
}
