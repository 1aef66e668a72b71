/*
 * Loads one CommNet request line, keyed by request number and sequence number, into properties.
 * The keyed constructor calls Load, which runs the type-named select procedure through
 * csRequest.Save_DS and copies the first row's trimmed columns into the fields. The parameterless
 * constructor leaves every field at its default.
 */
using System;
using Websharp.Base;
using Websharp.Service;
using System.Data.SqlClient;
using System.Data;
using System.Web;

namespace BLL.TalneDor {
	public class CommNetDetailInfo
	{
		protected int _SeqNo = 0;
		protected string _ReqNo = null;
		protected string _ReqCategory = null;
		protected string _ReqItem = null;
		protected string _Description = null;
		protected string _Unit = null;
		protected int _Qty = 0;
		protected string _BreakExt = null;
		protected string _Lasteditby = null;
		protected string _Lasteditdt = null;

		public CommNetDetailInfo()
		{
		}

		public CommNetDetailInfo(
			string ReqNo,int SeqNo)
		{	
			// Both keys must be set before Load, which reads them through ReqNo and SeqNo.
			_ReqNo = ReqNo;
			_SeqNo = SeqNo;
            Load();   
		}

		private void Load()
		{
            Websharp.Base.QueryParameterCollection param = new Websharp.Base.QueryParameterCollection();
            param.Add("@trantype", "ONE");
            param.Add("@ReqNo", ReqNo);
            param.Add("@SeqNo", SeqNo);

            // ReqType is fixed to CommNet, so the name built here is CsReqCommNetSel_sp.
            DataSet ds = new BLL.CS.csRequest().Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", param);

            // Only the first matching row is read. No row throws a plain Exception naming the
            // request number and this type.
            if (ds.Tables[0].Rows.Count > 0)
            {
                _ReqCategory = ds.Tables[0].Rows[0]["reqcategory"].ToString().Trim();

                _ReqItem = ds.Tables[0].Rows[0]["reqitem"].ToString().Trim();

                _Description = ds.Tables[0].Rows[0]["description"].ToString().Trim();

                _Unit = ds.Tables[0].Rows[0]["unit"].ToString().Trim();

                // An empty or non-numeric qty makes Convert.ToInt32 throw FormatException, and a
                // DBNull becomes "" through ToString and throws the same way.
                _Qty = Convert.ToInt32(ds.Tables[0].Rows[0]["qty"].ToString().Trim());

                _Lasteditby = ds.Tables[0].Rows[0]["LastEditBy"].ToString().Trim();

                _Lasteditdt = ds.Tables[0].Rows[0]["lasteditdt"].ToString().Trim();
            }
            else
            {
                throw new System.Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
            }
           
		}

	
		public BasicInfo.EReqType ReqType
		{
			get{ return BasicInfo.EReqType.CommNet; }
		}

		public string ReqNo
		{
			get{ return _ReqNo; }
		}
		public int SeqNo
		{
			get{ return _SeqNo; }
		}
		public string Category
		{
			get{ return _ReqCategory; }
			set{ _ReqCategory = value; }
		}
		public string SubCategory
		{
			get{ return _ReqItem; }
			set{ _ReqItem = value; }
		}
		
		public string ReqNote
		{
			get{ return _Description; }
			set{ _Description = value; }
		}
		
		public string Unit
		{
			get{ return _Unit; }
			set{ _Unit = value; }
		}
		public int Quantity
		{
			get{ return _Qty; }
			set{ _Qty = value; }
		}
		public string Ext
		{
			get{ return _BreakExt; }
			set{ _BreakExt = value; }
		}
		public string LastEditBy
		{
			get{ return _Lasteditby; }
			set{ _Lasteditby = value; }
		}
		public string LastEditDate
		{
			get{ return _Lasteditdt; }
		}

	}
}
