using System.Data;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Rewa_Pani: 奖惩记录 (Rewa_Pani_B)
	/// </summary>
	public class Rewa_Pani : TableBase<MelmeRix.Model.MR.Rewa_Pani>
	{
		public Rewa_Pani() : base("Rewa_Pani_B", "Rewa_PaniID", "EmpID,RewaName,RewaDate,RewaRemark")
		{}

		/// <summary>
		/// 某雇员的记录
		/// </summary>
		public DataSet GetList(string EmpID)
		{
			return ListBy("EmpID", EmpID);
		}
	}
}
