using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Fam_Member
	/// </summary>
	public partial class Fam_Member
	{
		/// <summary>
		/// Family members of an employee; all calls forward unchanged.
		/// </summary>
		private readonly MelmeRix.SQLServerDAL.MR.Fam_Member dal=new MelmeRix.SQLServerDAL.MR.Fam_Member();
		public Fam_Member()
		{}

		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(MelmeRix.Model.MR.Fam_Member model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.Fam_Member model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int MemberID)
		{
			dal.Delete(MemberID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string EmpID)
		{
			// The employee ID is a string here and is not parsed.
			return dal.GetList(EmpID);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Fam_Member GetModel(int MemberID)
		{
			return dal.GetModel(MemberID);
		}

		#endregion  BasicMethod
	}
}
