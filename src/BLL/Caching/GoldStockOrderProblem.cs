/*
 * Keeps an in-memory, thread-shared table of gold buy-back (stock) orders, keyed by each order's
 * Guid. The constructor fills the table once, from a database query over a fixed time window, and
 * converts each row into a ViewStockOrderInfo. After that, the table changes only through Insert,
 * Update, Remove and RemoveAll, and GetList hands out copies of its contents. Dispose must be the
 * last call on an instance, because it drops the table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Model;

namespace BLL.Caching
{
    /// <summary>
    ///临时金币收购订单缓存类，相当于全局变量
    /// </summary>
    internal sealed class GoldStockOrderProblem
    {
        #region 变量和对象

        //订单缓存列表
        private Hashtable cache;

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法，初始化一个金币收购订单缓存类
        /// </summary>
        internal GoldStockOrderProblem()
        {
            // Hashtable.Synchronized serializes single calls such as Add, Remove and Clear across
            // threads. A check followed by an action, like ContainsKey then assignment, is only
            // atomic when the caller locks SyncRoot, as Update does.
            cache = Hashtable.Synchronized(new Hashtable());
            Hashtable hash = new Hashtable();
            // The page index is passed as -1 unchanged. The time bounds run from two months before
            // construction to one minute after it. For example, an instance built at 12:00 loads
            // orders created between 12:00 two months earlier and 12:01 today.
            hash.Add(Model.ARule.ViewStockOrderInfo.PageIndex, -1);
            hash.Add(Model.ARule.ViewStockOrderInfo.TimeStart, System.DateTime.Now.AddMonths(-2));
            hash.Add(Model.ARule.ViewStockOrderInfo.TimeEnd, System.DateTime.Now.AddMinutes(1));
            // The database is read here and only here. Orders created later reach the cache only
            // if someone calls Insert.
            System.Data.DataTable table = DAL.StockOrder.SelectViewStockOrderInfoList(hash);
            int i = 0;
            ViewStockOrderInfo m_info;
            // If the query returns null, the loop never runs and the cache starts empty.
            while (table != null && i < table.Rows.Count)
            {
                m_info = new ViewStockOrderInfo();
                m_info.AccountBank = table.Rows[i]["AccountBank"] != DBNull.Value ? table.Rows[i]["AccountBank"].ToString() : "";                 //收款账户(只读属性)
                m_info.AccountCode = table.Rows[i]["AccountCode"] != DBNull.Value ? table.Rows[i]["AccountCode"].ToString() : "";                 //游戏账号(只读属性)
                m_info.AccountName = table.Rows[i]["AccountName"] != DBNull.Value ? table.Rows[i]["AccountName"].ToString() : "";                 //游戏账户姓名(只读属性)
                m_info.CharacterName = table.Rows[i]["CharacterName"] != DBNull.Value ? table.Rows[i]["CharacterName"].ToString() : "";           //游戏角色名称(角色名称)
                m_info.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : "";                                       //订单编号(系统生成)
                m_info.CreateIP = table.Rows[i]["CreateIP"] != DBNull.Value ? table.Rows[i]["CreateIP"].ToString() : "";                           //创建此订单的IP
                // The direct casts for DateTime, Guid and int need the column to already hold that
                // type. A mismatched type throws InvalidCastException and aborts construction.
                m_info.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : System.DateTime.MinValue;//收购时间
                m_info.GameAccountNickname = table.Rows[i]["GameAccountNickname"] != DBNull.Value ? table.Rows[i]["GameAccountNickname"].ToString() : ""; //游戏账户昵称(只读属性)
                m_info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : "";                     //游戏简码/区服简码(订单中游戏与区服的简码的合并，方便查询)
                m_info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)table.Rows[i]["Guid"] : System.Guid.Empty;                             //Guid
                m_info.GuidGameAccountPart = table.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)table.Rows[i]["GuidGameAccountPart"] : System.Guid.Empty;//游戏角色Guid(不能为空)
                m_info.GuidUser = table.Rows[i]["GuidUser"] != DBNull.Value ? (Guid)table.Rows[i]["GuidUser"] : System.Guid.Empty;                                     //玩家名称(不能为空)
                m_info.Linkman = table.Rows[i]["Linkman"] != DBNull.Value ? table.Rows[i]["Linkman"].ToString() : "";                                      //联系人(不能为空)
                m_info.MSNQQ = table.Rows[i]["MSNQQ"] != DBNull.Value ? table.Rows[i]["MSNQQ"].ToString() : "";                                            //MSNQQ(不能为空)
                // Decimal columns are turned into a string and parsed back with Convert.ToDecimal,
                // so the parse follows the current culture's number format.
                m_info.OrderRate = table.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OrderRate"].ToString()) : 0;              //币种汇率(不能为空)(只读属性)
                m_info.OrderRateName = table.Rows[i]["OrderRateName"] != DBNull.Value ? table.Rows[i]["OrderRateName"].ToString() : "";                    //收购币种名称(不能为空)
                m_info.PhoneOne = table.Rows[i]["PhoneOne"] != DBNull.Value ? table.Rows[i]["PhoneOne"].ToString() : "";                                   //联系电话1
                m_info.PhoneTwo = table.Rows[i]["PhoneTwo"] != DBNull.Value ? table.Rows[i]["PhoneTwo"].ToString() : "";                                   //联系电话2
                m_info.ReadPrice = table.Rows[i]["ReadPrice"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["ReadPrice"].ToString()) : 0;               //读取价格(不能为空)
                m_info.ReadValue = table.Rows[i]["ReadValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["ReadValue"].ToString()) : 0;               //读取游戏内游戏角色的游戏币量
                m_info.Remark = table.Rows[i]["Remark"] != DBNull.Value ? table.Rows[i]["Remark"].ToString() : "";                                          //备注
                m_info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;                                                //单据状态(不能为空)
                m_info.StockTotalPrice = table.Rows[i]["StockTotalPrice"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["StockTotalPrice"].ToString()) : 0; //本次收购总金币数(只读属性)
                m_info.StockTotalValue = table.Rows[i]["StockTotalValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["StockTotalValue"].ToString()) : 0; //本次收购总金额(只读属性)
                m_info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : "";                               //网站标识(不能为空)
                m_info.WebUserName = table.Rows[i]["WebUserName"] != DBNull.Value ? table.Rows[i]["WebUserName"].ToString() : "";                               //玩家在网站登陆账号(只读属性)
                m_info.LockUserCode = table.Rows[i]["LockUserCode"] != DBNull.Value ? table.Rows[i]["LockUserCode"].ToString() : "";                               //锁定人编号
                m_info.LockUserName = table.Rows[i]["LockUserName"] != DBNull.Value ? table.Rows[i]["LockUserName"].ToString() : "";                               //锁定人名称
                m_info.BuyType = table.Rows[i]["BuyType"] != DBNull.Value ? (int)table.Rows[i]["BuyType"] : 0;  //订单购买类型（默认普通购买。若客户账户为VIP时订单是高级购买）
                m_info.StockOrderType = table.Rows[i]["StockOrderType"] != DBNull.Value ? (int)table.Rows[i]["StockOrderType"] : 0;  //金币收购订单类型（1、普通订单。2、小批发商特殊订单）
                // When two rows share a Guid, the first row wins and later ones are skipped. Rows
                // with a null Guid all become Guid.Empty, so only the first of them is kept.
                // Without this check, Hashtable.Add would throw ArgumentException on the
                // duplicate.
                if (cache.ContainsKey(m_info.Guid))
                {
                }
                else
                    cache.Add(m_info.Guid, m_info);                                                         //不存在，载入
                i++;
            }
            // The table can be disposed here because each order object already holds the values
            // copied out of its row.
            if (table != null)
                table.Dispose();
        }

        #endregion

        #region 数据缓存方法

        /// <summary>
        /// 获取缓存中的订单列表
        /// </summary>
        /// <returns>订单列表</returns>
        internal IList<ViewStockOrderInfo> GetList()
        {
            // The array is sized from the current count, then filled from the values in one copy.
            ViewStockOrderInfo[] infos = new ViewStockOrderInfo[cache.Count];
            cache.Values.CopyTo(infos, 0);
            // The returned list is a new collection, so adding to it or removing from it leaves
            // the cache unchanged. Its order is the hash table's internal order, not load order.
            return new List<ViewStockOrderInfo>(infos);
        }

        /// <summary>
        /// 插入订单缓存
        /// </summary>
        /// <param name="orderinfo">订单详细</param>
        /// <returns>若成功插入返回TRUE，反之返回FALSE</returns>
        internal bool Insert(ViewStockOrderInfo orderinfo)
        {
            // An existing Guid is not overwritten; the method returns false instead. Replacing an
            // entry is Update's job.
            if (cache.ContainsKey(orderinfo.Guid))
                return false;
            else
                cache.Add(orderinfo.Guid, orderinfo);
            return true;
        }

        /// <summary>
        /// 移除指定缓存订单
        /// </summary>
        /// <param name="orderguid">订单Guid</param>
        internal bool Remove(Guid orderguid)
        {
            // An unknown Guid returns false and changes nothing.
            if (!cache.ContainsKey(orderguid))
                return false;
            else
                cache.Remove(orderguid);
            return true;
        }

        /// <summary>
        /// 更新订单缓存
        /// </summary>
        /// <param name="orderinfo">订单详细</param>
        internal bool Update(ViewStockOrderInfo orderinfo)
        {
            // Holding SyncRoot makes the existence check and the replacement a single step
            // relative to other code that also locks SyncRoot.
            lock (cache.SyncRoot)
            {
                // Update never adds: an order not already cached returns false.
                if (!cache.ContainsKey(orderinfo.Guid))
                    return false;
                else
                    cache[orderinfo.Guid] = orderinfo;
            }
            return true;
        }

        /// <summary>
        /// 移除缓存订单 
        /// </summary>
        internal bool RemoveAll()
        {
            // Unlike Dispose, this leaves the instance usable for later Insert calls. It always
            // returns true.
            cache.Clear();
            return true;
        }

        #endregion

        #region 释放资源

        internal void Dispose()
        {
            // After this line any further call on the instance throws NullReferenceException, so
            // Dispose must come last.
            cache.Clear();
            cache = null;
        }
        #endregion
    }
}
