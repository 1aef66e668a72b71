/*
 * Keeps two lists in the ASP.NET cache, one of employee numbers and one of account type and id
 * pairs, so existence checks can skip a database query. Each Is...Exists method loads its list on
 * first use from a shared static DataAccess, caches it for an absolute 30 minutes and then
 * searches it. The Add... methods append new values to a list that is already cached, so it stays
 * current until it expires. Both loads take the same lock object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Websharp.Base;
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace BLL.CS.AccountManagement
{
    internal class AccountManageCache
    {
        /// <summary>
        /// A single static connection serves every call, and its open, read and close steps all run
        /// inside the lock.
        /// </summary>
        private static DataAccess dataAccess = new BLLBase().DBConn;
        private static readonly string userEmpNoCahce = "UserCache";
        private static object empSynObj = new object();
        private static readonly string getAllEmpNo = "SELECT EmpNo FROM dbo.Account_UserInfo(NOLOCK)";
        private static readonly string accountNameCache = "AccountCache";
        private static readonly string getAllAccount = "SELECT AccountType,AccountId FROM dbo.Account_Detail(NOLOCK)";
        public static bool IsEmpNoExists(string empNo)
        {
            // Double-checked: the outer test skips the lock when the list is already cached. The
            // inner test stops a second waiting thread from reloading the list after the first
            // thread has filled it.
            if (HttpContext.Current.Cache[userEmpNoCahce] == null)
            {
                lock (empSynObj)
                {
                    if (HttpContext.Current.Cache[userEmpNoCahce] == null)
                    {
                        if (dataAccess.IsClosed)
                            dataAccess.Open();

                        IDataReader reader = dataAccess.ExecuteReader(getAllEmpNo);
                        IList<string> empNoList = new List<string>();

                        while (reader.Read())
                        {
                            if (reader[0] != null)
                            {
                                // Values are stored upper-cased and trimmed, and the lookup below
                                // compares against upper-cased input.
                                empNoList.Add(reader[0].ToString().ToUpper().Trim());
                            }
                        }

                        if (!dataAccess.IsClosed)
                            dataAccess.Close();

                        // NotRemovable keeps the list from being evicted under memory pressure. It
                        // still expires 30 minutes after loading, and TimeSpan.Zero gives no
                        // sliding renewal.
                        HttpContext.Current.Cache.Add(userEmpNoCahce, empNoList, null, DateTime.Now.AddMinutes(30),
                            TimeSpan.Zero, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                    }
                }
            }

           return (HttpContext.Current.Cache[userEmpNoCahce] as IList<string>).Contains(empNo.ToUpper());
        }

        public static bool IsAccountExists(string accountType, string accountId)
        {
            if (HttpContext.Current.Cache[accountNameCache] == null)
            {
                lock (empSynObj)
                {
                    if (HttpContext.Current.Cache[accountNameCache] == null)
                    {
                        if (dataAccess.IsClosed)
                            dataAccess.Open();

                        IDataReader reader = dataAccess.ExecuteReader(getAllAccount);
                        List<string> accountList = new List<string>();

                        while (reader.Read())
                        {
                            if (reader[0] != null)
                            {
                                // Entries are stored as TYPE,ID. For example, type mail and id
                                // ab01 become MAIL,AB01, the same form the lookup builds.
                                accountList.Add(string.Format("{0},{1}", reader[0].ToString().ToUpper().Trim(),reader[1].ToString().ToUpper().Trim()));
                            }
                        }

                        if (!dataAccess.IsClosed)
                            dataAccess.Close();

                        HttpContext.Current.Cache.Add(accountNameCache, accountList, null, DateTime.Now.AddMinutes(30),
                            TimeSpan.Zero, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                    }
                }
            }

            return (HttpContext.Current.Cache[accountNameCache] as IList<string>).Contains(string.Format("{0},{1}",accountType.ToUpper(), accountId.ToUpper()));
        }

        /// <summary>
        /// Does nothing when the list is not cached, because the next existence check reloads it
        /// from the table.
        /// </summary>
        public static void AddEmpNoToCache(string empNo)
        {
            if (HttpContext.Current.Cache[userEmpNoCahce] != null)
            {
                (HttpContext.Current.Cache[userEmpNoCahce] as IList<string>).Add(empNo.ToUpper());
            }
        }

        public static void AddAccountToCache(string accountType, string accountId)
        {
            if (HttpContext.Current.Cache[accountNameCache] != null)
            {
                (HttpContext.Current.Cache[accountNameCache] as IList<string>).Add(string.Format("{0},{1}", accountType.ToUpper(), accountId.ToUpper()));
            }
        }

        public static void AddEmpNoToCache(List<string> empNoList)
        {
            if (HttpContext.Current.Cache[userEmpNoCahce] != null)
            {
                IList<string> empNoCollection=HttpContext.Current.Cache[userEmpNoCahce] as IList<string>;
                foreach (string empNo in empNoList)
                {
                    empNoCollection.Add(empNo.ToUpper());
                }
            }
        }

        /// <summary>
        /// Each string must already be in type,id form. It is only upper-cased, not split or
        /// trimmed.
        /// </summary>
        public static void AddAccountToCache(List<string> accountList)
        {
            if (HttpContext.Current.Cache[accountNameCache] != null)
            {
                IList<string> accountCollection = HttpContext.Current.Cache[accountNameCache] as IList<string>;
                foreach (string actName in accountList)
                {
                    accountCollection.Add(actName.ToUpper());
                }
            }
        }
    }
}
