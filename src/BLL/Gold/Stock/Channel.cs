/*
 * Keeps channel stock rows, each one a portion of a sale order's quantity handed to a client. It
 * also keeps per-server extend config and web storage entries. Assign creates a Sending row and
 * adds its value to the sale order's given counter, and SetInvalid takes that value back and
 * returns the sale order to StockChannel status. SetProblem, SetComplete, SetValidate and
 * SetInvalid move a row between the Problem, Complete, Valid and Invalid statuses. Each of them
 * writes through DAL.StockChannel, then raises Trigger events so listeners can refresh.
 * SetValidate completes the parent sale order once all its quantity is assigned and no row is
 * still Sending, Problem or Complete, and SetToSending refuses orders that have a Problem or
 * Complete row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL;
using Model;
using static Arguments.Named;
using BLL.Event;
using PickGold.Database;
using Entity;

namespace BLL.Gold.Stock
{
    /// <summary>
    /// 渠道库存数据层
    /// </summary>
    public class Channel
    {
        public static bool Add(Model.StockChannelInfo channelinfo, Entity.SysUser operater)
        {
            return DAL.StockChannel.InsertStockChannelInfo(channelinfo);
        }

        public static bool Del(Guid infoguid)
        {
            return DAL.StockChannel.DeleteStockChannelInfo(infoguid);
        }

        /// <summary>
        /// 订单加锁
        /// </summary>
        /// <param name="orderguid">订单唯一标识码</param>
        /// <param name="operater">操作人</param>
        /// <returns>布尔值</returns>
        public static bool OrderLock(Guid orderguid, SysUser operater)
        {
            // Looks up the channel row by the guid passed in, and returns false when there is
            // none.
            Model.StockChannelInfo m_order = DAL.StockChannel.SelectStockChannelInfo(orderguid);

            if (m_order == null) return false;
            Hashtable ht = new Hashtable();
            // The lock is recorded as the operator's code and name. OrderUnLock clears both fields
            // to empty strings.
            ht.Add(ARule.StockChannelInfo.LockUserCode, operater.UserCode);
            ht.Add(ARule.StockChannelInfo.LockUserName, operater.Username);

            bool b_exec = DAL.StockChannel.UpdateStockChannelInfo(ht, orderguid);

            if (b_exec)
            {
                // The in-memory copy is updated to match the database, so the event below carries
                // the new lock values.
                m_order.LockUserCode = operater.UserCode;
                m_order.LockUserName = operater.Username;
                // Only Problem and Complete rows raise an Edit event on the complete listeners.
                // Sending rows and any other status raise nothing, but the method still returns
                // true.
                switch ((StockChannelOrderStatus)m_order.ChannelStatus)
                {
                    case StockChannelOrderStatus.OrderProblem:
                        Trigger.StockChannelClientCompleteCall(BLL.Event.EventType.Edit, m_order);
                        break;
                    case StockChannelOrderStatus.OrderSending:
                        break;
                    case StockChannelOrderStatus.OrderComplete:
                        Trigger.StockChannelClientCompleteCall(BLL.Event.EventType.Edit, m_order);
                        break;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 订单解锁
        /// </summary>
        /// <param name="orderguid">订单唯一标识码</param>
        /// <param name="operater">操作人</param>
        /// <returns>布尔值</returns>
        public static bool OrderUnLock(Guid orderguid, SysUser operater)
        {
            // Mirrors OrderLock step for step, except that it writes empty lock fields.
            Model.StockChannelInfo m_order = DAL.StockChannel.SelectStockChannelInfo(orderguid);

            if (m_order == null) return false;
            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockChannelInfo.LockUserCode, string.Empty);
            ht.Add(ARule.StockChannelInfo.LockUserName, string.Empty);

            bool b_exec = DAL.StockChannel.UpdateStockChannelInfo(ht, orderguid);

            if (b_exec)
            {
                m_order.LockUserCode = string.Empty;
                m_order.LockUserName = string.Empty;
                switch ((StockChannelOrderStatus)m_order.ChannelStatus)
                {
                    case StockChannelOrderStatus.OrderProblem:
                        Trigger.StockChannelClientCompleteCall(BLL.Event.EventType.Edit, m_order);
                        break;
                    case StockChannelOrderStatus.OrderSending:
                        break;
                    case StockChannelOrderStatus.OrderComplete:
                        Trigger.StockChannelClientCompleteCall(BLL.Event.EventType.Edit, m_order);
                        break;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public static IList<Model.StockChannelInfo> Search(Arguments.GoldStockChannelInfoQuery args)
        {
            // The result is never null, so callers get an empty list when nothing matches.
            IList<Model.StockChannelInfo> LIST = new List<Model.StockChannelInfo>();
            
            Hashtable ht = new Hashtable();

            // Only the criteria that are set become filters. An empty guid, a null code or an
            // empty array adds no key, so it does not narrow the query.
            if (args.ClientGuid != Guid.Empty) ht.Add(ARule.StockChannelInfo.GuidClient, args.ClientGuid);

            if (args.SaleOrderGuid != Guid.Empty) ht.Add(ARule.StockChannelInfo.GuidOrder, args.SaleOrderGuid);

            if (args.OrderCode != null) ht.Add(ARule.StockChannelInfo.OrderCode, args.OrderCode);

            if (args.Status != null && args.Status.Length > 0) ht.Add(ARule.StockChannelInfo.ChannelStatus, args.Status);

            // Times at or before 1999-01-01 count as unset, so a default DateTime adds no start
            // filter.
            DateTime ServerMinTime = DateTime.Parse("1999-01-01 00:00:00");

            if (args.TimeStart > ServerMinTime) ht.Add(ARule.StockChannelInfo.CreateTimeComparerStart, args.TimeStart);

            // The end time is used only when it is later than the start. For example, an end equal
            // to the start adds no end filter at all.
            if (args.TimeEnd > args.TimeStart && args.TimeEnd > ServerMinTime) ht.Add(ARule.StockChannelInfo.CreateTimeComparerEnd, args.TimeEnd);

            if (args.GameServerCodes != null && args.GameServerCodes.Length > 0) ht.Add(ARule.StockChannelInfo.GameServerCode, args.GameServerCodes);

            DataSet ds = DAL.StockChannel.SelectStockChannelInfoList(ht);

            // When there is no DataSet or no table, the empty list is returned.
            if (ds == null || ds.Tables.Count <= 0) return LIST;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.StockChannelInfo info = new Model.StockChannelInfo();
                // Every column falls back when it holds DBNull: numbers to 0, guids to Guid.Empty,
                // strings to string.Empty. Decimals go through ToString and Convert.ToDecimal.
                info.ChannelPrice = dt.Rows[i]["ChannelPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ChannelPrice"].ToString()) : 0;
                info.ChannelStatus = dt.Rows[i]["ChannelStatus"] != DBNull.Value ? (int)dt.Rows[i]["ChannelStatus"] : 0;
                info.ChannelValue = dt.Rows[i]["ChannelValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ChannelValue"].ToString()) : 0;
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.GuidClient = dt.Rows[i]["GuidClient"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidClient"] : Guid.Empty;
                info.GuidOrder = dt.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidOrder"] : Guid.Empty;
                info.ClientName = dt.Rows[i]["ClientName"] != DBNull.Value ? (string)dt.Rows[i]["ClientName"] : string.Empty;
                info.OrderCode = dt.Rows[i]["OrderCode"] != DBNull.Value ? (string)dt.Rows[i]["OrderCode"] : string.Empty;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? (string)dt.Rows[i]["GameServerCode"] : string.Empty;
                info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? (string)dt.Rows[i]["CharacterName"] : string.Empty;
                info.CreateUsername = dt.Rows[i]["CreateUsername"] != DBNull.Value ? (string)dt.Rows[i]["CreateUsername"] : string.Empty;
                info.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? (string)dt.Rows[i]["Comments"] : string.Empty;
                // CreateTime is assigned a second time here, and this later line decides the
                // value. A null CreateTime therefore ends up as 1900-01-01 00:00:00.
                info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.Parse("1900-01-01 00:00:00");
                LIST.Add(info);
            }

            // The table and set are disposed after copying, and callers receive only the model
            // objects.
            dt.Dispose();
            ds.Dispose();

            return LIST;
        }

        /// <summary>
        /// Returns a message for display rather than a bool. The failure texts and the
        /// partial-success text are distinct strings.
        /// </summary>
        public static string Assign(GoldStockChannelInfoHandleArgs handleargs, Entity.SysUser operater)
        {
            if (handleargs.ClientGuid == Guid.Empty || handleargs.OrderGuid == Guid.Empty)
                return "下发失败：订单选择错误，请重新操作!"; 

            // Only a sale order in StockChannel status can be split into channel rows.
            SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(handleargs.OrderGuid);

            if(order == null || order.Status != (int)SaleOrderStatus.StockChannel)
                return "下发失败：该订单不存在或者不是渠道状态!";

            Hashtable ht22 = new Hashtable();
            bool isAssignAll = false;
            // When ResendStatus is 1, quantity is tracked in ResendNumber and ResendGivenValue,
            // otherwise in SaleTotalValue and GivenValue.
            if (order.ResendStatus == 1)
            {
                // Worked example: ResendNumber 1000 and ResendGivenValue 600 leave 400. A
                // TradeValue of 500 is refused, 400 sets isAssignAll, and 300 is accepted and
                // raises the given value to 900.
                if (order.ResendNumber - order.ResendGivenValue < handleargs.TradeValue)
                    return "下发失败：未发量大于下发量!";

                if (order.ResendNumber - order.ResendGivenValue == handleargs.TradeValue)
                {
                    isAssignAll = true;
                }

                // Only the in-memory order and ht22 change here. The database write waits until
                // the channel row is inserted.
                order.ResendGivenValue = order.ResendGivenValue + handleargs.TradeValue;
                ht22.Add(ARule.SaleOrderInfo.ResendGivenValue, order.ResendGivenValue);
            }
            else
            {
                if (order.SaleTotalValue - order.GivenValue < handleargs.TradeValue)
                    return "下发失败：未发量大于下发量!";

                if (order.SaleTotalValue - order.GivenValue == handleargs.TradeValue)
                {
                    isAssignAll = true;
                }

                order.GivenValue = order.GivenValue + handleargs.TradeValue;
                ht22.Add(ARule.SaleOrderInfo.OrderGivenValue, order.GivenValue);
            }

            // The new channel row starts in OrderSending with empty lock fields. Its quantity and
            // price come from the arguments, and its server, character and code come from the sale
            // order.
            Model.StockChannelInfo m_channelinfo = new Model.StockChannelInfo();
            m_channelinfo.ChannelValue = handleargs.TradeValue;
            m_channelinfo.ChannelPrice = handleargs.TradePrice;
            m_channelinfo.ClientName = handleargs.ClientName;
            m_channelinfo.CharacterName = order.CharacterName;
            m_channelinfo.Comments = handleargs.Remark;
            m_channelinfo.CreateTime = DateTime.Now;
            m_channelinfo.ChannelStatus = (int)StockChannelOrderStatus.OrderSending;
            m_channelinfo.CreateUsername = operater.UserCode;
            m_channelinfo.GameServerCode = order.GameServerCode;
            m_channelinfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            m_channelinfo.GuidClient = handleargs.ClientGuid;
            m_channelinfo.GuidOrder = order.Guid;
            m_channelinfo.OrderCode = order.Code;
            m_channelinfo.LockUserCode = string.Empty;
            m_channelinfo.LockUserName = string.Empty;            
            // The channel row is inserted before the sale order counter is written. If that second
            // write fails, the row remains, no event is raised, and a partial-success message is
            // returned.
            bool b_exec = DAL.StockChannel.InsertStockChannelInfo(m_channelinfo);

            if (b_exec)
            {
                if (SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(ht22, order.Guid))
                {
                    // When the order is fully assigned, it is removed from the StockChannel
                    // listeners by guid. Otherwise those listeners get an Edit with the updated
                    // order. Either way the new row is announced with Add. The sale order's status
                    // is not changed here.
                    if (isAssignAll)
                    {
                        Trigger.StockChannelClientAddCall(BLL.Event.EventType.Remove, order.Guid);
                        Trigger.StockChannelClientAddCall(BLL.Event.EventType.Add,m_channelinfo);
                        return "下发成功!";
                    }
                    else
                    {
                        Trigger.StockChannelClientAddCall(BLL.Event.EventType.Edit, order);
                        Trigger.StockChannelClientAddCall(BLL.Event.EventType.Add, m_channelinfo);
                        return "下发成功!";
                    }
                }
                else
                {
                    return "下发成功,但销售单未作任何更新!";
                }
            }
            else
            {
                return "下发失败：渠道信息更新失败!";
            }
        }        

        /// <summary>
        /// 将渠道销售单更改为发货状态
        /// </summary>
        /// <param name="orderinfo"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static string SetToSending(Model.SaleOrderInfo orderinfo ,Entity.SysUser operater)
        {
            if (orderinfo == null || orderinfo.Guid == Guid.Empty)
                return "操作错误：未选订单，或订单不存在!";
            #region 是否允许更改状态
            // The check scans every channel row of the order. The first Problem or Complete row
            // stops the scan with its message. Sending, Valid and Invalid rows do not block.
            string str_return = string.Empty;
            bool is_change_status = true;
            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockChannelInfo.GuidOrder, orderinfo.Guid);
            DataSet ds = DAL.StockChannel.SelectStockChannelInfoList(ht);
            // A null DataSet is treated the same as an order with no channel rows, and the change
            // is allowed.
            if (ds == null ||ds.Tables[0].Rows.Count <= 0)
            {
                is_change_status = true;
            }
            else
            {
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if ((int)dt.Rows[i]["ChannelStatus"] == (int)StockChannelOrderStatus.OrderProblem)
                    {
                        str_return = "更改错误：该条订单在下发过程中存在问题，需将问题解决才能更改!";
                        is_change_status = false;
                        break;
                    }
                    else if ((int)dt.Rows[i]["ChannelStatus"] == (int)StockChannelOrderStatus.OrderComplete)
                    {
                        str_return = "更改错误：需要作废由此条销售订单生成的渠道单才能更改状态!";
                        is_change_status = false;
                        break;
                    }
                }
            }
            #endregion
            if (is_change_status)
            {
                // A single update clears the operation lock fields and sets the order to Sending.
                Hashtable updateht = new Hashtable();
                updateht.Add(ARule.SaleOrderInfo.OperationLockUserCode, string.Empty);
                updateht.Add(ARule.SaleOrderInfo.OperationLockUserName, string.Empty);
                updateht.Add(ARule.SaleOrderInfo.Status,(int)SaleOrderStatus.Sending);
                if (SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(updateht, orderinfo.Guid))
                {
                    str_return = "设置成功!";
                    // After success the order leaves the StockChannel listeners. The caller's
                    // orderinfo object is changed in place and then inserted into the Sending
                    // cache.
                    Trigger.StockChannelClientAddCall(BLL.Event.EventType.Remove, orderinfo.Guid);
                    orderinfo.Status = (int)SaleOrderStatus.Sending;
                    orderinfo.LockUserCode = string.Empty;
                    orderinfo.LockUserName = string.Empty;
                    CacheManager.GoldSaleOrderSendingInsert(orderinfo);

                    #region 日志
                    SaleOrderLog log = new SaleOrderLog();
                    log.CreateTime = DateTime.Now;
                    log.CreateUsername = operater.Username;
                    log.CreateUserCode = operater.UserCode;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = orderinfo.Guid;
                    log.OrderTime = orderinfo.CreateTime;
                    log.OrderStatus = (int)SaleOrderStatus.Sending;
                    log.LogConetent = "将此渠道单转为发货中";
                    // The log entry is written only when the status update succeeded.
                    Gold.Sale.Order.Value.LogAdd(log, operater);
                    #endregion
                }
                else
                    str_return = "设置失败!";
            }
            // When a blocking row was found, that message is returned and the sale order is not
            // touched.
            return str_return;
        }
        
        
        /// <summary>
        /// Marks a channel order Complete. Refused when no client is given, the row is missing or
        /// it is already Complete or Invalid; a Problem order can be completed.
        /// </summary>
        public static bool SetComplete(Arguments.GoldStockChannelInfoHandleArgs handleargs)
        {
            // The client guid must be set even though the row is looked up by ChannelInfoGuid. A
            // Valid row is not excluded by the check below.
            if (handleargs.ClientGuid == Guid.Empty) return false;

            StockChannelInfo m_channelinfo = DAL.StockChannel.SelectStockChannelInfo(handleargs.ChannelInfoGuid);

            if (m_channelinfo == null || m_channelinfo.ChannelStatus == (int)StockChannelOrderStatus.OrderComplete ||
                m_channelinfo.ChannelStatus == (int)StockChannelOrderStatus.OrderInvalid) return false;

            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockChannelInfo.ChannelStatus, (int)StockChannelOrderStatus.OrderComplete);

            if (DAL.StockChannel.UpdateStockChannelInfo(ht, handleargs.ChannelInfoGuid))
            {
                m_channelinfo.ChannelStatus = (int)StockChannelOrderStatus.OrderComplete;
                // The complete listeners receive an Add carrying the copy, which now shows
                // OrderComplete.
                Trigger.StockChannelClientCompleteCall(BLL.Event.EventType.Add, m_channelinfo);
                return true;
            }
            else return false;
        }

        public static bool SetValidate(Arguments.GoldStockChannelInfoHandleArgs handleargs, Entity.SysUser operater)
        {
            bool isActiveSuccess = false;

            StockChannelInfo m_channelinfo = DAL.StockChannel.SelectStockChannelInfo(handleargs.ChannelInfoGuid);

            // Only a Complete row can be validated, and any other status returns false before
            // anything is written.
            if (m_channelinfo == null || m_channelinfo.ChannelStatus != (int)StockChannelOrderStatus.OrderComplete) return false;

            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockChannelInfo.ChannelStatus, (int)StockChannelOrderStatus.OrderValid);

            if (DAL.StockChannel.UpdateStockChannelInfo(ht, handleargs.ChannelInfoGuid))
            {
                // The validated row leaves the complete listeners. From here on the result stays
                // true whatever happens to the sale order.
                Trigger.StockChannelClientCompleteCall(BLL.Event.EventType.Remove, m_channelinfo.Guid);
                isActiveSuccess = true;
            }

            if (!isActiveSuccess) return false;

            SaleOrderInfo oreder = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(m_channelinfo.GuidOrder);

            bool isAssignAll = false;
            bool isAllSendComplete = false;
            string msg = string.Empty;

            // Uses the same choice of counters as Assign. For example, SaleTotalValue 1000 with
            // GivenValue 1000 means everything is assigned.
            if (oreder.ResendStatus == 1 && oreder.ResendNumber == oreder.ResendGivenValue)
                isAssignAll = true;
            else if (oreder.ResendStatus != 1 && oreder.SaleTotalValue == oreder.GivenValue)
                isAssignAll = true;
            else
            {
                isAssignAll = false;
            }

            Hashtable ht22 = new Hashtable();
            ht22.Add(ARule.StockChannelInfo.GuidOrder, oreder.Guid);
            // The rows are read after the update above, so the row just validated already counts
            // as Valid.
            DataSet ds = DAL.StockChannel.SelectStockChannelInfoList(ht22);

            if (ds == null)
            {
                isAllSendComplete = false;
            }
            else
            {
                DataTable dt = ds.Tables[0];
                // isAllSendComplete ends true only if at least one row exists and none is Sending,
                // Problem or Complete. Invalid rows do not block, and an empty table leaves it
                // false.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if ((int)dt.Rows[i]["ChannelStatus"] == (int)StockChannelOrderStatus.OrderSending
                        || (int)dt.Rows[i]["ChannelStatus"] == (int)StockChannelOrderStatus.OrderProblem
                        || (int)dt.Rows[i]["ChannelStatus"] == (int)StockChannelOrderStatus.OrderComplete)
                    {
                        isAllSendComplete = false;
                        break;
                    }
                    else
                        isAllSendComplete = true;
                }
            }

            // Both conditions are needed. The edit sends only the guid and the Complete status,
            // and the log is written only if that edit succeeds.
            if (isAllSendComplete && isAssignAll)
            {
                Entity.GoldSaleOrder order = new Entity.GoldSaleOrder();
                order.Guid = oreder.Guid;
                order.Status = (int)Arguments.Named.SaleOrderStatus.Complete;
                if (Gold.Sale.Order.Value.Edit(order, operater))
                {
                    #region 增加日志
                    SaleOrderLog log = new SaleOrderLog();
                    log.CreateTime = DateTime.Now;
                    log.CreateUsername = operater.Username;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = oreder.Guid;
                    log.OrderTime = oreder.CreateTime;
                    log.CreateUserCode = operater.UserCode;
                    log.OrderStatus = order.Status;
                    log.LogConetent = "将此订单完成!";
                    Gold.Sale.Order.Value.LogAdd(log, operater);                    
                    #endregion
                }
            }

            return isActiveSuccess;
        }

        public static bool SetProblem(Arguments.GoldStockChannelInfoHandleArgs handleargs, Entity.SysUser operater)
        {
            // The client guid must be set. A row already Problem or Invalid is refused, while
            // Sending, Complete and Valid rows can be moved to Problem.
            if (handleargs.ClientGuid == Guid.Empty) return false;

            StockChannelInfo m_channelinfo = DAL.StockChannel.SelectStockChannelInfo(handleargs.ChannelInfoGuid);

            if (m_channelinfo == null || m_channelinfo.ChannelStatus == (int)StockChannelOrderStatus.OrderProblem ||
                m_channelinfo.ChannelStatus == (int)StockChannelOrderStatus.OrderInvalid) return false;

            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockChannelInfo.ChannelStatus, (int)StockChannelOrderStatus.OrderProblem);

            if (DAL.StockChannel.UpdateStockChannelInfo(ht, handleargs.ChannelInfoGuid))
            {
                // The row leaves the complete listeners by guid. The sale order itself is not
                // changed.
                Trigger.StockChannelClientCompleteCall(BLL.Event.EventType.Remove, m_channelinfo.Guid);

                #region 增加日志
                SaleOrderLog log = new SaleOrderLog();
                log.CreateTime = DateTime.Now;
                log.CreateUsername = operater.Username;
                log.CreateUserCode = operater.UserCode;
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = m_channelinfo.GuidOrder;
                // The log takes OrderTime from the arguments, not from the sale order, and records
                // the order as StockChannel. A non-empty remark is appended in parentheses.
                log.OrderTime = handleargs.OrderTime;
                log.OrderStatus = (int)SaleOrderStatus.StockChannel;
                if (!string.IsNullOrEmpty(handleargs.Remark))
                {
                    log.LogConetent = "将该订单关联的渠道单设置问题,备注（"+handleargs.Remark+"）";
                }
                else
                {
                    log.LogConetent = "将该订单关联的渠道单设置问题";
                }
                Gold.Sale.Order.Value.LogAdd(log, operater);                
                #endregion
               
                return true;
            }
            else return false;                
        }

        public static bool SetInvalid(Arguments.GoldStockChannelInfoHandleArgs handleargs,Entity.SysUser operater)
        {
            // Only the row guid is required. Any status except Invalid can be voided, including
            // Complete and Valid.
            if (handleargs.ChannelInfoGuid == Guid.Empty) return false;

            StockChannelInfo m_channelinfo = DAL.StockChannel.SelectStockChannelInfo(handleargs.ChannelInfoGuid);

            if (m_channelinfo == null || m_channelinfo.ChannelStatus == (int)StockChannelOrderStatus.OrderInvalid) return false;

            SaleOrderInfo order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(m_channelinfo.GuidOrder);

            if (order == null) return false;

            Hashtable ht22 = new Hashtable();
            // The row's value is returned to the order's counter, and the order goes back to
            // StockChannel so it can be assigned again. Example: GivenValue 900 and ChannelValue
            // 300 become 600. A result below zero is refused before anything is written.
            if (order.ResendStatus == 1)
            {
                if (order.ResendGivenValue - m_channelinfo.ChannelValue < 0)
                    return false;
                order.ResendGivenValue = order.ResendGivenValue - m_channelinfo.ChannelValue;
                order.Status = (int)SaleOrderStatus.StockChannel;
                ht22.Add(ARule.SaleOrderInfo.ResendGivenValue, order.ResendGivenValue);
                ht22.Add(ARule.SaleOrderInfo.Status, order.Status);
            }
            else
            {
                if (order.GivenValue - m_channelinfo.ChannelValue < 0)
                    return false;
                order.GivenValue = order.GivenValue - m_channelinfo.ChannelValue;
                order.Status = (int)Arguments.Named.SaleOrderStatus.StockChannel;
                ht22.Add(ARule.SaleOrderInfo.OrderGivenValue, order.GivenValue);
                ht22.Add(ARule.SaleOrderInfo.Status, order.Status);
            }

            Hashtable ht = new Hashtable();
            ht.Add(ARule.StockChannelInfo.ChannelStatus, (int)StockChannelOrderStatus.OrderInvalid);

            // The row is marked Invalid first. If the sale order update then fails, false is
            // returned although the row has already changed, and no event is raised.
            if (DAL.StockChannel.UpdateStockChannelInfo(ht, handleargs.ChannelInfoGuid))
            {
                if (SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(ht22, order.Guid))
                {
                    // The order ends up in the Sending cache either way. A cached copy gets the
                    // new status and both counters, and otherwise the whole order is inserted.
                    Model.SaleOrderInfo m_cachedOrder = CacheManager.GoldSaleOrderSendingGet(order.Guid);
                    if (m_cachedOrder != null)
                    {
                        m_cachedOrder.Status = order.Status;
                        m_cachedOrder.ResendGivenValue = order.ResendGivenValue;
                        m_cachedOrder.GivenValue = order.GivenValue;
                        CacheManager.GoldSaleOrderSendingUpdate(m_cachedOrder);
                    }
                    else
                    {
                        CacheManager.GoldSaleOrderSendingInsert(order);
                    }

                    #region 增加日志
                    SaleOrderLog log = new SaleOrderLog();
                    log.CreateTime = DateTime.Now;
                    log.CreateUsername = operater.Username;
                    log.CreateUserCode = operater.UserCode;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = m_channelinfo.GuidOrder;
                    log.OrderTime = handleargs.OrderTime;
                    log.OrderStatus = (int)SaleOrderStatus.StockChannel;
                    if (!string.IsNullOrEmpty(handleargs.Remark))
                    {
                        log.LogConetent = "将该订单关联的渠道单设置作废,备注（"+handleargs.Remark+"）";
                    }
                    else
                    {
                        log.LogConetent = "将该订单关联的渠道单设置作废";
                    }
                    Gold.Sale.Order.Value.LogAdd(log, operater); 
                    #endregion
                }
                else
                    return false;

                // The Remove event fires only after both writes succeeded.
                Trigger.StockChannelClientCompleteCall(BLL.Event.EventType.Remove, m_channelinfo.Guid);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 插入游戏服务器区外信息(大区对应)
        /// </summary>
        /// <param name="m_GameServerExtendConfig"></param>
        /// <returns></returns>
        public static bool GameServerExtendConfigAdd(GameServerExtendConfig m_GameServerExtendConfig)
        {
            // A config without a guid is refused before any database call.
            if (m_GameServerExtendConfig == null || m_GameServerExtendConfig.Guid == Guid.Empty)
            {
                return false;
            }
            else
            {
                Hashtable ht = new Hashtable();
                ht.Add(ARule.GameServerExtendConfig.GameServerCode, m_GameServerExtendConfig.GameServerCode);
                // Any existing config for the same GameServerCode is replaced. Only the first
                // match is deleted, and the result of that delete is ignored before the insert.
                IList<GameServerExtendConfig> list = DAL.StockChannel.SelectGameServerExtendConfigList(ht);
                if (list.Count != 0 && list != null && list[0].Guid != Guid.Empty)
                    DAL.StockChannel.DeleteGameServerExtendConfig(list[0].Guid);

                return DAL.StockChannel.InsertGameServerExtendConfig(m_GameServerExtendConfig);
            }
        }
        /// <summary>
        /// 修改某个游戏服务器区外信息(大区对应)
        /// </summary>
        /// <param name="m_GameServerExtendConfig"></param>
        /// <returns></returns>
        public static bool GameServerExtendConfigUpdate(GameServerExtendConfig m_GameServerExtendConfig)
        {
            return DAL.StockChannel.UpdateGameServerExtendConfig(m_GameServerExtendConfig);
        }
        /// <summary>
        /// 根据主键查询某个游戏服务器区外列表信息(大区对应)
        /// </summary>
        /// <param name="m_Guid"></param>
        /// <returns></returns>
        public static GameServerExtendConfig GameServerExtendConfigSelect(Guid m_Guid)
        {
            // An empty guid returns null without querying.
            if (m_Guid == Guid.Empty)
            {
                return null;
            }
            else
            {
                return DAL.StockChannel.SelectGameServerExtendConfig(m_Guid);
            }
        }
        /// <summary>
        /// 获得游戏服务器区外列表信息(大区对应)
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        public static IList<GameServerExtendConfig> GameServerExtendConfigListSelect(Hashtable ht)
        {
            Hashtable ht2 = new Hashtable();

            // Only the GameCode and GameServerCode keys are copied, and only when they are
            // non-empty. Other keys are ignored, and an empty table produces an unfiltered query.
            if (ht["GameCode"] != null && ht["GameCode"].ToString() != string.Empty) ht2.Add(ARule.GameServerExtendConfig.GameCode, ht["GameCode"].ToString());

            if (ht["GameServerCode"] != null && ht["GameServerCode"].ToString() != string.Empty) ht2.Add(ARule.GameServerExtendConfig.GameServerCode, ht["GameServerCode"].ToString());

            return DAL.StockChannel.SelectGameServerExtendConfigList(ht2);
        }
        /// <summary>
        /// 删除某个游戏服务器区外信息(大区对应)
        /// </summary>
        /// <param name="m_Guid"></param>
        /// <returns></returns>
        public static bool GameServerExtendConfigDelete(Guid m_Guid)
        {
            // An empty guid returns false without touching the database.
            if (m_Guid == Guid.Empty)
            {
                return false;
            }
            else
            {
                return DAL.StockChannel.DeleteGameServerExtendConfig(m_Guid);
            }
        }

        public static bool WebUserStorageUpdate(IList<Model.UserWebInfoStorageDB> storagedbinfo)
        {
            // Each entry with a non-empty guid is inserted, and the insert results are ignored.
            // The method returns true for any non-empty list, even if every entry was skipped.
            if (storagedbinfo == null || storagedbinfo.Count <= 0) return false;
            for (int i = 0; i < storagedbinfo.Count; i++)
            {
                if (storagedbinfo[i].Guid == Guid.Empty) continue;
                DAL.Storage.InsertUserWebInfoStorageDB(storagedbinfo[i]);
            }
            return true;
        }
    }
}
