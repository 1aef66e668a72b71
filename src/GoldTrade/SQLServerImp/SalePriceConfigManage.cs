/*
 * Reads and writes gold price configurations, which are stored in three places: the configuration
 * rows themselves (GoldPriceConfigEntity), the prices each configuration sets per product and
 * server in SalePrice2, and the gift value each configuration adds per product in
 * SaleGoldConfigGiftInfo. GetConfigPrice builds a grid of product by server with the
 * configuration's prices, and GoldPriceUpdate takes rows in that same shape back and writes each
 * filled price. Writes are made as an update first, with an insert when nothing matched. Deleting
 * a configuration removes its prices and gifts before the configuration row.
 */
using DAL.Database;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Entity;
using Model;
using System.Linq;

namespace SQLServerImp
{
    public class SalePriceConfigManage
    {
        public bool AddSaleGoldConfigGiftInfo(IList<SaleGoldConfigGiftInfo> list)
        {
            // Each insert result is ANDed in, so one failure makes the result false while the
            // remaining gifts are still inserted; an empty list returns true.
            bool result = true;
            foreach (SaleGoldConfigGiftInfo gift in list)
            {
                // The new Guid is set on the caller's object, so the caller sees the key the row
                // was stored under.
                if (gift.Guid == Guid.Empty) gift.Guid = Guid.NewGuid();
                result &= Table.Insert(gift);
            }
            return result;
        }

        public bool DeleteGoldConfig(Guid _configguid)
        {
            // The configuration's prices and gifts go first; only the result of the last delete is
            // returned.
            Connection.Execute("DELETE FROM SalePrice2 WHERE ConfigGuid = @p0", _configguid);
            Connection.Execute("DELETE FROM SaleGoldConfigGiftInfo WHERE ConfigGuid = @p0", _configguid);
            return Table.Delete<GoldPriceConfigEntity>(_configguid);
        }

        public DataSet GetConfigPrice(string _websitemark, string[] _servers, Guid _configguid)
        {
            // Every product of the site for each of the servers' games, with the price the
            // configuration gives it on that server (null when it gives none).
            List<object> args = new List<object> { _websitemark, _configguid };
            // Server codes become an inline table whose parameters start at @p2, because @p0 and
            // @p1 are the site and the configuration; two servers give "SELECT @p2 AS
            // GameServerCode UNION ALL SELECT @p3 AS GameServerCode".
            string servers = string.Join(" UNION ALL ", _servers.Select((s, i) => "SELECT @p" + (i + 2) + " AS GameServerCode"));
            // Added in the same order as the Select above, so the server at index i binds to
            // @p(i+2).
            args.AddRange(_servers);
            // A server is paired with the products whose GameCode equals the first three
            // characters of its code; the left join keeps products the configuration has no price
            // for, with c.Guid and SaleProductPrice null.
            DataSet set = Connection.Query("SELECT s.Guid AS GuidProduct, s.ProductName, s.ProductValue, s.GameCode, v.GameServerCode, s.WebSiteMark, c.Guid, c.SaleProductPrice FROM SaleProductInfo s"
                + " JOIN (" + servers + ") v ON substr(v.GameServerCode, 1, 3) = s.GameCode LEFT JOIN SalePrice2 c ON c.GuidProduct = s.Guid AND c.GameServerCode = v.GameServerCode AND c.ConfigGuid = @p1"
                + " WHERE s.WebSiteMark = @p0 ORDER BY v.GameServerCode, s.ProductIndex, s.ProductValue", args.ToArray());
            DataTable t = set.Tables[0];
            // Every row carries the configuration's key, which GoldPriceUpdate reads back from the
            // same table.
            t.Columns.Add("ConfigGuid", typeof(Guid));
            foreach (DataRow row in t.Rows) row["ConfigGuid"] = _configguid;
            // Accepting the filled-in column marks the rows unchanged, so only the caller's own
            // later edits count as changes.
            t.AcceptChanges();
            return set;
        }

        public DataTable GetGiftListByConfigGuid(Guid _configguid)
        {
            return Connection.Query("SELECT * FROM SaleGoldConfigGiftInfo WHERE ConfigGuid = @p0", _configguid).Tables[0];
        }

        public DataTable GetGoldPriceBySiteAndServer(string _websitemark, string _gameserver, int _type)
        {
            // Type 1: the site's own prices; otherwise the prices its configurations set.
            return Connection.Query("SELECT * FROM " + (_type == 1 ? "SalePrice" : "SalePrice2") + " WHERE WebSiteMark = @p0 AND GameServerCode = @p1", _websitemark, _gameserver).Tables[0];
        }

