/*
 * Records daily advertising spend, clicks and visits per site and game, and sets them against
 * completed gold sales. Searches turn their dictionary into conditions through Filter and the
 * Terms pairs. The analyses group advertising and completed orders separately by game or by site.
 * The profit reports merge both sources in one UNION ALL and group them. The sums pass through
 * Sql.Typed to fix their column types.
 */
using DAL.Database;
using DAL.Database.SqlServe;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using Model;

namespace SQLServerImp
{
    public class GameAdvertisingManage
    {
        public bool Add(GameAdvertisingInfo info)
        {
            return Table.Insert(info);
        }

        public Dictionary<string, DataTable> AdvertisingAnalyse(Dictionary<string, object> dic)
        {
            return Analyse(dic, "GameCode");
        }

        public Dictionary<string, DataTable> AdvertisingAnalyseBySite(Dictionary<string, object> dic)
        {
            return Analyse(dic, "WebSiteMark");
        }

        public DataTable AdvertisingSearch(Dictionary<GameAdvertisingInfo.Values, object> newdic)
        {
            // The advertising of each day, site and game summed.
            DataTable t = new Sql().Equal(Filter(newdic), Terms).Query("SELECT Date, WebSiteMark, GameCode, SUM(Advertising) AS Advertising, SUM(ADClicks) AS ADClicks, SUM(GameVisits) AS GameVisits FROM GameAdvertisingInfo",
                "GROUP BY Date, WebSiteMark, GameCode ORDER BY Date, WebSiteMark, GameCode").Tables[0];
            return Sql.Typed(Sql.Typed(t, typeof(decimal), "Advertising"), typeof(int), "ADClicks", "GameVisits");
        }

        public bool Delete(Guid infoguid)
        {
            return Table.Delete<GameAdvertisingInfo>(infoguid);
        }

        public GameAdvertisingInfo Get(Guid guid)
        {
            return Table.Select<GameAdvertisingInfo>(guid);
        }

        public DataTable GoldSaleProfitAnalyse(GoldSaleProfitQuery query)
        {
            return Profit(query, "WebSiteMark, GameCode");
        }

        /// <summary>
        /// Adding Day gives one row per day, site and game rather than one per site and game over
        /// the whole period.
        /// </summary>
        public DataTable GoldSaleProfitAnalyseNew(GoldSaleProfitQuery query)
        {
            return Profit(query, "Day, WebSiteMark, GameCode");
        }

        public DataTable Search(Dictionary<GameAdvertisingInfo.Values, object> dic)
        {
            return new Sql().Equal(Filter(dic), Terms).Query("SELECT * FROM GameAdvertisingInfo", "ORDER BY Date").Tables[0];
        }

        public bool Update(GameAdvertisingInfo info)
        {
            return Table.Update(info);
        }

        /// <summary>
        /// Read in pairs: a search key, then the condition its value fills.
        /// </summary>
        private static readonly string[] Terms = { "StartTime", "Date >= {0}", "EndTime", "Date < {0}", "GameCode", "GameCode IN ({0})", "WebSiteMark", "WebSiteMark IN ({0})",
            "COS", "COS IN ({0})", "ADType", "ADType IN ({0})", "ADSecondType", "ADSecondType IN ({0})" };

        /// <summary>The search's values; comma texts ("1,2") become lists, an unset time is left out.</summary>
        private static Hashtable Filter(Dictionary<GameAdvertisingInfo.Values, object> dic)
        {
            Hashtable filter = new Hashtable();
            foreach (KeyValuePair<GameAdvertisingInfo.Values, object> e in dic)
                if (!(e.Value is DateTime) || (DateTime)e.Value != DateTime.MinValue) filter[e.Key] = e.Value is string && e.Key != GameAdvertisingInfo.Values.GameCode ? Sql.Split(e.Value) : e.Value;
            return filter;
        }

        /// <summary>
        /// "advertising": the period's advertising by the given column; "order": the completed
        /// orders by the same column (game code or site).
        /// </summary>
        private static Dictionary<string, DataTable> Analyse(Dictionary<string, object> dic, string by)
        {
            Dictionary<string, DataTable> result = new Dictionary<string, DataTable>();
            // Both tables read the same StartTime and EndTime entries of dic: against Date for
            // advertising and against CreateTime for orders.
            result.Add("advertising", Sql.Typed(new Sql().Equal(dic, "StartTime", "Date >= {0}", "EndTime", "Date < {0}").Query("SELECT " + by + ", SUM(Advertising) AS Advertising, SUM(ADClicks) AS ADClicks, SUM(GameVisits) AS GameVisits FROM GameAdvertisingInfo",
                "GROUP BY " + by + " ORDER BY " + by).Tables[0], typeof(decimal), "Advertising"));
            Sql.Typed(result["advertising"], typeof(int), "ADClicks", "GameVisits");
            // Orders have no game column, so for a game grouping the first three characters of
            // GameServerCode stand for the game code. The alias keeps the column named GameCode in
            // both tables so their rows can be matched.
            string column = by == "GameCode" ? "substr(GameServerCode, 1, 3)" : by;
            result.Add("order", Sql.Typed(new Sql().Equal(dic, "StartTime", "CreateTime >= {0}", "EndTime", "CreateTime < {0}").And("Status = {0}", (int)Arguments.Named.SaleOrderStatus.Complete)
                .Query("SELECT " + column + " AS " + by + ", COUNT(*) AS Orders, SUM(SaleTotalValue) AS SaleTotalValue, SUM(SaleTotalPrice) AS SaleTotalPrice FROM SaleOrderInfo",
                "GROUP BY " + column + " ORDER BY " + column).Tables[0], typeof(decimal), "SaleTotalValue", "SaleTotalPrice"));
            Sql.Typed(result["order"], typeof(int), "Orders");
            return result;
        }

        /// <summary>Completed sales less advertising, by the given columns.</summary>
        private static DataTable Profit(GoldSaleProfitQuery query, string by)
        {
            // An unset end becomes DateTime.MaxValue, leaving the range open above. The same @p0
            // and @p1 bound both the orders' CreateTime and the advertising Date.
            DateTime start = query.StartTime == DateTime.MinValue ? DateTime.MinValue : query.StartTime;
            DateTime end = query.EndTime == DateTime.MinValue ? DateTime.MaxValue : query.EndTime;
            // Each order row carries 0 advertising and each advertising row carries 0 sales, so
            // grouping gives sales minus advertising per group. For example, 500 in completed
            // sales and 120 of advertising give a Profit of 380, and a group with only advertising
            // shows a negative profit. Day is the first ten characters of the timestamp.
            DataTable t = Connection.Query("SELECT " + by + ", SUM(SalePrice) AS SalePrice, SUM(Advertising) AS Advertising, SUM(SalePrice) - SUM(Advertising) AS Profit FROM ("
                + "SELECT substr(CreateTime, 1, 10) AS Day, WebSiteMark, substr(GameServerCode, 1, 3) AS GameCode, SaleTotalPrice AS SalePrice, 0 AS Advertising FROM SaleOrderInfo WHERE CreateTime >= @p0 AND CreateTime < @p1 AND Status = @p2"
                + " UNION ALL SELECT substr(Date, 1, 10), WebSiteMark, GameCode, 0, Advertising FROM GameAdvertisingInfo WHERE Date >= @p0 AND Date < @p1)"
                + " GROUP BY " + by + " ORDER BY " + by, start, end, (int)Arguments.Named.SaleOrderStatus.Complete).Tables[0];
            return Sql.Typed(t, typeof(decimal), "SalePrice", "Advertising", "Profit");
        }
    }
}
