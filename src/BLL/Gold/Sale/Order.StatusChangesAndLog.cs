/*
 * Moves gold sale orders from one status to another when an operator asks, and records each move
 * in the order's follow-up log. Each Set method reads the order and returns false if it is missing
 * or in a status the action does not accept. It then writes the new status and a cleared lock
 * (LockStatus 0, empty lock user code and name) in one update. After a successful write the method
 * returns true at once unless Common.RunAtForm is set; otherwise it sends the status mail, adjusts
 * order caches, stock and sales figures where needed, pushes the new status to CRM when
 * Common.RunAtCrm is set, and calls LogAdd if an operator was given. GetLogList reads those log
 * rows back for one order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;

using Entity;
using MailModel;
using Model;
using PickGold.Database;

using static Arguments.Named;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 金币出售订单类
    /// </summary>
    public partial class Order : IBusiness.RemotingObject,IBusiness.Gold.Sale.IOrder
    {
        /// <summary>
        /// 执行作弊
        /// </summary>
        /// <param name="handleargs">订单处理参数，OtherData 为欺诈单状态</param>
        /// <param name="operater">操作用户</param>
        /// <returns>是否执行成功</returns>
        public bool SetCheat(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            //取订单信息
            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            // A missing order fails before anything is written, so the false result means nothing
            // changed.
            if (order == null) return false;

            //执行设置
            Hashtable hash = new Hashtable();
            Arguments.Named.SaleOrderStatus status;
            // Unboxing handleargs.OtherData to the enum throws when it is null or holds a boxed
            // value of an incompatible type. The catch turns any such failure into SuspectFraud,
            // so a caller that passes no status still marks the order as suspected fraud. A boxed
            // enum value or boxed int passes through unchanged.
            try
            {
                status = (Arguments.Named.SaleOrderStatus)handleargs.OtherData;
            }
            catch
            {
                status = SaleOrderStatus.SuspectFraud;
            }
            // The status written is whatever was chosen above, so it can be any status the caller
            // boxes into OtherData, not only a fraud status.
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)status);
            // Clearing the three lock fields releases any operator lock on the order within the
            // same update as the status change.
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);

            // If the update fails the method reports false and none of the mail, cache, trigger,
            // CRM or log steps run.
            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, handleargs.OrderGuid)) return false;




            //若不是窗体执行
            if (!Common.RunAtForm) return true;


            // order.Status still holds the status read before the update, so the mail receives the
            // previous status and the target status.
            SentMail(order, order.Status, status, null, 0);

            // The order is dropped from the new, sending and problem caches whatever its previous
            // status, and no cache insert follows.
            CacheManager.GoldSaleOrderNewRemove(order.Guid);
            CacheManager.GoldSaleOrderSendingRemove(order.Guid);
            CacheManager.GoldSaleOrderProblemRemove(order.Guid);
            // The wait-check cache is cleared only when the status read from the database was
            // WaitCheck.
            if (order.Status == (int)SaleOrderStatus.WaitCheck)
                CacheManager.GoldSaleOrderWaitCheckRemove(order.Guid);

            // From here order.Status holds the target status. The Sending check below tests the
            // status the order had before, kept in oldstatus.
            int oldstatus = order.Status;
            // Updating the in-memory copy after the database write keeps it in step with the row,
            // so the trigger below receives the order with its new status and no lock.
            order.Status = (int)status;
            order.LockStatus = 0;
            order.LockUserCode = string.Empty;
            order.LockUserName = string.Empty;

            Trigger.SaleOrderCall(Event.EventType.Add, "Fraud", order);

            // This block runs only when the order was Sending before this action. The sales
            // figure is then reduced by the order's total: for a total of 500 it posts -500.
            if (oldstatus == (int)SaleOrderStatus.Sending)
            {
                //加库存
                BLL.Gold.Stock.Product.ValueChange("15995", order.GameServerCode);

                //执行销售统计
                Dictionary<string, object> productvalue = new Dictionary<string, object>();
                productvalue.Add("GameServerCode", order.GameServerCode);
                productvalue.Add("SaleValue", -order.SaleTotalValue);

                // The same trigger is given positive values in SetBonus and SetResend, so the sign
                // of SaleValue decides whether the figure grows or shrinks.
                Trigger.SysSaleOrderValueCall(BLL.Event.EventType.Add, productvalue);
            }

            //CRM生成订单
            if (Common.RunAtCrm)
            {
                // CRM is given only the order Guid and the new status; no other CRMOrderInfo field
                // is set here.
                CRMOrderInfo crmorder = new CRMOrderInfo();
                crmorder.Guid = order.Guid;
                crmorder.Status = (int)status;

                BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
            }
            //插入日志信息
            if (operater == null) return true;
            // Reached only with a non-null operator. LogAdd later overwrites CreateTime and fills
            // the creator fields from the operator.
            SaleOrderLog loginfo = new SaleOrderLog();
            loginfo.CreateTime = DateTime.Now;
            loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            loginfo.GuidOrder = handleargs.OrderGuid;
            loginfo.OrderTime = handleargs.OrderTime;
            loginfo.OrderStatus = (int)status;
            // The remark is appended only when HandleLog is neither null nor empty; for HandleLog
            // "abc" the content becomes the action text followed by " 备注：[abc]".
            loginfo.LogConetent = "设置欺诈单" + (handleargs.HandleLog != null && handleargs.HandleLog != "" ? " 备注：[" + handleargs.HandleLog + "]" : "");
            // State is written as 0 in every log entry these methods create.
            loginfo.State = 0;

            LogAdd(loginfo, operater);

            return true;
        }
        /// <summary>
        /// 执行加赠
        /// </summary>
        /// <param name="handleargs">订单处理参数，TradeValue 为加赠数量</param>
        /// <param name="operater">操作人员对象</param>
        /// <returns>是否执行成功</returns>
        public bool SetBonus(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            //判断加赠数量是否负数或有效
            if (handleargs.TradeValue <= 0) return false;

            //取订单信息
            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            // The same missing-order check as the other methods; a non-positive TradeValue has
            // already been rejected above.
            if (order == null) return false;

            //判断订单是否已发货及进度条已满
            if (!((order.Status == (int)SaleOrderStatus.Complete || order.Status == (int)SaleOrderStatus.Sending)))
                return false;

            //执行加赠
            order.BonusValue = order.BonusValue + handleargs.TradeValue;

            //执行设置
            Hashtable hash = new Hashtable();
            // The bonus is cumulative: an order with BonusValue 100 given TradeValue 20 is written
            // with 120.
            hash.Add(Model.ARule.SaleOrderInfo.BonusValue, order.BonusValue);
            // The order is written back as Sending whether it was Complete or Sending, so a
            // completed order goes back into delivery.
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)SaleOrderStatus.Sending);
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);

            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, handleargs.OrderGuid)) return false;

            //若不是窗体执行
            if (!Common.RunAtForm) return true;

            // The mail gets the status read from the database (Complete or Sending) as the old
            // status, plus the extra note "订单重发".
            SentMail(order, order.Status, SaleOrderStatus.Sending, "订单重发", 0);

            // order.Status is never reassigned in this method, so the copy put into the sending
            // cache below keeps the status read from the database; only its lock fields are
            // cleared.
            order.LockStatus = 0;
            order.LockUserCode = string.Empty;
            order.LockUserName = string.Empty;

            // The order is removed from the new, problem and sending caches before being inserted
            // into the sending cache, so the insert follows the removal of any earlier sending
            // entry.
            CacheManager.GoldSaleOrderNewRemove(order.Guid);
            CacheManager.GoldSaleOrderProblemRemove(order.Guid);
            CacheManager.GoldSaleOrderSendingRemove(order.Guid);
            CacheManager.GoldSaleOrderSendingInsert(order);


            // Because order.Status still holds the old status, this runs only for an order that
            // was already Sending; a Complete order skips it. The sales figure is then raised by
            // the whole SaleTotalValue, e.g. +500 for a total of 500.
            if (order.Status == (int)SaleOrderStatus.Sending)
            {
                //加库存
                BLL.Gold.Stock.Product.ValueChange("15995", order.GameServerCode);

                //执行销售统计
                Dictionary<string, object> productvalue = new Dictionary<string, object>();
                productvalue.Add("GameServerCode", order.GameServerCode);
                productvalue.Add("SaleValue", order.SaleTotalValue);

                Trigger.SysSaleOrderValueCall(BLL.Event.EventType.Add, productvalue);
            }

            //CRM生成订单
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crmorder = new CRMOrderInfo();
                crmorder.Guid = order.Guid;
                crmorder.Status = (int)SaleOrderStatus.Sending;

                BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
            }

            //插入日志信息
            if (operater == null) return true;
            SaleOrderLog loginfo = new SaleOrderLog();
            loginfo.CreateTime = DateTime.Now;
            loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            loginfo.GuidOrder = handleargs.OrderGuid;
            loginfo.OrderTime = handleargs.OrderTime;
            // Convert.ToInt32 on the enum yields the same number as the (int) cast used in
            // SetCheat.
            loginfo.OrderStatus = Convert.ToInt32(SaleOrderStatus.Sending);
            // The log text carries the added amount, e.g. TradeValue 20 gives "增加订单赠送：20" before
            // any remark.
            loginfo.LogConetent = "增加订单赠送：" + handleargs.TradeValue.ToString() + (handleargs.HandleLog != null && handleargs.HandleLog != "" ? " 备注：[" + handleargs.HandleLog + "]" : "");
            loginfo.State = 0;

            LogAdd(loginfo, operater);

            return true;
        }
        /// <summary>
        /// 执行重发
        /// </summary>
        /// <param name="handleargs">订单处理参数，TradeValue 为重发数量</param>
        /// <param name="operater">操作人员对象</param>
        /// <returns>是否执行成功</returns>
        public bool SetResend(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            //判断加赠数量是否负数或有效
            if (handleargs.TradeValue <= 0) return false;

            //取订单信息
            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            // As in SetBonus, a missing order fails here, after a non-positive TradeValue has
            // already been rejected.
            if (order == null) return false;

            //判断订单是否已发货及进度条已满
            if (!((order.Status == (int)SaleOrderStatus.Complete || order.Status == (int)SaleOrderStatus.Sending)))
                return false;

            //执行加赠
            order.ResendNumber = order.ResendNumber + handleargs.TradeValue;
            // ResendNumber adds up the resent amounts while ResendStatus counts resend actions.
            // Starting from 0 and 0, a resend of 50 gives 50 and 1, and a further resend of 30
            // gives 80 and 2.
            order.ResendStatus = order.ResendStatus + 1;

            //执行设置
            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.SaleOrderInfo.ResendNumber, order.ResendNumber);
            hash.Add(Model.ARule.SaleOrderInfo.ResendStatus, order.ResendStatus);
            // Like SetBonus, a Complete or Sending order is written back as Sending with its lock
            // cleared.
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)SaleOrderStatus.Sending);
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);

            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, handleargs.OrderGuid)) return false;

            //若不是窗体执行
            if (!Common.RunAtForm) return true;

            // Same mail call and note as SetBonus, with the status read from the database as the
            // old status.
            SentMail(order, order.Status, SaleOrderStatus.Sending, "订单重发", 0);

            order.LockStatus = 0;
            order.LockUserCode = string.Empty;
            order.LockUserName = string.Empty;

            CacheManager.GoldSaleOrderNewRemove(order.Guid);
            CacheManager.GoldSaleOrderProblemRemove(order.Guid);
            CacheManager.GoldSaleOrderSendingRemove(order.Guid);
            CacheManager.GoldSaleOrderSendingInsert(order);

            // order.Status is unchanged in memory, so this branch runs only when the order was
            // Sending before the resend, and it adds SaleTotalValue to the sales figure.
            if (order.Status == (int)SaleOrderStatus.Sending)
            {
                //加库存
                BLL.Gold.Stock.Product.ValueChange("15995", order.GameServerCode);

                //执行销售统计
                Dictionary<string, object> productvalue = new Dictionary<string, object>();
                productvalue.Add("GameServerCode", order.GameServerCode);
                productvalue.Add("SaleValue", order.SaleTotalValue);

                Trigger.SysSaleOrderValueCall(BLL.Event.EventType.Add, productvalue);
            }

            //CRM生成订单
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crmorder = new CRMOrderInfo();
                crmorder.Guid = order.Guid;
                crmorder.Status = (int)SaleOrderStatus.Sending;

                BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
            }
            //插入日志信息
            if (operater == null) return true;
            SaleOrderLog loginfo = new SaleOrderLog();
            loginfo.CreateTime = DateTime.Now;
            loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            loginfo.GuidOrder = handleargs.OrderGuid;
            loginfo.OrderTime = handleargs.OrderTime;
            loginfo.OrderStatus = Convert.ToInt32(SaleOrderStatus.Sending);
            // The log text carries the resent amount, e.g. "增加订单重发：50" for TradeValue 50.
            loginfo.LogConetent = "增加订单重发：" + handleargs.TradeValue.ToString() + (handleargs.HandleLog != null && handleargs.HandleLog != "" ? " 备注：[" + handleargs.HandleLog + "]" : "");
            loginfo.State = 0;

            LogAdd(loginfo, operater);

            return true;
        }
        /// <summary>
        /// 设置归档
        /// </summary>
        /// <param name="handleargs">订单处理参数</param>
        /// <param name="operater">操作人员对象</param>
        /// <returns>是否执行成功</returns>
        public bool SetDocument(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            //取订单信息
            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            // There is no status check, so any existing order can be archived.
            if (order == null) return false;

            //执行设置
            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)SaleOrderStatus.Document);
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);

            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, handleargs.OrderGuid)) return false;

            //若不是窗体执行
            if (!Common.RunAtForm) return true;

            // Archiving touches no cache, stock or sales figure; after the mail only the CRM push
            // and the log follow.
            SentMail(order, order.Status, SaleOrderStatus.Document, null, 0);

            //CRM生成订单
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crmorder = new CRMOrderInfo();
                crmorder.Guid = order.Guid;
                crmorder.Status = (int)SaleOrderStatus.Document;

                BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
            }

            //插入日志信息
            if (operater == null) return true;
            SaleOrderLog loginfo = new SaleOrderLog();
            loginfo.CreateTime = DateTime.Now;
            loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            loginfo.GuidOrder = handleargs.OrderGuid;
            loginfo.OrderTime = handleargs.OrderTime;
            loginfo.OrderStatus = Convert.ToInt32(SaleOrderStatus.Document);
            loginfo.LogConetent = "设置订单归档" + (handleargs.HandleLog != null && handleargs.HandleLog != "" ? " 备注：[" + handleargs.HandleLog + "]" : "");
            loginfo.State = 0;

            LogAdd(loginfo, operater);

            return true;
        }
        /// <summary>
        /// 设置作废
        /// </summary>
        /// <param name="handleargs">订单处理参数</param>
        /// <param name="operater">操作人员对象</param>
        /// <returns>是否执行成功</returns>
        public bool SetInvalid(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            //取订单信息
            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            // There is no status check, so any existing order can be cancelled.
            if (order == null) return false;

            //执行设置
            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)SaleOrderStatus.Cancel);
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);

            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, handleargs.OrderGuid)) return false;

            //若不是窗体执行
            if (!Common.RunAtForm) return true;

            SentMail(order, order.Status, SaleOrderStatus.Cancel, null, 0);

            // The order is removed from the new, problem, sending and wait-check caches whatever
            // its previous status.
            CacheManager.GoldSaleOrderNewRemove(order.Guid);
            CacheManager.GoldSaleOrderProblemRemove(order.Guid);
            CacheManager.GoldSaleOrderSendingRemove(order.Guid);
            CacheManager.GoldSaleOrderWaitCheckRemove(order.Guid);

            if (order.Status == (int)SaleOrderStatus.WaitCheck)
                CacheManager.GoldSaleOrderWaitCheckRemove(order.Guid);

            // The trigger gets the Guid rather than the order object, with a Remove event and the
            // "stranded" key.
            Trigger.SaleOrderCall(Event.EventType.Remove, "stranded", order.Guid);

            // order.Status still holds the pre-cancel status. For an order that was Sending, the
            // sales figure is reduced by its SaleTotalValue, e.g. -300 for a total of 300.
            if (order.Status == (int)SaleOrderStatus.Sending)
            {
                //加库存
                BLL.Gold.Stock.Product.ValueChange("15995", order.GameServerCode);

                //执行销售统计
                Dictionary<string, object> productvalue = new Dictionary<string, object>();
                productvalue.Add("GameServerCode", order.GameServerCode);
                productvalue.Add("SaleValue", -order.SaleTotalValue);

                Trigger.SysSaleOrderValueCall(BLL.Event.EventType.Add, productvalue);
            }

            //CRM生成订单
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crmorder = new CRMOrderInfo();
                crmorder.Guid = order.Guid;
                crmorder.Status = (int)SaleOrderStatus.Cancel;

                BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
            }

            //插入日志信息
            if (operater == null) return true;
            SaleOrderLog loginfo = new SaleOrderLog();
            loginfo.CreateTime = DateTime.Now;
            loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            loginfo.GuidOrder = handleargs.OrderGuid;
            loginfo.OrderTime = handleargs.OrderTime;
            loginfo.OrderStatus = Convert.ToInt32(SaleOrderStatus.Cancel);
            loginfo.LogConetent = "设置订单作废" + (handleargs.HandleLog != null && handleargs.HandleLog != "" ? " 备注：[" + handleargs.HandleLog + "]" : "");
            loginfo.State = 0;

            LogAdd(loginfo, operater);

            return true;
        }
        /// <summary>
        /// 设置重新验证
        /// </summary>
        /// <param name="handleargs">订单处理参数</param>
        /// <param name="operater">操作人员对象</param>
        /// <returns>是否执行成功</returns>
        public bool SetNew(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            //取订单信息
            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            // Only a Stranded order can be sent back for checking; it is written as Paid.
            if (order == null || order.Status != (int)SaleOrderStatus.Stranded) return false;

            //执行设置
            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)SaleOrderStatus.Paid);
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);

            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, handleargs.OrderGuid)) return false;

            //若不是窗体执行
            if (!Common.RunAtForm) return true;

            SentMail(order, order.Status, SaleOrderStatus.Paid, null, 0);

            // The order leaves the problem, wait-check and sending caches before it is inserted
            // into the new-order cache.
            CacheManager.GoldSaleOrderProblemRemove(order.Guid);
            CacheManager.GoldSaleOrderWaitCheckRemove(order.Guid);
            CacheManager.GoldSaleOrderSendingRemove(order.Guid);
            order.LockStatus = 0;
            order.LockUserCode = string.Empty;
            order.LockUserName = string.Empty;

            // The lock fields were cleared just above, so the cached copy shows no lock;
            // order.Status is not reassigned, so it still carries Stranded.
            CacheManager.GoldSaleOrderNewInsert(order);

            //CRM生成订单
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crmorder = new CRMOrderInfo();
                crmorder.Guid = order.Guid;
                crmorder.Status = (int)SaleOrderStatus.Paid;

                BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
            }
            //插入日志信息
            if (operater == null) return true;
            SaleOrderLog loginfo = new SaleOrderLog();
            loginfo.CreateTime = DateTime.Now;
            loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            loginfo.GuidOrder = handleargs.OrderGuid;
            loginfo.OrderTime = handleargs.OrderTime;
            loginfo.OrderStatus = Convert.ToInt32(SaleOrderStatus.Paid);
            loginfo.LogConetent = "执行退回验证" + (handleargs.HandleLog != null && handleargs.HandleLog != "" ? " 备注：[" + handleargs.HandleLog + "]" : "");
            loginfo.State = 0;

            LogAdd(loginfo, operater);

            return true;
        }
        /// <summary>
        /// 设置渠道发货
        /// </summary>
        /// <param name="handleargs">订单处理参数</param>
        /// <param name="operater">操作人员对象</param>
        /// <returns>是否执行成功</returns>
        public bool SetToChannel(Arguments.GoldSaleOrderHandleArgs handleargs, Entity.SysUser operater)
        {
            //取订单信息
            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);
            // Only an order whose current status is Sending gets past this check.
            if (order == null || order.Status != (int)SaleOrderStatus.Sending || order.Status == (int)SaleOrderStatus.ToChannelIng) return false;

            //执行设置
            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)SaleOrderStatus.ToChannelIng);
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);

            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, order.Guid)) return false;

            //若不是窗体执行
            if (!Common.RunAtForm) return true;

            // The mail gets Sending as the old status, because order.Status is reassigned only on
            // the next line.
            SentMail(order, order.Status, SaleOrderStatus.ToChannelIng, null, 0);

            order.Status = (int)SaleOrderStatus.ToChannelIng;
            order.LockStatus = 0;
            order.LockUserCode = string.Empty;
            order.LockUserName = string.Empty;

            // The channel trigger receives the order with ToChannelIng already set and its lock
            // cleared.
            Trigger.StockChannelClientAddCall(Event.EventType.Add, order);

            // The stock and sales reversal depends on the cached copy. It runs only if the order
            // is in the sending cache and that copy's status is Sending, and it uses the cached
            // GameServerCode and SaleTotalValue. An order missing from the cache changes neither.
            SaleOrderInfo guidinfo = CacheManager.GoldSaleOrderSendingGet(order.Guid);
            if (guidinfo != null)
            {
                CacheManager.GoldSaleOrderSendingRemove(order.Guid);

                if (guidinfo.Status == (int)SaleOrderStatus.Sending)
                {
                    //加库存
                    BLL.Gold.Stock.Product.ValueChange("15995", order.GameServerCode);

                    //执行销售统计
                    Dictionary<string, object> productvalue = new Dictionary<string, object>();
                    productvalue.Add("GameServerCode", guidinfo.GameServerCode);
                    // The negative value takes the cached total off the sales figure, e.g. -200
                    // for a cached total of 200.
                    productvalue.Add("SaleValue", -guidinfo.SaleTotalValue);

                    Trigger.SysSaleOrderValueCall(BLL.Event.EventType.Add, productvalue);
                }
            }

            //CRM生成订单
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crmorder = new CRMOrderInfo();
                crmorder.Guid = order.Guid;
                crmorder.Status = (int)SaleOrderStatus.ToChannelIng;

                BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
            }

            //插入日志信息
            if (operater == null) return true;
            SaleOrderLog loginfo = new SaleOrderLog();
            loginfo.CreateTime = DateTime.Now;
            loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            loginfo.GuidOrder = handleargs.OrderGuid;
            loginfo.OrderTime = handleargs.OrderTime;
            loginfo.OrderStatus = Convert.ToInt32(SaleOrderStatus.ToChannelIng);
            loginfo.LogConetent = "设置渠道发货" + (handleargs.HandleLog != null && handleargs.HandleLog != "" ? " 备注：[" + handleargs.HandleLog + "]" : "");
            loginfo.State = 0;

            LogAdd(loginfo, operater);

            return true;
        }
        /// <summary>
        /// 设置退款申诉为同意
        /// </summary>
        /// <param name="args"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool SetToBackMoney(Arguments.GoldSaleOrderHandleArgs args, Entity.SysUser user)
        {
            // A null args or an empty OrderGuid fails before any database read.
            if (args == null || args.OrderGuid == Guid.Empty) return false;

            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(args.OrderGuid);
            // Only BackMoneyWait can move to BackMoneyApprove; SetToWaitBackMoney makes the
            // reverse move.
            if (order == null || order.Status != (int)Arguments.Named.SaleOrderStatus.BackMoneyWait) return false;

            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)Arguments.Named.SaleOrderStatus.BackMoneyApprove);
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);


            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, args.OrderGuid)) return false;

            // Unlike the methods dealing with Sending orders, the refund steps touch no cache,
            // stock or sales figure; only the mail, CRM push and log follow.
            if (!Common.RunAtForm) return true;
            SentMail(order, order.Status, SaleOrderStatus.BackMoneyApprove, null, 0);

            //CRM生成订单
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crmorder = new CRMOrderInfo();
                crmorder.Guid = order.Guid;
                crmorder.Status = (int)Arguments.Named.SaleOrderStatus.BackMoneyApprove;

                BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
            }

            //插入日志信息
            if (user == null) return true;
            SaleOrderLog loginfo = new SaleOrderLog();
            loginfo.CreateTime = DateTime.Now;
            loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            loginfo.GuidOrder = args.OrderGuid;
            loginfo.OrderTime = args.OrderTime;
            loginfo.OrderStatus = Convert.ToInt32(Arguments.Named.SaleOrderStatus.BackMoneyApprove);
            loginfo.LogConetent = "设置批准退款" + (args.HandleLog != null && args.HandleLog != "" ? " 备注：[" + args.HandleLog + "]" : "");
            loginfo.State = 0;

            LogAdd(loginfo, user);
            return true;
        }

        /// <summary>
        /// Returns an approved refund to the waiting state, the reverse of SetToBackMoney. Only an
        /// order in BackMoneyApprove becomes BackMoneyWait, with the same null and empty-Guid
        /// checks, update, mail, CRM push and log as that method.
        /// </summary>
        public bool SetToWaitBackMoney(Arguments.GoldSaleOrderHandleArgs args, Entity.SysUser user)
        {
            if (args == null || args.OrderGuid == Guid.Empty) return false;

            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(args.OrderGuid);
            if (order == null || order.Status != (int)Arguments.Named.SaleOrderStatus.BackMoneyApprove) return false;

            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)Arguments.Named.SaleOrderStatus.BackMoneyWait);
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);


            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, args.OrderGuid)) return false;

            if (!Common.RunAtForm) return true;
            SentMail(order, order.Status, SaleOrderStatus.BackMoneyWait, null, 0);

            //CRM生成订单
            if (Common.RunAtCrm)
            {
                CRMOrderInfo crmorder = new CRMOrderInfo();
                crmorder.Guid = order.Guid;
                crmorder.Status = (int)Arguments.Named.SaleOrderStatus.BackMoneyWait;

                BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
            }

            //插入日志信息
            if (user == null) return true;
            SaleOrderLog loginfo = new SaleOrderLog();
            loginfo.CreateTime = DateTime.Now;
            loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            loginfo.GuidOrder = args.OrderGuid;
            loginfo.OrderTime = args.OrderTime;
            loginfo.OrderStatus = Convert.ToInt32(Arguments.Named.SaleOrderStatus.BackMoneyWait);
            loginfo.LogConetent = "设置待退款" + (args.HandleLog != null && args.HandleLog != "" ? " 备注：[" + args.HandleLog + "]" : "");
            loginfo.State = 0;

            LogAdd(loginfo, user);
            return true;
        }
        /// <summary>
        /// 设置追回
        /// </summary>
        /// <param name="args"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool SetToReplevy(Arguments.GoldSaleOrderHandleArgs args, Entity.SysUser user)
        {
            if (args == null || args.OrderGuid == Guid.Empty) return false;

            Model.SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(args.OrderGuid);
            // && binds tighter than ||, so the order is rejected when it is missing, or when its
            // status number is above SuspectFraudNew and is not SuspectFraud. Any status at or
            // below SuspectFraudNew, or exactly SuspectFraud, passes.
            if (order == null || order.Status > (int)SaleOrderStatus.SuspectFraudNew && order.Status != (int)SaleOrderStatus.SuspectFraud) return false;

            Hashtable hash = new Hashtable();
            // A recovered order moves to Interim with its lock cleared.
            hash.Add(Model.ARule.SaleOrderInfo.Status, (int)Arguments.Named.SaleOrderStatus.Interim);
            hash.Add(Model.ARule.SaleOrderInfo.LockStatus, 0);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserCode, string.Empty);
            hash.Add(Model.ARule.SaleOrderInfo.LockUserName, string.Empty);


            if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hash, args.OrderGuid)) return false;
            else
            {
                // The fraud trigger removal runs right after the update and before the RunAtForm
                // check, so it fires in every run mode, unlike the triggers in the other methods
                // here.
                Trigger.SaleOrderCall(Event.EventType.Remove, "Fraud", args.OrderGuid);
                if (!Common.RunAtForm) return true;

                SentMail(order, order.Status, SaleOrderStatus.Interim, null, 0);

                //CRM生成订单
                if (Common.RunAtCrm)
                {
                    CRMOrderInfo crmorder = new CRMOrderInfo();
                    crmorder.Guid = order.Guid;
                    crmorder.Status = (int)Arguments.Named.SaleOrderStatus.Interim;

                    BLL.CRM.CRMOrderCall.OrderOperate(crmorder);
                }

                //插入日志信息
                if (user == null) return true;
                SaleOrderLog loginfo = new SaleOrderLog();
                loginfo.CreateTime = DateTime.Now;
                loginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
                loginfo.GuidOrder = args.OrderGuid;
                loginfo.OrderTime = args.OrderTime;
                loginfo.OrderStatus = Convert.ToInt32(Arguments.Named.SaleOrderStatus.Interim);
                loginfo.LogConetent = "设置已追回" + (args.HandleLog != null && args.HandleLog != "" ? " 备注：[" + args.HandleLog + "]" : "");
                loginfo.State = 0;

                LogAdd(loginfo, user);
                return true;
            }
        }

        /// <summary>
        /// 获取金币出售多订单创建人列表
        /// </summary>
        /// <param name="_guidlist">订单标识列表</param>
        /// <returns>符合条件的Dictionary</returns>
        public static Dictionary<Guid, string> GetSaleOrderCreateUser(List<Guid> _guidlist)
        {
            // Delegates straight to DAL.StockOrder; being static, it needs no Order instance.
            return DAL.StockOrder.GetSaleOrderCreateUser(_guidlist);
        }


        #region 日志应用
        /// <summary>
        /// 添加日志信息
        /// </summary>
        /// <param name="loginfo">日志对象</param>
        /// <param name="operateuser">操作用户对象</param>
        /// <returns>是否执行成功</returns>
        public bool LogAdd(SaleOrderLog loginfo, SysUser operateuser)
        {
            // A null entry is refused with false and nothing is written.
            if (loginfo == null) return false;

            //设置其他已知属性
            loginfo.LogConetent = operateuser == null ? loginfo.LogConetent : loginfo.LogConetent + (operateuser.IP != null && operateuser.IP != string.Empty ? " [IP:" + operateuser.IP + "]" : string.Empty);
            // With an operator, the content gains " [IP:x]" only when the operator's IP is
            // non-empty, and the creator fields take the operator's Username and UserCode. Without
            // an operator the content stays as it is and both fields become "System".
            loginfo.CreateUsername = operateuser == null ? "System" : operateuser.Username;
            loginfo.CreateUserCode = operateuser == null ? "System" : operateuser.UserCode;
            // CreateTime is reset to the current time here, replacing the value the caller set.
            loginfo.CreateTime = System.DateTime.Now;

            string tablename = string.Empty;
            DateTime logdate = System.DateTime.Now;

            //计算表名
            tablename = Common.GetYearMonth(logdate);

            // The insert's result is returned as the method's result.
            return SQLServerImp.SaleOrderOperation.Value.InsertSaleOrderLog(loginfo);

        }
        /// <summary>
        /// 查询Sale订单跟进日志
        /// </summary>
        /// <param name="orderGuid">订单唯一编号</param>
        /// <param name="orderTime">订单时间</param>
        /// <returns>日志列表</returns>
        [Description("Sale订单跟进日志查询")]
        [DisplayName("gold.sale.order.log.list")]
        public IList<SaleOrderLog> GetLogList(Guid orderGuid, DateTime orderTime)
        {
            // An empty list is returned, not null, when no data set or table comes back.
            IList<SaleOrderLog> list = new List<SaleOrderLog>();


            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.SaleOrderLog.GuidOrder, orderGuid);
            // The order time is used as a filter only when it lies strictly between
            // DateTime.MinValue and MaxValue. Passing default(DateTime), which equals MinValue,
            // looks up the log by order Guid alone.
            if (orderTime > DateTime.MinValue && orderTime < DateTime.MaxValue) hash.Add(Model.ARule.SaleOrderLog.OrderTime, orderTime);

            DataSet dataset = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderLogList(hash);

            if (dataset == null || dataset.Tables.Count <= 0) return list;

            DataTable table = dataset.Tables[0];

            for (int index = 0; index < table.Rows.Count; index++)
            {
                SaleOrderLog newlog = new SaleOrderLog();
                // Each column falls back when it is DBNull: MinValue for times, an empty string
                // for text, Guid.Empty for ids and 0 for numbers. The casts unbox directly, so
                // OrderStatus and State must be stored as int; another integer type would throw
                // InvalidCastException.
                newlog.CreateTime = table.Rows[index]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[index]["CreateTime"] : DateTime.MinValue;
                newlog.CreateUserCode = table.Rows[index]["CreateUserCode"] != DBNull.Value ? table.Rows[index]["CreateUserCode"].ToString() : "";
                newlog.CreateUsername = table.Rows[index]["CreateUsername"] != DBNull.Value ? table.Rows[index]["CreateUsername"].ToString() : "";
                newlog.Guid = table.Rows[index]["Guid"] != DBNull.Value ? (Guid)table.Rows[index]["Guid"] : Guid.Empty;
                newlog.GuidOrder = table.Rows[index]["GuidOrder"] != DBNull.Value ? (Guid)table.Rows[index]["GuidOrder"] : Guid.Empty;
                newlog.OrderTime = table.Rows[index]["OrderTime"] != DBNull.Value ? (DateTime)table.Rows[index]["OrderTime"] : DateTime.MinValue;
                newlog.LogConetent = table.Rows[index]["LogConetent"] != DBNull.Value ? table.Rows[index]["LogConetent"].ToString() : "";
                newlog.OrderStatus = table.Rows[index]["OrderStatus"] != DBNull.Value ? (int)table.Rows[index]["OrderStatus"] : 0;
                newlog.State = table.Rows[index]["State"] != DBNull.Value ? (int)table.Rows[index]["State"] : 0;

                list.Add(newlog);
            }

            // The table and data set are disposed once their rows have been copied into new
            // SaleOrderLog objects.
            table.Dispose();
            dataset.Dispose();
            return list;
        }

        #endregion

    }
}
