/*
 * Stores, removes and updates budget rows, builds a per-game earnings report for a period, and
 * spreads budgets over a requested period. The report is one SQL statement made of correlated
 * subqueries, one per money column, over the games found in the orders. SelectGoldBudgetList reads
 * the rows of SelectGoldBudgetInfoList under the same period bounds and adds them up per game,
 * weighting each by how much of it lies inside the period.
 */
using DAL.Database;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database.SqlServe;
using Entity;
using Model;
using System.Linq;

namespace SQLServerImp
{
    public class GoldBudgetManage
    {
        public bool AddBudgetInfo(BudgetInfo info)
        {
            return Table.Insert(info);
        }

        public bool GoldBudgetInfoDelete(Guid guid)
        {
            return Table.Delete<BudgetInfo>(guid);
        }

        public bool GoldBudgetInfoUpdate(BudgetInfo budget)
        {
            return Table.Update(budget);
        }

        public DataTable SelectGoldBudgetDayPeport(Hashtable ht)
        {
            // What each game earned in the period on the given sites: completed sales (times the
            // rate), the cost of the stock shipped for them, Google (ADType 1) and Yahoo (ADType 2)
            // advertising, charge-backs, bonus and resend shipments at the order's unit price and
            // disabled stock. No table records CDK, auction or sale-cost sums; those start at 0 and
            // SaleCost, SumGLYHCost, PrieBckGold and SumGameEarn are worked out by the caller.
            List<object> args = new List<object> { ht.ContainsKey("TimeStart") ? ht["TimeStart"] : DateTime.MinValue, ht.ContainsKey("TimeEnd") ? ht["TimeEnd"] : DateTime.MaxValue,
                ht.ContainsKey("Rate") ? Convert.ToDecimal(ht["Rate"]) : 1m, (int)Arguments.Named.SaleOrderStatus.Complete };
            // @p0 to @p3 in the statements below refer to the four values in args by position, so
            // their order must not change. An empty Where means no GameCode was given. Otherwise
            // Substring(7) drops the seven-character prefix that Where begins with and puts the
            // rest inside an IN list. The two Sql objects are built on args rather than a fresh
            // list, and the query below is run with args.
            string games = new Sql(args).AndIf("{0}", ht["GameCode"]).Where;
            string sites = new Sql(args).AndIf("{0}", ht["WebSite"]).Where;
            // The order clause is correlated with the outer row g: an order counts for a game when
            // the first three characters of its GameServerCode equal g.GameCode. For example,
            // "ABC01" counts for "ABC".
            string orders = "FROM SaleOrderInfo o WHERE o.CreateTime >= @p0 AND o.CreateTime < @p1 AND substr(o.GameServerCode, 1, 3) = g.GameCode"
                + (sites == string.Empty ? string.Empty : " AND o.WebSiteMark IN (" + sites.Substring(7) + ")");
            // Appended after a value column, this prices that value at the order's unit price. For
            // example, BonusValue 100 on an order of value 1000 sold for 50 gives 100 * 50 / 1000
            // = 5. A zero SaleTotalValue becomes NULL, so the division yields NULL and SUM leaves
            // that order out.
            string unit = " * o.SaleTotalPrice / CASE WHEN o.SaleTotalValue = 0 THEN NULL ELSE o.SaleTotalValue END";
            // The text ends with "a.ADType = ", so the query appends 1 or 2 to finish it.
            string ads = "SELECT IFNULL(SUM(a.Advertising), 0) FROM GameAdvertisingInfo a WHERE a.Date >= @p0 AND a.Date < @p1 AND a.GameCode = g.GameCode"
                + (sites == string.Empty ? string.Empty : " AND a.WebSiteMark IN (" + sites.Substring(7) + ")") + " AND a.ADType = ";
            // One row per distinct three-character prefix of GameServerCode in SaleOrderInfo,
            // narrowed to the requested games when a list was given. Charge-backs take orders with
            // Status -4 or Status -7 and below.
            DataTable t = Connection.Query("SELECT g.GameCode,"
                + " (SELECT IFNULL(SUM(o.SaleTotalPrice), 0) " + orders + " AND o.Status = @p3) * @p2 AS SumTradePrice,"
                + " (SELECT IFNULL(SUM(s.TradeValue * s.StorageAvg), 0) FROM StorageOutInfo s WHERE s.GuidOrder IN (SELECT o.Guid " + orders + " AND o.Status = @p3)) AS SumEarnPrice,"
                + " 0 AS SaleCost, (" + ads + "1) AS SumGLCost, (" + ads + "2) AS SumYHCost, 0 AS SumGLYHCost, 0 AS PrieBckGold,"
                + " (SELECT IFNULL(SUM(o.SaleTotalPrice), 0) " + orders + " AND (o.Status = -4 OR o.Status <= -7)) * @p2 AS SumCBCost,"
                + " (SELECT IFNULL(SUM(o.BonusValue" + unit + "), 0) " + orders + " AND o.Status = @p3) * @p2 AS SumBounsPay,"
                + " (SELECT IFNULL(SUM(o.ResendGivenValue" + unit + "), 0) " + orders + " AND o.Status = @p3) * @p2 AS SumMorePay,"
                + " 0 AS SumCDKprice, 0 AS SumAuctionPay,"
                + " (SELECT IFNULL(SUM(p.StorageValue * p.StoragePriceAvg), 0) FROM GameAccountPartInfo p WHERE p.DisableTime >= @p0 AND p.DisableTime < @p1 AND substr(p.GameServerCode, 1, 3) = g.GameCode) AS SumDisabledCost,"
                + " 0 AS SumGameEarn FROM (SELECT DISTINCT substr(GameServerCode, 1, 3) AS GameCode FROM SaleOrderInfo) g"
                + (games == string.Empty ? string.Empty : " WHERE g.GameCode IN (" + games.Substring(7) + ")") + " ORDER BY g.GameCode", args.ToArray()).Tables[0];
            // The listed columns, including the constant 0 ones, are turned to decimal, so the
            // caller can do its arithmetic on all of them alike.
            return Sql.Typed(t, typeof(decimal), "SumTradePrice", "SumEarnPrice", "SaleCost", "SumGLCost", "SumYHCost", "SumGLYHCost", "PrieBckGold", "SumCBCost", "SumBounsPay",
                "SumMorePay", "SumCDKprice", "SumAuctionPay", "SumDisabledCost", "SumGameEarn");
        }

