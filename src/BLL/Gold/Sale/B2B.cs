/*
 * Moves chosen sale orders to Complete and passes B2B price and order queries straight through to
 * DAL.B2BManage. OrderCompleteSet reads each order and accepts only those in New, Problem or
 * Sending status. It writes the Complete status for each one. When Common.RunAtForm is set, it
 * also logs the change and drops the order from the three status caches. The other methods add no
 * logic of their own and return whatever the DAL call returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using static Arguments.Named;
using BLL.Event;
using DAL;
using Entity;
using Model;
using PickGold.Database;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 虚拟货币订单数据层
    /// </summary>
    public class B2B
    {
        /// <summary>
        /// Returns false only for a null or empty list. Otherwise it returns true even when no
        /// order was found or updated, so the result does not report success for each order.
        /// </summary>
        public static bool OrderCompleteSet(IList<Guid> orderguids)
        {
            if (orderguids == null || orderguids.Count <= 0) return false;

            for (int i = 0; i < orderguids.Count; i++)
            {
                SaleOrderInfo m_order = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(orderguids[i]);

                // Missing orders and orders in any other status are skipped. An order already
                // Complete is left as it is, so calling again with the same list changes nothing.
                if (m_order == null || (m_order.Status != (int)SaleOrderStatus.New && m_order.Status != (int)SaleOrderStatus.Problem && m_order.Status != (int)SaleOrderStatus.Sending)) continue;

                Hashtable ht = new Hashtable();
                ht.Add(ARule.SaleOrderInfo.Status, (int)SaleOrderStatus.Complete);

                // Only the Status column is written, and the log and cache steps run only when
                // this update reports success.
                if (SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(ht, orderguids[i]))
                {
                    // Without RunAtForm only the database status changes, and no log entry is
                    // written and no cache is touched.
                    if (Common.RunAtForm)
                    {
                        SaleOrderLog log = new SaleOrderLog();
                        // The log time is UTC shifted forward by eight hours. Channel.cs uses
                        // DateTime.Now for its logs instead.
                        log.CreateTime = DateTime.UtcNow.AddHours(8);
                        log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        log.GuidOrder = orderguids[i];
                        log.LogConetent = "客户设置完成";
                        log.OrderStatus = (int)SaleOrderStatus.Complete;
                        Order.Value.LogAdd(log, null);

                        // The order is removed from all three caches because it may have been in
                        // any of the three statuses accepted above.
                        CacheManager.GoldSaleOrderNewRemove(orderguids[i]);
                        CacheManager.GoldSaleOrderProblemRemove(orderguids[i]);
                        CacheManager.GoldSaleOrderSendingRemove(orderguids[i]);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 获得B2B客户以及所属游戏物品价格
        /// </summary>
        /// <param name="ht">查询条件</param>
        /// <returns></returns>
        public static DataTable getB2BPriceTable(Hashtable ht)
        {
            DataTable dt = new DataTable();
            dt = DAL.B2BManage.getB2BUser(ht);
            return dt;
        }

        /// <summary>
        /// 设置单种物品B2B客户价格
        /// </summary>
        /// <param name="mList"></param>
        /// <returns></returns>
        public static bool setB2BPriceInfo(List<Model.B2BPriceSet> mList)
        {
            return DAL.B2BManage.UpdateB2BPriceInfo(mList);
        }

        /// <summary>
        /// 获取客户ITEM对应XML
        /// </summary>
        /// <param name="UserGuid"></param>
        /// <returns></returns>
        public static DataTable getb2bPriceXML(Guid UserGuid)
        {
            return DAL.B2BManage.getb2bPriceXML(UserGuid);
        }


        public static bool Uptb2bSaleOrder(List<Model.SaleOrderInfo> mList)
        {
            return DAL.B2BManage.UpdateSaleStatus(mList);
        }

        /// <summary>
        /// 查询工单订单
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        public static DataTable GetB2BorderList(Hashtable ht)
        {           
            return DAL.B2BManage.selectB2BorderList(ht);
        }

    }
}
