/*
 * Wraps two group lookups. Both run the stored procedure egroupsel_sp through the inherited
 * DBConn, pick the query by the @trantype value and return the DataSet unchanged.
 */
using System.Data;
using System.Data.SqlClient;
using CommonFuns;
using Websharp.Base;
using Websharp.Service;

namespace BLL.AD
{
	public class eGroup:BLLBase
	{
		public eGroup()
		{
		}
		
		public DataSet LoadGroup(string p_strType)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","SEARCH");
			cp.Add("@type",p_strType);
			
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"egroupsel_sp",cp);

			return ds;
		}

		/// <summary>
		/// Uses the procedure's GroupWithOutPer branch, which is keyed by function id and station
		/// id.
		/// </summary>
		public DataSet LoadGroupsWithoutPermission(string p_strFunid,string p_strStationid)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","GroupWithOutPer");
			cp.Add("@functionid",p_strFunid);
			cp.Add("@stationid",p_strStationid);
			
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"egroupsel_sp",cp);

			return ds;
		}
	}
}
