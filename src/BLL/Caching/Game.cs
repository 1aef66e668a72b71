/*
 * Keeps an in-memory cache of game records keyed by Guid, loaded from the database when the
 * instance is built. It holds two synchronized Hashtables with the same keys: one of GameInfo
 * rows, and one of Entity.Game nodes built from those rows that can also carry a server list.
 * Insert, Remove, Update and RemoveAll change both tables together so their key sets stay equal.
 * FillServer attaches server lists to the nodes, and Update keeps a node's list when it replaces
 * the node. GetList and GetNodeList return copies, and after Dispose both tables are null, so any
 * later call throws.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entity.Extend;
using Model;

namespace BLL.Caching
{
    internal sealed class Game
    {
        /// <summary>
        /// 游戏信息缓存
        /// </summary>
        private Hashtable cachegamelist;

        /// <summary>
        /// 游戏及其区服信息缓存
        /// </summary>
        private Hashtable cachegamenodelist;

        /// <summary>
        /// 构造函数
        /// </summary>
        internal Game()
        {
            // Synchronized wraps each table so that every single call on it is locked. Both tables
            // are created before the database read, so an empty or failed load still leaves usable
            // empty caches.
            this.cachegamelist = Hashtable.Synchronized(new Hashtable());
            this.cachegamenodelist = Hashtable.Synchronized(new Hashtable());
            // An empty Hashtable is passed as the filter to read every game row. A null DataSet,
            // or one with no tables, returns early and leaves both caches empty.
            DataSet ds = DAL.SysGameAndServer.SelectGameInfoList(new Hashtable());
            if (ds == null || ds.Tables.Count <= 0)
                return;
            DataTable table = ds.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                GameInfo gameinfo = new GameInfo();
                // Each string column maps DBNull to "", so cached string fields are never null
                // when they come from this load.
                gameinfo.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : "";
                gameinfo.GameCoinMark = table.Rows[i]["GameCoinMark"] != DBNull.Value ? table.Rows[i]["GameCoinMark"].ToString() : "";
                gameinfo.GameCoinUnit = table.Rows[i]["GameCoinUnit"] != DBNull.Value ? table.Rows[i]["GameCoinUnit"].ToString() : "";
                // The (int) cast unboxes the cell, so the column must hold an Int32 or the cast
                // throws InvalidCastException. DBNull becomes 0.
                gameinfo.GameIndex = table.Rows[i]["GameIndex"] != DBNull.Value ? (int)table.Rows[i]["GameIndex"] : 0;
                gameinfo.GameNameMain = table.Rows[i]["GameNameMain"] != DBNull.Value ? table.Rows[i]["GameNameMain"].ToString() : "";
                gameinfo.GameNameMicro = table.Rows[i]["GameNameMicro"] != DBNull.Value ? table.Rows[i]["GameNameMicro"].ToString() : "";
                gameinfo.GameNameOther = table.Rows[i]["GameNameOther"] != DBNull.Value ? table.Rows[i]["GameNameOther"].ToString() : "";
                gameinfo.GameStatus = table.Rows[i]["GameStatus"] != DBNull.Value ? (int)table.Rows[i]["GameStatus"] : 0;
                // A row with a null Guid is cached under Guid.Empty. Because of the duplicate
                // check below, only the first such row is kept.
                gameinfo.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)table.Rows[i]["Guid"] : Guid.Empty;
                // Duplicate Guids keep the first row read. Later rows are skipped in both tables,
                // so the two tables never disagree on keys.
                if (this.cachegamelist.ContainsKey(gameinfo.Guid))
                {
                    continue;
                }

                this.cachegamelist.Add(gameinfo.Guid, gameinfo);
                // A new node starts with whatever server list Entity.Game gives it, until
                // FillServer assigns one.
                this.cachegamenodelist.Add(gameinfo.Guid, new Entity.Game(gameinfo));
            }
            // The values have already been copied into GameInfo objects, so the table and the
            // DataSet are no longer needed.
            table.Dispose();
            ds.Dispose();
        }

        /// <summary>
        /// 获取缓存中游戏列表
        /// </summary>
        /// <returns>游戏列表</returns>
        internal IList<GameInfo> GetList()
        {
            // The array is sized from Count and then filled by CopyTo, giving the caller a
            // separate list. Its order follows Hashtable enumeration, not GameIndex.
            GameInfo[] gamelist = new GameInfo[this.cachegamelist.Count];
            this.cachegamelist.Values.CopyTo(gamelist, 0);
            return new List<GameInfo>(gamelist);
        }

        /// <summary>
        /// 获取缓存中游戏、服务器层级列表
        /// </summary>
        /// <returns>游戏、服务器层级列表</returns>
        internal IList<Entity.Game> GetNodeList()
        {
            Entity.Game[] gamenodelist = new Entity.Game[this.cachegamenodelist.Count];
            this.cachegamenodelist.Values.CopyTo(gamenodelist, 0);
            return new List<Entity.Game>(gamenodelist);
        }

        /// <summary>
        /// 向缓存中插入游戏
        /// </summary>
        /// <param name="gameinfo">游戏</param>
        /// <returns>true:插入成功false:插入失败</returns>
        internal bool Insert(GameInfo gameinfo)
        {
            // A Guid already present returns false and leaves both tables unchanged. Otherwise the
            // row and a fresh node (without FillServer's servers) are added under the same key.
            if (this.cachegamelist.ContainsKey(gameinfo.Guid))
                return false;
            this.cachegamelist.Add(gameinfo.Guid, gameinfo);
            this.cachegamenodelist.Add(gameinfo.Guid, new Entity.Game(gameinfo));
            return true;
        }

        /// <summary>
        /// 从缓存中删除游戏
        /// </summary>
        /// <param name="gameguid">游戏GUID</param>
        /// <returns>true:删除成功false:删除失败</returns>
        internal bool Remove(Guid gameguid)
        {
            // A missing Guid returns false. The node table is cleared of the key at the same time,
            // so its keys keep matching.
            if (this.cachegamelist.ContainsKey(gameguid) == false)
                return false;
            this.cachegamelist.Remove(gameguid);
            this.cachegamenodelist.Remove(gameguid);
            return true;
        }

        /// <summary>
        /// 更新缓存中的游戏
        /// </summary>
        /// <param name="gameinfo">游戏</param>
        /// <returns>true:更新成功false:更新失败</returns>
        internal bool Update(GameInfo gameinfo)
        {
            if (this.cachegamelist.ContainsKey(gameinfo.Guid) == false)
                return false;
            // The node is rebuilt from gameinfo and keeps the server list filled earlier by FillServer.
            this.cachegamelist[gameinfo.Guid] = gameinfo;
            // The as cast yields null if no node is stored under this key. The new node then keeps
            // the server list from its own construction.
            Entity.Game oldnode = this.cachegamenodelist[gameinfo.Guid] as Entity.Game;
            Entity.Game newnode = new Entity.Game(gameinfo);
            if (oldnode != null)
                newnode.ServerList = oldnode.ServerList;
            this.cachegamenodelist[gameinfo.Guid] = newnode;
            return true;
        }

        /// <summary>
        /// 清空缓存中的游戏和服务器层级列表
        /// </summary>
        /// <returns>true:清除成功false:清除失败</returns>
        internal bool RemoveAll()
        {
            // Both tables are emptied but stay usable, unlike after Dispose. The method always
            // returns true.
            this.cachegamelist.Clear();
            this.cachegamenodelist.Clear();
            return true;
        }

        /// <summary>
        /// 向游戏服务器层级列表的游戏填充服务器
        /// </summary>
        /// <param name="gamecode">游戏代码</param>
        /// <param name="serverlist">服务器列表</param>
        internal void FillServer(string gamecode, IList<GameServerInfo> serverlist)
        {
            // A null or empty gamecode refills every node, each from its own Code. Otherwise only
            // the first node whose Code equals gamecode is filled, and the loop stops there. For
            // example, "" with three cached games makes three Fill calls, while a matching code
            // makes one. The loop only assigns a property on each value, so the Keys collection
            // being enumerated is not changed.
            foreach (Guid gameguid in this.cachegamenodelist.Keys)
            {
                Entity.Game gamenode = this.cachegamenodelist[gameguid] as Entity.Game;
                if (gamecode == null || gamecode == "")
                    gamenode.ServerList = GameServerNode.Fill(gamenode.Code, serverlist);
                else if (gamecode == gamenode.Code)
                {
                    gamenode.ServerList = GameServerNode.Fill(gamecode, serverlist);
                    break;
                }
            }
        }

        /// <summary>
        /// 释放缓存
        /// </summary>
        internal void Dispose()
        {
            // The tables are set to null after clearing, so every other member throws
            // NullReferenceException once this has run.
            this.cachegamelist.Clear();
            this.cachegamenodelist.Clear();
            this.cachegamelist = null;
            this.cachegamenodelist = null;
        }
    }
}
