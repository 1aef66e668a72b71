/*
 * Offers one update that passes an employee ID, a birthday string and a remark to the SQL Server
 * data-access Singleton class and returns its integer result.
 */
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Singleton
	/// </summary>
	public partial class Singleton
	{
		private readonly MelmeRix.SQLServerDAL.MR.Singleton dal=new MelmeRix.SQLServerDAL.MR.Singleton();
		public Singleton()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(int EmpID,string SingletonBirthday,string SingletonRemark)
		{
			return dal.Update(EmpID,SingletonBirthday,SingletonRemark);
		}

		#endregion  BasicMethod
	}
}
