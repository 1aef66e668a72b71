using System.Data;
using MelmeRix.Model.Sms;
namespace MelmeRix.BLL.Sms
{
	/// <summary>
	/// Sms
	/// </summary>
	public partial class Sms
	{
		/// <summary>
		/// Messages between users; every method forwards to the data-layer object.
		/// </summary>
		private readonly MelmeRix.SQLServerDAL.Sms.Sms dal=new MelmeRix.SQLServerDAL.Sms.Sms();
		public Sms()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(MelmeRix.Model.Sms.Sms model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(int SmsID)
		{
			// Takes only an ID, so this update cannot change the message content.
			dal.Update(SmsID);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int SmsID)
		{
			
			dal.Delete(SmsID);
		}

		/// <summary>
		/// 获取信息列表
		/// 根据SendUserID
		/// </summary>
		public DataSet GetList(int SendUserID)
		{
			return dal.GetList(SendUserID);
		}

		/// <summary>
		/// 获取未阅读邮箱记录数据集
		/// 根据SendUserID
		/// </summary>
		public DataSet GetListReadFlag(int SendUserID)
		{
			// Only unread records are returned, selected by sender ID.
			return dal.GetListReadFlag(SendUserID);
		}

		#endregion  BasicMethod
	}
}
