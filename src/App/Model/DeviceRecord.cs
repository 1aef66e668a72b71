using System;

namespace EVLALIO.Model
{
	/// <summary>
	/// 设备检定记录, keyed by 检定证书号 jdzch (row of DeviceRecord): 仪器, 出厂编号, 检定日期, 有效期至, 检定结论
	/// </summary>
	[Serializable]
	public class DeviceRecord
	{
		public string jdzch { get; set; }
		public int instrumentId { get; set; }
		public string ccbh { get; set; }
		public DateTime jdrq { get; set; }
		public DateTime yxq { get; set; }
		public string jdjl { get; set; }
	}
}
