using System.Data;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类EduLog: 学历记录 (EduLog_B)
	/// </summary>
	public class EduLog : TableBase<MelmeRix.Model.MR.EduLog>
	{
		public EduLog() : base("EduLog_B", "EduLogID", "EmpID,EduCatID,School,Major,BeginDate,EndDate")
		{}

		/// <summary>
		/// 某雇员的记录
		/// </summary>
		public DataSet GetList(int EmpID)
		{
			return ListBy("EmpID", EmpID);
		}
	}
}
