/*
 * Integration tests for the gold trade stock layer. They call the business classes Order, Product,
 * Config, Channel, CDK, StorageIn, StorageOut, Account, Check, StorageHandle and Bookin directly,
 * and read tables back through raw SQL on the shared database file. The private helpers seed each
 * test's data: Code makes unique server codes, Part creates a storage character with a starting
 * stock, Price opens a site's price and balance row, NewOrder adds a stock order and SaleOrder
 * inserts a sale order. All tests share one database through the GoldTrade collection and nothing
 * is deleted afterwards, so each test works on fresh random codes and filters every count by them.
 * Many tests walk an order through several status calls and check balances after each step against
 * small hand-computed numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Arguments;
using BLL.Gold.Stock;
using BLL.Gold.Storage;
using Entity;
using Example;
using Model;
using Xunit;
using Account = BLL.Gold.Storage.Account;
using Status = Arguments.Named.StockOrderStatus;

namespace GoldTrade.Tests
{
    /// <summary>
    /// Stock orders, stock products, channels, CDKs, storage, peer sites and the price mission.
    /// Every test works on its own game server codes ("game code" = first three letters).
    /// </summary>
    [Collection("GoldTrade")]
    public class StockTests
    {
        /// <summary>
        /// Site mark used by Price, Part's site link, NewOrder and most queries. Orders, prices and
        /// links must all carry the same mark for the lookups to meet.
        /// </summary>
        private const string Site = "15995";
        /// <summary>
        /// Acting user passed to nearly every business call. Its Username is what the tests expect
        /// back as lock, disable and check user. Its single module entry makes the difference in
        /// SecondStorageIsListedOnlyForItsModule: a user with an empty module list sees only the
        /// form-1 character.
        /// </summary>
        private static readonly SysUser User = new SysUser(new UserSystemInfo { Username = "cangku01", UserCode = "C01" }) { ModuleList = new List<string> { "999073" } };
        /// <summary>
        /// Fixture injected by the collection. Only its File is used, as the connection target for
        /// the raw SQL helpers.
        /// </summary>
        private readonly GoldTradeDb db;

        public StockTests(GoldTradeDb db)
        {
            this.db = db;
        }

        /// <summary>
        /// Builds a code from a prefix and six hex characters of a new Guid. With no prefix it uses
        /// "W" plus two more random hex characters, so a server such as "W3f" + "a19c0e" gets its
        /// own three-letter game code too. With a given prefix such as "ST" or "S" the result is
        /// that prefix plus six hex characters. Part relies on the first three characters being the
        /// game code.
        /// </summary>
        private static string Code(string game = null)
        {
            return (game ?? "W" + Guid.NewGuid().ToString("N").Substring(0, 2)) + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        /// <summary>A storage character on the server, linked to the site, holding stock at avg 0.5.</summary>
        private Guid Part(string server, string name, decimal stock = 0, int form = 1)
        {
            // The account's GameCode is cut from the first three characters of the server code, so
            // servers made by Code(game) with a three-letter game share one game.
            GameAccountInfo account = new GameAccountInfo { Guid = Guid.NewGuid(), AccountName = name + "-acc", GameCode = server.Substring(0, 3), AccountStatus = 1, Type = 1 };
            Assert.True(Account.AccountAdd(ref account, User));
            Guid part = Guid.NewGuid();
            // The raw insert seeds StorageValue and FormType for the part Guid. AccountPartAdd is
            // then called with the same Guid to supply the name, status, B2B flag, 0.5 average
            // price and the link to Site. Later tests read the stock seeded here, such as 100 in
            // the averaging tests.
            Db.Exec(db.File, "INSERT INTO GameAccountPartInfo (Guid, GuidGameAccount, GameServerCode, FormType, StorageValue) VALUES (@p0, @p1, @p2, @p3, @p4)", part, account.Guid, server, form, stock);
            Assert.True(Account.AccountPartAdd(new Dictionary<string, object> {
                { "partinfo", new GameAccountPartInfo { Guid = part, GuidGameAccount = account.Guid, CharacterName = name, GameServerCode = server, PartStatus = 1, IsB2B = 1, FormType = form, StoragePriceAvg = 0.5m } },
                { "usingwebsite", new List<string> { Site } } }, User));
            return part;
        }

        /// <summary>
        /// Opens a site price row at unit price 0.5 with StockValue and SetStockValue both equal to
        /// value. SetStockValue is the balance that orders draw down. Status 0 is the open state;
        /// SiteOrdersNeedAnOpenPrice passes -1 to get a closed one.
        /// </summary>
        private void Price(string server, decimal value, int status = 0)
        {
            Db.Exec(db.File, "INSERT INTO StockValuePrice (Guid, WebSiteMark, GameServerCode, StockPrice, StockValue, SetStockValue, StockStatus, StockType) VALUES (@p0, @p1, @p2, 0.5, @p3, @p3, @p4, 0)",
                Guid.NewGuid(), Site, server, value, status);
        }

        /// <summary>
        /// Every scalar, including COUNT(*) and status columns, comes back as decimal, which is why
        /// the assertions compare with 1m or cast to int.
        /// </summary>
        private decimal Scalar(string sql, params object[] values)
        {
            return Convert.ToDecimal(Db.Scalar(db.File, sql, values));
        }

        /// <summary>
        /// The total price is half the value, matching the 0.5 unit price that Price and Part seed.
        /// Add fills GuidGameAccountPart through the ref parameter, which the first test checks.
        /// </summary>
        private StockOrderInfo NewOrder(string server, decimal value = 1000, string webuser = null)
        {
            StockOrderInfo order = new StockOrderInfo { Guid = Guid.NewGuid(), Code = Code("ST"), WebSiteMark = Site, GameServerCode = server, StockTotalValue = value, StockTotalPrice = value / 2, WebUserName = webuser };
            Assert.True(Order.Add(ref order, User));
            return order;
        }

        /// <summary>
        /// Inserts a sale order straight into the table with price and origin price equal to the
        /// value, nothing given out yet and the creation time set to now. The lock code is set only
        /// when a lock user name is passed, and then it is User's code.
        /// HandleRecordsFollowTheSaleOrderLock depends on that.
        /// </summary>
        private Guid SaleOrder(string server, int status, decimal total = 500, string lockuser = null)
        {
            Guid sale = Guid.NewGuid();
            Db.Exec(db.File, "INSERT INTO SaleOrderInfo (Guid, Code, WebSiteMark, GameServerCode, SaleTotalValue, SaleTotalPrice, OriginTotalPrice, GivenValue, ResendStatus, Status, LockUserName, LockUserCode, CreateTime)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p4, @p4, 0, 0, @p5, @p6, @p7, @p8)", sale, Code("SA"), Site, server, total, status, lockuser, lockuser == null ? null : User.UserCode, DateTime.Now);
            return sale;
        }

        // ---- stock orders ----

        [Fact]
        public void OrderAddPicksTheReceivingCharacterLowersTheBalanceAndLogs()
        {
            // A fresh server has no other characters, so the only character created here is the
            // one the order must pick.
            string server = Code();
            Guid part = Part(server, "Keeper");
            Price(server, 5000);
            StockOrderInfo order = NewOrder(server);

            Assert.Equal(part, order.GuidGameAccountPart);
            Assert.Equal("Keeper", Order.GetInfo(order.Guid).GameAccountNickname);
            // Adding the 1000 order lowers the 5000 balance that Price seeded to 4000.
            Assert.Equal(4000m, Scalar("SELECT SetStockValue FROM StockValuePrice WHERE GameServerCode = @p0", server));
            // Off the form, the order is not logged.
            Assert.Empty(Order.GetLogList(order.Guid));
            // The automatic work-room pick for the server returns the same character as its first
            // row.
            Assert.Equal("Keeper", StorageIn.WorkRoomAutoGet(new Hashtable { { "GameServerCode", server } }).Rows[0]["CharacterName"]);
        }

        [Fact]
        public void OrderIsOfferedBookedInAndPaid()
        {
            string server = Code();
            // The starting stock of 100 at average 0.5 feeds the weighted average checked below.
            Guid part = Part(server, "Keeper", 100);
            Price(server, 5000);
            StockOrderInfo order = NewOrder(server);

            // The order must be offered before InStorage accepts it;
            // InStorageRefusesOrdersNotReadyOrAlreadyBookedIn shows the refusals around this step.
            Assert.True(Order.OfferSendSet(order.Guid));
            Assert.True(Order.InStorage(new StorageInInfo { Guid = Guid.NewGuid(), GuidOrder = order.Guid, TradeValue = 1000, TradePrice = 600, FormType = 1 }, User));
            Assert.Equal(1000m, StorageIn.GetList(new StorageInQuery { StockOrderGuid = order.Guid }, User).Single().TradeValue);
            GameAccountPartInfo stored = Account.GetAccountPartInfo(part, User);
            // Booking 1000 into a character holding 100 leaves 1100 stored.
            Assert.Equal(1100m, stored.StorageValue);
            // The new average weights the old and new cost by quantity: (100 × 0.5 + 600) / 1100 =
            // 650 / 1100 ≈ 0.5909. Both sides are rounded to four places before comparing.
            Assert.Equal(Math.Round((100 * 0.5m + 600) / 1100, 4), Math.Round(stored.StoragePriceAvg, 4));

            // The same single-item list drives both the payment step and the payment check step.
            List<GoldStockOrderHandleArgs> args = new List<GoldStockOrderHandleArgs> { new GoldStockOrderHandleArgs { OrderGuid = order.Guid } };
            Assert.True(Order.PaymentSet(args, User));
            IList<ViewStockOrderInfo> payments = Order.GetPaymentList(new GoldStockOrderQuery { GameServers = new[] { server }, Status = (int)Status.Payment }, User);
            Assert.Equal(order.Guid, payments.Single().Guid);
            // Marking the order paid must stamp a pay time, so it can no longer be the default
            // DateTime.MinValue.
            Assert.NotEqual(DateTime.MinValue, payments[0].PayTime);
            Assert.True(Order.PaymentCheckSet(args, User));
            Assert.Equal((int)Status.PaymentCheck, Order.GetInfo(order.Guid).Status);
            // A paid order can no longer be made a problem.
            Assert.False(Order.SetProblem(new GoldStockOrderHandleArgs { OrderGuid = order.Guid, HandleLog = "" }, User));
        }

        [Fact]
        public void InStorageRefusesOrdersNotReadyOrAlreadyBookedIn()
        {
            string server = Code();
            Part(server, "Keeper");
            Price(server, 5000);
            StockOrderInfo order = NewOrder(server);
            // This order is placed on a new server with no character and no price row. The result
            // of Add is deliberately not asserted; only the InStorage refusal for it below
            // matters.
            StockOrderInfo nopart = new StockOrderInfo { Guid = Guid.NewGuid(), WebSiteMark = Site, GameServerCode = Code(), StockTotalValue = 10 };
            Order.Add(ref nopart, User);
            Func<Guid, StorageInInfo> storagein = g => new StorageInInfo { Guid = Guid.NewGuid(), GuidOrder = g, TradeValue = 1000, TradePrice = 500, FormType = 1 };

            // Refused because the order has no receiving character.
            Assert.False(Order.InStorage(storagein(nopart.Guid), User));
            Assert.True(Order.InStorage(storagein(order.Guid), User));
            // The same order cannot be booked in a second time.
            Assert.False(Order.InStorage(storagein(order.Guid), User));
            // Made a problem and reset, the order is new again but its gold is already stored.
            Assert.True(Order.SetProblem(new GoldStockOrderHandleArgs { OrderGuid = order.Guid, HandleLog = "count" }, User));
            Assert.True(Order.SetReset(new GoldStockOrderHandleArgs { OrderGuid = order.Guid }, User));
            Assert.False(Order.InStorage(storagein(order.Guid), User));
        }

        [Fact]
        public void ProblemResetAndInvalidGiveTheBalanceBackAndTakeItAgain()
        {
            string server = Code();
            Part(server, "Keeper");
            Price(server, 5000);
            StockOrderInfo order = NewOrder(server);
            // Reads the site balance again on each call, so the lines below see it after every
            // status change.
            Func<decimal> balance = () => Scalar("SELECT SetStockValue FROM StockValuePrice WHERE GameServerCode = @p0", server);
            GoldStockOrderHandleArgs args = new GoldStockOrderHandleArgs { OrderGuid = order.Guid, HandleLog = "" };

            // Marking the order a problem returns its 1000 to the balance, bringing it from 4000
            // back to 5000.
            Assert.True(Order.SetProblem(args, User));
            Assert.Equal(5000m, balance());
            // A second problem call on the same order is refused.
            Assert.False(Order.SetProblem(args, User));
            // Reset takes the 1000 again, down to 4000; invalidating then returns it, back to
            // 5000.
            Assert.True(Order.SetReset(args, User));
            Assert.Equal(4000m, balance());
            Assert.True(Order.SetInvalid(args, User));
            Assert.Equal(5000m, balance());
            // An order that is already invalid is refused by the batch call.
            Assert.False(Order.SetBatchInvalid(new List<GoldStockOrderHandleArgs> { args }, User));
        }

        [Fact]
        public void BalanceStopsAtZero()
        {
            string server = Code();
            Price(server, 500);
            // Taking 800 from a balance of 500 would give -300. Instead the balance stops at 0,
            // and StockType becomes -1 to mark it empty.
            Assert.True(Product.ValueChange(Site, server, -800));
            StockValuePrice price = Product.GetValuePriceInfo(Site, server);
            Assert.Equal(0m, price.SetStockValue);
            Assert.Equal(-1, price.StockType);
            // Adding 300 back sets StockType to 0 again. The new balance itself is not asserted.
            Product.ValueChange(Site, server, 300);
            Assert.Equal(0, Product.GetValuePriceInfo(Site, server).StockType);
        }

        [Fact]
        public void SearchFiltersByServerStatusAndUsersAndPages()
        {
            string server = Code();
            NewOrder(server, 10, "buyer1");
            StockOrderInfo second = NewOrder(server, 20, "buyer2");
            NewOrder(server, 30, "buyer1");
            // Only the second order is offered, so it alone should match the status filter below.
            Order.OfferSendSet(second.Guid);

            int count;
            // Three orders with a page size of 2 give 2 on page 1, and count reports all 3
            // matches.
            Assert.Equal(2, Order.Search(new GoldStockOrderQuery { GameServers = new[] { server }, PageSize = 2, PageIndex = 1 }, out count, User).Count);
            Assert.Equal(3, count);
            // Page 2 holds the one order left over.
            Assert.Single(Order.Search(new GoldStockOrderQuery { GameServers = new[] { server }, PageSize = 2, PageIndex = 2 }, out count, User));
            // PageSize -1 is passed so the status filter is checked without paging limiting the
            // result.
            Assert.Equal(second.Guid, Order.Search(new GoldStockOrderQuery { GameServers = new[] { server }, Status = (int)Status.RelationOrder, PageSize = -1 }, out count, User).Single().Guid);
            // The extra server code "none" matches nothing, and the user filter keeps buyer1's two
            // orders out of three.
            Assert.Equal(2, Order.Search(new GoldStockOrderQuery { GameServers = new[] { server, "none" }, WebUsers = new List<string> { "buyer1" } }, User).Count);
        }

        [Fact]
        public void LockEditAndUnlockAnOrder()
        {
            string server = Code();
            StockOrderInfo order = NewOrder(server, 10);

            // The third argument is false in this call.
            Assert.True(Order.Lock(order.Guid, User, false));
            Assert.Equal("cangku01", Order.GetInfo(order.Guid).LockUserName);
            // The edit object carries only Guid and Remark. The server code checked below must
            // survive it.
            Assert.True(Order.Edit(new StockOrderInfo { Guid = order.Guid, Remark = "call back" }, User));
            Assert.True(Order.UnLock(order.Guid, User));
            StockOrderInfo stored = Order.GetInfo(order.Guid);
            Assert.Equal("call back", stored.Remark);
            Assert.Equal(server, stored.GameServerCode);
            // Unlocking leaves an empty lock user name rather than null.
            Assert.Equal("", stored.LockUserName);
            // Locking is expected to write a log line starting with the given text; the rest of
            // the line is not checked.
            Assert.Contains(Order.GetLogList(order.Guid), l => l.LogContent.StartsWith("签收订单"));
            // The creator lookup maps each order Guid to the name of the user that added it.
            Assert.Equal("cangku01", Order.GetOrderCreateUser(new List<Guid> { order.Guid })[order.Guid]);
        }

        [Fact]
        public void DesktopStockCachesLoadTheNewOrders()
        {
            StockOrderInfo order = NewOrder(Code(), 10);
            // The cache loads only while RunAtForm is true. The flag is reset in finally so other
            // tests in the shared collection do not run in that mode.
            BLL.Common.RunAtForm = true;
            try { BLL.CacheManager.Init_Stock(); }
            finally { BLL.Common.RunAtForm = false; }
            // The order added just before the cache load must be among the cached new orders.
            Assert.Contains(Order.GetNewList(null), o => o.Guid == order.Guid);
        }

        [Fact]
        public void SiteOrdersNeedAnOpenPrice()
        {
            string closed = Code(), open = Code();
            // Status -1 closes the price row for this server, while the open server gets status 0
            // and a character.
            Price(closed, 1000, -1);
            Price(open, 1000);
            Guid part = Part(open, "Keeper");
            StockOrderInfo order = new StockOrderInfo { Guid = Guid.NewGuid(), WebSiteMark = Site, GameServerCode = closed, StockTotalValue = 10 };

            // Refused because the price is closed. The same order object is then retried on the
            // open server.
            Assert.False(Order.AddFromWebSite(ref order));
            order.GameServerCode = open;
            Assert.True(Order.AddFromWebSite(ref order));
            Assert.Equal(part, order.GuidGameAccountPart);
            // A site order is logged once, with the fixed text checked here.
            Assert.Equal("站点订单", Order.GetLogList(order.Guid).Single().LogContent);
        }

        [Fact]
        public void AccountBankKeepsTheLastSetting()
        {
            Guid last = Guid.NewGuid();
            // Two settings are saved in turn, and reading back returns the later one.
            Assert.True(Order.AccountBankSet(new AccountBankInfo { Guid = Guid.NewGuid() }));
            Assert.True(Order.AccountBankSet(new AccountBankInfo { Guid = last }));
            Assert.Equal(last, Order.AccountBankGet().Guid);
            // A bare AccountBankInfo with nothing set is refused.
            Assert.False(Order.AccountBankSet(new AccountBankInfo()));
        }

        // ---- stock products, config and channels ----

        [Fact]
        public void PriceSettingsOfAGameAreListedChangedAndKeptInHistory()
        {
            // Both servers start with the same three-letter game code, so listing by game returns
            // both.
            string game = "P" + Guid.NewGuid().ToString("N").Substring(0, 2), first = Code(game), second = Code(game);
            Price(first, 1000);
            Price(second, 1000);
            Part(first, "Keeper", 200);
            // Sets a safe stock level of 800 for the first server only. It is read back as
            // StorageValueSafe and used by ValueChange below.
            Assert.True(Product.GameServerSet(Site, game, new List<StockGameServerInfo> { new StockGameServerInfo { Guid = Guid.NewGuid(), WebSiteMark = Site, GameServerCode = first, StorageSafeValue = 800 } }, User));

            IList<ViewStockValuePrice> list = Product.Value.GetList(Site, game);
            Assert.Equal(2, list.Count);
            Assert.Equal(800m, list.Single(p => p.GameServerCode == first).StorageValueSafe);
            // The first server's unit price moves from 0.5 to 0.6 while the second stays at 0.5.
            Assert.True(Product.PriceValueSet(Site, game, new List<StockValuePrice> {
                new StockValuePrice { GameServerCode = first, StockPrice = 0.6m, StockValue = 900, WebSiteMark = Site },
                new StockValuePrice { GameServerCode = second, StockPrice = 0.5m, StockValue = 900, WebSiteMark = Site } }, User));
            // Of the two servers, exactly one history row is expected, matching the one price that
            // changed.
            Assert.Equal(1m, Scalar("SELECT COUNT(*) FROM StockPriceHistory WHERE GameServerCode IN (@p0, @p1)", first, second));
            Assert.Equal(2, Product.GetPriceInfo(new Dictionary<string, List<string>> { { "GameServerCode", new List<string> { first, second } } }).Rows.Count);

            // A storage change sets the quantity to buy to what the stock lacks of the safe level.
            Assert.True(Product.ValueChange(Site, first));
            // The safe level of 800 minus the stored 200 gives 600 as the quantity to buy.
            Assert.Equal(600m, Product.GetValuePriceInfo(Site, first).StockValue);
            // A set for an unknown server with an empty price entry is refused.
            Assert.False(Product.PriceValueSet(Site, Code(), new List<StockValuePrice> { new StockValuePrice() }, User));
        }

        [Fact]
        public void AveragePriceIsWeightedByStock()
        {
            string game = "Q" + Guid.NewGuid().ToString("N").Substring(0, 2);
            // Two servers of one game. Both characters are first seeded at average 0.5, then
            // overwritten below.
            Guid cheap = Part(Code(game), "A", 100), dear = Part(Code(game), "B", 300);
            Db.Exec(db.File, "UPDATE GameAccountPartInfo SET StoragePriceAvg = 10 WHERE Guid = @p0", cheap);
            Db.Exec(db.File, "UPDATE GameAccountPartInfo SET StoragePriceAvg = 20 WHERE Guid = @p0", dear);
            // The game average is weighted by stock: (100 × 10 + 300 × 20) / 400 = 7000 / 400 =
            // 17.5.
            Assert.Equal(17.5m, Product.GetAvgPriceInfo(game));
        }

        [Fact]
        public void GameConfigIsSetChangedListedAndDeleted()
        {
            // A random site mark keeps this game config apart from the other tests.
            string site = Code("S");
            StockGameInfo info = new StockGameInfo { Guid = Guid.NewGuid(), WebSiteMark = site, GameCode = "WOW", LimitBig = 1000, LimitSmall = 10, TradeAddress = "Org", TradeTimeLimit = 30 };
            Assert.True(Config.GameInfoSet(info, User));
            info.LimitBig = 2000;
            // The update changes LimitBig from 1000 to 2000, and the read-back expects the new
            // value.
            Assert.True(Config.GameInfoUpdate(info, User));
            Assert.Equal(2000m, Config.GetGameInfo(site, "WOW").LimitBig);
            Assert.Single(Config.GameInfoListGet(new Dictionary<string, object> { { "WebSiteMark", site }, { "GameCode", "WOW" } }));
            Assert.True(Config.GameInfoDelete(info.Guid, User));
            // After the only entry is deleted, the site's list is null rather than empty.
            Assert.Null(Config.GetGameInfoList(site));
            // A blank StockGameInfo is refused.
            Assert.False(Config.GameInfoSet(new StockGameInfo(), User));
        }

        [Fact]
        public void ChannelHandsOutPartsOfASaleOrder()
        {
            string server = Code();
            // The sale order starts in the StockChannel status with the default total of 500 and
            // nothing given out.
            Guid sale = SaleOrder(server, (int)Named.SaleOrderStatus.StockChannel);
            Guid client = Guid.NewGuid();
            // Every channel part uses the same client and half its value as price.
            Func<decimal, GoldStockChannelInfoHandleArgs> args = v => new GoldStockChannelInfoHandleArgs { ClientGuid = client, OrderGuid = sale, TradeValue = v, TradePrice = v / 2, ClientName = "studio" };
            Func<decimal> given = () => Scalar("SELECT GivenValue FROM SaleOrderInfo WHERE Guid = @p0", sale);

            // 600 is more than the 500 not yet given out, so the assignment is refused with that
            // message.
            Assert.Equal("下发失败：未发量大于下发量!", Channel.Assign(args(600), User));
            // 200 and then 300 fit exactly, bringing GivenValue to 500.
            Assert.Equal("下发成功!", Channel.Assign(args(200), User));
            Assert.Equal("下发成功!", Channel.Assign(args(300), User));
            Assert.Equal(500m, given());
            // Both assigned parts are still in the OrderSending status.
            IList<StockChannelInfo> channels = Channel.Search(new GoldStockChannelInfoQuery { SaleOrderGuid = sale, Status = new[] { (int)Named.StockChannelOrderStatus.OrderSending } });
            Assert.Equal(2, channels.Count);

            StockChannelInfo small = channels.Single(c => c.ChannelValue == 200), big = channels.Single(c => c.ChannelValue == 300);
            // Completing the 200 part uses the same client that received it.
            Assert.True(Channel.SetComplete(new GoldStockChannelInfoHandleArgs { ClientGuid = client, ChannelInfoGuid = small.Guid }));
            // Moving the sale order back to Sending is refused with this message while the 300
            // part is still out.
            Assert.Equal("更改错误：需要作废由此条销售订单生成的渠道单才能更改状态!", Channel.SetToSending(new SaleOrderInfo { Guid = sale }, User));
            Assert.True(Channel.SetValidate(new GoldStockChannelInfoHandleArgs { ChannelInfoGuid = small.Guid }, User));
            // A part that is already validated cannot be validated again.
            Assert.False(Channel.SetValidate(new GoldStockChannelInfoHandleArgs { ChannelInfoGuid = small.Guid }, User));
            Assert.True(Channel.SetInvalid(new GoldStockChannelInfoHandleArgs { ChannelInfoGuid = big.Guid }, User));
            // A part that has been made invalid can no longer be completed.
            Assert.False(Channel.SetComplete(new GoldStockChannelInfoHandleArgs { ClientGuid = client, ChannelInfoGuid = big.Guid }));
            // Invalidating the 300 part takes it off GivenValue, leaving 200.
            Assert.Equal(200m, given());
            // With one part validated and the other invalid, the sale order can now be moved to
            // Sending.
            Assert.Equal("设置成功!", Channel.SetToSending(new SaleOrderInfo { Guid = sale }, User));
            Assert.Equal((int)Named.SaleOrderStatus.Sending, (int)Scalar("SELECT Status FROM SaleOrderInfo WHERE Guid = @p0", sale));
        }

        [Fact]
        public void ServerExtendConfigKeepsOneEntryAServer()
        {
            // The server is made from its own random game code, so the list by game can only hold
            // this server's entries.
            string game = "E" + Guid.NewGuid().ToString("N").Substring(0, 2), server = Code(game);
            Assert.True(Channel.GameServerExtendConfigAdd(new GameServerExtendConfig { Guid = Guid.NewGuid(), GameServerCode = server }));
            Guid last = Guid.NewGuid();
            // A second add for the same server, with IsAutoChannel set. The list below must show a
            // single entry for the server, and that entry must carry the later flag.
            Assert.True(Channel.GameServerExtendConfigAdd(new GameServerExtendConfig { Guid = last, GameServerCode = server, IsAutoChannel = true }));
            Assert.True(Channel.GameServerExtendConfigListSelect(new Hashtable { { "GameCode", game } }).Single().IsAutoChannel);
            Assert.True(Channel.GameServerExtendConfigDelete(last));
            // Deleting by the later Guid leaves nothing to select.
            Assert.Null(Channel.GameServerExtendConfigSelect(last));
        }

        // ---- CDKs ----

        [Fact]
        public void CdkTypesAndCdksAreKeptPerSite()
        {
            // The site mark is random, so the per-site list below holds only this test's CDK.
            string site = Code("S");
            // Types are not per site, so the read-back finds this type by Guid among all types.
            WebSiteCDKType type = new WebSiteCDKType { Guid = Guid.NewGuid(), TypeCode = "T1", TypeName = "card" };
            Assert.True(CDK.TypeAdd(type));
            type.TypeName = "game card";
            Assert.True(CDK.TypeEdit(type));
            Assert.Equal("game card", CDK.GetTypeList().Single(t => t.Guid == type.Guid).TypeName);

            WebSiteCDK cdk = new WebSiteCDK { Guid = Guid.NewGuid(), WebSiteMark = site, GameCode = "WOW", CDKName = "60 days", CDKPrice = 12.5m, CDKTYPE = type.Guid };
            Assert.True(CDK.Add(cdk));
            cdk.CDKPrice = 11m;
            Assert.True(CDK.Edit(cdk));
            Assert.Equal(11m, CDK.GetList(site, "WOW").Single().CDKPrice);
            // A game with no CDK on the site gives an empty list rather than null.
            Assert.Empty(CDK.GetList(site, "EVE"));
            Assert.True(CDK.Delete(cdk.Guid));
            // After delete, the lookup by Guid is null.
            Assert.Null(CDK.GetInfo(cdk.Guid));
        }

        // ---- storage ----

        [Fact]
        public void StorageOutTakesOnlyWhatIsStoredAndDisableGivesItBack()
        {
            string server = Code();
            Guid part = Part(server, "Keeper", 500);
            // Sale order in status 2 with total value and price of 300.
            Guid sale = SaleOrder(server, 2, 300);
            StorageOutInfo storageout = new StorageOutInfo { Guid = Guid.NewGuid(), GuidOrder = sale, GuidGameAccountPart = part, TradeValue = 300, FormType = 1, CreateUsername = "cangku01" };

            // Taking 501 from a character holding 500 is refused.
            Assert.False(StorageOut.Add(new StorageOutInfo { Guid = Guid.NewGuid(), GuidGameAccountPart = part, TradeValue = 501, FormType = 1 }, User));
            Assert.True(StorageOut.Add(storageout, User));
            // After taking 300 out of 500, the server's stored total is 200.
            Assert.Equal(200m, Account.GetStorageValue(server));
            // int.MinValue is passed as the order status filter in both view queries.
            ViewOutStorageListTable row = StorageOut.Value.GetViewList(new StorageOutQuery { SaleOrderGuid = sale, OrderStatus = int.MinValue }, User).Single();
            // Cost is the 300 taken at the 0.5 average, which is 150. Profit is the 300 sale price
            // minus that cost, also 150.
            Assert.Equal(150m, row.OutStorageCost);
            Assert.Equal(150m, row.OutStorageProfit);
            Assert.Equal("Keeper", StorageOut.GetOutByOrder(sale).Single().CharacterName);

            // With a customer price of 0.6 the revenue becomes 300 × 0.6 = 180, so the profit
            // drops to 180 - 150 = 30.
            Assert.True(StorageOut.Value.UpdateB2BOutStorageCustomerPrice(new List<StorageOutInfo> { new StorageOutInfo { Guid = storageout.Guid, CustomerPrice = 0.6m } }));
            Assert.Equal(30m, StorageOut.Value.GetViewList(new StorageOutQuery { SaleOrderGuid = sale, OrderStatus = int.MinValue }, User).Single().OutStorageProfit);
            Assert.True(StorageOut.Disable(storageout, User));
            // A disabled outbound record cannot be disabled twice, and the stock is back at 500.
            Assert.False(StorageOut.Disable(storageout, User));
            Assert.Equal(500m, Account.GetStorageValue(server));
        }

        [Fact]
        public void StorageInAveragesThePriceAndDisableTakesTheArrivalBack()
        {
            string server = Code();
            Guid part = Part(server, "Keeper", 100);
            StorageInInfo arrival = new StorageInInfo { Guid = Guid.NewGuid(), GuidGameAccountPart = part, TradeValue = 200, TradePrice = 120, FormType = 1 };

            // An arrival with zero value is refused.
            Assert.False(StorageIn.Add(new StorageInInfo { GuidGameAccountPart = part, TradeValue = 0 }, User));
            Assert.True(StorageIn.Add(arrival, User));
            Assert.Equal(300m, Account.GetStorageValue(server));
            // The new average is (100 × 0.5 + 120) / 300 = 170 / 300 ≈ 0.5667, compared at four
            // places.
            Assert.Equal(Math.Round(170m / 300, 4), Math.Round(Account.GetAccountPartInfo(part, User).StoragePriceAvg, 4));
            arrival.Remark = "checked";
            // The edit here changes only the remark, which is read back by Guid.
            Assert.True(StorageIn.Edit(arrival, User));
            Assert.Equal("checked", StorageIn.GetInfo(arrival.Guid).Remark);
            Assert.Single(StorageIn.GetList(new StorageInQuery { AccountPartGuid = part }, User));
            Assert.Equal(120m, StorageIn.GetList(new StorageInQuery { AccountPartGuid = part }, User).Single().TradePrice);

            Assert.True(StorageIn.Disable(arrival, User));
            // A second disable is refused, and the stock drops back from 300 to the original 100.
            Assert.False(StorageIn.Disable(arrival, User));
            Assert.Equal(100m, Account.GetStorageValue(server));
        }

        [Fact]
        public void StorageTransferMovesGoldAndRecordsTheLoss()
        {
            string server = Code();
            Guid from = Part(server, "From", 100), to = Part(server, "To");
            // The transfer takes its inputs from the table keys OUTPART, INPART, VALUE and LOSS.
            // OUTPART and INPART are full part records read fresh from storage.
            Hashtable move = new Hashtable { { "OUTPART", Account.GetAccountPartInfo(from, User) }, { "INPART", Account.GetAccountPartInfo(to, User) }, { "VALUE", 50m }, { "LOSS", 5m } };

            Assert.True(StorageIn.AddOutInAndCheck(move, User));
            // The source loses the value plus the loss: 100 - 50 - 5 = 45. The target gains only
            // the 50.
            Assert.Equal(45m, Account.GetAccountPartInfo(from, User).StorageValue);
            Assert.Equal(50m, Account.GetAccountPartInfo(to, User).StorageValue);
            // The transfer also records a check on the source character, holding its new real
            // value of 45.
            Assert.Equal(45m, Check.GetList(from, User).Single().StorageRealValue);
            move["VALUE"] = 100m;
            // Moving 100 from a character now holding 45 is refused.
            Assert.False(StorageIn.AddOutInAndCheck(move, User));
            // A table without OUTPART, VALUE or LOSS is refused.
            Assert.False(StorageIn.AddOutInAndCheck(new Hashtable { { "INPART", move["INPART"] } }, User));
        }

        [Fact]
        public void AccountsAndCharactersAreEditedAndLinkedToSites()
        {
            string server = Code();
            Guid part = Part(server, "Keeper", 70);
            GameAccountPartInfo info = Account.GetAccountPartInfo(part, User);
            GameAccountInfo account = Account.GetAccountList(new Hashtable { { "Guid", info.GuidGameAccount } }, User).Single();
            // Lists the sites linked to the "Keeper" character on this server. It is called again
            // after each edit below.
            Func<IList<string>> sites = () => Account.GetStockAccountUsingWebsite(new Dictionary<string, string> { { "partname", "Keeper" }, { "gameservercode", server } }, User);

            // Setting the account status to 0 records the acting user as the disabling user.
            account.AccountStatus = 0;
            Assert.True(Account.AccountEdit(ref account, User));
            Assert.Equal("cangku01", Account.GetAccountList(new Hashtable { { "Guid", account.Guid } }, User).Single().DisableUsername);
            Assert.Equal(new[] { Site }, sites());
            Assert.Equal(new[] { "Keeper" }, Account.GetStockAccountPartNameList(new Dictionary<string, string> { { "websitemark", Site }, { "gameservercode", server } }, User));
            // Linking a second site, "GD", adds it next to Site. The results are sorted because
            // their order is not fixed.
            Assert.True(Account.AccountPartEdit(new Dictionary<string, object> { { "partinfo", info }, { "usingwebsite", new List<string> { Site, "GD" } } }, User));
            Assert.Equal(new[] { Site, "GD" }, sites().OrderBy(s => s));
            Assert.Equal("Keeper-acc", Account.GetViewGameAccountPartInfo(new Dictionary<string, object> { { "GameServerCode", server } }).Single().AccountName);
            info.PartStatus = 0;
            // With PartStatus 0 the character no longer reports any linked site, yet its 70 still
            // counts in the server's stock.
            Assert.True(Account.AccountPartEdit(new Dictionary<string, object> { { "partinfo", info }, { "usingwebsite", new List<string> { Site } } }, User));
            Assert.Empty(sites());
            Assert.Equal(70m, Account.GetStorageValue(server));

            // A second character is added to the same account with no seeded stock row.
            GameAccountPartInfo fresh = new GameAccountPartInfo { Guid = Guid.NewGuid(), GuidGameAccount = account.Guid, CharacterName = "Second", GameServerCode = server, PartStatus = 1, IsB2B = 1, FormType = 1 };
            Assert.True(Account.AccountPartAdd(new Dictionary<string, object> { { "partinfo", fresh }, { "usingwebsite", new List<string> { Site } } }, User));
            Assert.Equal("Second", Account.GetAccountPartInfo(fresh.Guid, User).CharacterName);
        }

        [Fact]
        public void SecondStorageIsListedOnlyForItsModule()
        {
            string server = Code();
            Part(server, "Main", 10);
            // Form type 2 makes this the second-storage character.
            Part(server, "Second", 20, 2);
            // The acting user sees both characters, form 1 first.
            Assert.Equal(new[] { 1, 2 }, Account.GetGameAccountPartAll(server, User).Select(p => p.FormType));
            SysUser other = new SysUser(new UserSystemInfo { Username = "x" }) { ModuleList = new List<string>() };
            Assert.Equal("Main", Account.GetGameAccountPartAll(server, other).Single().CharacterName);
            // GetHeFeiStorageValue reports the form-2 character's 20 for the server.
            // GetSotrageValueByServerCode adds both forms: 10 + 20 = 30.
            Assert.Equal(20m, Account.GetHeFeiStorageValue()[server]);
            Assert.Equal(30m, Account.GetSotrageValueByServerCode(server).StorageValue);
        }

        [Fact]
        public void ChecksAreRecordedConfirmedAndListed()
        {
            string server = Code();
            Guid part = Part(server, "Keeper", 100);
            // The check records a counted real value of 90 for a character holding 100.
            StorageCheckInfo check = new StorageCheckInfo { Guid = Guid.NewGuid(), GuidGameAccountPart = part, GameServerCode = server, StorageRealValue = 90, CreateUsername = "a", CreateTime = DateTime.Now };

            Assert.True(Check.Add(check, User));
            // StorageOldValue keeps the 100 that was stored when the check was added.
            Assert.Equal(100m, Check.GetList(part, User).Single().StorageOldValue);
            Assert.True(Check.Update(check.Guid, User));
            // Confirming the check stores the confirming user as CheckUser. The creator stays "a".
            Assert.Equal("cangku01", Check.GetList(new StorageCheckQuery { GameServerCode = server, CreateUser = "a" }, User).Single().CheckUser);
            Assert.True(Check.Delete(check.Guid, User));
            Assert.Empty(Check.GetList(part, User));

            // The log is dated in a fixed past window so the date-range query below can find it by
            // Guid.
            Entity.GoldCheckLog log = new Entity.GoldCheckLog { Guid = Guid.NewGuid(), OrderCode = "G1", GameServer = server, Yielder = "y", OrderGoldNum = 100, CheckNum = 98, OperationUser = "a", CreateTime = new DateTime(2001, 2, 3) };
            Assert.True(Check.GoldCheckLogAdd(log));
            Entity.GoldCheckLog read = Check.GoldCheckLogSelect(new Dictionary<string, DateTime> { { "from", new DateTime(2001, 2, 1) }, { "to", new DateTime(2001, 2, 5) } }).Single(l => l.Guid == log.Guid);
            Assert.Equal(98m, read.CheckNum);
            Assert.Equal(server, read.GameServer);
        }

        [Fact]
        public void UserStorageIsBookedPricedAndSummed()
        {
            string server = Code();
            Guid user = Guid.NewGuid();
            UserWebGameServer first = new UserWebGameServer { Guid = Guid.NewGuid(), GuidUser = user, GameServerCode = server, GameServerStroageValue = 100 };
            Assert.True(Bookin.WebUserStorageSet(first));
            // The batch call returns null when it succeeds.
            Assert.Null(Bookin.StorageBatchSet(new List<UserWebGameServer> { new UserWebGameServer { Guid = Guid.NewGuid(), GuidUser = Guid.NewGuid(), GameServerCode = server, GameServerStroageValue = 50 } }));
            // An entry with only a Guid and a server code is refused.
            Assert.False(Bookin.WebUserStorageSet(new UserWebGameServer { Guid = Guid.NewGuid(), GameServerCode = server }));
            // Summing every user's stock on the server: 100 + 50 = 150.
            Assert.Equal(150m, Bookin.UserWebGameServerStorageGet(server));

            // The price is set by user and server, and it lands on the row that WebUserStorageSet
            // created.
            Assert.True(Bookin.SetUserPrice(new Dictionary<string, object> { { "GuidUser", user }, { "GameServerCode", server }, { "StoragePrice", 0.7m } }, User));
            Assert.Equal(0.7m, Scalar("SELECT GameServerStoragePrice FROM UserWebGameServer WHERE Guid = @p0", first.Guid));
        }

        [Fact]
        public void HandleRecordsFollowTheSaleOrderLock()
        {
            string server = Code();
            // The sale order is locked by the acting user.
            Guid sale = SaleOrder(server, 2, 500, User.Username);
            Guid part = Part(server, "Keeper");
            StorageHandleLog log = new StorageHandleLog { Guid = Guid.NewGuid(), OrderGuid = sale, OrderCode = "H-" + server, OutValue = 100, UserName = "u" };
            SysUser other = new SysUser(new UserSystemInfo { Username = "other", UserCode = "O1" });

            // A user who does not hold the sale order's lock cannot add a handle record.
            Assert.False(StorageHandle.Add(log, other));
            Assert.True(StorageHandle.IsCanBeAdded(sale));
            Assert.True(StorageHandle.Add(log, User));
            // Once a record exists for the sale order, another cannot be added.
            Assert.False(StorageHandle.IsCanBeAdded(sale));
            // A form-1 character is expected to report account type 1.
            Assert.Equal(1, StorageHandle.GetPartAccountType(part));

            Assert.NotNull(StorageHandle.LockHandle(log.Guid, User));
            // While the acting user holds the record's lock, another user gets null and cannot
            // unlock it.
            Assert.Null(StorageHandle.LockHandle(log.Guid, other));
            Assert.False(StorageHandle.UNLockHandle(log.Guid, other));
            Assert.True(StorageHandle.UNLockHandle(log.Guid, User));
            StorageHandleLog changed = StorageHandle.GetInfo(log.Guid);
            changed.OutValue = 150;
            // Raising OutValue to 150 must show in the search and write one matching line to the
            // sale order log.
            Assert.True(StorageHandle.Update(changed, User));
            Assert.Equal(150m, StorageHandle.Search(new StorageHandleQuery { OrderCode = log.OrderCode, StatusList = new List<int> { 0 } }).Single().OutValue);
            Assert.Equal(1m, Scalar("SELECT COUNT(*) FROM SaleOrderLog WHERE GuidOrder = @p0 AND LogConetent LIKE '[修改库存可出库量为:150]%'", sale));

            Db.Exec(db.File, "UPDATE SaleOrderInfo SET LockUserCode = @p0 WHERE Guid = @p1", User.UserCode, sale);
            Assert.True(StorageHandle.InvalidHandle(sale, User));
            // Invalidating sets the record status to -1. The search for status 0 then returns
            // null, and a new record may be added again.
            Assert.Equal(-1, StorageHandle.GetOrderHandleInfo(sale).Status);
            Assert.Null(StorageHandle.Search(new StorageHandleQuery { OrderCode = log.OrderCode, StatusList = new List<int> { 0 } }));
            Assert.True(StorageHandle.IsCanBeAdded(sale));
        }

        // ---- peer sites ----

        [Fact]
        public void PeerSitesAreAddedChangedListedAndDeleted()
        {
            PeerWebSite site = new PeerWebSite { PGuid = Guid.NewGuid(), SiteName = "peer", SiteUrl = "http://peer.example" };
            // Each peer-site call returns the number of rows it affected, 1 here.
            Assert.Equal(1, BLL.Gold.Peer.PeerWebSite.AddSite(site));
            site.SiteName = "peer two";
            Assert.Equal(1, BLL.Gold.Peer.PeerWebSite.UpdateSite(site));
            Assert.Contains(BLL.Gold.Peer.PeerWebSite.GetList(new PeerSiteQuery()), s => s.SiteName == "peer two");
            Assert.Equal(1, BLL.Gold.Peer.PeerWebSite.DeleteSite(site.PGuid));
            Assert.Null(BLL.Gold.Peer.PeerWebSite.GetModel(site.PGuid));
            // Updating a blank PeerWebSite matches no row and returns 0.
            Assert.Equal(0, BLL.Gold.Peer.PeerWebSite.UpdateSite(new PeerWebSite()));
        }

        [Fact]
        public void PeerPricesArePagedAndAnalysed()
        {
            string server = Code();
            Guid peer = Guid.NewGuid();
            foreach (decimal price in new[] { 1m, 2m, 3m })
                Assert.Equal(1, BLL.Gold.Peer.PeerSiteSaleInfo.AddSaleInfo(new PeerSiteSaleInfo { Guid = Guid.NewGuid(), PGuid = peer, GameServerCode = server, Price = price, CreateTime = DateTime.Now.AddDays(-2) }));

            PeerSaleQueryResult page = BLL.Gold.Peer.PeerSiteSaleInfo.GetList(new PeerSiteSaleQuery { PageIndex = 1, PageSize = 2 });
            Assert.Equal(2, page.List.Count);
            // Other tests may have left peer prices in the shared database, so the total is only
            // checked as at least 3.
            Assert.True(page.RecordCount >= 3);
            Dictionary<string, object> analyse = BLL.Gold.Peer.PeerSiteSaleInfo.PeerAnalyse(new Dictionary<string, object> { { "GameServerCode", server } });
            // The three prices 1, 2 and 3 give a count of 3, an average of 2 and a maximum of 3.
            Assert.Equal(3, analyse["Count"]);
            Assert.Equal(2m, analyse["AvgPrice"]);
            Assert.Equal(3m, analyse["MaxPrice"]);
            Assert.Contains(BLL.Gold.Peer.PeerSiteSaleInfo.GoldSaleOutTimeGet(new Dictionary<string, object> { { "Time", DateTime.Now.AddDays(-1) } }).Rows.Cast<System.Data.DataRow>(), r => (string)r["GameServerCode"] == server);
            // A query with no paging set returns null.
            Assert.Null(BLL.Gold.Peer.PeerSiteSaleInfo.GetList(new PeerSiteSaleQuery()));
        }

        [Fact]
        public void SalePricesFollowThePeersAndKeepOneRange()
        {
            string site = Code("S"), server = Code();
            Guid product = Guid.NewGuid();
            // The product row is inserted directly so the price calls below have a product to
            // point at.
            Db.Exec(db.File, "INSERT INTO SaleProductInfo (Guid, WebSiteMark, GameCode, ProductName, ProductValue, ProductIndex) VALUES (@p0, @p1, 'WOW', '1000 gold', 1000, 1)", product, site);
            Func<decimal, SalePrice> price = p => new SalePrice { Guid = Guid.NewGuid(), GuidProduct = product, WebSiteMark = site, GameServerCode = server, SaleProductPrice = p };

            Assert.Equal(product, BLL.Gold.Peer.PeerSiteSaleInfo.GetProductGuidList(new Dictionary<string, object> { { "WebSiteMark", site }, { "GameCode", "WOW" } }).Single().Guid);
            Assert.True(BLL.Gold.Peer.PeerSiteSaleInfo.GoldSetPriceByPeet(new List<SalePrice> { price(9) }));
            // The out-time price of 8 is set after the peer price of 9, and it is the one read
            // back as current.
            Assert.True(BLL.Gold.Peer.PeerSiteSaleInfo.GoldSetPriceByOutTime(new List<SalePrice> { price(8) }));
            System.Data.DataRow current = BLL.Gold.Peer.PeerSiteSaleInfo.GetWebSiteCurrentPrice(new Dictionary<string, object> { { "WebSiteMark", site } }).Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal(8m, current["SaleProductPrice"]);
            Assert.Equal("1000 gold", current["ProductName"]);

            Dictionary<string, object> range = new Dictionary<string, object> { { "WebSiteMark", site }, { "GameServerCode", server }, { "MinPrice", 1m }, { "MaxPrice", 5m } };
            // Setting the range twice for the same site and server leaves a single row, holding
            // the later maximum of 6.
            Assert.True(BLL.Gold.Peer.PeerSiteSaleInfo.GoldMinAndMaxPriceSet(range));
            range["MaxPrice"] = 6m;
            Assert.True(BLL.Gold.Peer.PeerSiteSaleInfo.GoldMinAndMaxPriceSet(range));
            Assert.Equal(6m, BLL.Gold.Peer.PeerSiteSaleInfo.GoldMinAndMaxPriceGet(new Dictionary<string, object> { { "WebSiteMark", site } }).Rows.Cast<System.Data.DataRow>().Single()["MaxPrice"]);

            SaleOrder(server, 0);
            // The sale order created just now falls within the last hour. The server code is
            // passed under the GameCode key.
            Assert.Single(BLL.Gold.Peer.PeerSiteSaleInfo.GetLastOrderAfterTimeByGameServer(new Dictionary<string, object> { { "GameCode", server }, { "Time", DateTime.Now.AddHours(-1) } }).Rows);
        }

        // ---- price mission ----

        [Fact]
        public void MissionsElementsAndServerSettingsAreKept()
        {
            string server = Code();
            MissionStockAutoPriceInfo mission = new MissionStockAutoPriceInfo { Guid = Guid.NewGuid(), Code = "M1", Condition1 = "a", Condition2 = "b", CreateTime = DateTime.Now, Enabled = true,
                GameServerCode = server, LastRunTime = DateTime.Now, MissionName = "raise", Period = 10, PriceChange = "+1%", Type = 1, ValidStartTime = DateTime.Now, ValidEndTime = DateTime.Now.AddDays(1), WebsiteMark = Site };
            Assert.True(BLL.Mission.GoldStockAutoPrice.MissionAdd(mission));
            // The edit passes only the name and the period. The stored mission keeps its
            // PriceChange but reads Enabled as false.
            Assert.True(BLL.Mission.GoldStockAutoPrice.MissionEdit(new MissionStockAutoPriceInfo { Guid = mission.Guid, MissionName = "lower", Period = 20 }));
            MissionStockAutoPriceInfo stored = BLL.Mission.GoldStockAutoPrice.MissionList().Single(m => m.Guid == mission.Guid);
            Assert.Equal("lower", stored.MissionName);
            Assert.Equal("+1%", stored.PriceChange);
            Assert.False(stored.Enabled);
            Assert.True(BLL.Mission.GoldStockAutoPrice.MissionDelete(mission.Guid));

            MissionStockAuroPriceElement element = new MissionStockAuroPriceElement { Guid = Guid.NewGuid(), Code = "E", Name = "stock", Summary = "s" };
            Assert.True(BLL.Mission.GoldStockAutoPrice.ElementAdd(element));
            element.Name = "storage";
            Assert.True(BLL.Mission.GoldStockAutoPrice.ElementEdit(element));
            Assert.Equal("storage", BLL.Mission.GoldStockAutoPrice.ElementList().Single(e => e.Guid == element.Guid).Name);
            Assert.True(BLL.Mission.GoldStockAutoPrice.DelElementList(element.Guid));

            // Each call builds a new Guid for the same site, server and mission.
            Func<MissionGameServerConfig> config = () => new MissionGameServerConfig { Guid = Guid.NewGuid(), WebSiteMark = Site, GameServerCode = server, MissionGuid = mission.Guid };
            Assert.True(BLL.Mission.GoldStockAutoPrice.ConfigSet(new List<MissionGameServerConfig> { config() }));
            // A second set for the same site and server leaves a single config. It still points at
            // the mission Guid even though that mission was deleted above.
            Assert.True(BLL.Mission.GoldStockAutoPrice.ConfigSet(new List<MissionGameServerConfig> { config() }));
            Assert.Equal(mission.Guid, BLL.Mission.GoldStockAutoPrice.GetConfigList(Site, server).Single().MissionGuid);
        }
    }
}
