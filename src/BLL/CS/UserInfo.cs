/*
 * Holds an employee profile as plain get/set properties, each a direct pass-through to a private
 * field with no validation or trimming. Strings start as null. The two DateTime members start at
 * DateTime.MinValue until set, since neither is nullable. Most of its members line up by name with
 * the user parameters that EForm.RecordNewAccount sends. That method fills those parameters from
 * the form's BasicInfo, not from this class.
 */
using System;

namespace BLL.CS
{
    public class UserInfo
    {
        #region Private variable

        private string empNo;
        private string empName;
        private string area;
        private string factory;
        /// <summary>
        /// Bg and Bu are kept as two separate members, so setting one never changes the other.
        /// </summary>
        private string bg;
        private string bu;
        private string department;
        private string feeCode;
        private string duty;
        private string longevity;
        /// <summary>
        /// Email, Ext and MobilePhone are free text; no format is checked when they are set.
        /// </summary>
        private string email;
        private string ext;
        private string mobilePhone;
        private string remark;
        private string createBy;
        /// <summary>
        /// Non-nullable, so code reading CreateDt or LastEditDt cannot tell an unset time from a
        /// stored DateTime.MinValue.
        /// </summary>
        private DateTime createDt;
        private string lastEditBy;
        private DateTime lastEditDt;

        #endregion

        #region Public variable

        public string EmpNo
        {
            get { return empNo; }
            set { empNo = value; }
        }
        public string EmpName
        {
            get { return empName; }
            set { empName = value; }
        }
        public string Area
        {
            get { return area; }
            set { area = value; }
        }
        public string Factory
        {
            get { return factory; }
            set { factory = value; }
        }
        public string Bg
        {
            get { return bg; }
            set { bg = value; }
        }
        public string Bu
        {
            get { return bu; }
            set { bu = value; }
        }
        public string Department
        {
            get { return department; }
            set { department = value; }
        }
        public string FeeCode
        {
            get { return feeCode; }
            set { feeCode = value; }
        }
        public string Duty
        {
            get { return duty; }
            set { duty = value; }
        }
        public string Longevity
        {
            get { return longevity; }
            set { longevity = value; }
        }
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        public string Ext
        {
            get { return ext; }
            set { ext = value; }
        }
        public string MobilePhone
        {
            get { return mobilePhone; }
            set { mobilePhone = value; }
        }
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }
        public string CreateBy
        {
            get { return createBy; }
            set { createBy = value; }
        }
        public DateTime CreateDt
        {
            get { return createDt; }
            set { createDt = value; }
        }
        public string LastEditBy
        {
            get { return lastEditBy; }
            set { lastEditBy = value; }
        }
        public DateTime LastEditDt
        {
            get { return lastEditDt; }
            set { lastEditDt = value; }
        }

        #endregion
    }
}
