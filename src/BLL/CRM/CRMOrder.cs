/*
 * Business-layer wrapper for CRM orders: each public method checks its input, usually rejecting an
 * empty Guid, and then hands off to CRMOrderInfoManage or CRMManager. Where a DataSet or DataTable
 * comes back, its rows are turned into CRMOrderInfo objects. Insertion fills in a missing
 * CreateTime. CrmOrderAdd also loads the order's seller and pricing emails and the matching player
 * before saving. The search paths share ConvertToCrmOrder, which also decrypts the two email
 * fields, while the two report methods map rows inline without decrypting and group orders by
 * staff ManageName; no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using static BLL.DAL;
using System.Data;
using Arguments.CRM;
namespace BLL.CRM
{
    /// <summary>
    /// CRM业务处理**订单
    /// </summary>
    public class CRMOrder
    {
        /// <summary>
        /// 插入CRM用户订单**BLL
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Add(CRMOrderInfo info)
        {
            // An empty Guid is rejected before any database call, and the caller sees false, the
            // same value a failed insert gives.
            if (info.Guid == Guid.Empty)
            {
                return false;
            }
            // CreateTime counts as unset when it is DateTime.MinValue or equals the parsed literal
            // sentinel. Either one is replaced with local time, which changes the caller's object
            // in place before it is saved.
            if (info.CreateTime == DateTime.MinValue || info.CreateTime == DateTime.Parse("1900-01-01 00:00:00"))
            {
                info.CreateTime = System.DateTime.Now;
            }
            return CRMOrderInfoManage.Add(info);
        }

        /// <summary>
        /// 插入CRM用户订单，专门用于插入crm订单表，加入了查询订单是否存在，以及返回值类型的不同
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static int CrmOrderAdd(CRMOrderInfo info)
        {
            // Return codes are 0 for an empty Guid or a failed insert, -1 when the order is
            // already in the CRM table, and 1 after a successful insert.
            if (info.Guid == Guid.Empty)
            {
                return 0;
            }
            if (info.CreateTime == DateTime.MinValue || info.CreateTime == DateTime.Parse("1900-01-01 00:00:00"))
            {
                info.CreateTime = System.DateTime.Now;
            }

            // The existence check runs before the email lookup, so an order already in the CRM
            // table leads to neither the extra reads nor a second insert.
            if (CRMOrderInfoManage.CheckIsCrm(info.Guid) == true)
            {
                //Crm订单已存在
                return -1;
            }
            else
            { 
                    //获取原给价邮箱
                    string email = string.Empty;
                    string priceEmail = string.Empty;
                    // GetEmails fills both strings through ref parameters, keyed by the order
                    // Guid, and the results overwrite whatever Email and PriceEmail the caller had
                    // set.
                    CRMOrderInfoManage.GetEmails(info.Guid, ref email, ref priceEmail);
                    info.Email = email;
                    info.PriceEmail = priceEmail;
                    //根据原卖家邮箱与原给价邮箱获取玩家信息，读用户表
                    Guid guidPlayer = Guid.Empty;
                    // The player match uses the emails just loaded, so it must run after
                    // GetEmails. guidPlayer starts as Guid.Empty and ends up holding whatever the
                    // lookup writes back through ref.
                    Dictionary<string, object> dic = CRMManager.UserGuidGetByEmail(info.Email, info.PriceEmail, ref guidPlayer);
                    //存储玩家信息

                    info.GuidPlayer = guidPlayer;
                    
                    //插入订单信息
                    if (CRMOrderInfoManage.Add(info) == true)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }

            }
        }

        /// <summary>
        /// 判断订单是否在CRM中
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static bool OrderIsInCrm(Guid guid)
        {
            // Returns false for an empty Guid, so callers cannot tell that case apart from an
            // order that is simply absent.
            if (guid == Guid.Empty)
            {
                return false;
            }
            return CRMOrderInfoManage.CheckIsCrm(guid);
        }

        /// <summary>
        /// 更新crm订单
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Update(CRMOrderInfo info)
        {
            // Only the empty-Guid guard runs here, and every other field is passed to the data
            // layer unchanged.
            if (info.Guid == Guid.Empty)
            {
                return false;
            }
            return CRMOrderInfoManage.Update(info);
        }

        /// <summary>
        /// Guid            倒卡网订单唯一标识,
        ///WebSiteMark     倒卡网站标识,
        ///Code            倒卡网交易码,
        ///PhoneOne        客户联系电话1,
        ///Fullname        客户姓名,
        ///PayMethod       支付方式,
        ///Remark          客户险备注,
        ///Email           请求匹配邮件,
        ///GameServerCode  查询区服,
        ///GuidPlayer      玩家唯一标识,
        ///CharacterName   卖家游戏角色名，
        ///CreateIP        客户IP,
        ///CreateTime      建档日期,
        ///Status          status状态 0：新增 1：待匹配 2：已匹配 3：部分匹配 4：已驳回 5：取消 6：已成交 7：无包含邮件 8：锁定 9：解锁 10：抢断 -2：异常 -1：订单不存在,
        ///OrderType       订单类型 0：充值索银/1 交易索银
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Operate(CRMOrderInfo info)
        {
            // Only the empty-Guid guard runs here, and nothing in this method checks Status or
            // OrderType against the listed codes.
            if (info.Guid == Guid.Empty)
            {
                return false;
            }
            return CRMOrderInfoManage.Operate(info);
        }

        /// <summary>
        /// crm订单查询
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static IList<CRMOrderInfo> Search(CRMOrderQuery query)
        {
            // Only the first table of the DataSet is read. The result is null when no table comes
            // back, but an empty list when the table has no rows.
            DataSet ds = CRMOrderInfoManage.CrmOrderSearch(query);
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                return ConvertToCrmOrder(dt);
            }
            return null;
        }

        /// <summary>
        /// 转换DataTable为CrmOrder
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <returns></returns>
        private static IList<CRMOrderInfo> ConvertToCrmOrder(DataTable dt)
        {
            // Each row becomes one CRMOrderInfo, in row order. A DBNull column gives an empty
            // string, zero, Guid.Empty or DateTime.MinValue instead of throwing. A column missing
            // from the table makes the row indexer throw ArgumentException, so every query feeding
            // this method must return all the named columns.
            IList<CRMOrderInfo> list = new List<CRMOrderInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CRMOrderInfo info = new CRMOrderInfo();
                info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                info.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                info.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                // Direct casts such as (DateTime), (Guid) and (int) need the column to hold
                // exactly that type, while the decimal fields go through ToString and
                // Convert.ToDecimal instead.
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                info.Fullname = dt.Rows[i]["Fullname"] != DBNull.Value ? dt.Rows[i]["Fullname"].ToString() : "";
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                info.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["GivenValue"].ToString()) : 0;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : "";
                info.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : "";
                info.OrderType = dt.Rows[i]["OrderType"] != DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                info.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                info.PhoneOne = dt.Rows[i]["PhoneOne"] != DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                info.PhoneTwo = dt.Rows[i]["PhoneTwo"] != DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                info.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalPrice"].ToString()) : 0;
                info.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalValue"].ToString()) : 0;
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";


                // Prefixing a zero turns DBNull, which formats as an empty string, into "0" and so
                // 0, while a stored 5 becomes "05" and parses to 5.
                info.ExtendFlags = int.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                info.GuidPlayer = dt.Rows[i]["GuidPlayer"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidPlayer"] : Guid.Empty;
                info.Handing = dt.Rows[i]["Handing"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["Handing"]) : 0;
                info.Price = dt.Rows[i]["Price"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["Price"]) : 0;
                info.PriceEmail = dt.Rows[i]["PriceEmail"] != DBNull.Value ? dt.Rows[i]["PriceEmail"].ToString() : "";
                info.PriceTime = dt.Rows[i]["PriceTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PriceTime"] : DateTime.MinValue;
                info.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : "";
                info.Owner = dt.Rows[i]["Owner"] != DBNull.Value ? dt.Rows[i]["Owner"].ToString() : string.Empty;
                // string.Concat of DBNull with an empty string yields an empty string, so a null
                // CouponCode ends up empty rather than null.
                info.CouponCode = string.Concat(dt.Rows[i]["CouponCode"],string.Empty);
                //DES解密操作
                if (info.Email != string.Empty) info.Email = SQLServerImp.Tool.DESDeString(info.Email, SQLServerImp.Tool.EmailKey);
                if (info.PriceEmail != string.Empty) info.PriceEmail = SQLServerImp.Tool.DESDeString(info.PriceEmail, SQLServerImp.Tool.EmailKey);
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 分页查询（返回结果为完整的页和总记录数）
        /// </summary>
        /// <param name="query"></param>
        /// <returns>结果为一个完整的页加总记录数</returns>
        public static Dictionary<string, object> CrmOrderPageSearch(CRMOrderQuery query)
        {
            // Unlike Search, no rows at all gives null rather than an empty list. The returned
            // dictionary holds the caller's own query object under "query" and the converted page
            // under "data".
            DataTable dt = CRMOrderInfoManage.CrmOrderPageSearch(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                IList<CRMOrderInfo> result = ConvertToCrmOrder(dt);
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("query", query);
                dic.Add("data", result);
                return dic;
            }
            return null;
        }

        /// <summary>
        /// 用于CRM统计报表的转单查询
        /// </summary>
        /// <param name="dic">条件</param>
        /// <returns>键值=managename val=IList<CRMOrderInfo></returns>
        public static Dictionary<string,object> CrmChangeWebSiteOrderSearch(Dictionary<string,object> dic)
        {
            // All four keys must be present or null is returned. The crguidlist value must be a
            // string array, or the cast below throws InvalidCastException.
            if (dic == null || dic.Count == 0 || !dic.ContainsKey("orderstart") || !dic.ContainsKey("orderend") || !dic.ContainsKey("crguidlist")
                || !dic.ContainsKey("orderstatus"))
                return null;
            string[] guides = (string[])dic["crguidlist"];
            if (guides == null || guides.Length == 0) return null;
            Dictionary<string, object> result = new Dictionary<string, object>();
            // The helper key is added to the caller's dictionary and left there after return. The
            // dictionary must not already contain crmguid, because Add throws ArgumentException on
            // a duplicate key.
            dic.Add("crmguid", "");
            for (int i = 0; i < guides.Length; i++)
            {
                // Here crmguid holds the staff Guid as a string, whereas CrmSaleOrderAnalysis
                // stores a Guid object under the same key.
                dic["crmguid"] = guides[i];
                // new Guid throws FormatException for a string that is not a valid Guid. Staff
                // whose record is missing or has no ManageName are skipped without a query.
                ManageInfo mf = CRMManager.ManageInfoGet(Guid.Empty, new Guid(guides[i]));
                if (mf == null || string.IsNullOrEmpty(mf.ManageName)) continue;
                // One query runs per staff member, reusing the shared dictionary with only crmguid
                // changed between passes.
                DataSet ds = CRMOrderInfoManage.CrmChangeWebSiteOrderSearch(dic);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    IList<CRMOrderInfo> temp = new List<CRMOrderInfo>();
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        CRMOrderInfo info = new CRMOrderInfo();
                        // Columns are copied one by one, and a DBNull leaves the property at
                        // whatever a new CRMOrderInfo holds. Emails are kept as stored, with no
                        // decryption. Decimal, int and DateTime columns are cast directly, so they
                        // must come back as exactly those types.
                        if (dt.Rows[j]["Guid"] != DBNull.Value)
                        {
                            info.Guid = (Guid)dt.Rows[j]["Guid"];
                        }

                        if (dt.Rows[j]["WebSiteMark"] != DBNull.Value)
                            info.WebSiteMark = (string)dt.Rows[j]["WebSiteMark"];
                        if (dt.Rows[j]["Code"] != DBNull.Value)
                            info.Code = (string)dt.Rows[j]["Code"];
                        if (dt.Rows[j]["PhoneOne"] != DBNull.Value)
                            info.PhoneOne = dt.Rows[j]["PhoneOne"].ToString();
                        if (dt.Rows[j]["Fullname"] != DBNull.Value)
                            info.Fullname = dt.Rows[j]["Fullname"].ToString();
                        if (dt.Rows[j]["PayMethod"] != DBNull.Value)
                            info.PayMethod = dt.Rows[j]["PayMethod"].ToString();
                        if (dt.Rows[j]["Remark"] != DBNull.Value)
                            info.Remark = dt.Rows[j]["Remark"].ToString();
                        if (dt.Rows[j]["Email"] != DBNull.Value)
                            info.Email = dt.Rows[j]["Email"].ToString();
                        if (dt.Rows[j]["GameServerCode"] != DBNull.Value)
                            info.GameServerCode = (string)dt.Rows[j]["GameServerCode"];
                        if (dt.Rows[j]["CharacterName"] != DBNull.Value)
                            info.CharacterName = dt.Rows[j]["CharacterName"].ToString();
                        if (dt.Rows[j]["CreateIP"] != DBNull.Value)
                            info.CreateIP = dt.Rows[j]["CreateIP"].ToString();
                        if (dt.Rows[j]["SaleTotalValue"] != DBNull.Value)
                            info.SaleTotalValue = dt.Rows[j]["SaleTotalValue"] != DBNull.Value ? (decimal)dt.Rows[j]["SaleTotalValue"] : 0;
                        if (dt.Rows[j]["SaleTotalPrice"] != DBNull.Value)
                            info.SaleTotalPrice = dt.Rows[j]["SaleTotalPrice"] != DBNull.Value ? (decimal)dt.Rows[j]["SaleTotalPrice"] : 0;
                        if (dt.Rows[j]["GivenValue"] != DBNull.Value)
                            info.GivenValue = dt.Rows[j]["GivenValue"] != DBNull.Value ? (decimal)dt.Rows[j]["GivenValue"] : 0;
                        if (dt.Rows[j]["PhoneTwo"] != DBNull.Value) info.PhoneTwo = dt.Rows[j]["PhoneTwo"].ToString();
                        if (dt.Rows[j]["LockUserCode"] != DBNull.Value)
                            info.LockUserCode = dt.Rows[j]["LockUserCode"] != DBNull.Value ? dt.Rows[j]["LockUserCode"].ToString() : string.Empty;
                        if (dt.Rows[j]["LockUserName"] != DBNull.Value)
                            info.LockUserName = dt.Rows[j]["LockUserName"] != DBNull.Value ? dt.Rows[j]["LockUserName"].ToString() : string.Empty;
                        if (dt.Rows[j]["OrderType"] != DBNull.Value)
                            info.OrderType = (int)dt.Rows[j]["OrderType"];
                        if (dt.Rows[j]["CreateTime"] != DBNull.Value)
                            info.CreateTime = (DateTime)dt.Rows[j]["CreateTime"];
                        if (dt.Rows[j]["Status"] != DBNull.Value)
                            info.Status = (int)dt.Rows[j]["Status"];
                        if (dt.Rows[j]["CouponCode"] != DBNull.Value)
                            info.CouponCode = dt.Rows[j]["CouponCode"] != DBNull.Value ? dt.Rows[j]["CouponCode"].ToString() : string.Empty;
                        if (dt.Rows[j]["ExtendFlags"] != DBNull.Value)
                            info.ExtendFlags = (int)dt.Rows[j]["ExtendFlags"];
                        if (dt.Rows[j]["GuidManage"] != DBNull.Value)
                            info.GuidManage = (Guid)dt.Rows[j]["GuidManage"];
                        if (dt.Rows[j]["GuidPlayer"] != DBNull.Value)
                            info.GuidPlayer = (Guid)dt.Rows[j]["GuidPlayer"];
                        if (dt.Rows[j]["Handing"] != DBNull.Value)
                            info.Handing = (decimal)dt.Rows[j]["Handing"];
                        if (dt.Rows[j]["Price"] != DBNull.Value)
                            info.Price = (decimal)dt.Rows[j]["Price"];
                        if (dt.Rows[j]["PriceEmail"] != DBNull.Value)
                            info.PriceEmail = dt.Rows[j]["PriceEmail"].ToString();
                        if (dt.Rows[j]["PriceTime"] != DBNull.Value)
                            info.PriceTime = (DateTime)dt.Rows[j]["PriceTime"];

                        temp.Add(info);
                    }
                    // Results are keyed by ManageName, so orders of staff members with the same
                    // name are merged into one list.
                    if (result.ContainsKey(mf.ManageName))
                        ((List<CRMOrderInfo>)result[mf.ManageName]).AddRange(temp);
                    else
                        result.Add(mf.ManageName, temp);
                }
            }
            // Returns an empty dictionary, not null, when every staff member is skipped or has no
            // rows. Each value is a List<CRMOrderInfo> boxed as object.
            return result;
        }
        /// <summary>
        /// CRM国内统计报表
        /// </summary>
        /// <param name="dic">条件</param>
        /// <returns>键值=managename val=IList<CRMOrderInfo></returns>
        public static Dictionary<string, object> CrmSaleOrderAnalysis(Dictionary<string, object> dic)
        {
            // Requires a type key that the change-website report does not need, and reads crmlist
            // in place of crguidlist.
            if (dic == null || dic.Count == 0 || !dic.ContainsKey("orderstart") || !dic.ContainsKey("orderend") || !dic.ContainsKey("crmlist")
                || !dic.ContainsKey("orderstatus") || !dic.ContainsKey("type"))
                return null;
            string[] guides = (string[])dic["crmlist"];
            if (guides == null || guides.Length == 0) return null;
            Dictionary<string, object> result = new Dictionary<string, object>();
            // As in the report above, crmguid is added to the caller's dictionary and stays there,
            // so a dictionary already holding that key makes Add throw.
            dic.Add("crmguid", "");
            for (int i = 0; i < guides.Length; i++)
            {
                // The key holds a Guid object here, and the query layer receives it through the
                // same shared dictionary.
                dic["crmguid"] = new Guid(guides[i]);
                ManageInfo mf = CRMManager.ManageInfoGet(Guid.Empty, new Guid(guides[i]));
                if (mf == null || string.IsNullOrEmpty(mf.ManageName)) continue;
                DataSet ds = CRMOrderInfoManage.CrmSaleOrderAnalysis(dic);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    IList<CRMOrderInfo> temp = new List<CRMOrderInfo>();
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        CRMOrderInfo info = new CRMOrderInfo();
                        // This uses the same inline mapping as CrmChangeWebSiteOrderSearch: DBNull
                        // columns leave defaults, decimals and ints are cast directly and emails
                        // are not decrypted.
                        if (dt.Rows[j]["Guid"] != DBNull.Value)
                        {
                            info.Guid = (Guid)dt.Rows[j]["Guid"];
                        }

                        if (dt.Rows[j]["WebSiteMark"] != DBNull.Value)
                            info.WebSiteMark = (string)dt.Rows[j]["WebSiteMark"];
                        if (dt.Rows[j]["Code"] != DBNull.Value)
                            info.Code = (string)dt.Rows[j]["Code"];
                        if (dt.Rows[j]["PhoneOne"] != DBNull.Value)
                            info.PhoneOne = dt.Rows[j]["PhoneOne"].ToString();
                        if (dt.Rows[j]["Fullname"] != DBNull.Value)
                            info.Fullname = dt.Rows[j]["Fullname"].ToString();
                        if (dt.Rows[j]["PayMethod"] != DBNull.Value)
                            info.PayMethod = dt.Rows[j]["PayMethod"].ToString();
                        if (dt.Rows[j]["Remark"] != DBNull.Value)
                            info.Remark = dt.Rows[j]["Remark"].ToString();
                        if (dt.Rows[j]["Email"] != DBNull.Value)
                            info.Email = dt.Rows[j]["Email"].ToString();
                        if (dt.Rows[j]["GameServerCode"] != DBNull.Value)
                            info.GameServerCode = (string)dt.Rows[j]["GameServerCode"];
                        if (dt.Rows[j]["CharacterName"] != DBNull.Value)
                            info.CharacterName = dt.Rows[j]["CharacterName"].ToString();
                        if (dt.Rows[j]["CreateIP"] != DBNull.Value)
                            info.CreateIP = dt.Rows[j]["CreateIP"].ToString();
                        if (dt.Rows[j]["SaleTotalValue"] != DBNull.Value)
                            info.SaleTotalValue = dt.Rows[j]["SaleTotalValue"] != DBNull.Value ? (decimal)dt.Rows[j]["SaleTotalValue"] : 0;
                        if (dt.Rows[j]["SaleTotalPrice"] != DBNull.Value)
                            info.SaleTotalPrice = dt.Rows[j]["SaleTotalPrice"] != DBNull.Value ? (decimal)dt.Rows[j]["SaleTotalPrice"] : 0;
                        if (dt.Rows[j]["GivenValue"] != DBNull.Value)
                            info.GivenValue = dt.Rows[j]["GivenValue"] != DBNull.Value ? (decimal)dt.Rows[j]["GivenValue"] : 0;
                        if (dt.Rows[j]["PhoneTwo"] != DBNull.Value) info.PhoneTwo = dt.Rows[j]["PhoneTwo"].ToString();
                        if (dt.Rows[j]["LockUserCode"] != DBNull.Value)
                            info.LockUserCode = dt.Rows[j]["LockUserCode"] != DBNull.Value ? dt.Rows[j]["LockUserCode"].ToString() : string.Empty;
                        if (dt.Rows[j]["LockUserName"] != DBNull.Value)
                            info.LockUserName = dt.Rows[j]["LockUserName"] != DBNull.Value ? dt.Rows[j]["LockUserName"].ToString() : string.Empty;
                        if (dt.Rows[j]["OrderType"] != DBNull.Value)
                            info.OrderType = (int)dt.Rows[j]["OrderType"];
                        if (dt.Rows[j]["CreateTime"] != DBNull.Value)
                            info.CreateTime = (DateTime)dt.Rows[j]["CreateTime"];
                        if (dt.Rows[j]["Status"] != DBNull.Value)
                            info.Status = (int)dt.Rows[j]["Status"];
                        if (dt.Rows[j]["CouponCode"] != DBNull.Value)
                            info.CouponCode = dt.Rows[j]["CouponCode"] != DBNull.Value ? dt.Rows[j]["CouponCode"].ToString() : string.Empty;
                        if (dt.Rows[j]["ExtendFlags"] != DBNull.Value)
                            info.ExtendFlags = (int)dt.Rows[j]["ExtendFlags"];
                        if (dt.Rows[j]["GuidManage"] != DBNull.Value)
                            info.GuidManage = (Guid)dt.Rows[j]["GuidManage"];
                        if (dt.Rows[j]["GuidPlayer"] != DBNull.Value)
                            info.GuidPlayer = (Guid)dt.Rows[j]["GuidPlayer"];
                        if (dt.Rows[j]["Handing"] != DBNull.Value)
                            info.Handing = (decimal)dt.Rows[j]["Handing"];
                        if (dt.Rows[j]["Price"] != DBNull.Value)
                            info.Price = (decimal)dt.Rows[j]["Price"];
                        if (dt.Rows[j]["PriceEmail"] != DBNull.Value)
                            info.PriceEmail = dt.Rows[j]["PriceEmail"].ToString();
                        if (dt.Rows[j]["PriceTime"] != DBNull.Value)
                            info.PriceTime = (DateTime)dt.Rows[j]["PriceTime"];

                        temp.Add(info);
                    }
                    // Staff with no rows are left out. Orders under a duplicate ManageName are
                    // merged into one list.
                    if (result.ContainsKey(mf.ManageName))
                        ((List<CRMOrderInfo>)result[mf.ManageName]).AddRange(temp);
                    else
                        result.Add(mf.ManageName, temp);
                }
            }
            // As with the other report, the result is an empty dictionary when no staff member
            // yields rows.
            return result;
        }


        /// <summary>
        /// 获取玩家旧订单
        /// </summary>
        /// <param name="playerguid"></param>
        /// <returns></returns>
        public static Dictionary<string, object> PlayerOldOrderGet(Guid playerguid)
        {
            if (playerguid == Guid.Empty)
            {
                return null;
            }
            Dictionary<string, object> dic = CRMOrderInfoManage.PlayerOlderOrderGet(playerguid);
            // An empty dictionary from the data layer is turned into null, so callers only need
            // one check.
            if (dic != null && dic.Count > 0)
            {
                return dic;
            }
            return null;
        }
        /// <summary>
        /// 订单分配
        /// </summary>
        /// <returns></returns>
        public static bool AllocationOrder(Dictionary<string,object> dic)
        {
            // Null or empty input returns false without reaching the data layer.
            if (dic == null || dic.Count == 0) return false;
            return CRMOrderInfoManage.AllocationOrder(dic);
        }


        /// <summary>
        /// 获取订单根据录单人
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public static IList<CRMOrderInfo> GetCRMUserOrder(string username)
        {
            // The username is passed on unchecked. Null comes back both when there is no table and
            // when it has no rows; otherwise rows are mapped and decrypted by ConvertToCrmOrder.
            DataTable dt = CRMOrderInfoManage.GetCRMUserOrder(username);
            if (dt == null || dt.Rows.Count == 0) return null;
            return ConvertToCrmOrder(dt);
        }
    }
}
