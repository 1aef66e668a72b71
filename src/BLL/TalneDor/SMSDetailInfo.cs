/*
 * Holds the details of one SMS request: who authorised it, its category, template and quantity
 * changes, group-send permission, SMS account and password, notes and last-edit stamps. The ReqNo
 * constructor fills every field at once from a single database call. The parameterless constructor
 * leaves strings null and quantities 0 for the caller to set through the properties. Public
 * property names differ from the stored column names they wrap, so the property-to-field mapping
 * is the place to check when matching this object to the table. ReqNo and LastEditDate have no
 * setters, so only the constructor and Load set them.
 */
using System;
using System.Data;

namespace BLL.TalneDor
{
	
    public class SMSDetailInfo
    {
        /// <summary>
        /// Quantities are read with Convert.ToInt64, so a null column in the loaded row throws
        /// instead of defaulting to 0.
        /// </summary>
        protected long _ReqOldAmount;
        protected long _ReqAmount;
        /// <summary>
        /// Kept as the text form of the LastEditDt column rather than as a date type.
        /// </summary>
        protected string _LastEditdt;

        protected string _ReqNo = null;
        protected string _AuthorizeEmpNo = null;
        protected string _AuthorizeEmpName = null;
        protected string _AuthorizeDuty = null;
        protected string _AuthorizeExt = null;
        protected string _AuthorizeTel = null;
        protected string _AuthorizeMail = null;
        protected string _ReqCategory = null;
        protected string _ReqCategoryItem = null;
        protected string _ReqTmpltAct = null;
        protected string _ReqDelTmpltNo = null;
        protected string _ReqOldGroupPrmssn = null;
        protected string _ReqGroupPrmssn = null;
        protected string _ReqAddrAct = null;
        protected string _ReqAttachment = null;
        protected string _SMSTemplate = null;
        protected string _SMSAccount = null;
        protected string _SMSPwd = null;
        protected string _PwdGetType = null;
        protected string _ReqNote = null;
        protected string _LasteditBy = null;

        public SMSDetailInfo()
        {
        }
        /// <summary>
        /// Stores the number first because Load reads it back through the ReqNo property to build
        /// the query. Load throws if no row matches, so a successfully constructed instance holds
        /// loaded data.
        /// </summary>
        public SMSDetailInfo(string ReqNo)
        {
            _ReqNo = ReqNo;
            Load();
        }

