/*
 * Reads and changes what automatic gold purchasing works from, per game server: whether a server
 * buys automatically, its stock prices and holdings, stock orders and sale orders. Reads build
 * their conditions from Hashtables through Sql.Equal, and the per-server flags are updated or
 * added one server at a time.
 */
using DAL.Database;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class GameAutoBuyManage
    {
        /// <summary>
        /// TotalValue sums StorageValue over all account parts on the server, giving 0 when there
        /// are none. The LEFT JOIN keeps prices that have no StockGameServerInfo row for the site,
        /// and those rows get null in its two columns.
        /// </summary>
        public DataSet GetGameServerStock(Hashtable ht)
        {
            // The stock prices of a site's servers with the stock each server holds (TotalValue)
            // and what the server keeps back (StockGameServerInfo).
            DataSet set = new Sql().Equal(ht, "WebSiteMark", "v.WebSiteMark = {0}", "GameCode", "substr(v.GameServerCode, 1, 3) = {0}", "StockType", "v.StockType = {0}")
                .Query("SELECT v.*, (SELECT IFNULL(SUM(p.StorageValue), 0) FROM GameAccountPartInfo p WHERE p.GameServerCode = v.GameServerCode) AS TotalValue,"
                + " g.StorageSaveValue, g.StorageSafeValue FROM StockValuePrice v LEFT JOIN StockGameServerInfo g ON g.GameServerCode = v.GameServerCode AND g.WebSiteMark = v.WebSiteMark", "ORDER BY v.GameServerCode");
            Sql.Typed(set.Tables[0], typeof(decimal), "TotalValue");
            return set;
        }

        public DataSet GetStockOrder(Hashtable ht)
        {
            // AutoShpt reads the player's character name as playCharacterName.
            return new Sql().Equal(ht).Query("SELECT *, CharacterName AS playCharacterName FROM StockOrderInfo", "ORDER BY CreateTime");
        }

        public GameServerAutoBuy SelectGameServerAutobuy(string gameServerCode)
        {
            // A server without a setting does not ship automatically (Flag 0).
            DataTable t = Connection.Query("SELECT * FROM GameServerAutoBuy WHERE GameServerCode = @p0", gameServerCode).Tables[0];
            // With no row, a new setting carrying only the server code is returned, its Flag at
            // the default. Nothing is written.
            return t.Rows.Count == 0 ? new GameServerAutoBuy { GameServerCode = gameServerCode } : Table.Fill(new GameServerAutoBuy(), t.Rows[0]);
        }

        public DataSet SelectList(string gameCode)
        {
            // A server belongs to a game when the first three characters of its code equal
            // gameCode.
            return Connection.Query("SELECT * FROM GameServerAutoBuy WHERE substr(GameServerCode, 1, 3) = @p0 ORDER BY GameServerCode", gameCode);
        }

        public DataSet SelectSaleOrderInfoList(Hashtable ht)
        {
            return new Sql().Equal(SaleOrderOperation.Normalize(ht), SaleOrderOperation.OrderTerms(true, true)).Query("SELECT o.* FROM SaleOrderInfo o", "ORDER BY o.CreateTime");
        }

        public bool SetComplent(StockOrderInfo StockOrder, SysUser operater)
        {
            // The automatic purchase is paid.
            return Connection.Execute("UPDATE StockOrderInfo SET Status = @p0 WHERE Guid = @p1", (int)Arguments.Named.StockOrderStatus.Payment, StockOrder.Guid) > 0;
        }

        public DataSet SysGetStockOrder(Hashtable ht)
        {
            return new Sql().Equal(ht).Query("SELECT * FROM ViewStockOrderInfo", "ORDER BY CreateTime");
        }

        /// <summary>
        /// When the UPDATE touches no row, the setting is inserted, with a new Guid if it has none.
        /// The loop returns false at the first failed insert, and servers handled before it remain
        /// written. An empty list gives true.
        /// </summary>
        public bool Update(List<GameServerAutoBuy> mList)
        {
            // One setting a server: the flag replaces the stored one, or a setting is added.
            foreach (GameServerAutoBuy item in mList)
                if (Connection.Execute("UPDATE GameServerAutoBuy SET Flag = @p0 WHERE GameServerCode = @p1", item.Flag, item.GameServerCode) == 0)
                {
                    if (item.Guid == Guid.Empty) item.Guid = Guid.NewGuid();
                    if (!Table.Insert(item)) return false;
                }
            return true;
        }

        public bool UpdateSaleOrder(Hashtable ht, Guid Guid)
        {
            return Table.Update<SaleOrderInfo>(ht, Guid);
        }
    }
}
