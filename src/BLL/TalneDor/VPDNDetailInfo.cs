/*
 * Loads the VPDN data for one request number. The keyed constructor stores the number and calls
 * Load, which runs the type-named select procedure through csRequest.Save_DS and copies the first
 * row's untrimmed columns into the fields. Properties expose the fields under their own names: the
 * row's ReqType column appears as Category and oodDate as ExpiredDate.
 */
using System;
using Websharp.Base;
using Websharp.Service;
using System.Data.SqlClient;
using System.Data;
using System.Web;

namespace BLL.TalneDor {
  public class VPDNDetailInfo
	{ 
		protected string _oodDate;
		protected string _ReqNo = null;
		protected string _Userid = null;
		protected string _Password = null;
		/// <summary>
		/// Holds the row's ReqType column. It is unrelated to the ReqType property, which is always
		/// VPDN and only names the procedure.
		/// </summary>
		protected string _ReqType = null;
		protected string _HostAddress = null;
		protected string _ReqNote = null;
		protected string _Lasteditby = null;
		protected string _Lasteditdt = null;
        protected string _VpdnLevel = null;
        private string _vpdnUseTime = null;
		public VPDNDetailInfo()
		{
		}
	    public VPDNDetailInfo(string ReqNo)
		{
			_ReqNo = ReqNo;
            // _ReqNo is assigned first because Load reads it through the ReqNo property.
            Load();   
		}
        private void Load()
		{

            Websharp.Base.QueryParameterCollection param = new Websharp.Base.QueryParameterCollection();
            param.Add("@trantype", "ONE");
            param.Add("@ReqNo", ReqNo);

            // VPDN yields the procedure name CsReqVPDNSel_sp.
            DataSet ds = new BLL.CS.csRequest().Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", param);

            if (ds.Tables[0].Rows.Count > 0)
            {
                _Userid = ds.Tables[0].Rows[0]["Userid"].ToString();
                _Password = ds.Tables[0].Rows[0]["Password"].ToString();
                _ReqType = ds.Tables[0].Rows[0]["ReqType"].ToString();
                _HostAddress = ds.Tables[0].Rows[0]["HostAddress"].ToString();
                _ReqNote = ds.Tables[0].Rows[0]["ReqNote"].ToString();
                _oodDate=ds.Tables[0].Rows[0]["oodDate"].ToString();
                _Lasteditby = ds.Tables[0].Rows[0]["LastEditBy"].ToString();
                _Lasteditdt= ds.Tables[0].Rows[0]["LastEditDt"].ToString();

                // The result must also carry VpdnLevel and vpdnUseTime, or the DataRow indexer
                // throws ArgumentException.
                _VpdnLevel = ds.Tables[0].Rows[0]["VpdnLevel"].ToString();
                _vpdnUseTime = ds.Tables[0].Rows[0]["vpdnUseTime"].ToString();
            }
            else
            {
            // Thrown when no row matches the request number.
            throw new System.Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
            }
           
		}
	
		public BasicInfo.EReqType ReqType
		{
			get{ return BasicInfo.EReqType.VPDN; }
		}
        public string ReqNo
		{
			get{ return _ReqNo; }
		}
		public string UserID
		{
			get{ return _Userid; }
			set{ _Userid = value; }
		}
		public string Password
		{
			get{ return _Password; }
			set{ _Password = value; }
		}
		public string Category
		{
			get{ return _ReqType; }
			set{ _ReqType = value; }
		}
		public string HostAddress
		{
			get{ return _HostAddress; }
			set{ _HostAddress = value; }
		}
		public string ReqNote
		{
			get{ return _ReqNote; }
			set{ _ReqNote = value; }
		}
		public string ExpiredDate
		{
			get{ return _oodDate; }
			set{ _oodDate = value; }
		}
		public string LastEditBy
		{
			get{ return _Lasteditby; }
			set{ _Lasteditby = value; }
        }
        /// <summary>
        /// Read-only; only Load assigns it.
        /// </summary>
        public string LastEditDate
        {
            get { return _Lasteditdt; }
        }
        public string Level
        {
            get { return _VpdnLevel; }
            set { _VpdnLevel = value; }
        }
        public string VpdnUseTime
        {
            get { return _vpdnUseTime; }
            set { _vpdnUseTime = value; }
        }
	}

}
