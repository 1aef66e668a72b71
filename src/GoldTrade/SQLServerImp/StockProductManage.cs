/*
 * Keeps the stock side of trading: characters assigned to sites (StockAccountPartInfo), per-site
 * server settings, mission settings, and the quantity and price each site buys per server
 * (StockValuePrice). Several look-ups pick a game's servers by the GameCodeTerm prefix.
 * StockValueUpdate recomputes a site's quantity to buy from its safe level and the characters'
 * stock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class StockProductManage
    {
        /// <summary>
        /// A game's servers are those whose code starts with the game code, so a GameCode filter
        /// selects by that prefix.
        /// </summary>
        private const string GameCodeTerm = "GameServerCode LIKE {0} || '%'";

        public void DeleteStockAccountPart(string CharacterName, string GameServerCode)
        {
            // Deletes every site's row for that character on that server.
            Connection.Execute("DELETE FROM StockAccountPartInfo WHERE GameAccountPartName = @p0 AND GameServerCode = @p1", CharacterName, GameServerCode);
        }

        public bool DeleteStockGameInfo(Guid guid)
        {
            return Table.Delete<StockGameInfo>(guid);
        }

        public bool GameServerSet(string websitemark, string gamecode, IList<StockGameServerInfo> infolist)
        {
            // The site's settings for the game are replaced by the given list.
            Connection.Execute("DELETE FROM StockGameServerInfo WHERE WebSiteMark = @p0 AND GameServerCode LIKE @p1 || '%'", websitemark, gamecode);
            // The old settings are deleted first. Every item is then inserted even after a
            // failure, and an empty list just clears them and gives true.
            bool result = true;
            foreach (StockGameServerInfo info in infolist) result &= Table.Insert(info);
            return result;
        }

        public bool InsertMissionGameServerConfig(IList<MissionGameServerConfig> configlist)
        {
            // Each server keeps one setting per site: a new one replaces the old.
            bool result = configlist.Count > 0;
            // An empty list gives false. Within the list, a later entry for the same site and
            // server replaces an earlier one.
            foreach (MissionGameServerConfig config in configlist)
            {
                Connection.Execute("DELETE FROM MissionGameServerConfig WHERE WebSiteMark = @p0 AND GameServerCode = @p1", config.WebSiteMark, config.GameServerCode);
                result &= Table.Insert(config);
            }
            return result;
        }

        public bool InsertStockAccountPartInfo(StockAccountPartInfo info)
        {
            return Table.Insert(info);
        }

        public bool InsertStockGameInfo(StockGameInfo info)
        {
            return Table.Insert(info);
        }

        public IList<MissionGameServerConfig> SelectMissionGameServerConfig(string websitemark, string gamecode)
        {
            return Table.Rows<MissionGameServerConfig>(Connection.Query("SELECT * FROM MissionGameServerConfig WHERE WebSiteMark = @p0 AND GameServerCode LIKE @p1 || '%'"
                + " ORDER BY GameServerCode", websitemark, gamecode).Tables[0]);
        }

        public StockAccountPartInfo SelectStockAccountPartInfo(string partname)
        {
            DataTable table = Connection.Query("SELECT * FROM StockAccountPartInfo WHERE GameAccountPartName = @p0 LIMIT 1", partname).Tables[0];
            // Only the first matching row is read, whatever site it belongs to; null when the name
            // is unknown.
            return table.Rows.Count == 0 ? null : Table.Fill(new StockAccountPartInfo(), table.Rows[0]);
        }

        public IList<string> SelectStockAccountPartNameList(string websitemark, string gameservercode)
        {
            return Strings("SELECT DISTINCT GameAccountPartName FROM StockAccountPartInfo WHERE WebSiteMark = @p0 AND GameServerCode = @p1 ORDER BY GameAccountPartName",
                websitemark, gameservercode);
        }

        public IList<string> SelectStockAccountUsingWebsite(string partname, string gameservercode)
        {
            return Strings("SELECT DISTINCT WebSiteMark FROM StockAccountPartInfo WHERE GameAccountPartName = @p0 AND GameServerCode = @p1 ORDER BY WebSiteMark",
                partname, gameservercode);
        }

        private static IList<string> Strings(string sql, params object[] values)
        {
            List<string> list = new List<string>();
            // Takes the first column of each row as text; a database null becomes an empty string.
            foreach (DataRow row in Connection.Query(sql, values).Tables[0].Rows) list.Add(row[0].ToString());
            return list;
        }

        public DataSet SelectStockAvgPrice(Hashtable ht)
        {
            // Rows come in no set order, one per character, not summed per server.
            return new Sql().Equal(ht, "GameCode", GameCodeTerm).Query("SELECT GameServerCode, StoragePriceAvg, StorageValue FROM GameAccountPartInfo");
        }

        public DataSet SelectStockGameInfoList(Hashtable ht)
        {
            return Table.List<StockGameInfo>(ht);
        }

        public DataSet SelectStockGameServerInfoList(Hashtable ht)
        {
            return new Sql().Equal(ht, "GameCode", GameCodeTerm).Query("SELECT * FROM StockGameServerInfo", "ORDER BY GameServerCode");
        }

        public DataSet SelectStockPriceList(Dictionary<string, List<string>> d)
        {
            // Keys are StockValuePrice columns (WebSiteMark, GameServerCode), each with its values.
            return new Sql().Equal(d).Query("SELECT * FROM StockValuePrice", "ORDER BY WebSiteMark, GameServerCode");
        }

        public DataSet SelectStockValuePriceList(Hashtable ht)
        {
            return new Sql().Equal(ht, "GameCode", GameCodeTerm).Query("SELECT * FROM StockValuePrice", "ORDER BY GameServerCode");
        }

        public void StockUpdateValue(string websitemark, string gameservercode, decimal value)
        {
            // Nothing is reported: a site and server with no price row is left as it was.
            Connection.Execute("UPDATE StockValuePrice SET StockValue = @p0 WHERE WebSiteMark = @p1 AND GameServerCode = @p2", value, websitemark, gameservercode);
        }

        public DataSet StockValuePriceListSelect(string websitemark, string gamecode)
        {
            // The left join keeps price rows that have no server setting, with StorageSaveValue
            // and StorageSafeValue null.
            return Connection.Query("SELECT v.*, g.StorageSaveValue, g.StorageSafeValue FROM StockValuePrice v LEFT JOIN StockGameServerInfo g"
                + " ON g.WebSiteMark = v.WebSiteMark AND g.GameServerCode = v.GameServerCode WHERE v.WebSiteMark = @p0 AND v.GameServerCode LIKE @p1 || '%'"
                + " ORDER BY v.GameServerCode", websitemark, gamecode);
        }

        public bool StockValuePricerSet(string websitemark, string gamecode, IList<StockValuePrice> datalist)
        {
            bool result = true;
            // The prefix check skips any item whose server is not in gamecode and counts it as
            // false. Every item is still tried.
            foreach (StockValuePrice info in datalist)
                result &= Connection.Execute("UPDATE StockValuePrice SET StockPrice = @p0, StockStatus = @p1, StockValue = @p2, HandPrice = @p3"
                    + " WHERE WebSiteMark = @p4 AND GameServerCode = @p5 AND GameServerCode LIKE @p6 || '%'",
                    info.StockPrice, info.StockStatus, info.StockValue, info.HandPrice, websitemark, info.GameServerCode, gamecode) > 0;
            return result;
        }

        public decimal StockValueUpdate(string websitemark, string gameservercode)
        {
            // The quantity to buy is what the server's stock lacks of the site's safe level. Returns the
            // quantity before the change, or -1 when the site buys nothing on that server.
            object old = Connection.Scalar("SELECT StockValue FROM StockValuePrice WHERE WebSiteMark = @p0 AND GameServerCode = @p1", websitemark, gameservercode);
            // A null here means the site has no price row for the server.
            if (old == null) return -1;
            // For example, safe level 1000 with characters holding 300 on the server gives 700;
            // holding 1200 gives MAX(0, -200) = 0. The stock sum is over all characters on the
            // server, whatever their site.
            Connection.Execute("UPDATE StockValuePrice SET StockValue = MAX(0, COALESCE((SELECT StorageSafeValue FROM StockGameServerInfo"
                + " WHERE WebSiteMark = @p0 AND GameServerCode = @p1), 0) - (SELECT COALESCE(SUM(StorageValue), 0) FROM GameAccountPartInfo WHERE GameServerCode = @p1))"
                + " WHERE WebSiteMark = @p0 AND GameServerCode = @p1", websitemark, gameservercode);
            // A stored null reads as 0.
            return old == DBNull.Value ? 0 : Convert.ToDecimal(old);
        }

        public bool UpdateStockAccountPartInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<StockAccountPartInfo>(ht, Guid);
        }

        public bool UpdateStockGameInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<StockGameInfo>(ht, Guid);
        }

        public bool UpdateStockValuePrice(Hashtable ht, Guid Guid)
        {
            // The server code comes under the GameCode key, as in the look-up.
            Hashtable values = new Hashtable(ht);
            // When the GameCode key is absent, the indexer gives null, so GameServerCode is set to
            // null. The copy above keeps the caller's table unchanged.
            values["GameServerCode"] = values[ARule.StockValuePrice.GameCode];
            values.Remove(ARule.StockValuePrice.GameCode);
            return Table.Update<StockValuePrice>(values, Guid);
        }
    }
}
