/*
 * Two VOIP-related loaders that run stored procedures through DBConn: one returns the full list
 * from csreqvoipsel_sp with trantype ALL, the other looks up one request in csreqtranssel_sp.
 */
using System.Data;
using System.Data.OleDb;
using Websharp.Base;

namespace BLL.CS
{
	/// <summary>
	/// Summary description for csVOIP.
	/// </summary>
	public class csVOIP:BLLBase
	{
		public csVOIP()
		{
		}
		/// <summary>
		/// VOIP dropdownlist
		/// </summary>
		public System.Data.DataSet LoadAllVoiplist()
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "ALL");
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqvoipsel_sp", qCol);
			return ds;
		}

		public System.Data.DataSet CheckTrans(string p_strValue)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "ONE");
			qCol.Add("@reqno", p_strValue);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqtranssel_sp", qCol);
			return ds;
		}
	}
}
