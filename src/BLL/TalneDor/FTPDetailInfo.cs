/*
 * Loads the FTP data for one request number. The keyed constructor stores the number and calls
 * Load, which runs the type-named select procedure through csRequest.Save_DS and copies the first
 * row into the fields. Unlike the CommNet and ShortNo loaders, values are copied without trimming,
 * so padded columns keep their trailing spaces. Setters change only these fields, and nothing in
 * this class writes them back.
 */
using System;
using Websharp.Base;
using Websharp.Service;
using System.Data.SqlClient;
using System.Data;
using System.Web;

namespace BLL.TalneDor {
	public class FTPDetailInfo
	{ 
		protected string _ReqNo = null;
		protected string _Userid = null;
		protected string _UserName = null;
		protected string _UserEmpno = null;
		protected string _Password = null;
		protected string _OldSize = null;
		protected string _SizeQuota = null;
		protected string _ReqNote = null;
		protected string _ReqCategory = null;
		protected string _Refno1 = null;
		protected string _servername = null;
		protected string _Lasteditdt;
		protected string _ExterCustomer = null;
		protected string _ExterEmpno = null;
		protected string _Lasteditby = null;

		public FTPDetailInfo()
		{
		}
	    public FTPDetailInfo(string ReqNo)
		{
			// Set before Load, which reads it through the ReqNo property.
			_ReqNo = ReqNo;
			Load();   
		}
        private void Load()
		{


            Websharp.Base.QueryParameterCollection param = new Websharp.Base.QueryParameterCollection();
            param.Add("@trantype", "ONE");
            param.Add("@ReqNo", ReqNo);

            // FTP yields the procedure name CsReqFTPSel_sp.
            DataSet ds = new BLL.CS.csRequest().Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", param);

            // An empty result throws a plain Exception. A result missing any column read below
            // makes the DataRow indexer throw ArgumentException instead.
            if (ds.Tables[0].Rows.Count > 0)
            {
                _Userid = ds.Tables[0].Rows[0]["Userid"].ToString();
                _UserName = ds.Tables[0].Rows[0]["UserName"].ToString();
                _UserEmpno = ds.Tables[0].Rows[0]["UserEmpno"].ToString();
                _Password = ds.Tables[0].Rows[0]["Password"].ToString();
                _OldSize = ds.Tables[0].Rows[0]["OldSize"].ToString();
                _SizeQuota = ds.Tables[0].Rows[0]["SizeQuota"].ToString();
                _ReqNote = ds.Tables[0].Rows[0]["ReqNote"].ToString();
                _ReqCategory = ds.Tables[0].Rows[0]["ReqCategory"].ToString();
                _Refno1 = ds.Tables[0].Rows[0]["Refno1"].ToString();
                _servername = ds.Tables[0].Rows[0]["servername"].ToString();
                _ExterCustomer = ds.Tables[0].Rows[0]["ExterCustomer"].ToString();
                _ExterEmpno = ds.Tables[0].Rows[0]["ExterEmpno"].ToString();
                _Lasteditby = ds.Tables[0].Rows[0]["LastEditBy"].ToString();
                // Kept only in string form, so when the column holds a date its text follows the
                // current culture.
                _Lasteditdt = ds.Tables[0].Rows[0]["LastEditDt"].ToString();
            }
            else
            {
               throw new System.Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
            }
            
		}
	
		public BasicInfo.EReqType ReqType
		{
			get{ return BasicInfo.EReqType.FTP; }
		}
        public string ReqNo
		{
			get{ return _ReqNo; }
		}
		public string  UserID
		{
			get{ return _Userid; }
			set{ _Userid = value; }
		}
		public string InnerUserName
		{
			get{ return _UserName; }
			set{ _UserName = value; }
		}
		public string  InnerUserEmpNo
		{
			get{ return _UserEmpno; }
			set{ _UserEmpno = value; }
		}
		public string Password
		{
			get{ return _Password; }
			set{ _Password = value; }
		}
		public string OldSize
		{
			get{ return _OldSize; }
			set{ _OldSize = value; }
		}
		public string Size
		{
			get{ return _SizeQuota; }
			set{ _SizeQuota = value; }
		}
		public string ReqNote
		{
			get{ return _ReqNote; }
			set{ _ReqNote = value; }
		}
		/// <summary>
		/// Operation exposes the ReqCategory column, and the two external-user properties below map
		/// to ExterCustomer and ExterEmpno.
		/// </summary>
		public string Operation
		{
			get{ return _ReqCategory; }
			set{ _ReqCategory = value; }
		}
		public string ExterUserName
		{
			get{ return _ExterCustomer; }
			set{ _ExterCustomer = value; }
		}
		public string ExterUserUnit
		{
			get{ return _ExterEmpno; }
			set{ _ExterEmpno = value; }
		}
		public string LastEditBy
		{
			get{ return _Lasteditby; }
			set{ _Lasteditby = value; }
		}
		/// <summary>
		/// Unlike the other loaders, this edit date can be overwritten by callers.
		/// </summary>
		public string LastEditDate
		{
			get{ return _Lasteditdt; }
			set{ _Lasteditdt = value; }
		}
	}

}
