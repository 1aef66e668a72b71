/*
 * Holds one short message between two users; ReadFlag 0 marks it unread, and the data layer sets
 * it to 1 once read.
 */
using System;

namespace MelmeRix.Model.Sms
{
	/// <summary>
	/// 短信 (row of Sms)
	/// </summary>
	[Serializable]
	public class Sms
	{
		public int SmsID { get; set; }
		public int SendUserID { get; set; }
		public int ReceiveUserID { get; set; }
		public string SmsContent { get; set; }
		public DateTime SendTime { get; set; }
		public int ReadFlag { get; set; }
	}
}
