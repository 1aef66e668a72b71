using System.Data;

namespace Midefen.DAL
{
	/// <summary>
	/// 交接班记录: the outgoing and incoming employees (names match in part) and what they handed over
	/// </summary>
	public class SwitchAlarm
	{
		public void Select(string outChinessName, string inChinessName, string starttime, string endtime, out DataSet ds)
		{
			ds = DbHelper.Query("select w.*,o.ChinessName as OutChinessName,i.ChinessName as InChinessName from SwitchAlarm w " +
				"left join Employee o on o.EmployeeId=w.OutEmployeeId left join Employee i on i.EmployeeId=w.InEmployeeId " +
				"where ifnull(o.ChinessName,'') like '%'||@p0||'%' and ifnull(i.ChinessName,'') like '%'||@p1||'%' and inrange(w.SwitchTime,@p2,@p3) order by w.SwitchTime",
				outChinessName, inChinessName, starttime, endtime);
		}
	}
}
