/*
 * Department table access. Generic work goes through the base class. The list queries join each
 * department to its company name and sort by DepOrder, then DepID. Writes bind the model's
 * properties by name.
 */
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Department: 部门
	/// </summary>
	public class Department : TableBase<MelmeRix.Model.MR.Department>
	{
		/// <summary>
		/// The left join keeps departments whose branch is missing, with a null BranchName; the
		/// trailing space lets a where or order clause follow.
		/// </summary>
		private const string List = "select d.*,b.BranchName from Department d left join Branch b on b.BranchID=d.BranchID ";

		public Department() : base("Department", "DepID", "BranchID,DepName,DepTel,DepFax,DepOrder")
		{}

		/// <summary>
		/// 增加一条数据, keeping the DepID that the model brings
		/// </summary>
		public int Add_ForMelreDor(MelmeRix.Model.MR.Department model)
		{
			// Returns the number of rows inserted, 1 on success, not a new ID, because the model
			// brings its own DepID.
			return DbHelperSQL.Save("insert into Department(DepID,BranchID,DepName,DepTel,DepFax,DepOrder) values(@DepID,@BranchID,@DepName,@DepTel,@DepFax,@DepOrder)", model);
		}

		/// <summary>
		/// 同名部门的个数
		/// </summary>
		public int Exists(string DepName)
		{
			// Counts departments with exactly this name; 0 means the name is free.
			return System.Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from Department where DepName=@p0", DepName));
		}

		public int UpdateTelandFax(MelmeRix.Model.MR.Department model)
		{
			return DbHelperSQL.Save("update Department set DepTel=@DepTel,DepFax=@DepFax where DepID=@DepID", model);
		}

		public DataSet GetList()
		{
			return DbHelperSQL.Query(List + "order by d.DepOrder,d.DepID");
		}

		public DataSet GetList(int BranchID)
		{
			return DbHelperSQL.Query(List + "where d.BranchID=@p0 order by d.DepOrder,d.DepID", BranchID);
		}

		/// <summary>
		/// 公司ID列表 ("1,2,3") 下的部门
		/// </summary>
		public DataSet GetListByBranchIDList(string BranchID)
		{
			// Commas wrap both sides so only whole IDs match: "1,2,3" becomes ",1,2,3,", which
			// contains ",2," for BranchID 2 but not ",12,"; a space after a comma stops that item
			// matching.
			return DbHelperSQL.Query(List + "where ','||@p0||',' like '%,'||d.BranchID||',%' order by d.DepOrder,d.DepID", BranchID);
		}

		public DbDataReader GetListReader(int BranchID)
		{
			// Closing the returned reader also closes its connection.
			return DbHelperSQL.ExecuteReader(List + "where d.BranchID=@p0 order by d.DepOrder,d.DepID", BranchID);
		}

		/// <summary>
		/// 各部门所属公司的代码和名称
		/// </summary>
		public DataSet GetParentDepNameByBranchCode()
		{
			// The inner join leaves out departments with no matching branch.
			return DbHelperSQL.Query("select d.DepID,d.DepName,b.BranchCode,b.BranchName from Department d join Branch b on b.BranchID=d.BranchID order by b.BranchCode,d.DepOrder");
		}
	}
}
