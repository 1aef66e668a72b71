/*
 * Provides the business layer's user and employee lookups, login checks and user saves, nearly all
 * as stored procedure calls. Most methods fill a QueryParameterCollection whose @trantype picks a
 * branch inside a shared procedure such as euserssel_sp, then run it through the inherited DBConn.
 * The employee, login and notes methods open their own SqlConnection instead, from an AppSettings
 * string passed through Encrypt().Decode. DoUserLogon builds on LoadUsers. Each Get_EmployeeInfo
 * overload falls back to AccreditInfo when the employee procedure returns no rows, copying one row
 * into the employee table's shape.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

using Websharp.Base;
using CommonFuns;
using BLL.CS;
using BLL.com.dalbero.wf;

namespace BLL.AD
{
	/// <summary>
	/// Summary description for eUsers.
	/// </summary>
	public class eUsers:BLLBase
	{
		/// <summary>
		/// No setup of its own; DBConn, used unqualified below, is not declared in this class and
		/// so comes from BLLBase.
		/// </summary>
		public eUsers()
		{
			
		}
		
		/// <summary>
		/// 登录(returm null login fail，return DataSet success)
		/// </summary>
		/// <param name="p_strUserName">p_strUserName</param>
		/// <param name="p_strPassword">p_strPassword</param>
		/// <returns>dataset</returns>
		public DataSet DoUserLogon(string p_strUserName, string p_strPassword)
		{
			string strUserName = p_strUserName;
			// The stored "password" column must hold Encode output for a match, since the
			// comparison below is against the encoded text, not the plain password.
			string strPassword = new Encrypt().Encode(p_strPassword);

			// Looks the name up through the SEARCH branch with an empty group id; only the first
			// returned row's password is checked, so the procedure's row order decides which match
			// counts.
			DataSet m_objDataSet = LoadUsers(p_strUserName,"");			
			
			// Callers treat null as a failed login, so no table, no row and a wrong password all
			// look the same to them.
			if (m_objDataSet.Tables.Count==0)
				return null; 
			
			if (m_objDataSet.Tables[0].Rows.Count==0)
				return null;
			//密码检测
			if (strPassword.Equals(m_objDataSet.Tables[0].Rows[0]["password"]))
				return m_objDataSet;
			else 
				return null;			
		}

		/// <summary>
		/// 装入用户信息
		/// </summary>
		/// <param name="strLogonName"></param>
		/// <returns></returns>
		public DataSet LoadUsers(string strLogonName,string groupid)
		{	
			// SEARCH takes a logon name and a group id; DoUserLogon passes an empty group id.
			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC.Add("@trantype","SEARCH");
			QPC.Add("@logonname",strLogonName);
			QPC.Add("@groupid",groupid);
			DBConn.Open();
			DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"euserssel_sp",QPC);
			return DS;
		}
		public DataSet LoadUsers(string strLogonName)
		{	
			QueryParameterCollection QPC = new QueryParameterCollection();
			// The ONE branch sends only the logon name, with no @groupid.
			QPC.Add("@trantype","ONE");
			QPC.Add("@logonname",strLogonName);
			DBConn.Open();
			DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"euserssel_sp",QPC);
			return DS;
		}

		/// <summary>
		/// 根据角色装入用户
		/// </summary>
		/// <returns></returns>
		public DataSet LoadUsersbyUserType(string usertype)
		{	
			QueryParameterCollection QPC = new QueryParameterCollection();
			// The role value travels in @groupid, the same parameter the group filter in SEARCH
			// uses.
			QPC.Add("@trantype","USERTYPE");
			QPC.Add("@groupid",usertype);
			DBConn.Open();
			DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"euserssel_sp",QPC);
			return DS;
		}

		/// <summary>
		/// for auto signer
		/// </summary>
		/// <param name="usertype"></param>
		/// <param name="stationid"></param>
		/// <returns></returns>
		public DataSet LoadUsersbyUserType(string usertype,string stationid)
		{	
			QueryParameterCollection QPC = new QueryParameterCollection();
			// Unlike its overloads, this one calls estationidentitysel_sp, and its first argument
			// goes to @depid, so callers pass a department id in usertype.
			QPC.Add("@trantype","GetUserByDeptid");
			QPC.Add("@depid",usertype);
			QPC.Add("@stationid",stationid);
			DBConn.Open();
			DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"estationidentitysel_sp",QPC);
			return DS;
		}

		/// <summary>
		/// 加载附加签核
		/// </summary>
		/// <param name="usertype"></param>
		/// <param name="reqno"></param>
		/// <param name="bl"></param>
		/// <returns></returns>
		public DataSet LoadUsersbyUserType(string usertype,string reqno,bool bl,string stationid)
		{	
			QueryParameterCollection QPC = new QueryParameterCollection();
			// bl picks the branch: true runs USERTYPEunSel, false USERTYPESel. This overload also
			// narrows by @stationid, which the three-argument one does not send.
			if(bl)
				QPC.Add("@trantype","USERTYPEunSel");
			else
				QPC.Add("@trantype","USERTYPESel");
			QPC.Add("@groupid",usertype);
			QPC.Add("@reqno",reqno);
			QPC.Add("@stationid",stationid);
			DBConn.Open();
			DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"euserssel_sp",QPC);
			return DS;
		}

		/// <summary>
		/// 根据角色装入用户
		/// </summary>
		/// <param name="usertype"></param>
		/// <param name="reqno"></param>
		/// <param name="bl"></param>
		/// <returns></returns>
		public DataSet LoadUsersbyUserType(string usertype,string reqno,bool bl)
		{	
			//bl为真取的是全部人员，为假时过滤了reqno中的人员
			QueryParameterCollection QPC = new QueryParameterCollection();
			// Same branch choice as the four-argument overload, sent without a station.
			if(bl)
				QPC.Add("@trantype","USERTYPEunSel");
			else
				QPC.Add("@trantype","USERTYPESel");
			QPC.Add("@groupid",usertype);
			QPC.Add("@reqno",reqno);
			DBConn.Open();
			DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"euserssel_sp",QPC);
			return DS;
		}

		/// <summary>
		/// EFA:特殊状况联络单的PowerBean根据角色装入用户
		/// </summary>
		/// <param name="p_strFunid"></param>
		/// <returns></returns>
		public DataSet LoadUsersWithoutPermission(string p_strFunid, string p_strStationid)
		{	
			// Runs without calling DBConn.Open first, as LoadSubAreaInfo, LoadUserArea and
			// LoadWebUrl also do.
			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC.Add("@trantype","UserWithOutPer");
			QPC.Add("@functionid",p_strFunid);
			QPC.Add("@stationid",p_strStationid);
			DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"euserssel_sp",QPC);
			return DS;
		}
    /// <summary>
    /// 通过工号去判断下级对象厂区，部门，储区
    /// </summary>
    /// <param name="p_key"></param>
    /// <param name="p_station"></param>
    /// <param name="p_depid"></param>
    /// <returns></returns>
    public DataSet LoadSubAreaInfo(string p_key, string p_station, string p_depid)
    {
      QueryParameterCollection QPC = new QueryParameterCollection();
			// p_key is sent as @areaid; station and department narrow the LoadSubAreaInfo branch.
			QPC.Add("@trantype","LoadSubAreaInfo");
      QPC.Add("@stationid", p_station);
      QPC.Add("@depid", p_depid);
      QPC.Add("@areaid", p_key);
			DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"euserssel_sp",QPC);
      return DS;
    }

    /// <summary>
    /// 通过工号去判断下级对象厂区，部门，储区
    /// </summary>
    /// <param name="p_areaid"></param>
    /// <param name="p_empno"></param>
    /// <param name="p_stationid"></param>
    /// <param name="p_depid"></param>
    /// <returns></returns>
    public DataSet LoadUserArea(string p_areaid, string p_empno, string p_stationid,string p_depid)
    {
      QueryParameterCollection QPC = new QueryParameterCollection();
      // Adds an employee number to the same area, station and department filters used by
      // LoadSubAreaInfo.
      QPC.Add("@trantype","LoadUserArea");
      QPC.Add("@areaid", p_areaid);
      QPC.Add("@empno", p_empno);
      QPC.Add("@stationid", p_stationid);
      QPC.Add("@depid", p_depid);
      DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"euserssel_sp",QPC);
      return DS;
    }
		/// <summary>
		/// 保存用户信息(发生错误时抛出异常)
		/// </summary>
		/// <param name="p_colParam">查询参数集合</param>
		/// <returns></returns>
		public bool Save(QueryParameterCollection p_colParam)
		{
			// Nothing is added to p_colParam here, so the caller must supply every parameter the
			// save procedure needs, including any @trantype.
			try
			{
				DBConn.Open();
				DBConn.ExecuteNonQuery(CommandType.StoredProcedure,"euserssave_sp",p_colParam);
				// Close runs only when the call succeeds; an exception jumps past it to the catch.
				DBConn.Close();
				return true;
			}
			catch(Exception ex)
			{
				// Callers receive a plain Exception with the same message, not the original
				// exception type, so true is the only value this method returns.
				throw new Exception(ex.Message);
			}
		}
		/// <summary>
		/// 装入升级系统URL
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataSet LoadWebUrl(string id)
		{	
			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC.Add("@trantype","SEARCH");
			QPC.Add("@webId",id);
			// Reads eWebUrlsel_sp by @webId, a different table from the user lookups above.
			DataSet DS = DBConn.ExecuteDataset(CommandType.StoredProcedure,"eWebUrlsel_sp",QPC);
			return DS;
		}

		/// <summary>
		/// 取得员工基本信息(此方法不判断此员工是否存在)
		/// </summary>
		/// <param name="p_empid">员工工号</param>
    /// <param name="check">判断是来源表</param>
    /// check:0为员工表；1为权限表
		/// <returns>DataSet</returns>
    public DataSet Get_EmployeeInfo(string p_empid,ref int check)
    {
      // An empty id returns null without any query, and check keeps whatever value the caller
      // passed in.
      if(p_empid!="")
      {
        // Reads a separate employee database whose connection string is kept encoded in
        // AppSettings under employeeDBConnString.
        SqlConnection conn = new SqlConnection(new Encrypt().Decode(ConfigurationSettings.AppSettings["employeeDBConnString"].ToString()));
        SqlCommand comm = new SqlCommand("EmployeeInfo_sp", conn);
        SqlDataAdapter dataAdapter = new SqlDataAdapter();
        comm.CommandType = CommandType.StoredProcedure;
        comm.Parameters.Add("@trantype","SEARCH");
        comm.Parameters.Add("@empid",p_empid);
        dataAdapter.SelectCommand = comm;
        DataSet rvalue = new DataSet();
        // Fill opens the closed connection and closes it again itself.
        dataAdapter.Fill(rvalue);
        conn.Close();

	// Tables[0] must exist even when no employee matches, because its columns shape the fallback
	// row added below.
	if ( rvalue == null || rvalue.Tables[0].Rows.Count==0 )
	{
		//从权限表查找用户

		DataSet ds=new AccreditInfo().getAccreditInfo("GNCS","GNCS",p_empid,"");
   
   // The fallback calls AccreditInfo with fixed "GNCS" arguments and reads its second table,
   // Tables[1].
   if(ds!=null)
   {
		if(ds.Tables[1].Rows.Count!=0)
		{
		  //权限表查到用户
		  DataRow dr=ds.Tables[1].Rows[0];

		  // The new row takes the employee table's schema, and source columns are renamed on the
		  // way: emp_charge becomes cos, emp_group becomes bu, emp_app becomes depart_no.
		  DataRow NewRow=rvalue.Tables[0].NewRow();

		  NewRow["emp_no"]=dr["emp_no"];
		  NewRow["emp_name"]=dr["emp_name"];
		  NewRow["cos"]=dr["emp_charge"];
		  NewRow["bu"]=dr["emp_group"];
		  NewRow["depart_no"]=dr["emp_app"];
		  rvalue.Tables[0].Rows.Add(NewRow); 
		  // check is set to 1 only here and to 0 only when the employee table had rows; when both
		  // sources miss, it keeps its incoming value.
		  check=1;
		}
   }
	}
	else
	{
		//员工档中查到用户
		check=0;
	}
      // When neither source finds the employee, the DataSet still comes back, with an empty table
      // rather than null.
      return rvalue;
     
    }
      else return null;

    }
		/// <summary>
    /// 取得员工基本信息(此方法不判断此员工是否存在)
		/// </summary>
		/// <param name="p_empid">员工工号</param>
		/// <returns>DataSet</returns>
    public DataSet Get_EmployeeInfo(string p_empid)
    {
      // Same lookup and fallback as the ref overload, but with no empty-id guard and no source
      // flag, so an empty id still queries both sources.
      SqlConnection conn = new SqlConnection(new Encrypt().Decode(ConfigurationSettings.AppSettings["employeeDBConnString"].ToString()));
      SqlCommand comm = new SqlCommand("EmployeeInfo_sp", conn);
      SqlDataAdapter dataAdapter = new SqlDataAdapter();
      comm.CommandType = CommandType.StoredProcedure;
      comm.Parameters.Add("@trantype","SEARCH");
      comm.Parameters.Add("@empid",p_empid);
      dataAdapter.SelectCommand = comm;
      DataSet rvalue = new DataSet();
      dataAdapter.Fill(rvalue);
      conn.Close();
	if ( rvalue == null || rvalue.Tables[0].Rows.Count==0 )
	{

		DataSet ds=new AccreditInfo().getAccreditInfo("GNCS","GNCS",p_empid,"");

		// && stops before Tables[1] is read when ds is null.
		if(ds!=null && ds.Tables[1].Rows.Count!=0)
		{
		  //权限表查到用户
		  DataRow dr=ds.Tables[1].Rows[0];

		  DataRow NewRow=rvalue.Tables[0].NewRow();

		  NewRow["emp_no"]=dr["emp_no"];
		  NewRow["emp_name"]=dr["emp_name"];
		  NewRow["cos"]=dr["emp_charge"];
		  NewRow["bu"]=dr["emp_group"];
		  NewRow["depart_no"]=dr["emp_app"];
		  rvalue.Tables[0].Rows.Add(NewRow); 
		}
	}

      return rvalue;
    }

    public DataSet Get_EmployeeInfo(string p_empid, string p_empname, string p_feecode )
    {
      SqlConnection conn = new SqlConnection(new Encrypt().Decode(ConfigurationSettings.AppSettings["employeeDBConnString"].ToString()));
      SqlCommand comm = new SqlCommand("EmployeeInfo_sp", conn);
      SqlDataAdapter dataAdapter = new SqlDataAdapter();
      comm.CommandType = CommandType.StoredProcedure;
      
      // Sends name and fee code alongside the id in the same SEARCH call.
      comm.Parameters.Add("@trantype","SEARCH");
      comm.Parameters.Add("@empid", p_empid);
      comm.Parameters.Add("@empname", p_empname);
      comm.Parameters.Add("@feecode", p_feecode);
      dataAdapter.SelectCommand = comm;
      DataSet rvalue = new DataSet();
      dataAdapter.Fill(rvalue);
      conn.Close();
	  // && binds tighter than ||, so this reads as rvalue null, or no rows with the id or the name
	  // non-empty. With both empty and no rows, for example a search by fee code only, no fallback
	  // runs.
	  if ( rvalue == null || rvalue.Tables[0].Rows.Count==0 && (p_empid!="" || p_empname != "")  )
	  {
		// The name is passed as well, so the fallback can match by name when the id is empty; only
		// the first matching row is copied.
		DataSet ds=new AccreditInfo().getAccreditInfo("GNCS","GNCS",p_empid,p_empname);

		if(ds!=null && ds.Tables[1].Rows.Count!=0)
		{
		  //权限表查到用户
		  DataRow dr=ds.Tables[1].Rows[0];

		  DataRow NewRow=rvalue.Tables[0].NewRow();

		  NewRow["emp_no"]=dr["emp_no"];
		  NewRow["emp_name"]=dr["emp_name"];
		  NewRow["cos"]=dr["emp_charge"];
		  NewRow["bu"]=dr["emp_group"];
		  NewRow["depart_no"]=dr["emp_app"];
		  rvalue.Tables[0].Rows.Add(NewRow); 
		}
	  }
      return rvalue;
    }

		/// <summary>
		/// Login check
		/// </summary>
		/// <param name="pLogonName">pLogonName</param>
		/// <param name="pPassword">pPassword</param>
		/// <param name="pLoginIP">pLoginIP</param>
		/// <param name="pLoginHost">pLoginHost</param>
		/// <returns>result</returns>
		public string CheckLogin(string pLogonName,string pPassword,string pLoginIP,string pLoginHost)
		{	
			// Returns the procedure's @loginflag on success or the exception text on any failure,
			// so callers always get a string and must tell a flag from an error message by its
			// value.
			string m_strResult="";
			try
			{
				SqlConnection conn = new SqlConnection(new Encrypt().Decode(ConfigurationSettings.AppSettings["DBConnString"]));
				SqlCommand comm = new SqlCommand("eUserLogin_sp", conn);
				SqlDataAdapter dataAdapter = new SqlDataAdapter();
				comm.CommandType = System.Data.CommandType.StoredProcedure;				
				comm.Parameters.Add("@logonname",pLogonName);
				// The password goes in already encoded, the same form DoUserLogon compares
				// against.
				comm.Parameters.Add("@password",new Encrypt().Encode(pPassword));
				comm.Parameters.Add("@loginip",pLoginIP);
				comm.Parameters.Add("@loginhost",pLoginHost);		
				SqlParameter sqlParam = new SqlParameter();
				sqlParam = comm.Parameters.Add("@loginflag",System.Data.SqlDbType.VarChar);
				sqlParam.Size = 2;
				sqlParam.Direction = ParameterDirection.Output;		
				conn.Open();
				comm.ExecuteNonQuery();
				conn.Close();
				conn.Dispose();
				// Output values stay readable after the connection is closed, since
				// ExecuteNonQuery has already filled them. A DBNull flag makes this cast throw,
				// and the catch then returns that message.
				m_strResult = (string)comm.Parameters["@loginflag"].Value;
			} 
			catch (Exception ex)
			{
        m_strResult = ex.Message;
    	}
			return m_strResult;
		}

		/// <summary>
		/// 检查notesid是否存在(true存在，false不存在)
		/// </summary>
		/// <param name="p_notesid">p_notesid</param>
		/// <returns>result</returns>
		public bool CheckNotesAddress(string p_notesid)
		{	
			// Only the empty string skips the query; any other value, null included, goes to the
			// procedure.
			if(p_notesid!="")
			{
				// Uses a third connection string, eFormDBConnstring.
				SqlConnection conn = new SqlConnection(new Encrypt().Decode(ConfigurationSettings.AppSettings["eFormDBConnstring"]));
				SqlCommand comm = new SqlCommand("GetNotesAddress_sp", conn);
				SqlDataAdapter dataAdapter = new SqlDataAdapter();
				comm.CommandType = System.Data.CommandType.StoredProcedure;				
				comm.Parameters.Add("@trantype","CheckNotesID");
				comm.Parameters.Add("@notesid",p_notesid);				
				dataAdapter.SelectCommand = comm;
				DataSet rvalue = new DataSet();
				dataAdapter.Fill(rvalue);
				conn.Close();			
				// Any row in the first result table counts as the notes id existing.
				if(rvalue !=null && rvalue.Tables[0].Rows.Count>0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				//为空不用走任何过程。
				return false;
			}
		}
	}
}
