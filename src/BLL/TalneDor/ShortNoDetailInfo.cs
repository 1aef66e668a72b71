/*
 * Loads one short-number request line, keyed by request number and mobile phone, into properties.
 * The keyed constructor stores both keys and calls Load, which runs the type-named select
 * procedure through csRequest.Save_DS and copies the first row's trimmed columns into the fields.
 * After loading, Mobilephone holds the trimmed value read back from the row, not the constructor
 * argument, so a key passed with surrounding spaces comes back without them.
 */
using System;
using Websharp.Base;
using Websharp.Service;
using System.Data.SqlClient;
using System.Data;
using System.Web;

namespace BLL.TalneDor {
	public class ShortNoDetailInfo
	{
		protected int _SeqNo = 0;
		protected string _ReqNo = null;
		protected string _ApplicantEmpNo = null;
		protected string _ApplicantEmpName = null;
		protected string _BU = null;
		protected string _ReqDept = null;
		protected string _Ext = null;
		protected string _ReqSort = null;
		protected string _Mobilephone = null;
		protected string _PhoneType = null;
		protected string _UserEmpNo = null;
		protected string _UserEmpName = null;
		protected string _UserName = null;
		protected string _UserRelation = null;
		protected string _FeeType = null;
		protected string _Lasteditby = null;
        protected string _Lasteditdt = null;

        public ShortNoDetailInfo()
		{
		}

		public ShortNoDetailInfo(
			string ReqNo,string Mobilephone)
		{	
			// Both keys must be assigned before Load, which reads them through the ReqNo and
			// Mobilephone properties.
			_ReqNo = ReqNo;
			_Mobilephone = Mobilephone;
            Load();   
		}

		private void Load()
		{
            Websharp.Base.QueryParameterCollection param = new Websharp.Base.QueryParameterCollection();
            param.Add("@trantype", "ONE");
            param.Add("@ReqNo", ReqNo);
            // The mobile phone is part of the lookup key alongside the request number.
            param.Add("@MobilePhone", Mobilephone);

            // ShortNo yields the procedure name CsReqShortNoSel_sp.
            DataSet ds = new BLL.CS.csRequest().Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", param);

            if (ds.Tables[0].Rows.Count > 0)
            {
                _ApplicantEmpName = ds.Tables[0].Rows[0]["ApplicantEmpName"].ToString().Trim();

                _ApplicantEmpNo = ds.Tables[0].Rows[0]["ApplicantEmpNo"].ToString().Trim();

                // DataRow lookup falls back to a case-insensitive match when no column name
                // matches exactly, so lower-case names such as bu and lasteditdt still resolve.
                _BU = ds.Tables[0].Rows[0]["bu"].ToString().Trim();

                _Ext = ds.Tables[0].Rows[0]["ext"].ToString().Trim();

                _ReqDept = ds.Tables[0].Rows[0]["ReqDept"].ToString().Trim();

                _ReqSort = ds.Tables[0].Rows[0]["ReqSort"].ToString().Trim();

                // Overwrites the key given to the constructor with the stored, trimmed value.
                _Mobilephone = ds.Tables[0].Rows[0]["Mobilephone"].ToString().Trim();

                _PhoneType = ds.Tables[0].Rows[0]["PhoneType"].ToString().Trim();

                _UserEmpName = ds.Tables[0].Rows[0]["UserEmpName"].ToString().Trim();

                _UserEmpNo = ds.Tables[0].Rows[0]["UserEmpNo"].ToString().Trim();

                _UserName = ds.Tables[0].Rows[0]["UserName"].ToString().Trim();

                _UserRelation = ds.Tables[0].Rows[0]["UserRelation"].ToString().Trim();

                _FeeType = ds.Tables[0].Rows[0]["FeeType"].ToString().Trim();

                _Lasteditby = ds.Tables[0].Rows[0]["LastEditBy"].ToString().Trim();

                _Lasteditdt = ds.Tables[0].Rows[0]["lasteditdt"].ToString().Trim();
            }
            else
            {
                // Thrown when no row matches, so any instance built with keys has its fields
                // filled from a row.
                throw new System.Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
            }
            
		}


		public BasicInfo.EReqType ReqType
		{
			get{ return BasicInfo.EReqType.ShortNo; }
		}

		public string ReqNo
		{
			get{ return _ReqNo; }
		}
		public int SeqNo
		{
			get{ return _SeqNo; }
		}
		public string ApplicantEmpNo
		{
			get{ return _ApplicantEmpNo; }
			set{ _ApplicantEmpNo = value; }
		}
		public string ApplicantEmpName
		{
			get{ return _ApplicantEmpName; }
			set{ _ApplicantEmpName = value; }
		}
		public string BU
		{
			get{ return _BU; }
			set{ _BU = value; }
		}
		public string ReqDept
		{
			get{ return _ReqDept; }
			set{ _ReqDept = value; }
		}
		public string Ext
		{
			get{ return _Ext; }
			set{ _Ext = value; }
		}
		public string ReqSort
		{
			get{ return _ReqSort; }
			set{ _ReqSort = value; }
		}
		public string Mobilephone
		{
			get{ return _Mobilephone; }
			set{ _Mobilephone = value; }
		}
		public string PhoneType
		{
			get{ return _PhoneType; }
			set{ _PhoneType = value; }
		}
		public string UserEmpNo
		{
			get{ return _UserEmpNo; }
			set{ _UserEmpNo = value; }
		}
		public string UserEmpName
		{
			get{ return _UserEmpName; }
			set{ _UserEmpName = value; }
		}
		public string UserName
		{
			get{ return _UserName; }
			set{ _UserName = value; }
		}
		public string UserRelation
		{
			get{ return _UserRelation; }
			set{ _UserRelation = value; }
		}
		public string FeeType
		{
			get{ return _FeeType; }
			set{ _FeeType = value; }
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
			get{ return _Lasteditdt; }
		}

	}
}
