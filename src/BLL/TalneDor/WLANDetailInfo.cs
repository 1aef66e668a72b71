/*
 * Loads and holds the wireless network details of one request: user, service period, device and
 * MAC address. InitDetailInfo reaches the (string ReqNo) constructor through its default branch
 * for WLAN forms; it stores the number and runs Load. The parameterless constructor loads nothing.
 * Load copies the first row of CsReqWLANSel_sp for trantype ONE into the fields, and throws when
 * no row is returned.
 */
using System;
using System.Data;
using Websharp.Base;
using BLL.TalneDor;



namespace BLL.TalneDor
{
    public class WLANDetailInfo
    {
        protected string _ReqNo = null;
        protected string _UserID = null;
        /// <summary>
        /// The begin and end dates are stored as strings, not DateTime, so callers that compare
        /// dates must parse them first.
        /// </summary>
        protected string _BeginDate;
        protected string _EndDate;
        protected string _ServiceType = null;
        protected string _UserType = null;
        protected string _OS = null;
        protected string _Bland = null;
        protected string _Model = null;
        protected string _MAC = null;
        protected string _ReqNote = null;
        protected string _Lasteditby = null;
        protected string _Lasteditdt;

        public WLANDetailInfo()
        {
        }
        public WLANDetailInfo(string ReqNo)
        {
            _ReqNo = ReqNo;
            Load();
        }
        private void Load()
        {
            QueryParameterCollection Para = new QueryParameterCollection();
            Para.Add("@trantype", "ONE");
            Para.Add("@ReqNo", ReqNo);
            DataSet ds = new BLL.CS.csRequest().Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", Para);
            // Only row 0 is read and further rows are ignored. Every value is kept as the text
            // ToString produces, so date format depends on the column type and the current
            // culture.
            if (ds.Tables[0].Rows.Count >= 1)
            {
                _UserID=ds.Tables[0].Rows[0]["UserID"].ToString();
                _BeginDate=ds.Tables[0].Rows[0]["BeginDate"].ToString();
                _EndDate=ds.Tables[0].Rows[0]["EndDate"].ToString();
                _ServiceType=ds.Tables[0].Rows[0]["ServiceType"].ToString();
                _UserType=ds.Tables[0].Rows[0]["UserType"].ToString();
                _OS =ds.Tables[0].Rows[0]["OS"].ToString();
                _Bland =ds.Tables[0].Rows[0]["Bland"].ToString();
                _Model =ds.Tables[0].Rows[0]["Model"].ToString();
                _MAC=ds.Tables[0].Rows[0]["MAC"].ToString();
                _ReqNote =ds.Tables[0].Rows[0]["ReqNote"].ToString();
                _Lasteditby =ds.Tables[0].Rows[0]["LastEditBy"].ToString();
                _Lasteditdt=ds.Tables[0].Rows[0]["LastEditDt"].ToString();
            }
            else
            {
                throw new Exception("[ReqNo:" + ReqNo + "]" + GetType().FullName + ":Cann\'t be loaded.");
            }
        }

        public BasicInfo.EReqType ReqType
        {
            get { return BasicInfo.EReqType.WLAN; }
        }

        public string ReqNo
        {
            get { return _ReqNo; }
        }

        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        /// <summary>
        /// StartDate exposes the BeginDate column.
        /// </summary>
        public string StartDate
        {
            get { return _BeginDate; }
            set { _BeginDate = value; }
        }

        public string EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }

        /// <summary>
        /// Operation exposes the ServiceType column.
        /// </summary>
        public string Operation
        {
            get { return _ServiceType; }
            set { _ServiceType = value; }
        }

        public string UserType
        {
            get { return _UserType; }
            set { _UserType = value; }
        }

        public string OS
        {
            get { return _OS; }
            set { _OS = value; }
        }

        /// <summary>
        /// NetAdpaterBrand exposes the Bland column, and NetAdpaterModel exposes Model.
        /// </summary>
        public string NetAdpaterBrand
        {
            get { return _Bland; }
            set { _Bland = value; }
        }

        public string NetAdpaterModel
        {
            get { return _Model; }
            set { _Model = value; }
        }

        public string MACAddress
        {
            get { return _MAC; }
            set { _MAC = value; }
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
        /// Read-only; only Load sets this value.
        /// </summary>
        public string LastEditDate
        {
            get { return _Lasteditdt; }
        }

    }
}
