using System;
using System.Collections;
using System.Data;

namespace Midefen.DAL
{
	/// <summary>
	/// 员工 (the monitor's users)
	/// </summary>
	public class Employee
	{
		public ArrayList SelectAll()
		{
			return DbHelper.List("select * from Employee order by EmployeeId");
		}

		public ArrayList Select(string logName)
		{
			return DbHelper.List("select * from Employee where LogName=@p0", logName);
		}

		/// <summary>
		/// 按部门和 (in part) 工号、姓名、地点、电话、手机 查询, with the department's name
		/// </summary>
		public void Select(string DepartmentId, string WorkNo, string ChinessName, string Location, string TelHome, string Mobile, out DataSet ds)
		{
			ds = DbHelper.Query("select e.*,d.DepartName from Employee e left join Department d on d.DepartmentId=e.DepartmentId where inlist(@p0,e.DepartmentId) " +
				"and ifnull(e.WorkNo,'') like '%'||@p1||'%' and ifnull(e.ChinessName,'') like '%'||@p2||'%' and ifnull(e.Location,'') like '%'||@p3||'%' " +
				"and ifnull(e.TelHome,'') like '%'||@p4||'%' and ifnull(e.Mobile,'') like '%'||@p5||'%' order by e.EmployeeId", DepartmentId, WorkNo, ChinessName, Location, TelHome, Mobile);
		}

		/// <summary>
		/// 登录检查: one row whose Result is 1 when the name and password match, else 0
		/// </summary>
		public void Select(string LogName, string Password, out DataSet ds)
		{
			ds = DbHelper.Query("select count(*) as Result from Employee where LogName=@p0 and Password=@p1", LogName, Password);
		}

		/// <summary>
		/// 0 when the database answers, -2 when it can't be reached
		/// </summary>
		public int TestDB()
		{
			try
			{
				DbHelper.Scalar("select 1");
				return 0;
			}
			catch (Exception)
			{
				return -2;
			}
		}

		/// <summary>工号是否已有</summary>
		public bool Select1(string workNo)
		{
			return Exists("WorkNo", workNo);
		}

		/// <summary>姓名是否已有</summary>
		public bool Select2(string chinessName)
		{
			return Exists("ChinessName", chinessName);
		}

		/// <summary>卡号是否已有</summary>
		public bool Select3(string CardNo)
		{
			return Exists("CardNo", CardNo);
		}

		/// <summary>手机是否已有</summary>
		public bool Select4(string mobile)
		{
			return Exists("Mobile", mobile);
		}

		private static bool Exists(string column, string value)
		{
			return Convert.ToInt32(DbHelper.Scalar("select count(*) from Employee where " + column + "=@p0", value)) > 0;
		}
	}
}
