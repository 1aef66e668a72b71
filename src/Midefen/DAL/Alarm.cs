/*
 * Builds the alarm and point-log queries that the report pages run, each passed as SQL text with
 * positional parameters to DbHelper.Query or DbHelper.List. Most filters go through the connection
 * functions inlist and inrange, so an empty list or bound turns that filter off instead of
 * matching nothing. Arguments must follow the order of the @p numbers in the SQL, because DbHelper
 * names each parameter by its position. A view name passed in is bracketed by DbHelper.Name and
 * read in place of AlarmInfo.
 */
using System.Collections;
using System.Data;

namespace Midefen.DAL
{
	/// <summary>
	/// 告警查询. The district, station, device, object and level arguments are comma-separated
	/// lists (empty: all), times are "yyyy-MM-dd HH:mm:ss" bounds (empty: open). Where the page
	/// names its stored procedure (storeProcedName, proname), that procedure's alarm rows are read
	/// from the view of that name in the part's schema (AlarmInfo).
	/// </summary>
	public class Alarm
	{
		private const string Objects = "inlist(@p0,DistrictId) and inlist(@p1,StationId) and inlist(@p2,DeviceId) and inlist(@p3,ObjectId) ";
		/// <summary>
		/// julianday gives the span in days, and times 1440 turns it into minutes, rounded. For
		/// example, 90 seconds is 1.5 minutes and rounds to 2. An alarm not yet restored has a null
		/// RestoreTime and so a null Minutes.
		/// </summary>
		private const string Minutes = "round((julianday(RestoreTime)-julianday(AlarmTime))*1440) as Minutes";

		public ArrayList Select(string districts, string stations, string devices, string objs, int type,
			int bHis, string alarmLevels, string alarmValue, string beginDateTime, string endDateTime)
		{
			// Times compare as strings, so a bound must share the yyyy-MM-dd HH:mm:ss layout. An
			// end bound holding only the day part sorts before every time of that day, so it shuts
			// that day out.
			return DbHelper.List("select * from AlarmInfo where " + Objects + "and Type=@p4 and bHis=@p5 and inlist(@p6,AlarmLevel) and inlist(@p7,AlarmValue) " +
				"and inrange(AlarmTime,@p8,@p9) order by AlarmTime desc", districts, stations, devices, objs, type, bHis, alarmLevels, alarmValue, beginDateTime, endDateTime);
		}

