using System.Data;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Train: 培训记录 (Train_B)
	/// </summary>
	public class Train : TableBase<MelmeRix.Model.MR.Train>
	{
		public Train() : base("Train_B", "TrainID", "EmpID,TrainName,TrainUnit,BeginDate,EndDate")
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
