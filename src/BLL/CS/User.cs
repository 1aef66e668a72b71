/*
 * Wraps one employee number and hands it to the static Account methods for every account query and
 * change, so callers work with a User instead of passing the number each time. The user's profile
 * is loaded lazily through csRequest.Save_DS on the first read of Info and kept in the info field.
 * The static creator also goes through Save_DS and returns a new User for the given number.
 * Database errors in either path are caught and turned into a null result rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using Websharp.Base;
using System.Data;
namespace BLL.CS
{
    /// <summary>
    /// this is sys User class;
    /// </summary>
    public class User
    {
        /// <summary>
        /// Set only by the constructor and never changed; each account method below passes it as
        /// the first argument.
        /// </summary>
        private string empNo;
        /// <summary>
        /// Stays null until Info is first read, and stays null if the load produced nothing.
        /// </summary>
        private UserInfo info;

        #region " Properties "
        public string EmpNo
        {
            get
            {
                return empNo;
            }
        }

        public UserInfo Info
        {
            get
            {
                // GetUserInfo returns null both when no row is found and on any exception, so a
                // failed load leaves info null and the next read of Info queries again.
                if (info == null)
                {
                    info = GetUserInfo();
                }
                return info;
            }
        }

        #endregion

        #region " Contructors "
        /// <summary>
        /// Does no database work and does not check empNo, so a User can exist for a number with no
        /// stored profile.
        /// </summary>
        public User(string empNo)
        {
            this.empNo = empNo;
        }
        #endregion

        #region " Public Methods "

        #region " Account "
        /// <summary>
        /// 获取用户所有配置;
        /// </summary>
        public List<AccountInfo> GetAllAccounts()
        {
            // Each account method in this region forwards to the Account method of the same name
            // with this user's empNo prepended; its result is whatever Account returns.
            return Account.GetAllAccounts(this.empNo);
        }

        /// <summary>
        /// 获取用户所有配置;
        /// </summary>
        public List<AccountInfo> GetAccounts(AccountType accoutType)
        {
            return Account.GetAccounts(this.empNo, accoutType);
        }

        public AccountInfo GetAccount(AccountType accountType, string accountId)
        {
            return Account.GetAccount(this.empNo, accountType, accountId);
        }

        public bool AddOrUpdateAccount(AccountInfo account)
        {
            return Account.AddOrUpdateAccount(this.empNo, account);
        }

        public bool CancelAccount(AccountInfo account)
        {
            return Account.CancelAccount(this.empNo, account);
        }
        public bool CancelAccount(AccountType accountType, string accountId)
        {
            return Account.CancelAccount(this.empNo, accountType, accountId);
        }

        public bool CancelAccounts(AccountType accountType)
        {
            return Account.CancelAccounts(this.empNo, accountType);
        }

        public bool CancelAccounts()
        {
            return Account.CancelAccounts(this.empNo);
        }

        #endregion

        #region " User "

        /// <summary>
        /// Returns a User for info.EmpNo once Save_DS completes without throwing, and the returned
        /// DataSet is not read. Any exception, including the one from reading EmpNo on a null info,
        /// is swallowed and gives null.
        /// </summary>
        public static User CreateOrUpateUser(UserInfo info)
        {
            try
            {
                QueryParameterCollection SQLParams = new SQLParam().SQLParams;
                SQLParams.Add("@trantype", "");

                DataSet ds = new csRequest().Save_DS("", SQLParams);
                return new User(info.EmpNo);
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #endregion
        #region " Private Methods "

        private UserInfo GetUserInfo()
        {
            try
            {
                QueryParameterCollection SQLParams = new SQLParam().SQLParams;
                SQLParams.Add("@trantype", "");

                DataSet ds = new csRequest().Save_DS("", SQLParams);
                // A null DataSet, a DataSet with no tables, or an empty first table all mean no
                // profile, and the method returns null.
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                // The profile comes from the first row of the second table. Any exception raised
                // while reading it, such as a missing table, row or column, is caught below and
                // gives null.
                DataTable dt = ds.Tables[1];
                UserInfo result = new UserInfo();
                // A DBNull column turns into an empty string through ToString, so empty text
                // columns map to string.Empty.
                result.EmpNo = dt.Rows[0]["EmpNo"] == null ? string.Empty : dt.Rows[0]["EmpNo"].ToString();
                result.EmpName = dt.Rows[0]["EmpName"] == null ? string.Empty : dt.Rows[0]["EmpName"].ToString();
                result.Area = dt.Rows[0]["Area"] == null ? string.Empty : dt.Rows[0]["Area"].ToString();
                result.Bg = dt.Rows[0]["Bg"] == null ? string.Empty : dt.Rows[0]["Bg"].ToString();
                result.Bu = dt.Rows[0]["Bu"] == null ? string.Empty : dt.Rows[0]["Bu"].ToString();
                result.CreateBy = dt.Rows[0]["CreateBy"] == null ? string.Empty : dt.Rows[0]["CreateBy"].ToString();
                // Convert.ToDateTime throws on DBNull, so an empty date column is checked with
                // IsNull and falls back to DateTime.Now.
                result.CreateDt = dt.Rows[0].IsNull("CreateDt") ? DateTime.Now : Convert.ToDateTime(dt.Rows[0]["CreateDt"]);
                result.Department = dt.Rows[0]["Department"] == null ? string.Empty : dt.Rows[0]["Department"].ToString();
                result.Duty = dt.Rows[0]["Duty"] == null ? string.Empty : dt.Rows[0]["Duty"].ToString();
                result.Email = dt.Rows[0]["Email"] == null ? string.Empty : dt.Rows[0]["Email"].ToString();
                result.Ext = dt.Rows[0]["Ext"] == null ? string.Empty : dt.Rows[0]["Ext"].ToString();
                result.Factory = dt.Rows[0]["Factory"] == null ? string.Empty : dt.Rows[0]["Factory"].ToString();
                result.FeeCode = dt.Rows[0]["FeeCode"] == null ? string.Empty : dt.Rows[0]["FeeCode"].ToString();
                result.LastEditBy = dt.Rows[0]["LastEditBy"] == null ? string.Empty : dt.Rows[0]["LastEditBy"].ToString();
                result.LastEditDt = dt.Rows[0].IsNull("LastEditDt") ? DateTime.Now : Convert.ToDateTime(dt.Rows[0]["LastEditDt"]);
                result.Longevity = dt.Rows[0]["Longevity"] == null ? string.Empty : dt.Rows[0]["Longevity"].ToString();
                result.MobilePhone = dt.Rows[0]["MobilePhone"] == null ? string.Empty : dt.Rows[0]["MobilePhone"].ToString();
                result.Remark = dt.Rows[0]["Remark"] == null ? string.Empty : dt.Rows[0]["Remark"].ToString();

                return result;

            }
            catch
            {
                // Callers of Info cannot tell a database error from a missing user, because both
                // come back as null.
                return null;
            }
        }
        #endregion

    }
}
