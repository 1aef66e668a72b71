/*
 * Feeds the pages' choice lists: districts, stations, devices, points and their types. Queries are
 * narrowed by comma lists through inlist, so an empty choice lists everything. Each method returns
 * DataRowViews from DbHelper.List, except Selectstr, which returns plain strings.
 */
using System.Collections;

namespace Midefen.DAL
{
	/// <summary>
	/// 区域、站点、设备、测点 and their types, for the pages' choice lists; lists as in Alarm
	/// </summary>
	public class Object
	{
		private const string Devices = "select * from DeviceInfo v where inlist(@p0,v.DistrictId) and inlist(@p1,v.StationId) and inlist(@p2,v.DeviceClass) ";
		/// <summary>
		/// Joins each point to its device, filtering on the device's district and station and the
		/// point's DeviceId. Points without a DeviceInfo row are dropped.
		/// </summary>
		private const string Objects = "select o.*,v.DeviceName,v.StationName from Object o join DeviceInfo v on v.DeviceId=o.DeviceId " +
			"where inlist(@p0,v.DistrictId) and inlist(@p1,v.StationId) and inlist(@p2,o.DeviceId) ";

		/// <summary>
		/// 有告警的时段 (year, month, day or hour, as type says) between stime and etime
		/// </summary>
		public ArrayList Selectstr(string stime, string etime, string type)
		{
			ArrayList list = new ArrayList();
			// Reads the Alarm table. PeriodLength gives the prefix length: year 4, month 7, hour
			// 13, otherwise 10. So a month type yields distinct yyyy-MM values in order.
			foreach (System.Data.DataRowView row in DbHelper.List("select distinct substr(AlarmTime,1,@p2) from Alarm where inrange(AlarmTime,@p0,@p1) order by 1",
				stime, etime, DbHelper.PeriodLength(type)))
				list.Add(row[0].ToString());
			return list;
		}

		/// <summary>区域</summary>
		public ArrayList Select()
		{
			return DbHelper.List("select * from District order by DistrictId");
		}

		public ArrayList select_station()
		{
			return DbHelper.List("select * from Station order by StationId");
		}

		/// <summary>站点类型</summary>
		public ArrayList selecttype()
		{
			// Distinct non-null values only, one row each.
			return DbHelper.List("select distinct StationType from Station where StationType is not null order by StationType");
		}

		/// <summary>站点信号</summary>
		public ArrayList selectSignal()
		{
			return DbHelper.List("select distinct Signal from Station where Signal is not null order by Signal");
		}

		/// <summary>区域的站点</summary>
		public ArrayList Select(string districtId)
		{
			return DbHelper.List("select * from Station where inlist(@p0,DistrictId) order by StationId", districtId);
		}

		public ArrayList SelectDevice(string districtId, string stationId, string deviceClass)
		{
			return DbHelper.List(Devices + "order by v.StationId,v.DeviceId", districtId, stationId, deviceClass);
		}

		/// <summary>
		/// 有测点的设备
		/// </summary>
		public ArrayList SelectDevice1(string districtId, string stationId, string deviceClass)
		{
			// exists keeps only devices with at least one point.
			return DbHelper.List(Devices + "and exists(select 1 from Object o where o.DeviceId=v.DeviceId) order by v.StationId,v.DeviceId", districtId, stationId, deviceClass);
		}

		/// <summary>设备的测点</summary>
		public ArrayList Select(string districtId, string stationId, string deviceId)
		{
			return DbHelper.List(Objects + "order by o.ObjectId", districtId, stationId, deviceId);
		}

		public ArrayList Select(string districtId, string stationId, string deviceId, int type)
		{
			// Type is @p3, after the three lists.
			return DbHelper.List(Objects + "and o.Type=@p3 order by o.ObjectId", districtId, stationId, deviceId, type);
		}

		/// <summary>设备类型的测点类型</summary>
		public ArrayList SelectObjectType(string deviceTypeId)
		{
			return DbHelper.List("select * from ObjectType where inlist(@p0,DeviceTypeId) order by ObjectTypeId", deviceTypeId);
		}

		public ArrayList SelectObjectType(string deviceTypeId, int type)
		{
			return DbHelper.List("select * from ObjectType where inlist(@p0,DeviceTypeId) and Type=@p1 order by ObjectTypeId", deviceTypeId, type);
		}
	}
}
