using System.Data;

namespace Midefen.DAL
{
	/// <summary>
	/// 考核指标, worked out from the stations, devices and alarms
	/// </summary>
	public class Kpi
	{
		/// <summary>
		/// 一级指标: each district's stations, devices and alarms not yet handled
		/// </summary>
		public void GetKpi1st(out DataSet ds)
		{
			ds = DbHelper.Query("select di.DistrictId,di.DistrictName,(select count(*) from Station s where s.DistrictId=di.DistrictId) as StationCount," +
				"(select count(*) from DeviceInfo v where v.DistrictId=di.DistrictId) as DeviceCount," +
				"(select count(*) from AlarmInfo a where a.DistrictId=di.DistrictId and a.bHis=0) as OpenAlarmCount from District di order by di.DistrictId");
		}

		/// <summary>
		/// 二级指标: each station's alarms of the day (yyyy-MM-dd), those handled, and the handled rate
		/// </summary>
		public void GetKpi2nd(string strDate, out DataSet ds)
		{
			ds = DbHelper.Query("select StationId,StationName,count(*) as AlarmCount,sum(bHis) as HisCount,round(100.0*sum(bHis)/count(*),2) as HisRate " +
				"from AlarmInfo where substr(AlarmTime,1,10)=@p0 and StationId is not null group by StationId order by StationId", strDate);
		}
	}
}
