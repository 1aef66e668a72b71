using System.Collections;

namespace Midefen.DAL
{
	/// <summary>
	/// 设备类型 (a device class holds many types); lists as in Alarm
	/// </summary>
	public class DeviceType
	{
		public ArrayList Select(string deviceClass)
		{
			return DbHelper.List("select * from DeviceType where inlist(@p0,DeviceClass) order by DeviceTypeId", deviceClass);
		}

		/// <summary>
		/// 站点中有设备的类型
		/// </summary>
		public ArrayList Select(string districtId, string stationId, string deviceClass)
		{
			return DbHelper.List("select distinct DeviceTypeId,DeviceTypeName,DeviceClass from DeviceInfo where inlist(@p0,DistrictId) and inlist(@p1,StationId) " +
				"and inlist(@p2,DeviceClass) order by DeviceTypeId", districtId, stationId, deviceClass);
		}
	}
}
