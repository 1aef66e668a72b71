/*
 * Keeps an in-memory, synchronized table of stock order view records keyed by order Guid. The
 * constructor fills it once from the database with orders whose status is 0 or 1, mapping each
 * DataTable row column by column with defaults for nulls. After that the table changes only
 * through Insert, Update, Remove and RemoveAll, and none of them write back to the database.
 * GetList hands out a copy of the current values, and Dispose empties and drops the table, so it
 * must be the last call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL = BLL.DAL;

namespace BLL.Caching
{
    /// <summary>
    /// Every instance loads its own copy from the database in its constructor, so two instances do
    /// not share entries.
    /// </summary>
    internal sealed class GoldStockOrderNew
    {
        /// <summary>
        /// 缓存对象
        /// </summary>
        private Hashtable cache;

        /// <summary>
        /// 构造函数
        /// </summary>
        internal GoldStockOrderNew()
        {
            // The synchronized wrapper makes each single Hashtable call thread-safe, but a check
            // followed by a replace is two calls, which is why Update also takes the SyncRoot
            // lock.
            cache = Hashtable.Synchronized(new Hashtable());

            //默认的查询需要绑定到数据库源
            Hashtable param = new Hashtable();
            // The status key carries an int array, here the values 0 and 1, and it is the only
            // filter passed to the query.
            param.Add(Model.ARule.ViewStockOrderInfo.KeyStatus, new int[] { 0, 1 });
            // DAL here is the alias for the BLL.DAL class, so StockOrder is its shared static data
            // access object; a null result skips the loop and leaves the cache empty.
            DataTable dt = DAL.StockOrder.SelectViewStockOrderInfoList(param);

            int i = 0;
            while (dt != null && i < dt.Rows.Count)
            {
                Model.ViewStockOrderInfo orderinfo = new Model.ViewStockOrderInfo();
                // Every column follows one rule: DBNull becomes a default (empty string,
                // DateTime.MinValue, Guid.Empty or zero) and any other value is converted.
                orderinfo.AccountBank = dt.Rows[i]["AccountBank"] != DBNull.Value ? dt.Rows[i]["AccountBank"].ToString() : "";
                orderinfo.AccountCode = dt.Rows[i]["AccountCode"] != DBNull.Value ? dt.Rows[i]["AccountCode"].ToString() : "";
                orderinfo.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : "";
                orderinfo.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                orderinfo.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                orderinfo.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                orderinfo.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                orderinfo.GameAccountNickname = dt.Rows[i]["GameAccountNickname"] != DBNull.Value ? dt.Rows[i]["GameAccountNickname"].ToString() : "";
                orderinfo.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                // A row with a null Guid is stored under Guid.Empty, so at most one such row can
                // enter the cache.
                orderinfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                orderinfo.GuidGameAccountPart = dt.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidGameAccountPart"] : Guid.Empty;
                orderinfo.GuidUser = dt.Rows[i]["GuidUser"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidUser"] : Guid.Empty;
                orderinfo.Linkman = dt.Rows[i]["Linkman"] != DBNull.Value ? dt.Rows[i]["Linkman"].ToString() : "";
                orderinfo.MSNQQ = dt.Rows[i]["MSNQQ"] != DBNull.Value ? dt.Rows[i]["MSNQQ"].ToString() : "";
                // Decimal columns go through ToString and then Convert.ToDecimal, so a stored 12.5
                // becomes the text "12.5" and then 12.5m.
                orderinfo.OrderRate = dt.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : new decimal(0);
                orderinfo.OrderRateName = dt.Rows[i]["OrderRateName"] != DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                orderinfo.PhoneOne = dt.Rows[i]["PhoneOne"] != DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                orderinfo.PhoneTwo = dt.Rows[i]["PhoneTwo"] != DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                orderinfo.ReadPrice = dt.Rows[i]["ReadPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadPrice"].ToString()) : new decimal(0);
                orderinfo.ReadValue = dt.Rows[i]["ReadValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadValue"].ToString()) : new decimal(0);
                orderinfo.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : "";
                // The direct int casts unbox the value, so the column must hold a 32-bit int; any
                // other type throws InvalidCastException and stops the constructor.
                orderinfo.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                orderinfo.StockTotalPrice = dt.Rows[i]["StockTotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalPrice"].ToString()) : new decimal(0);
                orderinfo.StockTotalValue = dt.Rows[i]["StockTotalValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalValue"].ToString()) : new decimal(0);
                orderinfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                orderinfo.WebUserName = dt.Rows[i]["WebUserName"] != DBNull.Value ? dt.Rows[i]["WebUserName"].ToString() : "";
                orderinfo.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : "";
                orderinfo.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : "";
                orderinfo.BuyType = dt.Rows[i]["BuyType"] != DBNull.Value ? (int)dt.Rows[i]["BuyType"] : 0;
                orderinfo.Comments = dt.Rows[i]["Comments"] != DBNull.Value ? dt.Rows[i]["Comments"].ToString() : "";
                orderinfo.WebUserArea = dt.Rows[i]["WebUserArea"] != DBNull.Value ? dt.Rows[i]["WebUserArea"].ToString() : ""; //新增商家购买区域
                orderinfo.StockOrderType = dt.Rows[i]["StockOrderType"] != DBNull.Value ? (int)dt.Rows[i]["StockOrderType"] : 0;

                // When two rows share a Guid, the first one read stays and later ones are dropped.
                if (cache.ContainsKey(orderinfo.Guid))
                {
                    //如果重复则不添加如字典集合
                }
                else
                    cache.Add(orderinfo.Guid, orderinfo);

                i++;
            }
            // The table is disposed only after every row has been copied into new model objects,
            // so the cache holds no reference to it.
            if (dt != null) dt.Dispose();
        }

        /// <summary>
        /// 获取订单的列表
        /// </summary>
        /// <returns></returns>
        internal IList<Model.ViewStockOrderInfo> GetList()
        {
            // Sized from Count and filled from Values, this gives a snapshot; the returned List is
            // new, so changing it does not change the cache, and its order follows Hashtable
            // enumeration, not insertion.
            Model.ViewStockOrderInfo[] list = new Model.ViewStockOrderInfo[cache.Count];
            cache.Values.CopyTo(list, 0);

            return new List<Model.ViewStockOrderInfo>(list);
        }

        /// <summary>
        /// 插入一条供货数据
        /// </summary>
        /// <param name="orderinfo"></param>
        /// <returns></returns>
        internal bool Insert(Model.ViewStockOrderInfo orderinfo)
        {
            // An order already cached is left untouched and false is returned; Update is the way
            // to replace it.
            if (cache.ContainsKey(orderinfo.Guid)) return false;

            cache.Add(orderinfo.Guid, orderinfo);

            return true;
        }
        /// <summary>
        /// 移除订单的数据
        /// </summary>
        /// <param name="orderguid">订单GUID</param>
        /// <returns>如果订单存在则返回True否则返回False</returns>
        internal bool Remove(Guid orderguid)
        {
            // The check makes an unknown Guid return false, because Hashtable.Remove ignores
            // missing keys without reporting them.
            if (!cache.ContainsKey(orderguid)) return false;

            cache.Remove(orderguid);

            return true;
        }

        /// <summary>
        /// 更新订单数据
        /// </summary>
        /// <param name="orderinfo">订单数据</param>
        /// <returns>如果订单存在则返回True否则返回False</returns>
        internal bool Update(Model.ViewStockOrderInfo orderinfo)
        {
            // The lock keeps the existence check and the replacement together, so an entry removed
            // by another thread in between is not re-added; the new object replaces the old one
            // whole.
            lock (cache.SyncRoot)
            {
                if (!cache.ContainsKey(orderinfo.Guid))
                    return false;

                //否则更改数据
                cache[orderinfo.Guid] = orderinfo;
            }
            return true;
        }

        /// <summary>
        /// 移除所有的订单
        /// </summary>
        /// <returns></returns>
        internal bool RemoveAll()
        {
            // Always returns true, even when the cache is already empty.
            cache.Clear(); //清除所有的订单
            return true;
        }
        /// <summary>
        /// After this the field is null, so any later call to another member throws
        /// NullReferenceException.
        /// </summary>
        internal void Dispose()
        {
            cache.Clear();
            cache = null;
        }
    }
}
