/*
 * Keeps an in-memory cache of in-progress sale orders, keyed by order Guid, alongside an
 * event-args type pairing an EventType with an untyped payload. GoldSaleOrderSending fills its
 * Hashtable once in the constructor, using a single SelectSaleOrderInfoList call filtered to the
 * five statuses listed there. After that the cache changes through Insert, Update, Remove,
 * RemoveAll and Dispose. Reads through the indexer, GetItem or GetList hand out the cached
 * SaleOrderInfo objects themselves, not copies. Dispose clears and drops the table, so it must be
 * the last call on an instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Model;
using System.Data;

namespace BLL.Caching
{
    /// <summary>
    /// Has the same shape as GoldSaleOrderNewRefreshEventArgs: EventType and payload are set once
    /// and read-only afterwards.
    /// </summary>
    public class GoldSaleOrderSendingRefreshEventArgs
    {
        private object data;
        private EventType eventType;
        public GoldSaleOrderSendingRefreshEventArgs(EventType eventType, object data)
        {
            this.eventType = eventType;
            this.data = data;

        }

        public EventType EventType
        {
            get { return eventType; }
        }
        public object Data
        {
            get { return data; }
        }

    }

    /// <summary>
    /// 正在发货订单类
    /// </summary>
    internal sealed class GoldSaleOrderSending
    {
        /// <summary>
        /// If the query returns no tables, the cache simply starts empty.
        /// </summary>
        internal GoldSaleOrderSending()
        {
            // Hashtable.Synchronized makes each single write take the table's SyncRoot lock;
            // Update takes that same SyncRoot for its check-and-replace.
            list = System.Collections.Hashtable.Synchronized(new Hashtable());
            int[] statuslist = {
				(int)SaleOrderInfo.SaleOrderStatus.已录入,
				(int)SaleOrderInfo.SaleOrderStatus.已提交表单,
				(int)SaleOrderInfo.SaleOrderStatus.RMB充值_正在发送,
				(int)SaleOrderInfo.SaleOrderStatus.WOW点卡_正在处理,
				(int)SaleOrderInfo.SaleOrderStatus.游戏金币_正在发送
			};
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleOrderInfo.Status, statuslist);
            DataSet orderlist = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfoList(ht);
            if (orderlist != null && orderlist.Tables.Count > 0)
            {
                DataTable dt = orderlist.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    SaleOrderInfo so = new SaleOrderInfo();
                    // Decimal fields go through Convert.ToDecimal of the value's string form, so
                    // any numeric column type is accepted. The int fields use a direct (int) unbox
                    // and must be stored as int. DBNull values fall back to 0, an empty string or
                    // DateTime.MinValue.
                    so.BonusValue = dt.Rows[i]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["BonusValue"].ToString()) : 0;
                    so.BrowserLanguage = dt.Rows[i]["BrowserLanguage"] != DBNull.Value ? dt.Rows[i]["BrowserLanguage"].ToString() : "";
                    so.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                    so.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                    so.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                    so.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                    so.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                    so.Email = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : "";
                    so.FromUrl = dt.Rows[i]["FromUrl"] != DBNull.Value ? dt.Rows[i]["FromUrl"].ToString() : "";
                    so.Fullname = dt.Rows[i]["Fullname"] != DBNull.Value ? dt.Rows[i]["Fullname"].ToString() : "";
                    so.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                    so.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["GivenValue"].ToString()) : 0;
                    so.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    so.LockStatus = dt.Rows[i]["LockStatus"] != DBNull.Value ? (int)dt.Rows[i]["LockStatus"] : 0;
                    so.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;
                    so.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;
                    so.OrderCheckStatus = dt.Rows[i]["OrderCheckStatus"] != DBNull.Value ? (int)dt.Rows[i]["OrderCheckStatus"] : 0;
                    so.OrderRate = dt.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                    so.OrderRateName = dt.Rows[i]["OrderRateName"] != DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                    so.OrderType = dt.Rows[i]["OrderType"] != DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                    so.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : "";
                    so.PhoneOne = dt.Rows[i]["PhoneOne"] != DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                    so.PhoneTwo = dt.Rows[i]["PhoneTwo"] != DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                    so.ResendNumber = dt.Rows[i]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ResendNumber"].ToString()) : 0;
                    so.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ResendGivenValue"].ToString()) : 0;
                    so.ResendStatus = dt.Rows[i]["ResendStatus"] != DBNull.Value ? (int)dt.Rows[i]["ResendStatus"] : 0;
                    so.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalPrice"].ToString()) : 0;
                    so.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleTotalValue"].ToString()) : 0;
                    so.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                    so.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    so.TranStates = dt.Rows[i]["TranStates"] != DBNull.Value ? (int)dt.Rows[i]["TranStates"] : 0;
                    // A DBNull ExtendFlags becomes "" when concatenated, so "0" + "" parses to 0,
                    // while a stored 5 gives "05" and parses to 5. The next two lines use the same
                    // concatenation to turn DBNull into an empty string.
                    so.ExtendFlags = int.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                    so.ExtendStatus = dt.Rows[i]["ExtendStatus"] + string.Empty;
                    so.OnlineInfo = dt.Rows[i]["OnlineInfo"]+string.Empty;
                    so.PlanTime = dt.Rows[i]["PlanTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlanTime"] : DateTime.MinValue;
                    // A repeated Guid keeps the first row loaded. A row with a null Guid is stored
                    // under Guid.Empty, and only the first such row is kept.
                    if (list.ContainsKey(so.Guid)) continue;
                    list.Add(so.Guid,so);
                }
                // The DataTable and DataSet are disposed once their rows are copied, since the
                // cache holds only the mapped SaleOrderInfo objects.
                dt.Dispose();
                orderlist.Dispose();
            }
        }

        /// <summary>
        /// guid为键的订单索引
        /// </summary>
        internal Model.SaleOrderInfo this[Guid guid]
        {
            // An unknown Guid gives null, the same result as GetItem.
            get
            {
                if (list.ContainsKey(guid))
                    return list[guid] as Model.SaleOrderInfo;
                return null;

            }
        }

        /// <summary>
        /// 取得订单列表
        /// </summary>
        /// <returns></returns>
        internal IList<Model.SaleOrderInfo> GetList()
        {
            // Returns a snapshot of the current values in Hashtable enumeration order, which is
            // not insertion order. Later inserts or removals do not change the returned list, but
            // its elements are the same objects held in the cache.
            Model.SaleOrderInfo[] objs = new Model.SaleOrderInfo[list.Count];
            list.Values.CopyTo(objs, 0);
            return new System.Collections.Generic.List<Model.SaleOrderInfo>(objs);
        }

        /// <summary>
        /// 根据key取得销售订单信息
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        internal Model.SaleOrderInfo GetItem(Guid guid)
        {
            if (!list.ContainsKey(guid))
                return null;
            return (Model.SaleOrderInfo)list[guid];
        }

        /// <summary>
        /// 插入新order到队列
        /// </summary>
        /// <param name="orderinfo"></param>
        /// <returns></returns>
        internal bool Insert(Model.SaleOrderInfo orderinfo)
        {
            // A duplicate Guid returns false and leaves the existing order in place, where a plain
            // Hashtable.Add would throw.
            if (list.ContainsKey(orderinfo.Guid))
                return false;
            list.Add(orderinfo.Guid, orderinfo);
            return true;
        }

        /// <summary>
        /// 移除ID
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        internal bool Remove(Guid orderguid)
        {
            if (!list.ContainsKey(orderguid))
                return false;
            list.Remove(orderguid);
            return true;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="orderinfo"></param>
        /// <returns></returns>
        internal bool Update(Model.SaleOrderInfo orderinfo)
        {
            // Holding SyncRoot, the lock the synchronized wrapper takes for its writes, makes the
            // existence check and the replacement one step. So Update never re-adds an order
            // another thread has just removed; it only replaces and never inserts.
            lock (list.SyncRoot)
            {
                if (!list.ContainsKey(orderinfo.Guid))
                    return false;
                list[orderinfo.Guid] = orderinfo;
            }
            return true;
        }

        /// <summary>
        /// 移除全部订单
        /// </summary>
        /// <returns></returns>
        internal bool RemoveAll()
        {
            // Always returns true, even when the cache is already empty.
            list.Clear();
            return true;
        }

        /// <summary>
        /// After this the field is null, so any later call on the instance throws
        /// NullReferenceException.
        /// </summary>
        internal void Dispose()
        {
            list.Clear();
            list = null;
        }
        /// <summary>保存订单ID集合
        /// </summary>
        private System.Collections.Hashtable list;

    }
}
