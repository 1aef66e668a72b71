/*
 * Keeps an in-memory map of sale orders keyed by order Guid, filled once from the database and
 * then changed only by callers. The constructor queries SaleOrderOperation with a one-entry filter
 * and turns each returned row into a Model.SaleOrderInfo, putting defaults in place of null
 * columns. Only the first row seen for each Guid is kept. Insert, Remove, Update and RemoveAll
 * change only this map, never the database, and GetList hands out a copied list. Dispose sets the
 * map to null, so any call made after it throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using SQLServerImp;

namespace BLL.Caching
{
    /// <summary>
    /// 小额黄金出售订单待审核缓存类
    /// </summary>
    class GoldSaleOrderWaitCheck
    {
        /// <summary>
        /// Holds Guid keys and SaleOrderInfo values; the Synchronized wrapper locks each single
        /// call, but a check followed by a change is two calls unless SyncRoot is held.
        /// </summary>
        private Hashtable cache;

        /// <summary>
        /// 构造函数
        /// </summary>
        internal GoldSaleOrderWaitCheck()
        {
            cache = Hashtable.Synchronized(new Hashtable());

            Hashtable ht = new Hashtable();
            // The filter has one entry, the enum value 9 mapped to 13; how it narrows the rows is
            // decided inside SelectSaleOrderInfoList.
            ht.Add((Model.ARule.SaleOrderInfo)9, 13);
            DataSet source = SaleOrderOperation.Value.SelectSaleOrderInfoList(ht);
            // If the query returns null or no tables, the cache simply starts empty.
            if (source != null && source.Tables.Count > 0)
            {
                DataTable table = source.Tables[0]; 

                //取出出售订单列表
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    Model.SaleOrderInfo order = new Model.SaleOrderInfo();
                    // Decimal columns are parsed from their ToString text with Convert.ToDecimal,
                    // which uses the current culture, and a null column becomes 0.
                    order.BonusValue = table.Rows[i]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["BonusValue"].ToString()) : 0;
                    order.BrowserLanguage = table.Rows[i]["BrowserLanguage"] != DBNull.Value ? table.Rows[i]["BrowserLanguage"].ToString() : "";
                    order.CharacterName = table.Rows[i]["CharacterName"] != DBNull.Value ? table.Rows[i]["CharacterName"].ToString() : "";
                    order.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : "";
                    order.Comments = table.Rows[i]["Comments"] != DBNull.Value ? table.Rows[i]["Comments"].ToString() : "";
                    order.CreateIP = table.Rows[i]["CreateIP"] != DBNull.Value ? table.Rows[i]["CreateIP"].ToString() : "";
                    // DateTime, Guid and int columns are unboxed with direct casts, so a column of
                    // any other stored type throws InvalidCastException.
                    order.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue;
                    order.Email = table.Rows[i]["Email"] != DBNull.Value ? table.Rows[i]["Email"].ToString() : "";
                    order.FromUrl = table.Rows[i]["FromUrl"] != DBNull.Value ? table.Rows[i]["FromUrl"].ToString() : "";
                    order.Fullname = table.Rows[i]["Fullname"] != DBNull.Value ? table.Rows[i]["Fullname"].ToString() : "";
                    order.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : "";
                    order.GivenValue = table.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["GivenValue"].ToString()) : 0;
                    // A null Guid becomes Guid.Empty, so every row with a null Guid shares one key
                    // and only the first of them is cached.
                    order.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)table.Rows[i]["Guid"] : Guid.Empty;
                    order.LockStatus = table.Rows[i]["LockStatus"] != DBNull.Value ? (int)table.Rows[i]["LockStatus"] : 0;
                    order.LockUserName = table.Rows[i]["LockUserName"] != DBNull.Value ? table.Rows[i]["LockUserName"].ToString() : string.Empty;
                    order.LockUserCode = table.Rows[i]["LockUserCode"] != DBNull.Value ? table.Rows[i]["LockUserCode"].ToString() : string.Empty;
                    order.OrderCheckStatus = table.Rows[i]["OrderCheckStatus"] != DBNull.Value ? (int)table.Rows[i]["OrderCheckStatus"] : 0;
                    order.OrderRate = table.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OrderRate"].ToString()) : 0;
                    order.OrderRateName = table.Rows[i]["OrderRateName"] != DBNull.Value ? table.Rows[i]["OrderRateName"].ToString() : "";
                    order.OrderType = table.Rows[i]["OrderType"] != DBNull.Value ? (int)table.Rows[i]["OrderType"] : 0;
                    order.PayMethod = table.Rows[i]["PayMethod"] != DBNull.Value ? table.Rows[i]["PayMethod"].ToString() : "";
                    order.PhoneOne = table.Rows[i]["PhoneOne"] != DBNull.Value ? table.Rows[i]["PhoneOne"].ToString() : "";
                    order.PhoneTwo = table.Rows[i]["PhoneTwo"] != DBNull.Value ? table.Rows[i]["PhoneTwo"].ToString() : "";
                    order.ResendNumber = table.Rows[i]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["ResendNumber"].ToString()) : 0;
                    order.ResendStatus = table.Rows[i]["ResendStatus"] != DBNull.Value ? (int)table.Rows[i]["ResendStatus"] : 0;
                    order.SaleTotalPrice = table.Rows[i]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["SaleTotalPrice"].ToString()) : 0;
                    order.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["SaleTotalValue"].ToString()) : 0;
                    order.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;
                    order.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : "";
                    order.TranStates = table.Rows[i]["TranStates"] != DBNull.Value ? (int)table.Rows[i]["TranStates"] : 0;
                    // Prefixing "0" lets a null column parse: DBNull concatenates as "", giving
                    // "0" and so 0, while 5 gives "05" and so 5; text that is not digits throws
                    // FormatException.
                    order.ExtendFlags = int.Parse("0"+table.Rows[i]["ExtendFlags"]);
                    // Concatenating with string.Empty turns DBNull into "" because DBNull converts
                    // to an empty string.
                    order.ExtendStatus = table.Rows[i]["ExtendStatus"] + string.Empty;
                    order.OnlineInfo = table.Rows[i]["OnlineInfo"] + string.Empty;

                    // For duplicate Guids the first row wins and later rows are dropped.
                    if (!cache.ContainsKey(order.Guid))//已经取到了数据就不取最新的了
                        cache.Add(order.Guid, order);
                }
                // Both are disposed only after every row has been copied into new objects, so the
                // cache holds no reference to them.
                table.Dispose();
                source.Dispose();
            }
        }

        /// <summary>
        /// 获取所有订单的列表
        /// </summary>
        /// <returns></returns>
        internal IList<Model.SaleOrderInfo> GetList()
        {
            // The values are copied into a fresh list, so callers may change the list without
            // touching the cache, though the order objects themselves are shared.
            Model.SaleOrderInfo[] orders = new Model.SaleOrderInfo[cache.Count];
            cache.Values.CopyTo(orders, 0);
            return new List<Model.SaleOrderInfo>(orders);
        }

        /// <summary>
        /// 插入一个记录到缓存中
        /// </summary>
        /// <param name="orderinfo">新订单</param>
        internal bool Insert(Model.SaleOrderInfo orderinfo)
        {
            // A duplicate Guid returns false and leaves the existing entry in place; use Update to
            // replace it.
            if (cache.ContainsKey(orderinfo.Guid))
                return false;

            cache.Add(orderinfo.Guid, orderinfo);
            return true;
        }

        /// <summary>
        /// 从缓存中删除一个订单
        /// </summary>
        /// <param name="orderguid"></param>
        internal bool Remove(Guid orderguid)
        {
            // Returns false when the Guid is absent, so callers can tell whether anything was
            // removed.
            if (cache.ContainsKey(orderguid))
            {
                cache.Remove(orderguid);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新一个订单
        /// </summary>
        /// <param name="orderinfo"></param>
        internal bool Update(Model.SaleOrderInfo orderinfo)
        {
            // Holding SyncRoot keeps the key check and the replacement together, so the entry
            // cannot be removed between them by another caller that also locks SyncRoot.
            lock (cache.SyncRoot)
            {
                if (cache.ContainsKey(orderinfo.Guid))
                {
                    // The indexer only replaces here, since the key was just found; Update never
                    // adds a new order.
                    cache[orderinfo.Guid] = orderinfo;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 清空所有的缓存
        /// </summary>
        internal bool RemoveAll()
        {
             // Always returns true, and unlike Dispose it leaves the cache ready for more inserts.
             cache.Clear();
             return true;
        }

        internal void Dispose()
        {
            cache.Clear();
            // After this every member dereferences null, so the instance must not be used again.
            cache = null;
        }
    }
}
