using EVLALIO.IDAL;

namespace EVLALIO.SQLiteDAL
{
	/// <summary>
	/// 设备检定记录的数据访问 (table DeviceRecord, keyed by jdzch)
	/// </summary>
	public class DeviceRecordAccess : AccessBase<EVLALIO.Model.DeviceRecord, string>, IDeviceRecordAccess
	{
		public DeviceRecordAccess() : base("DeviceRecord", "jdzch", "instrumentId,ccbh,jdrq,yxq,jdjl")
		{}

		public void Add(EVLALIO.Model.DeviceRecord model)
		{
			Insert(model);
		}
	}
}
