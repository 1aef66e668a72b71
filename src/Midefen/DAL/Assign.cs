/*
 * Lists the alarm assignments made within a time span, with each employee's name and the alarm's
 * place, time and handled flag.
 */
using System.Data;

namespace Midefen.DAL
{
	/// <summary>
	/// 派工: the alarms given to employees to handle
	/// </summary>
	public class Assign
	{
		public void Select(string beginDateTime, string endDateTime, out DataSet ds)
		{
			// Left joins keep an assignment whose employee or alarm row is missing, with nulls in
			// those columns.
			ds = DbHelper.Query("select s.*,e.ChinessName,a.StationName,a.DeviceName,a.ObjectName,a.AlarmTime,a.bHis from Assign s " +
				"left join Employee e on e.EmployeeId=s.EmployeeId left join AlarmInfo a on a.AlarmId=s.AlarmId where inrange(s.AssignTime,@p0,@p1) order by s.AssignTime",
				beginDateTime, endDateTime);
		}
	}
}
