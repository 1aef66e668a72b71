using System.Data;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Profession: 专业技术职务记录 (Professe_B)
	/// </summary>
	public class Profession : TableBase<MelmeRix.Model.MR.Profession>
	{
		public Profession() : base("Professe_B", "ProfessID", "EmpID,ProfessName,TechnicalLevelID,ProfessDate")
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
