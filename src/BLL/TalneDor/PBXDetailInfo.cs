/*
 * Holds the detail fields of one PBX request. The object starts empty through the parameterless
 * constructor, or is filled from the database when built with a request number. That constructor
 * stores the number and then calls Load, which copies the first returned row into the protected
 * fields. The public properties read and write those fields directly, with no checks. ReqNo,
 * LastEditBy and LastEditDate have no setters, so only Load can fill them.
 */
using System;
using System.Data;
using Websharp.Base;

namespace BLL.TalneDor
{
    public class PBXDetailInfo
    {
        /// <summary>
        /// The string fields start as null and keep that value when the parameterless constructor
        /// is used, because Load never runs.
        /// </summary>
        protected string _ReqNo = null;
        protected string _UserID = null;
        protected string _Category = null;
        protected string _ReqLevel = null;
        protected string _ReqNote = null;
        protected string _Fee = null;
        protected string _Area = null;
        protected string _oldfee = null;
        protected string _oldlevel = null;
        protected string _gettype = null;
        protected string _mobilephone = null;
        protected string _PrefixExt = null;
        protected string _UpgradeStyle = null;
        protected string _Lasteditby = null;
        protected string _Lasteditdt;
        /// <summary>
        /// The two counts are bytes, so they default to 0 and can only hold values from 0 to 255.
        /// </summary>
        protected byte _oldphonecount;
        protected byte _phonecount;

        public PBXDetailInfo()
        {
        }

        public PBXDetailInfo(string ReqNo)
        {
            // ReqNo must be set before Load, because Load sends it as the @ReqNo parameter and
            // puts it in its error message.
            _ReqNo = ReqNo;
            Load();
        }

        private void Load()
        {
            QueryParameterCollection myParas = new QueryParameterCollection();
            myParas.Add("@trantype", "ONE");
            myParas.Add("@ReqNo", ReqNo);
            // ReqType is always PBX, so concatenating the enum name gives the procedure
            // "CsReqPBXSel_sp".
            DataSet myDS = new BLL.CS.csRequest().Save_DS("CsReq" + ReqType + "Sel_sp", myParas);
            if (myDS.Tables[0].Rows.Count >= 1)
            {
                // ToString turns a DBNull column into an empty string, so missing text values load
                // as "" rather than null.
                _UserID = myDS.Tables[0].Rows[0]["UserID"].ToString();
                _Category = myDS.Tables[0].Rows[0]["Category"].ToString();
                _ReqLevel = myDS.Tables[0].Rows[0]["ReqLevel"].ToString();
                _ReqNote = myDS.Tables[0].Rows[0]["ReqNote"].ToString();
                _Fee = myDS.Tables[0].Rows[0]["Fee"].ToString();
                _Area = myDS.Tables[0].Rows[0]["Area"].ToString();
                _oldfee = myDS.Tables[0].Rows[0]["OldFee"].ToString();
                _oldlevel = myDS.Tables[0].Rows[0]["OldLevel"].ToString();
                _gettype = myDS.Tables[0].Rows[0]["GetType"].ToString();
                _mobilephone = myDS.Tables[0].Rows[0]["MobilePhone"].ToString();
                _PrefixExt = myDS.Tables[0].Rows[0]["PrefixExt"].ToString();
                _UpgradeStyle = myDS.Tables[0].Rows[0]["UpgradeStyle"].ToString();
                _Lasteditby = myDS.Tables[0].Rows[0]["LastEditBy"].ToString();
                _Lasteditdt = myDS.Tables[0].Rows[0]["LastEditDt"].ToString();
                // Convert.ToByte throws for DBNull and for values above 255. For example, a phone
                // count of 300 raises OverflowException, and the constructor then fails.
                _oldphonecount = Convert.ToByte(myDS.Tables[0].Rows[0]["oldphonecount"]);
                _phonecount = Convert.ToByte(myDS.Tables[0].Rows[0]["phonecount"]);
            }
            else
            {
                // GetType() here is the runtime-type method, not the GetType column, so the
                // message names this class or the subclass being built.
                throw new Exception("[ReqNo:" + ReqNo + "]" + GetType().FullName + ":Cann't be loaded.");
            }
        }

        public BasicInfo.EReqType ReqType
        {
            get { return BasicInfo.EReqType.PBX; }
        }
        public string ReqNo
        {
            get { return _ReqNo; }
        }
        public string UserID
        {
            get { return _UserID; }
            set
            {
                _UserID = value;
            }
        }
        public string Category
        {
            get { return _Category; }
            set
            {
                _Category = value;
            }
        }
        /// <summary>
        /// Level is backed by _ReqLevel, which Load fills from the ReqLevel column.
        /// </summary>
        public string Level
        {
            get { return _ReqLevel; }
            set
            {
                _ReqLevel = value;
            }
        }
        public string ReqNote
        {
            get { return _ReqNote; }
            set
            {
                _ReqNote = value;
            }
        }
        public string Fee
        {
            get { return _Fee; }
            set
            {
                _Fee = value;
            }
        }
        /// <summary>
        /// PBXUsingArea is backed by _Area, filled from the Area column.
        /// </summary>
        public string PBXUsingArea
        {
            get { return _Area; }
            set
            {
                _Area = value;
            }
        }
        public string OldFee
        {
            get { return _oldfee; }
            set
            {
                _oldfee = value;
            }
        }
        public string OldLevel
        {
            get { return _oldlevel; }
            set
            {
                _oldlevel = value;
            }
        }
        /// <summary>
        /// PWDGetWay is backed by _gettype, filled from the GetType column.
        /// </summary>
        public string PWDGetWay
        {
            get { return _gettype; }
            set
            {
                _gettype = value;
            }
        }
        public string MobilePhone
        {
            get { return _mobilephone; }
            set {
                _mobilephone = value;
            }
        }
        public string PrefixExt
        {
            get { return _PrefixExt; }
            set
            {
                _PrefixExt = value;
            }
        }
        public string UpgradeStyle
        {
            get { return _UpgradeStyle; }
            set {
                _UpgradeStyle = value;
            }
        }
        public string LastEditBy
        {
            get { return _Lasteditby; }
        }

        /// <summary>
        /// Returns the LastEditDt column as the text ToString produced, not as a DateTime.
        /// </summary>
        public string LastEditDate
        {
            get { return _Lasteditdt; }
        }
        /// <summary>
        /// OldPhoneCount and PhoneCount can be changed after loading, but the setters accept any
        /// byte without checking it.
        /// </summary>
        public byte OldPhoneCount
        {
            get { return _oldphonecount; }
            set
            {
                _oldphonecount = value;
            }
        }
        public byte PhoneCount
        {
            get { return _phonecount; }
            set
            {
                _phonecount = value;
            }
        }
    }
}
