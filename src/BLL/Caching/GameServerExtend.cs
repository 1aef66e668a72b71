/*
 * Keeps running stock, storage and sale totals per game server in a table keyed by server code,
 * which CacheManager adjusts in place. The constructor seeds one entry per listed server from
 * storage and stock lookups and from the sending-order cache. Update then either overwrites or
 * adds to selected totals, and Insert adds an empty entry for a new server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Model;
using BLL.Gold.Stock;
namespace BLL.Caching
{
    /// <summary>
    /// 大区附加属性
    /// </summary>
    internal sealed class GameServerExtend
    {
        /// <summary>
        /// Maps server code to ServerExtendInfo. The Synchronized wrapper locks each individual
        /// Hashtable call.
        /// </summary>
        Hashtable cachegameserverextendlist;

        internal GameServerExtend()
        {
            cachegameserverextendlist = Hashtable.Synchronized(new Hashtable());
            IList<GameServerInfo> serverlist = BLL.Sys.Game.GetGameServerList();
            // A null or empty server list leaves the table empty.
            if (serverlist == null || serverlist.Count <= 0)
                return;
            Dictionary<string, decimal> storagedict = BLL.Sys.Game.GetStorageValueFromGameServerCode();
            Dictionary<string, decimal> stockdict = BLL.Sys.Game.GetStockOrderValueFromServerCode(new int[] { 1, 0 });

            // Sale totals come from CacheManager's sending queue, which is null when that cache
            // has not been built yet.
            IList<SaleOrderInfo> saleingorderlist = CacheManager.GoldSaleOrderSendingList;
            for (int i = 0; i < serverlist.Count; i++)
            {
                // A repeated server code keeps its first entry.
                if (cachegameserverextendlist.ContainsKey(serverlist[i].Code)) continue;

                ServerExtendInfo sinfo = new ServerExtendInfo();
                sinfo.GameServerCode = serverlist[i].Code;
                // A code missing from a lookup, or a null lookup, starts at 0.
                sinfo.StockValue = stockdict != null && stockdict.ContainsKey(serverlist[i].Code) ? stockdict[serverlist[i].Code] : 0;
                sinfo.StorageValue = storagedict != null && storagedict.ContainsKey(serverlist[i].Code) ? storagedict[serverlist[i].Code] : 0;
                sinfo.SaleValue = Product.GetServerOrderValue(serverlist[i].Code, saleingorderlist);

                if (cachegameserverextendlist.ContainsKey(serverlist[i].Code))
                    continue;
                cachegameserverextendlist.Add(serverlist[i].Code, sinfo);
            }
        }

        internal IList<ServerExtendInfo> GetList()
        {
            ServerExtendInfo[] valuearray = new ServerExtendInfo[cachegameserverextendlist.Count];
            cachegameserverextendlist.Values.CopyTo(valuearray, 0);
            // Returns a new list holding the current values, in the Hashtable's unspecified order.
            return new List<ServerExtendInfo>(valuearray);
        }

        internal void RemoveAll()
        {
            cachegameserverextendlist.Clear();
        }

        internal void Update(string gameservercode, BLL.Event.EventType updatetype, decimal stockvalue, decimal storagevalue, decimal salevalue)
        {
            if (!cachegameserverextendlist.ContainsKey(gameservercode)) return;
            ServerExtendInfo sinfo = (ServerExtendInfo)cachegameserverextendlist[gameservercode];
            // A value of -1 leaves that total unchanged. With Override the value replaces the
            // total; any other event type adds it, so StockValue 100 plus 20 gives 120.
            if (stockvalue != -1) sinfo.StockValue = updatetype == BLL.Event.EventType.Override ? stockvalue : sinfo.StockValue + stockvalue;
            if (storagevalue != -1) sinfo.StorageValue = updatetype == BLL.Event.EventType.Override ? storagevalue : sinfo.StorageValue + storagevalue;
            if (salevalue != -1) sinfo.SaleValue = updatetype == BLL.Event.EventType.Override ? salevalue : sinfo.SaleValue + salevalue;
        }
        internal void Insert(string gameservercode)
        {
            // An existing code keeps its totals; a new entry sets only GameServerCode.
            if (cachegameserverextendlist.ContainsKey(gameservercode)) return;
            ServerExtendInfo sinfo = new ServerExtendInfo();
            sinfo.GameServerCode = gameservercode;
            cachegameserverextendlist.Add(gameservercode, sinfo);
        }

        internal void Remove(string gameservercode)
        {
            if (!cachegameserverextendlist.ContainsKey(gameservercode))
                return;
            cachegameserverextendlist.Remove(gameservercode);
        }


    }
}