        /// <summary>
        /// A budget overlaps when it ends on or after StartTime and starts before EndTime. For
        /// example, a query for 1–31 March takes a budget running 15 Feb–15 Mar but not one that
        /// starts on 31 Mar. An EndTime of DateTime.MinValue counts as unset and is read as
        /// MaxValue. The columns StartTiem and EndTiem are also returned as StartTime and EndTime.
        /// </summary>
        public DataTable SelectGoldBudgetInfoList(GoldBudgetQuery query)
        {
            // Budgets of the games whose period overlaps the query's, times under the names the BLL reads.
            return new Sql().And("EndTiem >= {0} AND StartTiem < {1}", query.StartTime, query.EndTime == DateTime.MinValue ? DateTime.MaxValue : query.EndTime).In("GameCode", query.GameCodeList)
                .Query("SELECT *, StartTiem AS StartTime, EndTiem AS EndTime FROM BudgetInfo", "ORDER BY GameCode, StartTiem").Tables[0];
        }

        public IList<BudgetEntity> SelectGoldBudgetList(GoldBudgetQuery query)
        {
            // Each game's budget for the query period: every overlapping budget counts with the
            // share of its days that fall inside the period.
            DateTime start = query.StartTime, end = query.EndTime == DateTime.MinValue ? DateTime.MaxValue : query.EndTime;
            Dictionary<string, BudgetEntity> games = new Dictionary<string, BudgetEntity>();
            foreach (DataRow row in SelectGoldBudgetInfoList(query).Rows)
            {
                BudgetInfo budget = Table.Fill(new BudgetInfo(), row);
                double days = (budget.EndTiem - budget.StartTiem).TotalDays;
                // Days of the budget that fall inside the query period: the earlier of the two
                // ends minus the later of the two starts. The result is negative when they do not
                // meet.
                double inside = ((budget.EndTiem < end ? budget.EndTiem : end) - (budget.StartTiem > start ? budget.StartTiem : start)).TotalDays;
                // A budget with zero or negative length counts in full. Otherwise the fraction is
                // held to 0..1. For example, a budget of 1–31 Jan (30 days) with a query starting
                // 16 Jan has 15 days inside, so its share is 0.5, and an InCome of 1000 adds 500.
                decimal share = days <= 0 ? 1m : Math.Max(0m, Math.Min(1m, (decimal)inside / (decimal)days));
                BudgetEntity entity;
                if (!games.TryGetValue(budget.GameCode, out entity))
                    games.Add(budget.GameCode, entity = new BudgetEntity { GameCode = budget.GameCode });
                // Each budget's share is rounded to four places before it is added, so the total
                // is a sum of rounded parts.
                entity.InCome += Math.Round(budget.InCome * share, 4);
                entity.Accrual += Math.Round(budget.Accrual * share, 4);
                entity.AdRate += Math.Round(budget.AdRate * share, 4);
                entity.Proffer += Math.Round(budget.Proffer * share, 4);
                // The percent is recomputed from the running totals after each budget, so the last
                // pass reflects them all. A zero income gives 0 rather than dividing.
                entity.ProfferPercent = entity.InCome == 0m ? 0m : Math.Round(entity.Proffer / entity.InCome, 4);
            }
            return new List<BudgetEntity>(games.Values);
        }
    }
}
