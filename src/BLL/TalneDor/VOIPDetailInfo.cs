/*
 * Loads and holds one VOIP detail line of a request, identified by request number, category and
 * operation. InitDetailInfo builds one per detail row through the three-string constructor, which
 * calls Load at once. The parameterless constructor leaves every field null. Load reads the first
 * row of CsReqVOIPSel_sp and throws when no row comes back.
 */
using System;
using System.Data;
using BLL.TalneDor;
using Websharp.Base;

namespace BLL.TalneDor
{
    public class VOIPDetailInfo
    {
        protected string _ReqNo = null;
        protected string _Category = null;
        protected string _ReqType = null;
        protected string _Userid = null;
        protected string _Password = null;
        protected string _ReqLevel = null;
        protected string _Fee = null;
        protected string _ReqNote = null;
        protected string _ConnMethod = null;
        protected string _Pwgetway = null;
        protected string _Lasteditby = null;
        protected string _Lasteditdt;

        public VOIPDetailInfo()
        {
        }
        /// <summary>
        /// Operation is stored in _ReqType. The Operation property returns it, while ReqType
        /// returns the fixed enum value VOIP.
        /// </summary>
        public VOIPDetailInfo(string ReqNo, string Category, string Operation)
        {
            _ReqNo = ReqNo;
            _Category = Category;
            _ReqType = Operation;
            Load();
        }
        private void Load()
        {
            QueryParameterCollection Para = new QueryParameterCollection();
            Para.Add("@trantype", "one");
            Para.Add("@ReqNo",ReqNo);
            Para.Add("@Category", Category);
            Para.Add("@ReqType", Operation);
            // The string Operation goes in as @ReqType, while the procedure name is built from the
            // enum ReqType, giving CsReqVOIPSel_sp. Only row 0 is read, and every column is kept
            // as ToString text.
            DataSet ds = new BLL.CS.csRequest().Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", Para);
            if (ds.Tables[0].Rows.Count >= 1)
            {
                _Userid = ds.Tables[0].Rows[0]["Userid"].ToString();
                _Password = ds.Tables[0].Rows[0]["Password"].ToString();
                _ReqLevel=ds.Tables[0].Rows[0]["ReqLevel"].ToString();
                _Fee=ds.Tables[0].Rows[0]["Fee"].ToString();
                _ReqNote = ds.Tables[0].Rows[0]["ReqNote"].ToString();
                _ConnMethod=ds.Tables[0].Rows[0]["ConnMethod"].ToString();
                _Pwgetway= ds.Tables[0].Rows[0]["Pwgetway"].ToString();
                _Lasteditby= ds.Tables[0].Rows[0]["LastEditBy"].ToString();
                _Lasteditdt = ds.Tables[0].Rows[0]["LastEditDt"].ToString();
            }
            else
            {
                throw new Exception("[ReqNo:" + ReqNo + "]" + GetType().FullName + ":Cann\'t be loaded.");
            }
        }

        public BasicInfo.EReqType ReqType
        {
            get { return BasicInfo.EReqType.VOIP; }
        }

        public string ReqNo
        {
            get { return _ReqNo; }
        }

        public string Category
        {
            get { return _Category; }
        }

        public string Operation
        {
            get { return _ReqType; }
        }

        public string UserID
        {
            get { return _Userid; }
            set { _Userid = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        /// <summary>
        /// SubCategory exposes the ReqLevel column.
        /// </summary>
        public string SubCategory
        {
            get { return _ReqLevel; }
            set { _ReqLevel = value; }
        }

        public string Fee
        {
            get { return _Fee; }
            set { _Fee = value; }
        }

        public string ReqNote
        {
            get { return _ReqNote; }
            set { _ReqNote = value; }
        }

        /// <summary>
        /// MobilePhone exposes the ConnMethod column.
        /// </summary>
        public string MobilePhone
        {
            get { return _ConnMethod; }
            set { _ConnMethod = value; }
        }

        /// <summary>
        /// PWDGetWay exposes the Pwgetway column.
        /// </summary>
        public string PWDGetWay
        {
            get { return _Pwgetway; }
            set { _Pwgetway = value; }
        }

        public string LastEditBy
        {
            get { return _Lasteditby; }
            set { _Lasteditby = value; }
        }

        /// <summary>
        /// Unlike the VConf and WLAN detail classes, LastEditDate here has a setter.
        /// </summary>
        public string LastEditDate
        {
            get { return _Lasteditdt; }
            set { _Lasteditdt = value; }
        }

    }
}
