/*
 * Data access for games, their servers and their professions (PLGameProfession). The work goes
 * through the Table helpers, plus a next-ItemID look-up and a server list filtered by game-code
 * prefix.
 */
using System;
using DAL.Database;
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
            return Table.Delete<PLGameProfession>(infoguid);
        }

        /// <summary>
        /// The next free server ItemID: one above the highest in use.
        /// </summary>
        public int GetGameServerID()
        {
            // For example, with ItemIDs up to 41 this gives 42, and with no servers it gives 1.
            // The number is read, not reserved.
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
            // Professions are listed for exactly one game code.
            return Table.List<PLGameProfession>(new Hashtable { { "GameCode", gamecode } });
        }

        public DataSet SelectGameServerInfoList(Hashtable ht)
        {
            return Table.List<GameServerInfo>(ht);
        }

        public DataSet SelectGameServerInfoLists(Hashtable table)
        {
            // the servers of a game: their codes begin with the game code
            Sql sql = new Sql();
            // Without a Code key there is no condition, so every server is listed. With "G1",
            // codes such as "G1-01" match.
            if (table.ContainsKey(Model.ARule.GameServerInfo.Code)) sql.And("Code LIKE {0} || '%'", table[Model.ARule.GameServerInfo.Code]);
            return sql.Set("SELECT * FROM GameServerInfo");
        }

        public bool UpdataGameProfessionInfo(Guid Guid, string ProfessionName)
        {
            return Table.Update<PLGameProfession>(new Hashtable { { "ProfessionName", ProfessionName } }, Guid);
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
