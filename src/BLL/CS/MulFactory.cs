/*
 * Static lookups and updates for the station, department and dispatch workflow. Each method that
 * touches the database packs a @trantype code plus its arguments into a QueryParameterCollection
 * and runs a stored procedure through a new csRequest; canFinish is the exception and opens its
 * own SqlConnection to read an output parameter. Several methods chain: get_DefaultStation falls
 * back to get_Stationid, get_DefaultDept falls back to get_DeptidOfStation or get_OperatorDept,
 * and chkParaFromUrl combines the department and type lookups to validate URL arguments. Many
 * lookups return null when the first result table is empty, so callers must check for null rather
 * than for an empty DataSet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Websharp.Base;
using CommonFuns;
using System.Configuration;

namespace BLL.CS
{
	/// <summary>
	/// Summary description for MulFactory.
	/// </summary>
	public class MulFactory
	{
		public MulFactory()
		{
		}
		//获得表estationfunction中stationid下菜单item的信息,
		public static System.Data.DataSet get_Reqtype(string logonname, string stationid, string parentid)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "getReqtype");
			qCol.Add("@logonname", logonname);
			qCol.Add("@stationid", stationid);
			qCol.Add("@parentid", parentid);
			System.Data.DataSet ds = (new csRequest()).Save_DS("estationfunctionSel_sp", qCol);
			return ds;
		}
		public static System.Data.DataSet get_Reqtype(string logonname, string stationid, string parentid,string departmentcode)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "getReqtype");
			qCol.Add("@logonname", logonname);
			qCol.Add("@stationid", stationid);
			qCol.Add("@parentid", parentid);
			qCol.Add("@departmentCode",departmentcode);
			System.Data.DataSet ds = (new csRequest()).Save_DS("estationfunctionSel_sp", qCol);
			return ds;
		}
		
		//获得工号logonname所负责的station		
		//	如果该工号是管理员Administrator, 获得表estation全部stationid
		//如果不是管理员,获得登陆者的所在所有的stationid,入stationid下拉列表
		public static System.Data.DataSet get_Stationid(string logonname, bool isAdmin)
		{
			// Admins get the list from eStationSel_sp with trantype ALL; others get the stations
			// linked to logonname through estationidentitysel_sp. A null DataSet and an empty
			// first table both yield null, so a non-null result always has at least one row.
			QueryParameterCollection qCol=new QueryParameterCollection();
			string Spname;
			if(!isAdmin)
			{
				qCol.Add("@trantype", "GetStationid");	
				qCol.Add("@objectid", logonname);
				Spname="estationidentitysel_sp";
			}
			else
			{
				qCol.Add("@trantype", "ALL");
				Spname="eStationSel_sp";
			}
			System.Data.DataSet ds = (new csRequest()).Save_DS(Spname, qCol);
			if(ds!=null && ds.Tables[0].Rows.Count>0)
				return ds;
			else
				return null;
		}

		//获得下一操作者的部门列表,如果logonname当前stationid下是主管,即获得stationid下所有部门
		public static System.Data.DataSet get_DeptidOfStation(string logonname, string stationid, bool isAdmin)
		{
			     //如果是管理员Administrator, 获得指定stationid下全部部门
			//找某一stationid下的所有部门deptid,入下一操作者部门下拉列表 
			QueryParameterCollection qCol=new QueryParameterCollection();
			// Same split as get_Stationid. Non-admins get the departments linked to logonname at
			// this station; admins get csdepartmentsel_sp with trantype ByStation. The result is
			// null when there are no rows, so callers such as get_DefaultDept can read row 0 of a
			// non-null result directly.
			string spname;
			if(!isAdmin)
			{
				qCol.Add("@trantype", "GetIdentity");	
				qCol.Add("@objectid", logonname);
				qCol.Add("@stationid", stationid);
				spname="estationidentitysel_sp";
			}
			else
			{
				qCol.Add("@trantype", "ByStation");
				qCol.Add("@stationid", stationid);
				spname="csdepartmentsel_sp";
			}
			System.Data.DataSet ds = (new csRequest()).Save_DS(spname, qCol);
			if(ds!=null && ds.Tables[0].Rows.Count>0)
				return ds;
			else
				return null;
		}
		
		//用户默认进入站点设定,如果该工号下有stationid,就选择默认站点
		//获得缺省station
		public static string get_DefaultStation(string logonname, bool isAdmin)
		{
			// Non-admins use the user's stored defaultStation when it is set, and otherwise the
			// first station from get_Stationid. Admins skip the stored default and take the first
			// station of the full list. Example: a non-admin with an empty defaultStation and
			// stations S1, S2 (in the order the procedure returns them) gets S1.
			if(!isAdmin)
			{
				QueryParameterCollection qCol=new QueryParameterCollection();
				qCol.Add("@trantype", "GetDefaultStation");	
				qCol.Add("@logonname", logonname);
				System.Data.DataSet ds = (new csRequest()).Save_DS("euserssel_sp", qCol);
				// If euserssel_sp returns no user row, null is returned at once and no station
				// list is consulted.
				if (ds!=null && ds.Tables[0].Rows.Count>0)
				{
					// The "&nbsp;" check treats that HTML placeholder as an unset default, the
					// same as an empty value.
					if(ds.Tables[0].Rows[0]["defaultStation"].ToString() != "" && ds.Tables[0].Rows[0]["defaultStation"].ToString() !="&nbsp;")
					{
						return ds.Tables[0].Rows[0]["defaultStation"].ToString().Trim();
					}
					else
					{
						System.Data.DataSet ds1 = get_Stationid(logonname,isAdmin);
						if(ds1!=null && ds1.Tables[0].Rows.Count>0)
							return ds1.Tables[0].Rows[0]["stationid"].ToString();
						else
							return null;
						
					}
				}
				else
					return null;	
			}
			else
			{
				System.Data.DataSet ds2 = get_Stationid(logonname,isAdmin);
				if(ds2!=null)
					return ds2.Tables[0].Rows[0]["stationid"].ToString();
				else
					return null;
			}
		}

		public static string get_DefaultDept(string logonname, string stationid, bool isAdmin)
		{
			// Non-admins first try their own default department for the station (column depid),
			// then the first department from get_DeptidOfStation (column deptid). Admins get the
			// station's operator department from get_OperatorDept.
			if(!isAdmin)
			{
                QueryParameterCollection qCol = new QueryParameterCollection();
                qCol.Add("@trantype", "getDefaultDept");
                qCol.Add("@objectid", logonname);
                qCol.Add("@stationid", stationid);
                DataSet ds = (new csRequest()).Save_DS("estationidentitysel_sp", qCol);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0]["depid"].ToString();
                }
                else
                {
                    DataSet ds1 = get_DeptidOfStation(logonname, stationid, isAdmin);
                    if (ds1 != null)
                    {
                        return ds1.Tables[0].Rows[0]["deptid"].ToString();
                    }
                    else
                    {
                        return null;
                    }
                }
			}
			else
			{
				return get_OperatorDept(stationid);
			}

		}

		
		//根据部门，获得部门的类别
		public static System.Data.DataSet get_AllDeptType(string deptid)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "GetTypeByDept");
			qCol.Add("@deptid", deptid);
			System.Data.DataSet ds = (new csRequest()).Save_DS("csdepartmenttypesel_sp", qCol);
			if(ds != null && ds.Tables[0].Rows.Count>0)
				return ds;
			else
				return null;
		}
		//缺省部门类型,如果是主管id 获得id in estationidentity 的类型;如果是管理员,获得dept的snpe类型
		public static string get_DefaultDeptType(string logonname, string stationid,string deptid)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "DefaultDeptType");
			qCol.Add("@stationid", stationid);
			qCol.Add("@depid", deptid);
			qCol.Add("@logonname", logonname);
			System.Data.DataSet ds_type = (new csRequest()).Save_DS("estationfunctionSel_sp", qCol);
			// An empty DeptType is returned as null, so chkParaFromUrl treats an empty type the
			// same as a missing row.
			if(ds_type != null && ds_type.Tables[0].Rows.Count>0)
				return ds_type.Tables[0].Rows[0]["DeptType"].ToString()==""? null:ds_type.Tables[0].Rows[0]["DeptType"].ToString();
			else
				return null;
		}
		
        public static bool isLeader(string logonname, string stationid, string deptid)
        {
            QueryParameterCollection qCol = new QueryParameterCollection();
            qCol.Add("@trantype", "isLeader");
            qCol.Add("@objectid", logonname);
            qCol.Add("@stationid", stationid);
            qCol.Add("@depid", deptid);
            System.Data.DataSet ds = (new csRequest()).Save_DS("estationidentitysel_sp", qCol);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // The flag is compared as text. A bit column converts to "True" or "False", so
                // only a true value returns true, and a missing row also returns false.
                if (ds.Tables[0].Rows[0]["isleader"].ToString() == "True")
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
		
		public static string get_OperatorDept(string stationid)
		{
			// Serves as the admin default department in get_DefaultDept; returns null when the
			// station has no such row.
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype","GetOperator");
			qCol.Add("@stationid", stationid);
			System.Data.DataSet ds = (new csRequest()).Save_DS("csdepartmentsel_sp", qCol);
			if(ds!=null && ds.Tables[0].Rows.Count>0)
				return ds.Tables[0].Rows[0]["deptid"].ToString();
			else
				return null;
		}
		
		//得到请求单当前最后分派者stationid
		public static string get_currentDispatchStation(string reqno)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "CurDispatchStation");
			qCol.Add("@reqno", reqno);
			System.Data.DataSet ds = (new csRequest()).Save_DS("estationfunctionSel_sp", qCol);
			if (ds!=null && ds.Tables[0].Rows.Count>0)
				return ds.Tables[0].Rows[0]["stationidDispatch"].ToString();
			else
				return null;
		}
        public static string get_currentDispatchStation(string ssno,int seqno)
        {
            // Identifies the request by ssno and seqno instead of reqno, through trantype
            // CurDispatchStation1. The column read and the null rule are the same as in the reqno
            // overload.
            QueryParameterCollection qCol = new QueryParameterCollection();
            qCol.Add("@trantype", "CurDispatchStation1");
            qCol.Add("@seqno", seqno);
            qCol.Add("@ssno", ssno);
            System.Data.DataSet ds = (new csRequest()).Save_DS("estationfunctionSel_sp", qCol);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0]["stationidDispatch"].ToString();
            else
                return null;
        }
		//得到stationid下的部门deptid
		public static string get_dispatchDeptid(string stationid)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "112");
			qCol.Add("@stationid", stationid);
			System.Data.DataSet ds = (new csRequest()).Save_DS("estationfunctionSel_sp", qCol);
			if (ds!=null && ds.Tables[0].Rows.Count>0)
				return ds.Tables[0].Rows[0]["deptid"].ToString();
			else
				return null;
		}

		//判断流程是否可以结束
		public static bool canFinish(string reqno)
		{
			// Runs estationfunctionSel_sp directly on a SqlConnection built from the decoded
			// DBConnString setting, because the answer comes back in the bit output parameter
			// @ReturnValue rather than in a result set. The using block closes the connection even
			// when the call throws.
			bool result;
			//实例化SQLConnection
			using (SqlConnection conn = new SqlConnection(new Encrypt().Decode(ConfigurationSettings.AppSettings["DBConnString"].ToString())))
			{
				//实例化SqlCommand
				//定义SqlCommand使用存储过程
				//定义SqlCommand中使用的连接对象
				SqlCommand sqlCmd=new SqlCommand();
				sqlCmd.CommandType=CommandType.StoredProcedure;
				sqlCmd.CommandText="estationfunctionSel_sp";
				sqlCmd.Connection = conn;
				//添加参数
				sqlCmd.Parameters.Add("@trantype", "CanFinish");
				sqlCmd.Parameters.Add("@reqno", reqno);
				SqlParameter param = new SqlParameter();
				param.Direction = ParameterDirection.Output;
				param.ParameterName = "@ReturnValue";
				param.SqlDbType = System.Data.SqlDbType.Bit;
				sqlCmd.Parameters.Add(param);
				conn.Open();
				sqlCmd.ExecuteNonQuery();
				// If the procedure leaves @ReturnValue unset, Value is DBNull and
				// Convert.ToBoolean throws InvalidCastException.
				result = Convert.ToBoolean(sqlCmd.Parameters["@ReturnValue"].Value);
			}
			return result;
		}
		
		//得到station的depttype对应的下一操作部门deptid
		public static string get_deptidByDepttype(string stationid, string depttype)
		{

			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "GetDepyIDByType");
			qCol.Add("@stationid", stationid);
			qCol.Add("@depttype", depttype);
			System.Data.DataSet ds = (new csRequest()).Save_DS("estationfunctionSel_sp", qCol);
			if (ds!=null && ds.Tables[0].Rows.Count>0)
				return ds.Tables[0].Rows[0]["deptid"].ToString();
			else
				return null;
		}

		
		/// <summary>
		/// Accepts exactly three argument shapes and returns false for any other, including an
		/// empty stationid. With stationid only, the default department must have a default type.
		/// With stationid and deptid, deptid must be one of the user's departments for the station
		/// and must have a default type. With all three, deptid must be such a department and
		/// typeid must be one of its types from get_AllDeptType.
		/// </summary>
		public static bool chkParaFromUrl(string logonname, string stationid, string deptid, string typeid, bool isAdmin)
		{
			//只给stationid,验证默认类型
			if(stationid !="" && deptid =="" && typeid=="")
			{
				string deptid1=get_DefaultDept(logonname, stationid, isAdmin);
				// A missing default department is passed on as an empty string, not as null.
				return get_DefaultDeptType(logonname, stationid, deptid1==null?"":deptid1 )==null? false: true;  
			}
				//给stationid,deptid,验证默认类型
			else if(stationid !="" && deptid !="" && typeid=="")
			{
                System.Data.DataSet dsDept = get_DeptidOfStation(logonname, stationid, isAdmin);
                System.Data.DataTable dt = dsDept == null ? null : dsDept.Tables[0];
				// Single quotes are doubled so the value forms a valid DataTable.Select literal;
				// for deptid A'B the filter becomes deptid= 'A''B'. Only existence matters, via
				// Length > 0.
				if (dt !=null && dt.Select("deptid= '"+deptid.Replace("'","''")+"'").Length>0)
					return get_DefaultDeptType(logonname, stationid, deptid)==null?false:true;
				else
					return false;
			}
			//给stationid,deptid,类别，验证是否正确
			else if(stationid !="" && deptid !="" && typeid !="")
			{
                System.Data.DataSet dsDept = get_DeptidOfStation(logonname, stationid, isAdmin);
                System.Data.DataTable dt = dsDept == null ? null : dsDept.Tables[0];
				if (dt !=null && dt.Select("deptid= '"+deptid.Replace("'","''")+"'").Length>0)
				{
					System.Data.DataSet dsType = get_AllDeptType(deptid);
					System.Data.DataTable dt1 = dsType == null ? null : dsType.Tables[0];
					if (dt1!=null && dt1.Select("depttype= '"+typeid.Replace("'","''")+"'").Length>0)
						return true;
					else
						return false;
				}
				else
					return false;
				
			}
			else return false;
			
		}

		//获得stationid下的Area
		public static System.Data.DataSet get_areaByStationid(string stationid)
		{
			// Unlike most lookups here, this method and the next two return the DataSet as is,
			// possibly empty, with no row check.
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "GetArea");
			qCol.Add("@stationid", stationid);
			System.Data.DataSet ds = (new csRequest()).Save_DS("estationcontainsel_sp", qCol);
			return ds;
		}
		
		//获得stationid,体系下的厂区
		public static System.Data.DataSet get_factoryByStationid(string stationid, string area)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "GetFactory");
			qCol.Add("@stationid", stationid);
			qCol.Add("@area", area);
			System.Data.DataSet ds = (new csRequest()).Save_DS("estationcontainsel_sp", qCol);
			return ds;
		}

		//由estation,estationtarget表获取到具体station中的具体requesttype
		public static System.Data.DataSet get_categoryByStationid(string stationid)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "getOpenCategory");
			qCol.Add("@stationid", stationid);
			System.Data.DataSet ds = (new csRequest()).Save_DS("estationtargetsel_sp", qCol);
			return ds;
		}

		//stationid 结案
		public static void stationFinish(string reqno, string stationid)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "PREFINISH");
			qCol.Add("@reqno", reqno);
			qCol.Add("@stationid", stationid);
			(new csRequest()).Save("estationfunctionsave_sp", qCol);
		}
		//:::::::::::::::::::::::::::::------修改signnodes behaviour----::::::::::::::::::::::::
		//------添加estationdespatch记录
		public static void AddStationDispatchRecord(string reqno, string stationid)
		{
			// Creates the dispatch record with its status fixed at "9". EditStationDispatchRecord
			// can change that status through the same procedure with trantype EDIT.
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "NEW");
			qCol.Add("@reqno",reqno);
			qCol.Add("@stationid", stationid);
			qCol.Add("@status", "9"); //开单
			(new csRequest()).Save("estationdispatchsave_sp", qCol);
		}
		//-----修改estationdespatch记录
		public static void EditStationDispatchRecord(string reqno, string stationid, string status)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "EDIT");
			qCol.Add("@reqno",  reqno);
			qCol.Add("@stationid", stationid);
			qCol.Add("@status", status);
			(new csRequest()).Save("estationdispatchsave_sp", qCol);
		}
		public static void EditDispatchRecord(string reqno, string stationid, string status)
		{
			// Unlike EditStationDispatchRecord, this writes through estationfunctionsave_sp with
			// trantype DeptConfig1, not through the dispatch procedure.
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "DeptConfig1");
			qCol.Add("@reqno",reqno);
			qCol.Add("@stationid", stationid);
			qCol.Add("@status", status);
			(new csRequest()).Save("estationfunctionsave_sp", qCol);
		}
		public static void InsertTmpTable(string reqno, string trantype)
		{
			// The caller supplies the trantype itself; only @trantype and @reqno are sent.
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", trantype);
			qCol.Add("@reqno", reqno);
			(new csRequest()).Save("InsertTmpTable", qCol);
		}

		
		//get stationid's station name
		public static string stationname(string stationid)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "BYID");
			qCol.Add("@stationid", stationid);
			System.Data.DataSet ds = (new csRequest()).Save_DS("estationsel_sp", qCol);
			// When the station is not found, the id is returned with a single quote appended; for
			// example, S01 becomes S01'.
			if(ds != null && ds.Tables[0].Rows.Count>0)
				return ds.Tables[0].Rows[0]["stationname"].ToString().Trim();
			else
				return stationid+"'";
		}
		//get deptid's dept name
		public static string deptname(string deptid)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "ONE");
			qCol.Add("@deptid", deptid);
			System.Data.DataSet ds = (new csRequest()).Save_DS("csdepartmentsel_sp", qCol);
			// Same fallback as stationname: an unknown deptid D1 is returned as D1'.
			if(ds != null && ds.Tables[0].Rows.Count>0)
				return ds.Tables[0].Rows[0]["deptname"].ToString().Trim();
			else
				return deptid+"'";
		}

		//------------------------------------------END STATION--------------------------
	}
}
