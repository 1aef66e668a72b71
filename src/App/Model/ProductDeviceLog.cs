using System;

namespace EVLALIO.Model
{
	/// <summary>
	/// 设备日志, keyed by 记录编号 zjbh (row of ProductDeviceLog): 设备的检定证书号, 日期, 内容, 操作人
	/// </summary>
	[Serializable]
	public class ProductDeviceLog
	{
		public string zjbh { get; set; }
		public string jdzch { get; set; }
		public DateTime rq { get; set; }
		public string nr { get; set; }
		public string czr { get; set; }
	}
}
