/*
 * Stores and queries sale products, per-site prices, price relations between sites, coupons,
 * special prices, product bonuses and gold price configurations. Most methods hand one entity or
 * Hashtable to Table; list queries pass the caller's Hashtable to Sql.Equal together with pairs of
 * a filter key and the condition it adds. BatSet and PriceConfigSave write as an update first and
 * insert when nothing matched, and CopyProduct copies a father site's missing products, and
 * optionally their prices, to another site. SelectViewSalePriceAndProduct_Peer derives a child
 * site's prices from its father's through SalePriceRelation instead of storing them.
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
    public class SaleProductPriceSet
    {
        public bool BatSet(IList<SalePrice> sprice, bool RunAtForm)
        {
            // Each price replaces the one stored for its site, server and product, or is added.
            bool result = true;
            foreach (SalePrice price in sprice)
            {
                // A price is matched by site, server and product, not by its Guid, so it
                // overwrites the stored row even when its Guid differs.
                if (Connection.Execute("UPDATE SalePrice SET SaleProductPrice = @p0 WHERE WebSiteMark = @p1 AND GameServerCode = @p2 AND GuidProduct = @p3",
                    price.SaleProductPrice, price.WebSiteMark, price.GameServerCode, price.GuidProduct) > 0)
                    continue;
                // This is reached only when no stored row matched, so only new prices get a fresh
                // key.
                if (price.Guid == Guid.Empty) price.Guid = Guid.NewGuid();
                // A failed insert makes the result false, but the remaining prices are still
                // written.
                result &= Table.Insert(price);
            }
            return result;
        }
        public bool BatSet(List<SalePrice> sprice, bool RunAtForm)
        {
            // The cast makes the call bind to the IList overload; without it, this overload would
            // call itself without end.
            return BatSet((IList<SalePrice>)sprice, RunAtForm);
        }

        public void CopyProduct(string SiteFather, string site, string gameCode, bool flag)
        {
            // The father site's products (of one game when given) that the site lacks are copied
            // to it; flag also copies their prices.
            List<object> args = new List<object> { SiteFather, site };
            // With a game code, the query takes a third parameter @p2; without one, only the two
            // sites are bound.
            string game = string.IsNullOrEmpty(gameCode) ? string.Empty : " AND f.GameCode = @p2";
            if (game != string.Empty) args.Add(gameCode);
            // NOT EXISTS keeps only father products that have no product of the same game, name
            // and value on the target site, so a second run copies nothing already copied.
            foreach (SaleProductInfo product in Table.Rows<SaleProductInfo>(Connection.Query("SELECT f.* FROM SaleProductInfo f WHERE f.WebSiteMark = @p0" + game
                + " AND NOT EXISTS (SELECT 1 FROM SaleProductInfo c WHERE c.WebSiteMark = @p1 AND c.GameCode = f.GameCode AND c.ProductName = f.ProductName AND c.ProductValue = f.ProductValue)", args.ToArray()).Tables[0]))
            {
                // The father product's key is kept before the copy is rekeyed, because its prices
                // are looked up by it.
                Guid father = product.Guid;
                product.Guid = Guid.NewGuid();
                product.WebSiteMark = site;
                Table.Insert(product);
                // Each copied price gets a new key and points at the copy and the target site; its
                // server and price stay as on the father site.
                if (flag)
                    foreach (SalePrice price in Table.Rows<SalePrice>(Connection.Query("SELECT * FROM SalePrice WHERE GuidProduct = @p0", father).Tables[0]))
                    {
                        price.Guid = Guid.NewGuid();
                        price.GuidProduct = product.Guid;
                        price.WebSiteMark = site;
                        Table.Insert(price);
                    }
            }
        }

        public bool DeleteSaleCouponInfo(Guid infoguid)
        {
            return Table.Delete<SaleCouponInfo>(infoguid);
        }

        public bool DeleteSalePriceRelation(Guid relationguid)
        {
            return Table.Delete<SalePriceRelation>(relationguid);
        }

        public bool DeleteSalePriceSpecial(Guid infoguid)
        {
            return Table.Delete<SalePriceSpecial>(infoguid);
        }

        public bool DeleteSaleProductBonus(Guid infoguid)
        {
            return Table.Delete<SaleProductBonus>(infoguid);
        }

        public bool DeleteSaleProductInfo(Guid productguid)
        {
            return Table.Delete<SaleProductInfo>(productguid);
        }

        public bool InsertGoldProductAndPrice(IList<SaleProductInfo> _productlist, IList<SalePrice> _pricelist)
        {
            bool result = true;
            // A null list is skipped; products are inserted before prices, and no keys are
            // assigned here.
            if (_productlist != null)
                foreach (SaleProductInfo product in _productlist) result &= Table.Insert(product);
            if (_pricelist != null)
                foreach (SalePrice price in _pricelist) result &= Table.Insert(price);
            return result;
        }

        public bool InsertSaleConfig(SaleConfig info)
        {
            return Table.Insert(info);
        }

        public bool InsertSaleCouponInfo(SaleCouponInfo saleCouponInfo)
        {
            return Table.Insert(saleCouponInfo);
        }

        public bool InsertSalePriceSpecial(SalePriceSpecial info)
        {
            return Table.Insert(info);
        }

        public bool InsertSaleProductBonus(SaleProductBonus info)
        {
            return Table.Insert(info);
        }

        public bool InsertSaleProductInfo(SaleProductInfo productinfo)
        {
            return Table.Insert(productinfo);
        }

        public bool PriceConfigDelete(Guid guid)
        {
            return Table.Delete<SaleGoldPriceConfig>(guid);
        }

        /// <summary>
        /// The gold price configurations of the given sites, or all of them for an empty list.
        /// </summary>
        public DataSet PriceConfigGet(List<string> siteguidlist)
        {
            // Rows come in ascending Priority.
            return new Sql().In("WebSiteMark", siteguidlist == null || siteguidlist.Count == 0 ? null : siteguidlist).Query("SELECT * FROM SaleGoldPriceConfig", "ORDER BY Priority");
        }

        /// <summary>
        /// Stores each configuration under its Guid (a new one when it has none), in the columns
        /// PriceConfigGet reads; returns how many rows were written.
        /// </summary>
        public int PriceConfigSave(List<SaleGoldPriceConfig> data)
        {
            // Rows are stored under the column names PriceConfigGet reads (Flag, PriceRate).
            int saved = 0;
            foreach (SaleGoldPriceConfig c in data)
            {
                // The new key becomes @p0, so the update below misses and the row is inserted
                // under it.
                if (c.Guid == Guid.Empty) c.Guid = Guid.NewGuid();
                // The array order fixes the parameters: Flags is written to the Flag column as
                // @p4, Value to PriceRate as @p5 and Prioritypricetype as @p10.
                object[] values = { c.Guid, c.Name, c.Expression, c.NoExpression, c.Flags, c.Value, c.Remark, c.WebSiteMark, c.GameServerCode, c.Priority, c.Prioritypricetype };
                // An update of zero rows means the configuration is new, and the same values are
                // inserted.
                if (Connection.Execute("UPDATE SaleGoldPriceConfig SET Name = @p1, Expression = @p2, NoExpression = @p3, Flag = @p4, PriceRate = @p5, Remark = @p6, WebSiteMark = @p7,"
                    + " GameServerCode = @p8, Priority = @p9, PriorityPriceType = @p10 WHERE Guid = @p0", values) == 0)
                    Connection.Execute("INSERT INTO SaleGoldPriceConfig (Guid, Name, Expression, NoExpression, Flag, PriceRate, Remark, WebSiteMark, GameServerCode, Priority, PriorityPriceType)"
                        + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)", values);
                // The count grows once per configuration whichever statement ran, so it equals
                // data.Count, and 0 for an empty list.
                saved++;
            }
            return saved;
        }

        public int SaveSalePriceRelation(SalePriceRelation relation)
        {
            // A relation of the same father, child and game is replaced; 1 on success.
            if (relation.Guid == Guid.Empty) relation.Guid = Guid.NewGuid();
            // DateTime.MinValue is treated as unset and replaced with the local time.
            if (relation.CreateTime == DateTime.MinValue) relation.CreateTime = DateTime.Now;
            // IFNULL on both sides makes a null child or server code match a stored null or empty
            // one; the old relation is deleted before the new one is inserted.
            Connection.Execute("DELETE FROM SalePriceRelation WHERE SiteFather = @p0 AND IFNULL(SiteChild, '') = IFNULL(@p1, '') AND IFNULL(GameServerCode, '') = IFNULL(@p2, '')",
                relation.SiteFather, relation.SiteChild, relation.GameServerCode);
            return Table.Insert(relation) ? 1 : 0;
        }

        public DataSet SelectSaleConfigList(Hashtable ht)
        {
            return Table.List<SaleConfig>(ht);
        }

        public SaleCouponInfo SelectSaleCouponInfo(string CouponCode)
        {
            // The newest coupon with the code is returned, or null when there is none.
            DataTable table = Connection.Query("SELECT * FROM SaleCouponInfo WHERE CouponCode = @p0 ORDER BY CreateTime DESC", CouponCode).Tables[0];
            return table.Rows.Count == 0 ? null : Table.Fill(new SaleCouponInfo(), table.Rows[0]);
        }

        public DataSet SelectSaleCouponInfoList(Hashtable h)
        {
            // Here the site is compared by plain equality; the site list uses a comma-list match
            // instead.
            return new Sql().Equal(h, CouponTerms("WebSiteMark = {0}")).Query("SELECT * FROM SaleCouponInfo", "ORDER BY CreateTime DESC");
        }

        public DataSet SelectSalePriceList(Hashtable ht)
        {
            // GAME_CODE is matched against the first three characters of the server code.
            return new Sql().Equal(ht, "WEB_SITE", "WebSiteMark = {0}", "GAME_CODE", "substr(GameServerCode, 1, 3) = {0}").Query("SELECT * FROM SalePrice");
        }

        public DataSet SelectSalePriceRelationList(Hashtable ht)
        {
            // The caller's keys are mapped to columns through RelationColumns before filtering.
            return new Sql().Equal(Sql.Columns(ht, RelationColumns)).Query("SELECT * FROM SalePriceRelation", "ORDER BY CreateTime");
        }

        public DataSet SelectSalePriceSpecialList(Hashtable ht)
        {
            // Sorting by code length puts rows stored under a full server code before those stored
            // under its three-character game code.
            return new Sql().Equal(ht, "GameCode", "substr(GameServerCode, 1, 3) = {0}", "GameServerCode", NextOrLast("GameServerCode", ht), "NextOrLast", null)
                .Query("SELECT * FROM SalePriceSpecial", "ORDER BY length(GameServerCode) DESC");
        }

        public DataSet SelectSaleProductBonusList(Hashtable ht)
        {
            // As in the special-price list, the longer server codes come first, then BaseValues
            // orders rows within each code.
            return new Sql().Equal(ht, "GameServerCode", NextOrLast("GameServerCode", ht), "NextOrLast", null).Query("SELECT * FROM SaleProductBonus", "ORDER BY length(GameServerCode) DESC, BaseValues");
        }

        public DataSet SelectSaleProductInfoList(Hashtable ht)
        {
            return Table.List<SaleProductInfo>(ht);
        }

        public DataSet SelectSiteSaleCouponInfoList(Hashtable h)
        {
            // The site list: enabled coupons, a site matching any mark of the coupon's comma list.
            return new Sql().Equal(h, CouponTerms("(',' || WebSiteMark || ',') LIKE '%,' || {0} || ',%'")).And("CouponEnable > 0").Query("SELECT * FROM SaleCouponInfo", "ORDER BY CreateTime DESC");
        }

        public DataSet SelectViewSalePriceAndProduct(Hashtable childht)
        {
            // ViewTerms lets each filter be given under two key spellings.
            return new Sql().Equal(childht, ViewTerms).Query("SELECT p.GameServerCode, p.Guid, p.GuidProduct, s.ProductIndex, s.ProductName, s.ProductRatio, s.ProductStatus, s.ProductValue, p.SaleProductPrice, s.ServerBonusGuid, p.WebSiteMark"
                + " FROM SalePrice p JOIN SaleProductInfo s ON s.Guid = p.GuidProduct", "ORDER BY s.ProductIndex, s.ProductValue");
        }

        public DataSet SelectViewSalePriceAndProduct_Peer(Hashtable ht)
        {
            // A child site of a price relation sells at its father site's prices times the site ratio.
            DataSet set = new Sql().Equal(ht, "SITE_MARK", "r.SiteChild = {0}", "GAME_CODE", "s.GameCode = {0}", "GAMESERVER_CODE", "p.GameServerCode = {0}", "PRICE_RATIO", "s.ProductRatio = {0}").Query("SELECT p.GameServerCode, p.Guid, p.GuidProduct, s.ProductIndex, s.ProductName, s.ProductRatio, s.ProductStatus, s.ProductValue,"
                + " p.SaleProductPrice * r.SiteRatio AS SaleProductPrice, s.ServerBonusGuid, r.SiteChild AS WebSiteMark FROM SalePriceRelation r JOIN SalePrice p ON p.WebSiteMark = r.SiteFather"
                + " AND (IFNULL(r.GameServerCode, '') = '' OR substr(p.GameServerCode, 1, 3) = r.GameServerCode) JOIN SaleProductInfo s ON s.Guid = p.GuidProduct", "ORDER BY s.ProductIndex, s.ProductValue");
            // The product of price and ratio is passed to Sql.Typed with decimal before the set is
            // returned.
            Sql.Typed(set.Tables[0], typeof(decimal), "SaleProductPrice");
            return set;
        }

        public bool UpdateSaleConfig(Hashtable ht, Guid guid)
        {
            return Table.Update<SaleConfig>(ht, guid);
        }

        public bool UpdateSaleCouponInfo(Hashtable h, Guid Guid)
        {
            // IsUse marks the coupon used.
            return Table.Update<SaleCouponInfo>(Sql.Columns(h, "IsUse", "Used"), Guid);
        }

        public bool UpdateSalePriceRelation(Hashtable ht, Guid Guid)
        {
            return Table.Update<SalePriceRelation>(Sql.Columns(ht, RelationColumns), Guid);
        }

        public bool UpdateSalePriceSpecial(Hashtable ht, Guid Guid)
        {
            return Table.Update<SalePriceSpecial>(ht, Guid);
        }

        public bool UpdateSaleProductBonus(SaleProductBonus info)
        {
            return Table.Update(info);
        }

        public bool UpdateSaleProductInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<SaleProductInfo>(ht, Guid);
        }

        /// <summary>
        /// Pairs of filter key and condition: the two spellings of site, game and server map to the
        /// same condition, and CONFIGGUID is listed with no condition.
        /// </summary>
        private static readonly string[] ViewTerms = { "SITE_MARK", "p.WebSiteMark = {0}", "WEBSITEMARK", "p.WebSiteMark = {0}", "GAME_CODE", "s.GameCode = {0}", "GAMECODE", "s.GameCode = {0}",
            "GAMESERVER_CODE", "p.GameServerCode = {0}", "GAMESERVERCODE", "p.GameServerCode = {0}", "PRICE_RATIO", "s.ProductRatio = {0}", "PRODUCT_GUID", "p.GuidProduct = {0}", "CONFIGGUID", null };

        /// <summary>
        /// Pairs of caller key and column; GAME_CODE is stored in the GameServerCode column, which
        /// the peer view compares with the first three characters of a price's server code.
        /// </summary>
        private static readonly string[] RelationColumns = { "SITE_FATHER", "SiteFather", "SITE_CHILD", "SiteChild", "SITE_RATIO", "SiteRatio", "GAME_CODE", "GameServerCode", "WEBSITE_MARK", "WebSiteMark" };

        /// <summary>
        /// CreateTime and CreateTimeEnd bound a half-open range, start included and end excluded;
        /// the server code matches as a substring; only the site condition differs between callers.
        /// </summary>
        private static string[] CouponTerms(string site)
        {
            return new[] { "CreateTime", "CreateTime >= {0}", "CreateTimeEnd", "CreateTime < {0}", "WebSiteMark", site, "GameServerCode", "GameServerCode LIKE '%' || {0} || '%'" };
        }

        /// <summary>
        /// With NextOrLast set, a server's rows also come from its game (the code's first three
        /// characters), the server's own rows first.
        /// </summary>
        private static string NextOrLast(string column, Hashtable ht)
        {
            // Only the presence of the NextOrLast key counts, not its value; with it, rows stored
            // under the server's code or under its three-character prefix both match.
            foreach (DictionaryEntry e in ht)
                if (e.Key.ToString() == "NextOrLast")
                    return "(" + column + " = {0} OR " + column + " = substr({0}, 1, 3))";
            return column + " = {0}";
        }
    }
}
