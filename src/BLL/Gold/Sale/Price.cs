/*
 * Handles sale prices for game products. It saves batches of per-site prices, reads price rows and
 * joined price-and-product view rows into model objects, and manages parent/child site price
 * relations, including copying products to child sites. It also saves and deletes gold price
 * configs while keeping CacheManager in step with the database. Most readers build a Hashtable of
 * filters keyed by ARule constants, pass it to a SaleProductPrice query that returns a DataSet,
 * and map the rows of its first table. Static members are called directly; the instance members
 * are reached through the lazily created Value object.
 */
using System;
using System.Collections.Generic;
using Model;
using static BLL.DAL;
using System.Collections;
using System.Data;
using System.ComponentModel;
using IBusiness;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// Derives from RemotingObject and implements IPrice. The three-argument GetViewList,
    /// GetViewList_Peer and the PriceConfigSave overloads are instance methods, so static code such
    /// as PriceConfigAdd reaches them through Value.
    /// </summary>
    [Serializable()]
    public class Price : RemotingObject, IBusiness.Gold.Sale.IPrice
    {
        /// <summary>
        /// Backing field for Value; it stays null until Value is first read.
        /// </summary>
        private static Price _Value;


        public static Price Value
        {
            get
            {
                // The instance is created on the first read and the same object is returned on
                // every later read.
                if (_Value == null)
                    _Value = new Price();
                return Price._Value;
            }
        }

        /// <summary>
        ///   批量保存同一站点的价格
        /// </summary>
        [DisplayName("gold.sale.price.set")]
        public static bool Set(IList<SalePrice> pricelist)
        {
            // A null or empty list is rejected before any database call.
            if (pricelist == null || pricelist.Count <= 0)
                return false;
            // Only the first element's site mark is checked, since the list is meant to hold the
            // prices of a single site.
            if (pricelist[0].WebSiteMark == string.Empty)
                return false;

            // The outcome is whatever BatSet reports for the whole batch; Common.RunAtForm is
            // passed through unchanged.
            if (SaleProductPrice.BatSet(pricelist, Common.RunAtForm))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///  根据父站信息补充获取子站信息
        /// </summary>
        private static bool GetRelationList(string sitemark, IList<SalePrice> pricelist)
        {
            // An empty father site mark means there are no child sites to update, so this counts
            // as success.
            if (sitemark == string.Empty)
                return true;

            // Finds the relation rows in which sitemark is the father; each row names a child site
            // and its SiteRatio.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.SalePriceRelation.SITE_FATHER, sitemark);

            DataSet ds = SaleProductPrice.SelectSalePriceRelationList(ht);

            // With no child relations there is nothing to propagate, and the method reports
            // success.
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
                return true;
            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Hashtable childht = new Hashtable();
                childht.Add(ARule.ViewSalePriceAndProduct.SITE_MARK, dt.Rows[i]["SiteChild"].ToString());
                // The game code is the part of the first price's GameServerCode before the first
                // comma. A code with no comma makes IndexOf return -1, and Substring then throws
                // ArgumentOutOfRangeException.
                childht.Add(ARule.ViewSalePriceAndProduct.GAME_CODE,
                    pricelist[0].GameServerCode.Substring(0, pricelist[0].GameServerCode.IndexOf(',')));
                childht.Add(ARule.ViewSalePriceAndProduct.PRICE_RATIO, 1m);
                // Loads the child site's view rows for the same game; a child with no rows is
                // skipped and does not fail the run.
                DataSet childDataset = SaleProductPrice.SelectViewSalePriceAndProduct(childht);
                if (childDataset == null || childDataset.Tables[0].Rows.Count <= 0)
                    continue;
                DataTable childdt = childDataset.Tables[0];

                Hashtable fatherht = new Hashtable();
                fatherht.Add(ARule.ViewSalePriceAndProduct.SITE_MARK, sitemark);
                fatherht.Add(ARule.ViewSalePriceAndProduct.GAME_CODE,
                    pricelist[0].GameServerCode.Substring(0, pricelist[0].GameServerCode.IndexOf(',')));

                // Loads the father site's view rows; GetFatherPrice looks up each father row's
                // ProductValue here.
                DataSet fatherDataset = SaleProductPrice.SelectViewSalePriceAndProduct(fatherht);
                fatherht.Add(ARule.ViewSalePriceAndProduct.PRICE_RATIO, 1m);
                if (fatherDataset == null || fatherDataset.Tables[0].Rows.Count <= 0)
                    continue;

                DataTable fatherdt = fatherDataset.Tables[0];
                // SiteRatio scales every derived child price for this relation.
                decimal relationratio = (decimal)dt.Rows[i]["SiteRatio"];
                List<SalePrice> sprice = new List<SalePrice>();
                for (int j = 0; j < childdt.Rows.Count; j++)
                {
                    // Only child rows with a ProductRatio of exactly 1 get a derived price; other
                    // rows are left untouched.
                    if ((decimal)childdt.Rows[j]["ProductRatio"] == 1)
                    {
                        SalePrice price = new SalePrice();
                        price.GameServerCode = childdt.Rows[j]["GameServerCode"].ToString();
                        decimal f_price = 0;
                        // Looks in the incoming list for the price of the same game server. If
                        // nothing matches, f_price stays 0 and the child row is saved with price
                        // 0.
                        foreach (SalePrice f in pricelist)
                        {
                            if (f.GameServerCode == childdt.Rows[j]["GameServerCode"].ToString())
                            {
                                f_price = GetFatherPrice(fatherdt, f.WebSiteMark, f.GameServerCode, f.SaleProductPrice);
                                break;
                            }
                        }
                        price.GuidProduct = (Guid)childdt.Rows[j]["GuidProduct"];
                        // Child price = father unit price × child ProductValue × SiteRatio.
                        // Example: father price 50 for ProductValue 100 gives 0.5; with child
                        // ProductValue 200 and SiteRatio 1.1 the result is 0.5 × 200 × 1.1 = 110.
                        price.SaleProductPrice = f_price * (decimal)(childdt.Rows[j]["ProductValue"]) * relationratio;
                        price.WebSiteMark = childdt.Rows[j]["WebSiteMark"].ToString();
                        // Each derived price row gets a new Guid rather than reusing the father's.
                        price.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        sprice.Add(price);
                    }

                }
                // Prices are saved per child site. The first failed save stops the loop and
                // returns false, so child sites already processed keep their new prices.
                if (!SaleProductPrice.BatSet(sprice, Common.RunAtForm))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Turns a father price into a price per unit. It scans the father rows for a ProductRatio
        /// of 1 with the same site mark and game server code, and divides f_price by that row's
        /// ProductValue. The first match wins.
        /// </summary>
        private static decimal GetFatherPrice(DataTable dt, string websitemark, string gameservercode, decimal f_price)
        {
            decimal price = 0;
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                if ((decimal)dt.Rows[j]["ProductRatio"] == 1)
                {
                    if (websitemark == dt.Rows[j]["WebSiteMark"].ToString()
                        && gameservercode == dt.Rows[j]["GameServerCode"].ToString())
                    {
                        // Example: f_price 50 with ProductValue 100 gives 0.5. A ProductValue of 0
                        // throws DivideByZeroException.
                        price = f_price / (decimal)dt.Rows[j]["ProductValue"];
                        break;
                    }
                }
            }
            // Returns 0 when no father row matches.
            return price;
        }

        /// <summary>
        /// 获取游戏产品基础金额表里的游戏产品
        /// </summary>
        public static List<SalePrice> GetProductPriceList(string websitemark, string gamecode)
        {
            List<SalePrice> pricelist = new List<SalePrice>();

            Hashtable ht = new Hashtable();
            // A null or empty argument adds no filter, so that column is not restricted.
            if (websitemark != null && websitemark != string.Empty)
                ht.Add(Model.ARule.SalePrice.WEB_SITE, websitemark);
            if (gamecode != null && gamecode != string.Empty)
                ht.Add(Model.ARule.SalePrice.GAME_CODE, gamecode);

            // Returns an empty list, not null, when the query yields no DataSet or no table.
            DataSet ds = SaleProductPrice.SelectSalePriceList(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return pricelist;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SalePrice si = new SalePrice();
                // DBNull columns map to defaults: empty string, Guid.Empty or 0.
                si.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                si.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                si.GuidProduct = dt.Rows[i]["GuidProduct"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidProduct"] : Guid.Empty;
                // The price goes through ToString and Convert.ToDecimal, so the conversion uses
                // the current culture.
                si.SaleProductPrice = dt.Rows[i]["SaleProductPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SaleProductPrice"].ToString()) : 0;
                si.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                pricelist.Add(si);
            }
            dt.Dispose();
            ds.Dispose();
            return pricelist;
        }

        public static List<ViewSalePriceAndProduct> GetViewList(string websitemark, string gamecode)
        {
            List<ViewSalePriceAndProduct> List = new List<ViewSalePriceAndProduct>();

            Hashtable ht = new Hashtable();
            if (gamecode != null && gamecode != string.Empty)
                ht.Add(ARule.ViewSalePriceAndProduct.GAME_CODE, gamecode);
            // The site mark is added even when null or empty. Only the game code is optional.
            ht.Add(ARule.ViewSalePriceAndProduct.SITE_MARK, websitemark);
            DataSet ds = SaleProductPrice.SelectViewSalePriceAndProduct(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return List;

            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The cast needs an int column. A DBNull status is treated as 0.
                int productstatus = dt.Rows[i]["ProductStatus"] != DBNull.Value ? (int)dt.Rows[i]["ProductStatus"] : 0;
                // Outside Common.RunAtForm, products with status 0 (including DBNull status) are
                // left out of the result.
                if (!Common.RunAtForm && productstatus == 0)
                    continue;
                ViewSalePriceAndProduct child = new ViewSalePriceAndProduct(dt.Rows[i]);
                List.Add(child);
            }
            dt.Dispose();
            ds.Dispose();
            return List;
        }

        public static List<ViewSalePriceAndProduct> GetViewList(string websitemark)
        {
            List<ViewSalePriceAndProduct> List = new List<ViewSalePriceAndProduct>();

            Hashtable ht = new Hashtable();
            // Same as the two-argument overload but with no game filter, so every product of the
            // site is read.
            ht.Add(ARule.ViewSalePriceAndProduct.SITE_MARK, websitemark);
            DataSet ds = SaleProductPrice.SelectViewSalePriceAndProduct(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return List;

            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int productstatus = dt.Rows[i]["ProductStatus"] != DBNull.Value ? (int)dt.Rows[i]["ProductStatus"] : 0;
                if (!Common.RunAtForm && productstatus == 0)
                {
                    continue;
                }
                ViewSalePriceAndProduct child = new ViewSalePriceAndProduct(dt.Rows[i]);
                List.Add(child);
            }
            dt.Dispose();
            ds.Dispose();
            return List;
        }

        /// <summary>
        /// 获取所有启用的游戏道具
        /// </summary>
        public static List<ViewSalePriceAndProduct> GetPriceViewList(string gamecode)
        {
            List<ViewSalePriceAndProduct> List = new List<ViewSalePriceAndProduct>();

            Hashtable ht = new Hashtable();
            if (gamecode != null && gamecode != string.Empty)
                ht.Add(ARule.ViewSalePriceAndProduct.GAME_CODE, gamecode);
            // No site filter is set, so rows from every site with a price ratio of 1 are returned.
            ht.Add(ARule.ViewSalePriceAndProduct.PRICE_RATIO, 1);
            DataSet ds = SaleProductPrice.SelectViewSalePriceAndProduct(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return List;

            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int productstatus = dt.Rows[i]["ProductStatus"] != DBNull.Value ? (int)dt.Rows[i]["ProductStatus"] : 0;
                if (!Common.RunAtForm && productstatus == 0)
                {
                    continue;
                }
                ViewSalePriceAndProduct child = new ViewSalePriceAndProduct(dt.Rows[i]);
                List.Add(child);
            }
            dt.Dispose();
            ds.Dispose();
            return List;
        }

        public static decimal GetPrice(string gameservercode)
        {
            decimal price = 0;
            Hashtable ht = new Hashtable();
            if (!string.IsNullOrEmpty(gameservercode))
                ht.Add(ARule.ViewSalePriceAndProduct.GAMESERVER_CODE, gameservercode);
            // The site mark is fixed here, so the price always comes from that one site's rows.
            ht.Add(ARule.ViewSalePriceAndProduct.SITE_MARK, "51游戏币");
            ht.Add(ARule.ViewSalePriceAndProduct.PRICE_RATIO, 1);
            DataSet ds = SaleProductPrice.SelectViewSalePriceAndProduct(ht);

            // Only the first returned row is used. When gameservercode is empty there is no server
            // filter, and that row can belong to any server.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                // Unit price = SaleProductPrice / ProductValue; e.g. 50 / 100 = 0.5. With no rows
                // the result stays 0.
                price = (decimal)dr["SaleProductPrice"] / (decimal)dr["ProductValue"];
            }
            if (ds != null)
                ds.Dispose();
            return price;
        }

        public List<ViewSalePriceAndProduct> GetViewList(string websitemark, string gamecode, string gameservercode)
        {
            List<ViewSalePriceAndProduct> List = new List<ViewSalePriceAndProduct>();

            Hashtable ht = new Hashtable();
            // Unlike the static overloads, only null is tested here. An empty string is still
            // added as a filter value.
            if (gamecode != null)
                ht.Add(ARule.ViewSalePriceAndProduct.GAME_CODE, gamecode);
            if (gameservercode != null)
                ht.Add(ARule.ViewSalePriceAndProduct.GAMESERVER_CODE, gameservercode);
            ht.Add(ARule.ViewSalePriceAndProduct.SITE_MARK, websitemark);
            DataSet ds = SaleProductPrice.SelectViewSalePriceAndProduct(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return List;

            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int productstatus = dt.Rows[i]["ProductStatus"] != DBNull.Value ?
                    (int)dt.Rows[i]["ProductStatus"] : 0;
                if (!Common.RunAtForm && productstatus == 0)
                {
                    continue;
                }
                ViewSalePriceAndProduct child = new ViewSalePriceAndProduct(dt.Rows[i]);
                List.Add(child);
            }
            dt.Dispose();
            ds.Dispose();
            return List;
        }

        /// <summary>
        /// <para>与“GetViewList(string websitemark, string gamecode, string gameservercode)”</para>
        /// <para>的区别是：此方法的返回结果价钱不为0，当价钱为0时，返回的集合长度为0。</para>
        /// </summary>
        public List<ViewSalePriceAndProduct> GetViewList_Peer(string websitemark, string gamecode, string gameservercode)
        {
            List<ViewSalePriceAndProduct> List = new List<ViewSalePriceAndProduct>();

            Hashtable ht = new Hashtable();
            if (gamecode != null)
                ht.Add(ARule.ViewSalePriceAndProduct.GAME_CODE, gamecode);
            if (gameservercode != null)
                ht.Add(ARule.ViewSalePriceAndProduct.GAMESERVER_CODE, gameservercode);
            ht.Add(ARule.ViewSalePriceAndProduct.SITE_MARK, websitemark);
            // The _Peer query is tried first. Rows with a zero price are dropped in both passes.
            DataSet ds = SaleProductPrice.SelectViewSalePriceAndProduct_Peer(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return List;

            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int productstatus = dt.Rows[i]["ProductStatus"] != DBNull.Value ?
                    (int)dt.Rows[i]["ProductStatus"] : 0;
                if (!Common.RunAtForm && productstatus == 0)
                {
                    continue;
                }
                ViewSalePriceAndProduct child = new ViewSalePriceAndProduct(dt.Rows[i]);
                if (child.SaleProductPrice != 0)
                    List.Add(child);
            }
            // When the _Peer query gives no non-zero price, the ordinary view query is run with
            // the same filters. The result can still be empty.
            if (List.Count == 0)
            {
                ds = SaleProductPrice.SelectViewSalePriceAndProduct(ht);

                if (ds == null || ds.Tables.Count <= 0)
                    return List;

                dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int productstatus = dt.Rows[i]["ProductStatus"] != DBNull.Value ?
                        (int)dt.Rows[i]["ProductStatus"] : 0;
                    if (!Common.RunAtForm && productstatus == 0)
                    {
                        continue;
                    }
                    ViewSalePriceAndProduct child = new ViewSalePriceAndProduct(dt.Rows[i]);
                    if (child.SaleProductPrice != 0)
                        List.Add(child);
                }
            }

            // After the fallback, dt and ds refer to the second query's objects.
            dt.Dispose();
            ds.Dispose();
            return List;
        }

        /// <summary>
        /// 新增游戏金额站点信息。（全站下游戏）
        /// </summary>
        public static int RelationAdd(SalePriceRelation relation)
        {
            // A null relation returns 0, the same code as total failure.
            if (relation == null)
                return 0;

            int all = 0, successful = 0;

            List<string> game_code_list = new List<string>();
            List<string> site_mark_list = new List<string>();
            // Game codes and child sites arrive as multi-line text. Both CR and LF are separators
            // and empty lines are dropped.
            if (!String.IsNullOrEmpty(relation.GameServerCode))
                game_code_list.AddRange(relation.GameServerCode.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));

            if (!String.IsNullOrEmpty(relation.SiteChild))
                site_mark_list.AddRange(relation.SiteChild.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));

            // Each game server code is cut to its first three characters, so several servers of
            // one game become one entry. A line shorter than three characters makes Remove throw.
            for (int i = 0; i < game_code_list.Count; i++)
                game_code_list[i] = game_code_list[i].Remove(3);

            // Removes duplicates from the back, keeping the first occurrence. Example: "ABC1" and
            // "ABC2" both become "ABC", and only one "ABC" is left.
            for (int i = game_code_list.Count - 1; i >= 0; i--)
                if (game_code_list.IndexOf(game_code_list[i]) != i)
                    game_code_list.RemoveAt(i);

            for (int i = site_mark_list.Count - 1; i >= 0; i--)
                if (site_mark_list.IndexOf(site_mark_list[i]) != i)
                    site_mark_list.RemoveAt(i);

            string gameCode;
            SalePriceRelation tempModel;
            // Four cases. With no sites and no games, the relation is saved as given. With games
            // only, one copy per game is saved. With sites only, one copy per site. With both, one
            // copy per site and game pair.
            if (site_mark_list.Count == 0)
            {
                if (game_code_list.Count == 0)
                {
                    all++;
                    int result = SaleProductPrice.SaveSalePriceRelation(relation);
                    if (result > 0)
                        successful++;
                }
                else
                {
                    foreach (string gc in game_code_list)
                    {
                        gameCode = gc;
                        all++;
                        tempModel = new SalePriceRelation(relation);
                        tempModel.GameServerCode = gameCode;
                        int result = SaleProductPrice.SaveSalePriceRelation(tempModel);
                        if (result > 0)
                            successful++;
                    }
                }
            }
            else
            {
                foreach (string site in site_mark_list)
                {
                    if (game_code_list.Count == 0)
                    {
                        all++;
                        tempModel = new SalePriceRelation(relation);
                        tempModel.SiteChild = site;
                        int result = SaleProductPrice.SaveSalePriceRelation(tempModel);
                        if (result > 0)
                        {
                            // Products are copied from the father site only after the relation row
                            // was saved; an empty game code is passed for a whole site.
                            SaleProductPrice.CopyProduct(relation.SiteFather, site, "", false);//复制商品
                            successful++;
                        }
                        continue;
                    }
                    foreach (string gc in game_code_list)
                    {
                        gameCode = gc;
                        all++;
                        tempModel = new SalePriceRelation(relation);
                        tempModel.SiteChild = site;
                        tempModel.GameServerCode = gameCode;
                        int result = SaleProductPrice.SaveSalePriceRelation(tempModel);
                        if (result > 0)
                        {
                            SaleProductPrice.CopyProduct(relation.SiteFather, site, gameCode, false);//复制商品
                            successful++;
                        }
                    }
                }
            }

            // Result code: 0 if nothing was attempted or nothing succeeded, and 1 if everything
            // succeeded. Otherwise the attempt count is shifted into the upper bits and the
            // success count added. Example: 4 attempted and 3 succeeded gives (4 << 16) + 3 =
            // 262147.
            if (all == 0 || successful == 0)
                return 0;
            if (all == successful)
                return 1;
            return (all << 16) + successful;
        }

        /// <summary>
        /// 修改游戏金额的站点信息。
        /// </summary>
        public static bool RelationUpdata(SalePriceRelation relation)
        {
            // All five editable fields are written, so any field left empty on relation overwrites
            // the stored value. A null relation throws NullReferenceException.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.SalePriceRelation.GAME_CODE, relation.GameServerCode);
            ht.Add(ARule.SalePriceRelation.SITE_CHILD, relation.SiteChild);
            ht.Add(ARule.SalePriceRelation.SITE_FATHER, relation.SiteFather);
            ht.Add(ARule.SalePriceRelation.SITE_RATIO, relation.SiteRatio);
            ht.Add(ARule.SalePriceRelation.WEBSITE_MARK, relation.WebSiteMark);

            // The row to update is chosen by relation.Guid.
            return SaleProductPrice.UpdateSalePriceRelation(ht, relation.Guid);
        }

        /// <summary>
        /// 删除某一游戏金额的站点信息
        /// </summary>
        public static bool RelationDel(Guid relationguid)
        {
            return SaleProductPrice.DeleteSalePriceRelation(relationguid);
        }

        /// <summary>
        /// 获取某一站点下的客户站点信息
        /// </summary>
        public static List<SalePriceRelation> GetRelationList(string websitemark)
        {
            List<SalePriceRelation> relationlist = new List<SalePriceRelation>();

            Hashtable ht = new Hashtable();
            ht.Add(ARule.SalePriceRelation.WEBSITE_MARK, websitemark);

            DataSet ds = SaleProductPrice.SelectSalePriceRelationList(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return relationlist;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SalePriceRelation child = new SalePriceRelation();
                // DBNull columns map to defaults such as DateTime.MinValue, an empty string or 0.
                child.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                child.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                child.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                child.SiteChild = dt.Rows[i]["SiteChild"] != DBNull.Value ? dt.Rows[i]["SiteChild"].ToString() : "";
                child.SiteFather = dt.Rows[i]["SiteFather"] != DBNull.Value ? dt.Rows[i]["SiteFather"].ToString() : "";
                child.SiteRatio = dt.Rows[i]["SiteRatio"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SiteRatio"].ToString()) : 0;
                child.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                relationlist.Add(child);
            }
            dt.Dispose();
            ds.Dispose();
            return relationlist;
        }

        #region 黄金预付款时间配置管理

        /// <param name="data">可以传入的类型为：SaleGoldPriceConfig、List&lt;SaleGoldPriceConfig&gt; 和 IEnumerable&lt;SaleGoldPriceConfig&gt;</param>
        public int PriceConfigSave(object data)
        {
            // Checks in order: a List goes straight to the List overload, and any other sequence
            // goes through the IEnumerable overload. A single config is wrapped in a one-element
            // array. Anything else, including null, returns -1.
            List<SaleGoldPriceConfig> temp = data as List<SaleGoldPriceConfig>;
            if (temp != null)
                return PriceConfigSave(temp);

            IEnumerable<SaleGoldPriceConfig> temp1 = data as IEnumerable<SaleGoldPriceConfig>;
            if (temp1 != null)
                return PriceConfigSave(temp1);

            SaleGoldPriceConfig temp2 = data as SaleGoldPriceConfig;
            if (temp2 != null)
                return PriceConfigSave(new SaleGoldPriceConfig[] { temp2 });

            return -1;
        }

        public int PriceConfigSave(IEnumerable<SaleGoldPriceConfig> data)
        {
            // A sequence that is not already a List is copied into one. A null argument makes the
            // List constructor throw ArgumentNullException.
            List<SaleGoldPriceConfig> temp = data as List<SaleGoldPriceConfig>;
            if (temp == null)
                temp = new List<SaleGoldPriceConfig>(data);

            return PriceConfigSave(temp);
        }

        public int PriceConfigSave(List<SaleGoldPriceConfig> data)
        {
            // Returns -1 for null or empty input without touching the database or the cache.
            if (data == null || data.Count == 0) return -1;

            // The first item is kept before the save. If the list is empty afterwards, its Guid is
            // still available to remove from the cache.
            SaleGoldPriceConfig temp = data[0];

            int rv = SaleProductPrice.PriceConfigSave(data);

            // Otherwise the saved list is written to the cache, whatever the database result was.
            if (data.Count == 0)
                CacheManager.PriceConfigRemove(temp.Guid);
            else
                CacheManager.PriceConfigSave(data);

            // The thread data is set only when the save result is positive.
            if (rv > 0)
                Common.SetThreadData(Common.KEY_RPC_THREAD_DATA, Common.KEY_RPC_THREAD_DATA);

            return rv;
        }
        
        [Obsolete("该方法已过时，请使用【PriceConfigSave】方法。")]
        public static bool PriceConfigAdd(object data)
        {
            // Returns true only for a positive save result; unsupported input (-1) gives false.
            return Value.PriceConfigSave(data) > 0;
            
        }

        [Obsolete("该方法已过时，请使用【PriceConfigSave】方法。")]
        public static bool PriceConfigUpdate(object data)
        {
            return Value.PriceConfigSave(data) > 0;
        }

        public static bool PriceConfigDelete(Guid guid)
        {
            // An empty Guid is rejected without touching the database or the cache.
            if (guid == Guid.Empty) return false;

            bool rv = SaleProductPrice.PriceConfigDelete(guid);
            // The cache entry is removed even when the database delete reports false.
            CacheManager.PriceConfigRemove(guid);
            return rv;
        }

        #endregion

        public static List<SaleGoldPriceConfig> GetGoldPriceConfigList()
        {
           // Reads from the cache, not the database. Adding or removing items in the returned list
           // leaves the cached array unchanged.
           return new List<SaleGoldPriceConfig>(CacheManager.GetPriceConfigArray());
        }

        #region 黄金价格配置

        public static List<SaleGoldPriceConfig> PriceConfigGet(List<string> siteguidlist)
        {
            DataSet ds = SaleProductPrice.PriceConfigGet(siteguidlist);
            // Returns null here, not an empty list, when there is no table.
            if (ds == null || ds.Tables.Count <= 0)
                return null;
            DataTable dt = ds.Tables[0];
            List<SaleGoldPriceConfig> childSaleGoldPriceConfigList = new List<SaleGoldPriceConfig>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SaleGoldPriceConfig child=null;
                // The item_id and Priority columns are optional. When a column is absent, the
                // constructor without an id is used or Priority keeps its default.
                if (dt.Columns.Contains("item_id"))
                    child = new SaleGoldPriceConfig(long.Parse("0" + dt.Rows[i]["item_id"]));
                else
                    child = new SaleGoldPriceConfig();

                child.Expression = dt.Rows[i]["Expression"] + string.Empty;
                try
                {
                    // Prefixing "0" turns a DBNull (empty text) into "0"; "12" becomes "012",
                    // which parses as 12. A parse failure of Flag is swallowed and Flags keeps its
                    // default, but the other numeric fields would throw.
                    child.Flags = int.Parse("0" + dt.Rows[i]["Flag"]);
                }
                catch
                {
                }
                child.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                child.Name = dt.Rows[i]["Name"] + string.Empty;
                child.NoExpression = dt.Rows[i]["NoExpression"] + string.Empty;
                child.Value = decimal.Parse("0" + dt.Rows[i]["PriceRate"]);
                child.Remark = dt.Rows[i]["Remark"] + string.Empty;
                child.WebSiteMark = dt.Rows[i]["WebSiteMark"] + string.Empty;
                child.GameServerCode = dt.Rows[i]["Gameservercode"] + string.Empty;

                if (dt.Columns.Contains("Priority"))
                    child.Priority = int.Parse("0" + dt.Rows[i]["Priority"]);

                // A DBNull PriorityPriceType maps to -1, not 0.
                child.Prioritypricetype = dt.Rows[i]["PriorityPriceType"] != DBNull.Value ? (int)dt.Rows[i]["PriorityPriceType"] : -1;
                childSaleGoldPriceConfigList.Add(child);
            }
            return childSaleGoldPriceConfigList;
        }

        #endregion

        /// <summary>
        /// 通过商店商品GUID 获取完整维护的ViewSalePriceAndProduct对象
        /// </summary>
        public static ViewSalePriceAndProduct GetProductPriceViewByGuid(Guid pguid, string servercode)
        {
            // An empty product Guid returns null without querying.
            if (pguid == Guid.Empty) return null;

            Hashtable ht = new Hashtable();
            ht.Add(ARule.ViewSalePriceAndProduct.PRODUCT_GUID, pguid);
            // The server code is added even when null, so the lookup is always filtered by it.
            ht.Add(ARule.ViewSalePriceAndProduct.GAMESERVER_CODE, servercode);
            DataSet ds = SaleProductPrice.SelectViewSalePriceAndProduct(ht);

            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0) return null;

            DataTable dt = ds.Tables[0];
            // Only the first matching row is mapped, field by field, with DBNull replaced by
            // defaults.
            if (dt.Rows == null || dt.Rows.Count <= 0) return null;

            ViewSalePriceAndProduct rv = new ViewSalePriceAndProduct();
            rv.GameServerCode = dt.Rows[0]["GameServerCode"] != DBNull.Value ? dt.Rows[0]["GameServerCode"].ToString() : "";
            rv.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
            rv.GuidProduct = dt.Rows[0]["GuidProduct"] != DBNull.Value ? (Guid)dt.Rows[0]["GuidProduct"] : Guid.Empty;
            rv.ServerBonusGuid = dt.Rows[0]["ServerBonusGuid"] != DBNull.Value ? (Guid)dt.Rows[0]["ServerBonusGuid"] : Guid.Empty;
            rv.ProductIndex = dt.Rows[0]["ProductIndex"] != DBNull.Value ? (int)dt.Rows[0]["ProductIndex"] : 0;
            rv.ProductName = dt.Rows[0]["ProductName"] != DBNull.Value ? dt.Rows[0]["ProductName"].ToString() : "";
            rv.ProductRatio = dt.Rows[0]["ProductRatio"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["ProductRatio"].ToString()) : 0;
            rv.ProductStatus = dt.Rows[0]["ProductStatus"] != DBNull.Value ? (int)dt.Rows[0]["ProductStatus"] : 0;
            rv.ProductValue = dt.Rows[0]["ProductValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["ProductValue"].ToString()) : 0;
            rv.SaleProductPrice = dt.Rows[0]["SaleProductPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["SaleProductPrice"].ToString()) : 0;
            rv.WebSiteMark = dt.Rows[0]["WebSiteMark"] != DBNull.Value ? dt.Rows[0]["WebSiteMark"].ToString() : "";

            return rv;
        }


        public static bool GoldSalePriceUpdateLog(GoldSalePriceUpdateLog log)
        {
            // Forwards the log entry to SaleGoldPriceSetService and returns its result.
            return SaleGoldPriceSetService.GoldPriceUpdateLog(log);
        }


        public static DataTable GoldSalePriceUpdateAnalysies(Dictionary<string, object> dic)
        {
            // A null or empty filter dictionary returns null without calling the service.
            if (dic == null || dic.Keys.Count == 0) return null;

            return SaleGoldPriceSetService.GoldPriceUpdateAnalysis(dic);
        }

    }
}
