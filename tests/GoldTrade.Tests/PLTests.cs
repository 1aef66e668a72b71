/*
 * Covers PL orders and their studio (client) orders from creation through payment check,
 * assignment, begin, completion, recovery and problem flags. It also checks search and password
 * masking, level, package and series pricing, coupons, the budget day report, and per-user
 * workroom prices. NewOrder adds a two-product order and then edits it into the wanted status.
 * Assign gives every product of an order to one studio, and the flow and recovery tests start from
 * that state. Users are built per call, and the module list decides what they may see.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arguments;
using BLL.PL;
using Entity;
using Example;
using Model;
using Xunit;
using Status = Arguments.Named.PLOrderStatus;
using ClientStatus = Arguments.Named.PLClientOrderStatus;

namespace GoldTrade.Tests
{
    [Collection("GoldTrade")]
    public class PLTests
    {
        private readonly GoldTradeDb db;

        public PLTests(GoldTradeDb db)
        {
            this.db = db;
        }

        /// <summary>
        /// The modules go into ModuleList. Module "999001" is the one that lets GetOrder return the
        /// account password.
        /// </summary>
        private static SysUser User(params string[] modules)
        {
            return new SysUser(new UserSystemInfo { Username = "kefu01", UserCode = "K01" }) { ModuleList = modules.ToList() };
        }

        /// <summary>A site order with two products, in the given status.</summary>
        private static PLOrder NewOrder(string site, Status status)
        {
            // The two product prices, 70 and 50, add up to the TotalPrice of 120.
            PLOrder order = new PLOrder
            {
                Guid = Guid.NewGuid(), Code = "PL" + Guid.NewGuid().ToString("N").Substring(0, 8), Email = site + "@mail.test", WebSiteMark = site,
                GameServerCode = "G1", AccountUserCode = "acc", AccountPassword = "pwd", CharacterName = "hero", TotalPrice = 120,
                Product = new List<PLOrderProduct> {
                    new PLOrderProduct { Guid = Guid.NewGuid(), ItemName = "1 to 10", ItemPrice = 70 },
                    new PLOrderProduct { Guid = Guid.NewGuid(), ItemName = "10 to 20", ItemPrice = 50 } }
            };
            Assert.True(Order.Add(ref order, null));
            // Add leaves an order Created. Any other status is set afterwards through Edit.
            if (status != Status.Created)
                Assert.True(Order.Edit(new PLOrderInfo { Guid = order.Guid, Status = (int)status, CharacterLevel = -1 }, User()));
            return order;
        }

        private static PLOrderClient Assign(PLOrder order, Guid studio)
        {
            // GuidProducts lists every product Guid joined by commas, so the whole order goes to
            // the studio. ClientPrice 300 and OtherPrice 50 are the starting prices.
            PLOrderClient client = new PLOrderClient { Guid = Guid.NewGuid(), GuidOrder = order.Guid, GuidClient = studio, ClientUserName = "studio",
                ClientPrice = 300, OtherPrice = 50, GuidProducts = string.Join(",", order.Product.Select(p => p.Guid.ToString())) };
            Assert.True(Order.SetAssign(client, User()));
            return client;
        }

        [Fact]
        public void AddedOrderReadsBackWithProductsAndLoginsOnlyForItsModules()
        {
            PLOrder order = NewOrder("pl-add", Status.Created);

            PLOrder plain = Order.GetOrder(order.Guid, User());
            Assert.Equal((int)Status.Created, plain.Status);
            Assert.Equal(2, plain.Product.Count);
            // A user without the module gets an empty string for the password, not null.
            Assert.Equal(string.Empty, plain.AccountPassword);
            Assert.Equal("pwd", Order.GetOrder(order.Guid, User("999001")).AccountPassword);
            // Creation leaves a single log entry with a fixed text.
            Assert.Equal("站点订单", Order.GetLogList(order.Guid, null).Single().LogContent);
            // An unknown Guid gives null.
            Assert.Null(Order.GetOrder(Guid.NewGuid(), User()));
        }

        [Fact]
        public void PaymentCheckMovesOnlyANewOrder()
        {
            PLOrder order = NewOrder("pl-check", Status.PayNeedCheck);
            Assert.Contains(Order.GetNewList(User()), o => o.Guid == order.Guid);

            // Checking moves a PayNeedCheck order to PayChecked. Checking the same order again
            // fails.
            Assert.True(Order.SetCheck(new PLOrderHandleArgs { OrderGuid = order.Guid }, User()));
            Assert.Equal((int)Status.PayChecked, Order.GetOrderInfo(order.Guid, User()).Status);
            Assert.False(Order.SetCheck(new PLOrderHandleArgs { OrderGuid = order.Guid }, User()));
        }

        [Fact]
        public void LoggedInUserSeesItsServersAndSitesWhateverTheirCase()
        {
            SysTests.AddUser("plcase", "pw", 1, "G1,EU-Kazzak");
            PLOrder order = NewOrder("Siteplcase", Status.PayNeedCheck);
            // The user made here is returned by a real login and is expected to see the order,
            // although the order's site is mixed case.
            Assert.Contains(Order.GetNewList(BLL.Sys.User.GetUser("plcase", "pw")), o => o.Guid == order.Guid);
        }

        [Fact]
        public void AssignedOrderRunsThroughItsStudioToFinished()
        {
            PLOrder order = NewOrder("pl-flow", Status.PayNeedCheck);
            Guid studio = Guid.NewGuid();
            PLOrderClient client = Assign(order, studio);
            Assert.Equal((int)Status.Assigned, Order.GetOrderInfo(order.Guid, User()).Status);
            Assert.All(Order.GetOrder(order.Guid, User()).Product, p => Assert.True(p.Assigned));
            // The viewer's server list has "g1" where the order has "G1", and the studio order is
            // still listed.
            Assert.Contains(Order.GetSendOrderList(new SysUser(new UserSystemInfo()) { WebSiteMarkList = new[] { "pl-flow" }, GameAndServerList = new[] { "g1" } }),
                v => v.ClientOrderGuid == client.Guid);
            // The update finds the studio order by its own Guid inside OtherData and sets
            // PaymentPrice to 250.
            Assert.True(Order.UpdateClientPrice(new PLOrderHandleArgs { OrderGuid = order.Guid, OtherData = new List<PLOrderClient> { new PLOrderClient { Guid = client.Guid, PaymentPrice = 250 } } }, User()));
            Assert.Equal(250m, Order.GetClientOrderInfo(client.Guid).PaymentPrice);

            PLOrderHandleArgs args = new PLOrderHandleArgs { OrderGuid = order.Guid, ClientOrderGuid = client.Guid, ClientGuid = Guid.NewGuid(), Remark = "A" };
            // Begin fails for a ClientGuid other than the assigned studio. It succeeds for the
            // right studio once, and a second begin fails.
            Assert.False(Order.ClientBegin(args, null));
            args.ClientGuid = studio;
            Assert.True(Order.ClientBegin(args, null));
            Assert.False(Order.ClientBegin(args, null));
            Assert.True(Order.ClientComplete(args, null));
            Assert.Equal((int)ClientStatus.Completed, Order.GetClientOrderInfo(client.Guid).Status);

            // Completing without payment data fails. With payvalue 280 the studio order becomes
            // Success and its PaymentPrice changes from 250 to 280. The order itself becomes
            // Finished.
            Assert.False(Order.SetComplete(args, User()));
            args.OtherData = new Dictionary<string, decimal> { { "payvalue", 280 }, { "type", 0 } };
            Assert.True(Order.SetComplete(args, User()));
            PLOrderClient done = Order.GetClientOrderInfo(client.Guid);
            Assert.Equal((int)ClientStatus.Success, done.Status);
            Assert.Equal(280m, done.PaymentPrice);
            Assert.Equal((int)Status.Finished, Order.GetOrderInfo(order.Guid, User()).Status);
        }

        [Fact]
        public void RecoveringTheLastStudioOrderReopensTheOrder()
        {
            PLOrder order = NewOrder("pl-recover", Status.PayNeedCheck);
            PLOrderClient client = Assign(order, Guid.NewGuid());

            // Recovering the only studio order cancels it, returns the order to PayNeedCheck and
            // frees every product. Recovering it again fails.
            Assert.True(Order.SetRecover(new PLOrderHandleArgs { OrderGuid = order.Guid, ClientOrderGuid = client.Guid }, User()));
            Assert.Equal((int)ClientStatus.Cancelled, Order.GetClientOrderInfo(client.Guid).Status);
            Assert.Equal((int)Status.PayNeedCheck, Order.GetOrderInfo(order.Guid, User()).Status);
            Assert.All(Order.GetOrder(order.Guid, User()).Product, p => Assert.False(p.Assigned));
            Assert.False(Order.SetRecover(new PLOrderHandleArgs { OrderGuid = order.Guid, ClientOrderGuid = client.Guid }, User()));
        }

        [Fact]
        public void ProblemOrderAddsItsFlagBits()
        {
            PLOrder order = NewOrder("pl-problem", Status.PayNeedCheck);
            Named.PLProblemsOrderFlag[] flags = { Named.PLProblemsOrderFlag.Flag1, Named.PLProblemsOrderFlag.Flag3, Named.PLProblemsOrderFlag.Flag6 };

            // Setting the three flags makes the order ProblemCreated with 0x25 as its combined
            // OrderFlag, and it then shows in the problem list.
            Assert.True(Order.SetProblem(new PLOrderHandleArgs { OrderGuid = order.Guid, OrderFlags = flags }, User()));
            PLOrderInfo info = Order.GetOrderInfo(order.Guid, User());
            Assert.Equal(0x25, info.OrderFlag);
            Assert.Equal((int)Status.ProblemCreated, info.Status);
            Assert.Contains(Order.GetProblemList(User()), o => o.Guid == order.Guid);
        }

        [Fact]
        public void SearchNeedsAnEmailOrCodeAndMasksLogins()
        {
            PLOrder order = NewOrder("pl-search", Status.Created);

            // A query with neither an e-mail nor a code returns null.
            Assert.Null(Order.SearchPLOrder(new PLOrderQuery()));
            Assert.Equal(2, Order.SearchPLOrder(new PLOrderQuery { Email = order.Email }).Single().Product.Count);
            Dictionary<string, object> page = Order.SearchPLOrderInfoList(new PLOrderQuery { OrderCode = order.Code, PageIndex = 1, PageSize = 10 }, User());
            Assert.Equal(1, page["PageSum"]);
            // The paged search masks AccountPassword in its DataTable as an empty string.
            Assert.Equal(string.Empty, ((System.Data.DataTable)page["ResultData"]).Rows[0]["AccountPassword"]);
        }

        [Fact]
        public void LevelPriceComesFromTheRangesOrFromTheLevelConfig()
        {
            // Three level ranges cover levels 1 to 30, which GetDescribe reports as StartLevel 1
            // and EndLevel 30.
            Product.Level.Set("pl-price", "G1", Guid.Empty, new List<PLGameLevel> {
                new PLGameLevel { LevelBegin = 1, LevelEnd = 10, LevelLPrice = 10, LevelTime = 20 },
                new PLGameLevel { LevelBegin = 10, LevelEnd = 20, LevelLPrice = 20, LevelTime = 30 },
                new PLGameLevel { LevelBegin = 20, LevelEnd = 30, LevelLPrice = 50, LevelTime = 10 } }, User());
            Assert.True(Product.Level.PLGameConfigAdd(new PLGameConfig { Guid = Guid.NewGuid(), WebSiteMark = "pl-price", GameCode = "G1", LoseHour = 10, LevelPrice = 30 }));

            PLOrderProductInfo price = Product.Level.GetPrice("pl-price", "G1", Guid.Empty, 5, 15);
            Assert.Equal("5 to 15", price.ItemName);
            // For levels 5 to 15 the expected 150 equals five levels at the first range's 10 plus
            // five at the second's 20.
            Assert.Equal(150m, price.ItemPrice);
            Assert.Equal(3m, price.ItemTime);
            PLLevelDescribe describe = Product.Level.GetDescribe("pl-price", "G1");
            Assert.Equal(new object[] { false, 1, 30 }, new object[] { describe.CharClass, describe.StartLevel, describe.EndLevel });

            Assert.True(Product.Level.PLLevelConfigAdd(new PLLevelConfig { Guid = Guid.NewGuid(), WebSiteMark = "pl-price", GameCode = "G1", LevelPrice = 10, LoseHour = 2, PriceRate = 0.5m }));
            // With a level config added, the same range is expected to cost 275. A site with no
            // configuration gives null.
            Assert.Equal(275m, Product.Level.GetPrice("pl-price", "G1", Guid.Empty, 5, 15).ItemPrice);
            Assert.Null(Product.Level.GetPrice("pl-none", "G1", Guid.Empty, 5, 15));
        }

        [Fact]
        public void PackagePriceAndTimeAreTheSumsOfItsItems()
        {
            Model.PLPackage package = new Model.PLPackage { Guid = Guid.NewGuid(), WebSiteMark = "pl-pack", GameCode = "G1", PackageName = "starter", PackagePrice = 999 };
            Assert.True(Product.Package.Add(package, User()));
            Assert.True(Product.Package.ItemAdd(new PLPackageItem { Guid = Guid.NewGuid(), GuidPackage = package.Guid, ItemName = "a", ItemPrice = 10, PackageTimeLimit = 1.5f }, User()));
            Assert.True(Product.Package.ItemAdd(new PLPackageItem { Guid = Guid.NewGuid(), GuidPackage = package.Guid, ItemName = "b", ItemPrice = 5, PackageTimeLimit = 2f }, User()));

            Entity.PLPackage listed = Product.Package.GetPackageList("pl-pack", "G1").Single();
            // The listed package reports the sums of its items, 10 + 5 = 15 and 1.5 + 2 = 3.5,
            // while GetPackage keeps the stored 999.
            Assert.Equal(15m, listed.PackagePrice);
            Assert.Equal(3.5f, listed.PackageTimeLimit);
            Assert.Equal(999m, Product.Package.GetPackage(package.Guid).PackagePrice);
            // Items come back grouped under their package Guid.
            Assert.Equal(2, Product.Package.GetItemList(new List<object> { package.Guid })[package.Guid].Count);
        }

        [Fact]
        public void SeriesHoldProjectsNamesPricesAndConfigs()
        {
            PLItemSeries series = new PLItemSeries { Guid = Guid.NewGuid(), WebSiteMark = "pl-series", GameCode = "G1", SeriesName = "raids", SeriesType = 2, SeriesStatus = 1 };
            PLItemType project = new PLItemType { Guid = Guid.NewGuid(), GuidSeries = series.Guid, ItemTypeName = "molten core", ItemTypePrice = 40 };
            PLItemName name = new PLItemName { Guid = Guid.NewGuid(), GuidType = project.Guid, ItemName = "normal" };
            // The && chain stops at the first failure, so a failed series add skips the project
            // and name adds.
            Assert.True(Product.Series.Add(series, User()) && Product.Series.ProjectAdd(project, User()) && Product.Series.ProjectNameAdd(name));
            Assert.True(Product.Series.ProjectPriceSet(new List<PLItemPriceInfo> { new PLItemPriceInfo { ItemBegin = 1, ItemEnd = 5, ItemPrice = 12 } }, name.Guid));

            Assert.Equal("molten core", Product.Series.GetList("pl-series", "G1").Single().Projects.Single().ItemTypeName);
            Assert.Equal(12m, Product.Series.ProjectPriceListGet(project.Guid).Single().ItemPrice);
            Assert.Equal("normal", Product.Series.GetProject(project.Guid).Names.Single().ItemName);

            PLSeriesArgs args = new PLSeriesArgs { WebSiteMark = "pl-series", GameCode = "G1" };
            // The new configuration goes in under "newlist", and the site and game to replace
            // under "oldelist". The result is read back keyed by series name, and by item type and
            // series type.
            Assert.True(Product.Series.PLItemConfigSet(new Dictionary<string, object> {
                { "newlist", new List<PLItemConfig> { new PLItemConfig { GuidItem = project.Guid, ItemType = 1, ItemIndex = 1 } } }, { "oldelist", args } }));
            Assert.Equal(project.Guid, Product.Series.GetConfigEntity(args)["raids"].Single().Guid);
            Assert.Equal(series.Guid, Product.Series.PLSiteTypeSeriesList(args)[(PLItemTypes)1][(Named.PLSeriesType)2].Single().Guid);
        }

        [Fact]
        public void CouponIsFoundByPatternAndUsedByTheOrder()
        {
            PLCouponInfo coupon = new PLCouponInfo { Guid = Guid.NewGuid(), CouponCode = "PLAB12", CouponType = 1, WebSiteMark = "pl-coupon", CouponPercent = 0.1m, CreateTime = DateTime.Now };
            Assert.False(PLCoupon.AddCoupon(new PLCouponInfo()));
            Assert.True(PLCoupon.AddCoupon(coupon));
            // The search trims the code and matches a fragment, so " AB1 " finds "PLAB12".
            Assert.Equal(coupon.Guid, PLCoupon.Search(new PLCouponQuery { CouponCode = " AB1 " }).Single().Guid);
            Assert.Null(PLCoupon.Search(new PLCouponQuery { CouponCode = "none" }));
            Assert.Equal(coupon.Guid, PLCoupon.GetCouponInfo(new PLCouponQuery { CouponCode = "PLAB12", Websitemark = "pl-coupon" }).Guid);

            PLOrder order = new PLOrder { Guid = Guid.NewGuid(), WebSiteMark = "pl-coupon", Product = new List<PLOrderProduct>(),
                Promotion = new PLOrderPromotion { CouponGuid = coupon.Guid, CouponType = 1 } };
            // Adding an order with this coupon marks the coupon as used and stores the coupon
            // against the order.
            Assert.True(Order.AddOrder(ref order, User()));
            Assert.Equal(1, PLCoupon.GetCoupon(coupon.Guid).IsUsed);
            Assert.Equal(coupon.Guid, Order.GetPLOrderCoupon(order.Guid).CouponGuid);
        }

        [Fact]
        public void BudgetReportSetsPaymentsAgainstStudioCostsAndRecords()
        {
            // The times are UTC plus eight hours, and the budget window spans a day on either side
            // of that.
            DateTime now = DateTime.UtcNow.AddHours(8);
            // A budget with no values is refused.
            Assert.False(PLBudget.AddPLBudget(new PLBudgetInfo()));
            Assert.True(PLBudget.AddPLBudget(new PLBudgetInfo { Guid = Guid.NewGuid(), InCome = 700, StartTime = now.AddDays(-1), EndTime = now.AddDays(1) }));
            Assert.Single(PLBudget.SearchBudgetList(new GoldBudgetQuery { StartTime = now, EndTime = now }));

            PLOrder order = NewOrder("pl-budget", Status.PayNeedCheck);
            Assign(order, Guid.NewGuid());
            // The payment row gives the order a real amount of 100, which the day report reads
            // alongside the record data below.
            Db.Exec(db.File, "INSERT INTO PaymentPaypal (Guid, GuidOrder, RealAmount) VALUES (@p0, @p1, 100)", Guid.NewGuid(), order.Guid);
            Assert.True(Order.InsertPLRecordData(new PLRecordData { Guid = Guid.NewGuid(), GameCode = "G1", WebSiteMark = "pl-budget", EffectTime = now,
                PLCost = 100, REFUNDCost = 5, REFUNDPrice = 20, CBPrice = 3, ADRate = 30, Regulate = 10 }, User()));

            PLBudgetQuery query = new PLBudgetQuery { StartTime = now.AddHours(-1), EndTime = now.AddHours(1), USDRate = 6.5m, OrderStatus = (int)Status.Assigned,
                GameList = new List<Game> { new Game { Code = "G1" } },
                TypeEntity = new List<BudgetEntity> { new BudgetEntity { WebSiteType = "A", WebSiteList = new List<string> { "pl-budget" } } } };
            PLBudgetResult result = PLBudget.SearchPLBudgetDayPeport(query);
            Assert.Equal(700m, result.Budget.InCome);
            Assert.Equal(new[] { 650m, 350m, 30m, 192m }, new[] { result.Realize.InCome, result.Realize.Accrual, result.Realize.AdRate, result.Realize.Proffer });
            // With the game list emptied the report returns null.
            query.GameList.Clear();
            Assert.Null(PLBudget.SearchPLBudgetDayPeport(query));
        }

        [Fact]
        public void WorkRoomPriceIsOnePerPayUserAndGame()
        {
            B2BPriceSet price = new B2BPriceSet { UserGuid = Guid.NewGuid(), GameServerCode = "G1", PriceConfig = 3 };
            Assert.True(Order.AddWorkRoomPriceInfo(price));
            // A second price for the same user and server is refused. SetWorkRoomPriceInfo then
            // changes the existing price, matched by user and server, from 3 to 4.
            Assert.False(Order.AddWorkRoomPriceInfo(price));
            Assert.True(Order.SetWorkRoomPriceInfo(new List<B2BPriceSet> { new B2BPriceSet { UserGuid = price.UserGuid, GameServerCode = "G1", PriceConfig = 4 } }));
            Assert.Equal(4m, Db.Scalar(db.File, "SELECT PriceConfig FROM B2BPriceSet WHERE UserGuid = @p0", price.UserGuid));
            Assert.True(Order.DelWorkRoomPriceInfo(price.Guid));
        }
    }
}
