/*
 * Reads and writes employees directly instead of through the base class. Writes bind the model's
 * properties by name from the Cols list. Add and Update first run Duplicate and return its code
 * before touching the table. The list queries share List, which left-joins company, department and
 * weave names, and Order. A string filter written as "@p0='' or ..." is skipped when given an
 * empty string. Delete clears seven per-employee tables before the Employee row.
 */
using System;
using System.Data;
using System.Data.Common;

namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Employee: 雇员; the string filters of the list queries apply when not empty
	/// </summary>
	public class Employee
	{
		private const string Cols = "EmpCode,EmpName,BranchID,DepID,SexID,NationID,PartyID,WedlockID,PositionID,WeaveID,TechnicalLevelID,WorkStatusID,IDCard,DocCode,EmpOrder,Retire,Address,Email,Mobile,OfficeFax,OfficeTel,Tel,WorkConfine";
		/// <summary>
		/// Left joins keep employees who lack a company, department or weave, with null names; the
		/// trailing space lets a where clause follow.
		/// </summary>
		private const string List = "select e.*,b.BranchName,d.DepName,w.WeaveCName from Employee e left join Branch b on b.BranchID=e.BranchID " +
			"left join Department d on d.DepID=e.DepID left join Weave_B w on w.WeaveID=e.WeaveID ";
		/// <summary>
		/// EmpID breaks ties among equal EmpOrder values.
		/// </summary>
		private const string Order = " order by e.EmpOrder,e.EmpID";

		/// <summary>
		/// 2: 身份证号码重复, 3: 公文编号重复 (another employee than EmpID holds it), else 0
		/// </summary>
		private int Duplicate(MelmeRix.Model.MR.Employee model)
		{
			// Blank numbers never count as duplicates, and the employee's own row is excluded so
			// Update can keep its values. This check runs first, so when both numbers clash the
			// result is 2.
			if (Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from Employee where IDCard=@p0 and trim(IDCard)<>'' and EmpID<>@p1", model.IDCard, model.EmpID)) > 0)
				return 2;
			if (Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from Employee where DocCode=@p0 and trim(DocCode)<>'' and EmpID<>@p1", model.DocCode, model.EmpID)) > 0)
				return 3;
			return 0;
		}

		/// <summary>
		/// 0 添加失败, 1 添加成功, 2 身份证号码重复, 3 公文编号重复
		/// </summary>
		public int Add(MelmeRix.Model.MR.Employee model)
		{
			int dup = Duplicate(model);
			if (dup != 0)
				return dup;
			// Cols.Replace turns "EmpCode,EmpName,..." into "EmpCode,@EmpName,...", and the
			// leading "@" completes "@EmpCode,@EmpName,..."; one inserted row gives 1, anything
			// else 0.
			return DbHelperSQL.Save("insert into Employee(" + Cols + ") values(@" + Cols.Replace(",", ",@") + ")", model) == 1 ? 1 : 0;
		}

		/// <summary>
		/// The same codes as Add
		/// </summary>
		public int Update(MelmeRix.Model.MR.Employee model)
		{
			int dup = Duplicate(model);
			if (dup != 0)
				return dup;
			string set = "";
			// Builds "EmpCode=@EmpCode,EmpName=@EmpName,..." from Cols, putting a comma before
			// every item but the first.
			foreach (string c in Cols.Split(','))
				set += (set == "" ? "" : ",") + c + "=@" + c;
			return DbHelperSQL.Save("update Employee set " + set + " where EmpID=@EmpID", model) == 1 ? 1 : 0;
		}

		/// <summary>
		/// 更新离退休人员的信息
		/// </summary>
		public int UpdateForOldMan(MelmeRix.Model.MR.Employee model)
		{
			// Skips the duplicate check and returns the rows changed rather than the 0/1 codes of
			// Update.
			return DbHelperSQL.Save("update Employee set EmpName=@EmpName,SexID=@SexID,Retire=@Retire,Address=@Address,Tel=@Tel where EmpID=@EmpID", model);
		}

		public int UpdateTelandFax(MelmeRix.Model.MR.Employee model)
		{
			return DbHelperSQL.Save("update Employee set OfficeTel=@OfficeTel,OfficeFax=@OfficeFax where EmpID=@EmpID", model);
		}

		/// <summary>
		/// 先删除子表数据; 0 删除失败, 1 删除成功
		/// </summary>
		public int Delete(int EmpID)
		{
			// Child rows go first; each delete is its own statement and may remove nothing.
			foreach (string table in new string[] { "Diary_B", "EduLog_B", "Family_B", "Job_B", "Professe_B", "Singleton_B", "Train_B" })
				DbHelperSQL.ExecuteSql("delete from " + table + " where EmpID=@p0", EmpID);
			// Gives 1 only if the Employee row itself was deleted; an unknown EmpID gives 0.
			return DbHelperSQL.ExecuteSql("delete from Employee where EmpID=@p0", EmpID) > 0 ? 1 : 0;
		}

		public MelmeRix.Model.MR.Employee GetModel(int EmpID)
		{
			return DbHelperSQL.GetModel<MelmeRix.Model.MR.Employee>("select * from Employee where EmpID=@p0", EmpID);
		}

		public DataSet GetList()
		{
			return DbHelperSQL.Query(List + Order);
		}

		public DataSet GetList(string BranchID, string DepID, string EmpName)
		{
			// An empty EmpName matches any non-null name, because the pattern becomes '%%'.
			return DbHelperSQL.Query(List + "where (@p0='' or e.BranchID=@p0) and (@p1='' or e.DepID=@p1) and e.EmpName like '%'||@p2||'%'" + Order, BranchID, DepID, EmpName);
		}

		public DataSet GetList(int DepID, string WeaveID, string Blur)
		{
			return DbHelperSQL.Query(List + "where e.DepID=@p0 and (@p1='' or e.WeaveID=@p1) and e.EmpName like '%'||@p2||'%'" + Order, DepID, WeaveID, Blur);
		}

		/// <summary>
		/// 企老干部: employees whose Retire is set; BranchID 0 means every branch
		/// </summary>
		public DataSet GetOldCadreList(int BranchID, string Blur, string Sex, string Retire)
		{
			// BranchID 0 skips the company filter; ifnull treats a null Retire as empty, so only
			// employees with some Retire value appear.
			return DbHelperSQL.Query(List + "where ifnull(e.Retire,'')<>'' and (@p0=0 or e.BranchID=@p0) and e.EmpName like '%'||@p1||'%' and (@p2='' or e.SexID=@p2) and (@p3='' or e.Retire=@p3)" + Order, BranchID, Blur, Sex, Retire);
		}

		public DbDataReader GetListReader(int DepID)
		{
			return DbHelperSQL.ExecuteReader(List + "where e.DepID=@p0" + Order, DepID);
		}

		public DataSet GetListByUserID(int UserID)
		{
			// Returns one row with an empID column, or none for an unknown user.
			return DbHelperSQL.Query("select EmpID as empID from Sys_User where UserID=@p0", UserID);
		}

		/// <summary>
		/// 个人联系方式
		/// </summary>
		public DbDataReader GetModelByEmpID(int EmpID)
		{
			return DbHelperSQL.ExecuteReader("select EmpID,EmpName,Address,Email,Mobile,OfficeFax,OfficeTel,Tel,WorkConfine from Employee where EmpID=@p0", EmpID);
		}

		public int UpdateField(int EmpID, string Address, string Email, string Mobile, string OfficeFax, string OfficeTel, string Tel, string WorkConfine)
		{
			// EmpID comes first among the values, so it binds to @p0 in the where clause and the
			// fields take @p1 to @p7; returns the rows changed.
			return DbHelperSQL.ExecuteSql("update Employee set Address=@p1,Email=@p2,Mobile=@p3,OfficeFax=@p4,OfficeTel=@p5,Tel=@p6,WorkConfine=@p7 where EmpID=@p0",
				EmpID, Address, Email, Mobile, OfficeFax, OfficeTel, Tel, WorkConfine);
		}

		public DataSet GetWeaveList(string WeaveID)
		{
			return DbHelperSQL.Query(List + "where e.WeaveID=@p0" + Order, WeaveID);
		}

		/// <summary>
		/// 登录用户的主页信息: empID, empCode, empName, empOrder, depID, branchName, depName,
		/// weaveCName, positionName, wedlockC, technicalName; empty when the user has no employee
		/// </summary>
		public string[] GetDepInfoByUserID(int UserID)
		{
			// The inner join drops users with no employee row, and the left joins turn missing
			// lookups into empty strings below.
			DataSet ds = DbHelperSQL.Query("select e.EmpID,e.EmpCode,e.EmpName,e.EmpOrder,e.DepID,b.BranchName,d.DepName,w.WeaveCName,p.PositionName,wl.WedlockC,t.TechnicalName " +
				"from Sys_User u join Employee e on e.EmpID=u.EmpID left join Branch b on b.BranchID=e.BranchID left join Department d on d.DepID=e.DepID " +
				"left join Weave_B w on w.WeaveID=e.WeaveID left join Position_B p on p.PositionID=e.PositionID left join Wedlock_B wl on wl.WedlockID=e.WedlockID " +
				"left join Technicalevel_B t on t.TechnicalLevelID=e.TechnicalLevelID where u.UserID=@p0", UserID);
			string[] rtnText = new string[11];
			// Each index follows the select list, so rtnText[5] is BranchName; adding a column
			// needs a larger array.
			for (int i = 0; i < rtnText.Length; i++)
				rtnText[i] = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][i].ToString() : "";
			return rtnText;
		}

		public DataSet GetListByParams(string BranchID, string WedlockID, string PartyID, string WeaveID, string PositionID, string WorkStatusID, string Blur)
		{
			return DbHelperSQL.Query(List + "where (@p0='' or e.BranchID=@p0) and (@p1='' or e.WedlockID=@p1) and (@p2='' or e.PartyID=@p2) and (@p3='' or e.WeaveID=@p3) " +
				"and (@p4='' or e.PositionID=@p4) and (@p5='' or e.WorkStatusID=@p5) and e.EmpName like '%'||@p6||'%'" + Order, BranchID, WedlockID, PartyID, WeaveID, PositionID, WorkStatusID, Blur);
		}

		/// <summary>
		/// 按公司名称、光荣称号 (Singleton_B.SingletonFlag) 和工种查询
		/// </summary>
		public DataSet GetListBySingletonFlag(string BranchName, string FlagName, string WeaveID)
		{
			// Only employees with a matching Singleton_B row appear; a non-empty BranchName also
			// drops employees with no company.
			return DbHelperSQL.Query(List + "join Singleton_B s on s.EmpID=e.EmpID where (@p0='' or b.BranchName=@p0) and s.SingletonFlag=@p1 and (@p2='' or e.WeaveID=@p2)" + Order, BranchName, FlagName, WeaveID);
		}
	}
}
