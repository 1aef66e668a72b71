/*
 * Loaders for business systems, their categories and items, and the VOIP, FTP, VPDN and main
 * request lists. Each one builds a QueryParameterCollection with a @trantype code, runs a stored
 * procedure through the DBConn member and returns the DataSet unchanged. LoadAllBizs is the
 * exception and sends literal SQL instead. Methods that take a QueryParameterCollection pass the
 * caller's parameters straight through, so @trantype and every other value come from the caller.
 * GetCategoryname is static and goes through a new csRequest instead.
 */
using System.Data;
using System.Data.OleDb;
using Websharp.Base;

namespace BLL.CS
{
	/// <summary>
	/// Summary description for csBiz.
	/// </summary>
	public class csBiz:BLLBase
	{
		public csBiz()
		{
		}
		/// <summary>
		/// Searche All systems
		/// </summary>
		/// <returns>dataset</returns>
		public System.Data.DataSet LoadAllBizs()
		{
			// Rows whose bizdesc is '0' are left out. The NOLOCK hint reads without taking shared
			// locks, so uncommitted rows may appear.
			System.Data.DataSet ds= DBConn.ExecuteDataset("select * from csBizDeft (nolock) where bizdesc!='0'");
			return ds;
		}
		/// <summary>
		/// Searche Category by BizID
		/// </summary>
		/// <returns>dataset</returns>
		public System.Data.DataSet LoadBizCategoryItem(string p_strBizId)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "CATEGORYITEM");
			qCol.Add("@bizid", p_strBizId);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategorysel_sp", qCol);
			return ds;
		}
		/// <summary>
		/// radio button for change choice request system
		/// </summary>
		/// <returns>dataset</returns>
		public System.Data.DataSet LoadBizCategoryItembyReqNo(string p_strReqNo)
		{
			// Uses the same CATEGORYITEM trantype as LoadBizCategoryItem, but keyed by request
			// number and sent to csrequestmainsel_sp.
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "CATEGORYITEM");
			qCol.Add("@reqno", p_strReqNo);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csrequestmainsel_sp", qCol);
			return ds;
		}
		/// <summary>
		/// VOIP dropdownlist
		/// </summary>
		public System.Data.DataSet Loadcsreqvoip()
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "VOIPREQTYPE");
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqvoipsel_sp", qCol);
			return ds;
		}
		/// <summary>
		/// VOIP dropdownlist
		/// </summary>
		public System.Data.DataSet Loadcsreqvoipby(string p_strReqNo)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "VOIPCATEGORY");
			qCol.Add("@reqno", p_strReqNo);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqvoipsel_sp", qCol);
			return ds;
		}

		public System.Data.DataSet Loadcsreqvoipby(string p_strReqNo,string lngVer)
		{
			// Adds @lngVer to the VOIPCATEGORY query; the one-argument overload sends only @reqno.
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "VOIPCATEGORY");
			qCol.Add("@reqno", p_strReqNo);
			qCol.Add("@lngVer", lngVer);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqvoipsel_sp", qCol);
			return ds;
		}
		/// <summary>
		/// VOIP dropdownlist
		/// </summary>
		public System.Data.DataSet Loadvoiplist(QueryParameterCollection p_colParams)
		{
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqvoipsel_sp", p_colParams);
			return ds;
		}

		/// <summary>
		/// FTP dropdownlist
		/// </summary>
		public System.Data.DataSet Loadcsreqftpby(string p_strReqNo)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "ONE");
			qCol.Add("@reqno", p_strReqNo);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqftpsel_sp", qCol);
			return ds;
		}

		/// <summary>
		/// 查询客户端类型维护列表
		/// </summary>
		/// <param name="p_strBizID"></param>
		/// <returns></returns>
		public System.Data.DataSet LoadBizDeft(string p_strBizID)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "ONE");
			qCol.Add("@bizid", p_strBizID);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizdeftsel_sp", qCol);
			return ds;
		}

		public System.Data.DataSet LoadBizCategoryName(string p_strBizId,string lngVer)
		{
			// Overload of LoadBizCategoryName that also passes @lngVer; it is otherwise identical.
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "CATEGORYNAMESEL");
			qCol.Add("@bizid", p_strBizId);
			qCol.Add("@lngVer",lngVer);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategorysel_sp", qCol);
			return ds;
		}
		
		public System.Data.DataSet LoadBizCategoryName(string p_strBizId)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			qCol.Add("@trantype", "CATEGORYNAMESEL");
			qCol.Add("@bizid", p_strBizId);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategorysel_sp", qCol);
			return ds;
		}
		/// <summary>
		/// ftp维护列表查询
		/// </summary>
		/// <returns></returns>
		public System.Data.DataSet LoadFTPList(QueryParameterCollection p_colParams)
		{
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqftpsel_sp", p_colParams);
			return ds;
		}

		/// <summary>
		/// vpdn维护列表查询
		/// </summary>
		/// <returns></returns>
		public System.Data.DataSet LoadVPDNList(QueryParameterCollection p_colParams)
		{
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csreqvpdnsel_sp", p_colParams);
			return ds;
		}

		public System.Data.DataSet LoadRequestmain(QueryParameterCollection p_colParams)
		{
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csrequestmainsel_sp", p_colParams);
			return ds;
		}
		/// <summary>
		/// CommNet维护列表查询
		/// </summary>
		/// <returns></returns>
		public System.Data.DataSet LoadCommNetList(QueryParameterCollection p_colParams)
		{
			// LoadCommNetList and LoadRequestmain run the same procedure with the caller's
			// parameters; they differ only in name.
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csrequestmainsel_sp", p_colParams);
			return ds;
		}
		/// <summary>
		/// 根据类别名称和ID得到项目名称列表
		/// </summary>
		/// <returns></returns>
		public System.Data.DataSet LoadBizCategoryItemName(string p_strBizId,string p_strCategoryName)
		{
			QueryParameterCollection qCol=new QueryParameterCollection();
			// The category is matched by name, not by id; both values go to
			// csbizcategoryitemsel_sp.
			qCol.Add("@trantype", "CATEGORYITEMNAME2");
			qCol.Add("@bizid",p_strBizId);
			qCol.Add("@categoryname",p_strCategoryName);
			System.Data.DataSet ds= DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategoryitemsel_sp", qCol);
			return ds;
		}
        public static string GetCategoryname(string categoryid,string bizid,string lngVer)
		{
			// Any failure, including a null DataSet, an empty table or a missing CategoryName
			// column, is swallowed and returns an empty string. Callers therefore cannot tell a
			// lookup error from a blank name.
			try
			{
				QueryParameterCollection qCol=new QueryParameterCollection();
				qCol.Add("@trantype","GetCategoryName");
				qCol.Add("@categoryid",categoryid);
				qCol.Add("@bizid",bizid);
				qCol.Add("@lngVer",lngVer);
				DataSet ds = (new csRequest()).Save_DS("templatetofactorysel_sp", qCol);
				return ds.Tables[0].Rows[0]["CategoryName"].ToString();
			}
			catch{return "";}
		}
	}
}
