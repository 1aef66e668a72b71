/*
 * Holds the WWW-type detail record of one request: account, password, expiry date, operation,
 * level, password delivery method, mobile number and remark. The request-number constructor loads
 * the record at once. The setters change only the in-memory fields, and nothing in this class
 * writes them back. Fields are protected, so derived types can fill or read them directly.
 */
using System;
using System.Data;

namespace BLL.TalneDor
{
    public class WWWDetailInfo
    {
        #region CONSTANT

        /// <summary>
        /// Load is the only member here that fills all of these.
        /// </summary>
        protected string _ReqNo = null;
        protected string _Userid = null;
        protected string _Password = null;
        protected string _DueDate;
        protected string _Status = null;
        protected string _Lasteditby = null;
        protected string _Lasteditdt;
        protected string _ReqLevel = null;
        protected string _PwGetway = null;
        protected string _MobileNo = null;
        protected string _Remark = null;


        /// <summary>
        /// Fixed to WWW, and Load builds the stored-procedure name from it.
        /// </summary>
        public BasicInfo.EReqType ReqType
        {
            get { return BasicInfo.EReqType.WWW; }
        }

        public string ReqNo
        {
            get
            {
                return _ReqNo;
            }
        }

        public string UserID
        {
            get
            {
                return _Userid;
            }
            set
            {
                _Userid = value;
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
            }
        }

        /// <summary>
        /// Backed by the DueDate column and kept as text exactly as read.
        /// </summary>
        public string ExpiredDate
        {
            get
            {
                return _DueDate;
            }
            set
            {
                _DueDate = value;
            }
        }



        /// <summary>
        /// Exposes the Status column under this name.
        /// </summary>
        public string Operation
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }

        public string LastEditBy
        {
            get
            {
                return _Lasteditby;
            }
            set
            {
                _Lasteditby = value;
            }
        }

        /// <summary>
        /// Read-only, so only Load sets it.
        /// </summary>
        public string LastEditDate
        {
            get
            {
                return _Lasteditdt;
            }
        }

        public string Level
        {
            get
            {
                return _ReqLevel;
            }
            set
            {
                _ReqLevel = value;
            }
        }




        public string PWDGetWay
        {
            get
            {
                return _PwGetway;
            }
            set
            {
                _PwGetway = value;
            }
        }

        public string MobilePhone
        {
            get
            {
                return _MobileNo;
            }
            set
            {
                _MobileNo = value;
            }
        }

        public string ReqNote
        {
            get
            {
                return _Remark;
            }
            set
            {
                _Remark = value;
            }
        }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Leaves every field null and makes no database call.
        /// </summary>
        public WWWDetailInfo()
        { }

        public WWWDetailInfo(string ReqNo)
        {
            _ReqNo = ReqNo;
            // Throws when no record exists for the request.
            Load();
        }

        #endregion

        #region FUNCTIONS

        private void Load()
        {
            BLL.CS.csRequest request = new BLL.CS.csRequest();
            Websharp.Base.QueryParameterCollection paras = new Websharp.Base.QueryParameterCollection();
            paras.Add("@trantype", "ONE");
            paras.Add("@ReqNo", ReqNo);

            // The enum's name is inserted, giving "CsReqWWWSel_sp".
            DataSet ds = request.Save_DS("CsReq" + ReqType.ToString() + "Sel_sp", paras);
            if (ds.Tables[0].Rows.Count >= 1)
            {
                // Values are kept as ToString returns them, without trimming; a database null
                // becomes an empty string.
                _Userid = ds.Tables[0].Rows[0]["Userid"].ToString();
                _Password = ds.Tables[0].Rows[0]["Password"].ToString();
                _DueDate = ds.Tables[0].Rows[0]["DueDate"].ToString();
                _Status = ds.Tables[0].Rows[0]["Status"].ToString();
                _Lasteditby = ds.Tables[0].Rows[0]["LastEditBy"].ToString();
                _Lasteditdt = ds.Tables[0].Rows[0]["LastEditDt"].ToString();
                _ReqLevel = ds.Tables[0].Rows[0]["ReqLevel"].ToString();
                _PwGetway = ds.Tables[0].Rows[0]["PwGetway"].ToString();
                _MobileNo = ds.Tables[0].Rows[0]["MobileNo"].ToString();
                _Remark = ds.Tables[0].Rows[0]["Remark"].ToString();
            }
            else
            {
                // The request number appears in the message to identify which record failed.
                throw new Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
            }
        }



        #endregion
    }
}
