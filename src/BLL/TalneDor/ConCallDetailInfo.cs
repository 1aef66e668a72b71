/*
 * Holds one ConCall request row. The ReqNo constructor loads it at once and maps database columns
 * to readable properties. The empty constructor leaves every field unset for the caller to fill.
 */
using System;
using Websharp.Base;
using System.Data;
using BLL.CS;
using BLL;

namespace BLL.TalneDor
{
	public class ConCallDetailInfo
	{
		protected string _ConCallID = null;
		protected string _Reqdate = null;
		protected string _Calltype = null;
		protected string _meetdate = null;
		protected string _expectfrom = null;
		protected string _expectto = null;
		protected string _expecttime = null;
		protected int _CallFS;
		protected string _Meno = null;
		protected string _English;  

		protected string _lasteditby = null;
		protected string _lasteditdt;

		public ConCallDetailInfo()
		{
		}

		public ConCallDetailInfo(string ReqNo)
		{
			// The id must be stored before Load runs, because Load reads it back through ReqNo.
			_ConCallID = ReqNo;
			Load();
		}

		private void Load()
		{
			QueryParameterCollection cp = new QueryParameterCollection();
			cp.Add("@trantype", "one");
			cp.Add("@ReqNo",ReqNo);
			csRequest req = new csRequest();
			// The procedure name comes from the enum member name, so ConCall yields
			// CsReqConCallSel_sp.
			DataSet ds = req.Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", cp);
			// Only the first row is read. Zero rows throw an exception that names the request
			// number and the class.
			if(ds.Tables[0].Rows.Count >= 1)
			{

				_Reqdate = ds.Tables[0].Rows[0]["Reqdate"].ToString();
				_Calltype = ds.Tables[0].Rows[0]["Calltype"].ToString();
				_meetdate = ds.Tables[0].Rows[0]["meetdate"].ToString();
				_expectfrom = ds.Tables[0].Rows[0]["expectfrom"].ToString();
				_expectto = ds.Tables[0].Rows[0]["expectto"].ToString();
				_expecttime = ds.Tables[0].Rows[0]["expecttime"].ToString();
				// Convert.ToInt32 throws if CallFS is DBNull or not numeric, so that column must
				// hold a number.
				_CallFS = Convert.ToInt32(ds.Tables[0].Rows[0]["CallFS"]);
				_Meno = ds.Tables[0].Rows[0]["Meno"].ToString();
				// English is trimmed, unlike the other text columns.
				_English = ds.Tables[0].Rows[0]["English"].ToString().Trim();
				_lasteditby = ds.Tables[0].Rows[0]["LastEditBy"].ToString();
				_lasteditdt = ds.Tables[0].Rows[0]["LastEditDt"].ToString();

			}
			else
			{
				throw new Exception("[ReqNo:" + ReqNo + "]" + GetType().FullName + ":Cann't be loaded.");
			}
		}

		/// <summary>
		/// Fixed for this class, and Load uses it to pick the procedure.
		/// </summary>
		public BasicInfo.EReqType ReqType
		{
			get { return BasicInfo.EReqType.ConCall; }
		}

		public string ReqNo
		{
			get { return _ConCallID; }
		}

		public string ApplyDate
		{
			get { return _Reqdate; }
			set { _Reqdate = value; }
		}

		public string Type
		{
			get { return _Calltype; }
			set { _Calltype = value; }
		}

		public string HoldDates
		{
			get { return _meetdate; }
			set { _meetdate = value; }
		}

		public string StartTime
		{
			get { return _expectfrom; }
			set { _expectfrom = value; }
		}

		public string EndTime
		{
			get { return _expectto; }
			set { _expectto = value; }
		}

		public string ConsumeHours
		{
			get { return _expecttime; }
			set { _expecttime= value; }
		}

		public int AttendancesCount
		{
			get { return _CallFS; }
			set { _CallFS = value; }
		}

		public string ReqNote
		{
			get { return _Meno; }
			set { _Meno = value; }
		}

		public string NeedEnglish
		{
			get { return _English; }
			set { _English = value; }
		}

		public string LastEditBy
		{
			get { return _lasteditby; }
			set { _lasteditby = value; }
		}

		/// <summary>
		/// Read-only here, so the edit time can only come from Load.
		/// </summary>
		public string LastEditDate
		{
			get { return _lasteditdt; }
		}
	}
}
