/*
 * Provides two read-only queries. One returns every row from csreqcommnetsel_sp with @trantype
 * ALL, and the other returns the rows for one ssno from cstmpreqcommnetsel_sp.
 */
using System.Data;
using System.Data.SqlClient;
using Websharp.Base;
using Websharp.Service;

namespace BLL.CS
{
	public class csCommNet:BLLBase
	{
		public csCommNet()
		{
		}
		//Load Commnet
		public DataSet LoadcsCommNetList()
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","ALL");
			
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csreqcommnetsel_sp",cp);

			return ds;
		}

		public DataSet Load_TmpcsCommNetList(string p_ssno)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","SEARCH");
			cp.Add("@ssno",p_ssno);
			
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"cstmpreqcommnetsel_sp",cp);

			return ds;
		}
	}
}