        public DataTable GetSaleProductList(List<string> sitelist, List<string> gamelist, Guid configguid)
        {
            // The sites' products of the games with the gift the configuration adds to each.
            Sql sql = new Sql().In("s.WebSiteMark", sitelist).In("s.GameCode", gamelist);
            // The configuration is matched in the join rather than in the WHERE clause, so
            // products without a gift still appear, and IFNULL gives them a GiftValue of 0.
            DataTable t = sql.Query("SELECT s.Guid AS ProductGuid, s.ProductName, s.ProductValue, s.WebSiteMark, s.GameCode, g.ConfigGuid, IFNULL(g.GiftValue, 0) AS GiftValue FROM SaleProductInfo s"
                + " LEFT JOIN SaleGoldConfigGiftInfo g ON g.ProductGuid = s.Guid AND g.ConfigGuid = " + sql.Param(configguid), "ORDER BY s.WebSiteMark, s.GameCode, s.ProductIndex").Tables[0];
            return Sql.Typed(t, typeof(decimal), "GiftValue");
        }

        public bool GoldConfigAdd(GoldPriceConfigEntity _entity)
        {
            return Table.Insert(_entity);
        }

        public bool GoldConfigUpdate(GoldPriceConfigEntity _entity)
        {
            return Table.Update(_entity);
        }

        public bool GoldPriceUpdate(DataTable _dt)
        {
            // Rows as GetConfigPrice gives them: each price of a product, server and configuration
            // replaces the stored one or is added.
            foreach (DataRow row in _dt.Rows)
            {
                // An empty price cell is skipped, which leaves any stored price as it is; nothing
                // is deleted here.
                if (row.IsNull("SaleProductPrice")) continue;
                // The array order fixes the parameter numbers: the update uses @p0 to @p3, and
                // only the insert reads the site as @p4 and a new Guid as @p5.
                object[] values = { row["SaleProductPrice"], row["ConfigGuid"], row["GuidProduct"], row["GameServerCode"], row["WebSiteMark"] };
                // When the update reports zero rows the price is inserted; if the insert also
                // reports zero, the method returns false at once, and the rows already written
                // stay.
                if (Connection.Execute("UPDATE SalePrice2 SET SaleProductPrice = @p0 WHERE ConfigGuid = @p1 AND GuidProduct = @p2 AND GameServerCode = @p3", values) == 0
                    && Connection.Execute("INSERT INTO SalePrice2 (SaleProductPrice, ConfigGuid, GuidProduct, GameServerCode, WebSiteMark, Guid) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                        values.Concat(new object[] { Guid.NewGuid() }).ToArray()) == 0)
                    return false;
            }
            return true;
        }

        public DataSet SelectViewSalePriceAndProduct_Config(Hashtable ht)
        {
            // Each filter key is paired with the condition on the SalePrice2 or SaleProductInfo
            // column it selects; only configuration prices (SalePrice2) are joined to their
            // products here.
            return new Sql().Equal(ht, "GAMECODE", "s.GameCode = {0}", "GAMESERVERCODE", "c.GameServerCode = {0}", "WEBSITEMARK", "c.WebSiteMark = {0}", "CONFIGGUID", "c.ConfigGuid = {0}")
                .Query("SELECT c.GameServerCode, c.Guid, c.GuidProduct, s.ProductIndex, s.ProductName, s.ProductRatio, s.ProductStatus, s.ProductValue, c.SaleProductPrice, s.ServerBonusGuid, c.WebSiteMark"
                + " FROM SalePrice2 c JOIN SaleProductInfo s ON s.Guid = c.GuidProduct", "ORDER BY s.ProductIndex, s.ProductValue");
        }

        public bool UpdateGoldConfigGiftInfo(IList<SaleGoldConfigGiftInfo> giftlist)
        {
            // A gift not stored yet is added.
            bool result = true;
            // The gift is matched by its own Guid; the || runs the insert only when the update
            // changed no row, and that insert gives the gift a Guid if it has none.
            foreach (SaleGoldConfigGiftInfo gift in giftlist)
                result &= Connection.Execute("UPDATE SaleGoldConfigGiftInfo SET GiftValue = @p0, ProductGuid = @p1, ConfigGuid = @p2 WHERE Guid = @p3", gift.GiftValue, gift.ProductGuid, gift.ConfigGuid, gift.Guid) > 0
                    || AddSaleGoldConfigGiftInfo(new[] { gift });
            return result;
        }
    }
}
