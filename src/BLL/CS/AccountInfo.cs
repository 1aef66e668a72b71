/*
 * Holds one account record as plain get/set properties, each reading and writing its own private
 * field with no checks or conversions. EForm.RecordNewAccount reads AccountId, Password,
 * StartDate, ExpireDate and Remark from it and passes them to the account stored procedure. It
 * takes the employee and profile values from the form's BasicInfo instead of from the other
 * members here.
 */
using System;

namespace BLL.CS
{
    public class AccountInfo
    {
        #region Private variable

        private string accountId;
        private AccountType accountType;
        private string empNo;
        private string password;
        private string reqNo;
        private AccountStatus status;
        /// <summary>
        /// Nullable, so either date can be left unset; RecordNewAccount passes StartDate and
        /// ExpireDate as they are, with no default filled in.
        /// </summary>
        private DateTime? startDate;
        private DateTime? expireDate;
        private string remark;
        private DateTime createDt;
        private string createBy;
        /// <summary>
        /// CreateDt and LastEditDt are non-nullable, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime lastEditDt;
        private string lastEditBy;

        #endregion

        #region Public variable

        /// <summary>
        /// When this is null, empty or only whitespace, RecordNewAccount sends the form's trimmed
        /// employee number as the account id instead. For example, "  " with EmpNo " A1 " sends
        /// "A1".
        /// </summary>
        public string AccountId
        {
            get { return accountId; }
            set { accountId = value; }
        }
        public AccountType AccountType
        {
            get { return accountType; }
            set { accountType = value; }
        }
        public string EmpNo
        {
            get { return empNo; }
            set { empNo = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public string ReqNo
        {
            get { return reqNo; }
            set { reqNo = value; }
        }
        public AccountStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public DateTime? StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        public DateTime? ExpireDate
        {
            get { return expireDate; }
            set { expireDate = value; }
        }
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }
        public DateTime CreateDt
        {
            get { return createDt; }
            set { createDt = value; }
        }
        public string CreateBy
        {
            get { return createBy; }
            set { createBy = value; }
        }
        public DateTime LastEditDt
        {
            get { return lastEditDt; }
            set { lastEditDt = value; }
        }
        public string LastEditBy
        {
            get { return lastEditBy; }
            set { lastEditBy = value; }
        }

        #endregion
    }
}
