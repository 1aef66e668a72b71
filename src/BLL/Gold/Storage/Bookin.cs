/*
 * Bookin hands user price settings and per-server storage records to WorkRoom, SysWebsiteBase and
 * SaleGameUser, adding input guards in front of most calls. StorageBatchSet writes storage records
 * one at a time through the same insert that WebUserStorageSet uses and collects the ones that
 * fail.
 */
using System;
using System.Collections.Generic;
using Entity;
using static BLL.DAL;
using Model;
using System.Collections;
using DAL.Database.SqlServe;
using System.Data.SqlClient;
using Arguments;
using DAL.Database;

namespace BLL.Gold.Storage
{
    /// <summary>
    /// 用户仓库存取中间管理
    /// </summary>
    public class Bookin
    {
        /// <summary>
        /// 设置金币价格，包含采购价格(客户金币产品单价)
        /// </summary>
        /// <param name="d">价格参数</param>
        /// <param name="user">操作人</param>
        /// <returns>bool</returns>
        public static bool SetUserPrice(Dictionary<string, object> d, SysUser user)
        {
            // The dictionary goes to WorkRoom.UserPriceSet unchanged, and its bool is returned as
            // is.
            return WorkRoom.UserPriceSet(d);
        }

        /// <summary>
        /// 设置用户游戏服务器仓库
        /// </summary>
        /// <param name="info">用户游戏服务器仓库</param>
        public static bool WebUserStorageSet(UserWebGameServer info)
        {
            // Rejects a null record, an empty Guid or GuidUser, or an empty GameServerCode with
            // false before inserting.
            if (info == null || info.Guid == Guid.Empty || info.GuidUser == Guid.Empty || info.GameServerCode == string.Empty)
                return false;

            return SysWebsiteBase.WebUserStorageInsert(info);
        }
        /// <summary>
        /// 设置用户游戏服务器仓库
        /// </summary>
        /// <param name="infolist">用户游戏服务器仓库列表</param>
        /// <returns>执行失败列表</returns>
        public static IList<UserWebGameServer> StorageBatchSet(IList<UserWebGameServer> infolist)
        {
            // Return value rule: the input itself when it is null, empty or its first item has no
            // GuidUser; null when every attempted insert succeeds; otherwise only the failed
            // items.
            if (infolist == null || infolist.Count <= 0 || infolist[0].GuidUser == Guid.Empty)
                return infolist;

            IList<UserWebGameServer> failedlist = new List<UserWebGameServer>();//初始化执行失败列表

            for (int i = 0; i < infolist.Count; i++)
            {
                // Items with an empty GuidUser or code are skipped, not reported as failed; e.g.
                // three items, one skipped and one failing, returns a list of one.
                if (infolist[i].GuidUser == Guid.Empty || infolist[i].GameServerCode == string.Empty)
                    continue;

                if (!SysWebsiteBase.WebUserStorageInsert(infolist[i]))
                    failedlist.Add(infolist[i]);
            }
            // failedlist is never null here; returning null instead of an empty list signals that
            // everything was stored.
            if (failedlist == null || failedlist.Count <= 0)
                return null;

            return failedlist;
        }
        /// <summary>
        /// 用户在服务器的存储金额统计
        /// </summary>
        /// <param name="gameservercode">游戏服务器标识</param>
        public static decimal UserWebGameServerStorageGet(string gameservercode)
        {
            // A null or empty server code yields 0 without a query.
            if (gameservercode == null || gameservercode == string.Empty)
                return new decimal(0);

            return SaleGameUser.UserWebGameServerStorageGet(gameservercode);
        }
    }
}
