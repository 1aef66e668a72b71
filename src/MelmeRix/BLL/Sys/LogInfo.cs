/*
 * Adds, deletes and pages through log entries via the SQL Server data-access LogInfo class; it has
 * no update or single-record read.
 */
using System.Data;
using MelmeRix.Model.Sys;
namespace MelmeRix.BLL.Sys
{
	/// <summary>
	/// LogInfo
	/// </summary>
	public partial class LogInfo
	{
		private readonly MelmeRix.SQLServerDAL.Sys.LogInfo dal=new MelmeRix.SQLServerDAL.Sys.LogInfo();
		public LogInfo()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(MelmeRix.Model.Sys.LogInfo model)
		{
			dal.Add(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int LogID)
		{
			
			dal.Delete(LogID);
		}

		/// <summary>
		/// 获得分页数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			// PageSize, PageIndex and the strWhere filter text go to the DAL unchanged, so paging
			// and filtering rules live there.
			return dal.GetList(PageSize,PageIndex,strWhere);
		}

		#endregion  BasicMethod
	}
}
