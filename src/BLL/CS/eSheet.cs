/*
 * Gives read-only access to sheet content and request details. Every method sends an @trantype
 * plus its keys to one stored procedure through DBConn and returns the DataSet. The get_SheetDesc
 * overloads and get_SheetDescByTemplateID all use SEARCH on csSheetContentsel_sp and differ only
 * in whether they add @lngVer and @templateid.
 */
using System.Data;
using System.Data.SqlClient;
using CommonFuns;
using Websharp.Base;
using Websharp.Service;

namespace BLL.CS
{
	public class eSheet:BLLBase
	{
		
		public eSheet()
		{
		}
		public DataSet get_SheetDesc(string p_bizid,string p_groupname)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","SEARCH");
			cp.Add("@bizid",p_bizid);
			cp.Add("@groupname",p_groupname);
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csSheetContentsel_sp",cp);

			return ds;
		}
		/// <summary>
		/// Parameters that an overload leaves out are not sent at all, so the procedure alone
		/// decides what an absent language or template means.
		/// </summary>
		public DataSet get_SheetDesc(string p_bizid,string p_groupname,string LngVer)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","SEARCH");
			cp.Add("@bizid",p_bizid);
			cp.Add("@groupname",p_groupname);
			cp.Add("@lngVer",LngVer);
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csSheetContentsel_sp",cp);

			return ds;
		}
		/// <summary>
		/// Same as the two-argument search, with the template id added and no language sent.
		/// </summary>
		public DataSet get_SheetDescByTemplateID(string p_bizid,string p_groupname, string templateid)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","SEARCH");
			cp.Add("@bizid",p_bizid);
			cp.Add("@groupname",p_groupname);
			cp.Add("@templateid",templateid);
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csSheetContentsel_sp",cp);

			return ds;
		}
		public DataSet get_SheetDesc(string p_bizid,string p_groupname,string LngVer,string templateid)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","SEARCH");
			cp.Add("@bizid",p_bizid);
			cp.Add("@groupname",p_groupname);
			cp.Add("@lngVer",LngVer);
			cp.Add("@templateid",templateid);
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csSheetContentsel_sp",cp);

			return ds;
		}

		/// <summary>
		/// Uses the GETCONTENT branch of the same procedure, keyed by category id instead of group
		/// name.
		/// </summary>
		public DataSet get_SheetCategory(string p_bizid,string categoryid,string templateid,string LngVer)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","GETCONTENT");
			cp.Add("@bizid",p_bizid);
			cp.Add("@categoryid",categoryid);
			cp.Add("@templateid",templateid);
			cp.Add("@lngVer",LngVer);
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csSheetContentsel_sp",cp);

			return ds;
		}

		public DataSet get_SheetDetail(string p_trantype,string p_SSNo)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype",p_trantype);
			cp.Add("@ssno",p_SSNo);
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csTmpReqBasicSel_sp",cp);

			return ds;
		}
		public DataSet get_SheetDetail(string p_trantype,string p_SSNo,string lngVer)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype",p_trantype);
			cp.Add("@ssno",p_SSNo);
			cp.Add("@lngVer",lngVer);
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csTmpReqBasicSel_sp",cp);

			return ds;
		}
		/// <summary>
		/// Returns the PBX contact rows for one ssno from csReqPBXContact_sp, using SEARCH.
		/// </summary>
		public DataSet get_pbxContactDetail(string p_ssno)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","SEARCH");
			cp.Add("@ssno",p_ssno);
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csReqPBXContact_sp",cp);

			return ds;
		}

		//Load SMS Template by the SS No.
		public DataSet Get_SMSTemplateDetail(string p_ssno)
		{
			QueryParameterCollection cp=new QueryParameterCollection();
			cp.Add("@trantype","SEARCH");
			cp.Add("@ssno",p_ssno);
			DataSet ds=DBConn.ExecuteDataset(CommandType.StoredProcedure,
				"csreqsmstemplatesel_sp",cp);

			return ds;
		}
	}
}
