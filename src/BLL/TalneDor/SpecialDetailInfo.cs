/*
 * Holds one detail row of a Special request, keyed by request number, category and item. The keyed
 * constructor loads the row at once through csRequest.Save_DS and throws if none exists; the
 * parameterless one leaves fields null or false. Keys are read-only, while loaded columns have
 * setters, though nothing here writes them back.
 */
using System;
using System.Data;
using Websharp.Base;
using BLL.CS ;

namespace BLL.TalneDor 
{
	/// 翻译改单申请单详细信息
	public class SpecialDetailInfo
	{
		/// <summary>
		/// Last edit time is kept as the text ToString produced, so its format follows the current
		/// culture.
		/// </summary>
		protected string   _Lasteditdt; 
		protected bool   _Disposed; 
		protected string   _ReqNo = null;
		protected string   _Category = null;
		protected string   _ReqItem = null;
		protected string   _Column1 = null;
		protected string   _Column2 = null;
		protected string   _Column3 = null;
		protected string   _Column4 = null;
		protected string   _Column5 = null;
		protected string   _Column6 = null;
		protected string   _Column7 = null;
		protected string   _Column8 = null;
		protected string   _Column9 = null;
		protected string   _ReqNote = null;
		protected string   _ExpiryDate = null;
		protected string   _Lasteditby = null;
		protected string   _DisposedNotes = null;
		protected string   _newaimip = null;

		public SpecialDetailInfo(){;}

		//构造函数
		public SpecialDetailInfo(string ReqNo,string Category,string ReqItem)
		{
			_ReqNo = ReqNo;
			_Category = Category;
			_ReqItem = ReqItem; 
			Load();
		}

		//装入数据库记录
		private void Load()
		{
			QueryParameterCollection QPC = new QueryParameterCollection();
			QPC.Add("@trantype","ONE");
			QPC.Add("@ReqNo",ReqNo);
			QPC.Add("@Category",Category);
			QPC.Add("@ReqItem",ReqItem);
			
			// The procedure name comes from ReqType, which is always Special here, giving
			// CsReqSpecialSel_sp.
			DataSet DS = new csRequest().Save_DS("CsReq"+ReqType+"Sel_sp",QPC);
			// If several rows match, only the first is read.
			if (DS.Tables[0].Rows.Count>=1)
			{
				_Column1 = DS.Tables[0].Rows[0]["Column1"].ToString();
				_Column2 = DS.Tables[0].Rows[0]["Column2"].ToString();
				_Column3 = DS.Tables[0].Rows[0]["Column3"].ToString();
				_Column4 = DS.Tables[0].Rows[0]["Column4"].ToString();
				_Column5 = DS.Tables[0].Rows[0]["Column5"].ToString();
				_Column6 = DS.Tables[0].Rows[0]["Column6"].ToString();
				_Column7 = DS.Tables[0].Rows[0]["Column7"].ToString();
				_Column8 = DS.Tables[0].Rows[0]["Column8"].ToString();
				_Column9 = DS.Tables[0].Rows[0]["Column9"].ToString();
				_ReqNote = DS.Tables[0].Rows[0]["ReqNote"].ToString();
				_ExpiryDate = DS.Tables[0].Rows[0]["ExpiryDate"].ToString();
				_Lasteditby = DS.Tables[0].Rows[0]["LastEditBy"].ToString();
				_Lasteditdt = DS.Tables[0].Rows[0]["LastEditDt"].ToString();
				// A DBNull Disposed cell makes Convert.ToBoolean throw, whereas the string columns
				// turn DBNull into an empty string through ToString.
				_Disposed = Convert.ToBoolean(DS.Tables[0].Rows[0]["Disposed"]);
				_DisposedNotes = DS.Tables[0].Rows[0]["DisposedNotes"].ToString();
				_newaimip = DS.Tables[0].Rows[0]["newaimip"].ToString();
			}
			else
			{
				// A missing row makes construction fail, so the keyed constructor never hands out
				// an unloaded object.
				throw new Exception("[ReqNo:" + ReqNo + "]" + GetType().FullName + ":Cann't be loaded.");
			}
		
		}

		/// <summary>
		/// Fixed to Special; Load uses it to build the procedure name.
		/// </summary>
		public BasicInfo.EReqType ReqType {get{return BasicInfo.EReqType.Special;}}

		public string ReqNo {get{return _ReqNo;}}

		public string Category {get{return _Category;}}

		public string ReqItem {get{return _ReqItem;}}

		public string Column1 { set{_Column1 = value;} get{return _Column1;}}

		public string Column2 { set{_Column2 = value;} get{return _Column2;}}

		public string Column3 { set{_Column3 = value;} get{return _Column3;}}

		public string Column4 { set{_Column4 = value;} get{return _Column4;}}

		public string Column5 { set{_Column5 = value;} get{return _Column5;}}

		public string Column6 { set{_Column6 = value;} get{return _Column6;}}

		public string Column7 { set{_Column7 = value;} get{return _Column7;}}

		public string Column8 { set{_Column8 = value;} get{return _Column8;}}

		public string Column9 { set{_Column9 = value;} get{return _Column9;}}

		public string ReqNote { set{_ReqNote = value;} get{return _ReqNote;}}

		public string ExpiryDate { set{_ExpiryDate = value;} get{return _ExpiryDate;}}

		public string LastEditBy { set{_Lasteditby = value;} get{return _Lasteditby;}}

		public string LastEditDate { set{_Lasteditdt = value;} get{return _Lasteditdt;}}

		public bool Disposed { set{_Disposed = value;} get{return _Disposed;}}

		public string DisposedNotes { set{_DisposedNotes = value;} get{return _DisposedNotes;}}

		public string newaimip { set{_newaimip = value;} get{return _newaimip;}}
	}
}
