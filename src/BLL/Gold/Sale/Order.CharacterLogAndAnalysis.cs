/*
 * Business-layer queries and payment handling for gold sale orders. Most query methods check their
 * condition dictionary and hand it to the SQL Server or analysis data layer, and two of them turn
 * the returned DataTable rows into CharacterLog objects. RSOrderStatusUpdate writes a new status
 * and then keeps the order log, the sending and problem caches and the CRM copy in step with it.
 * PaymentGCSet records a payment and, for a status code of 525 or of at least 800, moves a
 * still-unchecked gold order (or, if none qualifies, an EPIC order) out of the awaiting-payment
 * state. Its result comes from one of the two CreateGCNotifyXML overloads, which build an order
 * XML document keyed by GCOrderID, with CheckSiteId turning the site mark into a numeric site id.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Model;
using Entity;
using BLL.CRM;
using BLL.EP;
using PickGold.Database;
using BLL.Cache;

namespace BLL.Gold.Sale
{
    public partial class Order : IBusiness.RemotingObject, IBusiness.Gold.Sale.IOrder
    {
        /// <summary>
        /// 525付款待确认（订单挂起）状态
        /// </summary>
        private const int PaymentPendingStatus = -5;

        /// <summary>
        /// EPIC订单525付款待确认（订单挂起）状态
        /// </summary>
        private const int EpicPaymentPendingStatus = 7;

        #region 查询金币销售订单CharacterLog信息
        /// <summary>
        /// 查询金币销售订单CharacterLog信息
        /// </summary>
        /// <param name="args">参数对象</param>
        /// <returns>返回查询结果</returns>
        public static GoldSaleCharacterLogEntity GoldSaleCharacterLogSearch(Arguments.GoldSaleCharacterLogQuery args)
        {
            // A null query gives null, the same result as a search that finds no rows.
            if (args == null)
                return null;
            int count = 0;
            // count comes back through the out parameter and is passed on unchanged as PageSum.
            // Only the rows in dt go into LogList.
            DataTable dt = SQLServerImp.SaleOrderOperation.Value.GoldCharacterLogSearch(args, out count);
            if (dt == null || dt.Rows.Count == 0)
                return null;
            IList<CharacterLog> list = new List<CharacterLog>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CharacterLog info = new CharacterLog();
                // Each column is read with a DBNull check. Null Guid columns become Guid.Empty,
                // null text becomes an empty string, and a null CreateTime becomes the fixed
                // year-1990 DateTime built here, so callers see these defaults instead of nulls.
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.OperateUserCode = dt.Rows[i]["OperateUserCode"] != DBNull.Value ? dt.Rows[i]["OperateUserCode"].ToString() : string.Empty;
                info.OperateUserName = dt.Rows[i]["OperateUserName"] != DBNull.Value ? dt.Rows[i]["OperateUserName"].ToString() : string.Empty;
                info.OrderCode = dt.Rows[i]["OrderCode"] != DBNull.Value ? dt.Rows[i]["OrderCode"].ToString() : string.Empty;
                info.OrderGuid = dt.Rows[i]["OrderGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["OrderGuid"] : Guid.Empty;
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : new DateTime(1990, 1, 1);
                info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : string.Empty;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                list.Add(info);
            }
            if (list.Count == 0)
                return null;
            GoldSaleCharacterLogEntity entity = new GoldSaleCharacterLogEntity();
            entity.LogList = list;
            entity.PageSum = count;
            return entity;
        }
        #endregion

        #region 根据条件查询金币销售订单Charactger分析
        /// <summary>
        /// Passes the dictionary straight through with no checks. Null or empty conditions are left
        /// for the data layer to deal with.
        /// </summary>
        public static DataTable GoldSaleCharacterLogAnalyse(Dictionary<string, object> dic)
        {
            return SQLServerImp.SaleOrderOperation.Value.GoldCharacterLogAnalyse(dic);
        }
        #endregion

        #region 根据用户查询Charactger【内部人员专用】
        /// <summary>
        /// Uses the same row mapping and null defaults as GoldSaleCharacterLogSearch, but there is
        /// no paging count. The list is returned bare, and null comes back when the query yields no
        /// rows.
        /// </summary>
        public static IList<CharacterLog> GoldSaleCharacterLogSearchByUser(Dictionary<string, object> dic)
        {
            DataTable dt = SQLServerImp.SaleOrderOperation.Value.GoldCharacterLogSearchByUser(dic);
            if (dt == null || dt.Rows.Count == 0)
                return null;
            IList<CharacterLog> list = new List<CharacterLog>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CharacterLog info = new CharacterLog();
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.OperateUserCode = dt.Rows[i]["OperateUserCode"] != DBNull.Value ? dt.Rows[i]["OperateUserCode"].ToString() : string.Empty;
                info.OperateUserName = dt.Rows[i]["OperateUserName"] != DBNull.Value ? dt.Rows[i]["OperateUserName"].ToString() : string.Empty;
                info.OrderCode = dt.Rows[i]["OrderCode"] != DBNull.Value ? dt.Rows[i]["OrderCode"].ToString() : string.Empty;
                info.OrderGuid = dt.Rows[i]["OrderGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["OrderGuid"] : Guid.Empty;
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : new DateTime(1990, 1, 1);
                info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : string.Empty;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                list.Add(info);
            }
            return list;
        
        }
        #endregion

        #region 查询销售订单信息
        public static DataTable SearchSaleOrderLog(Dictionary<string, object> dic)
        {
            // Null or empty conditions return null without reaching the database.
            if (dic == null || dic.Count == 0)
                return null;
            return SQLServerImp.SaleOrderOperation.Value.SearchOrderLog(dic);
        }
        #endregion

        #region 老玩家销售订单相关统计
        public static Dictionary<string, object> OldPlayerOderAnalyse(Dictionary<string, object> dic)
        {
            // Only null is rejected here. An empty dictionary still goes to the data layer, unlike
            // SearchSaleOrderLog and GoldOrderHadleAnalyse, which reject empty ones too.
            if (dic == null)
                return null;
            return SQLServerImp.SaleOrderOperation.Value.OldPlayerOrderAnalyse(dic);
        }
        #endregion

        #region 按天、按照来源网站，统计已经发货的金币销售订单。
        /// <summary>
        /// 按天、按照来源网站，统计已经发货的金币销售订单。
        /// </summary>
        /// <param name="dicquery">查询条件字典</param>
        /// <returns>返回统计结果</returns>
        public static Dictionary<string, IList<GoldSaleOrderAnalyseEntity>> SaleGoldOrderDataAnalyse(Dictionary<string, object> dicquery)
        {
            // dicquery goes to the analysis layer first, and only afterwards is its WebSite entry
            // read. That entry must be a string[]; a missing key or another type throws at the
            // cast below.
            DataTable dt = DAL.Saleanalyse.SaleGoldOrderDataAnalyse(dicquery);
            if (dt == null || dt.Rows.Count == 0)
                return null;
            Dictionary<string, IList<GoldSaleOrderAnalyseEntity>> dic = new Dictionary<string, IList<GoldSaleOrderAnalyseEntity>>();
            // One empty list is created for each requested site, so a site with no matching rows
            // still appears with an empty list. A repeated site name makes Dictionary.Add throw
            // ArgumentException.
            string[] website = (string[])dicquery["WebSite"];
            for (int i = 0; i < website.Length; i++)
            {
                IList<GoldSaleOrderAnalyseEntity> list = new List<GoldSaleOrderAnalyseEntity>();
                dic.Add(website[i], list);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string websitemark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                // createtime goes through ToString and DateTime.Parse rather than a direct cast,
                // so both date and date-text column values are accepted and parsed with the
                // current culture. A null becomes DateTime.MinValue.
                DateTime CreateTime = dt.Rows[i]["createtime"] != DBNull.Value ? DateTime.Parse(dt.Rows[i]["createtime"].ToString()) : DateTime.MinValue;
                // Both sums are cast directly to decimal, so these columns must hold decimal
                // values; a null sum counts as 0. SaleTotalPrice goes into PrvPrice and
                // SaleTotalValue into PrvValue.
                decimal saletotalvalue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalValue"] : 0;
                decimal saletotalprice = dt.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalPrice"] : 0;
                GoldSaleOrderAnalyseEntity info = new GoldSaleOrderAnalyseEntity();
                info.CreateTime = CreateTime;
                info.PrvPrice = saletotalprice;
                info.PrvValue = saletotalvalue;
                info.WebSiteMark = websitemark;
                // Each row is filed under the key equal to its WebSiteMark, compared
                // case-sensitively. A row whose mark was not requested, including an empty mark
                // from a null column, is left out of the result.
                foreach (string key in dic.Keys)
                {
                    if (info.WebSiteMark == key)
                    {
                        IList<GoldSaleOrderAnalyseEntity> list = dic[key];
                        list.Add(info);
                        dic[key] = list;
                        break;
                    }
                }
            }
            return dic;
        }
        #endregion

        #region 统计销售订单转化率
        /// <summary>
        /// Pass-through to the analysis layer with no checks on dic.
        /// </summary>
        public static Dictionary<string, object> GoldCustomerRatesAndStatistics(Dictionary<string, object> dic)
        {
            return DAL.Saleanalyse.SaleGoldCustomerRatesAndStatistics(dic);
        }
        #endregion

        #region 订单处理分析
        /// <summary>
        /// 订单处理分析
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static DataTable GoldOrderHadleAnalyse(Dictionary<string, object> dic)
        {
            // Null or empty conditions return null without querying.
            if (dic == null || dic.Count == 0)
                return null;
            return DAL.Saleanalyse.GoldOrderHadleAnalyse(dic);
        }
        #endregion

        #region 按时段统计仓储价格平均值
        public static DataTable StoragePriceAvgSearch(Dictionary<string, object> dic)
        {
            // Both ST and ET must be present, and both must hold DateTime values; the casts below
            // throw InvalidCastException otherwise.
            if (dic == null || dic.Count == 0 || !dic.ContainsKey("ST") || !dic.ContainsKey("ET"))
                return null;
            DateTime stime = (DateTime)dic["ST"];
            DateTime etime = (DateTime)dic["ET"];
            // The range must run forward. Equal start and end times also give null, so a
            // zero-length range never reaches the query.
            if (etime <= stime)
                return null;
            return DAL.Saleanalyse.StoragePriceAvgSearch(stime, etime);
        }
        #endregion

        #region 按时段，按网站统计订单处理时间

        public static Dictionary<string, object> GoldOrderHandleAnalyseByWebAndDate(Dictionary<string, object> dic)
        {
            // There is no null check on dic. A null dictionary, or a missing StartTime or EndTime
            // key, throws before any query runs, and both values must be DateTime.
            DateTime st = (DateTime)dic["StartTime"];
            DateTime et = (DateTime)dic["EndTime"];
            // An empty or reversed range returns null, so neither query runs.
            if (st >= et)
                return null;
            // The two queries are independent. Order handling times use the whole dic, while
            // storage price averages use only the two times. Callers read the tables back under
            // the keys order and storage.
            DataTable data1 = DAL.Saleanalyse.GoldOrderHadelAnalyseByWebAndDate(dic);
            DataTable data2 = DAL.Saleanalyse.StoragePriceAvgSearchByDate(st, et);
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("order", data1);
            result.Add("storage", data2);
            return result;
        }
        #endregion

        #region 按时段按服务器，统计订单处理时间
        public static DataTable GoldOrderHandleAnalyseByDateAndServer(Dictionary<string, object> dic)
        {
            // Same range rules as GoldOrderHandleAnalyseByWebAndDate, but only the per-day,
            // per-server order query runs and its table is returned directly.
            DateTime st = (DateTime)dic["StartTime"];
            DateTime et = (DateTime)dic["EndTime"];
            if (st >= et)
            {
                return null;
            }
            return DAL.Saleanalyse.GoldOrderHandelAnalyseByDayAndServer(dic);
        }
        #endregion

        #region 按时段，查询订单下单时间分析
        /// <summary>
        /// 按时段，查询订单下单时间分析
        /// </summary>
        /// <param name="dic">查询条件<br></br>
        /// StartTime:时间区间开始时间<br></br>
        /// EndTime：时间区间结束时间时间<br></br></param>
        /// <returns></returns>
        public static Dictionary<string, object> GoldOrderAfterTimeAnalyse(Dictionary<string, object> dic)
        {
            // Unlike the neighbouring range queries, this one does not compare StartTime and
            // EndTime before calling the data layer.
            return DAL.Saleanalyse.GoldOrderAfterTimeAnalyse(dic);
        }
        #endregion

        #region 修改订单状态
        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="info"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool RSOrderStatusUpdate(SaleOrderInfo info, SysUser operateuser)
        {
            // Only info.Guid and info.Status drive the update. info.CreateTime is used just for
            // the log entry.
            if (info == null || info.Guid == Guid.Empty)
                return false;
            bool bComplete = false;
            // The stored order is read before the write because the cache steps below depend on
            // the status it had before this update.
            SaleOrderInfo old = BLL.Gold.Sale.Order.Value.GetOrder(info.Guid);
            Hashtable ht = new Hashtable();
            // Only the Status column is written; lock fields and other columns keep their stored
            // values.
            ht.Add(ARule.SaleOrderInfo.Status, info.Status);
            // bComplete becomes the method's result. The log, cache and CRM steps below run
            // whether or not this write succeeded.
            bComplete = SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(ht, info.Guid);

            // A log entry is written only when an operator is given; a call with a null user
            // leaves no log.
            if (operateuser != null)
            {
                SaleOrderLog log = new SaleOrderLog();
                // Log times are UTC shifted forward by eight hours, the same clock PaymentGCSet
                // uses.
                log.CreateTime = DateTime.UtcNow.AddHours(8);
                // Log ids come from NewDateCombine, as in the other SaleOrderLog entries built in
                // this file.
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = info.Guid;
                log.OrderTime = info.CreateTime;
                log.OrderStatus = info.Status;
                log.CreateUserCode = operateuser.UserCode;
                log.CreateUsername = operateuser.Username;
                // The text shows info.Status, the status being written, cast to SaleOrderStatus. A
                // value with no matching enum member prints as its number, for example -5.
                log.LogConetent = string.Format("修改订单状态。修改前 状态：{0}", ((Arguments.Named.SaleOrderStatus)info.Status).ToString());
                log.State = 0;
                Value.LogAdd(log, operateuser);
            }

            #region  发货/正常基本信息/问题/仓库缓存
            // Cache moves follow the old and new status. An old status of SENDING removes the
            // order from the sending cache. An old status of EXCEPTION removes it from the problem
            // cache, and a new status of EXCEPTION adds it there. For EXCEPTION to EXCEPTION both
            // problem-cache steps run, so the entry is removed and reinserted with the new info.
            if (old.Status == (int)Arguments.Named.SaleOrderStatus.SENDING)
            {
                CacheManager.GoldSaleOrderSendingRemove(info.Guid);
            }
            if (old.Status == (int)Arguments.Named.SaleOrderStatus.EXCEPTION)
            {
                CacheManager.GoldSaleOrderProblemRemove(info.Guid);
            }
            if (info.Status == (int)Arguments.Named.SaleOrderStatus.EXCEPTION)
            {
                CacheManager.GoldSaleOrderProblemInsert(info);
            }
            #endregion
            ///修改订单状态 CRM_Order
            if (Common.RunAtCrm)
            {
                // Only Guid and Status are sent, so the CRM copy receives the new status alone.
                CRMOrderInfo site = new CRMOrderInfo();
                site.Guid = info.Guid;
                site.Status = info.Status;
                CRMOrderCall.OrderOperate(site);
            }

            return bComplete;
        }
        #endregion

        #region web端	更新网站订单状态
        /// <summary>
        /// 按订单号和网站标识更新订单状态
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public static bool GoldSaleOrderStatusUpdateWS(Hashtable arg)
        {
            // All three keys must be present. Their values are not checked here and go to the data
            // layer as given.
            if (arg == null ||
                !arg.ContainsKey("OrderCode") ||
                !arg.ContainsKey("OrderStatus") ||
                !arg.ContainsKey("WebSiteMark"))
                return false;
            return SQLServerImp.SaleOrderOperation.Value.GoldSaleOrderStatusUpdateWS(arg);
        }
        #endregion

        /// <summary>
        /// 获取订单真实价格总和
        /// </summary>
        /// <param name="_orderguid">订单唯一标识</param>
        /// <returns></returns>
        public static decimal GetOrderTotalPrice(Guid _orderguid)
        {
            // Direct data-layer call; an empty Guid is not rejected here.
            return SQLServerImp.SaleOrderOperation.Value.GetOrderTotalPrice(_orderguid);
        }

        #region 订单支付完成后设置
        /// <summary>
        /// 订单支付完成后设置
        /// </summary>
        /// <param name="paymentinfo">付款信息</param>
        /// <param name="operateuser">操作人，接口付款时为空</param>
        /// <returns></returns>
        public Dictionary<int, string> PaymentGCSet(
            PaymentPaypal paymentinfo,
            SysUser operateuser)
        {
            // PriceStatus carries the payment status code as text. Anything blank or not an
            // integer leaves iCode at 0, which fails both acceptance tests below. For example,
            // "525" gives 525, "850" gives 850 and "Completed" gives 0.
            int iCode = 0;
            if (!string.IsNullOrEmpty(paymentinfo.PriceStatus)
                && int.TryParse(paymentinfo.PriceStatus, out iCode))
            {
            }
            else
            {
                iCode = 0;
            }

            // The operator name is set before the payment record is stored, so a manual payment is
            // saved with the operator's name. A payment with no operator keeps whatever name it
            // arrived with.
            if (operateuser != null)
                paymentinfo.OperateUserName = operateuser.Username;
            // One timestamp, UTC plus eight hours, is shared by the order's AutoUpdateTime and the
            // log entries written by this call.
            DateTime lDtime = DateTime.UtcNow.AddHours(8);

            // The gold order is loaded by the payment's GuidOrder. A null result or a blank Code
            // sends the call to the EPIC branch.
            GoldSaleOrder sOrder = GetOrderDetails(paymentinfo.GuidOrder, DateTime.MinValue
                , false, false, true, false);
            // Accepted codes are 525, which parks the order as pending, and anything from 800 up,
            // which moves it to NOTCONFIRM. Codes below 525 or from 526 to 799 fail this test and
            // fall through to the EPIC lookup, where the same test then returns null.
            if (sOrder != null
                && !string.IsNullOrEmpty(sOrder.Code)
                && (iCode >= 800 || iCode == 525))
            {
                // The order's own email fills in the payment email before it is stored, but only
                // when the payment carries no payer email of its own.
                if (string.IsNullOrEmpty(paymentinfo.PriceEmail))
                    paymentinfo.PriceEmail = sOrder.Email;
                //付款记录
                if (!SQLServerImp.SaleOrderOperation.Value.InsertPaymentPaypal(paymentinfo))
                    return null;

                //已确认的订单不能修改
                if (sOrder.Status != (int)Arguments.Named.SaleOrderStatus.NOCHECKED)
                    return null;

                // The payment row is already stored at this point, so a payment for an order that
                // is no longer NOCHECKED is recorded but returns null without changing the order.
                // Both branches clear the lock (LockStatus 0, empty lock user code and name) and
                // stamp AutoUpdateTime. They differ only in the status written:
                // PaymentPendingStatus for 525, NOTCONFIRM otherwise.
                Hashtable htSale = new Hashtable();
                if (iCode == 525)
                {
                    htSale.Add(ARule.SaleOrderInfo.Status, PaymentPendingStatus);
                    htSale.Add(ARule.SaleOrderInfo.LockStatus, 0);
                    htSale.Add(ARule.SaleOrderInfo.LockUserCode, string.Empty);
                    htSale.Add(ARule.SaleOrderInfo.LockUserName, string.Empty);
                    htSale.Add(ARule.SaleOrderInfo.AutoUpdateTime, lDtime);
                }
                else
                {
                    htSale.Add(ARule.SaleOrderInfo.Status, (int)Arguments.Named.SaleOrderStatus.NOTCONFIRM);
                    htSale.Add(ARule.SaleOrderInfo.LockStatus, 0);
                    htSale.Add(ARule.SaleOrderInfo.LockUserCode, string.Empty);
                    htSale.Add(ARule.SaleOrderInfo.LockUserName, string.Empty);
                    htSale.Add(ARule.SaleOrderInfo.AutoUpdateTime, lDtime);
                }
                // If the order update fails, null is returned after the payment row was written,
                // and no mail, cache, log or notification follows.
                if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(htSale, paymentinfo.GuidOrder))
                    return null;
                
                //发送邮件
                if (paymentinfo.Price > 0)
                {
                    // Mail goes out only for a positive payment. It receives the order's status as
                    // loaded as the old status and the status just written as the new one; the
                    // pending case passes -5 cast to SaleOrderStatus.
                    if (iCode == 525)
                        SentMail(sOrder, sOrder.Status, (Arguments.Named.SaleOrderStatus)PaymentPendingStatus, "订单付款", 0);
                    else
                        SentMail(sOrder, sOrder.Status, Arguments.Named.SaleOrderStatus.NOTCONFIRM, "订单付款", 0);
                }

                ///自动
                if (AutoCheck.Running)
                {
                    // While the automatic checker runs, a payment with no operator is queued with
                    // AddCheck and answered at once, with no order log from this method. A payment
                    // with an operator is instead unlocked, cached as new unless pending, and
                    // logged.
                    if (operateuser == null)
                    {
                        #region 自动Check
                        AutoCheck.AddCheck(paymentinfo.GuidOrder);
                        #endregion
                        // The notification is built from the order as loaded before the update, so
                        // its status and lock fields still hold their earlier values here.
                        return CreateGCNotifyXML(sOrder);
                    }
                    else
                    {
                        // The lock fields are cleared on the in-memory order to match the row just
                        // updated, because this object is what goes into the new-order cache.
                        sOrder.LockStatus = 0;
                        sOrder.LockUserCode = string.Empty;
                        sOrder.LockUserName = string.Empty;
                        // Pending 525 orders stay out of the new-order cache; only orders moved to
                        // NOTCONFIRM enter it.
                        if (iCode != 525)
                            CacheManager.GoldSaleOrderNewInsert(sOrder);

                        //log
                        SaleOrderLog log = new SaleOrderLog();
                        log.CreateTime = lDtime;
                        log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        log.GuidOrder = paymentinfo.GuidOrder;
                        log.LogConetent = operateuser != null ? "手工收款" : "接口付款";
                        // The log status matches the row written above: -5 with the pending note
                        // appended for 525, NOTCONFIRM otherwise.
                        if (iCode == 525)
                        {
                            log.OrderStatus = PaymentPendingStatus;
                            log.LogConetent += "525待确认状态,订单挂起";
                        }
                        else
                        {
                            log.OrderStatus = (int)Arguments.Named.SaleOrderStatus.NOTCONFIRM;
                        }
                        LogAdd(log, operateuser);

                        return CreateGCNotifyXML(sOrder);
                    }
                }
                else if (Common.RunAtForm)
                {
                    #region 发货系统
                    //更新发货表
                    sOrder.LockStatus = 0;
                    // The same unlock-and-cache steps as in the checker branch, taken when the
                    // checker is not running and Common.RunAtForm is set.
                    sOrder.LockUserCode = string.Empty;
                    sOrder.LockUserName = string.Empty;
                    if (iCode != 525)
                        CacheManager.GoldSaleOrderNewInsert(sOrder);
                    #endregion

                    //event
                    Trigger.ThirdToolsCall(BLL.Event.EventType.Add, "payment", paymentinfo);

                    //log
                    SaleOrderLog log = new SaleOrderLog();
                    // Here the log is written whether or not an operator is known. With no
                    // operator, the text uses the interface-payment wording instead of the
                    // manual-collection wording.
                    log.CreateTime = lDtime;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = paymentinfo.GuidOrder;
                    log.LogConetent = operateuser != null ? "手工收款" : "接口付款";
                    if (iCode == 525)
                    {
                        log.OrderStatus = PaymentPendingStatus;
                        log.LogConetent += "525待确认状态,订单挂起";
                    }
                    else
                    {
                        log.OrderStatus = (int)Arguments.Named.SaleOrderStatus.NOTCONFIRM;
                    }
                    log.State = 0;
                    LogAdd(log, operateuser);

                    // Null emails become empty strings so the test below and the CRM lookup see
                    // text. When both emails are empty, the CRM player lookup is skipped entirely.
                    sOrder.Email = sOrder.Email == null ? string.Empty : sOrder.Email;
                    paymentinfo.PriceEmail = paymentinfo.PriceEmail == null ? string.Empty : paymentinfo.PriceEmail;
                    Guid crmPlayerGuid = Guid.Empty;
                    if (sOrder.Email != string.Empty || paymentinfo.PriceEmail != string.Empty)
                    {
                        // The lookup both returns a dictionary and fills crmPlayerGuid by
                        // reference. When the dictionary comes back null or empty, the order is
                        // sent through the crmorderadd event instead.
                        Dictionary<string, object> dicPlayerGuid = BLL.CRM.Player.UserGuidGetByEmail(sOrder.Email, paymentinfo.PriceEmail, ref crmPlayerGuid);
                        if (dicPlayerGuid == null || dicPlayerGuid.Count <= 0)
                        {
                            // Comments and Status change only on the in-memory order, so the event
                            // carries the payer email and the status just written; these two lines
                            // cause no database write here.
                            sOrder.Comments = paymentinfo.PriceEmail;
                            if (iCode == 525)
                            {
                                sOrder.Status = PaymentPendingStatus;
                            }
                            else
                            {
                                sOrder.Status = (int)Arguments.Named.SaleOrderStatus.NOTCONFIRM;
                            }
                            //异步处理——新增订单
                            Trigger.SaleOrderCall(BLL.Event.EventType.Add, "crmorderadd", sOrder);
                        }
                    }
                    // The CRM update carries the new status plus Handing, Price, PriceEmail and
                    // PriceTime from the payment. GuidPlayer is set only when the lookup above
                    // returned a non-empty Guid.
                    if (Common.RunAtCrm)
                    {
                        CRMOrderInfo site = new CRMOrderInfo();
                        site.Guid = paymentinfo.GuidOrder;
                        if (iCode == 525)
                        {
                            site.Status = PaymentPendingStatus;
                        }
                        else
                        {
                            site.Status = (int)Arguments.Named.SaleOrderStatus.NOTCONFIRM;
                        }
                        site.Handing = paymentinfo.Handing;
                        site.Price = paymentinfo.Price;
                        site.PriceEmail = paymentinfo.PriceEmail;
                        site.PriceTime = paymentinfo.PriceTime;
                        if (crmPlayerGuid != Guid.Empty)
                            site.GuidPlayer = crmPlayerGuid;
                        CRMOrderCall.OrderUpdate(site);
                    }

                    // The notification is built from sOrder, whose lock fields were cleared in
                    // memory above, and whose Comments and Status may also have changed there.
                    return CreateGCNotifyXML(sOrder);
                }
                else
                {
                    // When neither the checker nor RunAtForm is active, the payment, the order
                    // update and the mail have happened, but no cache, log or CRM step runs before
                    // the notification.
                    return CreateGCNotifyXML(sOrder);
                }
            }
            else
            {
                //EPIC
                IOSS3.Item.SQLServerDAL.OrderInfo dalEpicOrder = new IOSS3.Item.SQLServerDAL.OrderInfo();
                // The EPIC order is read by the same GuidOrder. This branch is reached when no
                // usable gold order was found or the status code was not accepted.
                IOSS3.Item.Model.Itm_OrderInfo epicorderinfo = dalEpicOrder.GetInfo(new IOSS3.Item.Model.Itm_OrderInfo(), paymentinfo.GuidOrder);
                if (epicorderinfo != null && !string.IsNullOrEmpty(epicorderinfo.Code)
                    && (iCode >= 800 || iCode == 525))
                {
                    // Both the payment's own Guid and the order Guid must be set; if either is
                    // empty, null is returned before anything is written.
                    if (paymentinfo.Guid == Guid.Empty || paymentinfo.GuidOrder == Guid.Empty)
                    {
                        return null;
                    }

                    // The operator's code and name go onto the EPIC order so they are saved by the
                    // update below.
                    if (operateuser != null)
                    {
                        paymentinfo.OperateUserName = operateuser.Username;
                        epicorderinfo.SupporterName = operateuser.UserCode;
                        epicorderinfo.OperatorName = operateuser.Username;
                    }
                    //只修改待付款的订单
                    if (!epicorderinfo.Status.HasValue) return null;
                    // Only a NOCHECKED EPIC order is changed; any other status returns null.
                    // Unlike the gold path, no payment row has been written at this point.
                    if (epicorderinfo.Status != (int)Arguments.Named.SaleOrderStatus.NOCHECKED)
                        return null;

                    //epic对应设定待付款状态 525待支付状态
                    if (iCode == 525)
                    {
                        epicorderinfo.Status = EpicPaymentPendingStatus;
                    }
                    else
                    {
                        // Accepted payments get "(Completed)" appended to PriceStatus before the
                        // payment is copied to the EPIC store, so a code of 850 is saved as
                        // 850(Completed). Pending payments keep the bare 525.
                        epicorderinfo.Status = (int)Arguments.Named.SaleOrderStatus.NOTCONFIRM;
                        paymentinfo.PriceStatus += "(Completed)";
                    }

                    //修改订单信息
                    if (dalEpicOrder.Update(epicorderinfo))
                    {
                        // The payment copy, the log and the product fetch happen only after the
                        // EPIC order update succeeds; a failed update returns null with nothing
                        // recorded.
                        string context = "[接口付款]";

                        ///记录FPIC付款表
                        AddPaymentToEpic(paymentinfo);

                        // The log text always starts with the interface-payment tag, even when an
                        // operator was given, and gains the pending note for 525. The log receives
                        // the status now set on the order.
                        if (iCode == 525)
                            context += " [525付款待确认状态,订单已挂起]";

                        //记录订单日志
                        AddEpicPayLog(epicorderinfo.Guid, context, epicorderinfo.Status.Value, paymentinfo.OperateUserName);

                        IList<IOSS3.Item.Model.Itm_OrderProductInfo> itemorderproducts = null;
                        IOSS3.Item.SQLServerDAL.OrderProductInfo dalEpicOrderProduct = new IOSS3.Item.SQLServerDAL.OrderProductInfo();
                        Hashtable ht = new Hashtable();
                        ht.Add(IOSS3.Item.Model.Itm_OrderProductInfo.Member.FK_Itm_OrderInfo_Guid, paymentinfo.GuidOrder);
                        // Products are fetched by the order's foreign key so the notification can
                        // list each line with its own price and quantity.
                        itemorderproducts = dalEpicOrderProduct.GetList(ht);

                        return CreateGCNotifyXML(epicorderinfo, itemorderproducts);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region Payment InstantPaymentNotification
        /// <summary>
        /// 创建返回InstantPaymentNotification
        /// </summary>
        /// <param name="orderinfo">订单对象</param>
        /// <returns></returns>
        private Dictionary<int, string> CreateGCNotifyXML(GoldSaleOrder orderinfo)
        {
            // Without an order the builder stays empty, and the method returns null at the end.
            StringBuilder strXML = new StringBuilder();
            //输出XML格式文件
            if (orderinfo != null)
            {
                // The header amount is SaleTotalPrice with two decimals, and the currency is
                // always USD. CreateTime is written in a 24-hour year-month-day hour:minute:second
                // format.
                strXML.AppendLine(@"<?xml version=""1.0""?>");
                strXML.AppendLine(@"<order>");
                strXML.AppendLine("<id>" + orderinfo.GCOrderID + "</id>");
                strXML.AppendLine("<Siteid>" + CheckSiteId(orderinfo.WebSiteMark) + "</Siteid>");
                strXML.AppendLine("<amount>" + orderinfo.SaleTotalPrice.ToString("0.00") + "</amount>");
                strXML.AppendLine("<description></description>");
                strXML.AppendLine("<currency>USD</currency>");
                strXML.AppendLine("<ordertime>" + orderinfo.CreateTime.ToString("yyyy-MM-dd HH:mm:ss") + "</ordertime>");

                //客户信息
                strXML.AppendLine(@"<customer>");
                // Customer text goes through SecurityElement.Escape, so characters such as < and &
                // become XML entities.
                strXML.AppendLine("<ip>" + System.Security.SecurityElement.Escape(orderinfo.CreateIP) + "</ip>");
                strXML.AppendLine("<email>" + System.Security.SecurityElement.Escape(orderinfo.Email) + "</email>");
                // PhoneTwo is used only when PhoneOne is null or empty.
                if (!string.IsNullOrEmpty(orderinfo.PhoneOne))
                {
                    strXML.AppendLine("<tel>" + System.Security.SecurityElement.Escape(orderinfo.PhoneOne) + "</tel>");
                }
                else
                {
                    strXML.AppendLine("<tel>" + System.Security.SecurityElement.Escape(orderinfo.PhoneTwo) + "</tel>");
                }
                strXML.AppendLine("<pcode></pcode>");
                strXML.AppendLine("<country>" + System.Security.SecurityElement.Escape(orderinfo.Country) + "</country>");
                strXML.AppendLine("<city></city>");
                strXML.AppendLine("<state></state>");
                strXML.AppendLine("<address>" + System.Security.SecurityElement.Escape(orderinfo.Address) + "</address>");
                strXML.AppendLine("<address2></address2>");
                strXML.AppendLine(@"</customer>");

                //product产品信息
                strXML.AppendLine(@"<products>");
                // An order with no products still gets an empty products element.
                if (orderinfo.Product != null && orderinfo.Product.Count > 0)
                {
                    foreach (SaleOrderProduct product in orderinfo.Product)
                    {
                        strXML.AppendLine(@"<product>");
                        strXML.AppendLine("<sku>" + product.Guid.ToString() + "</sku>");
                        try
                        {
                            // Product names are URL-encoded rather than XML-escaped. If encoding
                            // throws, the product Guid in 32-digit N format is written as the
                            // name.
                            strXML.AppendLine("<name>" + System.Web.HttpUtility.UrlEncode(product.ProductName) + "</name>");
                        }
                        catch
                        {
                            strXML.AppendLine("<name>" + product.Guid.ToString("N") + "</name>");
                        }

                        // With a zero or negative sale total, each product is listed at its own
                        // price, so no division by zero occurs.
                        if (orderinfo.SaleTotalPrice.CompareTo(decimal.Zero) <= 0)
                        {
                            strXML.AppendLine("<price>" + product.ProductPrice.ToString("0.00") + "</price>");
                            strXML.AppendLine("<quantity>1</quantity>");
                            strXML.AppendLine("<amount>" + product.ProductPrice.ToString("0.00") + "</amount>");
                        }
                        else
                        {
                            // Otherwise each product gets a share of OriginTotalPrice in
                            // proportion to its ProductPrice. With products of 30 and 70,
                            // SaleTotalPrice 100 and OriginTotalPrice 120, the lines become 36.00
                            // and 84.00. Quantity stays 1, so price and amount are equal.
                            decimal bl = product.ProductPrice / orderinfo.SaleTotalPrice;
                            decimal ltotal = orderinfo.OriginTotalPrice * bl;
                            strXML.AppendLine("<price>" + ltotal.ToString("0.00") + "</price>");
                            strXML.AppendLine("<quantity>1</quantity>");
                            strXML.AppendLine("<amount>" + ltotal.ToString("0.00") + "</amount>");
                        }
                        strXML.AppendLine(@"</product>");
                    }
                }
                strXML.AppendLine(@"</products>");
                strXML.AppendLine(@"</order>");
            }
            // The builder has text only when an order was given, so the result is either one entry
            // keyed by GCOrderID or null.
            if (!string.IsNullOrEmpty(strXML.ToString()))
            {
                Dictionary<int, string> dic = new Dictionary<int, string>();
                dic.Add(orderinfo.GCOrderID, strXML.ToString());
                return dic;
            }
            return null;
        }
        #endregion

        #region Payment InstantPaymentNotification
        /// <summary>
        /// 创建返回InstantPaymentNotification(EPIC)
        /// </summary>
        /// <param name="order">订单对象</param>
        /// <param name="products">订单产品列表</param>
        /// <returns></returns>
        private Dictionary<int, string> CreateGCNotifyXML(
            IOSS3.Item.Model.Itm_OrderInfo order
            , IList<IOSS3.Item.Model.Itm_OrderProductInfo> products)
        {
            StringBuilder strXML = new StringBuilder();
            // The regex is created only when there are products whose names need cleaning.
            System.Text.RegularExpressions.Regex regex = null;
            decimal orderProductPrice = 0;
            //输出XML格式文件
            if (order != null && products != null)
            {
                // XML is written only when both the order and its product list are present. A null
                // list gives a null result even if the order exists.
                strXML.AppendLine(@"<?xml version=""1.0""?>");
                strXML.AppendLine("<order>");
                strXML.AppendLine("<id>" + order.GCOrderID.ToString() + "</id>");
                strXML.AppendLine("<Siteid>" + CheckSiteId(order.WebSiteMark) + "</Siteid>");
                // The header reads TotalPrice.Value and CreateTime.Value, so both must be set, and
                // a null one throws InvalidOperationException. The product lines below, by
                // contrast, handle a missing TotalPrice.
                strXML.AppendLine("<amount>" + order.TotalPrice.Value.ToString("0.00") + "</amount>");
                strXML.AppendLine("<description></description>");
                strXML.AppendLine("<currency>USD</currency>");
                strXML.AppendLine("<ordertime>" + order.CreateTime.Value.ToString("yyyy-MM-dd HH:mm:ss") + "</ordertime>");

                //客户信息
                strXML.AppendLine(@"<customer>");
                strXML.AppendLine("<ip>" + System.Security.SecurityElement.Escape(order.CreateIP) + "</ip>");
                strXML.AppendLine("<email>" + System.Security.SecurityElement.Escape(order.Email) + "</email>");
                // The EPIC order has a single PhoneNum, so there is no second-phone fallback as in
                // the gold overload.
                strXML.AppendLine("<tel>" + System.Security.SecurityElement.Escape(order.PhoneNum) + "</tel>");
                strXML.AppendLine("<pcode></pcode>");
                strXML.AppendLine("<country>" + System.Security.SecurityElement.Escape(order.Country) + "</country>");
                strXML.AppendLine("<city></city>");
                strXML.AppendLine("<state></state>");
                strXML.AppendLine("<address>" + System.Security.SecurityElement.Escape(order.Address) + "</address>");
                strXML.AppendLine("<address2></address2>");
                strXML.AppendLine(@"</customer>");

                //product产品信息
                strXML.AppendLine(@"<products>");
                if (products.Count > 0)
                {
                    // Any character that is not an ASCII letter, a digit or whitespace becomes a
                    // space, so "Gold-100k!" is written as "Gold 100k ".
                    regex = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9\\s]");
                    foreach (IOSS3.Item.Model.Itm_OrderProductInfo itemorderproduct in products)
                    {
                        strXML.AppendLine(@"<product>");
                        strXML.AppendLine("<sku>" + itemorderproduct.Guid.ToString() + "</sku>");
                        try
                        {
                            // A null ProductName makes Replace throw ArgumentNullException, and
                            // the catch then writes the Guid in N format as the name.
                            strXML.AppendLine("<name>" + regex.Replace(itemorderproduct.ProductName, " ") + "</name>");
                        }
                        catch
                        {
                            strXML.AppendLine("<name>" + itemorderproduct.Guid.ToString("N") + "</name>");
                        }

                        // A missing or non-positive order total lists each product at its unit
                        // price with quantity 1.
                        if (!order.TotalPrice.HasValue
                            || order.TotalPrice.Value.CompareTo(decimal.Zero) <= 0)
                        {
                            strXML.AppendLine("<price>" + itemorderproduct.Price.Value.ToString("0.00") + "</price>" + "<quantity>1</quantity>" + "<amount>" + itemorderproduct.Price.Value.ToString("0.00") + "</amount>");
                        }
                        else
                        {
                            // Otherwise the line keeps the unit price and the real quantity, with
                            // the amount as their product: 2.50 times 4 gives price 2.50, quantity
                            // 4 and amount 10.00. Unlike the gold overload, nothing is scaled to
                            // the order total.
                            orderProductPrice = itemorderproduct.Price.Value * (decimal)itemorderproduct.Amount.Value;
                            strXML.AppendLine("<price>" + itemorderproduct.Price.Value.ToString("0.00") + "</price>" + "<quantity>" + itemorderproduct.Amount.Value.ToString("0") + "</quantity>" + "<amount>" + orderProductPrice.ToString("0.00") + "</amount>");
                        }
                        strXML.AppendLine(@"</product>");
                    }
                }
                strXML.AppendLine(@"</products>");
                strXML.AppendLine(@"</order>");
            }
            // As in the gold overload, a result exists only when XML was written, and it is keyed
            // by the EPIC order's GCOrderID.
            if (!string.IsNullOrEmpty(strXML.ToString()))
            {
                Dictionary<int, string> dic = new Dictionary<int, string>();
                dic.Add(order.GCOrderID, strXML.ToString());
                return dic;
            }
            return null;
        }
        #endregion

        #region 查询FP订单网站对应sideid
        private string CheckSiteId(string websitemark)
        {
            // Maps the site mark to a numeric site id by case-insensitive substring tests, checked
            // in the listed order so the first match wins. A null, empty or unmatched mark falls
            // back to 21, the same id as the first listed mark.
            int siteid = 21;
            if (!string.IsNullOrEmpty(websitemark))
            {
                if (websitemark.ToLower().Contains("calvifen"))
                {
                    siteid = 21;
                }
                else if (websitemark.ToLower().Contains("almeria"))
                {
                    siteid = 22;
                }
                else if (websitemark.ToLower().Contains("norlarel"))
                {
                    siteid = 23;
                }
                else if (websitemark.ToLower().Contains("velbefen"))
                {
                    siteid = 24;
                }
            }
            return siteid.ToString();
        }
        #endregion
    }
}
