using System.Data;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Fam_Member: 家庭成员 (Family_B)
	/// </summary>
	public class Fam_Member : TableBase<MelmeRix.Model.MR.Fam_Member>
	{
		public Fam_Member() : base("Family_B", "MemberID", "EmpID,MemberName,Relation,WorkUnit")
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
