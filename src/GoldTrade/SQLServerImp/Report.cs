/*
 * Builds the trade, storage and power-leveling reports as DataTables, DataSets or dictionaries of
 * tables, plus a few writes to cost, storage-part and sale-price rows. Most reports start a fresh
 * Sql filter, add conditions for the time range, sites, servers and optional entries, then run
 * Table or Set with the select text and a trailing GROUP BY/ORDER BY clause. SaleWhere,
 * StorageInRows, StorageOutRows and Between hold the filters several reports share. The StorageOut
 * and StorageIn join fragments are appended after the column lists so that the aliases o, i, p, s
 * and so exist. The class keeps no instance state, and each call builds its own filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    /// <summary>
    /// The reports. Time ranges come as StartTime/EndTime (or TimeStart/TimeEnd) entries; server
    /// and site lists as the operators' lists hold them (see Sql.Servers and Sites). Sums are
    /// TOTAL(), so that they come back as decimal.
    /// </summary>
    public class Report
    {
        // a storage-out row: the part it left and the sale order it went to
        private const string StorageOut = " FROM StorageOutInfo o JOIN GameAccountPartInfo p ON p.Guid = o.GuidGameAccountPart LEFT JOIN SaleOrderInfo s ON s.Guid = o.GuidOrder";
        // a storage-in row: the part it entered and the stock order it came from
        private const string StorageIn = " FROM StorageInInfo i JOIN GameAccountPartInfo p ON p.Guid = i.GuidGameAccountPart LEFT JOIN StockOrderInfo so ON so.Guid = i.GuidOrder";
        /// <summary>
        /// Expects SaleOrderInfo under alias s. The payment and cost joins elsewhere are grouped by
        /// GuidOrder first, so that each order still adds one row to COUNT(*) and to these totals.
        /// </summary>
        private const string SaleSums = "COUNT(*) AS SaleCount, TOTAL(s.SaleTotalValue) AS SaleTotalValue, TOTAL(s.SaleTotalPrice) AS SaleTotalPrice, TOTAL(s.GivenValue) AS GivenValue";

        /// <summary>
        /// Returns true when at least one DeptReportCost row with that F_Guid was removed, and
        /// false for an unknown key.
        /// </summary>
        public bool DeleteCostCheck(Guid m_Guid)
        {
            return Connection.Execute("DELETE FROM DeptReportCost WHERE F_Guid = @p0", m_Guid) > 0;
        }

        /// <summary>
        /// Returns the same rows and columns as GetStorageOutDetail, with one more condition that
        /// keeps only parts flagged IsB2B. flag decides whether the storage cost columns are
        /// filled.
        /// </summary>
        public DataTable GetB2BStorageOutDetail(StorageOutQuery storageOutQuery, bool flag)
        {
            return StorageOutRows(storageOutQuery).And("p.IsB2B = 1").Table(StorageOutColumns(flag) + StorageOut, "ORDER BY o.CreateTime");
        }

        public DataTable GetDBList(Dictionary<string, object> dic)
        {
            // the newest sale orders (Count of them, 20 by default) for the sites' front pages
            object count = Get(dic, "Count");
            // Missing WebSiteMark or GameServerCode entries reach Sites and Servers as null
            // through Get. Count is read with Convert.ToInt32, so a boxed number or the text "50"
            // gives LIMIT 50, and a missing Count gives LIMIT 20.
            return new Sql().Sites("WebSiteMark", (IEnumerable)Get(dic, "WebSiteMark")).Servers("GameServerCode", (IEnumerable)Get(dic, "GameServerCode"))
                .Table("SELECT Code, WebSiteMark, GameServerCode, CharacterName, SaleTotalValue, SaleTotalPrice, CreateTime FROM SaleOrderInfo",
                "ORDER BY CreateTime DESC LIMIT " + (count == null ? 20 : Convert.ToInt32(count)));
        }

        /// <summary>
        /// Pending keeps only New and WaitSend orders. The correlated subquery sums all storage of
        /// the row's server without the time range, so StorageValue is the stock as it stands while
        /// DemandValue follows the range.
        /// </summary>
        public DataTable GetGoldDemandReport(Dictionary<string, object> d)
        {
            // supply and demand a server: the coin of the orders still to send against the storage
            return new Sql().Range("s.CreateTime", d).In("s.Status", Pending).Servers("s.GameServerCode", (IEnumerable)Get(d, "GameServerCode"))
                .Table("SELECT s.GameServerCode, COUNT(*) AS OrderCount, TOTAL(s.SaleTotalValue) AS DemandValue,"
                + " (SELECT TOTAL(StorageValue) FROM GameAccountPartInfo WHERE GameServerCode = s.GameServerCode) AS StorageValue FROM SaleOrderInfo s",
                "GROUP BY s.GameServerCode ORDER BY s.GameServerCode");
        }

        /// <summary>
        /// The join yields one row per order line, so the order count uses DISTINCT. An order with
        /// two lines of the same product counts once, while both lines add to ProductNumber and
        /// ProductTotalPrice.
        /// </summary>
        public DataTable GetGoldProductSaleReport(Hashtable ht)
        {
            // the products sold: orders, pieces and coin a product
            return SaleWhere(ht).Table("SELECT d.ProductName, COUNT(DISTINCT s.Guid) AS OrderCount, TOTAL(d.ProductNumber) AS ProductNumber,"
                + " TOTAL(d.ProductNumber * d.ProductPrice) AS ProductTotalPrice FROM SaleOrderProduct d JOIN SaleOrderInfo s ON s.Guid = d.GuidOrder",
                "GROUP BY d.ProductName ORDER BY d.ProductName");
        }

        /// <summary>
        /// Returns one row per payment method with the shared sale sums, filtered by SaleWhere.
        /// </summary>
        public DataTable GetGoldSalePaymentStatReport(Hashtable ht)
        {
            return SaleWhere(ht).Table("SELECT s.PayMethod, " + SaleSums + " FROM SaleOrderInfo s", "GROUP BY s.PayMethod ORDER BY s.PayMethod");
        }

        public Dictionary<string, DataTable> GetJXCState(string[] texts, DateTime time, DateTime time2)
        {
            // purchase, sale and storage a server of the games (all games without codes)
            Dictionary<string, DataTable> state = new Dictionary<string, DataTable>();
            // Each of the three tables gets its own Between filter, and game codes are compared
            // with the first three characters of GameServerCode.
            state.Add("Stock", Between(texts, "CreateTime", time, time2).Table("SELECT GameServerCode, COUNT(*) AS OrderCount, TOTAL(StockTotalValue) AS StockValue,"
                + " TOTAL(StockTotalPrice) AS StockPrice FROM StockOrderInfo", "GROUP BY GameServerCode ORDER BY GameServerCode"));
            state.Add("Sale", Between(texts, "CreateTime", time, time2).Table("SELECT GameServerCode, COUNT(*) AS OrderCount, TOTAL(SaleTotalValue) AS SaleValue,"
                + " TOTAL(SaleTotalPrice) AS SalePrice FROM SaleOrderInfo", "GROUP BY GameServerCode ORDER BY GameServerCode"));
            // Passes no time column, so Between adds no date condition. The figure is the parts'
            // stock as it stands, with cost taken as value times average price.
            state.Add("Storage", Between(texts, null, time, time2).Table("SELECT GameServerCode, TOTAL(StorageValue) AS StorageValue,"
                + " TOTAL(StorageValue * StoragePriceAvg) AS StorageCost FROM GameAccountPartInfo", "GROUP BY GameServerCode ORDER BY GameServerCode"));
            return state;
        }

        /// <summary>
        /// A user row matches a game when its server code begins with the game's code (LIKE code ||
        /// '%').
        /// </summary>
        public DataSet GetListByGameGuid(Guid gameGuid)
        {
            // the web users storing coin on the game's servers: row, user, name
            return Connection.Query("SELECT w.Guid, w.GuidUser, w.UserName FROM UserWebGameServer w JOIN GameInfo g ON w.GameServerCode LIKE g.Code || '%'"
                + " WHERE g.Guid = @p0 ORDER BY w.UserName", gameGuid);
        }

        /// <summary>
        /// Adds an In condition on the given server codes and returns one row per server with the
        /// shared sale sums.
        /// </summary>
        public DataTable GetOrderCountByGameServer(IList<string> servercodes)
        {
            return new Sql().In("s.GameServerCode", servercodes).Table("SELECT s.GameServerCode, " + SaleSums + " FROM SaleOrderInfo s",
                "GROUP BY s.GameServerCode ORDER BY s.GameServerCode");
        }

        public Dictionary<string, DataTable> GetPLSaleClientReport(Dictionary<string, object> args, IList<string> Websites)
        {
            // the power-leveling work handed to clients: a client, and a client order status
            Dictionary<string, DataTable> report = new Dictionary<string, DataTable>();
            string from = " FROM PLOrderClient c JOIN PLOrderInfo o ON o.Guid = c.GuidOrder";
            // Both tables are built from the same range and site list over the same client/order
            // join, so their totals cover the same rows: one is grouped per client user, the other
            // per client status.
            report.Add("Client", new Sql().Range("c.CreateTime", args).Sites("o.WebSiteMark", Websites).Table("SELECT c.ClientUserName, COUNT(*) AS OrderCount,"
                + " TOTAL(c.ClientPrice) AS ClientPrice, TOTAL(c.PaymentPrice) AS PaymentPrice" + from, "GROUP BY c.ClientUserName ORDER BY c.ClientUserName"));
            report.Add("Status", new Sql().Range("c.CreateTime", args).Sites("o.WebSiteMark", Websites).Table("SELECT c.Status, COUNT(*) AS OrderCount,"
                + " TOTAL(c.ClientPrice) AS ClientPrice" + from, "GROUP BY c.Status ORDER BY c.Status"));
            return report;
        }

        public Dictionary<string, DataTable> GetPLSaleGameWebSiteState(Dictionary<string, object> args, IList<string> Websites)
        {
            // power-leveling orders a site and a game server
            Dictionary<string, DataTable> report = new Dictionary<string, DataTable>();
            // Runs the same query twice, once grouped by site and once by server, and stores each
            // table under the column name it was grouped by.
            foreach (string group in new string[] { "WebSiteMark", "GameServerCode" })
                report.Add(group, new Sql().Range("CreateTime", args).Sites("WebSiteMark", Websites).Table("SELECT " + group + ", COUNT(*) AS OrderCount,"
                    + " TOTAL(TotalPrice) AS TotalPrice FROM PLOrderInfo", "GROUP BY " + group + " ORDER BY " + group));
            return report;
        }

        /// <summary>
        /// Site and server are matched case-insensitively, and a day is the first ten characters of
        /// CreateTime. The average divides price by coin: 50 paid for 1000 coin gives 0.05. A day
        /// with zero coin makes the division NULL, which IFNULL turns into 0.0.
        /// </summary>
        public DataTable GetReportSaleSumAndPrice(Hashtable ht)
        {
            // a day's sale of one server on one site: coin, price and price a coin
            return new Sql().Range("s.CreateTime", ht).And("LOWER(s.GameServerCode) = LOWER({0})", ht["GameServerCode"]).And("LOWER(s.WebSiteMark) = LOWER({0})", ht["WebSiteMark"])
                .Table("SELECT SUBSTR(s.CreateTime, 1, 10) AS Day, " + SaleSums + ", IFNULL(TOTAL(s.SaleTotalPrice) / TOTAL(s.SaleTotalValue), 0.0) AS SaleAgvPrice FROM SaleOrderInfo s",
                "GROUP BY SUBSTR(s.CreateTime, 1, 10) ORDER BY Day");
        }

        /// <summary>
        /// Groups per site and server through SaleState, passing the lists as they are.
        /// </summary>
        public DataTable GetSaleGameWebSiteState(Dictionary<string, object> args, IList<string> Websites, IList<string> Gameservers)
        {
            return SaleState(args, Websites, Gameservers, "s.GameServerCode");
        }

        /// <summary>
        /// An empty list is passed on as null, which is the "no list" case. The per-game group text
        /// ends in "AS GameCode", which SaleState reads to group by the first three characters of
        /// the server code.
        /// </summary>
        public DataTable GetSaleGameWebSiteStateTemp(Dictionary<string, object> args, IList<string> Websites, IList<string> Gameservers)
        {
            // a server each when servers are asked for, else a game each; no list: all
            return SaleState(args, Websites.Count > 0 ? Websites : null, Gameservers.Count > 0 ? Gameservers : null, Gameservers.Count > 0 ? "s.GameServerCode" : "SUBSTR(s.GameServerCode, 1, 3) AS GameCode");
        }

        /// <summary>
        /// Returns a DataSet rather than a DataTable, with one row per locking operator and status.
        /// </summary>
        public DataSet GetSaleOrderInteriorControl(Hashtable ht)
        {
            // how the operators handle the orders: orders, coin and price an operator and status
            return SaleWhere(ht).Set("SELECT s.LockUserName, s.Status, " + SaleSums + " FROM SaleOrderInfo s",
                "GROUP BY s.LockUserName, s.Status ORDER BY s.LockUserName, s.Status");
        }

        public DataTable GetSitePromotionList(string websitmark)
        {
            // the servers of the site's active bonuses, special prices and coupons
            return Connection.Query("SELECT GameServerCode AS BonusServer, NULL AS SpecialServer, NULL AS CouponServer FROM SaleProductBonus WHERE WebSiteMark = @p0 AND State <> 0"
                + " UNION ALL SELECT NULL, GameServerCode, NULL FROM SalePriceSpecial WHERE WebSiteMark = @p0 AND SpecialStatus <> 0"
                + " UNION ALL SELECT NULL, NULL, GameServerCode FROM SaleCouponInfo WHERE WebSiteMark = @p0 AND CouponEnable <> 0", websitmark).Tables[0];
        }

        /// <summary>
        /// Reads the site from the "WebSite" entry, not "WebSiteMark", and compares it
        /// case-insensitively.
        /// </summary>
        public DataTable GetSiteUserStat(Hashtable ht)
        {
            // the site's new web users a day
            return new Sql().Range("CreateTime", ht).And("LOWER(WebSiteMark) = LOWER({0})", ht["WebSite"])
                .Table("SELECT SUBSTR(CreateTime, 1, 10) AS Day, COUNT(*) AS UserCount FROM UserWebLogin", "GROUP BY SUBSTR(CreateTime, 1, 10) ORDER BY Day");
        }

        public DataTable GetStockCollect(Dictionary<string, object> args, IList<string> WebSiteMarkList, IList<string> GameServerList)
        {
            // stock orders a server ("Group" "Server") or a game
            string group = "Server".Equals(Get(args, "Group")) ? "GameServerCode" : "SUBSTR(GameServerCode, 1, 3)";
            // The chosen expression is both the selected GameServerCode column and the GROUP BY
            // key, so with game grouping that column holds three-character game codes. ORDER BY 1
            // sorts by it. Any Group value other than "Server", including none, groups per game.
            return new Sql().Range("CreateTime", args).Sites("WebSiteMark", WebSiteMarkList).Servers("GameServerCode", GameServerList)
                .Table("SELECT " + group + " AS GameServerCode, COUNT(*) AS OrderCount, TOTAL(StockTotalValue) AS StockTotalValue, TOTAL(StockTotalPrice) AS StockTotalPrice,"
                + " IFNULL(TOTAL(StockTotalPrice) / TOTAL(StockTotalValue), 0.0) AS StockPriceAvg FROM StockOrderInfo", "GROUP BY " + group + " ORDER BY 1");
        }

        /// <summary>
        /// Sorts suppliers by coin bought, largest first. The average price falls back to 0.0 when
        /// the coin total is zero.
        /// </summary>
        public DataTable GetStockUserAnalyse(Dictionary<string, object> args, IList<string> WebSiteMarkList, IList<string> GameServerCodeList)
        {
            // stock orders a supplier
            return new Sql().Range("CreateTime", args).Sites("WebSiteMark", WebSiteMarkList).Servers("GameServerCode", GameServerCodeList)
                .Table("SELECT WebUserName, COUNT(*) AS OrderCount, TOTAL(StockTotalValue) AS StockTotalValue, TOTAL(StockTotalPrice) AS StockTotalPrice,"
                + " IFNULL(TOTAL(StockTotalPrice) / TOTAL(StockTotalValue), 0.0) AS StockPriceAvg FROM StockOrderInfo", "GROUP BY WebUserName ORDER BY StockTotalValue DESC");
        }

        /// <summary>
        /// Servers come from the "GameCode" entry and sites from "WebSite". Both are cast to
        /// IEnumerable, so a missing key gives null while a value of another type throws
        /// InvalidCastException.
        /// </summary>
        public DataTable GetStockValuePriceAnalyse(Hashtable ht)
        {
            // coin bought a server of the sites (GameCode holds server codes here)
            return new Sql().Range("CreateTime", ht).Servers("GameServerCode", (IEnumerable)ht["GameCode"]).Sites("WebSiteMark", (IEnumerable)ht["WebSite"])
                .Table("SELECT GameServerCode, TOTAL(StockTotalValue) AS StockTotalValue, TOTAL(StockTotalPrice) AS StockTotalPrice,"
                + " IFNULL(TOTAL(StockTotalPrice) / TOTAL(StockTotalValue), 0.0) AS StockPriceAvg FROM StockOrderInfo", "GROUP BY GameServerCode ORDER BY GameServerCode");
        }

        /// <summary>
        /// SaleCode is matched against the code of the joined stock order. That code is null for
        /// storage-in rows without a stock order, so such rows drop out once a code is given.
        /// </summary>
        public DataTable GetStorageInDetail(Dictionary<string, object> dic, IList<string> Websites, IList<string> Gameservers)
        {
            return StorageInRows(dic, Gameservers).Sites("so.WebSiteMark", Websites).AndIf("so.Code = {0}", Get(dic, "SaleCode"))
                .Table("SELECT i.Guid, i.CreateTime, so.Code, p.GameServerCode, i.CreateUsername, so.WebSiteMark, i.StorageType, p.CharacterName, i.Status,"
                + " i.StorageInValue, i.StorageInAvg, so.ReadValue, so.ReadPrice, i.TradeValue, i.TradePrice" + StorageIn, "ORDER BY i.CreateTime");
        }

        /// <summary>
        /// so.Guid IS NOT NULL keeps only rows for which the LEFT JOIN found a stock order. The
        /// optional code, e-mail and character filters are exact matches.
        /// </summary>
        public DataTable GetStorageInQuery(Dictionary<string, object> dic, IList<string> Websites, IList<string> Gameservers)
        {
            // storage-in rows of stock orders
            return StorageInRows(dic, Gameservers).And("so.Guid IS NOT NULL").Sites("so.WebSiteMark", Websites).AndIf("so.Code = {0}", Get(dic, "StockOrderCode"))
                .AndIf("p.AccountEmail = {0}", Get(dic, "AccountEmail")).AndIf("p.CharacterName = {0}", Get(dic, "CharName"))
                .Table("SELECT i.*, p.GameServerCode, p.CharacterName, p.AccountEmail, so.Code, so.WebSiteMark, so.StockTotalValue, so.StockTotalPrice" + StorageIn, "ORDER BY i.CreateTime");
        }

        /// <summary>
        /// so.Guid IS NULL keeps the rows the LEFT JOIN found no stock order for. Their so columns
        /// would all be null, so none are selected.
        /// </summary>
        public DataTable GetStorageNOrderInQuery(Dictionary<string, object> dic, IList<string> Websites, IList<string> Gameservers)
        {
            // storage-in rows without a stock order
            return StorageInRows(dic, Gameservers).And("so.Guid IS NULL").Table("SELECT i.*, p.GameServerCode, p.CharacterName, p.AccountEmail" + StorageIn, "ORDER BY i.CreateTime");
        }

        /// <summary>
        /// flag true adds the storage average and cost. false returns those two columns as NULL.
        /// </summary>
        public DataTable GetStorageOutDetail(StorageOutQuery storageOutQuery, bool flag)
        {
            return StorageOutRows(storageOutQuery).Table(StorageOutColumns(flag) + StorageOut, "ORDER BY o.CreateTime");
        }

        /// <summary>
        /// Cost is each row's coin times its storage average. The price per coin is total cost over
        /// total coin, or 0.0 when no coin went out.
        /// </summary>
        public DataTable GetStorageOutEveryDay(StorageOutQuery query)
        {
            // a day's storage-out: coin, cost and price a coin
            return StorageOutRows(query).Table("SELECT SUBSTR(o.CreateTime, 1, 10) AS Day, COUNT(*) AS OutCount, TOTAL(o.TradeValue) AS OutValue,"
                + " TOTAL(o.TradeValue * o.StorageAvg) AS OutCost, IFNULL(TOTAL(o.TradeValue * o.StorageAvg) / TOTAL(o.TradeValue), 0.0) AS OutPriceAvg" + StorageOut,
                "GROUP BY SUBSTR(o.CreateTime, 1, 10) ORDER BY Day");
        }

        /// <summary>
        /// Returns the storage-out detail with the cost columns always filled.
        /// </summary>
        public DataTable GetStorageOutInfoForMFWOW(StorageOutQuery query)
        {
            return StorageOutRows(query).Table(StorageOutColumns(true) + StorageOut, "ORDER BY o.CreateTime");
        }

        /// <summary>
        /// Wraps the single current site in a one-item list and calls the overload below, where the
        /// game list is used as the server list.
        /// </summary>
        public DataTable GetStorageState(Dictionary<string, object> args, IList<string> GameCodes, string currentsite)
        {
            return GetStorageState(args, new List<string> { currentsite }, GameCodes);
        }
        /// <summary>
        /// StoragePriceAvg is weighted by value: parts of 100 at 2 and 300 at 1 give 500/400 =
        /// 1.25.
        /// </summary>
        public DataTable GetStorageState(Dictionary<string, object> args, IList<string> Websites, IList<string> GameCodes)
        {
            // a server's storage against the coin its orders on the sites still wait for
            DataTable table = new Sql().Servers("p.GameServerCode", GameCodes).Table("SELECT p.GameServerCode, TOTAL(p.StorageValue) AS StorageValue, IFNULL(TOTAL(p.StorageValue * p.StoragePriceAvg) / TOTAL(p.StorageValue), 0.0) AS StoragePriceAvg,"
                + " COUNT(*) AS PartCount FROM GameAccountPartInfo p", "GROUP BY p.GameServerCode ORDER BY p.GameServerCode");
            // SaleValue is added after the query, so it starts empty and is filled row by row
            // below.
            table.Columns.Add("SaleValue", typeof(decimal));
            // Runs one extra query per server for the pending sale coin on the given sites. TOTAL
            // gives 0.0 when no order matches, so Convert.ToDecimal always gets a number.
            foreach (DataRow row in table.Rows)
                row["SaleValue"] = Convert.ToDecimal(new Sql().Sites("WebSiteMark", Websites).In("Status", Pending).And("GameServerCode = {0}", row["GameServerCode"])
                    .Table("SELECT TOTAL(SaleTotalValue) FROM SaleOrderInfo").Rows[0][0]);
            // Setting SaleValue left each row Modified, and AcceptChanges marks them unchanged so
            // the table reads as freshly loaded.
            table.AcceptChanges();
            return table;
        }

        public SaleWebOrderReport GetWebOrderReport(SaleWebOrderReportArgs args)
        {
            // An aggregate without GROUP BY returns exactly one row, so Rows[0] exists even when
            // no order matches. The site is matched case-insensitively and both time ends are
            // included.
            DataRow row = new Sql().And("LOWER(s.WebSiteMark) = LOWER({0})", args.WebSiteMark).And("s.CreateTime >= {0}", args.TimeStart).And("s.CreateTime <= {0}", args.TimeEnd)
                .Table("SELECT " + SaleSums + " FROM SaleOrderInfo s").Rows[0];
            // Reads SaleCount as int and the TOTAL columns as decimal. These casts depend on the
            // column types the data layer returns.
            return new SaleWebOrderReport { WebSiteMark = args.WebSiteMark, OrderCount = (int)row["SaleCount"], SaleTotalValue = (decimal)row["SaleTotalValue"], SaleTotalPrice = (decimal)row["SaleTotalPrice"] };
        }

        public int GetWebUserCount(string websitemark)
        {
            // Counts the site's login rows, with the site compared case-insensitively.
            return Convert.ToInt32(Connection.Scalar("SELECT COUNT(*) FROM UserWebLogin WHERE LOWER(WebSiteMark) = LOWER(@p0)", websitemark));
        }

        public DataTable GoldSaleInfoCompareInfoQuery(GoldSaleOrderAnalyes args)
        {
            // sale, cost (the coin sent out at its storage price) and profit an hour (TimeType 0),
            // a day (1, 2) or a month (3)
            string period = "SUBSTR(s.CreateTime, 1, " + (args.TimeType == 0 ? 13 : args.TimeType == 3 ? 7 : 10) + ")";
            // The period keeps 13 characters of CreateTime for TimeType 0, 7 for 3 and 10 for any
            // other value. Cost is grouped per order before the join, so each sale joins at most
            // one cost row and SaleCount and SalePrice are not multiplied by an order's several
            // storage-out rows. An order with no storage-out adds no cost.
            return new Sql().And("s.CreateTime >= {0}", args.TimeBegin).And("s.CreateTime <= {0}", args.TimeEnd)
                .Table("SELECT " + period + " AS CreateTime, COUNT(*) AS SaleCount, TOTAL(s.SaleTotalPrice) AS SalePrice, TOTAL(c.Cost) AS CostPrice,"
                + " TOTAL(s.SaleTotalPrice) - TOTAL(c.Cost) AS Profit FROM SaleOrderInfo s"
                + " LEFT JOIN (SELECT GuidOrder, TOTAL(TradeValue * StorageAvg) AS Cost FROM StorageOutInfo GROUP BY GuidOrder) c ON c.GuidOrder = s.Guid",
                "GROUP BY " + period + " ORDER BY 1");
        }

        public bool InsertDeptReportCost(DeptReportCost m)
        {
            // Returns true when Table.Insert stored the row.
            return Table.Insert(m);
        }

        /// <summary>
        /// time must hold "TimeBegin" and "TimeEnd", or the Dictionary indexer throws
        /// KeyNotFoundException. The hour is characters 12 and 13 of CreateTime.
        /// </summary>
        public DataSet PLOrderNumStat(Dictionary<string, DateTime> time)
        {
            // power-leveling orders an hour of the day
            return new Sql().And("CreateTime >= {0}", time["TimeBegin"]).And("CreateTime <= {0}", time["TimeEnd"])
                .Set("SELECT SUBSTR(CreateTime, 12, 2) AS Hour, COUNT(*) AS Num FROM PLOrderInfo", "GROUP BY SUBSTR(CreateTime, 12, 2) ORDER BY Hour");
        }

        /// <summary>
        /// The power-leveling orders of one game ("GameServerCode") and site ("WebSiteMark"), made
        /// between "StartTime" and "EndTime" where given, summed per status: order count, sale total
        /// and the studios' prices.
        /// </summary>
        public DataTable PLSaleSumAndPriceStat(Hashtable ht)
        {
            // Game and site always take @p0 and @p1, even when the Hashtable gives null for a
            // missing key.
            List<object> args = new List<object> { ht["GameServerCode"], ht["WebSiteMark"] };
            // The inner SUM adds up one order's client prices, and the outer SUM adds those per
            // status. An order without client rows gives NULL inside, which the outer SUM skips.
            string sql = "SELECT o.Status, COUNT(*) AS OrderCount, SUM(o.TotalPrice) AS TotalPrice, SUM((SELECT SUM(c.ClientPrice) FROM PLOrderClient c WHERE c.GuidOrder = o.Guid)) AS ClientPrice"
                + " FROM PLOrderInfo o WHERE o.GameServerCode = @p0 AND o.WebSiteMark = @p1";
            // Parameter names follow args.Count, so each placeholder matches the value added right
            // after it. With only EndTime set, EndTime becomes @p2. With both set, StartTime is
            // @p2 and EndTime is @p3.
            if (ht["StartTime"] != null) { sql += " AND o.CreateTime >= @p" + args.Count; args.Add(ht["StartTime"]); }
            if (ht["EndTime"] != null) { sql += " AND o.CreateTime <= @p" + args.Count; args.Add(ht["EndTime"]); }
            // The values are passed in the order their placeholders were numbered.
            return DAL.Database.Connection.Query(sql + " GROUP BY o.Status ORDER BY o.Status", args.ToArray()).Tables[0];
        }

        public DataTable SelectBuyGoldFromURLStat(Hashtable ht)
        {
            // the pages the buyers came from
            return SaleWhere(ht).Table("SELECT s.FromUrl, " + SaleSums + " FROM SaleOrderInfo s", "GROUP BY s.FromUrl ORDER BY SaleCount DESC");
        }

        public DataTable SelectCostCheck(Hashtable ht)
        {
            // The DeptReportCost columns carry an F_ prefix. The server and site lists are read
            // from the Hashtable and cast to IEnumerable.
            return new Sql().Range("F_CreateTime", ht).Servers("F_GameServerCode", (IEnumerable)ht["GameServerCode"]).Sites("F_WebSiteMark", (IEnumerable)ht["WebSiteMark"])
                .Table("SELECT * FROM DeptReportCost", "ORDER BY F_CreateTime");
        }

        public DataSet SelectGameGuidByGameCode(string gameCode)
        {
            // Returns a one-table DataSet with the Guid of each game row whose Code equals the
            // value, and no rows for an unknown code.
            return Connection.Query("SELECT Guid FROM GameInfo WHERE Code = @p0", gameCode);
        }

        /// <summary>
        /// The average is the storage-in price weighted by value: 200 coin at 3 and 200 at 1 give
        /// 800/400 = 2.
        /// </summary>
        public DataTable SelectGoldEarnDayPeport(Hashtable ht)
        {
            // a day's coin taken into storage, its cost and price a coin
            return new Sql().Range("CreateTime", ht).Table("SELECT SUBSTR(CreateTime, 1, 10) AS Day, TOTAL(StorageInValue) AS StorageInValue,"
                + " TOTAL(StorageInValue * StorageInAvg) AS StorageInCost, IFNULL(TOTAL(StorageInValue * StorageInAvg) / TOTAL(StorageInValue), 0.0) AS StorageInAvg FROM StorageInInfo",
                "GROUP BY SUBSTR(CreateTime, 1, 10) ORDER BY Day");
        }

        public DataTable SelectSiteUserBuyGoldStat(Hashtable ht)
        {
            // what each buyer (by e-mail) bought
            return SaleWhere(ht).Table("SELECT s.Email, s.WebSiteMark, " + SaleSums + " FROM SaleOrderInfo s", "GROUP BY s.Email, s.WebSiteMark ORDER BY SaleTotalPrice DESC");
        }

        /// <summary>
        /// Compares the site case-insensitively and applies no time range, so every day with an
        /// order appears.
        /// </summary>
        public DataTable SiteUserDayList(string websitemark, UserGiftsType type)
        {
            // the site's trades a day: their number and total
            return new Sql().And("LOWER(WebSiteMark) = LOWER({0})", websitemark).Table("SELECT SUBSTR(CreateTime, 1, 10) AS Day, COUNT(*) AS SaleCount,"
                + " TOTAL(SaleTotalPrice) AS SaleTotalPrice FROM SaleOrderInfo", "GROUP BY SUBSTR(CreateTime, 1, 10) ORDER BY Day");
        }

        public DataTable StockManualOrderReport(Dictionary<string, object> d)
        {
            // The listed key names are handed to Pick together with d. All columns of the matching
            // stock orders come back ordered by creation time.
            return new Sql().Range("CreateTime", d).Pick(d, "Code", "GameServerCode", "WebSiteMark", "Status", "StockOrderType", "WebUserName", "CreateUserName")
                .Table("SELECT * FROM StockOrderInfo", "ORDER BY CreateTime");
        }

        public Dictionary<string, object> StorageChannelTradeInfo(Dictionary<string, object> d)
        {
            // the channels' trades: their rows, number, coin and price
            Sql sql = new Sql().Range("CreateTime", d).Pick(d, "GameServerCode", "ChannelStatus", "ClientName");
            // The same filter object serves both queries, so the detail rows and the sums cover
            // the same trades.
            DataTable rows = sql.Table("SELECT * FROM StockChannelInfo", "ORDER BY CreateTime");
            DataRow sums = sql.Table("SELECT COUNT(*) AS TradeCount, TOTAL(ChannelValue) AS ChannelValue, TOTAL(ChannelPrice) AS ChannelPrice FROM StockChannelInfo").Rows[0];
            Dictionary<string, object> info = new Dictionary<string, object>();
            info.Add("Detail", rows);
            // Each sum column (TradeCount, ChannelValue, ChannelPrice) becomes a key next to
            // "Detail". Dictionary.Add would throw on a repeated name.
            foreach (DataColumn c in sums.Table.Columns) info.Add(c.ColumnName, sums[c]);
            return info;
        }

        public DataTable StorageGetByUser(Dictionary<string, object> d, IList<string> list)
        {
            // the coin each operator took into storage on the servers
            return StorageInRows(d, list).Table("SELECT i.CreateUsername, COUNT(*) AS InCount, TOTAL(i.StorageInValue) AS StorageInValue" + StorageIn,
                "GROUP BY i.CreateUsername ORDER BY i.CreateUsername");
        }

        public bool StorageMutilyUpdate(Dictionary<string, object> args)
        {
            // the parts of the "Guid" list get the other entries
            Hashtable values = new Hashtable();
            // Every entry except "Guid" becomes a column value for the update.
            foreach (KeyValuePair<string, object> e in args) if (e.Key != "Guid") values[e.Key] = e.Value;
            // With no values to set, the result is false whatever the updates return.
            bool ok = values.Count > 0;
            // args must hold a "Guid" entry that enumerates Guid values, or the Dictionary indexer
            // throws. &= still runs every update after a failure, and the result is true only if
            // all of them succeed.
            foreach (Guid part in (IEnumerable)args["Guid"]) ok &= Table.Update<GameAccountPartInfo>(values, part);
            return ok;
        }

        /// <summary>
        /// A missing OrderRate counts as 1.0. For example, 110 paid against a cost of 100 gives a
        /// profit of 10 and a rate of 0.1. Zero cost makes the division NULL and the rate 0.0.
        /// Payments are grouped per order before the join, so each storage-out row stays one row.
        /// </summary>
        public DataTable StorageOrderOutQuery(Dictionary<string, object> args, IList<string> Websites, IList<string> Gameservers)
        {
            // storage-out rows with their sale orders, what the buyer paid (at the order's rate)
            // and the profit over the storage cost
            return new Sql().Range("o.CreateTime", args).Sites("s.WebSiteMark", Websites).Servers("p.GameServerCode", Gameservers)
                .AndIf("s.Code = {0}", Get(args, "SaleOrderCode")).AndIf("o.CreateUsername = {0}", Get(args, "UserName")).AndIf("s.Status = {0}", Get(args, "OrderStatus"))
                .Table("SELECT o.Guid, o.GuidGameAccountPart, p.CharacterName, p.GameServerCode, SUBSTR(p.GameServerCode, 1, 3) AS GameCode, s.Guid AS OrderGuid,"
                + " s.Code AS SaleOrderCode, s.CreateTime AS SaleOrderTime, s.Status AS OrderStatus, s.WebSiteMark, s.SaleTotalValue, s.GivenValue, s.BonusValue,"
                + " o.StorageType, o.CreateTime AS StorageOutTime, o.CreateUsername AS UserName, o.TradeValue AS OutStorageSum, IFNULL(o.TradeValue * o.StorageAvg, 0.0) AS OutStorageCost,"
                + " s.SaleTotalPrice AS MustPayMoney, IFNULL(pay.Paid, 0.0) AS FactPayMoney, IFNULL(s.SaleTotalPrice * IFNULL(s.OrderRate, 1.0), 0.0) AS OutStorageMustRateMoney,"
                + " IFNULL(pay.Paid * IFNULL(s.OrderRate, 1.0), 0.0) AS OutStorageFactRateMoney,"
                + " IFNULL(pay.Paid * IFNULL(s.OrderRate, 1.0), 0.0) - IFNULL(o.TradeValue * o.StorageAvg, 0.0) AS OutStorageProfit,"
                + " IFNULL((IFNULL(pay.Paid * IFNULL(s.OrderRate, 1.0), 0.0) - o.TradeValue * o.StorageAvg) / (o.TradeValue * o.StorageAvg), 0.0) AS OutStorageProfitRate"
                + StorageOut + " LEFT JOIN (SELECT GuidOrder, TOTAL(RealAmount) AS Paid FROM PaymentPaypal GROUP BY GuidOrder) pay ON pay.GuidOrder = s.Guid", "ORDER BY o.CreateTime");
        }

        public DataTable SupplierDayProductOut(Dictionary<string, object> d)
        {
            // a day's coin sent out a server
            return new Sql().Range("o.CreateTime", d).Servers("p.GameServerCode", (IEnumerable)Get(d, "GameServerCode"))
                .Table("SELECT SUBSTR(o.CreateTime, 1, 10) AS Day, p.GameServerCode, COUNT(*) AS OutCount, TOTAL(o.TradeValue) AS OutValue" + StorageOut,
                "GROUP BY SUBSTR(o.CreateTime, 1, 10), p.GameServerCode ORDER BY Day, p.GameServerCode");
        }

        public bool UpdateDeptReportCost(Hashtable ht, Guid m_Guid)
        {
            // Cloned so that the caller's Hashtable keeps its entries.
            Hashtable values = (Hashtable)ht.Clone();
            // Removes the key under both names, so the row key is never in the SET values
            // whichever name the caller used.
            values.Remove(ARule.DeptReportCost.F_Guid);
            values.Remove("F_Guid");
            // Returns true when at least one row was updated.
            return new Sql().And("F_Guid = {0}", m_Guid).Update("DeptReportCost", values) > 0;
        }

        public bool UpdateSalePrice(Dictionary<string, decimal> _dic)
        {
            // sale price row (its Guid) -> new price
            bool ok = _dic.Count > 0;
            // Each key must be Guid text, or new Guid throws FormatException. An empty dictionary
            // returns false. &= runs every update, and one unmatched row makes the result false.
            foreach (KeyValuePair<string, decimal> e in _dic)
                ok &= Connection.Execute("UPDATE SalePrice SET SaleProductPrice = @p0 WHERE Guid = @p1", e.Value, new Guid(e.Key)) > 0;
            return ok;
        }

        public DataTable UserStorageDetails(Dictionary<string, object> d)
        {
            // one operator's storage-in rows
            return StorageInRows(d, null).Table("SELECT i.*, p.GameServerCode, p.CharacterName" + StorageIn, "ORDER BY i.CreateTime");
        }

        public DataTable UserStorageRegistrationGet(Dictionary<string, object> d)
        {
            // the registered storage-in rows
            return StorageInRows(d, null).Table("SELECT i.Guid, i.CreateTime, i.CreateUsername, i.StorageType, i.Status, i.StorageInValue, i.StorageInAvg, i.Remark,"
                + " p.GameServerCode, p.CharacterName" + StorageIn, "ORDER BY i.CreateTime");
        }

        public DataTable UserStorageReportAnalyze(Dictionary<string, object> d, IList<string> list)
        {
            // each operator's storage-in a day, or a month ("Month" true)
            string period = "SUBSTR(i.CreateTime, 1, " + (true.Equals(Get(d, "Month")) ? 7 : 10) + ")";
            // true.Equals matches only a boxed true. A missing entry or any other value groups per
            // day (10 characters) instead of per month (7).
            return StorageInRows(d, list).Table("SELECT " + period + " AS Day, i.CreateUsername, COUNT(*) AS InCount, TOTAL(i.StorageInValue) AS StorageInValue" + StorageIn,
                "GROUP BY " + period + ", i.CreateUsername ORDER BY Day, i.CreateUsername");
        }

        public DataTable UserStorageServerUpdataSelect(Dictionary<string, object> d, IList<string> list)
        {
            // each operator's storage-in a server
            return StorageInRows(d, list).Table("SELECT p.GameServerCode, i.CreateUsername, COUNT(*) AS InCount, TOTAL(i.StorageInValue) AS StorageInValue" + StorageIn,
                "GROUP BY p.GameServerCode, i.CreateUsername ORDER BY p.GameServerCode, i.CreateUsername");
        }

        public DataTable WebSiteOrderStat(Hashtable ht)
        {
            // Returns one row per site with the shared sale sums, filtered by SaleWhere.
            return SaleWhere(ht).Table("SELECT s.WebSiteMark, " + SaleSums + " FROM SaleOrderInfo s", "GROUP BY s.WebSiteMark ORDER BY s.WebSiteMark");
        }

        // the sale order states still waiting to be sent
        private static readonly int[] Pending = { (int)Arguments.Named.SaleOrderStatus.New, (int)Arguments.Named.SaleOrderStatus.WaitSend };

        internal static object Get(IDictionary d, string key)
        {
            // Returns null when the dictionary is null or lacks the key, so callers can pass a
            // missing entry straight on. Hashtable and Dictionary<string, object> both reach it as
            // IDictionary.
            return d != null && d.Contains(key) ? d[key] : null;
        }

        /// <summary>Sale orders of the time range, servers and sites (GameServerCode, WebSiteMark).</summary>
        private static Sql SaleWhere(IDictionary ht)
        {
            // Both lists are cast to IEnumerable after Get, so a missing entry gives null and a
            // non-enumerable value throws InvalidCastException.
            return new Sql().Range("s.CreateTime", ht).Servers("s.GameServerCode", (IEnumerable)Get(ht, "GameServerCode")).Sites("s.WebSiteMark", (IEnumerable)Get(ht, "WebSiteMark"));
        }

        private static DataTable SaleState(Dictionary<string, object> args, IList<string> Websites, IList<string> Gameservers, string group)
        {
            // a site's sale on a server (or game): orders, coin, price, given coin and what was paid
            string key = group.Substring(group.LastIndexOf(' ') + 1);
            // key is the text after the last space. "s.GameServerCode" has no space, so
            // LastIndexOf gives -1 and key is the whole column. "SUBSTR(...) AS GameCode" gives
            // GameCode, which is mapped back to the SUBSTR expression for GROUP BY. ORDER BY 1, 2
            // sorts by site, then by that column.
            return new Sql().Range("s.CreateTime", args).Sites("s.WebSiteMark", Websites).Servers("s.GameServerCode", Gameservers).AndIf("s.Status = {0}", Get(args, "Status"))
                .Table("SELECT s.WebSiteMark, " + group + ", " + SaleSums + ", IFNULL(TOTAL(s.SaleTotalPrice) / TOTAL(s.SaleTotalValue), 0.0) AS SaleAgvPrice,"
                + " IFNULL(TOTAL(s.SaleTotalPrice) / COUNT(*), 0.0) AS Price, TOTAL(pay.Paid) AS FactPayFee FROM SaleOrderInfo s"
                + " LEFT JOIN (SELECT GuidOrder, TOTAL(RealAmount) AS Paid FROM PaymentPaypal GROUP BY GuidOrder) pay ON pay.GuidOrder = s.Guid",
                "GROUP BY s.WebSiteMark, " + (key == "GameCode" ? "SUBSTR(s.GameServerCode, 1, 3)" : key) + " ORDER BY 1, 2");
        }

        /// <summary>The games' servers (all without codes) and, given a time column, the range.</summary>
        private static Sql Between(string[] games, string time, DateTime start, DateTime end)
        {
            Sql sql = new Sql();
            // Adds no game condition when games is null.
            if (games != null) sql.In("SUBSTR(GameServerCode, 1, 3)", games);
            // A null time column adds no date condition. Otherwise both ends are included.
            return time == null ? sql : sql.And(time + " >= {0}", start).And(time + " <= {0}", end);
        }

        /// <summary>Storage-in rows of the range, servers, operator (UserName), type (Type) and
        /// form (FormType; 0: any).</summary>
        private static Sql StorageInRows(IDictionary d, IList<string> servers)
        {
            // Only a boxed int 0 in FormType counts as any form. The GameServerCode entry becomes
            // an exact match only when it is a string, so a list stored there adds nothing.
            return new Sql().Range("i.CreateTime", d).Servers("p.GameServerCode", servers).AndIf("i.CreateUsername = {0}", Get(d, "UserName"))
                .AndIf("i.StorageType = {0}", Get(d, "Type")).AndIf("i.FormType = {0}", 0.Equals(Get(d, "FormType")) ? null : Get(d, "FormType")).AndIf("p.GameServerCode = {0}", Get(d, "GameServerCode") as string);
        }

        /// <summary>
        /// When cost is false, NULL columns keep the same names, so callers get the same table
        /// shape either way.
        /// </summary>
        private static string StorageOutColumns(bool cost)
        {
            // the storage cost is shown to the operators allowed to see it
            return "SELECT o.Guid, o.CreateTime AS StorageOutTime, o.CreateUsername, o.StorageType, o.TradeValue, p.GameServerCode, p.CharacterName, s.Code AS SaleOrderCode,"
                + " s.WebSiteMark, s.Status AS OrderStatus, s.SaleTotalValue, s.SaleTotalPrice, "
                + (cost ? "o.StorageAvg, IFNULL(o.TradeValue * o.StorageAvg, 0.0) AS OutStorageCost" : "NULL AS StorageAvg, NULL AS OutStorageCost");
        }

        /// <summary>Storage-out rows of the query's set fields.</summary>
        private static Sql StorageOutRows(StorageOutQuery q)
        {
            // Each unset value is turned into null before it reaches AndIf: DateTime.MinValue
            // times, Guid.Empty and zero status or type. UserName takes precedence over
            // OperateUser.
            return new Sql().AndIf("o.CreateTime >= {0}", Time(q.TimeStart)).AndIf("o.CreateTime <= {0}", Time(q.TimeEnd))
                .AndIf("s.CreateTime >= {0}", Time(q.OrderTimeStart)).AndIf("s.CreateTime <= {0}", Time(q.OrderTimeEnd))
                .AndIf("p.GameServerCode = {0}", q.GameServerCode).AndIf("s.WebSiteMark = {0}", q.WebSiteMark).AndIf("s.Code = {0}", q.SaleOrderCode)
                .AndIf("s.Guid = {0}", q.SaleOrderGuid == Guid.Empty ? null : (object)q.SaleOrderGuid)
                .AndIf("o.GuidGameAccountPart = {0}", q.AccountPartGuid == Guid.Empty ? null : (object)q.AccountPartGuid)
                .AndIf("o.CreateUsername = {0}", q.UserName ?? q.OperateUser).AndIf("s.Status = {0}", q.OrderStatus == 0 ? null : (object)q.OrderStatus)
                .AndIf("o.StorageType = {0}", q.Type == 0 ? null : (object)q.Type);
        }

        private static object Time(DateTime time)
        {
            // DateTime.MinValue, the default of an unassigned DateTime, counts as no time given.
            return time == DateTime.MinValue ? null : (object)time;
        }
    }
}
