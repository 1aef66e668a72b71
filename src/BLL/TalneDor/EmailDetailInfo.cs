/*
 * Holds one Email request row. The ReqNo constructor loads it through CsReqEmailSel_sp, a name
 * built from ReqType, and the two account columns are exposed as EmailAdddress and NotesAddress.
 */
using System;
using Websharp.Base;
using System.Data;
using BLL.CS;
using BLL;

namespace BLL.TalneDor
{
	public class EmailDetailInfo
	{
		protected string _ReqNo = null;
		protected string _Account1 = null;
		protected string _Account2 = null;
		protected string _Status = null;
		protected string _ReqNote = null;
		protected string _Lasteditby = null;
		protected string _Lasteditdt;

		public EmailDetailInfo()
		{
		}

		public EmailDetailInfo(string ReqNo)
		{
			// Set before Load runs, because Load reads it through ReqNo.
			_ReqNo = ReqNo;
			Load();
		}

		private void Load()
		{
			QueryParameterCollection cp = new QueryParameterCollection();
			// The trantype here is upper-case ONE, unlike the lower-case one sent by the ConCall
			// loader.
			cp.Add("@trantype","ONE");
			cp.Add("@ReqNo",ReqNo);
			csRequest req = new csRequest();
			DataSet ds = req.Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", cp);
			// Reads only the first row and throws when none is found. Columns are copied without
			// trimming.
			if(ds.Tables[0].Rows.Count >= 1)
			{
				
				_Account1 = ds.Tables[0].Rows[0]["Account1"].ToString();
				_Account2 = ds.Tables[0].Rows[0]["Account2"].ToString();
				_Status = ds.Tables[0].Rows[0]["Status"].ToString();
				_ReqNote = ds.Tables[0].Rows[0]["ReqNote"].ToString();
				_Lasteditby = ds.Tables[0].Rows[0]["LastEditBy"].ToString();
				_Lasteditdt = ds.Tables[0].Rows[0]["LastEditDt"].ToString();
			}
			else
			{
				throw new Exception("[ReqNo:" + ReqNo + "]" + GetType().FullName + ":Cann't be loaded.");
			}
		}

		public BasicInfo.EReqType ReqType
		{
			get { return BasicInfo.EReqType.Email;}
		}

		public string ReqNo
		{
			get { return _ReqNo; }
		}

		public string EmailAdddress
		{
			get { return _Account1; }
			set { _Account1 = value; }
		}

		public string NotesAddress
		{
			get { return _Account2; }
			set { _Account2 = value; }
		}

		public string Status
		{
			get { return _Status; }
			set { _Status = value; }
		}

		public string ReqNote
		{
			get { return _ReqNote; }
			set { _ReqNote = value; }
		}

		public string LastEditBy
		{
			get { return _Lasteditby; }
			set { _Lasteditby = value; }
		}

		/// <summary>
		/// Unlike in the ConCall class, the edit date is writable here.
		/// </summary>
		public string LastEditDate
		{
			get { return _Lasteditdt; }
			set { _Lasteditdt = value; }
		}
	}
}