		public void Select(string storeProcedName, string districts, string stations, string devices, string objs, int type,
			int bHis, int bAffirm, string alarmLevels, string alarmValue, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// Same filters as the list above plus bAffirm as @p6, which moves each later parameter
			// up by one.
			ds = DbHelper.Query("select * from " + DbHelper.Name(storeProcedName) + " where " + Objects + "and Type=@p4 and bHis=@p5 and bAffirm=@p6 " +
				"and inlist(@p7,AlarmLevel) and inlist(@p8,AlarmValue) and inrange(AlarmTime,@p9,@p10) order by AlarmTime desc",
				districts, stations, devices, objs, type, bHis, bAffirm, alarmLevels, alarmValue, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 某些区域、站点的告警
		/// </summary>
		public void Select_power(string storeProcedName, string districts, string stations, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// Only the district, station and alarm-time filters apply here.
			ds = DbHelper.Query("select * from " + DbHelper.Name(storeProcedName) + " where inlist(@p0,DistrictId) and inlist(@p1,StationId) " +
				"and inrange(AlarmTime,@p2,@p3) order by AlarmTime desc", districts, stations, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 已确认的告警
		/// </summary>
		public void Select(string storeProcedName, string districts, string stations, string devices, string objs, int type,
			string alarmLevels, string alarmValue, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// Filters on AlarmTime but sorts by AffirmTime, newest confirmation first. bHis is not
			// filtered.
			ds = DbHelper.Query("select * from " + DbHelper.Name(storeProcedName) + " where " + Objects + "and Type=@p4 and bAffirm=1 " +
				"and inlist(@p5,AlarmLevel) and inlist(@p6,AlarmValue) and inrange(AlarmTime,@p7,@p8) order by AffirmTime desc",
				districts, stations, devices, objs, type, alarmLevels, alarmValue, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 系统事件: alarms of no monitored object
		/// </summary>
		public void Select(string alarmLevels, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// Rows with a null ObjectId only. No district or station filter applies.
			ds = DbHelper.Query("select * from AlarmInfo where ObjectId is null and inlist(@p0,AlarmLevel) and inrange(AlarmTime,@p1,@p2) order by AlarmTime desc",
				alarmLevels, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 告警持续时间 (Minutes from alarm to restore)
		/// </summary>
		public void Select(string districts, string stations, string devices, string objs, string objName, int type,
			string alarmLevels, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// An empty objName gives the pattern '%%', which keeps every non-null ObjectName. A
			// null ObjectName never matches like, so that row is dropped.
			ds = DbHelper.Query("select *," + Minutes + " from AlarmInfo where " + Objects + "and ObjectName like '%'||@p4||'%' and Type=@p5 " +
				"and inlist(@p6,AlarmLevel) and inrange(AlarmTime,@p7,@p8) order by AlarmTime", districts, stations, devices, objs, objName, type, alarmLevels, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 告警分析: alarms with who confirmed them, when, and the minutes it took
		/// </summary>
		public void Select(string districts, string stations, string devices, string objs, string alarmLevels, string beginDateTime,
			string endDateTime, string userId, string confirmBTime, string confirmETime, out DataSet ds)
		{
			// AffirmMinutes works like Minutes but runs up to AffirmTime. With both confirm bounds
			// empty, inrange passes whatever AffirmTime holds, so unconfirmed alarms stay in with
			// a null AffirmMinutes.
			ds = DbHelper.Query("select *,round((julianday(AffirmTime)-julianday(AlarmTime))*1440) as AffirmMinutes from AlarmInfo where " + Objects +
				"and inlist(@p4,AlarmLevel) and inrange(AlarmTime,@p5,@p6) and inlist(@p7,AffirmUserId) and inrange(AffirmTime,@p8,@p9) order by AlarmTime",
				districts, stations, devices, objs, alarmLevels, beginDateTime, endDateTime, userId, confirmBTime, confirmETime);
		}

		/// <summary>
		/// 告警统计: count by station, device and level
		/// </summary>
		public void Select_statistal(string districts, string stations, string devices, string alarmLevels, string beginDateTime, string endDateTime, string proname, out DataSet ds)
		{
			// One row per station, device and level that has alarms, with its count.
			ds = DbHelper.Query("select StationName,DeviceName,AlarmLevel,count(*) as AlarmCount from " + DbHelper.Name(proname) +
				" where inlist(@p0,DistrictId) and inlist(@p1,StationId) and inlist(@p2,DeviceId) and inlist(@p3,AlarmLevel) and inrange(AlarmTime,@p4,@p5) " +
				"group by StationId,DeviceId,AlarmLevel order by StationId,DeviceId,AlarmLevel", districts, stations, devices, alarmLevels, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 油机统计: for each device of the class, its alarms (runs) and their minutes in all
		/// </summary>
		public void Select(string districts, string stations, string deviceclass, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// One row per device. sum skips null minutes, so an open run adds to AlarmCount but
			// not to Minutes. For example, runs of 30 and 45 minutes plus one open run give 3 and
			// 75.
			ds = DbHelper.Query("select StationName,DeviceName,count(*) as AlarmCount,sum(round((julianday(RestoreTime)-julianday(AlarmTime))*1440)) as Minutes " +
				"from AlarmInfo where inlist(@p0,DistrictId) and inlist(@p1,StationId) and inlist(@p2,DeviceClass) and inrange(AlarmTime,@p3,@p4) " +
				"group by DeviceId order by StationId,DeviceId", districts, stations, deviceclass, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 某类设备的测点记录
		/// </summary>
		public void Select_tag(string districts, string stations, string deviceclass, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// Reads TagInfo, not alarms, and bounds LogTime.
			ds = DbHelper.Query("select * from TagInfo where inlist(@p0,DistrictId) and inlist(@p1,StationId) and inlist(@p2,DeviceClass) " +
				"and inrange(LogTime,@p3,@p4) order by LogTime", districts, stations, deviceclass, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 告警动态: count by day
		/// </summary>
		public void Select_dynamic(string districts, string stations, string alarmLevels, string beginDateTime, string endDateTime, string proname, out DataSet ds)
		{
			// substr keeps the yyyy-MM-dd part, so counts are per day, and days without alarms
			// have no row.
			ds = DbHelper.Query("select substr(AlarmTime,1,10) as AlarmDate,count(*) as AlarmCount from " + DbHelper.Name(proname) +
				" where inlist(@p0,DistrictId) and inlist(@p1,StationId) and inlist(@p2,AlarmLevel) and inrange(AlarmTime,@p3,@p4) group by AlarmDate order by AlarmDate",
				districts, stations, alarmLevels, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 站点统计: alarms and handled alarms by station
		/// </summary>
		public void Select(string districts, string stations, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// HisCount sums bHis, which is the handled count where bHis holds 0 or 1. Alarms with
			// no station are left out.
			ds = DbHelper.Query("select StationId,StationName,count(*) as AlarmCount,sum(bHis) as HisCount from AlarmInfo where inlist(@p0,DistrictId) " +
				"and inlist(@p1,StationId) and inrange(AlarmTime,@p2,@p3) and StationId is not null group by StationId order by StationId", districts, stations, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 实时监控: the alarms not yet handled
		/// </summary>
		public void Select_monitoring(string districts, string stations, string devices, string objs, int type, string alarmLevels, string beginDateTime,
			string endDateTime, string proname, out DataSet ds)
		{
			// Only unhandled rows (bHis=0), sorted by level, then newest first.
			ds = DbHelper.Query("select * from " + DbHelper.Name(proname) + " where " + Objects + "and Type=@p4 and bHis=0 and inlist(@p5,AlarmLevel) " +
				"and inrange(AlarmTime,@p6,@p7) order by AlarmLevel,AlarmTime desc", districts, stations, devices, objs, type, alarmLevels, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 动力负荷: the logged values of the power points of that type
		/// </summary>
		public void Select_powerload(string districts, string stations, string devices, string objs, string powertype, int type, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// powertype is a list of ObjectTypeName texts, matched as whole names.
			ds = DbHelper.Query("select * from TagInfo where " + Objects + "and inlist(@p4,ObjectTypeName) and Type=@p5 and inrange(LogTime,@p6,@p7) order by LogTime",
				districts, stations, devices, objs, powertype, type, beginDateTime, endDateTime);
		}

		/// <summary>
		/// 某类型 (LXBM) 的告警
		/// </summary>
		public void Select(int nLXBM, string districtId, string stationId, string alarmLevelId, string beginDateTime, string endDateTime, out DataSet ds)
		{
			// LXBM must equal nLXBM. The ID arguments are lists like the rest, so a single ID
			// works as a one-item list.
			ds = DbHelper.Query("select * from AlarmInfo where LXBM=@p0 and inlist(@p1,DistrictId) and inlist(@p2,StationId) and inlist(@p3,AlarmLevel) " +
				"and inrange(AlarmTime,@p4,@p5) order by AlarmTime desc", nLXBM, districtId, stationId, alarmLevelId, beginDateTime, endDateTime);
		}
	}
}
