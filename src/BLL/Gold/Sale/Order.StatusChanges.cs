/*
 * Moves gold sale orders between workflow states such as check, waiting to ship, problem, refund,
 * paused and stranded, and sets or clears the priority-order flag. Each public method loads the
 * order by OrderGuid and, for some targets, checks its current status. It then writes the new
 * status together with a cleared lock through UpdateSaleOrderInfo. It returns false when the order
 * is missing, in the wrong state, or the update fails. When Common.RunAtForm is true, it goes on
 * to send mail, move the order between status caches, fire triggers, push the change to CRM when
 * Common.RunAtCrm is true, and write a SaleOrderLog through LogAdd if an operator was passed. The
 * private AddPaymentToEpic copies a payment record into the item-side payment table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PickGold.Database;
using static Arguments.Named;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 出货订单处理
    /// </summary>
    public partial class Order : IBusiness.RemotingObject, IBusiness.Gold.Sale.IOrder
    {

        #region 私有功能
        /// <summary>
        /// 写订单支付信息
        /// </summary>
        /// <param name="paymentinfo">订单支付信息实体</param>
        /// <returns>返回是否成功</returns>
        private bool AddPaymentToEpic(Model.PaymentPaypal paymentinfo)
        {
            // The data-access object and an empty row are built here, and the row is then filled
            // field by field from the payment entity.
            IOSS3.Item.SQLServerDAL.OrderPaymentInfo orderpayment = new IOSS3.Item.SQLServerDAL.OrderPaymentInfo();
            IOSS3.Item.Model.Itm_OrderPaymentInfo model = new IOSS3.Item.Model.Itm_OrderPaymentInfo();

            #region 赋值
            // Most source fields carry a Price prefix that the target drops: PriceAddress goes to
            // Address, PriceEmail to PaymentEmail, PriceId to PaymentID. Keep each pairing intact
            // when either model gains or renames a column.
            model.Guid = paymentinfo.Guid;
            model.Address = paymentinfo.PriceAddress;
            model.Country = paymentinfo.PriceCountry;
            model.AddressCheck = paymentinfo.PriceAddressChecked;
            model.CurrencyType = paymentinfo.CurrencyType;
            model.EmailCheck = paymentinfo.PriceEmailChecked;
            model.FaxNum = paymentinfo.PriceFax;
            model.Handing = paymentinfo.Handing;
            model.OperatorName = paymentinfo.OperateUserName;
            model.OperatorTime = paymentinfo.OperateTime;
            // GuidOrder on the source becomes OrderGuid on the target, which links this payment
            // row to its sale order.
            model.OrderGuid = paymentinfo.GuidOrder;
            model.PaymentEmail = paymentinfo.PriceEmail;
            model.PaymentID = paymentinfo.PriceId;
            model.PaymentIP = paymentinfo.PriceIP;
            model.PayTime = paymentinfo.PriceTime;
            model.PhoneNum = paymentinfo.PricePhone;
            model.Price = paymentinfo.Price;
            model.Status = paymentinfo.PriceStatus;
            model.UserName = paymentinfo.PriceFullname;
            model.ZipCode = paymentinfo.PriceZipCode;
            model.AccountValue = paymentinfo.AccountValue;
            model.CreditCardType = paymentinfo.CreditcardType;
            model.ItemName = paymentinfo.ItemName;
            // The parent transaction id is carried from PTxnID.
            model.ParentTxnId = paymentinfo.PTxnID;
            #endregion

            // The method's result is whatever the insert reports; no other checks or side effects
            // happen here.
            return orderpayment.Add(model);
        }
        #endregion

        #region IOrder成员
        /// <summary>
        /// 验证订单,修改订单状态为验证通过准备发货
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operateuser">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetCheck(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operateuser)
        {
            // The order is read fresh from the database rather than from a cache. Only orders that
            // are new, waiting for check or marked as problems may pass verification; any other
            // status, or a missing order, returns false before anything is written.
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            if (tmpsale == null || (tmpsale.Status != (int)SaleOrderStatus.WaitCheck &&
                tmpsale.Status != (int)SaleOrderStatus.New &&
                tmpsale.Status != (int)SaleOrderStatus.Problem))
                return false;

            #region 判断自动渠道
            // The filter keys the extend-config lookup on the order's game server code, so the
            // routing decision depends only on the server.
            Hashtable search = new Hashtable();
            search.Add(Model.ARule.GameServerExtendConfig.GameServerCode, tmpsale.GameServerCode);
            // Only the first returned config is consulted below. An empty list sends the order
            // down the normal shipping branch.
            System.Collections.Generic.IList<Model.GameServerExtendConfig> extendlist = DAL.StockChannel.SelectGameServerExtendConfigList(search);
            #endregion

            #region 处理自动渠道订单
            // The auto-channel path is taken only when a first config exists, is non-null and has
            // IsAutoChannel set to true; a false or null flag falls through to the else branch.
            if (extendlist.Count > 0 && extendlist[0] != null && extendlist[0].IsAutoChannel == true)
            {

                Hashtable hs = new Hashtable();
                // Auto-channel orders go to WaitChannel instead of WaitFahuo. On this path the
                // bonus column is overwritten with TradeValue as given, while the other branch
                // adds a positive TradeValue to the existing bonus.
                hs.Add(Model.ARule.SaleOrderInfo.OrderStatus, (int)SaleOrderStatus.WaitChannel);
                hs.Add(Model.ARule.SaleOrderInfo.BonusValue, handleargs.TradeValue);
                hs.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
                hs.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
                hs.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);
                // OrderKind is only written when OtherData holds a boxed int. Any other type,
                // including null, leaves the stored kind unchanged.
                if (handleargs.OtherData is int)//订单类型
                    hs.Add(Model.ARule.SaleOrderInfo.OrderKind, (int)handleargs.OtherData);
                // A failed update returns false with no mail, cache, trigger or log side effects.
                if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                    return false;

                // Outside the form host the database change is the whole operation, so success is
                // reported straight away.
                if (Common.RunAtForm == false)
                    return true;

                // Mail is sent while tmpsale.Status still holds the status loaded from the
                // database, so the mail sees the old-to-new transition. Moving this below the
                // in-memory assignment would pass the new status twice.
                SentMail(tmpsale, tmpsale.Status, SaleOrderStatus.WaitChannel, null, 0);

                #region 缓存
                // The order is cleared from all four status caches it might sit in, because the
                // starting status may be New, WaitCheck or Problem.
                CacheManager.GoldSaleOrderNewRemove(tmpsale.Guid);
                CacheManager.GoldSaleOrderWaitCheckRemove(tmpsale.Guid);
                CacheManager.GoldSaleOrderSendingRemove(tmpsale.Guid);
                CacheManager.GoldSaleOrderProblemRemove(tmpsale.Guid);
                // The loaded object is brought in line with what was written to the database
                // before it is handed to the trigger.
                tmpsale.Status = (int)SaleOrderStatus.WaitChannel;
                tmpsale.LockStatus = (int)LockStatus.Normal;
                tmpsale.LockUserCode = string.Empty;
                tmpsale.LockUserName = string.Empty;

                // Auto-channel orders are not inserted into any local status cache; the stock
                // channel client trigger receives the whole order instead.
                Trigger.StockChannelClientAddCall(BLL.Event.EventType.Add, tmpsale);
                #endregion
                #region 记日志
                // A log entry is written only when an operator is supplied. The operator's note
                // from HandleLog is appended in brackets only when it is neither null nor empty.
                if (operateuser != null)
                {
                    Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                    saleorderlog.CreateTime = System.DateTime.Now;
                    // Each log row gets a freshly generated identifier from the database library.
                    saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    saleorderlog.GuidOrder = handleargs.OrderGuid;
                    saleorderlog.OrderTime = handleargs.OrderTime;
                    saleorderlog.OrderStatus = (int)SaleOrderStatus.WaitChannel;
                    saleorderlog.LogConetent = "通过验证执行渠道发货" + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                    saleorderlog.State = (int)AuditStatus.Unaudit;
                    this.LogAdd(saleorderlog, operateuser);
                }
                #endregion
                return true;
            }
            #endregion
            else
            {
                #region 更新某订单为VIP订单及其他操作
                // VipOrderSet runs before the status change and reports whether the order
                // qualified as VIP. When it did, the in-memory type and the sending cache are
                // updated at once.
                if (SQLServerImp.SaleOrderOperation.Value.VipOrderSet(handleargs.OrderGuid))
                {
                    tmpsale.OrderType = (int)SaleOrderType.Vip;

                    CacheManager.GoldSaleOrderSendingUpdate(tmpsale);
                }
                #endregion
                #region 修改订单状态，并更新缓存
                string tmplog = "";
                Hashtable hs = new Hashtable();
                hs.Add(Model.ARule.SaleOrderInfo.OrderStatus, (int)SaleOrderStatus.WaitFahuo);

                // Only a positive gift amount changes the bonus. For example, a stored bonus of
                // 100 and a TradeValue of 20 write 120 and add the text "，赠送量：20" to the log. Zero
                // or a negative amount leaves both untouched.
                if (handleargs.TradeValue > 0)//赠送金额为正
                {
                    tmpsale.BonusValue += handleargs.TradeValue;
                    hs.Add(Model.ARule.SaleOrderInfo.BonusValue, tmpsale.BonusValue);
                    tmplog = "，赠送量：" + handleargs.TradeValue.ToString();
                }

                // Verification always releases any lock held on the order, so another operator can
                // pick it up next.
                hs.Add(Model.ARule.SaleOrderInfo.LockStatus, (int)LockStatus.Normal);
                hs.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
                hs.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);
                if (handleargs.OtherData is int)//订单类型
                    hs.Add(Model.ARule.SaleOrderInfo.OrderKind, (int)handleargs.OtherData);
                // When this update fails, the VIP change made above has already been applied.
                if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                    return false;
                #endregion
                if (Common.RunAtForm == false)
                    return true;

                // The old status is still in tmpsale here, so the mail reports the real transition
                // into WaitFahuo.
                SentMail(tmpsale, tmpsale.Status, SaleOrderStatus.WaitFahuo, "准备发货", 0);
                // Stock value is recalculated for the order's game server, passing the fixed code
                // string as given. SetWaitCheck and SetStop make the same call when an order
                // leaves WaitFahuo.
                BLL.Gold.Stock.Product.ValueChange("15995", tmpsale.GameServerCode);
                #region 缓存
                // The order is removed from every status cache it could occupy before it is
                // inserted into the sending cache as WaitFahuo.
                CacheManager.GoldSaleOrderNewRemove(tmpsale.Guid);
                CacheManager.GoldSaleOrderWaitCheckRemove(tmpsale.Guid);
                CacheManager.GoldSaleOrderSendingRemove(tmpsale.Guid);
                CacheManager.GoldSaleOrderProblemRemove(tmpsale.Guid);
                tmpsale.Status = (int)SaleOrderStatus.WaitFahuo;
                tmpsale.LockStatus = (int)LockStatus.Normal;
                tmpsale.LockUserCode = string.Empty;
                tmpsale.LockUserName = string.Empty;

                // This insert must come after the in-memory fields are set, so the cached copy
                // shows WaitFahuo and no lock.
                CacheManager.GoldSaleOrderSendingInsert(tmpsale);

                //记录当前区售出
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("GameServerCode", tmpsale.GameServerCode);
                data.Add("SaleValue", tmpsale.SaleTotalValue);
                // The server's sold value is raised by the order total. SetWaitCheck and SetStop
                // post the negated total to undo this when an order leaves WaitFahuo.
                Trigger.SysSaleOrderValueCall(BLL.Event.EventType.Add, data);

                // Without an operator the method stops here and skips the rebate request, the CRM
                // push and the log, even though the status and caches are already updated.
                if (operateuser == null)
                    return true;

                #region 申请待返点RMB
                // A rebate request is only attempted for orders with a non-empty email that
                // resolves to a known player.
                if (tmpsale.Email != string.Empty)
                {
                    Guid used = Guid.Empty;
                    // The player lookup is by email alone; the second argument is passed empty and
                    // the ref Guid starts empty.
                    Dictionary<string, object> result = BLL.CRM.Player.UserGuidGetByEmail(tmpsale.Email, string.Empty, ref used);
                    // A null result or one without a Guid key skips the rebate silently. Name is
                    // read directly, so the lookup must return a Name key whenever it returns
                    // Guid.
                    if (result != null && result.ContainsKey("Guid"))
                    {
                        Guid useguid = (Guid)result["Guid"];
                        string username = result["Name"].ToString();
                        // Both an actual player Guid and a non-empty name are needed before a
                        // reminder is raised.
                        if (useguid != Guid.Empty && username != string.Empty)
                        {
                            Entity.CRMGoldOrder tmpcrmorder = new Entity.CRMGoldOrder();
                            tmpcrmorder.CreateTime = tmpsale.CreateTime;
                            tmpcrmorder.GameServerCode = tmpsale.GameServerCode;
                            tmpcrmorder.ManageName = username;
                            tmpcrmorder.OperateUser = tmpsale.LockUserName;
                            tmpcrmorder.OrderCode = tmpsale.Code;
                            tmpcrmorder.OrderValue = tmpsale.SaleTotalValue;
                            // The CRM order is stamped with WaitFahuo and a stored value of 0,
                            // which matches the state just written.
                            tmpcrmorder.Status = (int)SaleOrderStatus.WaitFahuo;
                            tmpcrmorder.StorageValue = 0;
                            tmpcrmorder.WebSiteMark = tmpsale.WebSiteMark;

                            // The reminder is sent as a dictionary holding an empty reminder
                            // object under "remind" and the CRM order under "crmorder"; the
                            // handler for SysRemindAddEventCall depends on these two keys.
                            Model.SysRemindInfo tmpremindinfo = new Model.SysRemindInfo();
                            Dictionary<string, object> remossdata = new Dictionary<string, object>();
                            remossdata.Add("remind", tmpremindinfo);
                            remossdata.Add("crmorder", tmpcrmorder);
                            Trigger.SysRemindAddEventCall(BLL.Event.EventType.Add, remossdata);
                        }
                    }
                }
                #endregion
                #endregion
                #region CRM
                // When running alongside CRM, only the order Guid and its new status are pushed,
                // through OrderOperate.
                if (Common.RunAtCrm == true)
                {
                    Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                    tmpcrminfo.Guid = tmpsale.Guid;
                    tmpcrminfo.Status = (int)SaleOrderStatus.WaitFahuo;
                    BLL.CRM.CRMOrderCall.OrderOperate(tmpcrminfo);
                }
                #endregion
                #region 记日志
                if (operateuser != null)
                {
                    Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                    saleorderlog.CreateTime = System.DateTime.Now;
                    saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    saleorderlog.GuidOrder = handleargs.OrderGuid;
                    saleorderlog.OrderTime = handleargs.OrderTime;
                    saleorderlog.OrderStatus = (int)SaleOrderStatus.WaitFahuo;
                    // tmplog carries the gift amount text only when a positive TradeValue was
                    // applied above, so the log shows the bonus that was granted.
                    saleorderlog.LogConetent = "通过验证执行发货" + tmplog + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                    saleorderlog.State = (int)AuditStatus.Unaudit;
                    this.LogAdd(saleorderlog, operateuser);
                }
                #endregion


                return true;
            }
        }
        /// <summary>
        /// 设置待审核订单状态
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operater">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetWaitCheck(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            // Unlike SetCheck, this accepts an order in any status and moves it back to WaitCheck.
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            if (tmpsale == null)
                return false;

            #region 修改订单状态，并更新缓存
            Hashtable hs = new Hashtable();
            hs.Add(Model.ARule.SaleOrderInfo.OrderStatus, (int)SaleOrderStatus.WaitCheck);

            hs.Add(Model.ARule.SaleOrderInfo.LockStatus, (int)LockStatus.Normal);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);
            // The database update comes first. A failure returns false before any cache or
            // accounting change is made.
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                return false;
            #endregion
            if (Common.RunAtForm == false)
                return true;

            // The status passed as the old one is the status loaded at the start, because tmpsale
            // has not yet been reassigned.
            SentMail(tmpsale, tmpsale.Status, SaleOrderStatus.WaitCheck, null, 0);
            #region 缓存
            CacheManager.GoldSaleOrderNewRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderWaitCheckRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderSendingRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderProblemRemove(tmpsale.Guid);
            // Leaving WaitFahuo reverses what SetCheck did for that state. Stock value is
            // recalculated, and the sold value is lowered by the order total; an order of 500
            // posts SaleValue -500 to cancel the +500 from verification.
            if (tmpsale.Status == (int)SaleOrderStatus.WaitFahuo)
            {
                BLL.Gold.Stock.Product.ValueChange("15995", tmpsale.GameServerCode);

                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("GameServerCode", tmpsale.GameServerCode);
                data.Add("SaleValue", -tmpsale.SaleTotalValue);
                Trigger.SysSaleOrderValueCall(BLL.Event.EventType.Add, data);
            }
            tmpsale.Status = (int)SaleOrderStatus.WaitCheck;
            tmpsale.LockStatus = (int)LockStatus.Normal;
            tmpsale.LockUserCode = string.Empty;
            tmpsale.LockUserName = string.Empty;

            // After the order is cleared from all four caches, it is placed in the WaitCheck cache
            // alone, with its lock cleared to match the database.
            CacheManager.GoldSaleOrderWaitCheckInsert(tmpsale);
            #endregion
            #region CRM
            // CRM receives the WaitCheck status so its copy of the order follows the same
            // transition.
            if (Common.RunAtCrm == true)
            {
                Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                tmpcrminfo.Guid = tmpsale.Guid;
                tmpcrminfo.Status = (int)SaleOrderStatus.WaitCheck;
                BLL.CRM.CRMOrderCall.OrderOperate(tmpcrminfo);
            }
            #endregion
            #region 记日志
            if (operater != null)
            {
                Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                saleorderlog.CreateTime = System.DateTime.Now;
                saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                saleorderlog.GuidOrder = handleargs.OrderGuid;
                saleorderlog.OrderTime = handleargs.OrderTime;
                saleorderlog.OrderStatus = (int)SaleOrderStatus.WaitCheck;
                saleorderlog.LogConetent = "设置成待验证单" + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                saleorderlog.State = (int)AuditStatus.Unaudit;
                this.LogAdd(saleorderlog, operater);
            }
            #endregion

            return true;
        }
        /// <summary>
        /// 设置问题订单状态
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operater">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetProblem(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            // Any existing status may be marked as a problem; only a missing order is rejected.
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            if (tmpsale == null)
                return false;

            #region 修改订单状态，并更新缓存
            Hashtable hs = new Hashtable();
            hs.Add(Model.ARule.SaleOrderInfo.OrderStatus, (int)SaleOrderStatus.Problem);

            hs.Add(Model.ARule.SaleOrderInfo.LockStatus, (int)LockStatus.Normal);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);
            // Lock fields are cleared together with the status in one update, so a failure leaves
            // the order exactly as it was.
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                return false;
            #endregion
            if (Common.RunAtForm == false)
                return true;

            // Mail is sent before tmpsale.Status is overwritten, so the previous status reaches
            // it.
            SentMail(tmpsale, tmpsale.Status, SaleOrderStatus.Problem, null, 0);
            #region 缓存
            CacheManager.GoldSaleOrderNewRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderWaitCheckRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderSendingRemove(tmpsale.Guid);
            CacheManager.GoldStockOrderProblemRemove(tmpsale.Guid);

            // The order is also taken off the stranded list by Guid, since a stranded order can be
            // marked as a problem directly.
            Trigger.SaleOrderCall(BLL.Event.EventType.Remove, "stranded", tmpsale.Guid);

            tmpsale.Status = (int)SaleOrderStatus.Problem;
            tmpsale.LockStatus = (int)LockStatus.Normal;
            tmpsale.LockUserCode = string.Empty;
            tmpsale.LockUserName = string.Empty;

            // The order enters the problem cache with its in-memory status and lock already
            // matching the database.
            CacheManager.GoldSaleOrderProblemInsert(tmpsale);
            #endregion
            #region CRM
            if (Common.RunAtCrm == true)
            {
                Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                tmpcrminfo.Guid = tmpsale.Guid;
                tmpcrminfo.Status = (int)SaleOrderStatus.Problem;
                BLL.CRM.CRMOrderCall.OrderOperate(tmpcrminfo);
            }
            #endregion
            #region 记日志
            if (operater != null)
            {
                Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                saleorderlog.CreateTime = System.DateTime.Now;
                saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                saleorderlog.GuidOrder = handleargs.OrderGuid;
                saleorderlog.OrderTime = handleargs.OrderTime;
                saleorderlog.OrderStatus = (int)SaleOrderStatus.Problem;
                saleorderlog.LogConetent = "设置成问题单" + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                saleorderlog.State = (int)AuditStatus.Unaudit;
                this.LogAdd(saleorderlog, operater);
            }
            #endregion

            return true;
        }
        /// <summary>
        /// 设置优先产品订单
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operater">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetFirst(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            // Setting the priority flag leaves status and lock untouched; only the OrderType bit
            // field changes.
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            if (tmpsale == null)
                return false;

            #region 修改订单状态，并更新缓存
            Hashtable hs = new Hashtable();
            // Bitwise OR keeps every other type bit and makes the call idempotent; an order that
            // already has the flag is written back unchanged.
            hs.Add(Model.ARule.SaleOrderInfo.OrderType, tmpsale.OrderType | (int)SaleOrderType.FirstOrder);
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                return false;
            #endregion
            // Outside the form host no cache, CRM or log work follows the database write.
            if (Common.RunAtForm == false)
                return true;

            #region 缓存
            // The same OR is applied in memory so the sending cache holds the new type. Only the
            // sending cache is refreshed here, whatever the order's status.
            tmpsale.OrderType = tmpsale.OrderType | (int)SaleOrderType.FirstOrder;
            CacheManager.GoldSaleOrderSendingUpdate(tmpsale);
            #endregion
            #region CRM
            if (Common.RunAtCrm == true)
            {
                Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                tmpcrminfo.Guid = tmpsale.Guid;
                tmpcrminfo.OrderType = tmpsale.OrderType;
                // Type changes go to CRM through OrderUpdate with OrderType set, not through
                // OrderOperate as status changes do.
                BLL.CRM.CRMOrderCall.OrderUpdate(tmpcrminfo);
            }
            #endregion
            #region 记日志
            if (operater != null)
            {
                Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                saleorderlog.CreateTime = System.DateTime.Now;
                saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                saleorderlog.GuidOrder = handleargs.OrderGuid;
                saleorderlog.OrderTime = handleargs.OrderTime;
                // The log records the order's current, unchanged status, since this action does
                // not move it between states.
                saleorderlog.OrderStatus = tmpsale.Status;
                saleorderlog.LogConetent = "设置VIP" + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                saleorderlog.State = (int)AuditStatus.Unaudit;
                this.LogAdd(saleorderlog, operater);
            }
            #endregion

            return true;
        }
        /// <summary>
        /// 设置取消优先产品订单
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operater">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetFirstCancel(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            if (tmpsale == null)
                return false;

            #region 修改订单状态，并更新缓存
            Hashtable hs = new Hashtable();
            // OR-ing the flag in and then subtracting it always clears exactly that bit, whether
            // it was set or not. If the flag bit were 2, type 3 gives (3|2)-2 = 1 and type 1 gives
            // (1|2)-2 = 1, so no other bit is disturbed and the value never goes negative.
            hs.Add(Model.ARule.SaleOrderInfo.OrderType, (tmpsale.OrderType | (int)SaleOrderType.FirstOrder) - (int)SaleOrderType.FirstOrder);
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                return false;

            #endregion
            if (Common.RunAtForm == false)
                return true;

            #region 缓存
            // The in-memory type is cleared with the same expression before the sending cache is
            // refreshed, so the cache and the database agree.
            tmpsale.OrderType = (tmpsale.OrderType | (int)SaleOrderType.FirstOrder) - (int)SaleOrderType.FirstOrder;
            CacheManager.GoldSaleOrderSendingUpdate(tmpsale);
            #endregion
            #region CRM
            if (Common.RunAtCrm == true)
            {
                Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                tmpcrminfo.Guid = tmpsale.Guid;
                tmpcrminfo.OrderType = tmpsale.OrderType;
                BLL.CRM.CRMOrderCall.OrderUpdate(tmpcrminfo);
            }
            #endregion
            #region 记日志
            if (operater != null)
            {
                Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                saleorderlog.CreateTime = System.DateTime.Now;
                saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                saleorderlog.GuidOrder = handleargs.OrderGuid;
                saleorderlog.OrderTime = handleargs.OrderTime;
                saleorderlog.OrderStatus = tmpsale.Status;
                saleorderlog.LogConetent = "取消VIP" + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                saleorderlog.State = (int)AuditStatus.Unaudit;
                this.LogAdd(saleorderlog, operater);
            }
            #endregion

            return true;
        }
        /// <summary>
        /// 设置退款处理订单状态
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operater">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetRefund(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            // Any status may be sent to refund handling; only a missing order is rejected.
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            if (tmpsale == null)
                return false;

            #region 修改订单状态，并更新缓存
            Hashtable hs = new Hashtable();
            hs.Add(Model.ARule.SaleOrderInfo.OrderStatus, (int)SaleOrderStatus.Refunds);

            hs.Add(Model.ARule.SaleOrderInfo.LockStatus, (int)LockStatus.Normal);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                return false;
            #endregion
            if (Common.RunAtForm == false)
                return true;
            // The refund transition mails the original status as the old one.
            SentMail(tmpsale, tmpsale.Status, SaleOrderStatus.Refunds, null, 0);
            #region 缓存
            // The order is only removed from the four status caches here. It is not inserted
            // anywhere, and tmpsale keeps its old status and lock in memory.
            CacheManager.GoldSaleOrderNewRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderSendingRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderProblemRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderWaitCheckRemove(tmpsale.Guid);
            #endregion
            #region CRM
            if (Common.RunAtCrm == true)
            {
                Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                tmpcrminfo.Guid = tmpsale.Guid;
                tmpcrminfo.Status = (int)SaleOrderStatus.Refunds;
                BLL.CRM.CRMOrderCall.OrderOperate(tmpcrminfo);
            }
            #endregion
            #region 记日志
            if (operater != null)
            {
                Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                saleorderlog.CreateTime = System.DateTime.Now;
                saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                saleorderlog.GuidOrder = handleargs.OrderGuid;
                saleorderlog.OrderTime = handleargs.OrderTime;
                saleorderlog.OrderStatus = (int)SaleOrderStatus.Refunds;
                // The refund amount appears only in the log text, taken from TradeValue. This
                // method writes no amount to the order row.
                saleorderlog.LogConetent = "设置退款处理，退款金额为：" + handleargs.TradeValue + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                saleorderlog.State = (int)AuditStatus.Unaudit;
                this.LogAdd(saleorderlog, operater);
            }
            #endregion

            return true;
        }
        /// <summary>
        /// 设置挂起订单状态
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operater">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetPause(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            // Pausing is allowed from any status; SetActive later accepts only orders in this
            // paused state.
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            if (tmpsale == null)
                return false;

            #region 修改订单状态，并更新缓存
            Hashtable hs = new Hashtable();
            hs.Add(Model.ARule.SaleOrderInfo.OrderStatus, (int)SaleOrderStatus.Guaqi);

            hs.Add(Model.ARule.SaleOrderInfo.LockStatus, (int)LockStatus.Normal);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                return false;
            #endregion
            if (Common.RunAtForm == false)
                return true;

            // Mail reports the move from the loaded status into the paused state.
            SentMail(tmpsale, tmpsale.Status, SaleOrderStatus.Guaqi, null, 0);
            #region 缓存
            // The order is dropped from the new, sending and problem caches. The WaitCheck cache
            // is not touched here, and no paused cache is filled.
            CacheManager.GoldSaleOrderNewRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderSendingRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderProblemRemove(tmpsale.Guid);
            #endregion
            #region CRM
            if (Common.RunAtCrm == true)
            {
                Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                tmpcrminfo.Guid = tmpsale.Guid;
                tmpcrminfo.Status = (int)SaleOrderStatus.Guaqi;
                BLL.CRM.CRMOrderCall.OrderOperate(tmpcrminfo);
            }
            #endregion
            #region 记日志
            // The log uses the same pattern as the other transitions: a fixed text, plus the
            // bracketed note when HandleLog is non-empty.
            if (operater != null)
            {
                Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                saleorderlog.CreateTime = System.DateTime.Now;
                saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                saleorderlog.GuidOrder = handleargs.OrderGuid;
                saleorderlog.OrderTime = handleargs.OrderTime;
                saleorderlog.OrderStatus = (int)SaleOrderStatus.Guaqi;
                saleorderlog.LogConetent = "设置订单挂起" + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                saleorderlog.State = (int)AuditStatus.Unaudit;
                this.LogAdd(saleorderlog, operater);
            }
            #endregion

            return true;
        }
        /// <summary>
        /// 设置激活挂起订单
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operater">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetActive(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            // Only a paused order can be activated. Any other status, or a missing order, returns
            // false with nothing changed.
            if (tmpsale == null || tmpsale.Status != (int)SaleOrderStatus.Guaqi)
                return false;

            #region 修改订单状态，并更新缓存
            Hashtable hs = new Hashtable();
            // Activation puts the order back to New with the lock cleared, so it re-enters the
            // normal flow and must pass SetCheck again.
            hs.Add(Model.ARule.SaleOrderInfo.OrderStatus, (int)SaleOrderStatus.New);

            hs.Add(Model.ARule.SaleOrderInfo.LockStatus, (int)LockStatus.Normal);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                return false;
            #endregion
            if (Common.RunAtForm == false)
                return true;
            // Since the starting status is always the paused one, the mail always reports the
            // paused-to-new transition.
            SentMail(tmpsale, tmpsale.Status, SaleOrderStatus.New, null, 0);
            #region 缓存
            tmpsale.Status = (int)SaleOrderStatus.New;
            tmpsale.LockStatus = (int)LockStatus.Normal;
            tmpsale.LockUserCode = string.Empty;
            tmpsale.LockUserName = string.Empty;

            // No cache removals come first, because SetPause already took the order out of the
            // new, sending and problem caches. The order is simply inserted into the new-order
            // cache.
            CacheManager.GoldSaleOrderNewInsert(tmpsale);
            #endregion
            #region CRM
            if (Common.RunAtCrm == true)
            {
                Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                tmpcrminfo.Guid = tmpsale.Guid;
                tmpcrminfo.Status = (int)SaleOrderStatus.New;
                BLL.CRM.CRMOrderCall.OrderOperate(tmpcrminfo);
            }
            #endregion
            #region 记日志
            if (operater != null)
            {
                Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                saleorderlog.CreateTime = System.DateTime.Now;
                saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                saleorderlog.GuidOrder = handleargs.OrderGuid;
                saleorderlog.OrderTime = handleargs.OrderTime;
                saleorderlog.OrderStatus = (int)SaleOrderStatus.New;
                saleorderlog.LogConetent = "激活挂起订单" + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                saleorderlog.State = (int)AuditStatus.Unaudit;
                this.LogAdd(saleorderlog, operater);
            }
            #endregion

            return true;
        }
        /// <summary>
        /// 设置滞留状态订单
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operater">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetStop(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            // Any status can be moved to stranded; SetTake later requires exactly this status to
            // bring the order back.
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            if (tmpsale == null)
                return false;

            #region 修改订单状态，并更新缓存
            Hashtable hs = new Hashtable();
            hs.Add(Model.ARule.SaleOrderInfo.OrderStatus, (int)SaleOrderStatus.Zhiliu);

            hs.Add(Model.ARule.SaleOrderInfo.LockStatus, (int)LockStatus.Normal);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                return false;
            #endregion
            if (Common.RunAtForm == false)
                return true;

            // Mail sees the status held before the change, because tmpsale is reassigned only
            // after the rollback check below.
            SentMail(tmpsale, tmpsale.Status, SaleOrderStatus.Zhiliu, null, 0);
            #region 缓存
            CacheManager.GoldSaleOrderNewRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderSendingRemove(tmpsale.Guid);
            CacheManager.GoldSaleOrderProblemRemove(tmpsale.Guid);

            // Same reversal as in SetWaitCheck: a shipping-ready order that becomes stranded has
            // its stock value recalculated and its sale total subtracted from the server's sold
            // value.
            if (tmpsale.Status == (int)SaleOrderStatus.WaitFahuo)
            {
                BLL.Gold.Stock.Product.ValueChange("15995", tmpsale.GameServerCode);
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("GameServerCode", tmpsale.GameServerCode);
                data.Add("SaleValue", -tmpsale.SaleTotalValue);
                Trigger.SysSaleOrderValueCall(BLL.Event.EventType.Add, data);
            }

            // The in-memory fields are updated before the stranded trigger so the listener
            // receives the order in its new state.
            tmpsale.Status = (int)SaleOrderStatus.Zhiliu;
            tmpsale.LockStatus = (int)LockStatus.Normal;
            tmpsale.LockUserCode = string.Empty;
            tmpsale.LockUserName = string.Empty;

            #region 加入滞留
            // Stranded orders are added to a separate list through the trigger, passing the whole
            // order object. Removal in SetTake and SetProblem passes only the Guid.
            Trigger.SaleOrderCall(BLL.Event.EventType.Add, "stranded", tmpsale);
            #endregion
            #endregion
            #region CRM
            if (Common.RunAtCrm == true)
            {
                Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                tmpcrminfo.Guid = tmpsale.Guid;
                tmpcrminfo.Status = (int)SaleOrderStatus.Zhiliu;
                BLL.CRM.CRMOrderCall.OrderOperate(tmpcrminfo);
            }
            #endregion
            #region 记日志
            if (operater != null)
            {
                Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                saleorderlog.CreateTime = System.DateTime.Now;
                saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                saleorderlog.GuidOrder = handleargs.OrderGuid;
                saleorderlog.OrderTime = handleargs.OrderTime;
                saleorderlog.OrderStatus = (int)SaleOrderStatus.Zhiliu;
                saleorderlog.LogConetent = "设置滞留单" + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                saleorderlog.State = (int)AuditStatus.Unaudit;
                this.LogAdd(saleorderlog, operater);
            }
            #endregion
            return true;
        }
        /// <summary>
        /// 设置取出滞留订单
        /// </summary>
        /// <param name="handleargs">操作参数</param>
        /// <param name="operater">操作者</param>
        /// <returns>操作是否成功</returns>
        public bool SetTake(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            Model.SaleOrderInfo tmpsale = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            // Only a stranded order can be taken out. Any other status, or a missing order,
            // returns false.
            if (tmpsale == null || tmpsale.Status != (int)SaleOrderStatus.Zhiliu)
                return false;

            #region 修改订单状态，并更新缓存
            Hashtable hs = new Hashtable();
            // Taking an order out of the stranded list sends it to Problem, not back to its status
            // before it was stranded.
            hs.Add(Model.ARule.SaleOrderInfo.OrderStatus, (int)SaleOrderStatus.Problem);

            hs.Add(Model.ARule.SaleOrderInfo.LockStatus, (int)LockStatus.Normal);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hs.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, handleargs.OrderGuid))
                return false;
            #endregion
            if (Common.RunAtForm == false)
                return true;
            // Because the starting status is always stranded, the mail reports the move from
            // stranded to Problem.
            SentMail(tmpsale, tmpsale.Status, SaleOrderStatus.Problem, null, 0);
            #region 缓存
            // The stranded-list entry is removed by Guid before the order is placed in the problem
            // cache, so it does not stay listed in both.
            Trigger.SaleOrderCall(BLL.Event.EventType.Remove, "stranded", tmpsale.Guid);

            tmpsale.Status = (int)SaleOrderStatus.Problem;
            tmpsale.LockStatus = (int)LockStatus.Normal;
            tmpsale.LockUserCode = string.Empty;
            tmpsale.LockUserName = string.Empty;

            // The order enters the problem cache with status, lock and lock user already matching
            // the row written above.
            CacheManager.GoldSaleOrderProblemInsert(tmpsale);
            #endregion
            #region CRM
            if (Common.RunAtCrm == true)
            {
                Model.CRMOrderInfo tmpcrminfo = new Model.CRMOrderInfo();
                tmpcrminfo.Guid = tmpsale.Guid;
                tmpcrminfo.Status = (int)SaleOrderStatus.Problem;
                BLL.CRM.CRMOrderCall.OrderOperate(tmpcrminfo);
            }
            #endregion
            #region 记日志
            // When no operator is given, the status change still stands but no log row is
            // recorded.
            if (operater != null)
            {
                Model.SaleOrderLog saleorderlog = new Model.SaleOrderLog();
                saleorderlog.CreateTime = System.DateTime.Now;
                saleorderlog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                saleorderlog.GuidOrder = handleargs.OrderGuid;
                saleorderlog.OrderTime = handleargs.OrderTime;
                saleorderlog.OrderStatus = (int)SaleOrderStatus.Problem;
                saleorderlog.LogConetent = "取出滞留单" + ((handleargs.HandleLog == null || handleargs.HandleLog == string.Empty) ? "" : " 备注：[" + handleargs.HandleLog + "]");
                saleorderlog.State = (int)AuditStatus.Unaudit;
                this.LogAdd(saleorderlog, operater);
            }
            #endregion
            return true;
        }
        #endregion
    }
}
