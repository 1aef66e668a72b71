/*
 * Reads, writes and cancels an employee's rows of Account_Detail through BLLBase's DBConn. Every
 * statement starts from EmpNo=@empno, and the public methods only add a condition on type, or on
 * type and id; Parameters supplies all three values whether the condition uses them or not. Find
 * maps each row to an AccountInfo, and Cancel sets Status to Cancel in place. AddOrUpdateAccount
 * sends an update and a conditional insert as one command, so the insert runs only when the update
 * changed nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Websharp.Base;

namespace BLL.CS
{
    /// <summary>
    /// The accounts of an employee (table Account_Detail): one row per account type and account id.
    /// A cancelled account keeps its row with the status Cancel.
    /// </summary>
    public static class Account
    {
        public static List<AccountInfo> GetAllAccounts(string empNo)
        {
            return Find("", empNo, null, null);
        }

        public static List<AccountInfo> GetAccounts(string empNo, AccountType accountType)
        {
            // Type is compared ignoring case, which matches the case-insensitive Enum.Parse in
            // Find.
            return Find(" and AccountType=@type collate nocase", empNo, accountType, null);
        }

        /// <summary>The employee's account of that type and id, or null.</summary>
        public static AccountInfo GetAccount(string empNo, AccountType accountType, string accountId)
        {
            List<AccountInfo> accounts = Find(" and AccountType=@type collate nocase and AccountId=@id", empNo, accountType, accountId);
            // If several rows match, only the first in type and id order is returned.
            return accounts.Count > 0 ? accounts[0] : null;
        }

        /// <summary>Updates the account of that type and id, or adds it when there is none.</summary>
        public static bool AddOrUpdateAccount(string empNo, AccountInfo account)
        {
            QueryParameterCollection p = Parameters(empNo, account.AccountType, account.AccountId);
            p.Add("@reqno", account.ReqNo);
            p.Add("@password", account.Password);
            p.Add("@status", account.Status.ToString());
            p.Add("@startdate", account.StartDate);
            p.Add("@expiredate", account.ExpireDate);
            p.Add("@remark", account.Remark);
            p.Add("@createby", account.CreateBy);
            p.Add("@lasteditby", account.LastEditBy);
            // changes() counts the rows the update just changed. When the type and id exist it is
            // 1, so the insert selects nothing; when it is 0, one row is added with both dates
            // set. The update matches on type and id only, so a row found under another employee
            // also gets empNo as its EmpNo.
            new BLLBase().DBConn.ExecuteNonQuery(CommandType.Text,
                "update Account_Detail set EmpNo=@empno, ReqNo=@reqno, Password=@password, Status=@status, StartDate=@startdate, ExpireDate=@expiredate, Remark=@remark, LastEditDt=getdate(), LastEditBy=@lasteditby where AccountType=@type collate nocase and AccountId=@id;" +
                "insert into Account_Detail (AccountId, AccountType, EmpNo, ReqNo, Password, Status, StartDate, ExpireDate, Remark, CreateDt, CreateBy, LastEditDt, LastEditBy) " +
                "select @id, @type, @empno, @reqno, @password, @status, @startdate, @expiredate, @remark, getdate(), @createby, getdate(), @lasteditby where changes() = 0", p);
            // The row counts are not read, so true is returned whenever the command returns.
            return true;
        }

        public static bool CancelAccount(string empNo, AccountInfo account)
        {
            return CancelAccount(empNo, account.AccountType, account.AccountId);
        }

        public static bool CancelAccount(string empNo, AccountType accountType, string accountId)
        {
            return Cancel(" and AccountType=@type collate nocase and AccountId=@id", empNo, accountType, accountId);
        }

        public static bool CancelAccounts(string empNo, AccountType accountType)
        {
            return Cancel(" and AccountType=@type collate nocase", empNo, accountType, null);
        }

        public static bool CancelAccounts(string empNo)
        {
            return Cancel("", empNo, null, null);
        }

        /// <summary>True when at least one account was cancelled.</summary>
        private static bool Cancel(string condition, string empNo, AccountType? accountType, string accountId)
        {
            // A non-zero count means at least one row matched. Rows that are already cancelled
            // count too, because the update does not test Status.
            return new BLLBase().DBConn.ExecuteNonQuery(CommandType.Text,
                "update Account_Detail set Status='Cancel', LastEditDt=getdate() where EmpNo=@empno" + condition,
                Parameters(empNo, accountType, accountId)) > 0;
        }

        private static List<AccountInfo> Find(string condition, string empNo, AccountType? accountType, string accountId)
        {
            DataSet ds = new BLLBase().DBConn.ExecuteDataset(CommandType.Text,
                "select * from Account_Detail where EmpNo=@empno" + condition + " order by AccountType, AccountId",
                Parameters(empNo, accountType, accountId));
            List<AccountInfo> accounts = new List<AccountInfo>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                AccountInfo account = new AccountInfo();
                account.AccountId = row["AccountId"].ToString();
                // Parsing ignores case; an unknown type name in a row throws and ends the whole
                // read.
                account.AccountType = (AccountType)Enum.Parse(typeof(AccountType), row["AccountType"].ToString(), true);
                account.EmpNo = row["EmpNo"].ToString();
                account.Password = row["Password"].ToString();
                account.ReqNo = row["ReqNo"].ToString();
                account.Status = (AccountStatus)Enum.Parse(typeof(AccountStatus), row["Status"].ToString(), true);
                // NULL start and expiry dates stay null, while the create and edit dates below
                // fall back to DateTime.MinValue.
                account.StartDate = row.IsNull("StartDate") ? (DateTime?)null : (DateTime)row["StartDate"];
                account.ExpireDate = row.IsNull("ExpireDate") ? (DateTime?)null : (DateTime)row["ExpireDate"];
                account.Remark = row["Remark"].ToString();
                account.CreateDt = row.IsNull("CreateDt") ? DateTime.MinValue : (DateTime)row["CreateDt"];
                account.CreateBy = row["CreateBy"].ToString();
                account.LastEditDt = row.IsNull("LastEditDt") ? DateTime.MinValue : (DateTime)row["LastEditDt"];
                account.LastEditBy = row["LastEditBy"].ToString();
                accounts.Add(account);
            }
            return accounts;
        }

        private static QueryParameterCollection Parameters(string empNo, AccountType? accountType, string accountId)
        {
            QueryParameterCollection p = new QueryParameterCollection();
            p.Add("@empno", empNo);
            // A null type becomes a null parameter. This does no harm, because the conditions that
            // use @type are only paired with a non-null type.
            p.Add("@type", accountType == null ? null : accountType.ToString());
            p.Add("@id", accountId);
            return p;
        }
    }
}
