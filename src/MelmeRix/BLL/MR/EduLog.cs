using System.Data;
using MelmeRix.Model.MR;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// EduLog
	/// </summary>
	public partial class EduLog
	{
		/// <summary>
		/// Education history records for an employee; all calls forward unchanged.
		/// </summary>
		private readonly MelmeRix.SQLServerDAL.MR.EduLog dal=new MelmeRix.SQLServerDAL.MR.EduLog();
		public EduLog()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(MelmeRix.Model.MR.EduLog model)
		{
			// Returns what the data layer gives back for the new record.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.MR.EduLog model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int EduLogID)
		{
			
			dal.Delete(EduLogID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.EduLog GetModel(int EduLogID)
		{
			
			return dal.GetModel(EduLogID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(int EmpID)
		{
			// The employee ID is an int here, unlike in Train and Fam_Member, where it is a
			// string.
			return dal.GetList(EmpID);
		}

		#endregion  BasicMethod
	}
}
