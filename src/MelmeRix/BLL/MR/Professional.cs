/*
 * Passes an employee's professional-title records to the SQL Server data-access Profession class.
 * The class is named Profession while the file and summary say Professional. The list is fetched
 * per employee ID, and single records by their own key.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Professional
	/// </summary>
	public partial class Profession
	{
		private readonly MelmeRix.SQLServerDAL.MR.Profession dal=new MelmeRix.SQLServerDAL.MR.Profession();
		public Profession()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(MelmeRix.Model.MR.Profession model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Profession model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ProfessID)
		{
			
			dal.Delete(ProfessID);
		}
		/// <summary>
		/// 根据雇员ID获得职称状况数据
		/// </summary>
		public DataSet GetList(int EmpID)
		{
			return dal.GetList(EmpID);
		}


		/// <summary>
		/// 根据职称ID获得数据
		/// </summary>
		public MelmeRix.Model.MR.Profession GetModel(int ProfessID)
		{
			// ProfessID is the record key, the same one Delete takes, not an employee ID.
			return dal.GetModel(ProfessID);
		}
		#endregion  BasicMethod
	}
}
