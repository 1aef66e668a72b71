/*
 * Builds device, card distribution and card swipe queries over DeviceInfo, CardDistrib, CardRecord
 * and Employee, with the same inlist and inrange filters the alarm queries use. The two swipe
 * queries share Records, so both pass district, station, type, card and name as @p0 to @p4 before
 * their own parameters.
 */
using System;
using System.Data;

namespace Midefen.DAL
{
	/// <summary>
	/// 设备, and the access cards (工卡) given out for the door devices and their swipe records.
	/// Lists and time bounds as in Alarm; names match in part.
	/// </summary>
	public class Device
	{
		/// <summary>
		/// Filters by device type through the alias v, so each query using it must name DeviceInfo
		/// v.
		/// </summary>
		private const string Where = " where inlist(@p0,v.DistrictId) and inlist(@p1,v.StationId) and inlist(@p2,v.DeviceTypeId) ";
		/// <summary>
		/// The inner join drops swipes on devices missing from DeviceInfo. The left join plus
		/// ifnull keeps swipes of cards no employee holds whenever the name search is empty.
		/// </summary>
		private const string Records = "from CardRecord r join DeviceInfo v on v.DeviceId=r.DeviceId left join Employee e on e.CardNo=r.CardNo" + Where +
			"and inlist(@p3,r.CardNo) and ifnull(e.ChinessName,'') like '%'||@p4||'%' ";

		public void Select(string districtId, string stationId, string deviceTypeId, out DataSet ds)
		{
			ds = DbHelper.Query("select * from DeviceInfo v" + Where + "order by v.StationId,v.DeviceId", districtId, stationId, deviceTypeId);
		}

		/// <summary>
		/// 工卡发放
		/// </summary>
		public void Select_distribute(string districtId, string stationId, string deviceTypeId, string cardNo, string chinessName, string WorkNo, string Stime, string Etime, out DataSet ds)
		{
			// The inner join on Employee keeps only cards given to a known employee.
			ds = DbHelper.Query("select c.*,e.ChinessName,e.WorkNo,v.DeviceName,v.StationName from CardDistrib c join DeviceInfo v on v.DeviceId=c.DeviceId " +
				"join Employee e on e.EmployeeId=c.EmployeeId" + Where + "and inlist(@p3,c.CardNo) and e.ChinessName like '%'||@p4||'%' and inlist(@p5,e.WorkNo) " +
				"and inrange(c.DistribTime,@p6,@p7) order by c.DistribTime", districtId, stationId, deviceTypeId, cardNo, chinessName, WorkNo, Stime, Etime);
		}

		/// <summary>
		/// 刷卡记录
		/// </summary>
		public void Select(string districtId, string stationId, string deviceTypeId, string cardNo, string chinessName, string WorkNo, string beginTime, string endTime, out DataSet ds)
		{
			// A swipe with no employee has WorkNo '', which passes only an empty WorkNo list or a
			// list with an empty item.
			ds = DbHelper.Query("select r.*,e.ChinessName,e.WorkNo,v.DeviceName,v.StationName " + Records + "and inlist(@p5,ifnull(e.WorkNo,'')) " +
				"and inrange(r.RecordTime,@p6,@p7) order by r.RecordTime", districtId, stationId, deviceTypeId, cardNo, chinessName, WorkNo, beginTime, endTime);
		}

		/// <summary>
		/// 刷卡统计: each card's swipes, first and last
		/// </summary>
		public void Select(string districtId, string stationId, string deviceTypeId, string cardNo, string chinessName, string beginTime, string endTime, out DataSet ds)
		{
			// One row per card, with its swipe count and its first and last RecordTime. String min
			// and max work because all times share one layout.
			ds = DbHelper.Query("select r.CardNo,e.ChinessName,count(*) as RecordCount,min(r.RecordTime) as FirstTime,max(r.RecordTime) as LastTime " + Records +
				"and inrange(r.RecordTime,@p5,@p6) group by r.CardNo order by r.CardNo", districtId, stationId, deviceTypeId, cardNo, chinessName, beginTime, endTime);
		}

		/// <summary>
		/// 设备档案
		/// </summary>
		public void SelectDevice(string districtId, string stationId, string deviceId, string deviceModel, string deviceName, string operateTime, out DataSet ds)
		{
			// OperateTime matches by prefix, so a year alone selects that year and an empty value
			// matches all.
			ds = DbHelper.Query("select * from DeviceInfo v where inlist(@p0,v.DistrictId) and inlist(@p1,v.StationId) and inlist(@p2,v.DeviceId) " +
				"and ifnull(v.DeviceModel,'') like '%'||@p3||'%' and v.DeviceName like '%'||@p4||'%' and ifnull(v.OperateTime,'') like @p5||'%' order by v.DeviceId",
				districtId, stationId, deviceId, deviceModel, deviceName, operateTime);
		}

		/// <summary>
		/// 该型号的设备是否存在
		/// </summary>
		public bool Select1(string deviceModel)
		{
			// Reads the Device table, not the DeviceInfo view, and matches the model exactly.
			return Convert.ToInt32(DbHelper.Scalar("select count(*) from Device where DeviceModel=@p0", deviceModel)) > 0;
		}
	}
}
