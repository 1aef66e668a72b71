/*
 * Keeps an in-memory list of game server records, loaded once from the data layer and changed in
 * place by insert, remove and update calls. Lookups scan a shared array by Guid, code or item id.
 * Insert and Remove build a new array and swap it in, while Update overwrites matching slots.
 * After each change, the part of a server's code before its first comma is passed with a fresh
 * list copy to CacheManager.GameFillServer, so that grouping can be rebuilt.
 */
using System;
using System.Data;
using System.Web;

using System.Collections;
using System.Collections.Generic;
using Model;

namespace BLL.Caching
{
    internal sealed class GameServer//共用数据层数据缓存
    {
        /// <summary>
        /// Shared by every member; Dispose sets it to null, so the instance must not be used
        /// afterwards.
        /// </summary>
        private GameServerInfo[] cacheserverlist;

        //构造函数，初始化数据缓存
        internal GameServer()
        {
            // Keyed by Guid, so only the first row for a given Guid is kept; rows with a null Guid
            // all share Guid.Empty.
            Hashtable cachedata = Hashtable.Synchronized(new Hashtable());
            DataSet ds = DAL.SysGameAndServer.SelectGameServerInfoList(new Hashtable());
            if (null == ds || ds.Tables.Count <= 0)//数据层为空，缓存为空
            {
                cacheserverlist = new GameServerInfo[0];
                return;
            }
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                GameServerInfo info = new GameServerInfo();
                info.Code = dt.Rows[i]["Code"] + string.Empty;
                // Prefixing "0" lets a null or DBNull value parse as 0, while "12" becomes "012"
                // and still parses as 12.
                info.ItemID = int.Parse("0" + dt.Rows[i]["ItemID"]);
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.ServerNameMain = dt.Rows[i]["ServerNameMain"] + string.Empty;
                info.ServerNameOther = dt.Rows[i]["ServerNameOther"] + string.Empty;
                info.ServerStatus = int.Parse("0" + dt.Rows[i]["ServerStatus"]);
                if (cachedata.ContainsKey(info.Guid))
                {
                    continue;
                }
                cachedata.Add(info.Guid, info);
            }
            dt.Dispose();
            ds.Dispose();
            // Hashtable enumeration order is unspecified, so the array need not follow the table's
            // row order.
            cacheserverlist = new GameServerInfo[cachedata.Count];
            cachedata.Values.CopyTo(cacheserverlist, 0);
            // Passes null instead of a code prefix, with the full loaded list.
            CacheManager.GameFillServer(null, GetList());
        }

        /// <summary>
        /// Linear scan that returns the first match, or null when no entry has that Guid; the two
        /// overloads below work the same way for Code and ItemID.
        /// </summary>
        internal GameServerInfo GetServer(Guid guid)
        {
            lock (cacheserverlist.SyncRoot)
            {
                for (int i = 0; i < cacheserverlist.Length; i++)
                {
                    if (cacheserverlist[i].Guid == guid) return cacheserverlist[i];
                }
            }
            return null;
        }

        internal GameServerInfo GetServer(string code)
        {
            lock (cacheserverlist.SyncRoot)
            {
                for (int i = 0; i < cacheserverlist.Length; i++)
                {
                    if (cacheserverlist[i].Code == code) return cacheserverlist[i];
                }
            }
            return null;
        }

        internal GameServerInfo GetServer(int id)
        {
            lock (cacheserverlist.SyncRoot)
            {
                for (int i = 0; i < cacheserverlist.Length; i++)
                {
                    if (cacheserverlist[i].ItemID == id) return cacheserverlist[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a copy, so callers can change the list without touching the cached array.
        /// </summary>
        internal IList<GameServerInfo> GetList()
        {
            GameServerInfo[] list = new GameServerInfo[cacheserverlist.Length];
            lock (cacheserverlist.SyncRoot)
            {
                cacheserverlist.CopyTo(list, 0);
            }
            return new List<GameServerInfo>(list);
        }

        internal bool Insert(GameServerInfo gameserverinfo)
        {
            GameServerInfo temp = GetServer(gameserverinfo.Guid);
            if (null != temp) return false;//已经存在
            lock (cacheserverlist.SyncRoot)
            {
                // Copy-on-write: the new array holds the old entries plus the new one and replaces
                // the field.
                List<GameServerInfo> clonelist = new List<GameServerInfo>(cacheserverlist);
                clonelist.Add(gameserverinfo);
                cacheserverlist = clonelist.ToArray();
            }
            // Only codes with a comma trigger a refresh; for "abc,1" the prefix "abc" is passed. A
            // code without a comma is still stored and reported as inserted.
            int index = gameserverinfo.Code.IndexOf(',');
            if (index < 0) return true;
            CacheManager.GameFillServer(gameserverinfo.Code.Substring(0, index), GetList());
            return true;
        }

        internal bool Remove(Guid gameserverguid)
        {
            GameServerInfo temp = GetServer(gameserverguid);//已经不存在，移除
            if (null == temp) return false;
            lock (cacheserverlist.SyncRoot)
            {
                List<GameServerInfo> clonelist = new List<GameServerInfo>(cacheserverlist);
                // Removes the exact object found above by Guid.
                clonelist.Remove(temp);
                cacheserverlist = clonelist.ToArray();
            }
            int index = temp.Code.IndexOf(',');
            if (index < 0) return true;
            CacheManager.GameFillServer(temp.Code.Substring(0, index), GetList());
            return true;
        }

        internal bool Update(GameServerInfo gameserverinfo)
        {
            GameServerInfo temp = GetServer(gameserverinfo.Guid);//不存在，无法更新
            if (null == temp) return false;
            string oldcode = null;
            string newcode = null;
            // If the code is unchanged, only its prefix is refreshed. If it changed, both the old
            // and the new prefixes are refreshed, so the server leaves its old group and joins the
            // new one.
            if (gameserverinfo.Code == temp.Code)//未更改定义代码
            {
                oldcode = gameserverinfo.Code;
            }
            else
            {
                oldcode = temp.Code;
                newcode = gameserverinfo.Code;
            }
            lock (cacheserverlist.SyncRoot)
            {
                for (int i = 0; i < cacheserverlist.Length; i++)
                {
                    // Every slot with a matching Guid is overwritten in place, with no new array.
                    if (cacheserverlist[i].Guid == gameserverinfo.Guid) cacheserverlist[i] = gameserverinfo;
                }
            }
            if (null != oldcode)
            {
                int index = oldcode.IndexOf(',');
                if (index >= 0) CacheManager.GameFillServer(oldcode.Substring(0, index), GetList());
            }
            if (null != newcode)
            {
                int index = newcode.IndexOf(',');
                if (index < 0) return true;
                CacheManager.GameFillServer(newcode.Substring(0, index), GetList());
            }
            return true;
        }

        internal bool RemoveAll()
        {
            cacheserverlist = new GameServerInfo[0];
            // Passes null and an empty list.
            CacheManager.GameFillServer(null, GetList());
            return true;
        }

        internal void Dispose()
        {
            cacheserverlist = null;
        }
    }
}
