/*
 * Wraps the SQL Server data-access Employee class for employee add, update, delete and many list
 * queries, most passed straight through. The few methods with logic either parse string IDs with
 * int.Parse before calling the DAL or turn a user-ID lookup into one employee ID. Add, Update,
 * UpdateForOld, Delete and UpdateField return the DAL's integer status unchanged.
 */
using System.Data;
using MelmeRix.Model.MR;
using SqlDataReader = System.Data.Common.DbDataReader;
namespace MelmeRix.BLL.MR
{
	/// <summary>
	/// Employee
	/// </summary>
	public partial class Employee
	{
		private readonly MelmeRix.SQLServerDAL.MR.Employee dal=new MelmeRix.SQLServerDAL.MR.Employee();
		public Employee()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// returnValue=0,添加失败
		/// returnValue=1,添加成功
		/// returnValue=2,身份证号码重复
		/// returnValue=3,公文编号重复
		/// </summary>
		public int  Add(MelmeRix.Model.MR.Employee model)
		{
			return dal.Add(model);
		}
		public int Update(MelmeRix.Model.MR.Employee model)
		{
			return dal.Update(model);
		}
		public int UpdateForOld(MelmeRix.Model.MR.Employee model)
		{
			// The public name UpdateForOld maps to the DAL's UpdateForOldMan.
			return dal.UpdateForOldMan(model);
		}
		public void UpdateTelandFax(MelmeRix.Model.MR.Employee model)
		{
			dal.UpdateTelandFax(model);
		}

		/// <summary>
		/// 删除是首先要删除子表数据，名称是Diary_B、EduLog_B、Family_B、FormerName_B、Guarantee_B、Job_B、Professe_B、Singleton_B、Test_B、Train_B、Word_B
		///  returnValue=0,删除失败
		///  returnValue=1,删除成功
		/// </summary>
		public int Delete(int EmpID)
		{
			
			// Returns the DAL's status unchanged; this method removes no child rows itself.
			return dal.Delete(EmpID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public MelmeRix.Model.MR.Employee GetModel(int EmpID)
		{
			
			return dal.GetModel(EmpID);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			return dal.GetList();
		}


		/// <summary>
		/// 获得后台首页雇员信息列表
		/// </summary>
		public DataSet GetList(string BranchID,string DepID,string EmpName)
		{
			return dal.GetList(BranchID,DepID,EmpName);
		}

		/// <summary>
		/// 获得微机概况中的员工列表
		/// 按部门和工种获得微机概况的员工列表
		/// </summary>
		public DataSet GetList(int DepID,string WeaveID,string Blur)
		{
			return dal.GetList(DepID,WeaveID,Blur);
		}

		/// <summary>
		/// 获得企老干部人员列表
		/// </summary>
		public DataSet GetOldCadreList(int BranchID,string Blur,string Sex,string Retire)
		{
			return dal.GetOldCadreList(BranchID,Blur,Sex,Retire);
		}

		/// <summary>
		/// 根据部门获取该部门的微机概况信息表读取器
		/// </summary>
		public SqlDataReader GetListReader(int DepID)
		{
			return dal.GetListReader(DepID);
		}

		/// <summary>
		/// 根据用户ID获取雇员ID
		/// </summary>
		public int GetEmpID(int UserID)
		{
			// Returns zero when the user has no row or the empID cell is empty or DBNull, since
			// DBNull's string form is empty. Only the first row is read; a row holding "42" gives
			// 42.
			int empID=0;
			DataSet ds=dal.GetListByUserID(UserID);
			if(ds.Tables[0].Rows.Count>0 && ds.Tables[0].Rows[0]["empID"].ToString()!="")
			{
				// int.Parse throws FormatException if the cell holds non-numeric text.
				empID=int.Parse(ds.Tables[0].Rows[0]["empID"].ToString());
			}
			return empID;
		}

		/// <summary>
		/// 根据雇员ID获得个人联系方式数据读取器
		/// </summary>
		public SqlDataReader GetModelByEmpID(string EmpID)
		{
			// EmpID must be numeric text. Null throws ArgumentNullException and other text throws
			// FormatException, both before the DAL is called.
			return dal.GetModelByEmpID(int.Parse(EmpID));
		}

		/// <summary>
		/// 修改个人联系方式
		/// </summary>
		public int UpdateField(string EmpID,string Address,string Email,string Mobile,string OfficeFax,string OfficeTel,string Tel,string WorkConfine)
		{
			// EmpID is parsed the same way as in GetModelByEmpID. The contact fields pass through
			// without any check here.
			return dal.UpdateField(int.Parse(EmpID),Address,Email,Mobile,OfficeFax,OfficeTel,Tel,WorkConfine);
		}

		/// <summary>
		/// 根据工种获取数据集
		/// </summary>
		public DataSet GetWeaveList(string WeaveID)
		{
			return dal.GetWeaveList(WeaveID);
		}

		/// <summary>
		/// 获取登录用户的主页信息
		/// 返回字符串数组
		/// 
		/// 主页字符串顺序且内容：
		/// rtnText[0]:empID
		/// rtnText[1]:empCode
		/// rtnText[2]:empName
		/// rtnText[3]:empOrder(雇员排序)
		/// rtnText[5]:branchName(公司简称)
		/// rtnText[6]:depName(部门简称)
		/// rtnText[7]:weaveCName(工种中文名称)
		/// rtnText[8]:positionName,(岗位名称)
		/// rtnText[9]:wedlockC,(婚姻状况)
		/// rtnText[10]:technicalName(专业技术职务名称)
		/// </summary>
		public string[] GetDepInfoByUserID(int UserID)
		{
			// The DAL's array is returned as is; callers index it by the positions listed in the
			// summary.
			return dal.GetDepInfoByUserID(UserID);
		}

		/// <summary>
		/// 根据查询语句获得雇员列表
		/// </summary>
		public DataSet GetListByParams(string BranchID,string WedlockID,string PartyID,string WeaveID,string PositionID,string WorkStatusID,string Blur)
		{
			// Every filter is passed as a string; how an empty value is handled is decided by the
			// DAL.
			return dal.GetListByParams(BranchID,WedlockID,PartyID,WeaveID,PositionID,WorkStatusID,Blur);
		}

		/// <summary>
		/// 根据光荣称号查询功法受奖人
		/// </summary>
		public DataSet GetListBySingletonFlag(string BranchName,string FlagName,string WeaveID)
		{
			return dal.GetListBySingletonFlag(BranchName,FlagName,WeaveID);
		}
		#endregion  BasicMethod
	}
}
