/*
 * Tests for reports and statistics, all read against one small set of 2019 rows for game 071 on
 * sites rep1 and Coffee. The constructor seeds these rows once, and every test reads them through
 * Operator(), whose server and site lists cover both sites. Most expected numbers are sums or
 * products of the seeded values, for example a cost of 1000 × 0.03 = 30. Tests that need rows of
 * their own put them under other codes (013,B2B and 072), so the shared rows keep their totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using BLL.Sys;
using Entity;
using Example;
using Model;
using Xunit;

namespace GoldTrade.Tests
{
    /// <summary>Reports and statistics on rows of one game (071) and site (rep1) of 2019.</summary>
    [Collection("GoldTrade")]
    public class SysReportTests
    {
        /// <summary>
        /// Every seeded row is dated on this day, and most ranges run from Day.Date to the next
        /// midnight.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2019, 3, 4, 10, 0, 0);
        /// <summary>
        /// xUnit builds a new instance for each test, so this static flag keeps the rows from being
        /// inserted again. Tests in one collection run one at a time, so the check-and-set is not
        /// raced.
        /// </summary>
        private static bool seeded;
        /// <summary>
        /// Kept static so that later tests, such as the StorageMutilyUpdate check, can still refer
        /// to the seeded order and account part.
        /// </summary>
        private static Guid order, part;
        private readonly GoldTradeDb db;

        public SysReportTests(GoldTradeDb db)
        {
            this.db = db;
            if (seeded) return;
            seeded = true;
            order = Guid.NewGuid();
            part = Guid.NewGuid();
            // A B2B account part for 071,A holding 800 at an average price of 0.02;
            // GetStorageState later reads this 800 back.
            Db.Exec(db.File, "INSERT INTO GameAccountPartInfo (Guid, GameServerCode, CharacterName, StorageValue, StoragePriceAvg, IsB2B) VALUES (@p0, '071,A', 'Seller', 800, 0.02, 1)", part);
            // Both orders have status 3: R1 on rep1 for 1000 at a price of 50 with 100 given, and
            // R2 on "Coffee" for 500 at 30. The operator lists hold lowercase "coffee" and
            // "071,a", and the tests expect these to match anyway.
            Db.Exec(db.File, "INSERT INTO SaleOrderInfo (Guid, Code, WebSiteMark, GameServerCode, Status, SaleTotalValue, SaleTotalPrice, GivenValue, PayMethod, FromUrl, Email, CreateTime)"
                + " VALUES (@p0, 'R1', 'rep1', '071,A', 3, 1000, 50, 100, 'PayPal', 'search', 'x@example.com', @p1), (@p2, 'R2', 'Coffee', '071,A', 3, 500, 30, 0, 'PayPal', 'ad', 'y@example.com', @p1)",
                order, Day, Guid.NewGuid());
            // A PayPal payment of 45 for R1 becomes its FactPayMoney.
            Db.Exec(db.File, "INSERT INTO PaymentPaypal (Guid, GuidOrder, RealAmount) VALUES (@p0, @p1, 45)", Guid.NewGuid(), order);
            // Sending 1000 out at an average of 0.03 gives R1 an out cost of 30.
            Db.Exec(db.File, "INSERT INTO StorageOutInfo (Guid, GuidGameAccountPart, GuidOrder, TradeValue, StorageAvg, StorageType, CreateTime, CreateUsername) VALUES (@p0, @p1, @p2, 1000, 0.03, 1, @p3, 'out01')",
                Guid.NewGuid(), part, order, Day.AddHours(1));
            Db.Exec(db.File, "INSERT INTO StockOrderInfo (Guid, Code, WebSiteMark, GameServerCode, StockTotalValue, StockTotalPrice, ReadValue, ReadPrice, WebUserName, CreateTime) VALUES (@p0, 'P1', 'rep1', '071,A', 2000, 40, 2000, 40, 'supplier', @p1)",
                Guid.NewGuid(), Day);
            // INSERT…SELECT copies P1's Guid into GuidOrder, so the storage-in row is tied to the
            // stock order. It stores 100 at 2.5 plus a trade of 20 for 60.
            Db.Exec(db.File, "INSERT INTO StorageInInfo (Guid, GuidGameAccountPart, GuidOrder, StorageInValue, StorageInAvg, TradeValue, TradePrice, StorageType, CreateUsername, CreateTime)"
                + " SELECT @p0, @p1, Guid, 100, 2.5, 20, 60, 2, 'in01', @p2 FROM StockOrderInfo WHERE Code = 'P1'", Guid.NewGuid(), part, Day);
        }

        /// <summary>
        /// Lists both the bare game code and a lowercase game,server code, plus both sites, so
        /// every seeded row falls in scope.
        /// </summary>
        private static SysUser Operator()
        {
            return new SysUser(new UserSystemInfo { Username = "reporter" }) { GameAndServerList = new List<string> { "071", "071,a" }, WebSiteMarkList = new List<string> { "rep1", "coffee" }, ModuleList = new List<string>() };
        }

        private static Dictionary<string, object> Range()
        {
            return new Dictionary<string, object> { { "StartTime", Day.Date }, { "EndTime", Day.Date.AddDays(1) } };
        }

        [Fact]
        public void StorageOutRowsCarryWhatWasPaidAndTheProfit()
        {
            ViewOutStorageListTable row = Assert.Single(Report.GetStorageOutQuery(Range(), Operator()));
            Assert.Equal("R1", row.SaleOrderCode);
            // Cost is 1000 × 0.03 = 30, profit is 45 − 30 = 15, and the profit rate is 15 / 30 =
            // 0.5.
            Assert.Equal(30m, row.OutStorageCost);
            Assert.Equal(45m, row.FactPayMoney);
            Assert.Equal(15m, row.OutStorageProfit);
            Assert.Equal(0.5m, row.OutStorageProfitRate);
            // A user with no game servers gets null, not an empty list.
            Assert.Null(Report.GetStorageOutQuery(Range(), new SysUser(new UserSystemInfo()) { GameAndServerList = new List<string>() }));
            Assert.Equal(1000m, Report.GetStorageOutEveryDay(new StorageOutQuery { TimeStart = Day.Date }, Operator()).Rows[0]["OutValue"]);
            // The detail row carries no out cost, even though the list query works one out.
            Assert.Equal(DBNull.Value, Report.GetStorageOutDetail(new StorageOutQuery { SaleOrderCode = "R1" }, Operator()).Rows[0]["OutStorageCost"]);
        }

        [Fact]
        public void StorageInRowsBlendTheirTradeIntoTheAveragePrice()
        {
            ViewInStorageListTable row = Assert.Single(Report.GetStorageInDetail(new StorageInQuery { TimeStart = Day.Date, TimeEnd = Day.Date.AddDays(1) }, Operator()));
            Assert.Equal("P1", row.SaleCode);
            // 100 × 2.5 + 60 = 310 for the blended price, and 100 + 20 = 120 for the quantity.
            Assert.Equal(310m, row.BackInCountPrice);
            Assert.Equal(120m, row.BackInStorageSum);
            Assert.Equal(1, Report.StorageOrderInQuery(new StorageInQuery { StockOrderCode = "P1", TimeStart = Day.Date, TimeEnd = Day.Date.AddDays(1) }, Operator()).Rows.Count);
            // The only storage-in row belongs to P1, so the query for rows without an order finds
            // none.
            Assert.Equal(0, Report.StorageNOrderInQuery(new StorageInQuery { TimeStart = Day.Date, TimeEnd = Day.Date.AddDays(1) }, Operator()).Rows.Count);
            Assert.Equal(100m, Report.StorageGetByUser(new Dictionary<string, object> { { "GameCode", "071" } }, Operator()).Rows[0]["StorageInValue"]);
        }

        [Fact]
        public void SiteSalesAreScaledByTheCoffeeSettingExceptOnCoffee()
        {
            // With the coffee setting at 2, value is 1000 × 2 + 500 = 2500 and given is 100 × 2 +
            // 0 = 200. Only rep1's figures are doubled; Coffee's are not.
            Db.SetAppSetting("coffee", "2");
            DataTable table = Report.GetSaleGameWebSiteState(new Dictionary<string, object> { { "GameCode", "071,A" }, { "SiteManage", new[] { "rep1", "Coffee" } }, { "StartTime", Day.Date } });
            DataRow row = Assert.Single(table.Select());
            Assert.Equal(2500m, row["SaleTotalValue"]);
            Assert.Equal(200m, row["GivenValue"]);
        }

        [Fact]
        public void SaleReportsKeepToTheOperatorsServersAndSites()
        {
            Hashtable ht = new Hashtable { { "StartTime", Day.Date }, { "EndTime", Day.Date.AddDays(1) } };
            // Each call gets its own clone of the criteria, so the calls do not share one
            // Hashtable. The 80 is 50 + 30 from both orders.
            Assert.Equal(80m, Report.GetGoldSalePaymentStatReport((Hashtable)ht.Clone(), Operator()).Rows[0]["SaleTotalPrice"]);
            // One row for each FromUrl: "search" and "ad".
            Assert.Equal(2, Report.GetSiteBuyGoldFromURLStat((Hashtable)ht.Clone(), Operator()).Rows.Count);
            SysUser rep1Only = Operator();
            rep1Only.WebSiteMarkList = new List<string> { "rep1" };
            Assert.Equal(50m, Report.WebSiteOrderStat(new Hashtable { { "WebSiteMark", rep1Only.WebSiteMarkList } }).Rows[0]["SaleTotalPrice"]);
            Assert.Equal(1, Report.GetSiteUserBuyGoldStat((Hashtable)ht.Clone(), rep1Only).Rows.Count);
            // A site outside the operator's list gives null.
            Assert.Null(Report.GetGoldSalePaymentStatReport(new Hashtable { { "WebSiteMark", new[] { "other" } } }, Operator()));
        }

        [Fact]
        public void B2BStorageThatCanGoOutLeavesTheSoldAndSetAsideCoin()
        {
            // 650 was sold a day ago and 999 thirty days ago. Only the recent sale is taken away:
            // 1000 − 650 − 100 set aside = 250.
            Db.Exec(db.File, "INSERT INTO GameAccountPartInfo (Guid, GameServerCode, StorageValue, IsB2B) VALUES (@p0, '013,B2B', 1000, 1)", Guid.NewGuid());
            Db.Exec(db.File, "INSERT INTO SaleOrderInfo (Guid, GameServerCode, SaleTotalValue, CreateTime) VALUES (@p0, '013,B2B', 650, @p1), (@p2, '013,B2B', 999, @p3)",
                Guid.NewGuid(), DateTime.UtcNow.AddDays(-1), Guid.NewGuid(), DateTime.UtcNow.AddDays(-30));
            Assert.True(SystemStatistics.SaveB2bAdjustedData(new Dictionary<string, decimal> { { "013,B2B", 100 } }));
            B2BCanOutStorageEntity entity = ((List<B2BCanOutStorageEntity>)SystemStatistics.GetB2BCanOutStorageSite()).Find(e => e.GameServerCode == "013,B2B");
            Assert.Equal(250m, entity.CanOutStorage);
            // 1000 − 650 − 600 comes out below zero, and the test expects 0, so the figure does
            // not go negative.
            SystemStatistics.SaveB2bAdjustedData(new Dictionary<string, decimal> { { "013,B2B", 600 } });
            Assert.Equal(0m, ((List<B2BCanOutStorageEntity>)SystemStatistics.GetB2BCanOutStorageSite()).Find(e => e.GameServerCode == "013,B2B").CanOutStorage);
        }

        [Fact]
        public void StatisticsOfTheDaySumStockStorageAndSales()
        {
            Dictionary<string, object> dic = new Dictionary<string, object> { { "st", Day.Date }, { "et", Day.Date.AddDays(1) } };
            Assert.Equal(2000m, SystemStatistics.GetSaoHuoStockData(dic).Rows[0]["StockTotalValue"]);
            Assert.Equal(2.5m, SystemStatistics.GetStorageInTendsData(dic).Rows[0]["StorageInAvg"]);
            Assert.Equal(30m, SystemStatistics.GetStorageOutValueAndPrice(dic).Rows[0]["OutCost"]);
            // Without the "st"/"et" range keys the query returns null.
            Assert.Null(SystemStatistics.GetStorageOutValueAndPrice(new Dictionary<string, object>()));
            Hashtable where = new Hashtable { { "operater", "out01" }, { "starttime", Day.Date }, { "endtime", Day.Date.AddDays(1) } };
            Assert.Equal("R1", SystemStatistics.GetGoldOrderInfoByStorageOutOperate(where).Rows[0]["Code"]);
        }

        [Fact]
        public void CostRowsAreAddedChangedFoundAndDeleted()
        {
            DeptReportCost cost = new DeptReportCost { F_Guid = Guid.NewGuid(), F_DeptName = "EU", F_GameServerCode = "071,A", F_WebSiteMark = "rep1", F_Cost = 10, F_CreateTime = Day };
            Assert.True(Report.AddCostCheck(cost));
            // The update finds the row by the key that ARule.DeptReportCost.F_Guid names and
            // changes only F_Cost.
            Assert.True(Report.UptCostCheck(new Hashtable { { ARule.DeptReportCost.F_Guid, cost.F_Guid }, { "F_Cost", 12m } }));
            // A lowercase server code still finds the row stored as "071,A".
            Hashtable ht = new Hashtable { { "GameServerCode", "071,a" }, { "WebSiteMark", new[] { "rep1" } } };
            Assert.Equal(12m, Report.GetCostCheck(ht, Operator()).Rows[0]["F_Cost"]);
            Assert.True(Report.DelCostCheck(cost.F_Guid));
        }

        [Fact]
        public void SaleAnalysesGroupByPeriodAndBuyer()
        {
            GoldSaleOrderAnalyes days = new GoldSaleOrderAnalyes { TimeBegin = Day.Date, TimeEnd = Day.Date.AddDays(1), TimeType = 1 };
            DataRow row = Report.GetGoldSaleAnalyes(days).Rows[0];
            Assert.Equal(80m, row["SalePrice"]);
            // Sales of 80 minus the out cost of 30 gives 50.
            Assert.Equal(50m, row["Profit"]);
            // Both orders come from different email addresses in range, which gives the counts 2
            // and 0 and the amounts 80 and 0 that are expected.
            Assert.Equal(new object[] { 2, 0, 80m, 0m }, Report.Value.GetTheOldAndNewClientAnalyse(Day.Date, Day.Date.AddDays(1), "071", new[] { "rep1", "coffee" }));
            Assert.Null(Report.PLSaleOrderReportAnalyse(days));
            Assert.Null(Report.AccountSaleOrderReportAnalyse(new GoldSaleOrderAnalyes { TimeBegin = Day, TimeEnd = Day }));
        }

        [Fact]
        public void TheOtherReportsSumTheSameRows()
        {
            SysUser op = Operator();
            Dictionary<string, object> range = Range();
            Assert.Equal(2000m, Report.GetJXCState(new Dictionary<string, object> { { "GameCode", new[] { "071" } }, { "StartTime", Day.Date }, { "EndTime", Day.Date.AddDays(1) } }, op)["Stock"].Rows[0]["StockValue"]);
            Assert.Equal(800m, Report.GetStorageState(new Dictionary<string, object>(), op).Select("GameServerCode = '071,A'")[0]["StorageValue"]);
            Assert.Equal(2, Report.GetSaleOrderHandleAnalyse(new Hashtable { { "GameServerCode", "071,a" } }, op).Rows[0]["SaleCount"]);
            Assert.Equal(2000m, Report.GetStockValuePriceAnalyse(new Dictionary<string, object> { { "GameCode", "071" } }, op).Rows[0]["StockTotalValue"]);
            Assert.Equal("supplier", Report.GetStockUserAnalyse(new Dictionary<string, object> { { "GameServerCode", "071,A" } }, op).Rows[0]["WebUserName"]);
            Assert.Equal(0.02m, Report.GetStockGoldSumAndPriceAnalyse(new Hashtable { { "GameCode", new[] { "071" } } }, op).Rows[0]["StockPriceAvg"]);
            Assert.Equal(50m, Report.GetReportSaleSumAndPrice(new Hashtable { { "GameServerCode", "071,a" }, { "WebSiteMark", "rep1" } }, op).Rows[0]["SaleTotalPrice"]);
            // Only R1 is on rep1, so the day's sale count is 1.
            Assert.Equal(1, Report.GetSiteUserDayList("rep1", null).Rows[0]["SaleCount"]);
            Assert.Equal(100m, Report.GetUserStorageReportAnalyze(new Dictionary<string, object> { { "GameCode", "071" } }, op).Rows[0]["StorageInValue"]);
            Assert.Equal("in01", Report.GetUserStorageServerUpdata(new Dictionary<string, object> { { "GameCode", "071" } }, op).Rows[0]["CreateUsername"]);
            Assert.Equal(1, Report.GetUserStorageDetails(new Dictionary<string, object> { { "UserName", "in01" } }, op).Rows.Count);
            Assert.Equal(1, Report.GetUserStorageRegistration(range, op).Rows.Count);
            Assert.Equal(1000m, Report.GetSupplierDayProductOut(range, op).Rows[0]["OutValue"]);
            // The storage-in cost is 100 × 2.5 = 250; the trade part is left out.
            Assert.Equal(250m, Report.GetGoldEarnDayPeport(new Hashtable(range)).Rows[0]["StorageInCost"]);
            Assert.Equal("P1", Assert.Single(Report.StockManualOrderQuery(new Dictionary<string, object>(range) { { "WebSiteMark", "rep1" } })).Code);
            Assert.Equal(0, Report.GetStorageChannelTradeInfo(range, op)["TradeCount"]);
            Assert.Empty(Report.GetGoldDemandReport(new Dictionary<string, object> { { "GameServerCode", "071,a" } }).Rows);
            Assert.Equal(2, Report.GetDBData(new Dictionary<string, object> { { "GameServerCode", new[] { "071" } } }).Rows.Count);
            Assert.Equal(1, Report.GetWebOrderReport(new SaleWebOrderReportArgs { WebSiteMark = "rep1", TimeStart = Day.Date, TimeEnd = Day.Date.AddDays(1) }).OrderCount);
            Assert.Equal(1, Report.GetB2BStorageOutDetail(new StorageOutQuery { SaleOrderCode = "R1" }, op).Rows.Count);
            Assert.Equal(1, Report.GetStorageOutInfoForMFWOW(new StorageOutQuery { WebSiteMark = "rep1" }, op).Rows.Count);
            Assert.Empty(Report.GetGoldProductSaleReport(new Hashtable(), op).Rows);
            // This range ends at 10:00 on Day.
            Assert.Empty(Report.PLOrderNumStat(new Dictionary<string, DateTime> { { "TimeBegin", Day.Date }, { "TimeEnd", Day } }));
            Assert.Empty(Report.GetPLSaleGameWebSiteState(range, op)["WebSiteMark"].Rows);
            Assert.Empty(Report.GetPLSaleClientReport(range, op)["Client"].Rows);
            Assert.Equal(0, Report.GetSiteUserStat(new Hashtable { { "WebSite", "rep1" } }, op).Rows.Count);
            Assert.Equal(0, Report.GetWebUserCount("rep1"));
            Assert.Equal(0, Report.CRMSalesDataAnalysis(new Hashtable { { "StartTime", Day.Date }, { "EndTime", Day }, { "CRMGuidList", new List<Guid> { Guid.NewGuid() } } }).Rows.Count);
            Assert.Equal(0, Report.ItemSaleOrderReportAnalyse(new GoldSaleOrderAnalyes { TimeBegin = Day.Date, TimeEnd = Day }).Rows.Count);
            Assert.Empty(Report.GetSitePromotionList("rep1").BonusServers);
            // The account part is not tied to a site, yet it still appears when the query is
            // narrowed to rep1.
            Assert.Equal(800m, Report.GetStorageState(new Dictionary<string, object> { { "CurrentSite", "rep1" } }, op).Select("GameServerCode = '071,A'")[0]["StorageValue"]);
            Assert.Equal(50m, Report.GetSaleGameWebSiteState(new Dictionary<string, object> { { "SiteManage", "rep1" } }, op).Rows[0]["SaleTotalPrice"]);
            Assert.True(Report.StorageMutilyUpdate(new Dictionary<string, object> { { "Guid", new List<Guid> { part } }, { "Comments", "checked" } }, op));
            // Read straight from the table to show that StorageMutilyUpdate wrote Comments to the
            // seeded part.
            Assert.Equal("checked", Db.Scalar(db.File, "SELECT Comments FROM GameAccountPartInfo WHERE Guid = @p0", part));
        }

        [Fact]
        public void PricesChangeAndGameUsersAreFoundByTheGame()
        {
            Guid price = Guid.NewGuid();
            Db.Exec(db.File, "INSERT INTO SalePrice (Guid, SaleProductPrice) VALUES (@p0, 1)", price);
            Assert.True(Report.UpdateSalePrice(new Dictionary<string, decimal> { { price.ToString(), 1.25m } }));
            // A Guid with no price row gives false rather than true.
            Assert.False(Report.UpdateSalePrice(new Dictionary<string, decimal> { { Guid.NewGuid().ToString(), 1m } }));

            Guid game = Guid.NewGuid();
            BLL.Sys.Game.GameAdd(new GameInfo { Guid = game, Code = "072" }, null);
            Db.Exec(db.File, "INSERT INTO UserWebGameServer (Guid, GuidUser, UserName, GameServerCode) VALUES (@p0, @p1, 'keeper', '072,A')", Guid.NewGuid(), Guid.NewGuid());
            Assert.Equal(game, Report.GetGameGuid("072"));
            // The test expects the user name to come back in GameLevelName.
            Assert.Equal("keeper", Assert.Single(Report.GetUserList(game)).GameLevelName);
        }
    }
}
