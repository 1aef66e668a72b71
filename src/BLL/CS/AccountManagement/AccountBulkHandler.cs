/*
 * Applies a table of account records to the database and records each change for later sync.
 * AccountImport reads each row once: a known user is queued as an UPDATE and a new one is bulk
 * copied at once; a known account is queued as an UPDATE and a new one is collected; every row
 * adds an Account_ToSyn record. Queued updates run every 100 rows and at the last row, collected
 * account and sync rows are bulk copied after the loop, and AccountManageCache, which decides
 * known versus new, then learns the new keys. AccountCancel runs a cancel procedure per row. Both
 * methods share one DataAccess and one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Websharp.Base;
using Websharp.Service;
using System.Web.Services.Protocols;
using BLL;
using System.Data.SqlClient;
using CommonFuns;

namespace BLL.CS.AccountManagement
{
    /// <summary>
    /// 帐号批量处理控制器
    /// </summary>
    public static class AccountBulkHandler
    {
        /// <summary>
        /// AccountImport and AccountCancel both lock on this static object, so within the process
        /// only one of them runs at a time.
        /// </summary>
        static object synObj = new object();

        /// <summary>
        /// One DataAccess is made when the class is first used and serves every call. Both methods
        /// reopen it when it reports closed, and BulkCopy uses its connection.
        /// </summary>
        static DataAccess dataAccess = (new BLL.BLLBase()).DBConn;

        /// <summary>
        /// 帐号批量导入处理
        /// </summary>
        /// <param name="dtAccountInfo">LDAP异常返回的帐号信息</param>
        /// <returns>处理结果</returns>
        public static string AccountImport(DataTable dtAccountInfo)
        {
            lock (synObj)
            {
                // Null or empty input returns an empty string, the same value that success
                // returns.
                if (dtAccountInfo == null || dtAccountInfo.Rows.Count == 0)
                {
                    return string.Empty;
                }

                // Zero-based index of the row being processed. It sets the flush interval and
                // appears in the error text.
                int lineNo = 0;

                try
                {
                    DataTable dtUserInfo = BuildUserInfoTable();//用户信息
                    DataTable dtAccount = BuildAccountTable();//帐号信息
                    DataTable dtToSyn = BuildSynTable(); //待同步信息

                    StringBuilder sbUpdateUserSqls = new StringBuilder();//更新用户信息
                    StringBuilder sbUpdateAccountSqls = new StringBuilder();//更新帐号信息
                    // These lists collect the upper-cased keys inserted during this call. They
                    // remove duplicates within the batch and are passed to the cache at the end.
                    List<string> lstAddEmpNo = new List<string>();
                    List<string> lstAddAccount = new List<string>();

                    foreach (DataRow dr in dtAccountInfo.Rows)
                    {
                        #region 域账号同步数据

                        // An empty cell reads as DBNull, which ToString turns into an empty
                        // string. The same holds for the other text fields below.
                        string empNo = dr["EmpNo"] == null ? string.Empty : dr["EmpNo"].ToString();
                        //域帐号为空生成15位随机数
                        empNo = string.IsNullOrEmpty(empNo.Trim()) ? Guid.NewGuid().ToString().Substring(0, 15) : empNo;
                        string empName = dr["EmpName"] == null ? string.Empty : dr["EmpName"].ToString();
                        string bg = dr["Bg"] == null ? string.Empty : dr["Bg"].ToString();
                        string dept = dr["Department"] == null ? string.Empty : dr["Department"].ToString();
                        string status = dr["Status"] == null ? string.Empty : dr["Status"].ToString();
                        // A null or DBNull CreateDate falls back to the current time.
                        DateTime createdt = (dr["CreateDate"] == null || dr["CreateDate"] == DBNull.Value) ? DateTime.Now : Convert.ToDateTime(dr["CreateDate"]);
                        string accountId = dr["AccountId"] == null ? string.Empty : dr["AccountId"].ToString();
                        string accountType = dr["AccountType"] == null ? string.Empty : dr["AccountType"].ToString();
                        string remark = dr["Remark"] == null ? string.Empty : dr["Remark"].ToString();

                        #endregion

                        #region Account_UserInfo

                        // The cache lookup uses empNo exactly as read. The de-duplication within
                        // the batch below compares upper-case values.
                        bool isEmpNoExists = AccountManageCache.IsEmpNoExists(empNo);

                        if (isEmpNoExists)
                        {
                            // An existing user only gets a statement queued in sbUpdateUserSqls,
                            // which runs at the next flush. The values are escaped but, unlike the
                            // insert path, not cut to length.
                            string sqlUpdateUser = "UPDATE dbo.Account_UserInfo SET EmpName='{0}',BG='{1}',Department='{2}',LastEditDt = GETDATE() WHERE empNo='{3}';";

                            sqlUpdateUser = string.Format(sqlUpdateUser, EscapeSql(empName), EscapeSql(bg), EscapeSql(dept), EscapeSql(empNo));

                            sbUpdateUserSqls.Append(sqlUpdateUser);
                        }
                        else
                        {
                            // Because the comparison is on upper case, EMP01 and emp01 in one
                            // input give a single inserted user row.
                            if (!lstAddEmpNo.Contains(empNo.ToUpper()))
                            {
                                DataRow dataRowUser = dtUserInfo.NewRow();

                                // EmpNo, EmpName, BG and Department are cut to 15, 200, 50 and 100
                                // characters. Every other user column is filled with an empty
                                // string or a fixed value.
                                dataRowUser["EmpNo"] = empNo.Length > 15 ? empNo.Substring(0, 15) : empNo;
                                dataRowUser["EmpName"] = empName.Length > 200 ? empName.Substring(0, 200) : empName;
                                dataRowUser["Area"] = string.Empty;
                                dataRowUser["Factory"] = string.Empty;
                                dataRowUser["BG"] = bg.Length > 50 ? bg.Substring(0, 50) : bg;
                                dataRowUser["BU"] = string.Empty;
                                dataRowUser["Department"] = dept.Length > 100 ? dept.Substring(0, 100) : dept;
                                dataRowUser["FeeCode"] = string.Empty;
                                dataRowUser["BUCode"] = string.Empty;
                                dataRowUser["Duty"] = string.Empty;
                                dataRowUser["longevity"] = string.Empty;
                                dataRowUser["Email"] = string.Empty;
                                dataRowUser["Ext"] = string.Empty;
                                dataRowUser["Remark"] = string.Empty;
                                dataRowUser["MobilePhone"] = string.Empty;
                                dataRowUser["CreateBy"] = "System";
                                dataRowUser["createdt"] = createdt;
                                dataRowUser["LastEditBy"] = "System";
                                dataRowUser["LastEditDt"] = DateTime.Now;
                               
                                dtUserInfo.Rows.Add(dataRowUser);

                                //防止Session过期
                                if (dataAccess.IsClosed)
                                {
                                    dataAccess.Open();
                                }

                                //以防出现empNo重复，每登录Account_UserInfo插入一行数据后也同步批量导入
                                BulkCopy(dataAccess.DbConnection as SqlConnection, dtUserInfo,"dbo.Account_UserInfo");

                                // Clearing the table after each single-row copy keeps the next
                                // copy from sending this row again.
                                dtUserInfo.Clear();

                                // The number is recorded only after the copy has succeeded, so a
                                // failed insert leaves it out of both the list and the cache.
                                lstAddEmpNo.Add(empNo.ToUpper());
                            }
                        }

                        #endregion

                        #region Account_Detail

                        // Account keys are matched on the pair (type, id). Like users, new
                        // accounts are de-duplicated within a batch through lstAddAccount, so the
                        // same pair twice in one input yields one inserted row.
                        bool isAccountExists = AccountManageCache.IsAccountExists(accountType, accountId);
                        bool isAdd = false;

                        if (isAccountExists)
                        {
                            // The update writes CreateDt formatted as yyyy-MM-dd, so it stores
                            // only the date, while the insert path stores the full createdt value.
                            string sqlUpdateAccount = "UPDATE dbo.Account_Detail SET  EmpNo='{0}',[Status]='{1}',CreateDt='{2}',Remark='{3}' WHERE AccountId='{4}' AND AccountType='{5}';";

                            sqlUpdateAccount = string.Format(sqlUpdateAccount, EscapeSql(empNo), EscapeSql(status), createdt.ToString("yyyy-MM-dd"), EscapeSql(remark), EscapeSql(accountId), EscapeSql(accountType));

                            sbUpdateAccountSqls.Append(sqlUpdateAccount);
                        }
                        else if (!lstAddAccount.Contains(accountType.ToUpper() + "," + accountId.ToUpper()))
                        {
                            DataRow dataRowAccount = dtAccount.NewRow();

                            // AccountId and EmpNo are cut to 200 and 15 characters. AccountType,
                            // Status and Remark go in as read.
                            dataRowAccount["AccountId"] = accountId.Length > 200 ? accountId.Substring(0, 200) : accountId;
                            dataRowAccount["AccountType"] = accountType;
                            dataRowAccount["EmpNo"] = empNo.Length > 15 ? empNo.Substring(0, 15) : empNo;
                            dataRowAccount["ReqNo"] = string.Empty;
                            dataRowAccount["Password"] = string.Empty;
                            dataRowAccount["Status"] = status;
                            dataRowAccount["StartDate"] = DBNull.Value;//ServiceStatus为Active时生效
                            dataRowAccount["ExpireDate"] = DBNull.Value;//ServiceStatus为Expired时，设置过期时间
                            dataRowAccount["Remark"] = remark;
                            dataRowAccount["CreateDt"] = createdt;
                            dataRowAccount["CreateBy"] = "System";
                            dataRowAccount["LastEditDt"] = DateTime.Now;
                            dataRowAccount["LastEditBy"] = "System";

                            dtAccount.Rows.Add(dataRowAccount);

                            lstAddAccount.Add(accountType.ToUpper() + "," + accountId.ToUpper());

                            // isAdd is true only for a row queued for insert in this call. An
                            // existing account, or a pair repeated within the input, leaves it
                            // false.
                            isAdd = true;
                        }

                        #endregion

                        #region BWSExchangeSyn

                        // Every input row adds a sync row, repeats included, with SynCategory
                        // Insert or Update taken from isAdd.
                        DataRow dataRowToSyn = dtToSyn.NewRow();

                        dataRowToSyn["AccountName"] = accountId;
                        dataRowToSyn["AccountCategory"] = accountType;
                        dataRowToSyn["StartDate"] = DBNull.Value;
                        dataRowToSyn["ExpireDate"] = DBNull.Value;
                        dataRowToSyn["Status"] = status;
                        dataRowToSyn["SynCategory"] = isAdd ? "Insert" : "Update";
                        dataRowToSyn["CreateBy"] = "System";
                        dataRowToSyn["LastEditBy"] = "System";
                        dataRowToSyn["EmpNo"] = empNo;
                        dataRowToSyn["EmpName"] = empName;
                        dataRowToSyn["Bg"] = bg;
                        dataRowToSyn["Dept"] = dept;
                        dataRowToSyn["Ext"] = string.Empty;
                        dataRowToSyn["Email"] = string.Empty;
                        dataRowToSyn["IsSyn"] = 0;
                        dataRowToSyn["SynDate"] = DBNull.Value;

                        dtToSyn.Rows.Add(dataRowToSyn);

                        //100行记录最多执行一次        
                        if ((lineNo % 100 == 0) || lineNo == dtAccountInfo.Rows.Count - 1)
                        {
                            //防止Session过期
                            if (dataAccess.IsClosed)
                            {
                                dataAccess.Open();
                            }

                            if (!string.IsNullOrEmpty(sbUpdateUserSqls.ToString()))
                            {
                                // All queued statements go to the server as one batch text. The
                                // builder is then emptied so that each statement runs only once.
                                dataAccess.ExecuteNonQuery(sbUpdateUserSqls.ToString());
                                sbUpdateUserSqls.Remove(0, sbUpdateUserSqls.Length);
                            }

                            if (!string.IsNullOrEmpty(sbUpdateAccountSqls.ToString()))
                            {
                                dataAccess.ExecuteNonQuery(sbUpdateAccountSqls.ToString());
                                sbUpdateAccountSqls.Remove(0, sbUpdateAccountSqls.Length);
                            }
                        }

                        #endregion

                        // lineNo advances only at the end of an iteration, so an exception inside
                        // a row reports that row's index.
                        lineNo++;
                    }

                    #region Bulk Copy to DataBase

                    // Account and sync rows are copied only after the loop, when every update
                    // batch has run. User rows were already inserted one at a time inside the
                    // loop.
                    BulkCopy(dataAccess.DbConnection as SqlConnection, dtAccount, "dbo.Account_Detail");
                    BulkCopy(dataAccess.DbConnection as SqlConnection, dtToSyn, "dbo.Account_ToSyn");
                    
                    #endregion

                    //Update Cache
                    AccountManageCache.AddEmpNoToCache(lstAddEmpNo);

                    // The cache is updated only when both bulk copies have succeeded. An exception
                    // skips both cache calls, even though user rows and flushed updates may
                    // already be stored.
                    AccountManageCache.AddAccountToCache(lstAddAccount);

                    return string.Empty;

                }
                catch (System.Exception ex)
                {
                    // The error text is the message followed directly by "at line " and lineNo.
                    // That is the failing row's index, or the row count when the failure came
                    // after the loop.
                    return ex.Message + "at line "+lineNo;
                }
            }
        }

        /// <summary>
        /// 帐号批量撤销处理
        /// </summary>
        /// <param name="dtAccountInfo">LDAP异常返回的帐号信息</param>
        /// <returns>处理结果</returns>        
        public static string AccountCancel(DataTable dtAccountInfo)
        {
            lock (synObj)
            {
                if (dtAccountInfo == null || dtAccountInfo.Rows.Count == 0)
                {
                    return string.Empty;
                }

                try
                {
                    foreach (DataRow dr in dtAccountInfo.Rows)
                    {
                        // An empty cell reads as DBNull, which passes this check and becomes an
                        // empty string through ToString.
                        if (dr["AccountId"] != null)
                        {
                            string AccountId = dr["AccountId"].ToString();
                            string AccountType = dr["AccountType"].ToString();

                            // Each row builds a call to AccountManagementProcess_sp with trantype
                            // CancelAccount. The id and type are escaped, and LastEditBy is always
                            // System.
                            string cancelSql = string.Format("EXEC AccountManagementProcess_sp @trantype = 'CancelAccount', @AccountId = '{0}',@AccountType = '{1}',@LastEditBy = '{2}';", EscapeSql(AccountId), EscapeSql(AccountType), "System");

                            //防止Session过期
                            if (dataAccess.IsClosed)
                            {
                                dataAccess.Open();
                            }

                            // Statements are sent one by one, so when a row fails, the rows before
                            // it have already been sent and the later ones are not.
                            dataAccess.ExecuteNonQuery(cancelSql);

                        }
                    }


                    return string.Empty;
                }
                catch (System.Exception ex)
                {
                    // Unlike AccountImport, the error text carries no row index.
                    return ex.Message;
                }
            }
        }

        /// <summary>
        /// SQL字符串常量转义
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal: O'Brien
            // becomes O''Brien. Null stays null, which string.Format renders as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 构建临时内存表

        /// <summary>
        /// 生成Account_UserInfo临时表
        /// </summary>
        /// <returns></returns>
        private static DataTable BuildUserInfoTable()
        {
            // Column order matters because BulkCopy sets no column mappings, so SqlBulkCopy
            // matches these columns to dbo.Account_UserInfo by position. AccountImport fills cells
            // by name, so the order of its assignments does not matter.
            DataTable dtUserInfo = new DataTable();

            DataColumn dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "EmpNo";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "EmpName";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Area";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Factory";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "BG";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            // This column is named Bu while AccountImport writes BU. DataTable finds it without
            // regard to case because no other column name differs from it only by case.
            dataColumn.ColumnName = "Bu";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Department";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "FeeCode";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "BUCode";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Duty";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "longevity";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Email";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Ext";
            dtUserInfo.Columns.Add(dataColumn);


            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "MobilePhone";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Remark";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "CreateBy";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.DateTime");
            dataColumn.ColumnName = "createdt";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "LastEditBy";
            dtUserInfo.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.DateTime");
            dataColumn.ColumnName = "LastEditDt";
            dtUserInfo.Columns.Add(dataColumn);

            return dtUserInfo;
        }

        /// <summary>
        /// 生成Account_Detail临时表
        /// </summary>
        /// <returns></returns>
        private static DataTable BuildAccountTable()
        {
            // The position of each column must follow dbo.Account_Detail, for the same reason as
            // the user table.
            DataTable dtAccount = new DataTable();

            DataColumn dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "AccountId";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "AccountType";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "EmpNo";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "ReqNo";
            dtAccount.Columns.Add(dataColumn); dataColumn = new DataColumn();


            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Password";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Status";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            // StartDate and ExpireDate are DateTime columns, which AccountImport leaves as DBNull.
            dataColumn.DataType = Type.GetType("System.DateTime");
            dataColumn.ColumnName = "StartDate";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.DateTime");
            dataColumn.ColumnName = "ExpireDate";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Remark";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.DateTime");
            dataColumn.ColumnName = "CreateDt";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "CreateBy";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.DateTime");
            dataColumn.ColumnName = "LastEditDt";
            dtAccount.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "LastEditBy";
            dtAccount.Columns.Add(dataColumn);

            return dtAccount;
        }

        /// <summary>
        /// 生成BWSExchangeSyn临时表
        /// </summary>
        /// <returns></returns>
        private static DataTable BuildSynTable()
        {
            // The position of each column must follow dbo.Account_ToSyn.
            DataTable dtSyn = new DataTable();

            DataColumn dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "AccountName";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "AccountCategory";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.DateTime");
            dataColumn.ColumnName = "StartDate";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.DateTime");
            dataColumn.ColumnName = "ExpireDate";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Status";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "SynCategory";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "CreateBy";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "LastEditBy";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "EmpNo";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "EmpName";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Bg";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Dept";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Ext";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.String");
            dataColumn.ColumnName = "Email";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.Boolean");
            dataColumn.ColumnName = "IsSyn";
            dtSyn.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = Type.GetType("System.DateTime");
            dataColumn.ColumnName = "SynDate";
            dtSyn.Columns.Add(dataColumn);

            return dtSyn;
        }

        #endregion

        #region 导入数据

        /// <summary>
        /// 批量导入Bulk Copy数据
        /// </summary>
        /// <param name="dtToCopy"></param>
        private static void BulkCopy(SqlConnection conn, DataTable dtToCopy, string destinationTableName)
        {
            // A null connection makes the copy do nothing. The as-cast in AccountImport yields
            // null when DbConnection is not a SqlConnection.
            if (conn == null)
            {
                return;
            }

            // The copy runs on the shared connection, which is already open. Disposing the
            // SqlBulkCopy leaves that connection open for later calls.
            using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(conn))
            {
                sqlBulkCopy.DestinationTableName = destinationTableName;

                try
                {
                    // Any failure goes to the caller, and AccountImport turns it into the returned
                    // error text.
                    sqlBulkCopy.WriteToServer(dtToCopy);
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
        }

        #endregion

    }
}
