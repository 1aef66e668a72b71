using System.Data;
using MelmeRix.Model.Task;
namespace MelmeRix.BLL.Task
{
	/// <summary>
	/// Task
	/// </summary>
	public partial class Task
	{
		/// <summary>
		/// Tasks of a user; all calls forward unchanged.
		/// </summary>
		private readonly MelmeRix.SQLServerDAL.Task.Task dal=new MelmeRix.SQLServerDAL.Task.Task();
		public Task()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(MelmeRix.Model.Task.Task model)
		{
			// Returns what the data layer gives back for the new record.
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(MelmeRix.Model.Task.Task model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int TaskID)
		{
			dal.Delete(TaskID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.Task.Task GetModel(int TaskID)
		{
			return dal.GetModel(TaskID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(int UserID)
		{
			// Returns every task of the user, with no date filter.
			return dal.GetList(UserID);
		}

		/// <summary>
		/// 获得某用户指定日期的列表
		/// </summary>
		public DataSet GetList(int UserID, string TaskDate)
		{
			// The date is a string and is passed on without any date check.
			return dal.GetList(UserID, TaskDate);
		}

		#endregion  BasicMethod
	}
}
