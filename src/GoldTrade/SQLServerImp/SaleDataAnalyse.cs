/*
 * Builds sales reports from the order, log, payment and stock tables, and stores system money
 * rates. The reports cover period totals per site, orders by hour and by operator, pay and
 * complete rates, one buyer's history and stock-out prices. Most methods build a Sql filter from
 * the caller's dictionary or query object and read one grouped table. The shared query shapes sit
 * in PeriodReport, Period, Handling and StoragePrice. Count and sum columns of several results go
 * through Sql.Typed with the type wanted for them before they are returned. Period's EndTime bound
 * is exclusive, while the TimeBegin/TimeEnd bounds of PeriodReport and PLOrderReportAnalyse are
 * both inclusive.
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
    public class SaleDataAnalyse
    {
        public DataTable AccountOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            // account sale orders an hour (TimeType 0), day (1, 2) or month (3), a site each unless summed up
            return PeriodReport(query, "AccountSaleOrderInfo", "COUNT(*) AS OrderCount, TOTAL(SaleTotalPrice) AS TotalPrice, TOTAL(SaleTotalValue) AS TotalValue");
        }

        /// <summary>
        /// Both time bounds are inclusive, and only the managers in Guids are read; a manager with
        /// no order in the range gets no row at all rather than a zero row.
        /// </summary>
        public DataTable CRMSalesDataAnalysis(DateTime dt_begin, DateTime dt_end, IList<Guid> Guids)
        {
            // each CRM manager's orders: their number, coin and price
            return new Sql().And("CreateTime >= {0}", dt_begin).And("CreateTime <= {0}", dt_end).In("GuidManage", Guids)
                .Table("SELECT GuidManage, COUNT(*) AS OrderCount, TOTAL(SaleTotalValue) AS SaleTotalValue, TOTAL(SaleTotalPrice) AS SaleTotalPrice FROM CRMOrderInfo",
                "GROUP BY GuidManage");
        }

        public bool DeleteSystemMoneyRate(Guid rateguid)
        {
            return Table.Delete<SystemMoneyRate>(rateguid);
        }

        /// <summary>
        /// Payments are summed per order inside the subquery before the join, so an order paid in
        /// several parts is still one row for COUNT(*) and TotalPrice; an order with no payment
        /// joins with a null Paid.
        /// </summary>
        public DataTable EpicItemOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            // item orders and what was paid for them, as the account orders
            return PeriodReport(query, "(SELECT i.CreateTime, i.WebSiteMark, i.TotalPrice, pay.Paid FROM Itm_OrderInfo i"
                + " LEFT JOIN (SELECT OrderGuid, TOTAL(Price) AS Paid FROM Itm_OrderPaymentInfo GROUP BY OrderGuid) pay ON pay.OrderGuid = i.Guid)",
                "COUNT(*) AS OrderCount, TOTAL(TotalPrice) AS TotalPrice, TOTAL(Paid) AS RealPrice");
        }

        /// <summary>
        /// Each e-mail in the range gives one row, and Old is 1 when that e-mail also has an order
        /// before the range start, else 0.
        /// </summary>
        public object[] GetTheOldAndNewClientAnalyse(DateTime from, DateTime to, string game, IEnumerable sites)
        {
            // the buyers (by e-mail) of the range on the game's servers and the sites: new ones (no
            // order before) and old ones, and what each group bought: { new, old, new price, old price }
            DataTable table = new Sql().And("s.CreateTime >= {0}", from).And("s.CreateTime <= {0}", to).AndIf("s.GameServerCode LIKE {0} || '%'", game).Sites("s.WebSiteMark", sites)
                .Table("SELECT s.Email, TOTAL(s.SaleTotalPrice) AS SaleTotalPrice, EXISTS (SELECT 1 FROM SaleOrderInfo x WHERE x.Email = s.Email AND x.CreateTime < @p0) AS Old" // @p0: from
                + " FROM SaleOrderInfo s", "GROUP BY s.Email");
            // Slot 0 holds the new buyers and slot 1 the old ones, because the Old flag (0 or 1)
            // is used directly as the index; with three e-mails of which two ordered earlier,
            // count ends as {1, 2}.
            int[] count = new int[2];
            decimal[] price = new decimal[2];
            foreach (DataRow row in table.Rows)
            {
                int old = Convert.ToInt32(row["Old"]);
                count[old]++;
                // A buyer's price is the total of all their orders in the range, so each group's
                // price adds up whole buyers, not single orders.
                price[old] += (decimal)row["SaleTotalPrice"];
            }
            return new object[] { count[0], count[1], price[0], price[1] };
        }

        public Dictionary<string, object> GoldOrderAfterTimeAnalyse(Dictionary<string, object> dic)
        {
            // Orders of the period by the hour they were placed ("00".."23" to a count).
            Dictionary<string, object> result = new Dictionary<string, object>();
            // In a time stored as text "yyyy-MM-dd HH:mm:ss", characters 12 and 13 are the hour;
            // hours with no order get no key, so the dictionary can have fewer than 24 entries.
            foreach (DataRow row in new Sql().Equal(dic, Period("o.CreateTime")).Query("SELECT substr(o.CreateTime, 12, 2) AS Hour, COUNT(*) AS Orders FROM SaleOrderInfo o", "GROUP BY Hour ORDER BY Hour").Tables[0].Rows)
                result.Add(row["Hour"].ToString(), Convert.ToInt32(row["Orders"]));
            return result;
        }

        public DataTable GoldOrderHadelAnalyseByWebAndDate(Dictionary<string, object> dic)
        {
            // Day is the first ten characters of CreateTime (yyyy-MM-dd), so the rows are
            // completed orders per site and per calendar day.
            return Handling(dic, "o.WebSiteMark, substr(o.CreateTime, 1, 10) AS Day", "o.WebSiteMark, Day");
        }

        /// <summary>
        /// DISTINCT counts each order once per operator however many log lines they wrote for it;
        /// an order touched by two operators counts for both.
        /// </summary>
        public DataTable GoldOrderHadleAnalyse(Dictionary<string, object> dic)
        {
            // Per operator: the orders handled and the log entries written in the period.
            return Sql.Typed(new Sql().Equal(dic, Period("l.CreateTime")).Query("SELECT l.CreateUserCode, l.CreateUsername, COUNT(DISTINCT l.GuidOrder) AS Orders, COUNT(*) AS Logs FROM SaleOrderLog l",
                "GROUP BY l.CreateUserCode, l.CreateUsername ORDER BY Orders DESC").Tables[0], typeof(int), "Orders", "Logs");
        }

        public DataTable GoldOrderHandelAnalyseByDayAndServer(Dictionary<string, object> dic)
        {
            // Same measure as the per-site version, but grouped by day and then by game server.
            return Handling(dic, "substr(o.CreateTime, 1, 10) AS Day, o.GameServerCode", "Day, o.GameServerCode");
        }

        public bool InsertSystemMoneyRate(SystemMoneyRate rate)
        {
            return Table.Insert(rate);
        }

        /// <summary>
        /// IFNULL shows an order with no PaymentPaypal row as 0.0 paid; summing the payments per
        /// order before the join keeps one row for each order.
        /// </summary>
        public DataTable PLOrderReportAnalyse(GoldSaleOrderAnalyes query)
        {
            // the power-leveling orders of the range in time order, with what was paid for them
            return new Sql().And("o.CreateTime >= {0}", query.TimeBegin).And("o.CreateTime <= {0}", query.TimeEnd)
                .Table("SELECT o.Guid, o.CreateTime, o.TotalPrice, IFNULL(pay.Paid, 0.0) AS RealPrice, o.WebSiteMark FROM PLOrderInfo o"
                + " LEFT JOIN (SELECT GuidOrder, TOTAL(RealAmount) AS Paid FROM PaymentPaypal GROUP BY GuidOrder) pay ON pay.GuidOrder = o.Guid", "ORDER BY o.CreateTime");
        }

        public Dictionary<string, object> PlayerOlderOrderGet(Guid playerguid)
        {
            // The player's last order before now: its time, code and status.
            Dictionary<string, object> result = new Dictionary<string, object>();
            // Orders are matched to the player through the e-mail, and newest-first with LIMIT 1
            // keeps only the latest one.
            DataTable t = Connection.Query("SELECT o.CreateTime, o.Code, o.Status FROM SaleOrderInfo o JOIN PlayerInfo p ON p.Email = o.Email WHERE p.Guid = @p0 ORDER BY o.CreateTime DESC LIMIT 1", playerguid).Tables[0];
            // With no matching order the dictionary comes back empty; otherwise it gets one key
            // for each selected column.
            if (t.Rows.Count > 0)
                foreach (DataColumn c in t.Columns) result.Add(c.ColumnName, t.Rows[0][c]);
            return result;
        }

        public Dictionary<string, object> PlayerOrderGet(Guid goldorderguid)
        {
            // The buyer of the order as a member: how often and how much the e-mail bought.
            Dictionary<string, object> result = new Dictionary<string, object>();
            // o finds the given order and b joins all orders sharing its e-mail, so the totals
            // cover the buyer's whole history; an order with a null or empty e-mail yields no row.
            DataTable t = Connection.Query("SELECT b.Email, COUNT(*) AS Orders, SUM(b.SaleTotalValue) AS SaleTotalValue, SUM(b.SaleTotalPrice) AS SaleTotalPrice, MIN(b.CreateTime) AS FirstTime, MAX(b.CreateTime) AS LastTime"
                + " FROM SaleOrderInfo o JOIN SaleOrderInfo b ON b.Email = o.Email WHERE o.Guid = @p0 AND IFNULL(o.Email, '') <> '' GROUP BY b.Email", goldorderguid).Tables[0];
            // An unknown order, or one without an e-mail, gives an empty dictionary, and callers
            // must check for keys before reading them.
            if (t.Rows.Count == 0) return result;
            DataRow row = t.Rows[0];
            result.Add("Email", row["Email"].ToString());
            result.Add("Orders", Convert.ToInt32(row["Orders"]));
            result.Add("SaleTotalValue", Convert.ToDecimal(row["SaleTotalValue"]));
            result.Add("SaleTotalPrice", Convert.ToDecimal(row["SaleTotalPrice"]));
            // The first and last times come back as text here and are parsed into DateTime values.
            result.Add("FirstTime", DateTime.Parse(row["FirstTime"].ToString()));
            result.Add("LastTime", DateTime.Parse(row["LastTime"].ToString()));
            return result;
        }

        public Dictionary<string, object> SaleGoldCustomerRatesAndStatistics(Dictionary<string, object> dic)
        {
            // Of the period's orders: how many were paid and how many completed, and the rates.
            Sql sql = new Sql().Equal(dic, Period("o.CreateTime"));
            // Paid needs a status other than 0 and at least one PaymentPaypal row; the Complete
            // status value goes in as a parameter whose placeholder text sql.Param returns.
            DataRow row = sql.Query("SELECT COUNT(*) AS Orders, SUM(CASE WHEN o.Status <> 0 AND EXISTS (SELECT 1 FROM PaymentPaypal p WHERE p.GuidOrder = o.Guid) THEN 1 ELSE 0 END) AS Paid,"
                + " SUM(CASE WHEN o.Status = " + sql.Param((int)Arguments.Named.SaleOrderStatus.Complete) + " THEN 1 ELSE 0 END) AS Completed, COUNT(DISTINCT o.Email) AS Customers FROM SaleOrderInfo o").Tables[0].Rows[0];
            int orders = Convert.ToInt32(row["Orders"]);
            // SUM over no rows is null, so an empty period gives 0 paid and 0 completed instead of
            // a conversion error.
            int paid = row.IsNull("Paid") ? 0 : Convert.ToInt32(row["Paid"]);
            int completed = row.IsNull("Completed") ? 0 : Convert.ToInt32(row["Completed"]);
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("Orders", orders);
            result.Add("Customers", Convert.ToInt32(row["Customers"]));
            result.Add("Paid", paid);
            result.Add("Completed", completed);
            // The rates are fractions rounded to four places, for example 3 paid of 8 orders gives
            // 0.375; with no orders the rates are 0 and no division is done.
            result.Add("PayRate", orders == 0 ? 0m : Math.Round((decimal)paid / orders, 4));
            result.Add("CompleteRate", orders == 0 ? 0m : Math.Round((decimal)completed / orders, 4));
            return result;
        }

        public DataTable SaleGoldOrderDataAnalyse(Dictionary<string, object> dicquery)
        {
            // Completed orders by day and site.
            DataTable t = new Sql().Equal(dicquery, Period("o.CreateTime", "WebSite", "o.WebSiteMark IN ({0})")).And("o.Status = {0}", (int)Arguments.Named.SaleOrderStatus.Complete)
                .Query("SELECT substr(o.CreateTime, 1, 10) AS createtime, o.WebSiteMark, SUM(o.SaleTotalValue) AS SaleTotalValue, SUM(o.SaleTotalPrice) AS SaleTotalPrice FROM SaleOrderInfo o",
                "GROUP BY substr(o.CreateTime, 1, 10), o.WebSiteMark ORDER BY createtime").Tables[0];
            return Sql.Typed(t, typeof(decimal), "SaleTotalValue", "SaleTotalPrice");
        }

        public SystemMoneyRate SelectSystemMoneyRate(string RateName)
        {
            DataTable t = Connection.Query("SELECT * FROM SystemMoneyRate WHERE MoneyName = @p0", RateName).Tables[0];
            // Returns null when no rate has that MoneyName, and the first row when several do.
            return t.Rows.Count == 0 ? null : Table.Fill(new SystemMoneyRate(), t.Rows[0]);
        }

        public DataSet SelectSystemMoneyRateList(Hashtable ht)
        {
            return Table.List<SystemMoneyRate>(ht);
        }

        public DataTable StoragePriceAvgSearch(DateTime stime, DateTime etime)
        {
            return StoragePrice(stime, etime, "a.GameServerCode", "a.GameServerCode");
        }

        public DataTable StoragePriceAvgSearchByDate(DateTime st, DateTime et)
        {
            return StoragePrice(st, et, "substr(s.CreateTime, 1, 10) AS Day, a.GameServerCode", "Day, a.GameServerCode");
        }

        public bool UpdateSystemMoneyRate(Hashtable ht, Guid Guid)
        {
            return Table.Update<SystemMoneyRate>(ht, Guid);
        }

        private static DataTable PeriodReport(GoldSaleOrderAnalyes query, string table, string sums)
        {
            // The length of the time text cut sets the grouping: TimeType 0 keeps 13 characters
            // (yyyy-MM-dd HH, hourly), 3 keeps 7 (yyyy-MM, monthly), and any other value keeps 10
            // (yyyy-MM-dd, daily).
            string period = "SUBSTR(CreateTime, 1, " + (query.TimeType == 0 ? 13 : query.TimeType == 3 ? 7 : 10) + ")";
            // In summary mode the site is the constant '' for every row, so all sites fall into
            // one group per period.
            string site = query.IsSummary ? "''" : "WebSiteMark";
            // ORDER BY 1, 2 sorts by the selected period and then by site.
            return new Sql().And("CreateTime >= {0}", query.TimeBegin).And("CreateTime <= {0}", query.TimeEnd)
                .Table("SELECT " + period + " AS CreateTime, " + site + " AS WebSiteMark, " + sums + " FROM " + table, "GROUP BY " + period + ", " + site + " ORDER BY 1, 2");
        }

        /// <summary>StartTime/EndTime keys bound the given time column; more terms may follow.</summary>
        private static string[] Period(string column, params string[] more)
        {
            // The list alternates a key and its condition template; the start bound is inclusive
            // and the end bound exclusive.
            List<string> terms = new List<string> { "StartTime", column + " >= {0}", "EndTime", column + " < {0}" };
            terms.AddRange(more);
            return terms.ToArray();
        }

        /// <summary>
        /// Completed orders of the period grouped as given, with the minutes from order to
        /// completion (the completing log entry) on average.
        /// </summary>
        private static DataTable Handling(Dictionary<string, object> dic, string columns, string groups)
        {
            Sql sql = new Sql().Equal(dic, Period("o.CreateTime", "WebSite", "o.WebSiteMark IN ({0})", "GameServerCode", "o.GameServerCode IN ({0})"));
            // The subquery takes each order's earliest log entry with the Complete status;
            // julianday gives days, and times 1440 turns them into minutes, so 0.0625 days becomes
            // 90 minutes.
            DataTable t = sql.Query("SELECT " + columns + ", COUNT(*) AS Orders, AVG((julianday(l.CreateTime) - julianday(o.CreateTime)) * 1440) AS AvgMinutes"
                + " FROM SaleOrderInfo o JOIN (SELECT GuidOrder, MIN(CreateTime) AS CreateTime FROM SaleOrderLog WHERE OrderStatus = " + sql.Param((int)Arguments.Named.SaleOrderStatus.Complete)
                + " GROUP BY GuidOrder) l ON l.GuidOrder = o.Guid", "GROUP BY " + groups + " ORDER BY " + groups).Tables[0];
            return Sql.Typed(Sql.Typed(t, typeof(int), "Orders"), typeof(decimal), "AvgMinutes");
        }

        /// <summary>Shipped quantity and average stock price of the stock-outs of the period.</summary>
        private static DataTable StoragePrice(DateTime start, DateTime end, string columns, string groups)
        {
            // The stock-out is joined to its account part to reach the game server code; the start
            // bound is inclusive and the end bound exclusive.
            DataTable t = Connection.Query("SELECT " + columns + ", SUM(s.TradeValue) AS OutValue, AVG(s.StorageAvg) AS StorageAvg FROM StorageOutInfo s JOIN GameAccountPartInfo a ON a.Guid = s.GuidGameAccountPart"
                + " WHERE s.CreateTime >= @p0 AND s.CreateTime < @p1 GROUP BY " + groups + " ORDER BY " + groups, start, end).Tables[0];
            return Sql.Typed(t, typeof(decimal), "OutValue", "StorageAvg");
        }
    }
}
