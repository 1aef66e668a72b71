/*
 * Changes one sale order at a time (extend flags, online info, edit, lock and unlock, and the
 * steps from 等待玩家登陆游戏 through 库存待处理 to 库存已完成), reads orders, and builds listings. Most changes
 * write first through SaleOrderOperation.Value and return false if that write fails. Only after it
 * succeeds do they update the CacheManager order lists, raise Trigger notifications, tell CRM when
 * Common.RunAtCrm is set, and write a SaleOrderLog; apart from in Lock, these follow-up steps are
 * gated on Common.RunAtForm. Lock stores the operator in LockUserCode, and UnLock, setSendGive and
 * setSendStorage each require that code, so Lock must run first. SetOrderSending and
 * SetOrderComplete check the lock on the storage handle record instead. Reads build GoldSaleOrder
 * objects through GetOrderDetails, and SearchCache pages through the in-memory new-order list.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using Model;
using Entity;
using BLL.Gold.Input;
using DALFactory;
using Arguments;
using BLL.Gold.Storage;
using Model.Gold.Stock;
using Model.EventArg;
using BLL.Event;
using SQLServerImp;
using Model.CRM;
using BLL.CRM;
using IBusiness;
using PickGold;
using Database = PickGold.Database;
using WowPlus;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 订单业务逻辑基类。
    /// </summary>
    public partial class Order : RemotingObject, IBusiness.Gold.Sale.IOrder
    {
        /// <summary>
        /// 设置订单扩展标志。
        /// </summary>
        /// <param name="orderInfo"></param>
        /// <param name="extendFlags"></param>
        /// <returns></returns>
        public bool SetExtendFlags(SaleOrderInfo orderInfo, int extendFlags, Entity.SysUser operateuser)
        {
            // The Hashtable maps column names to new values for UpdateSaleOrderInfo; only
            // ExtendFlags is listed, so the update call is given no other column.
            Hashtable values = new Hashtable();
            values.Add(ARule.SaleOrderInfo.ExtendFlags, extendFlags);

            // A failed database write returns false before any cache is touched, so cached copies
            // are changed only after the stored row has been.
            if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(values, orderInfo.Guid))
                return false;

            // When Common.RunAtForm is false, the cache updates, notification and log below are
            // all skipped, and the database write alone counts as success.
            if (!Common.RunAtForm)
                return true;

            SaleOrderInfo tempInfo = null;

            // The same order may be held in the new, problem or sending cache; each is looked up
            // in turn and any copy found gets the new flags, while an order in none of them
            // changes only in the database.
            tempInfo = CacheManager.GoldSaleOrderNewGet(orderInfo.Guid);

            if (tempInfo != null)
            {
                tempInfo.ExtendFlags = extendFlags;
                CacheManager.GoldSaleOrderNewUpdate(tempInfo);
            }

            tempInfo = CacheManager.GoldSaleOrderProblemGet(orderInfo.Guid);

            if (tempInfo != null)
            {
                tempInfo.ExtendFlags = extendFlags;
                CacheManager.GoldSaleOrderProblemUpdate(tempInfo);
            }

            tempInfo = CacheManager.GoldSaleOrderSendingGet(orderInfo.Guid);

            if (tempInfo != null)
            {
                tempInfo.ExtendFlags = extendFlags;
                CacheManager.GoldSaleOrderSendingUpdate(tempInfo);
            }

            // The empty Order_SetExtendFlags is wrapped with the order id and flags into a
            // CDelegate and handed to Trigger.RaiseSend; the method only identifies the
            // notification and its parameter types must match HNoReturnDelegate<Guid, int>.
            Delegate d = new HNoReturnDelegate<Guid, int>(Order_SetExtendFlags);
            IDelegate param = new CDelegate<object, Guid, int>(d, orderInfo.Guid, extendFlags);
            Trigger.RaiseSend(param);
            // A null operateuser still reports success, but no log entry is written.
            if (operateuser == null)
                return true;
            SaleOrderLog log = new SaleOrderLog();

            // Log times are UTC moved forward eight hours, the same clock the other LogAdd-based
            // logs in this class use.
            log.CreateTime = DateTime.UtcNow.AddHours(8);
            log.Guid = Database.Common.NewDateCombine().Value;
            log.GuidOrder = orderInfo.Guid;
            log.OrderTime = orderInfo.CreateTime;
            log.OrderStatus = orderInfo.Status;
            log.CreateUserCode = operateuser.UserCode;
            log.CreateUsername = operateuser.Username;
            // The flags are appended as a plain integer, so flags 5 log the text followed by "5".
            log.LogConetent = "修改订单扩展标志：" + extendFlags;
            log.State = 0;
            LogAdd(log, operateuser);
            return true;
        }

        /// <summary>
        /// Target for the extend-flags notification raised in SetExtendFlags; the body is empty, so
        /// calling it locally does nothing.
        /// </summary>
        [Delegate(true)]
        private void Order_SetExtendFlags(Guid guid, int value)
        { }

        /// <summary>
        /// 更新OSS的Item中有关当前订单的信息。
        /// </summary>
        /// <param name="orderInfo"></param>
        /// <returns></returns>
        public string UpdateOnlineInfo(SaleOrderInfo orderInfo)
        {
            // Forwards to the two-argument overload with a fixed priority of 8.
            return this.UpdateOnlineInfo(orderInfo, 8);
        }

        public string UpdateOnlineInfo(SaleOrderInfo orderInfo, int priority)
        {
            return string.Empty;
        }

        /// <summary>
        /// Completion callback for an asynchronous CWowPlus command: the SaleOrderInfo is expected
        /// in AsyncState, EndExecute yields the command, and its run time and result become the
        /// order's online info.
        /// </summary>
        private void UpdateOnlineInfo(IAsyncResult ar)
        {           
            CWowCommand cwc = null;
            SaleOrderInfo orderInfo = ar.AsyncState as SaleOrderInfo;
            try
            {
                cwc = WowPlus.CWowPlus.Value.EndExecute(ar);
                // Nothing is stored when the command is missing, has no result or no item id, or
                // its ItemID differs from the order passed as state, so a reply meant for another
                // order never overwrites this one.
                if (cwc == null ||
                    string.IsNullOrEmpty(cwc.Result) ||
                    cwc.ItemID == Guid.Empty)
                    return;
                if (orderInfo == null)
                    return;
                if (cwc.ItemID != orderInfo.Guid)
                    return;
            }
            catch
            {
                // Any exception, from EndExecute or the checks, ends the callback with nothing
                // written.
                return;
            }

            // The stored text is RunTime followed directly by Result, with no separator between
            // them.
            string onlineinfo = cwc.RunTime + cwc.Result;

            // Only a result containing "<Who", matched without regard to case, is written to the
            // database; any other result skips the write but still reaches the cache updates and
            // notification below when RunAtForm is set.
            if (cwc.Result.IndexOf("<Who", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Hashtable hl = new Hashtable();
                hl.Add(ARule.SaleOrderInfo.OnlineInfo, onlineinfo);

                if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(hl, cwc.ItemID))
                    return;
            }

            if (!Common.RunAtForm)
                return;

            // orderInfo is reused from here on: it holds each cached copy in turn, looked up by
            // cwc.ItemID rather than by the state object.
            orderInfo = CacheManager.GoldSaleOrderNewGet(cwc.ItemID);

            if (orderInfo != null)
            {
                orderInfo.OnlineInfo = onlineinfo;

                CacheManager.GoldSaleOrderNewUpdate(orderInfo);
            }

            orderInfo = CacheManager.GoldSaleOrderProblemGet(cwc.ItemID);

            if (orderInfo != null)
            {
                orderInfo.OnlineInfo = onlineinfo;

                CacheManager.GoldSaleOrderProblemUpdate(orderInfo);
            }

            orderInfo = CacheManager.GoldSaleOrderSendingGet(cwc.ItemID);

            if (orderInfo != null)
            {
                orderInfo.OnlineInfo = onlineinfo;

                CacheManager.GoldSaleOrderSendingUpdate(orderInfo);
            }
            // Notifies with the order id and the full online info string, through the empty
            // Order_UpdateOnlineInfo target.
            Delegate d = new HNoReturnDelegate<Guid, string>(Order_UpdateOnlineInfo);
            IDelegate param = new CDelegate<object, Guid, string>(d, cwc.ItemID, onlineinfo);
            Trigger.RaiseSend(param);
        }

        /// <summary>
        /// Notification target for UpdateOnlineInfo; its Guid and string parameters must match the
        /// HNoReturnDelegate built there.
        /// </summary>
        [Delegate(true)]
        private void Order_UpdateOnlineInfo(Guid guid, string value)
        { }

        /// <summary>
        /// 更新订单信息中关于网吧仓库货维护的状态。
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool UpdateOrderStorageStatus(SaleOrderInfo info)
        {
            // An order without an id or without OnlineInfo returns false without reaching the data
            // layer.
            if (info == null ||
                info.Guid == Guid.Empty ||
                string.IsNullOrEmpty(info.OnlineInfo))
                return false;

            return SaleOrderOperation.Value.UpdateOrderStorageStatus(info);
        }

        /// <summary>
        /// 编辑一个订单实例。
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public bool TranEdit(ref Entity.GoldSaleOrder order, Entity.SysUser operateuser)
        {
            // order is passed by ref, so the GameServerID set below is visible to the caller.
            if (order == null)
                return false;

            // The stored row is read before the edit so its old status can be passed to SentMail
            // next to the new one.
            SaleOrderInfo oinfo = SaleOrderOperation.Value.SelectSaleOrderInfo(order.Guid);

            if (oinfo == null)
                return false;

            // In the form process the server id is refreshed from the cached server list by
            // GameServerCode; an unknown code leaves the id as given.
            if (Common.RunAtForm)
            {
                GameServerInfo gsinfo = CacheManager.GameServerInfo.GetServer(order.GameServerCode);

                if (gsinfo != null)
                    order.GameServerID = gsinfo.ItemID;
            }

            if (!SaleOrderOperation.Value.SaleOrderEdit(order))
                return false;

            if (!Common.RunAtForm)
                return true;

            // Mail is sent with old status from the stored row and new status from the edited
            // order, and runs before the operateuser check, so it goes out even when no log is
            // written.
            SentMail(order, oinfo.Status, order.Status, null, 0);
            Model.SaleOrderLog log = new Model.SaleOrderLog();

            if (operateuser == null)
                return true;
            // TranStates picks the log text for values 0, 1, 2 and 4; any other value, such as 3,
            // writes a log entry with LogConetent left at its default.
            switch (order.TranStates)
            {
                case 0:
                    log.LogConetent = "修改订单信息。[去除多退款/多发货]";
                    break;
                case 1:
                    log.LogConetent = "修改订单信息。[设置成多退款]";
                    break;
                case 2:
                    log.LogConetent = "修改订单信息。[设置成多发货]";
                    break;
                case 4:
                    log.LogConetent = "修改订单信息。[设置成多退款/多发货]";
                    break;
            }

            log.CreateTime = DateTime.UtcNow.AddHours(8);
            log.Guid = Database.Common.NewDateCombine().Value;

            log.GuidOrder = order.Guid;
            log.OrderTime = order.CreateTime;
            log.OrderStatus = order.Status;
            log.CreateUserCode = operateuser.UserCode;
            log.CreateUsername = operateuser.Username;
            log.State = 0;
            LogAdd(log, operateuser);
            return true;
        }

        /// <summary>
        /// 取得要paypal批量支付订单的结果表。
        /// </summary>
        /// <param name="guidlist"></param>
        /// <returns></returns>
        public static DataTable GetPaymentPaypalList(List<Guid> guidlist)
        {
            // The data layer may return several rows for one order; the loop keeps only the first
            // row seen for each GuidOrder.
            DataTable dt = SaleOrderOperation.Value.GetPaymentList(guidlist);

            DataTable dtresult = new DataTable();
            dtresult.Columns.Add("Guid",typeof(Guid));
            dtresult.Columns.Add("GuidOrder",typeof(Guid));
            dtresult.Columns.Add("PriceStatus",typeof(string));

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The filter looks for this GuidOrder in the rows already copied; for source rows
                // A1, A2, B1 (A and B being orders) the result holds A1 and B1.
                if (dtresult.Select(" GuidOrder ='" + dt.Rows[i]["GuidOrder"] + "'").Length < 1)
                {
                    DataRow dr = dtresult.NewRow();
                    // DBNull becomes Guid.Empty or an empty string so the values fit the typed
                    // result columns.
                    dr["Guid"] = dt.Rows[i]["Guid"] == DBNull.Value ? Guid.Empty : (Guid)dt.Rows[i]["Guid"];
                    dr["GuidOrder"] = dt.Rows[i]["GuidOrder"] == DBNull.Value ? Guid.Empty : (Guid)dt.Rows[i]["GuidOrder"];
                    dr["PriceStatus"] = dt.Rows[i]["PriceStatus"] == DBNull.Value ? "" : dt.Rows[i]["PriceStatus"].ToString();
                    dtresult.Rows.Add(dr);
                }
            }
            // The source table is disposed once copied; only the new table is returned.
            dt.Dispose();
            return dtresult;
        }

        /// <summary>
        /// 获取指定订单对象的实例。
        /// </summary>
        /// <param name="orderGuid">订单唯一编号。</param>
        /// <param name="log">查看订单记录。</param>
        /// <param name="user">操作用户的实例。</param>
        /// <param name="IsBF2009">是否用09前的数据。</param>
        public Entity.GoldSaleOrder GetOrder(Guid orderGuid, SaleOrderLog log, Entity.SysUser user,bool IsBF2009)
        {
            GoldSaleOrder gso = null;

            // Without a user no lookup is made and null is returned.
            if (user == null)
                return null;

            // Membership of these module codes in the user's ModuleList turns on the PayPal and
            // fee payment details; logs and payment information are always requested here.
            bool needPaymentPaypal = user.ModuleList.Contains("999053");
            bool needPaymentFee = user.ModuleList.Contains("999052");

            gso = this.GetOrderDetails(orderGuid, DateTime.MinValue, 
                true, true, needPaymentPaypal, needPaymentFee, IsBF2009);

            // The viewing log is added only when both the order and a log were found; the order is
            // returned either way.
            if (gso == null ||
                log == null)
                return gso;

            LogAdd(log,user);

            return gso;
        }

        /// <summary>
        /// 获取指定订单对象的实例。
        /// </summary>
        /// <param name="dty">命名参数列表，以参数名为Key。</param>
        /// 参数：orderGuid
        /// <returns></returns>
        public GoldSaleOrder GetOrder(Dictionary<string, object> dty)
        {
            // dty must hold a Guid under "orderGuid"; a missing key throws KeyNotFoundException
            // and a value of another type throws InvalidCastException.
            return this.GetOrder((Guid)dty["orderGuid"]);
        }

        /// <summary>
        /// 获取指定订单对象的实例。
        /// </summary>
        /// <param name="orderGuid">订单唯一编号。</param>
        /// <returns></returns>
        public GoldSaleOrder GetOrder(Guid orderGuid)
        {
            // Requests logs and payment information but neither PayPal nor fee details.
            return this.GetOrderDetails(orderGuid, DateTime.MinValue, true, true,false,false);
        }

        /// <summary>
        /// 获取根据时间查询历史订单资料
        /// </summary>
        /// <param name="orderGuid"></param>
        /// <returns></returns>
        public GoldSaleOrder GetOldOrder(Guid orderGuid)
        {
            // Reads from the historical store: base info first, then products, promotion, PayPal
            // payment and logs, the logs looked up by id and creation time; no base info gives
            // null.
            SaleOrderInfo info = SaleOrderOperation.Value.SelectOldSaleOrderInfo(orderGuid);
            if (info == null) return null;
            IList<SaleOrderProduct> productlist = this.GetOldProductList(info.Guid);
            SaleOrderPromotion promotion = SaleOrderOperation.Value.GetOldSaleOrderPromotion(info.PromotionGuid);
            PaymentPaypal paypal = GetOldPaymentInfo(info.Guid);
            IList<SaleOrderLog> loglist = this.GetOldLogList(info.Guid, info.CreateTime);
            GoldSaleOrder order = new GoldSaleOrder(info, paypal, productlist, loglist, promotion);
            return order;
        }
        
        /// <summary>
        /// 获取订单资料。
        /// </summary>
        /// <param name="orderGuid">订单唯一编号。</param>
        /// <param name="needpayment">是否要显示支付信息。</param>
        /// <param name="needlog">是否要显示操作记录。</param>
        /// <returns></returns>
        public GoldSaleOrder GetOrder(Guid orderGuid,bool needpayment,bool needlog)
        {
            // The flags are passed in swapped order, needlog before needpayment, to match
            // GetOrderDetails' parameter order.
            return GetOrderDetails(orderGuid, DateTime.MinValue, needlog, needpayment,false,false);
        }

        /// <summary>
        /// 获取订单基本资料。
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static SaleOrderInfo GetSaleOrderInfo(Guid orderguid)
        {
            return SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);
        }

        /// <summary>
        /// 订单加锁
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public bool Lock(Guid orderguid, SysUser operater, bool enforce)
        {
            // A null operator cannot lock, and no order is read.
            if (operater == null)
                return false;

            SaleOrderInfo orderInfo = SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);

            if (orderInfo == null)
                return false;

            // A lock held by another user is replaced only when enforce is set.
            if (!enforce && !string.IsNullOrEmpty(orderInfo.LockUserCode) && orderInfo.LockUserCode != operater.UserCode)
                return false;

            // Relocking by the current holder, or forcing past another holder, writes LockStatus 1
            // with the operator's code and name.
            Hashtable values = new Hashtable();
            values.Add(ARule.SaleOrderInfo.LockStatus, 1);
            values.Add(ARule.SaleOrderInfo.LockUserCode, operater.UserCode);
            values.Add(ARule.SaleOrderInfo.LockUserName, operater.Username);

            if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(values, orderguid))
                return false;

            // The in-memory copy is brought in line with the write before it is published below.
            orderInfo.LockStatus = (int)Arguments.Named.LockStatus.Normal;
            orderInfo.LockUserCode = operater.UserCode;
            orderInfo.LockUserName = operater.Username;

            // Status decides where the change is published: 等待入金 via a RaiseSend notification,
            // others via a cache list or a Trigger call; a status not listed gets only the
            // database write and the log.
            switch ((Arguments.Named.SaleOrderStatus)orderInfo.Status)
            {
                case Arguments.Named.SaleOrderStatus.等待入金://0
                    Delegate d = new HNoReturnDelegate<Guid, string, string>(Order_Lock);
                    IDelegate param = new CDelegate<object, Guid, string, string>(d, orderInfo.Guid, orderInfo.LockUserCode, orderInfo.LockUserName);
                    Trigger.RaiseSend(param);
                    break;
                case Arguments.Named.SaleOrderStatus.支付确认://1
                    CacheManager.GoldSaleOrderNewUpdate(orderInfo);
                    break;
                case Arguments.Named.SaleOrderStatus.待发货://2
                case Arguments.Named.SaleOrderStatus.等待玩家登陆游戏://15
                case Arguments.Named.SaleOrderStatus.订单核实Crm://17
                case Arguments.Named.SaleOrderStatus.库存待处理://18
                case Arguments.Named.SaleOrderStatus.库存已完成://19
                    CacheManager.GoldSaleOrderSendingUpdate(orderInfo);
                    break;
                case Arguments.Named.SaleOrderStatus.问题订单://-1
                    CacheManager.GoldSaleOrderProblemUpdate(orderInfo);
                    break;
                case Arguments.Named.SaleOrderStatus.待核实://13
                    CacheManager.GoldSaleOrderWaitCheckUpdate(orderInfo);
                    break;
                case Arguments.Named.SaleOrderStatus.库存订单://10
                    Trigger.StockChannelClientAddCall(EventType.Edit, orderInfo);
                    break;
                case Arguments.Named.SaleOrderStatus.滞留订单://-6
                    Trigger.SaleOrderCall(EventType.Edit, "stranded", orderInfo);
                    break;
                case Arguments.Named.SaleOrderStatus.拒付://-12,-11,-10,-9,-8,-7,-4
                    Trigger.SaleOrderCall(EventType.Edit, "Fraud", orderInfo);
                    break;
            }

            if (operater == null)
                return true;

            Model.SaleOrderLog log = new Model.SaleOrderLog();

            log.CreateTime = DateTime.UtcNow.AddHours(8);
            log.Guid = Database.Common.NewDateCombine().Value;
            log.GuidOrder = orderInfo.Guid;
            log.OrderTime = orderInfo.CreateTime;
            log.OrderStatus = orderInfo.Status;
            // enforce only changes the log wording; both texts include the status name.
            if(enforce)
                log.LogConetent = "强制签收订单。[订单状态：" + ((Arguments.Named.SaleOrderStatus)orderInfo.Status) + "]";
            else
                log.LogConetent = "签收订单。[订单状态：" + ((Arguments.Named.SaleOrderStatus)orderInfo.Status) + "]";
            log.CreateUserCode = operater.UserCode;
            log.CreateUsername = operater.Username;
            // Unlike SetExtendFlags and TranEdit, which set State 0, this log uses the named Valid
            // state.
            log.State = (int)Arguments.Named.State.Valid;
            LogAdd(log, operater);
            return true;
        }

        /// <summary>
        /// Notification target for locking an unpaid order; its parameters carry the order id and
        /// the new holder's code and name.
        /// </summary>
        [Delegate(true)]
        private void Order_Lock(Guid guid,string code,string name)
        { }

        /// <summary>
        /// 订单解锁
        /// </summary>
        /// <param name="orderguid"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public bool UnLock(Guid orderguid, SysUser operater)
        {
            // A null operator cannot unlock, and no order is read.
            if (operater == null)
                return false;

            SaleOrderInfo orderInfo = SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);

            if (orderInfo == null)
                return false;

            // Only the current holder can unlock; there is no forced unlock, and no log is written
            // on success.
            if (orderInfo.LockUserCode != operater.UserCode)
                return false;

            Hashtable values = new Hashtable();
            values.Add(ARule.SaleOrderInfo.LockStatus, 0);
            values.Add(ARule.SaleOrderInfo.LockUserCode, "");
            values.Add(ARule.SaleOrderInfo.LockUserName, "");
            // Unlocking an order in 等待玩家登陆游戏 also moves it back to 待发货 in the same database write.
            if (orderInfo.Status == (int)Named.SaleOrderStatus.等待玩家登陆游戏)
                values.Add(ARule.SaleOrderInfo.Status, (int)Named.SaleOrderStatus.待发货);

            if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(values, orderguid))
                return false;

            // orderInfo.Status still holds the old status here, so this CRM check must run before
            // the in-memory status is changed just below.
            if (Common.RunAtCrm && orderInfo.Status == (int)Named.SaleOrderStatus.等待玩家登陆游戏)
            {
                CRMOrderInfo crm = new CRMOrderInfo();
                crm.Guid = orderInfo.Guid;
                crm.Status = (int)Named.SaleOrderStatus.待发货;
                CRMOrderCall.OrderOperate(crm);
            }

            //同步内存订单。
            if(orderInfo.Status == (int)Named.SaleOrderStatus.等待玩家登陆游戏)
                orderInfo.Status = (int)Named.SaleOrderStatus.待发货;

            orderInfo.LockStatus = (int)Arguments.Named.LockStatus.Locked;
            orderInfo.LockUserCode = "";
            orderInfo.LockUserName = "";

            // Routing uses the adjusted status, so an order moved from 等待玩家登陆游戏 to 待发货 is
            // published to the sending cache.
            switch ((Named.SaleOrderStatus)orderInfo.Status)
            {
                case Named.SaleOrderStatus.等待入金://0
                    Delegate d = new HNoReturnDelegate<Guid>(Order_UnLock);
                    IDelegate param = new CDelegate<object, Guid>(d, orderInfo.Guid);
                    Trigger.RaiseSend(param);
                    break;
                case Named.SaleOrderStatus.支付确认://1
                    CacheManager.GoldSaleOrderNewUpdate(orderInfo);
                    break;
                case Named.SaleOrderStatus.待发货://2
                case Named.SaleOrderStatus.等待玩家登陆游戏://15
                case Named.SaleOrderStatus.订单核实Crm://17
                case Named.SaleOrderStatus.库存待处理://18
                case Named.SaleOrderStatus.库存已完成://19
                    CacheManager.GoldSaleOrderSendingUpdate(orderInfo);
                    break;
                case Named.SaleOrderStatus.问题订单://-1
                    CacheManager.GoldSaleOrderProblemUpdate(orderInfo);
                    break;
                case Named.SaleOrderStatus.待核实://13
                    CacheManager.GoldSaleOrderWaitCheckUpdate(orderInfo);
                    break;
                case Named.SaleOrderStatus.库存订单://10
                    Trigger.StockChannelClientAddCall(EventType.Edit, orderInfo);
                    break;
                case Named.SaleOrderStatus.滞留订单://-6
                    Trigger.SaleOrderCall(EventType.Edit, "stranded", orderInfo);
                    break;
                case Named.SaleOrderStatus.拒付://-12,-11,-10,-9,-8,-7,-4
                    Trigger.SaleOrderCall(EventType.Edit, "Fraud", orderInfo);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Notification target for unlocking an unpaid order, carrying only the order id.
        /// </summary>
        [Delegate(true)]
        private void Order_UnLock(Guid guid)
        { }

        /// <summary>
        /// 发送给礼品
        /// </summary>
        /// <param name="orderguid"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool setSendGive(Guid orderguid, SysUser operater)
        {
            // A null operator fails before the order is read.
            if (operater == null)
                return false;

            SaleOrderInfo orderInfo = SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);

            if (orderInfo == null)
                return false;

            // The operator must already hold the order's lock, taken through Lock.
            if (orderInfo.LockUserCode != operater.UserCode)
                return false;

            //等待玩家登陆游戏状态
            Hashtable values = new Hashtable();
            // Only the status column is written; the lock stays with the operator.
            values.Add(ARule.SaleOrderInfo.Status, (int)Named.SaleOrderStatus.等待玩家登陆游戏);

            if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(values, orderguid))
                return false;

            if (!Common.RunAtForm)
                return true;
            // SentMail receives the old status before the in-memory copy changes, so it must run
            // before the next line.
            SentMail(orderInfo, orderInfo.Status, Named.SaleOrderStatus.等待玩家登陆游戏, null, 0);
            orderInfo.Status = (int)Named.SaleOrderStatus.等待玩家登陆游戏;

            // The sending cache is updated whatever list the order was in before.
            CacheManager.GoldSaleOrderSendingUpdate(orderInfo);

            if (Common.RunAtCrm)
            {
                CRMOrderInfo crm = new CRMOrderInfo();
                crm.Guid = orderInfo.Guid;
                crm.Status = orderInfo.Status;
                CRMOrderCall.OrderOperate(crm);
            }

            return true;
        }

        /// <summary>
        /// 设置订单状态为库存待处理
        /// </summary>
        /// <param name="orderguid"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool setSendStorage(Guid orderguid, SysUser operater)
        {
            // The storage handle record must exist with an id; its start time and operator are
            // saved before the order checks, so a later failed lock check leaves the handle
            // already updated.
            StorageHandleLog shl = StorageHandle.GetOrderHandleInfo(orderguid);

            if (shl == null || shl.Guid == Guid.Empty || operater == null)
                return false;

            shl.StartTime = DateTime.UtcNow.AddHours(8);
            shl.CreateUserName = operater.Username;
            shl.CreateUserCode = operater.UserCode;

            if (!StorageHandle.Update(shl, operater))
                return false;

            if (operater == null)
                return false;

            SaleOrderInfo orderInfo = SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);

            if (orderInfo == null)
                return false;

            // As with setSendGive, only the operator holding the order's lock may proceed.
            if (orderInfo.LockUserCode != operater.UserCode)
                return false;

            Hashtable values = new Hashtable();
            values.Add(ARule.SaleOrderInfo.Status, (int)Named.SaleOrderStatus.库存待处理);

            if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(values, orderguid))
                return false;

            if (!Common.RunAtForm)
                return true;

            orderInfo.Status = (int)Named.SaleOrderStatus.库存待处理;

            CacheManager.GoldSaleOrderSendingUpdate(orderInfo);

            SaleOrderLog log = new SaleOrderLog();

            // This log uses local DateTime.Now and Guid.NewGuid and is inserted straight through
            // the data layer, unlike the LogAdd logs above.
            log.CreateTime = DateTime.Now;
            log.CreateUserCode = operater.UserCode;
            log.CreateUsername = operater.Username;
            log.Guid = Guid.NewGuid();
            log.GuidOrder = orderguid;
            // The log text records the operator's IP.
            log.LogConetent = "[设置库存待处理][IP:" + operater.IP + "]";
            log.OrderStatus = (int)Named.SaleOrderStatus.库存待处理;
            SaleOrderOperation.Value.InsertSaleOrderLog(log);

            if (Common.RunAtCrm)
            {
                CRMOrderInfo crm = new CRMOrderInfo();
                crm.Guid = orderInfo.Guid;
                crm.Status = orderInfo.Status;
                CRMOrderCall.OrderOperate(crm);
            }

            return true;
        }

        /// <summary>
        ///  设置订单状态为发货中
        /// </summary>
        /// <param name="orderguid"></param>
        /// <param name="operater"></param>
        public static bool SetOrderSending(Guid orderguid, SysUser operater)
        {
            // Both the order and its storage handle record are required.
            SaleOrderInfo orderInfo = SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);

            StorageHandleLog handlerLog = StorageHandle.GetOrderHandleInfo(orderguid);

            if (orderInfo == null || 
                handlerLog == null ||
                operater == null)
                return false;

            // Ownership is checked on the storage handle's lock, not on the order's LockUserCode.
            if (handlerLog.LockUserCode != operater.UserCode)
                return false;

            Hashtable values = new Hashtable();
            // The order goes back to 待发货.
            values.Add(ARule.SaleOrderInfo.Status, (int)Named.SaleOrderStatus.待发货);

            if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(values, orderguid))
                return false;

            if (!Common.RunAtForm)
                return true;
            orderInfo.Status = (int)Named.SaleOrderStatus.待发货;

            CacheManager.GoldSaleOrderSendingUpdate(orderInfo);

            if (operater == null)
                return false;

            if (handlerLog != null)
            {
                // The handle record gets its end time, the operator's name and status -2, and the
                // result of that update is not checked.
                handlerLog.EndTime = DateTime.UtcNow.AddHours(8);
                handlerLog.UserName = operater.Username;
                handlerLog.Status = -2;
                StorageHandle.Update(handlerLog, operater);
            }

            SaleOrderLog log = new SaleOrderLog();
            log.CreateTime = DateTime.Now;
            log.CreateUserCode = operater.UserCode;
            log.CreateUsername = operater.Username;
            log.Guid = Guid.NewGuid();
            log.GuidOrder = orderguid;
            log.LogConetent = "[设为发货中][IP:" + operater.IP + "]";
            log.OrderStatus = (int)Named.SaleOrderStatus.待发货;
            SaleOrderOperation.Value.InsertSaleOrderLog(log);

            if (Common.RunAtCrm)
            {
                CRMOrderInfo crm = new CRMOrderInfo();
                crm.Guid = orderInfo.Guid;
                crm.Status = orderInfo.Status;
                CRMOrderCall.OrderOperate(crm);
            }

            return true;
        }

        /// <summary>
        ///  设置订单状态为已完成
        /// </summary>
        /// <param name="orderguid"></param>
        /// <param name="operater"></param>
        public static bool SetOrderComplete(Guid orderguid, SysUser operater)
        {
            // A null operator fails before either record is read.
            if (operater == null)
                return false;

            SaleOrderInfo orderInfo = SaleOrderOperation.Value.SelectSaleOrderInfo(orderguid);
            StorageHandleLog handlerLog = StorageHandle.GetOrderHandleInfo(orderguid);

            if (orderInfo == null || handlerLog == null)
                return false;

            // As in SetOrderSending, the storage handle's lock decides who may complete.
            if (handlerLog.LockUserCode != operater.UserCode)
                return false;

            Hashtable values = new Hashtable();
            // The order status becomes 库存已完成.
            values.Add(ARule.SaleOrderInfo.Status, (int)Named.SaleOrderStatus.库存已完成);

            if (!SaleOrderOperation.Value.UpdateSaleOrderInfo(values, orderguid))
                return false;

            if (!Common.RunAtForm)
                return true;

            orderInfo.Status =(int)Named.SaleOrderStatus.库存已完成;
            CacheManager.GoldSaleOrderSendingUpdate(orderInfo);
            
            if (handlerLog != null)
            {
                // The handle record gets only its end time and operator name here; its status is
                // left as it was.
                handlerLog.EndTime = DateTime.UtcNow.AddHours(8);
                handlerLog.UserName = operater.Username;
                StorageHandle.Update(handlerLog, operater);
            }

            // CRM is told before the log is written, in the reverse order of setSendStorage and
            // SetOrderSending.
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crm = new CRMOrderInfo();
                crm.Guid = orderInfo.Guid;
                crm.Status = orderInfo.Status;
                CRMOrderCall.OrderOperate(crm);
            }

            SaleOrderLog log = new SaleOrderLog();
            log.CreateTime = DateTime.Now;
            log.CreateUserCode = operater.UserCode;
            log.CreateUsername = operater.Username;
            log.Guid = Guid.NewGuid();
            log.GuidOrder = orderguid;
            log.LogConetent = "[设置库存已完成][IP:" + operater.IP + "]";

            log.OrderStatus = (int)Named.SaleOrderStatus.库存已完成;

            // The log is inserted directly, with the new status as OrderStatus.
            SaleOrderOperation.Value.InsertSaleOrderLog(log);

            return true;
        }

        /// <summary>
        /// 搜索缓存中的订单对象集
        /// </summary>
        /// <param name="args"></param>
        /// <param name="operater"></param>
        /// <param name="recordcount"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IList<SaleOrderInfo> SearchCache(GoldSaleOrderQuery args, Entity.SysUser operater, out int recordcount, out int count)
        {
            // ilso holds the returned page of matches.
            IList<SaleOrderInfo> ilso = new List<SaleOrderInfo>();

            // Only the new-order cache is searched; orders in the problem, sending or wait-check
            // caches are not included.
            IList<SaleOrderInfo> infolist = CacheManager.GoldSaleOrderNewList;

            List<string> gsvalue = new List<string>();
            // Requested servers are narrowed to those the operator may see, and with none
            // requested all the operator's servers are used.
            if (args.GameServers != null)
            {
                if (args.GameServers.Length > 0)
                {
                    gsvalue = Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList);
                }
                else
                    gsvalue.Add(args.GameServers[0]);
            }
            else
                gsvalue = (List<string>)operater.GameAndServerList;

            // scount counts every match, including those beyond the page.
            int scount = 0;

            for (int i = 0; i < infolist.Count; i++)
            {
                // The time window includes StartTime and excludes EndTime, so an order created
                // exactly at EndTime is left out.
                if (infolist[i].CreateTime >= args.StartTime && infolist[i].CreateTime < args.EndTime)
                {
                    if (gsvalue.Contains(infolist[i].GameServerCode))
                    {
                        // scount counts every match, but a match is added only while scount is
                        // at most PageSize; with PageSize 20, at most 20 orders are returned.
                        scount++;
                        if (scount <= args.PageSize)
                            ilso.Add(infolist[i]);
                    }
                }
            }

            // recordcount is the number of matches.
            recordcount = scount;
            // count is the number of pages needed for the matches, for example 30 matching with
            // PageSize 20 give 2; no page size gives 0, which avoids dividing by zero.
            count = args.PageSize <= 0 ? 0 : (recordcount + args.PageSize - 1) / args.PageSize;
            // The list holds the first PageSize matches in cache order; recordcount and count
            // describe all matches.
            return ilso;
        }
    }
}