        private void Load()
        {
            Websharp.Base.QueryParameterCollection p_vc = new Websharp.Base.QueryParameterCollection();
            p_vc.Add("@trantype", "ONE");
            p_vc.Add("@ReqNo", this.ReqNo);
            // The procedure name is built from ReqType, whose enum ToString gives the member name,
            // so this calls CsReqSMSSel_sp in mode ONE through csRequest's Save_DS.
            DataSet ds = new BLL.CS.csRequest().Save_DS("CsReq" + this.ReqType.ToString() + "Sel_sp", p_vc);
            // When several rows come back, only the first one is read.
            if (ds.Tables[0].Rows.Count >= 1)
            {
                // Overwrites _ReqNo with the value stored in the row. String columns holding
                // database nulls become empty strings through ToString, so after a load these
                // fields are not null.
                _ReqNo = ds.Tables[0].Rows[0]["ReqNo"].ToString();
                _AuthorizeEmpNo = ds.Tables[0].Rows[0]["AuthorizeEmpNo"].ToString();
                _AuthorizeEmpName = ds.Tables[0].Rows[0]["AuthorizeEmpName"].ToString();
                _AuthorizeDuty = ds.Tables[0].Rows[0]["AuthorizeDuty"].ToString();
                _AuthorizeExt = ds.Tables[0].Rows[0]["AuthorizeExt"].ToString();
                _AuthorizeTel = ds.Tables[0].Rows[0]["AuthorizeTel"].ToString();
                _AuthorizeMail = ds.Tables[0].Rows[0]["AuthorizeMail"].ToString();
                _ReqCategory = ds.Tables[0].Rows[0]["ReqCategory"].ToString();
                _ReqCategoryItem = ds.Tables[0].Rows[0]["ReqCategoryItem"].ToString();
                _ReqTmpltAct = ds.Tables[0].Rows[0]["ReqTmpltAct"].ToString();
                _ReqDelTmpltNo = ds.Tables[0].Rows[0]["ReqDelTmpltNo"].ToString();
                _ReqOldAmount = Convert.ToInt64(ds.Tables[0].Rows[0]["ReqOldAmount"]);
                _ReqAmount = Convert.ToInt64(ds.Tables[0].Rows[0]["ReqAmount"]);
                _ReqOldGroupPrmssn = ds.Tables[0].Rows[0]["ReqOldGroupPrmssn"].ToString();
                _ReqGroupPrmssn = ds.Tables[0].Rows[0]["ReqGroupPrmssn"].ToString();
                _ReqAddrAct = ds.Tables[0].Rows[0]["ReqAddrAct"].ToString();
                _ReqAttachment = ds.Tables[0].Rows[0]["ReqAttachment"].ToString();
                _SMSTemplate = ds.Tables[0].Rows[0]["SMSTemplate"].ToString();
                _SMSAccount = ds.Tables[0].Rows[0]["SMSAccount"].ToString();
                _SMSPwd = ds.Tables[0].Rows[0]["SMSPwd"].ToString();
                _PwdGetType = ds.Tables[0].Rows[0]["PwdGetType"].ToString();
                _ReqNote = ds.Tables[0].Rows[0]["ReqNote"].ToString();
                _LasteditBy = ds.Tables[0].Rows[0]["LastEditBy"].ToString();
                _LastEditdt = ds.Tables[0].Rows[0]["LastEditDt"].ToString();
            }
            else
            {
                // When no row exists for the number, a plain Exception is raised that names the
                // ReqNo and this type's full name.
                throw new Exception("[ReqNo:" + ReqNo + "]" + this.GetType().FullName + ":Cann't be loaded.");
            }
        }
        #region Utility Properties
        /// <summary>
        /// Fixed to SMS; Load depends on it to choose the stored procedure.
        /// </summary>
        public BasicInfo.EReqType ReqType
        {
            get { return BasicInfo.EReqType.SMS; }
        }
        public string ReqNo
        {
            get { return this._ReqNo; }
        }
        public string AuthorizeEmpNo
        {
            get { return this._AuthorizeEmpNo; }
            set { this._AuthorizeEmpNo = value; }
        }
        public string AuthorizeEmpName
        {
            get { return this._AuthorizeEmpName; }
            set { this._AuthorizeEmpName = value; }
        }
        public string AuthorizeDuty
        {
            get { return this._AuthorizeDuty; }
            set { this._AuthorizeDuty = value; }
        }
        public string AuthorizeExt
        {
            get { return this._AuthorizeExt; }
            set { this._AuthorizeExt = value; }
        }
        /// <summary>
        /// Backed by the AuthorizeTel column.
        /// </summary>
        public string AuthorizeMobilePhone
        {
            get { return this._AuthorizeTel; }
            set { this._AuthorizeTel = value; }
        }
        public string AuthorizeEmail
        {
            get { return this._AuthorizeMail; }
            set { this._AuthorizeMail = value; }
        }
        /// <summary>
        /// Operation and Category wrap the ReqCategory and ReqCategoryItem columns.
        /// </summary>
        public string Operation
        {
            get { return this._ReqCategory; }
            set { this._ReqCategory = value; }
        }
        public string Category
        {
            get { return this._ReqCategoryItem; }
            set { this._ReqCategoryItem = value; }
        }
        /// <summary>
        /// FormattedSMSOperation and FormattedSMSNumber wrap ReqTmpltAct and ReqDelTmpltNo.
        /// </summary>
        public string FormattedSMSOperation
        {
            get { return this._ReqTmpltAct; }
            set { this._ReqTmpltAct = value; }
        }
        public string FormattedSMSNumber
        {
            get { return this._ReqDelTmpltNo; }
            set { this._ReqDelTmpltNo = value; }
        }
        /// <summary>
        /// OldQuantity and Quantity wrap ReqOldAmount and ReqAmount; their setters change only this
        /// object's fields.
        /// </summary>
        public long OldQuantity
        {
            get { return this._ReqOldAmount; }
            set { this._ReqOldAmount = value; }
        }
        public long Quantity
        {
            get { return this._ReqAmount; }
            set { this._ReqAmount = value; }
        }
        /// <summary>
        /// OldGroupSendPermission and GroupSendPermission wrap ReqOldGroupPrmssn and
        /// ReqGroupPrmssn.
        /// </summary>
        public string OldGroupSendPermission
        {
            get { return this._ReqOldGroupPrmssn; }
            set { this._ReqOldGroupPrmssn = value; }
        }
        public string GroupSendPermission
        {
            get { return this._ReqGroupPrmssn; }
            set { this._ReqGroupPrmssn = value; }
        }
        public string Attachments
        {
            get { return this._ReqAttachment; }
            set { this._ReqAttachment = value; }
        }
        /// <summary>
        /// FormattedSMSContent, UserID, Password and PWDGetWay wrap SMSTemplate, SMSAccount, SMSPwd
        /// and PwdGetType.
        /// </summary>
        public string FormattedSMSContent
        {
            get { return this._SMSTemplate; }
            set { this._SMSTemplate = value; }
        }
        public string UserID
        {
            get { return this._SMSAccount; }
            set { this._SMSAccount = value; }
        }
        public string Password
        {
            get { return this._SMSPwd; }
            set { this._SMSPwd = value; }
        }
        public string PWDGetWay
        {
            get { return this._PwdGetType; }
            set { this._PwdGetType = value; }
        }
        public string ReqNote
        {
            get { return this._ReqNote; }
            set { this._ReqNote = value; }
        }
        public string LastEditBy
        {
            get { return this._LasteditBy; }
            set { this._LasteditBy = value; }
        }
        /// <summary>
        /// Read-only text copy of LastEditDt; it stays null on an instance built with the
        /// parameterless constructor.
        /// </summary>
        public string LastEditDate
        {
            get { return this._LastEditdt; }
        }

        #endregion       
    }
}
