/*
 * Static business-layer wrappers around DAL.AccountIndexManage for index numbers tied to accounts
 * and sites. Each method checks its arguments and makes one DAL call per request, or one per site
 * when copying. It then passes back the DAL's bool, or turns the first table of the returned
 * DataSet into a DataTable or a list of model objects. Null or empty collections and Guid.Empty
 * stop the call early with false or null, without reaching the DAL. An empty result set also comes
 * back as null, not as an empty table or list, so callers must check for null. No state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;

namespace BLL.Account {
    public class AccountIndex {
        #region 玩家编号索引操作

        /// <summary>
        /// 添加编号索引
        /// </summary>
        public static bool Add(List<AccountIndexInfo> list) {
            // A null or empty list returns false without calling the DAL, so false can mean either
            // bad input or a failed write.
            if (list == null || list.Count <= 0) {
                return false;
            }
            return DAL.AccountIndexManage.IndexAdd(list);
        }

        /// <summary>
        /// 更新编号
        /// </summary>
        public static bool Update(Dictionary<Guid, Int32> dlist) {
            // Same rule as Add: a null or empty dictionary of Guid-to-number pairs returns false
            // before any DAL call.
            if (dlist == null || dlist.Count <= 0) {
                return false;
            }
            return DAL.AccountIndexManage.IndexUpdate(dlist);
        }

        /// <summary>
        /// 删除玩家编号索引
        /// </summary>
        public static bool Delete(Guid guid) {
            // Guid.Empty is rejected here instead of being sent to the DAL delete.
            if (guid == Guid.Empty) {
                return false;
            }
            return DAL.AccountIndexManage.IndexDelete(guid);
        }

        /// <summary>
        /// 编号索引列表
        /// </summary>
        public static DataTable List(Arguments.AccountIndexQuery query) {
            DataSet ds = new DataSet();
            // When a site list is supplied it takes precedence and the single WebSiteGuid is
            // ignored.
            if (query.WebSiteGuidList != null && query.WebSiteGuidList.Count > 0) {
                System.Collections.Generic.List<string> list = query.WebSiteGuidList;
                string s = string.Empty;
                foreach (string inTime in list) {
                    // Each entry is quoted, embedded quotes are doubled and null counts as empty;
                    // for example ["a", "b'c"] builds 'a','b''c', before the trailing comma is
                    // cut.
                    s += "'" + (inTime ?? string.Empty).Replace("'", "''") + "',";
                }
                // The Count > 0 check above guarantees at least one trailing comma to remove.
                s = s.Substring(0, s.Length - 1);
                // query.ID must be non-null, since Trim is called on it in both branches.
                ds = DAL.AccountIndexManage.IndexList(query.ID.Trim(), s);
            } else {
                // Passes the single site Guid to the other IndexList overload in place of the
                // quoted list.
                ds = DAL.AccountIndexManage.IndexList(query.ID.Trim(), query.WebSiteGuid);
            }
            // A null DataSet, one with no tables, or an empty first table all give null.
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) {
                return null;
            }
            return ds.Tables[0];
        }

        #endregion 玩家编号索引操作

        /// <summary>
        /// 编号索引玩家列表
        /// </summary>
        public static DataTable AccountList(Arguments.AccountIndexQuery query) {
            // An empty site Guid or a GameCode equal to string.Empty returns null; a null GameCode
            // is not equal to string.Empty and so passes this check.
            if (query.WebSiteGuid == Guid.Empty || query.GameCode == string.Empty) {
                return null;
            }
            DataSet ds = DAL.AccountIndexManage.AccountList(query.WebSiteGuid, query.GameCode);
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) {
                return null;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// 编号索引玩家列表
        /// </summary>
        public static IList<AccountInfo> GetAccountListByIndex(Guid websiteguid, int start, int end) {
            // start and end are passed to the DAL unchecked; only the site Guid is validated.
            if (websiteguid == Guid.Empty) {
                return null;
            }
            DataSet ds = DAL.AccountIndexManage.GetAccountListByIndex(websiteguid, start, end);
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) {
                return null;
            }
            DataTable dt = ds.Tables[0];
            IList<AccountInfo> list = new List<AccountInfo>();

            for (int i = 0; i < dt.Rows.Count; i++) {
                // Rows with a null or empty Guid are skipped, so the list can be shorter than the
                // row count, and it can be empty rather than null if every row is skipped.
                Guid guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;

                if (guid == Guid.Empty) {
                    continue;
                }
                AccountInfo info = new AccountInfo();
                info.Guid = guid;
                info.AccountDescription = dt.Rows[i]["AccountDescription"] != DBNull.Value ? dt.Rows[i]["AccountDescription"].ToString() : string.Empty;
                // The direct casts unbox, so a column whose stored type is not exactly int,
                // DateTime, decimal or Guid throws InvalidCastException instead of being
                // converted.
                info.AccountType = dt.Rows[i]["AccountType"] != DBNull.Value ? (int)dt.Rows[i]["AccountType"] : 0;
                info.CreateInTime = dt.Rows[i]["CreateInTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateInTime"] : DateTime.MinValue;
                info.CreateOutTime = dt.Rows[i]["CreateOutTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateOutTime"] : DateTime.MinValue;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                info.IamgeUrl = dt.Rows[i]["IamgeUrl"] != DBNull.Value ? dt.Rows[i]["IamgeUrl"].ToString() : string.Empty;
                info.ID = dt.Rows[i]["ID"] != DBNull.Value ? dt.Rows[i]["ID"].ToString() : string.Empty;
                info.KeyGuidList = dt.Rows[i]["KeyGuidList"] != DBNull.Value ? dt.Rows[i]["KeyGuidList"].ToString() : string.Empty;
                info.OperateName = dt.Rows[i]["OperateName"] != DBNull.Value ? dt.Rows[i]["OperateName"].ToString() : string.Empty;
                info.PropertyGuidList = dt.Rows[i]["PropertyGuidList"] != DBNull.Value ? dt.Rows[i]["PropertyGuidList"].ToString() : string.Empty;
                info.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                info.RoleLevel = dt.Rows[i]["RoleLevel"] != DBNull.Value ? (int)dt.Rows[i]["RoleLevel"] : 0;
                info.RoleName = dt.Rows[i]["RoleName"] != DBNull.Value ? dt.Rows[i]["RoleName"].ToString() : string.Empty;
                info.SalePrice = dt.Rows[i]["SalePrice"] != DBNull.Value ? (decimal)dt.Rows[i]["SalePrice"] : 0;
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.StockPrice = dt.Rows[i]["StockPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["StockPrice"] : 0;
                info.Integral = dt.Rows[i]["Integral"] != DBNull.Value ? (decimal)dt.Rows[i]["Integral"] : 0;
                info.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : string.Empty;
                info.AccountSaleType = dt.Rows[i]["AccountSaleType"] != DBNull.Value ? (int)dt.Rows[i]["AccountSaleType"] : 0;
                info.Discount = dt.Rows[i]["Discount"] != DBNull.Value ? (decimal)dt.Rows[i]["Discount"] : 0;
                // A ConversionTime of exactly 1900-01-01 00:00:00 is treated like DBNull and
                // becomes DateTime.MinValue; the date is parsed again for every row.
                info.ConversionTime = dt.Rows[i]["ConversionTime"] != DBNull.Value && ((DateTime)dt.Rows[i]["ConversionTime"] != DateTime.Parse("1900-01-01 00:00:00")) ? (DateTime)dt.Rows[i]["ConversionTime"] : DateTime.MinValue;
                info.AccountIndex = dt.Rows[i]["AccountIndex"] != DBNull.Value ? (int)dt.Rows[i]["AccountIndex"] : 0;
                // WebSiteGuid is stored as text here, while GetAccountIndexListBySite reads the
                // same column as a Guid.
                info.WebSiteGuid = dt.Rows[i]["WebSiteGuid"] != DBNull.Value ? dt.Rows[i]["WebSiteGuid"].ToString() : string.Empty;
                info.AccountFromType = dt.Rows[i]["AccountFromType"] != DBNull.Value ? (int)dt.Rows[i]["AccountFromType"] : 0;
                info.RealID = dt.Rows[i]["RealID"] != DBNull.Value ? dt.Rows[i]["RealID"].ToString() : string.Empty;
                info.SaleWhere = dt.Rows[i]["SaleWhere"] != DBNull.Value ? (int)dt.Rows[i]["SaleWhere"] : 0;
                info.CostPrice = dt.Rows[i]["CostPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["CostPrice"] : 0;
                info.StockPay = dt.Rows[i]["StockPay"] != DBNull.Value ? (decimal)dt.Rows[i]["StockPay"] : 0;
                // CountryGuid defaults to Guid.Empty for a DBNull value, just like the row Guid
                // checked at the top of the loop.
                info.CountryGuid = dt.Rows[i]["CountryGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["CountryGuid"] : Guid.Empty;
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 返回该站点的编号对应玩家ID的列表
        /// </summary>
        public static IList<AccountIndexInfo> GetAccountIndexListBySite(Guid websieguid) {
            if (websieguid == Guid.Empty) {
                return null;
            }
            // Returns every index row for one site; an empty result comes back as null, not as an
            // empty list.
            DataSet ds = DAL.AccountIndexManage.GetIndexListByWebsite(websieguid);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) {
                return null;
            }
            IList<AccountIndexInfo> list = new List<AccountIndexInfo>();
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++) {
                AccountIndexInfo info = new AccountIndexInfo();
                // Unlike GetAccountListByIndex, rows are never skipped here; DBNull columns fall
                // back to Guid.Empty, 0 or an empty string.
                info.AccountGuid = dt.Rows[i]["AccountGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["AccountGuid"] : Guid.Empty;
                info.AccountIndex = dt.Rows[i]["AccountIndex"] != DBNull.Value ? (int)dt.Rows[i]["AccountIndex"] : 0;
                info.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : string.Empty;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.WebSiteGuid = dt.Rows[i]["WebSiteGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["WebSiteGuid"] : Guid.Empty;
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 根据站点复制编号到各个游戏
        /// </summary>
        public static bool AccountIndexListCopy(Dictionary<Guid, IList<AccountIndexInfo>> dic) {
            if (dic == null || dic.Count == 0) {
                return false;
            }
            // Each site's list is copied by its own DAL call, in dictionary order.
            foreach (Guid guid in dic.Keys) {
                Guid websiteguid = guid;
                IList<AccountIndexInfo> listDefalut = dic[guid];
                // The first failing site stops the loop and returns false; sites already copied by
                // earlier calls are not undone here.
                if (!DAL.AccountIndexManage.IndexListCopy(websiteguid, listDefalut)) {
                    return false;
                }
            }
            // Reached only when every site's copy returned true.
            return true;
        }
    }
}
