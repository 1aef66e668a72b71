/*
 * Reads and writes function permissions. The two-argument constructor stores a function id and a
 * user name. LoadFunPermission turns those into a filter for the persistence layer's epermission
 * query. The list and search methods call epermissionsel_sp with different @trantype values, and
 * Save passes a caller-built parameter set to epermissionsave_sp.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CommonFuns;
using Websharp.Base;
using Websharp.Service;

namespace BLL.AD
{
	public class ePermission:BLLBase
	{
		EntityData m_clsEntityData;
		string m_strFunId;
		string m_strUserName;

		/// <summary>
		/// Use this constructor before calling LoadFunPermission. The parameterless one leaves both
		/// filter values null, and they then turn into empty strings in the filter.
		/// </summary>
		public ePermission(string p_strFunId,string p_strUserName)
		{
			m_strFunId=p_strFunId;
			m_strUserName=p_strUserName;
			Intializtion();

		}
		public ePermission()
		{
		}
		private void Intializtion()
		{
		}
		
		public EntityData LoadFunPermission()
		{	
			//此函数得到当前登陆人员进行的操作的权限，通过功能代码加登陆人员的帐号获得。
			string strquery=" objectid='"+(m_strUserName ?? "").Replace("'","''")+"' and functionid='"+(m_strFunId ?? "").Replace("'","''")+"'";

			PersistenceManager pm=PersistenceManagerFactory.Instance().CreatePersistenceManager();
			CommonQueryImp pf = (CommonQueryImp)pm.NewQuery("epermission", strquery);
			m_clsEntityData = pf.QueryData();
			pm.Dispose();
			return m_clsEntityData;
		}

		public DataSet LoadFuncPerList(string p_strFunId, string p_strStation)
		{	
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","FuncPerList");
			cp.Add("@functionid",p_strFunId);
			cp.Add("@stationid",p_strStation);
			
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"epermissionsel_sp",cp);

			return ds;
		}
		
		public DataSet LoadPermission(string p_strObjId,string p_strFunId,string stationid, string p_strRights)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","SEARCH");
			cp.Add("@objectid",p_strObjId);
			cp.Add("@functionid",p_strFunId);
			cp.Add("@rights",p_strRights);
			cp.Add("@stationid",stationid);
			
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"epermissionsel_sp",cp);
			return ds;
		}

		/// <summary>
		/// Returns an empty string on success and the exception message on failure, so callers must
		/// test the result instead of catching an exception.
		/// </summary>
		public string Save(QueryParameterCollection p_colParam)
		{
			try
			{
				DBConn.Open();
				
				DBConn.ExecuteNonQuery(CommandType.StoredProcedure,"epermissionsave_sp",p_colParam);
				DBConn.Close();

				return "";
			}	
			catch(Exception e)
			{
				return e.Message;
			}
			finally
			{
				DBConn.Close();
			}              
		}
	}
}
