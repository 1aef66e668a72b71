using System.Data;

namespace Midefen.DAL
{
	/// <summary>
	/// 测点记录 (the values logged for the monitored points, view TagInfo). Lists and time bounds
	/// as in Alarm; a procedure name that the page gives is the view its rows are read from.
	/// </summary>
	public class DLogInfo
	{
		private const string Where = " where inlist(@p0,DistrictId) and inlist(@p1,StationId) and inlist(@p2,DeviceClass) ";
		private const string Points = Where + "and inlist(@p3,DeviceId) and inlist(@p4,ObjectId) and Type=@p5 ";

		/// <summary>
		/// 某时刻 (a prefix of LogTime, e.g. "2024-01-02 10") 的测点值
		/// </summary>
		public void Select(string districtId, string stationId, string deviceTypeId, string qryTime, out DataSet ds)
		{
			ds = DbHelper.Query("select * from TagInfo where inlist(@p0,DistrictId) and inlist(@p1,StationId) and inlist(@p2,DeviceTypeId) and LogTime like @p3||'%' order by DeviceId,ObjectId",
				districtId, stationId, deviceTypeId, qryTime);
		}

		public void Select(string districts, string stations, string deviceClass, string devices,
			string objects, int type, string beginTime, string endTime, out DataSet ds)
		{
			ds = DbHelper.Query("select * from TagInfo" + Points + "and inrange(LogTime,@p6,@p7) order by ObjectId,LogTime",
				districts, stations, deviceClass, devices, objects, type, beginTime, endTime);
		}

		/// <summary>
		/// 值在 minV..maxV 之间的记录
		/// </summary>
		public void Select(string districts, string stations, string deviceClass, string devices,
			string objects, int type, int minV, int maxV, string beginTime, string endTime, out DataSet ds)
		{
			ds = DbHelper.Query("select * from TagInfo" + Points + "and Value between @p6 and @p7 and inrange(LogTime,@p8,@p9) order by ObjectId,LogTime",
				districts, stations, deviceClass, devices, objects, type, minV, maxV, beginTime, endTime);
		}

		/// <summary>
		/// 按年、月、日或小时 (dateType "year", "month", "day", "hour") 统计各测点的平均、最大、最小值
		/// </summary>
		public void Select(string storeProcdName, string districts, string stations, string deviceClass,
			string devices, string objects, int type, string dateType, string beginTime, string endTime, out DataSet ds)
		{
			ds = DbHelper.Query("select substr(LogTime,1,@p8) as Period,ObjectId,ObjectName,avg(Value) as AvgValue,max(Value) as MaxValue,min(Value) as MinValue from " +
				DbHelper.Name(storeProcdName) + Points + "and inrange(LogTime,@p6,@p7) group by Period,ObjectId order by ObjectId,Period",
				districts, stations, deviceClass, devices, objects, type, beginTime, endTime, DbHelper.PeriodLength(dateType));
		}

		/// <summary>
		/// 各测点每 minute 分钟的平均值
		/// </summary>
		public void Select(string storeProcdName, string districts, string stations, string deviceClass,
			int minute, string beginTime, string endTime, out DataSet ds)
		{
			ds = DbHelper.Query("select ObjectId,ObjectName,min(LogTime) as LogTime,avg(Value) as Value from " + DbHelper.Name(storeProcdName) + Where +
				"and inrange(LogTime,@p4,@p5) group by ObjectId,cast(strftime('%s',LogTime)/(@p3*60) as int) order by ObjectId,LogTime",
				districts, stations, deviceClass, minute, beginTime, endTime);
		}

		public void Select(string beginTime, string endTime, out DataSet ds)
		{
			ds = DbHelper.Query("select * from TagInfo where inrange(LogTime,@p0,@p1) order by LogTime", beginTime, endTime);
		}

		/// <summary>
		/// 环境量: each station's average of each point type every minute minutes
		/// </summary>
		public void SelectByEnv(string storeProcdName, string districts, string stations, string deviceClass,
			int minute, string beginTime, string endTime, out DataSet ds)
		{
			ds = DbHelper.Query("select StationId,StationName,ObjectTypeName,min(LogTime) as LogTime,avg(Value) as Value from " + DbHelper.Name(storeProcdName) + Where +
				"and inrange(LogTime,@p4,@p5) group by StationId,ObjectTypeId,cast(strftime('%s',LogTime)/(@p3*60) as int) order by StationId,ObjectTypeName,LogTime",
				districts, stations, deviceClass, minute, beginTime, endTime);
		}
	}
}
