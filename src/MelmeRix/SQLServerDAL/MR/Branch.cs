/*
 * Company table access: the base class gets the Branch table, its BranchID key and its writable
 * columns, and the two lists share one ordered query.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Branch: 公司
	/// </summary>
	public class Branch : TableBase<MelmeRix.Model.MR.Branch>
	{
		/// <summary>
		/// BranchID breaks ties, so branches with equal BranchOrder keep a stable order.
		/// </summary>
		private const string List = "select * from Branch order by BranchOrder,BranchID";

		public Branch() : base("Branch", "BranchID", "BranchName,BranchCode,BranchOrder")
		{}

		public DataSet GetList()
		{
			return DbHelperSQL.Query(List);
		}

		public DbDataReader GetListDataReader()
		{
			return DbHelperSQL.ExecuteReader(List);
		}
	}
}
