/*
 * Reads and writes the PL product tables: item series, types, properties, names, prices, configs,
 * packages, game levels and email templates. Single-row calls pass to Table by Guid, and reports
 * run joined SQL through Connection.Query. The bulk setters first delete the rows they replace and
 * then insert the new ones through InsertAll, which stops at the first failed insert. Quoted Guid
 * lists are parsed by Guids and turned into parameterized IN filters by Sql.In.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Arguments;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class PLProductManage
    {
        /// <summary>
        /// Replaces everything under the series listed in itemversguid. Children are deleted before
        /// parents (prices, names, properties, types, then series) because each child DELETE finds
        /// its rows through a subquery over PLItemType. If the types were deleted first, those
        /// subqueries would match nothing.
        /// </summary>
        public bool AddPLItemSeriesInfo_JN(List<PLSeries> plItemSeriesList, List<PLItemType> plItemSecondTypeList, List<PLItemProperty> plItemProperty, List<PLItemName> plItemName, List<PLItemPriceInfo> plItemPriceInfo, string itemversguid)
        {
            List<object> args = new List<object>();
            // Where yields a WHERE fragment whose values are appended to args. Every statement
            // below embeds that fragment exactly once, so the same args array lines up with the
            // placeholders of each statement.
            string series = new Sql(args).In("GuidSeries", Guids(itemversguid)).Where;
            string types = "SELECT Guid FROM PLItemType" + series;
            Connection.Execute("DELETE FROM PLItemPriceInfo WHERE GuidItemName IN (SELECT Guid FROM PLItemName WHERE GuidType IN (" + types + "))", args.ToArray());
            Connection.Execute("DELETE FROM PLItemName WHERE GuidType IN (" + types + ")", args.ToArray());
            Connection.Execute("DELETE FROM PLItemProperty WHERE GuidItemType IN (" + types + ")", args.ToArray());
            Connection.Execute("DELETE FROM PLItemType" + series, args.ToArray());
            // PLItemSeries keys its rows by Guid, so the fragment's column name is renamed to
            // match.
            Connection.Execute("DELETE FROM PLItemSeries" + series.Replace("GuidSeries", "Guid"), args.ToArray());
            // The incoming PLSeries objects are copied into PLItemSeries rows, the type that
            // Table.Insert writes to the series table.
            List<PLItemSeries> rows = new List<PLItemSeries>();
            if (plItemSeriesList != null)
                foreach (PLSeries e in plItemSeriesList)
                {
                    rows.Add(new PLItemSeries());
                    Table.Copy(e, rows[rows.Count - 1]);
                }
            // Parents are inserted before children. Because && short-circuits, the lists after a
            // failed one are not inserted.
            return InsertAll(rows)
                && InsertAll(plItemSecondTypeList) && InsertAll(plItemProperty) && InsertAll(plItemName) && InsertAll(plItemPriceInfo);
        }

        /// <summary>
        /// Packages go in before their items. Items go through InsertPLPackageItem, so each one
        /// gets a Guid if it has none. A null item list inserts no items.
        /// </summary>
        public bool AddPLPackageAndItems_New(IList<Model.PLPackage> packages, List<PLPackageItem> items)
        {
            if (!InsertAll(packages)) return false;
            if (items != null)
                foreach (PLPackageItem item in items)
                    if (!InsertPLPackageItem(item)) return false;
            return true;
        }

        /// <summary>
        /// Removes the packages named in the quoted guidss list, deleting their items first, and
        /// then inserts the given packages and items as new rows.
        /// </summary>
        public bool AddPLPackageAndItems_TC(string guidss, IList<Model.PLPackage> packages, List<PLPackageItem> items)
        {
            List<object> args = new List<object>();
            string old = new Sql(args).In("GuidPackage", Guids(guidss)).Where;
            Connection.Execute("DELETE FROM PLPackageItem" + old, args.ToArray());
            Connection.Execute("DELETE FROM PLPackage" + old.Replace("GuidPackage", "Guid"), args.ToArray());
            return AddPLPackageAndItems_New(packages, items);
        }

        /// <summary>
        /// The three lists are inserted in order; a failure skips the lists after it.
        /// </summary>
        public bool AddPLProductAndPrice_JS(IList<PLGameConfig> plGameConfig, IList<PLLevelConfig> plLevelConfig, IList<PLGameLevel> list)
        {
            return InsertAll(plGameConfig) && InsertAll(plLevelConfig) && InsertAll(list);
        }

        /// <summary>
        /// Each Delete method removes one row by its Guid and returns what Table.Delete reports.
        /// </summary>
        public bool DeletePLGameConfig(Guid infoguid)
        {
            return Table.Delete<PLGameConfig>(infoguid);
        }

        public bool DeletePLItemName(Guid m_Guid)
        {
            return Table.Delete<PLItemName>(m_Guid);
        }

        public bool DeletePLItemProperty(Guid popertyguid)
        {
            return Table.Delete<PLItemProperty>(popertyguid);
        }

        public bool DeletePLItemSeries(Guid seriesguid)
        {
            return Table.Delete<PLItemSeries>(seriesguid);
        }

        public bool DeletePLItemType(Guid projectguid)
        {
            return Table.Delete<PLItemType>(projectguid);
        }

        public bool DeletePLLevelConfig(Guid infoguid)
        {
            return Table.Delete<PLLevelConfig>(infoguid);
        }

        public bool DeletePLPackage(Guid packageguid)
        {
            return Table.Delete<Model.PLPackage>(packageguid);
        }

        public bool DeletePLPackageItem(Guid packageitemguid)
        {
            return Table.Delete<PLPackageItem>(packageitemguid);
        }

        /// <summary>
        /// Lists each config's item type columns, with the config's own Guid as GuidConfig and its
        /// series name and type, for one site and game, ordered by ItemIndex.
        /// </summary>
        public DataSet GetConfigEntity(PLSeriesArgs args)
        {
            return Connection.Query("SELECT t.*, c.Guid AS GuidConfig, s.SeriesName, s.SeriesType FROM PLItemConfig c JOIN PLItemType t ON t.Guid = c.GuidItem"
                + " JOIN PLItemSeries s ON s.Guid = t.GuidSeries WHERE s.WebSiteMark = @p0 AND s.GameCode = @p1 ORDER BY c.ItemIndex", args.WebSiteMark, args.GameCode);
        }

        public DataSet GetLevelDescribe(string websitemark, string gamecode)
        {
            return Connection.Query("SELECT MAX(CASE WHEN GuidProfession IS NOT NULL AND GuidProfession <> @p2 THEN 1 ELSE 0 END) AS R_charclass, MIN(LevelBegin) AS startlevel,"
                + " MIN(CASE WHEN LevelLPrice > 0 THEN LevelBegin END) AS plstartlevel, MAX(LevelEnd) AS endlevel FROM PLGameLevel WHERE WebSiteMark = @p0 AND GameCode = @p1 HAVING COUNT(*) > 0",
                websitemark, gamecode, Guid.Empty);
        }

        public Dictionary<string, string> GetOrderPayEmail(List<string> _ordercodelist)
        {
            Dictionary<string, string> emails = new Dictionary<string, string>();
            // When an order code appears more than once, the later row's Email overwrites the
            // earlier one.
            foreach (DataRow row in new Sql().In("OrderCode", _ordercodelist).Query("SELECT OrderCode, Email FROM EmailTemplates").Tables[0].Rows)
                emails[row["OrderCode"].ToString()] = row["Email"].ToString();
            return emails;
        }

        public IList<EmailTemplates> GetPLEmailTemplatesList()
        {
            // A null filter lists every template.
            return Table.Rows<EmailTemplates>(Table.List<EmailTemplates>(null).Tables[0]);
        }

        /// <summary>
        /// Maps the old site's configs onto the new site. A series is matched by name and game
        /// code, then a type by name within it. The result pairs each old config Guid with the new
        /// type's Guid as GuidItem. The inner joins drop any config with no matching type.
        /// </summary>
        public DataTable GetPLItemConfigList(string old, string newWebsitMark)
        {
            return Connection.Query("SELECT c.Guid, n.Guid AS GuidItem, c.ItemIndex, c.ItemType FROM PLItemConfig c JOIN PLItemType t ON t.Guid = c.GuidItem"
                + " JOIN PLItemSeries s ON s.Guid = t.GuidSeries JOIN PLItemSeries ns ON ns.SeriesName = s.SeriesName AND ns.GameCode = s.GameCode AND ns.WebSiteMark = @p1"
                + " JOIN PLItemType n ON n.GuidSeries = ns.Guid AND n.ItemTypeName = t.ItemTypeName WHERE s.WebSiteMark = @p0 ORDER BY c.ItemIndex", old, newWebsitMark).Tables[0];
        }

        public DataTable GetPLItemListNew(string websitemark)
        {
            // Lists every item type of the site with its series columns, ordered by game, series
            // index and type index.
            return Connection.Query("SELECT s.GameCode, s.SeriesName, s.SeriesType, t.* FROM PLItemSeries s JOIN PLItemType t ON t.GuidSeries = s.Guid"
                + " WHERE s.WebSiteMark = @p0 ORDER BY s.GameCode, s.SeriesIndex, t.ItemTypeIndex", websitemark).Tables[0];
        }

        /// <summary>
        /// These Insert methods pass the row unchanged to Table.Insert; unlike InsertPLPackageItem,
        /// they do not assign a Guid.
        /// </summary>
        public bool InsertPLGameConfig(PLGameConfig info)
        {
            return Table.Insert(info);
        }

        public bool InsertPLItemName(PLItemName m_PLItemName)
        {
            return Table.Insert(m_PLItemName);
        }

        public bool InsertPLItemProperty(PLItemProperty propertyinfo)
        {
            return Table.Insert(propertyinfo);
        }

        public bool InsertPLItemSeries(PLItemSeries seriesinfo)
        {
            return Table.Insert(seriesinfo);
        }

        public bool InsertPLItemType(PLItemType projectinfo)
        {
            return Table.Insert(projectinfo);
        }

        public bool InsertPLLevelConfig(PLLevelConfig info)
        {
            return Table.Insert(info);
        }

        public bool InsertPLPackage(Model.PLPackage package)
        {
            return Table.Insert(package);
        }

        /// <summary>
        /// The new Guid is written back into the caller's object. The ItemTimeLimit column takes
        /// the PackageTimeLimit property. The method is true when at least one row was written.
        /// </summary>
        public bool InsertPLPackageItem(PLPackageItem packageitem)
        {
            if (packageitem.Guid == Guid.Empty) packageitem.Guid = Guid.NewGuid();
            return Connection.Execute("INSERT INTO PLPackageItem (Guid, GuidPackage, ItemName, ItemContent, ItemPrice, ItemTimeLimit, CreateTime) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                packageitem.Guid, packageitem.GuidPackage, packageitem.ItemName, packageitem.ItemContent, packageitem.ItemPrice, packageitem.PackageTimeLimit, packageitem.CreateTime) > 0;
        }

        /// <summary>
        /// Replaces one site's, game's and profession's levels. Each row is stamped with those
        /// three keys, so the inserted set matches the deleted one. setlist must not be null.
        /// </summary>
        public bool LevelSet(string websitemark, string gamecode, Guid professionguid, IList<PLGameLevel> setlist)
        {
            Connection.Execute("DELETE FROM PLGameLevel WHERE WebSiteMark = @p0 AND GameCode = @p1 AND GuidProfession = @p2", websitemark, gamecode, professionguid);
            foreach (PLGameLevel level in setlist)
            {
                if (level.Guid == Guid.Empty) level.Guid = Guid.NewGuid();
                level.WebSiteMark = websitemark;
                level.GameCode = gamecode;
                level.GuidProfession = professionguid;
            }
            return InsertAll(setlist);
        }

        /// <summary>
        /// Rows with an empty Guid get a new one before insertion; list must not be null.
        /// </summary>
        public bool PLEmailTemplatesAdd(List<EmailTemplates> list)
        {
            foreach (EmailTemplates template in list)
                if (template.Guid == Guid.Empty) template.Guid = Guid.NewGuid();
            return InsertAll(list);
        }

        /// <summary>
        /// A null newlist returns false before anything is deleted. Given oldelist, every config of
        /// that site's game is deleted first.
        /// </summary>
        public bool PLItemConfigListSet(IList<PLItemConfig> newlist, PLSeriesArgs oldelist)
        {
            if (newlist == null) return false;
            if (oldelist != null) DeleteConfig(oldelist, new Guid[0]);
            // Every config, including one that already has a Guid, gets a fresh Guid, so the whole
            // list is inserted as new rows.
            foreach (PLItemConfig config in newlist) config.Guid = Guid.NewGuid();
            return InsertAll(newlist);
        }

        /// <summary>
        /// Keeps the configs whose Guids are in newlist and deletes the site's other configs.
        /// Example: old A and B, newlist A (edited) and C (empty Guid). B is deleted, A is updated,
        /// and C gets a Guid and is inserted. The method stops with false at the first insert that
        /// fails.
        /// </summary>
        public bool PLItemConfigSet(IList<PLItemConfig> newlist, PLSeriesArgs oldelist)
        {
            if (newlist == null) return false;
            if (oldelist != null) DeleteConfig(oldelist, newlist.Select(c => c.Guid));
            foreach (PLItemConfig config in newlist)
                if (config.Guid == Guid.Empty || !Table.Update(config))
                {
                    if (config.Guid == Guid.Empty) config.Guid = Guid.NewGuid();
                    if (!Table.Insert(config)) return false;
                }
            return true;
        }

        /// <summary>
        /// Replaces the price rows of one item name. Each row gets a Guid if it has none and is
        /// pointed at guid.
        /// </summary>
        public bool PLItemPriceInfoInsert(IList<PLItemPriceInfo> pricelist, Guid guid)
        {
            Connection.Execute("DELETE FROM PLItemPriceInfo WHERE GuidItemName = @p0", guid);
            foreach (PLItemPriceInfo price in pricelist)
            {
                if (price.Guid == Guid.Empty) price.Guid = Guid.NewGuid();
                price.GuidItemName = guid;
            }
            return InsertAll(pricelist);
        }

        public DataSet PLSiteTypeSeriesList(PLSeriesArgs args)
        {
            // Runs the same site and game join as GetConfigEntity, but adds the config's ItemType
            // and more series columns.
            return Connection.Query("SELECT c.ItemType, s.GameCode, s.SeriesDescribe, s.SeriesIndex, s.SeriesName, s.SeriesType, s.WebSiteMark, t.* FROM PLItemConfig c"
                + " JOIN PLItemType t ON t.Guid = c.GuidItem JOIN PLItemSeries s ON s.Guid = t.GuidSeries WHERE s.WebSiteMark = @p0 AND s.GameCode = @p1 ORDER BY c.ItemIndex",
                args.WebSiteMark, args.GameCode);
        }

        public DataSet SelectPLGameConfigList(Hashtable ht)
        {
            // Works on a copy, so the caller's Hashtable is left unchanged. A gamecodelist such as
            // "A,B" becomes the array {"A","B"} under the gamecode key.
            Hashtable where = new Hashtable(ht);
            if (where.ContainsKey(ARule.PLGameConfig.gamecodelist))
            {
                where[ARule.PLGameConfig.gamecode] = where[ARule.PLGameConfig.gamecodelist].ToString().Split(',');
                where.Remove(ARule.PLGameConfig.gamecodelist);
            }
            return Table.List<PLGameConfig>(where);
        }

        public DataSet SelectPLGameLevelList(Hashtable ht)
        {
            Hashtable where = new Hashtable(ht);
            // The professionguid argument key is renamed to the GuidProfession column.
            if (where.ContainsKey(ARule.PLGameLevel.professionguid))
            {
                where["GuidProfession"] = where[ARule.PLGameLevel.professionguid];
                where.Remove(ARule.PLGameLevel.professionguid);
            }
            return Table.List<PLGameLevel>(where);
        }

        public DataSet SelectPLItemNameList(Hashtable ht)
        {
            return Table.List<PLItemName>(ht);
        }

        public DataSet SelectPLItemPriceInfoList(Hashtable ht)
        {
            return Table.List<PLItemPriceInfo>(ht);
        }

        public DataSet SelectPLItemPriceInfoListForItemGuid(Guid guid)
        {
            // guid is an item type Guid. The query returns the prices of every item name under
            // that type, ordered by ItemIndex.
            return Connection.Query("SELECT p.* FROM PLItemPriceInfo p JOIN PLItemName n ON n.Guid = p.GuidItemName WHERE n.GuidType = @p0 ORDER BY p.ItemIndex", guid);
        }

        public DataSet SelectPLItemPropertyList(Hashtable ht)
        {
            return Table.List<PLItemProperty>(ht);
        }

        public DataSet SelectPLItemSeriesList(Hashtable ht)
        {
            return Table.List<PLItemSeries>(ht);
        }

        public PLItemType SelectPLItemType(Guid serieGuids)
        {
            return Table.Select<PLItemType>(serieGuids);
        }
        public DataSet SelectPLItemType(string serieGuids)
        {
            // This overload takes a quoted list of series Guids and lists the types in those
            // series.
            return ListIn("PLItemType", "GuidSeries", serieGuids);
        }

        public DataSet SelectPLItemTypeList(Hashtable ht)
        {
            return Table.List<PLItemType>(ht);
        }

        public DataSet SelectPLLevelConfigList(Hashtable ht)
        {
            return Table.List<PLLevelConfig>(ht);
        }

        public Model.PLPackage SelectPLPackage(Guid packageguid)
        {
            return Table.Select<Model.PLPackage>(packageguid);
        }

        public DataSet SelectPLPackageItemList(Hashtable ht)
        {
            return Table.List<PLPackageItem>(ht);
        }
        public DataSet SelectPLPackageItemList(string ht)
        {
            // Lists the items of the packages in the quoted Guid list.
            return ListIn("PLPackageItem", "GuidPackage", ht);
        }

        public DataSet SelectPLPackageList(Hashtable ht)
        {
            return Table.List<Model.PLPackage>(ht);
        }

        public DataTable SelectPLSaleList(PLOrderQuery m_PLQuery)
        {
            // The rows are the orders that OrderWhere's conditions select. Each row carries sums
            // of its PLOrderClient prices, and those sums are NULL for an order with no client
            // rows.
            return PLGameUserSaleManage.OrderWhere(m_PLQuery, null).Query("SELECT o.*, (SELECT SUM(c.ClientPrice) FROM PLOrderClient c WHERE c.GuidOrder = o.Guid) AS ClientPrice,"
                + " (SELECT SUM(c.PaymentPrice) FROM PLOrderClient c WHERE c.GuidOrder = o.Guid) AS PaymentPrice FROM PLOrderInfo o", "ORDER BY o.CreateTime").Tables[0];
        }

        public List<DataSet> SelectPLSeriesCopy(string itemTypeGuids)
        {
            List<object> args = new List<object>();
            // The first two queries share this fragment and args. Each query embeds the fragment
            // once.
            string types = new Sql(args).In("GuidType", Guids(itemTypeGuids)).Where;
            // Callers get three sets in a fixed order: price infos, item names and properties.
            return new List<DataSet> {
                Connection.Query("SELECT * FROM PLItemPriceInfo WHERE GuidItemName IN (SELECT Guid FROM PLItemName" + types + ")", args.ToArray()),
                Connection.Query("SELECT * FROM PLItemName" + types, args.ToArray()),
                ListIn("PLItemProperty", "GuidItemType", itemTypeGuids) };
        }

        /// <summary>
        /// Each Update method sets the Hashtable's column values on the row with the given Guid.
        /// </summary>
        public bool UpdatePLGameConfig(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLGameConfig>(ht, Guid);
        }

        public bool UpdatePLItemName(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLItemName>(ht, Guid);
        }

        public bool UpdatePLItemProperty(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLItemProperty>(ht, Guid);
        }

        public bool UpdatePLItemSeries(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLItemSeries>(ht, Guid);
        }

        public bool UpdatePLItemType(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLItemType>(ht, Guid);
        }

        public bool UpdatePLLevelConfig(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLLevelConfig>(ht, Guid);
        }

        public bool UpdatePLPackage(Hashtable ht, Guid Guid)
        {
            return Table.Update<Model.PLPackage>(ht, Guid);
        }

        public bool UpdatePLPackageItem(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLPackageItem>(ht, Guid);
        }

        /// <summary>
        /// The Guids of a list quoted as 'a','b'.
        /// </summary>
        private static Guid[] Guids(string quoted)
        {
            // Example: " 'x' , 'y' " is split at commas, and each part is trimmed of spaces and
            // then quotes. Null or empty input gives an empty array. A part that is not a Guid
            // makes the constructor throw.
            return string.IsNullOrEmpty(quoted) ? new Guid[0] : quoted.Split(',').Select(g => new Guid(g.Trim().Trim('\''))).ToArray();
        }

        private static DataSet ListIn(string table, string column, string quoted)
        {
            // The table name is concatenated into the SQL; only the Guid values become parameters.
            return new Sql().In(column, Guids(quoted)).Query("SELECT * FROM " + table);
        }

        /// <summary>
        /// Inserts the rows (a null list inserts none); false at the first that fails.
        /// </summary>
        private bool InsertAll<T>(IEnumerable<T> rows)
        {
            if (rows != null)
                foreach (T row in rows)
                    if (!(row is PLPackageItem ? InsertPLPackageItem(row as PLPackageItem) : Table.Insert(row))) return false;
            return true;
        }

        /// <summary>
        /// Deletes the item configs of the site's game, except those kept.
        /// </summary>
        private static void DeleteConfig(PLSeriesArgs args, IEnumerable<Guid> kept)
        {
            // PLItemConfigListSet passes no kept Guids. PLItemConfigSet passes the new list's
            // Guids, which include Guid.Empty for configs not yet saved.
            new Sql().And("GuidItem IN (SELECT t.Guid FROM PLItemType t JOIN PLItemSeries s ON s.Guid = t.GuidSeries WHERE s.WebSiteMark = {0} AND s.GameCode = {1})", args.WebSiteMark, args.GameCode)
                .In("Guid", kept, true).Execute("DELETE FROM PLItemConfig");
        }
    }
}
