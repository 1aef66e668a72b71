/*
 * Stores gold price sets: a SaleGoldPriceSet row (Config) and its SalePriceConfig rows, which
 * point back through ConfigGuid. Add, Update and Delete keep both tables in step, and
 * InsertPrices, shared by Add and Update, stamps each price with the set's Guid before inserting
 * it. The class also reads the prices a site gives a server, and it logs and analyses price
 * changes.
 */
using DAL.Database;
using DAL.Database.SqlServe;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Entity;
using Model;

namespace SQLServerImp
{
    public class SaleGoldPriceSet
    {
        public bool Add(ConfigPriceSetEntity entity)
        {
            if (entity.Config.CreateTime == DateTime.MinValue) entity.Config.CreateTime = DateTime.Now;
            // The && means prices are inserted only after the set row went in, so no price is
            // written for a set that failed.
            return Table.Insert(entity.Config) && InsertPrices(entity);
        }

        public bool Delete(Guid guidconfig)
        {
            // Prices are deleted first and that result is not checked, so the return value
            // reflects only the deletion of the set row.
            Connection.Execute("DELETE FROM SalePriceConfig WHERE ConfigGuid = @p0", guidconfig);
            return Table.Delete<Model.SaleGoldPriceSet>(guidconfig);
        }

        public Model.SaleGoldPriceSet Get(Guid guidconfig)
        {
            return Table.Select<Model.SaleGoldPriceSet>(guidconfig);
        }

        public DataTable GetConfigPriceDetails(Guid configguid)
        {
            return Connection.Query("SELECT c.*, s.ProductName, s.ProductValue, s.GameCode FROM SalePriceConfig c JOIN SaleProductInfo s ON s.Guid = c.GuidProduct WHERE c.ConfigGuid = @p0"
                + " ORDER BY s.ProductIndex, s.ProductValue", configguid).Tables[0];
        }

        public IList<SalePrice> GetGoldPriceByWebAndGame(Dictionary<string, object> dic)
        {
            // The prices the sets of a site give a server (or its whole game).
            return Table.Rows<SalePrice>(new Sql().Equal(dic, "WebSiteMark", "g.WebsiteMark = {0}", "GameServerCode", "(g.GameServerCode = {0} OR g.GameServerCode = substr({0}, 1, 3))")
                .Query("SELECT c.Guid, c.GuidProduct, c.SaleProductPrice, g.WebsiteMark AS WebSiteMark, g.GameServerCode FROM SalePriceConfig c JOIN SaleGoldPriceSet g ON g.Guid = c.ConfigGuid", "ORDER BY g.CreateTime").Tables[0]);
        }

        public IList<SalePriceConfig> GetProductPrice(Guid guidconfig)
        {
            return Table.Rows<SalePriceConfig>(Connection.Query("SELECT * FROM SalePriceConfig WHERE ConfigGuid = @p0", guidconfig).Tables[0]);
        }

        public DataTable GoldPriceUpdateAnalysis(Dictionary<string, object> dic)
        {
            // How often each site changed each server's price in the period, and the range it moved in.
            DataTable t = new Sql().Equal(dic, "StartTime", "CreateTime >= {0}", "EndTime", "CreateTime < {0}", "WebSiteMark", "WebSiteMark IN ({0})")
                .Query("SELECT WebSiteMark, GameServerCode, COUNT(*) AS Updates, MIN(NewPrice) AS MinPrice, MAX(NewPrice) AS MaxPrice,"
                + " (SELECT l.NewPrice FROM GoldSalePriceUpdateLog l WHERE l.WebSiteMark = u.WebSiteMark AND l.GameServerCode = u.GameServerCode ORDER BY l.CreateTime DESC LIMIT 1) AS LastPrice"
                + " FROM GoldSalePriceUpdateLog u", "GROUP BY WebSiteMark, GameServerCode ORDER BY WebSiteMark, GameServerCode").Tables[0];
            return Sql.Typed(Sql.Typed(t, typeof(int), "Updates"), typeof(decimal), "MinPrice", "MaxPrice", "LastPrice");
        }

        public bool GoldPriceUpdateLog(GoldSalePriceUpdateLog log)
        {
            if (log.Guid == Guid.Empty) log.Guid = Guid.NewGuid();
            if (log.CreateTime == DateTime.MinValue) log.CreateTime = DateTime.Now;
            return Table.Insert(log);
        }

        public IList<Model.SaleGoldPriceSet> Search(Dictionary<Model.SaleGoldPriceSet.Value, object> d)
        {
            return Table.Rows<Model.SaleGoldPriceSet>(new Sql().Equal(d).Query("SELECT * FROM SaleGoldPriceSet", "ORDER BY CreateTime").Tables[0]);
        }

        public bool Update(ConfigPriceSetEntity entity)
        {
            // The set is rewritten and its prices replaced.
            if (!Table.Update(entity.Config)) return false;
            // The old prices are removed even when entity.Prices is null, in which case the set is
            // left with no prices.
            Connection.Execute("DELETE FROM SalePriceConfig WHERE ConfigGuid = @p0", entity.Config.Guid);
            return InsertPrices(entity);
        }

        private static bool InsertPrices(ConfigPriceSetEntity entity)
        {
            bool result = true;
            if (entity.Prices != null)
                foreach (SalePriceConfig price in entity.Prices)
                {
                    price.ConfigGuid = entity.Config.Guid;
                    if (price.Guid == Guid.Empty) price.Guid = Guid.NewGuid();
                    // The loop goes on after a failed insert, so the others are still written, and
                    // the result is false if any insert failed.
                    result &= Table.Insert(price);
                }
            return result;
        }
    }
}
