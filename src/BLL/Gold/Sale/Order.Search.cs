/*
 * Turns a GoldSaleOrderQuery into a Hashtable of filters keyed by ARule.SaleOrderInfo names. It
 * hands that table, with the paging values, to SaleOrderOperation.Value and copies each row of the
 * first returned table into a SaleOrderInfo. Search and SearchOrder2009 follow the same path but
 * differ in which filters they set, which data-layer methods they call and where Evaluation is
 * read from, and their out counts are filled by the data layer through ref parameters.
 * GetUnUsualSaleOrders rewrites an IP array in the caller's dictionary into a quoted,
 * parenthesised list before passing it on. GoldOrderUnUsualUpdate writes an order's code, site and
 * server back and mirrors the change to CRM, and Searchs copies GetList's paged data into a plain
 * list.
 */
using System.Data;
using System.Text.RegularExpressions;
using Arguments;
using Arguments.Returns;
using Entity;
using IBusiness.Gold.Sale;
using SQLServerImp;
using Model;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Collections;
using BLL.CRM;
using ARule = Model.ARule;

namespace BLL.Gold.Sale
{
    public partial class Order : IBusiness.RemotingObject, IOrder
    {
        /// <summary>
        /// Builds the filter table step by step, and each key is added at most once because
        /// Hashtable.Add throws on a duplicate key, so a new filter must use a key not already set.
        /// recordcount and count start at zero and are then set by whichever data-layer call runs.
        /// </summary>
        public static IList<SaleOrderInfo> Search(GoldSaleOrderQuery args, SysUser operater, out int recordcount, out int count)
        {
            recordcount = 0;
            count = 0;
            // A null query yields null rather than an empty list, so callers must handle both a
            // null and an empty result.
            if (args == null)
                return null;

            IList<SaleOrderInfo> orderList = new List<SaleOrderInfo>();
            // hs collects every filter; its values are strings, dates, flags or arrays depending
            // on the key, and the data layer reads them by key.
            Hashtable hs = new Hashtable();
            // String filters are added only when non-empty, so an empty string means no filter on
            // that field.
            if (!string.IsNullOrEmpty(args.CharName))
                hs.Add(ARule.SaleOrderInfo.CharacterName, args.CharName);
            if (!string.IsNullOrEmpty(args.FullName))
                hs.Add(ARule.SaleOrderInfo.Fullname, args.FullName);
            if (!string.IsNullOrEmpty(args.Email))
                hs.Add(ARule.SaleOrderInfo.Email, args.Email);

            // DateTime.MinValue marks an unset date throughout; only set dates become bounds.
            // EndTime is the upper creation bound, paired with StartTime under CreateTime further
            // down.
            if (args.EndTime != DateTime.MinValue)
                hs.Add(ARule.SaleOrderInfo.CreateTimeTo, args.EndTime);
            // Finish-time bounds apply when Finishorderto is unset or FindStartTime is earlier than it.
            // Otherwise both bounds are left out, even when set.
            if (args.Finishorderto == DateTime.MinValue || args.FindStartTime < args.Finishorderto)
            {
                // Example: with Finishorderto unset and Finishorderfrom set, the condition above
                // holds and only the lower finish bound is added.
                if (args.Finishorderfrom != DateTime.MinValue)
                    hs.Add(ARule.SaleOrderInfo.Finishorderfrom, args.Finishorderfrom);
                if (args.Finishorderto != DateTime.MinValue)
                    hs.Add(ARule.SaleOrderInfo.Finishorderto, args.Finishorderto);
            }
            if (args.Problemorderto != DateTime.MinValue)
                hs.Add(ARule.SaleOrderInfo.Problemorderto, args.Problemorderto);

            // These four flags are added on every call whatever their value, so the data layer
            // always receives them.
            hs.Add(ARule.SaleOrderInfo.IsOver, args.IsOver);
            hs.Add(ARule.SaleOrderInfo.IsProblem, args.IsProblem);
            hs.Add(ARule.SaleOrderInfo.IsTuiJian, args.IsTuiJian);
            hs.Add(ARule.SaleOrderInfo.IsHand, args.IsHand);
            // ADType is skipped when null or empty.
            if (args.ADType != null && args.ADType.Length > 0)
                hs.Add(ARule.SaleOrderInfo.ADType, args.ADType);
            // Under RunAtForm, server codes are turned into cached item IDs where they arrive as
            // an array; outside it, codes pass through unchanged.
            if (Common.RunAtForm)
            {
                // When an operator is given, the requested codes are narrowed by
                // UserGameServerFilter against the operator's GameAndServerList before they are
                // stored.
                if (args.GameServers != null)
                {
                    // Without an operator, a single code is added as a string.
                    if (args.GameServers.Length != 1 || operater != null)
                        hs.Add(ARule.SaleOrderInfo.GameServerCodeList, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
                    else
                        hs.Add(ARule.SaleOrderInfo.GameServerCodeList, args.GameServers[0]);
                }
                else
                    hs.Add(ARule.SaleOrderInfo.GameServerCodeList, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);

                // The as cast gives null when the stored value is a single string or null, so in
                // those cases the code key stays in place and no ID list is built.
                string[] gameServerCode = hs[ARule.SaleOrderInfo.GameServerCodeList] as string[];
                if (gameServerCode != null)
                {
                    // Each code is looked up in the GameServerInfo cache, and a code with no
                    // cached entry maps to -1. Example: codes A and B where only A is cached with
                    // ItemID 5 give the IDs 5 and -1.
                    int[] gameServerID = new int[gameServerCode.Length];
                    for (int iGS = 0; iGS < gameServerCode.Length; iGS++)
                    {
                        GameServerInfo gs1 = CacheManager.GameServerInfo.GetServer(gameServerCode[iGS]);
                        if (gs1 == null)
                            gameServerID[iGS] = -1;
                        else
                            gameServerID[iGS] = gs1.ItemID;
                    }
                    // The code list is replaced by the ID list, so only IDs reach the data layer
                    // for this filter.
                    hs.Remove(ARule.SaleOrderInfo.GameServerCodeList);
                    hs.Add(ARule.SaleOrderInfo.GameServerIDList, gameServerID);
                }
            }
            else
            {
                // Outside RunAtForm there is no operator filtering or ID lookup: two or more codes
                // go as an array, exactly one goes as a string, and a null or empty array adds
                // nothing.
                if (args.GameServers != null && args.GameServers.Length > 0)
                    if (args.GameServers.Length > 1)
                        hs.Add(ARule.SaleOrderInfo.GameServerCodeList, args.GameServers);
                    else
                        hs.Add(ARule.SaleOrderInfo.GameServerCodeList, args.GameServers[0]);
            }
            
            if (!string.IsNullOrEmpty(args.OrderCode))
            {
                // Only a value containing the 8-4-4-4-12 hyphenated shape of word characters is
                // parsed as a Guid and filtered by Guid; any other value is matched as an order
                // code.
                Regex regex = new Regex(@"\w{8}\-\w{4}\-\w{4}\-\w{4}\-\w{12}");
                if (regex.IsMatch(args.OrderCode))
                    hs.Add(ARule.SaleOrderInfo.Guid, new Guid(args.OrderCode));
                else
                    hs.Add(ARule.SaleOrderInfo.Code, args.OrderCode);
            }
            if (!string.IsNullOrEmpty(args.PriceId))
                hs.Add(ARule.SaleOrderInfo.GoldPriceID, args.PriceId);

            if (args.Problemorderfrom != DateTime.MinValue)
            {
                hs.Add(ARule.SaleOrderInfo.Problemorderfrom, args.Problemorderfrom);
            }


            
            // StartTime is stored under CreateTime, the lower creation bound.
            if (args.StartTime != DateTime.MinValue)
                hs.Add(ARule.SaleOrderInfo.CreateTime, args.StartTime);

            // Status, ListIp and Payment are added only when non-null and non-empty; Payment is
            // checked by Count because it is a collection, not an array.
            if (args.Status != null && args.Status.Length > 0)
                hs.Add(ARule.SaleOrderInfo.Status, args.Status);

            if (args.ListIp != null && args.ListIp.Length > 0)
                hs.Add(ARule.SaleOrderInfo.ListIp, args.ListIp);

            // BonusValue and ResendStatus are added unconditionally, so an unset value is still
            // passed to the data layer.
            hs.Add(ARule.SaleOrderInfo.BonusValue, args.BonusValues);


            hs.Add(ARule.SaleOrderInfo.ResendStatus, args.ResendStatus);



            if (!string.IsNullOrEmpty(args.IsVip))
                hs.Add(ARule.SaleOrderInfo.IsVip, args.IsVip);

            if (!string.IsNullOrEmpty(args.CouponCode))
                hs.Add(ARule.SaleOrderInfo.CouponCode, args.CouponCode);

            if (!string.IsNullOrEmpty(args.IP))
                hs.Add(ARule.SaleOrderInfo.CreateIP, args.IP);

            if (args.Payment != null && args.Payment.Count > 0)
                hs.Add(ARule.SaleOrderInfo.Payment, args.Payment);

            // A zero ExtendFlags means no flag filter; MaxValue and MinValue likewise count only
            // when positive.
            if (args.ExtendFlags != 0)
                hs.Add(ARule.SaleOrderInfo.ExtendFlags, args.ExtendFlags);


            if (args.MaxValue > 0)
                hs.Add(ARule.SaleOrderInfo.MaxValue, args.MaxValue);
            if (args.MinValue > 0)
                hs.Add(ARule.SaleOrderInfo.MinValue, args.MinValue);

            // Under RunAtForm the site list is always added. It is filtered by the operator's
            // WebSiteMarkList when there is an operator and may be null without one. Elsewhere
            // only a non-empty list is added.
            if (Common.RunAtForm)
                hs.Add(ARule.SaleOrderInfo.WebSiteMarkList, operater != null ? Common.UserWebSiteFilter(args.WebSties, operater.WebSiteMarkList).ToArray() : args.WebSties);
            else
            {
                if (args.WebSties != null && args.WebSties.Length > 0)
                    hs.Add(ARule.SaleOrderInfo.WebSiteMarkList, args.WebSties);
            }


            // PromotionType 0 means no promotion filter.
            if (args.PromotionType != 0)
                hs.Add(ARule.SaleOrderInfo.PromotionType, args.PromotionType);

            // IsShowPayPrice is only ever sent as true; false leaves the key out.
            if (args.IsShowPayPrice)
                hs.Add(ARule.SaleOrderInfo.IsShowPayPrice, true);


            DataSet ds;
            // Emailisexactitude picks the Select method over the Search method. When
            // Couponcodeisexactitude is false, an extra false argument is passed; when it is true,
            // the shorter call is used. The operater == null argument is true exactly when no
            // operator is given.
            if (!args.Emailisexactitude)
            {
                if (!args.Couponcodeisexactitude)
                    ds = SaleOrderOperation.Value.SearchSaleOrderInfoList(hs, ref recordcount, ref count, args.PageSize, args.PageIndex, operater == null, false);
                else
                    ds = SaleOrderOperation.Value.SearchSaleOrderInfoList(hs, ref recordcount, ref count, args.PageSize, args.PageIndex, operater == null);
            }
            else
            {
                if (!args.Couponcodeisexactitude)
                    ds = SaleOrderOperation.Value.SelectSaleOrderInfoList(hs, ref recordcount, ref count, args.PageSize, args.PageIndex, operater == null, false);
                else
                    ds = SaleOrderOperation.Value.SelectSaleOrderInfoList(hs, ref recordcount, ref count, args.PageSize, args.PageIndex, operater == null);
            }
            
            // Only the first table is read; a null DataSet or one with no tables returns the empty
            // list.
            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable orderTable = ds.Tables[0];

                // Each row becomes one SaleOrderInfo, and DBNull columns fall back to an empty
                // string, 0, DateTime.MinValue or Guid.Empty. The direct casts to int, DateTime
                // and Guid need the column to hold exactly that type, while decimals go through
                // ToString and Convert.ToDecimal.
                for (int i = 0; i < orderTable.Rows.Count; i++)
                {
                    string gameCode = orderTable.Rows[i]["GameServerCode"] != DBNull.Value ? orderTable.Rows[i]["GameServerCode"].ToString() : "";
                    SaleOrderInfo order = new SaleOrderInfo();
                    order.BonusValue = orderTable.Rows[i]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["BonusValue"].ToString()) : 0;
                    order.BrowserLanguage = orderTable.Rows[i]["BrowserLanguage"] != DBNull.Value ? orderTable.Rows[i]["BrowserLanguage"].ToString() : "";
                    order.CharacterName = orderTable.Rows[i]["CharacterName"] != DBNull.Value ? orderTable.Rows[i]["CharacterName"].ToString() : "";
                    order.Code = orderTable.Rows[i]["Code"] != DBNull.Value ? orderTable.Rows[i]["Code"].ToString() : "";
                    order.Comments = orderTable.Rows[i]["Comments"] != DBNull.Value ? orderTable.Rows[i]["Comments"].ToString() : "";
                    order.CreateIP = orderTable.Rows[i]["CreateIP"] != DBNull.Value ? orderTable.Rows[i]["CreateIP"].ToString() : "";
                    order.CreateTime = orderTable.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)orderTable.Rows[i]["CreateTime"] : DateTime.MinValue;
                    order.Email = orderTable.Rows[i]["Email"] != DBNull.Value ? orderTable.Rows[i]["Email"].ToString() : "";
                    order.FromUrl = orderTable.Rows[i]["FromUrl"] != DBNull.Value ? orderTable.Rows[i]["FromUrl"].ToString() : "";
                    order.Fullname = orderTable.Rows[i]["Fullname"] != DBNull.Value ? orderTable.Rows[i]["Fullname"].ToString() : "";
                    order.GameServerCode = gameCode;
                    order.GivenValue = orderTable.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["GivenValue"].ToString()) : 0;
                    order.Guid = orderTable.Rows[i]["Guid"] != DBNull.Value ? (Guid)orderTable.Rows[i]["Guid"] : Guid.Empty;
                    order.LockStatus = orderTable.Rows[i]["LockStatus"] != DBNull.Value ? (int)orderTable.Rows[i]["LockStatus"] : 0;
                    order.LockUserCode = orderTable.Rows[i]["LockUserCode"] != DBNull.Value ? orderTable.Rows[i]["LockUserCode"].ToString() : "";
                    order.LockUserName = orderTable.Rows[i]["LockUserName"] != DBNull.Value ? orderTable.Rows[i]["LockUserName"].ToString() : "";
                    order.OrderCheckStatus = orderTable.Rows[i]["OrderCheckStatus"] != DBNull.Value ? (int)orderTable.Rows[i]["OrderCheckStatus"] : 0;
                    order.OrderRate = orderTable.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["OrderRate"].ToString()) : 0;
                    order.OrderRateName = orderTable.Rows[i]["OrderRateName"] != DBNull.Value ? orderTable.Rows[i]["OrderRateName"].ToString() : "";
                    order.OrderType = orderTable.Rows[i]["OrderType"] != DBNull.Value ? (int)orderTable.Rows[i]["OrderType"] : 0;
                    order.PayMethod = orderTable.Rows[i]["PayMethod"] != DBNull.Value ? orderTable.Rows[i]["PayMethod"].ToString() : "";
                    order.PhoneOne = orderTable.Rows[i]["PhoneOne"] != DBNull.Value ? orderTable.Rows[i]["PhoneOne"].ToString() : "";
                    order.PhoneTwo = orderTable.Rows[i]["PhoneTwo"] != DBNull.Value ? orderTable.Rows[i]["PhoneTwo"].ToString() : "";
                    order.ResendNumber = orderTable.Rows[i]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["ResendNumber"].ToString()) : 0;
                    order.ResendGivenValue = orderTable.Rows[i]["ResendGivenValue"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["ResendGivenValue"].ToString()) : 0;
                    order.ResendStatus = orderTable.Rows[i]["ResendStatus"] != DBNull.Value ? (int)orderTable.Rows[i]["ResendStatus"] : 0;
                    order.SaleTotalPrice = orderTable.Rows[i]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["SaleTotalPrice"].ToString()) : 0;
                    order.SaleTotalValue = orderTable.Rows[i]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["SaleTotalValue"].ToString()) : 0;
                    order.Status = orderTable.Rows[i]["Status"] != DBNull.Value ? (int)orderTable.Rows[i]["Status"] : 0;
                    order.WebSiteMark = orderTable.Rows[i]["WebSiteMark"] != DBNull.Value ? orderTable.Rows[i]["WebSiteMark"].ToString() : "";
                    order.PromotionType = orderTable.Rows[i]["PromotionType"] != DBNull.Value ? (int)orderTable.Rows[i]["PromotionType"] : 0;
                    // PromotionGuid is parsed from the text of the value, unlike Guid above, which
                    // is cast directly.
                    order.PromotionGuid = orderTable.Rows[i]["PromotionGuid"] != DBNull.Value ? new Guid(orderTable.Rows[i]["PromotionGuid"].ToString()) : Guid.Empty;
                    order.LocalPriceTime = orderTable.Rows[i]["LocalPriceTime"] != DBNull.Value ? (DateTime)orderTable.Rows[i]["LocalPriceTime"] : DateTime.MinValue;
                    order.TranStates = orderTable.Rows[i]["TranStates"] != DBNull.Value ? (int)orderTable.Rows[i]["TranStates"] : 0;
                    //新增sql字段
                    order.ExtendFlags = int.Parse("0" + orderTable.Rows[i]["ExtendFlags"]);
                    // The ExtendFlags line above prefixes "0" so that a DBNull value, whose text
                    // is empty, parses to 0, while a value of 12 becomes "012" and parses to 12.
                    // These string columns use + "" the same way, so DBNull gives an empty string.
                    order.ExtendStatus = orderTable.Rows[i]["ExtendStatus"] + "";
                    order.OnlineInfo = orderTable.Rows[i]["OnlineInfo"] + "";
                    order.IntroducerEmail = orderTable.Rows[i]["IntroducerEmail"] + "";
                    order.RelationShip = orderTable.Rows[i]["RelationShip"] + "";
                    // payprice is read only when the result has that column, and its text is
                    // stored in Evaluation.
                    if (orderTable.Columns.Contains("payprice"))
                        order.Evaluation = orderTable.Rows[i]["payprice"] + "";
                    orderList.Add(order);
                }
                // All values have been copied into the SaleOrderInfo objects by now, so the table
                // and the DataSet are disposed before returning.
                orderTable.Dispose();
                ds.Dispose();
                return orderList;
            }
            else
                return orderList;
        }

        /// <summary>
        /// 增加关于2009现卡订单的处理，目前使用金币查询逻辑
        /// </summary>
        public static IList<SaleOrderInfo> SearchOrder2009(GoldSaleOrderQuery args, SysUser operater, out int recordcount, out int count)
        {
            // Same flow as Search but sends the query to the BF2009 data-layer methods.
            // Finishorderfrom and Finishorderto are each added whenever set, with no check against
            // FindStartTime, and IsHand, ADType, MaxValue, MinValue and IsShowPayPrice are never
            // sent. Evaluation is read unconditionally from an Evaluation column.
            recordcount = 0;
            count = 0;
            if (args == null)
                return null;

            IList<SaleOrderInfo> orderList = new List<SaleOrderInfo>();
            Hashtable hs = new Hashtable();
            if (!string.IsNullOrEmpty(args.CharName))
                hs.Add(ARule.SaleOrderInfo.CharacterName, args.CharName);
            if (!string.IsNullOrEmpty(args.FullName))
                hs.Add(ARule.SaleOrderInfo.Fullname, args.FullName);
            if (!string.IsNullOrEmpty(args.Email))
                hs.Add(ARule.SaleOrderInfo.Email, args.Email);

            if (args.EndTime != DateTime.MinValue)
                hs.Add(ARule.SaleOrderInfo.CreateTimeTo, args.EndTime);
            // Unlike Search, the upper finish bound here depends only on itself being set.
            if (args.Finishorderto != DateTime.MinValue)
                hs.Add(ARule.SaleOrderInfo.Finishorderto, args.Finishorderto);
            if (args.Problemorderto != DateTime.MinValue)
                hs.Add(ARule.SaleOrderInfo.Problemorderto, args.Problemorderto);

            // Only three flags are sent here; IsHand is not.
            hs.Add(ARule.SaleOrderInfo.IsOver, args.IsOver);
            hs.Add(ARule.SaleOrderInfo.IsProblem, args.IsProblem);
            hs.Add(ARule.SaleOrderInfo.IsTuiJian, args.IsTuiJian);
            if (Common.RunAtForm)
            {
                // Same rule as in Search: one code without an operator stays a string.
                if (args.GameServers != null)
                {
                    if (args.GameServers.Length != 1 || operater != null)
                        hs.Add(ARule.SaleOrderInfo.GameServerCodeList, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
                    else
                        hs.Add(ARule.SaleOrderInfo.GameServerCodeList, args.GameServers[0]);
                }
                else
                    hs.Add(ARule.SaleOrderInfo.GameServerCodeList, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);

                // As in Search, a single code without an operator stays a string and skips the
                // lookup, while any array is converted to cached item IDs with -1 for unknown
                // codes.
                string[] gameServerCode = hs[ARule.SaleOrderInfo.GameServerCodeList] as string[];
                if (gameServerCode != null)
                {
                    int[] gameServerID = new int[gameServerCode.Length];
                    for (int iGS = 0; iGS < gameServerCode.Length; iGS++)
                    {
                        GameServerInfo gs1 = CacheManager.GameServerInfo.GetServer(gameServerCode[iGS]);
                        if (gs1 == null)
                            gameServerID[iGS] = -1;
                        else
                            gameServerID[iGS] = gs1.ItemID;
                    }
                    hs.Remove(ARule.SaleOrderInfo.GameServerCodeList);
                    hs.Add(ARule.SaleOrderInfo.GameServerIDList, gameServerID);
                }
            }
            else
            {
                // Outside RunAtForm, codes pass through unchanged, as in Search.
                if (args.GameServers != null && args.GameServers.Length > 0)
                    if (args.GameServers.Length > 1)
                        hs.Add(ARule.SaleOrderInfo.GameServerCodeList, args.GameServers);
                    else
                        hs.Add(ARule.SaleOrderInfo.GameServerCodeList, args.GameServers[0]);
            }
            if (!string.IsNullOrEmpty(args.OrderCode))
            {
                // Guid-shaped values filter by Guid and others by order code, as in Search.
                Regex regex = new Regex(@"\w{8}\-\w{4}\-\w{4}\-\w{4}\-\w{12}");
                if (regex.IsMatch(args.OrderCode))
                    hs.Add(ARule.SaleOrderInfo.Guid, new Guid(args.OrderCode));
                else
                    hs.Add(ARule.SaleOrderInfo.Code, args.OrderCode);
            }
            if (!string.IsNullOrEmpty(args.PriceId))
                hs.Add(ARule.SaleOrderInfo.GoldPriceID, args.PriceId);

            // Here the lower finish bound is added on its own whenever set.
            if (args.Finishorderfrom != DateTime.MinValue)
                hs.Add(ARule.SaleOrderInfo.Finishorderfrom, args.Finishorderfrom);

            if (args.Problemorderfrom != DateTime.MinValue)
                hs.Add(ARule.SaleOrderInfo.Problemorderfrom, args.Problemorderfrom);
            if (args.StartTime != DateTime.MinValue)
                hs.Add(ARule.SaleOrderInfo.CreateTime, args.StartTime);

            if (args.Status != null && args.Status.Length > 0)
                hs.Add(ARule.SaleOrderInfo.Status, args.Status);

            if (args.ListIp != null && args.ListIp.Length > 0)
                hs.Add(ARule.SaleOrderInfo.ListIp, args.ListIp);

            hs.Add(ARule.SaleOrderInfo.BonusValue, args.BonusValues);


            hs.Add(ARule.SaleOrderInfo.ResendStatus, args.ResendStatus);



            if (!string.IsNullOrEmpty(args.IsVip))
                hs.Add(ARule.SaleOrderInfo.IsVip, args.IsVip);

            if (!string.IsNullOrEmpty(args.CouponCode))
                hs.Add(ARule.SaleOrderInfo.CouponCode, args.CouponCode);

            if (!string.IsNullOrEmpty(args.IP))
                hs.Add(ARule.SaleOrderInfo.CreateIP, args.IP);

            if (args.Payment != null && args.Payment.Count > 0)
                hs.Add(ARule.SaleOrderInfo.Payment, args.Payment);

            if (args.ExtendFlags != 0)
                hs.Add(ARule.SaleOrderInfo.ExtendFlags, args.ExtendFlags);


            // Site filtering follows the same rule as in Search.
            if (Common.RunAtForm)
                hs.Add(ARule.SaleOrderInfo.WebSiteMarkList, operater != null ? Common.UserWebSiteFilter(args.WebSties, operater.WebSiteMarkList).ToArray() : args.WebSties);
            else
            {
                if (args.WebSties != null && args.WebSties.Length > 0)
                    hs.Add(ARule.SaleOrderInfo.WebSiteMarkList, args.WebSties);
            }


            if (args.PromotionType != 0)
                hs.Add(ARule.SaleOrderInfo.PromotionType, args.PromotionType);


            DataSet ds;
            // The same Select-or-Search and coupon-code choice as in Search, made against the
            // BF2009 methods.
            if (!args.Emailisexactitude)
            {
                if (!args.Couponcodeisexactitude)
                    ds = SaleOrderOperation.Value.SearchBF2009SaleOrderInfoList(hs, ref recordcount, ref count, args.PageSize, args.PageIndex, operater == null, false);
                else
                    ds = SaleOrderOperation.Value.SearchBF2009SaleOrderInfoList(hs, ref recordcount, ref count, args.PageSize, args.PageIndex, operater == null);
            }
            else
            {
                if (!args.Couponcodeisexactitude)
                    ds = SaleOrderOperation.Value.SelectBF2009SaleOrderInfoList(hs, ref recordcount, ref count, args.PageSize, args.PageIndex, operater == null, false);
                else
                    ds = SaleOrderOperation.Value.SelectBF2009SaleOrderInfoList(hs, ref recordcount, ref count, args.PageSize, args.PageIndex, operater == null);
            }
            // Row mapping matches Search except for Evaluation below.
            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable orderTable = ds.Tables[0];

                for (int i = 0; i < orderTable.Rows.Count; i++)
                {
                    string gameCode = orderTable.Rows[i]["GameServerCode"] != DBNull.Value ? orderTable.Rows[i]["GameServerCode"].ToString() : "";
                    SaleOrderInfo order = new SaleOrderInfo();
                    order.BonusValue = orderTable.Rows[i]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["BonusValue"].ToString()) : 0;
                    order.BrowserLanguage = orderTable.Rows[i]["BrowserLanguage"] != DBNull.Value ? orderTable.Rows[i]["BrowserLanguage"].ToString() : "";
                    order.CharacterName = orderTable.Rows[i]["CharacterName"] != DBNull.Value ? orderTable.Rows[i]["CharacterName"].ToString() : "";
                    order.Code = orderTable.Rows[i]["Code"] != DBNull.Value ? orderTable.Rows[i]["Code"].ToString() : "";
                    order.Comments = orderTable.Rows[i]["Comments"] != DBNull.Value ? orderTable.Rows[i]["Comments"].ToString() : "";
                    order.CreateIP = orderTable.Rows[i]["CreateIP"] != DBNull.Value ? orderTable.Rows[i]["CreateIP"].ToString() : "";
                    order.CreateTime = orderTable.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)orderTable.Rows[i]["CreateTime"] : DateTime.MinValue;
                    order.Email = orderTable.Rows[i]["Email"] != DBNull.Value ? orderTable.Rows[i]["Email"].ToString() : "";
                    order.FromUrl = orderTable.Rows[i]["FromUrl"] != DBNull.Value ? orderTable.Rows[i]["FromUrl"].ToString() : "";
                    order.Fullname = orderTable.Rows[i]["Fullname"] != DBNull.Value ? orderTable.Rows[i]["Fullname"].ToString() : "";
                    order.GameServerCode = gameCode;
                    order.GivenValue = orderTable.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["GivenValue"].ToString()) : 0;
                    order.Guid = orderTable.Rows[i]["Guid"] != DBNull.Value ? (Guid)orderTable.Rows[i]["Guid"] : Guid.Empty;
                    order.LockStatus = orderTable.Rows[i]["LockStatus"] != DBNull.Value ? (int)orderTable.Rows[i]["LockStatus"] : 0;
                    order.LockUserCode = orderTable.Rows[i]["LockUserCode"] != DBNull.Value ? orderTable.Rows[i]["LockUserCode"].ToString() : "";
                    order.LockUserName = orderTable.Rows[i]["LockUserName"] != DBNull.Value ? orderTable.Rows[i]["LockUserName"].ToString() : "";
                    order.OrderCheckStatus = orderTable.Rows[i]["OrderCheckStatus"] != DBNull.Value ? (int)orderTable.Rows[i]["OrderCheckStatus"] : 0;
                    order.OrderRate = orderTable.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["OrderRate"].ToString()) : 0;
                    order.OrderRateName = orderTable.Rows[i]["OrderRateName"] != DBNull.Value ? orderTable.Rows[i]["OrderRateName"].ToString() : "";
                    order.OrderType = orderTable.Rows[i]["OrderType"] != DBNull.Value ? (int)orderTable.Rows[i]["OrderType"] : 0;
                    order.PayMethod = orderTable.Rows[i]["PayMethod"] != DBNull.Value ? orderTable.Rows[i]["PayMethod"].ToString() : "";
                    order.PhoneOne = orderTable.Rows[i]["PhoneOne"] != DBNull.Value ? orderTable.Rows[i]["PhoneOne"].ToString() : "";
                    order.PhoneTwo = orderTable.Rows[i]["PhoneTwo"] != DBNull.Value ? orderTable.Rows[i]["PhoneTwo"].ToString() : "";
                    order.ResendNumber = orderTable.Rows[i]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["ResendNumber"].ToString()) : 0;
                    order.ResendGivenValue = orderTable.Rows[i]["ResendGivenValue"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["ResendGivenValue"].ToString()) : 0;
                    order.ResendStatus = orderTable.Rows[i]["ResendStatus"] != DBNull.Value ? (int)orderTable.Rows[i]["ResendStatus"] : 0;
                    order.SaleTotalPrice = orderTable.Rows[i]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["SaleTotalPrice"].ToString()) : 0;
                    order.SaleTotalValue = orderTable.Rows[i]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(orderTable.Rows[i]["SaleTotalValue"].ToString()) : 0;
                    order.Status = orderTable.Rows[i]["Status"] != DBNull.Value ? (int)orderTable.Rows[i]["Status"] : 0;
                    order.WebSiteMark = orderTable.Rows[i]["WebSiteMark"] != DBNull.Value ? orderTable.Rows[i]["WebSiteMark"].ToString() : "";
                    order.PromotionType = orderTable.Rows[i]["PromotionType"] != DBNull.Value ? (int)orderTable.Rows[i]["PromotionType"] : 0;
                    order.PromotionGuid = orderTable.Rows[i]["PromotionGuid"] != DBNull.Value ? new Guid(orderTable.Rows[i]["PromotionGuid"].ToString()) : Guid.Empty;
                    order.LocalPriceTime = orderTable.Rows[i]["LocalPriceTime"] != DBNull.Value ? (DateTime)orderTable.Rows[i]["LocalPriceTime"] : DateTime.MinValue;
                    order.TranStates = orderTable.Rows[i]["TranStates"] != DBNull.Value ? (int)orderTable.Rows[i]["TranStates"] : 0;
                    //新增sql字段
                    order.ExtendFlags = int.Parse("0" + orderTable.Rows[i]["ExtendFlags"]);
                    order.ExtendStatus = orderTable.Rows[i]["ExtendStatus"] + "";
                    order.OnlineInfo = orderTable.Rows[i]["OnlineInfo"] + "";
                    order.IntroducerEmail = orderTable.Rows[i]["IntroducerEmail"] + "";
                    order.RelationShip = orderTable.Rows[i]["RelationShip"] + "";
                    // Evaluation is read from its own column with no existence check, so the
                    // BF2009 result must contain it; DBNull gives an empty string.
                    order.Evaluation = orderTable.Rows[i]["Evaluation"] + "";
                    orderList.Add(order);
                }
                orderTable.Dispose();
                ds.Dispose();
                return orderList;
            }
            else
                return orderList;

        }


        /// <summary>
        /// Rewrites the IP entry of the caller's dictionary in place, then passes the whole
        /// dictionary to the data layer, which returns the list. Other keys pass through untouched,
        /// and without an IP key the dictionary is not changed.
        /// </summary>
        public static List<SaleOrderInfo> GetUnUsualSaleOrders(Dictionary<string, object> condition)
        {
            if (condition.ContainsKey("IP"))
            {
                // The IP value must be a string array or null for this cast.
                string[] ips = (string[])condition["IP"];

                if (ips != null && ips.Length > 0)
                {

                    string ipsCondition = "(";
                    foreach (string ip in ips)
                    {
                        ipsCondition = ipsCondition + "'" + (ip + "").Replace("'", "''") + "',";
                    }

                    // Drops the trailing comma left by the loop; the array is non-empty here, so
                    // there is always one to remove.
                    ipsCondition = ipsCondition.Substring(0, ipsCondition.Length - 1);

                    ipsCondition += ")";

                    condition["IP"] = ipsCondition;
                }
                else
                {
                    // A null or empty array sets the IP value to null rather than removing the
                    // key.
                    condition["IP"] = null;
                }
            }
            return SaleOrderOperation.Value.GetUnUsualSaleOrders(condition);
        }

        /// <summary>
        /// 更新订单
        /// </summary>
        public static bool GoldOrderUnUsualUpdate(SaleOrderInfo order)
        {
            // Only code, site mark, server code and server ID go into the update table, and the
            // row to update is chosen by order.Guid.
            Hashtable hs = new Hashtable();
            hs.Add(ARule.SaleOrderInfo.Code, order.Code);
            hs.Add(ARule.SaleOrderInfo.WebSiteMarkList, order.WebSiteMark);
            hs.Add(ARule.SaleOrderInfo.GameServerCodeList, order.GameServerCode);
            hs.Add(ARule.SaleOrderInfo.GameServerIDList, order.GameServerID);
            bool flag = SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, order.Guid);
            // The CRM copy is sent only after a successful update and only when RunAtCrm is set.
            // It carries code, site mark, server code and Guid, but not the server ID.
            if (flag == true && Common.RunAtCrm)
            {
                CRMOrderInfo crmOrder = new CRMOrderInfo();
                crmOrder.Code = order.Code;
                crmOrder.WebSiteMark = order.WebSiteMark;
                crmOrder.GameServerCode = order.GameServerCode;
                crmOrder.Guid = order.Guid;
                CRM.CRMOrderCall.OrderUpdate(crmOrder);
            }

            // The result is the database update's outcome; the CRM call does not change it.
            return flag;
        }


        /// <summary>
        /// Instance wrapper that runs GetList with the same query and operator and copies its Data
        /// array into a List; the paging counts are not returned.
        /// </summary>
        public IList<SaleOrderInfo> Searchs(GoldSaleOrderQuery args,SysUser operater)
        {
            PagedQueryArgs<SaleOrderInfo[]> orderinfo = GetList(args, operater);
            List<SaleOrderInfo> orderList = new List<SaleOrderInfo>();
            // A null or empty Data array gives an empty list, never null.
            if (orderinfo.Data != null && orderinfo.Data.Length != 0)
            {
                for (int i = 0; i < orderinfo.Data.Length; i++)
                {
                    orderList.Add(orderinfo.Data[i]);
                }
                return orderList;
            }
            return orderList;
        }
    }
}
