using System;
using System.Collections;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SysGameAndServer
    {
        public bool AddGameProfessionInfo(PLGameProfession info)
        {
            return Table.Insert(info);
        }

        public bool DeleteGameProfessionInfo(Guid infoguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        /// <summary>
        /// The next free server ItemID: one above the highest in use.
        /// </summary>
        public int GetGameServerID()
        {
            return Convert.ToInt32(DAL.Database.Connection.Scalar("SELECT IFNULL(MAX(ItemID), 0) + 1 FROM GameServerInfo"));
        }

        public bool InsertGameInfo(GameInfo gameinfo)
        {
            return Table.Insert(gameinfo);
        }

        public bool InsertGameServerInfo(GameServerInfo gameserver)
        {
            return Table.Insert(gameserver);
        }

        public DataSet SelectGameInfoList(Hashtable ht)
        {
            return Table.List<GameInfo>(ht);
        }

        public DataSet SelectGameProfessionList(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectGameServerInfoList(Hashtable ht)
        {
            return Table.List<GameServerInfo>(ht);
        }

        public DataSet SelectGameServerInfoLists(Hashtable table)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdataGameProfessionInfo(Guid Guid, string ProfessionName)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool UpdateGameInfo(Hashtable updateFields, Guid Guid)
        {
            return Table.Update<GameInfo>(updateFields, Guid);
        }

        public bool UpdateGameServerInfo(Hashtable updateFields, Guid Guid)
        {
            return Table.Update<GameServerInfo>(updateFields, Guid);
        }
    }
}
