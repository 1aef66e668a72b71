/*
 * Passes Rewa_Pani record operations to the matching SQL Server data-access class. Add returns the
 * DAL's integer result, and the list is fetched by an employee ID passed as a string.
 */
using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Rewa_Pani
	/// </summary>
	public partial class Rewa_Pani
	{
		private readonly MelmeRix.SQLServerDAL.MR.Rewa_Pani dal=new MelmeRix.SQLServerDAL.MR.Rewa_Pani();
		public Rewa_Pani()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(MelmeRix.Model.MR.Rewa_Pani model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Rewa_Pani model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int Rewa_PaniID)
		{
			dal.Delete(Rewa_PaniID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Rewa_Pani GetModel(int Rewa_PaniID)
		{
			return dal.GetModel(Rewa_PaniID);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string EmpID)
		{
			// EmpID is a string here, while the single-record calls take int keys; the DAL decides
			// how it is used.
			return dal.GetList(EmpID);
		}


		#endregion  BasicMethod
	}
}
