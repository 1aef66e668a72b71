/*
 * Message access over the Sms table. Generic work goes through the base class. Update marks one
 * message read, and the lists select by sender, either all of them or only those still unread.
 */
using System.Data;

namespace MelmeRix.SQLServerDAL.Sms
{
	/// <summary>
	/// 数据访问类Sms: 短信
	/// </summary>
	public class Sms : TableBase<MelmeRix.Model.Sms.Sms>
	{
		public Sms() : base("Sms", "SmsID", "SendUserID,ReceiveUserID,SmsContent,SendTime,ReadFlag")
		{}

		/// <summary>
		/// 标记为已读
		/// </summary>
		public int Update(int SmsID)
		{
			// Sets ReadFlag to 1; GetListReadFlag treats 0 as unread.
			return DbHelperSQL.ExecuteSql("update Sms set ReadFlag=1 where SmsID=@p0", SmsID);
		}

		public DataSet GetList(int SendUserID)
		{
			return ListBy("SendUserID", SendUserID);
		}

		/// <summary>
		/// 未读的短信
		/// </summary>
		public DataSet GetListReadFlag(int SendUserID)
		{
			// Unread messages of this sender, oldest SmsID first.
			return DbHelperSQL.Query("select * from Sms where SendUserID=@p0 and ReadFlag=0 order by SmsID", SendUserID);
		}
	}
}
