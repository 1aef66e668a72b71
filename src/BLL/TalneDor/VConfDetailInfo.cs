/*
 * Loads and holds the video conference details of one request. EForm's InitDetailInfo reaches the
 * (string ReqNo) constructor for VConf forms, and that constructor stores the number and runs Load
 * at once. The parameterless constructor loads nothing. Load copies the first row that
 * CsReqVConfSel_sp returns for trantype ONE into the fields, and throws when there is no row.
 * Several properties expose fields under other names, such as Subject for MeetTitle and Type for
 * MeetStyle.
 */
using System;
using System.Data;
using BLL.TalneDor;
using Websharp.Base;

namespace BLL.TalneDor
{
    public class VConfDetailInfo
    {
        protected string _ReqNo = null;
        protected string _MeetTitle = null;
        protected string _MeetReqType = null;

        protected string _ApplyDate;
        protected string _MeetDate = null;
        protected string _StartTime = null;
        protected string _EndTime = null;
        protected bool _Assign;
        protected string _Lasteditby = null;
        protected string _ReqNote = null;
        protected string _MeetStyle = null;
        protected string _Lasteditdt;

        public VConfDetailInfo()
        {
        }
        public VConfDetailInfo(string ReqNo)
        {
            _ReqNo = ReqNo;
            Load();
        }
        /// <summary>
        /// ReqType is fixed to VConf, so the procedure name becomes CsReqVConfSel_sp. Only row 0 is
        /// read. Dates and times are kept as the text ToString gives from the column, so their
        /// format depends on the column type and the current culture.
        /// </summary>
        private void Load()
        {
            QueryParameterCollection Para = new QueryParameterCollection();
            Para.Add("@trantype", "ONE");
            Para.Add("@ReqNo", ReqNo);
            DataSet ds = new BLL.CS.csRequest().Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", Para);
            if (ds.Tables[0].Rows.Count >= 1)
            {
                _MeetTitle = ds.Tables[0].Rows[0]["MeetTitle"].ToString();
                _MeetReqType=ds.Tables[0].Rows[0]["MeetReqType"].ToString();
                _ApplyDate=ds.Tables[0].Rows[0]["ApplyDate"].ToString();
                _MeetDate=ds.Tables[0].Rows[0]["MeetDate"].ToString();
                _StartTime = ds.Tables[0].Rows[0]["StartTime"].ToString();
                _EndTime=ds.Tables[0].Rows[0]["EndTime"].ToString();
                // Convert.ToBoolean throws on DBNull and on text other than True or False. A
                // numeric value maps 0 to false and any other number to true.
                _Assign=Convert.ToBoolean(ds.Tables[0].Rows[0]["Assign"]);
                _Lasteditby = ds.Tables[0].Rows[0]["LastEditBy"].ToString();
                _Lasteditdt = ds.Tables[0].Rows[0]["LastEditDt"].ToString();
                _ReqNote = ds.Tables[0].Rows[0]["ReqNote"].ToString();
                _MeetStyle = ds.Tables[0].Rows[0]["MeetStyle"].ToString();
            }
            else
            {
                throw new Exception("[ReqNo:" + ReqNo + "]" + GetType().FullName + ":Cann\'t be loaded.");
            }
        }

        public BasicInfo.EReqType ReqType
        {
            get { return BasicInfo.EReqType.VConf; }
        }

        public string ReqNo
        {
            get { return _ReqNo; }
        }

        public string Subject
        {
            get { return _MeetTitle; }
            set { _MeetTitle = value; }
        }

        public string FunctionRequest
        {
            get { return _MeetReqType; }
            set { _MeetReqType = value; }
        }

        public string ApplyDate
        {
            get { return _ApplyDate; }
            set { _ApplyDate = value; }
        }

        /// <summary>
        /// HoldDate exposes MeetDate, and FunctionRequest exposes MeetReqType.
        /// </summary>
        public string HoldDate
        {
            get { return _MeetDate; }
            set { _MeetDate = value; }
        }

        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }

        /// <summary>
        /// NeedSupport reads and writes the value loaded from the Assign column.
        /// </summary>
        public bool NeedSupport
        {
            get { return _Assign; }
            set { _Assign = value; }
        }

        public string LastEditBy
        {
            get { return _Lasteditby; }
            set { _Lasteditby = value; }
        }

        /// <summary>
        /// Has no setter, so this value changes only through Load.
        /// </summary>
        public string LastEditDate
        {
            get { return _Lasteditdt; }
        }

        public string ReqNote
        {
            get { return _ReqNote; }
            set { _ReqNote = value; }
        }

        public string Type
        {
            get { return _MeetStyle; }
            set { _MeetStyle = value; }
        }
    }
}
