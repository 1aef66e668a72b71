/*
 * Department and phone lookups. Each public method fills a parameter collection with a trantype
 * mode and optional filters, runs a stored procedure through the DBConn inherited from BLLBase,
 * and returns the DataSet it produces. All three department methods call csdepartmentsel_sp and
 * differ only in mode and filters.
 */
using System.Data;
using System.Data.SqlClient;
using Websharp.Base;


namespace BLL.CS
{
	/// <summary>
	/// Summary description for csDepartment.
	/// </summary>
	public class csDepartment: BLLBase
	{
		#region constructed
		public csDepartment()
		{
		}
		#endregion
		#region Public Function

		public DataSet LoadAllDepartments()
		{
			//将参数装载入SQLParams
			QueryParameterCollection sqlParams = new QueryParameterCollection();
			sqlParams.Add("@trantype","ALL");
			//运行存储过程
            DataSet ds = this.DBConn.ExecuteDataset(CommandType.StoredProcedure,"csdepartmentsel_sp",sqlParams);
			return ds;			//将执行过程
		}


		public DataSet LoadStationDepartments(string stationid)
		{
			//将参数装载入SQLParams
			QueryParameterCollection sqlParams = new QueryParameterCollection();
			sqlParams.Add("@trantype","ALL");
			// Same ALL mode as LoadAllDepartments, narrowed by the station id passed to the
			// procedure.
			sqlParams.Add("@stationid",stationid);
			//运行存储过程
            DataSet ds = this.DBConn.ExecuteDataset(CommandType.StoredProcedure, "csdepartmentsel_sp", sqlParams);
			return ds;			//将执行过程
		}
        public DataSet LoadAllPhone(string teldesc)
        {
            QueryParameterCollection sqlParams = new QueryParameterCollection();
            // An empty string selects ALL and anything else selects ONE, so a null teldesc is
            // treated as ONE; teldesc is sent in both cases.
            if (teldesc == "")
                sqlParams.Add("@trantype", "ALL");
            else
                sqlParams.Add("@trantype", "ONE");
            sqlParams.Add("@phoneDesc", teldesc);
            DataSet ds=this.DBConn.ExecuteDataset(CommandType.StoredProcedure, "eTelphonesel_sp", sqlParams);
            return ds; 
        }
        public DataSet LoadAllDepartments(string ptype)
        {
            QueryParameterCollection sqlParams = new QueryParameterCollection();
            // Uses the SEARCH mode of the shared department procedure.
            sqlParams.Add("@trantype", "SEARCH");
            DataSet ds = this.DBConn.ExecuteDataset(CommandType.StoredProcedure, "csdepartmentsel_sp", sqlParams);
            return ds;
        }
		#endregion
	}
}
