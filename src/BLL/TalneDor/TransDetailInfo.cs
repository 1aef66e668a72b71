/*
 * Loads and holds the transfer detail of one request. The ReqNo constructor reads one row from the
 * procedure named after ReqType, fills the fields, and throws when no row exists. Several
 * properties have names that differ from the columns behind them.
 */
using System;
using System.Data;
using Websharp.Base;

namespace BLL.TalneDor
{
	/// <summary>
	/// Summary description for TransDetailInfo.
	/// </summary>
	public class TransDetailInfo
	{
		protected string _ReqNo=null;
		protected string _TransType=null;
		protected string _TransNote=null;
		protected string _TransReason=null;
		protected string _lasteditdt;
		protected string _lasteditby=null;
		protected string _TransLevel=null;
		protected string _TransReasonNote=null;
		
		public TransDetailInfo()
		{
		}
        public TransDetailInfo(string ReqNo)
		{
			_ReqNo = ReqNo;
			Load();
		}

		//private helper functions
		private void Load()
		{
			QueryParameterCollection qCol = new QueryParameterCollection();
			qCol.Add("@trantype","ONE");
			qCol.Add("@ReqNo", ReqNo);
			// ReqType is always EReqType.Trans, so the name is "CsReq" plus the member name Trans
			// plus "Sel_sp", giving CsReqTransSel_sp.
			DataSet ds = (new BLL.CS.csRequest()).Save_DS("CsReq"+ReqType+"Sel_sp", qCol);
			if(ds.Tables[0].Rows.Count > 0){
				_TransType =ds.Tables[0].Rows[0]["TransType"].ToString();
				_TransNote =ds.Tables[0].Rows[0]["TransNote"].ToString();
				_TransReason =ds.Tables[0].Rows[0]["TransReason"].ToString();
				_lasteditby =ds.Tables[0].Rows[0]["LastEditBy"].ToString();
				_lasteditdt =ds.Tables[0].Rows[0]["LastEditDt"].ToString();
				_TransLevel=ds.Tables[0].Rows[0]["TransLevel"].ToString();
				_TransReasonNote=ds.Tables[0].Rows[0]["TransReasonNote"].ToString();
			}
			else{
				// GetType().FullName names the runtime class, so a subclass would appear in the
				// message.
				throw new Exception("[ReqNo:"+ReqNo+"]"+GetType().FullName+":Cann't be loaded.");
			}
		}

		//public properties
		public BasicInfo.EReqType ReqType{
			get{return BasicInfo.EReqType.Trans;}
		}
		public string ReqNo{
			get{return _ReqNo;}
		}
		
		public string TransType{
			get{return _TransType;}
			set{_TransType = value;}
		}
		public string TransNote{
			get{return _TransNote;}
			set{_TransNote = value;}
		}
		/// <summary>
		/// Category exposes the TransReason column; EmpJobGrade below exposes TransLevel, and
		/// TransEmpNote exposes TransReasonNote.
		/// </summary>
		public string Category{
			get{return _TransReason;}
			set{_TransReason = value;}
		}
		public string LastEditBy{
			get{return _lasteditby;}
			set{_lasteditby = value;}
		}
		/// <summary>
		/// Read-only, like ReqNo: only Load sets it.
		/// </summary>
		public string LastEditDate{
			get{return _lasteditdt;}
		}
		public string EmpJobGrade{
			get{return _TransLevel;}
			set{_TransLevel=value;}
		}
		public string TransEmpNote{
			get{return _TransReasonNote;}
			set{_TransReasonNote=value;}
		}
	}
}
