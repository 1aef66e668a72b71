/*
 * Builds two log searches, each as one SQL query handed to DbHelper.Query, which fills the
 * caller's DataSet through the out parameter. The arguments are passed in the same order as the
 * placeholders @p0, @p1 and so on, so adding a filter means keeping the argument list and the
 * numbering in step.
 */
using System.Data;

namespace Midefen.DAL
{
	/// <summary>
	/// 操作日志 and 登录日志. Lists and time bounds as in Alarm; names and contents match in part,
	/// operateTime is a prefix of the time ("2024-01-02").
	/// </summary>
	public class Operate
	{
		/// <summary>
		/// Searches the operation log. The left joins keep rows whose station, device type or
		/// employee is missing. ifnull turns a missing name or content into '', so an empty filter,
		/// which becomes '%%', still matches those rows.
		/// </summary>
		public void Select(string districts, string stations, string deviceTypes, string chinessName, string operateContent, string operateTime, string beginDateTime, string endDateTime, out DataSet ds)
		{
			ds = DbHelper.Query("select op.*,s.StationName,t.DeviceTypeName,e.ChinessName from Operate op left join Station s on s.StationId=op.StationId " +
				"left join DeviceType t on t.DeviceTypeId=op.DeviceTypeId left join Employee e on e.EmployeeId=op.EmployeeId where inlist(@p0,s.DistrictId) " +
				"and inlist(@p1,op.StationId) and inlist(@p2,op.DeviceTypeId) and ifnull(e.ChinessName,'') like '%'||@p3||'%' and ifnull(op.OperateContent,'') like '%'||@p4||'%' " +
				"and op.OperateTime like @p5||'%' and inrange(op.OperateTime,@p6,@p7) order by op.OperateTime",
				districts, stations, deviceTypes, chinessName, operateContent, operateTime, beginDateTime, endDateTime);
		}

		/// <summary>
		/// Searches the login log in the same way. The work number is tested through inlist on
		/// ifnull(e.WorkNo,''), so a login with no employee row is tested as ''. The time prefix
		/// applies to LoginTime.
		/// </summary>
		public void Select(string districts, string stations, string workNo, string chinessName, string operateTime, string beginDateTime, string endDateTime, out DataSet ds)
		{
			ds = DbHelper.Query("select l.*,s.StationName,e.WorkNo,e.ChinessName from LoginLog l left join Station s on s.StationId=l.StationId " +
				"left join Employee e on e.EmployeeId=l.EmployeeId where inlist(@p0,s.DistrictId) and inlist(@p1,l.StationId) and inlist(@p2,ifnull(e.WorkNo,'')) " +
				"and ifnull(e.ChinessName,'') like '%'||@p3||'%' and l.LoginTime like @p4||'%' and inrange(l.LoginTime,@p5,@p6) order by l.LoginTime",
				districts, stations, workNo, chinessName, operateTime, beginDateTime, endDateTime);
		}
	}
}
