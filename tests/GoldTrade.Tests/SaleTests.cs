/*
 * Drives the sale side of the gold trade. Orders are added through Order.Value and then paid,
 * checked, shipped out of storage, locked, edited and moved between statuses, while prices,
 * coupons, automatic shipping, budgets, guest counts, advertising and CRM adjustments are set and
 * read back. Helpers build an order, a PayPal payment and handle arguments, and Status reads an
 * order's status straight from SaleOrderInfo, so assertions see what was stored. Tests that need
 * the desktop client's caches and logs run inside AtForm, and effects that come later, such as the
 * automatic check after an interface payment, are awaited by polling the log table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Arguments;
using BLL;
using BLL.Gold.Sale;
using Entity;
using Example;
using Model;
using Xunit;
using static Arguments.Named;

namespace GoldTrade.Tests
{
    /// <summary>The sale side (Gold/Sale); each test works on its own site mark and server codes.</summary>
    [Collection("GoldTrade")]
    public class SaleTests
    {
        /// <summary>
        /// The collection fixture; its File is passed to every direct Db call.
        /// </summary>
        private readonly GoldTradeDb db;

        public SaleTests(GoldTradeDb db)
        {
            this.db = db;
        }

        private static SysUser User()
        {
            // Operator K01, with ModuleList set to an empty list rather than left null.
            return new SysUser(new UserSystemInfo { Username = "kefu01", UserCode = "K01" }) { ModuleList = new List<string>() };
        }

        private static GoldSaleOrder NewOrder(string site, string server, decimal value, decimal price)
        {
            // Code is the current time down to five fraction digits of a second, so orders made in
            // one test get different codes; the email is built from the site mark, and the edit
            // and search tests rely on that.
            GoldSaleOrder order = new GoldSaleOrder
            {
                Guid = Guid.NewGuid(), Code = DateTime.Now.ToString("yyyyMMddHHmmssfffff"), WebSiteMark = site, GameServerCode = server, Email = site + "@example.com",
                Fullname = "Ann Buyer", PhoneOne = "555-0100", PhoneTwo = "", PayMethod = "PayPal", CharacterName = "Ann", SaleTotalValue = value, SaleTotalPrice = price,
            };
            // One product line whose number and price equal the order's totals.
            order.Product = new List<SaleOrderProduct> { new SaleOrderProduct { ProductName = value + " gold", ProductNumber = value, ProductPrice = price } };
            return order;
        }

        private static PaymentPaypal Payment(Guid order, decimal price, string status)
        {
            // PriceId carries the order guid, so the first test can match it and DocaptureGCSet
            // can find the payment by it.
            return new PaymentPaypal { Guid = Guid.NewGuid(), GuidOrder = order, Price = price, PriceId = "TX" + order.ToString("N"), PriceStatus = status, PriceTime = DateTime.Now };
        }

        private static GoldSaleOrderHandleArgs Handle(Guid order)
        {
            // Only the order and a time are set; the handling calls below read nothing else from
            // these arguments.
            return new GoldSaleOrderHandleArgs { OrderGuid = order, OrderTime = DateTime.Now };
        }

        /// <summary>Runs as the desktop client does: caches loaded, logs written.</summary>
        private static void AtForm(Action action)
        {
            // The flag is set before the caches load and reset in finally, so an action that fails
            // still leaves the later tests running outside client mode.
            BLL.Common.RunAtForm = true;
            try
            {
                CacheManager.Init_Sale();
                CacheManager.Init_Sys();
                action();
            }
            finally
            {
                BLL.Common.RunAtForm = false;
            }
        }

        private int Status(Guid order)
        {
            // Reads the column directly rather than through Order.Value.
            return Convert.ToInt32(Db.Scalar(db.File, "SELECT Status FROM SaleOrderInfo WHERE Guid = @p0", order));
        }

        [Fact]
        public void OrderGoesFromSitePriceThroughPaymentAndCheckToShipped()
        {
            AtForm(() =>
            {
                // A 1000 gold product for site life, priced at 48 on server 013,001; the order
                // below asks 50, and the site price 48 shows up in the first log.
                SaleProductInfo product = new SaleProductInfo { Guid = Guid.NewGuid(), WebSiteMark = "life", GameCode = "013", ProductName = "1000 gold", ProductValue = 1000, ProductRatio = 1, ProductStatus = 1 };
                Assert.True(Product.Add(product));
                Assert.True(Price.Set(new List<SalePrice> { new SalePrice { WebSiteMark = "life", GameServerCode = "013,001", GuidProduct = product.Guid, SaleProductPrice = 48 } }));
                Guid part = Guid.NewGuid();
                // A storage part holding 5000 on the same server, which OutStorage draws from.
                Db.Exec(db.File, "INSERT INTO GameAccountPartInfo (Guid, GameServerCode, CharacterName, StorageValue, StoragePriceAvg) VALUES (@p0, '013,001', 'bank1', 5000, 0.03)", part);

                GoldSaleOrder order = NewOrder("life", "013,001", 1000, 50);
                Assert.True(Order.Value.Add(order, null));
                // Paying with a user given logs a manual collection.
                Assert.True(Order.Value.PaymentPaypalSet(Payment(order.Guid, 50, "Completed"), User()));
                Assert.True(Order.Value.SetCheck(Handle(order.Guid), User()));
                // One shipping item: the order, the storage part, how much goes out and the part's
                // stock before it.
                Dictionary<string, object> item = new Dictionary<string, object> { { "OrderGuid", order.Guid }, { "PartGuid", part }, { "OutValue", 1000m },
                    { "BonusResend", "0" }, { "IsStorageCheck", false }, { "StorageValue", 5000m }, { "GameServerCode", "013,001" } };
                Assert.Equal(SaleOrderHandleStatus.Success, Order.Value.OutStorage(new GoldSaleOrderHandleArgs { OtherData = new List<Dictionary<string, object>> { item } }, User()));

                GoldSaleOrder stored = Order.Value.GetOrder(order.Guid, true, true);
                Assert.Equal((int)SaleOrderStatus.Complete, stored.Status);
                Assert.Equal(1000m, stored.GivenValue);
                Assert.Equal("TX" + order.Guid.ToString("N"), stored.PaymentInfo.PriceId);
                // The first log is compared whole because it ends with the site price in brackets;
                // the others are cut at the first space or bracket.
                Assert.Equal(new[] { "站点订单 [站点实际价格：48.0000]", "手工收款", "通过验证执行发货", "订单出库：1000" },
                    stored.LogList.Select(l => l.LogConetent.Split('[')[0] == "站点订单 " ? l.LogConetent : l.LogConetent.Split(' ', '[')[0]).ToArray());
                // 5000 less the 1000 shipped.
                Assert.Equal(4000m, Convert.ToDecimal(Db.Scalar(db.File, "SELECT StorageValue FROM GameAccountPartInfo WHERE Guid = @p0", part)));
                Assert.Equal(1000m, Convert.ToDecimal(Db.Scalar(db.File, "SELECT TradeValue FROM StorageOutInfo WHERE GuidOrder = @p0", order.Guid)));
            });
        }

        [Fact]
        public void ShippingFor51SiteSendsTheTradeTypeToTheSendUrl()
        {
            // Port 0 lets the system pick a free port, and the listener is stopped at once so that
            // HttpListener can take that port for the send URL.
            TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/send/";
            free.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            string query = null;
            // BeginGetContext is called once, so only the first request's query string is
            // captured, and the response is closed empty.
            listener.BeginGetContext(ar =>
            {
                HttpListenerContext context = listener.EndGetContext(ar);
                query = context.Request.Url.Query;
                context.Response.Close();
            }, null);
            try
            {
                // The send URL setting points shipping at this listener.
                Db.SetAppSetting("sendurl", url);
                AtForm(() =>
                {
                    Guid part = Guid.NewGuid();
                    Db.Exec(db.File, "INSERT INTO GameAccountPartInfo (Guid, GameServerCode, CharacterName, StorageValue) VALUES (@p0, '013,012', 'bank2', 800)", part);
                    GoldSaleOrder order = NewOrder("51游戏币", "013,012", 300, 15);
                    Order.Value.Add(order, null);
                    Dictionary<string, object> item = new Dictionary<string, object> { { "OrderGuid", order.Guid }, { "PartGuid", part }, { "OutValue", 300m },
                        { "BonusResend", "0" }, { "IsStorageCheck", false }, { "StorageValue", 800m }, { "GameServerCode", "013,012" } };
                    // The trade type 2 written in HandleLog is expected to reach the query as
                    // Type=2.
                    Assert.Equal(SaleOrderHandleStatus.Success, Order.Value.OutStorage(new GoldSaleOrderHandleArgs { HandleLog = "[交易类型]:2", OtherData = new List<Dictionary<string, object>> { item } }, User()));
                });
                // The order code starts with the current year, and the OrderId value is expected
                // to begin with it.
                Assert.Contains("OrderId=" + DateTime.Now.Year, query);
                // Comments ends the query and is empty.
                Assert.EndsWith("&OutValue=300&Type=2&Comments=", query);
            }
            finally
            {
                // Closed in finally, so the port is freed even when an assertion fails.
                listener.Close();
            }
        }

        [Fact]
        public void StatusRulesRefuseMovesTheOrderDoesNotAllow()
        {
            GoldSaleOrder order = NewOrder("rule", "013,002", 500, 20);
            // Adding with a user starts the order in 待付款; orders added without one, as in later
            // tests, start in WaitAssign.
            Assert.True(Order.Value.Add(order, User()));
            Assert.Equal((int)SaleOrderStatus.待付款, Status(order.Guid));
            // Before payment, check, bonus and take are all refused.
            Assert.False(Order.Value.SetCheck(Handle(order.Guid), User()));
            Assert.False(Order.Value.SetBonus(new GoldSaleOrderHandleArgs { OrderGuid = order.Guid, TradeValue = 10 }, User()));
            Assert.False(Order.Value.SetTake(Handle(order.Guid), User()));

            Assert.True(Order.Value.PaymentPaypalSet(Payment(order.Guid, 20, "Completed"), User()));
            // A second payment for an order that is already paid is refused.
            Assert.False(Order.Value.PaymentPaypalSet(Payment(order.Guid, 20, "Completed"), User()));
            // 501 is more than the order's 500, so OutUpperLimit comes back.
            Assert.Equal(SaleOrderHandleStatus.OutUpperLimit, Order.Value.OutStorage(new GoldSaleOrderHandleArgs { OtherData = new List<Dictionary<string, object>>
                { new Dictionary<string, object> { { "OrderGuid", order.Guid }, { "OutValue", 501m } } } }, User()));
            // Arguments without OtherData give AtypismParams.
            Assert.Equal(SaleOrderHandleStatus.AtypismParams, Order.Value.OutStorage(new GoldSaleOrderHandleArgs(), User()));
        }

        [Fact]
        public void ProblemStrandedTakenAndCancelledOrdersKeepTheirStatus()
        {
            GoldSaleOrder order = NewOrder("stop", "013,003", 300, 12);
            Order.Value.Add(order, null);
            Assert.True(Order.Value.SetProblem(Handle(order.Guid), User()));
            Assert.Equal((int)SaleOrderStatus.Problem, Status(order.Guid));
            Assert.True(Order.Value.SetStop(Handle(order.Guid), User()));
            Assert.Equal((int)SaleOrderStatus.Zhiliu, Status(order.Guid));
            // Taking a stranded order brings it back to Problem, the status it had before SetStop.
            Assert.True(Order.Value.SetTake(Handle(order.Guid), User()));
            Assert.Equal((int)SaleOrderStatus.Problem, Status(order.Guid));
            // An order in Problem can still be cancelled.
            Assert.True(Order.Value.SetInvalid(Handle(order.Guid), User()));
            Assert.Equal((int)SaleOrderStatus.Cancel, Status(order.Guid));
        }

        [Fact]
        public void EditLockAndLogsFollowTheOperator()
        {
            AtForm(() =>
            {
                GoldSaleOrder order = NewOrder("edit", "013,004", 200, 9);
                Order.Value.Add(order, User());
                // The email and the products are changed on the same object before Edit.
                order.Email = "new@example.com";
                order.Product = new List<SaleOrderProduct> { new SaleOrderProduct { ProductName = "250 gold", ProductNumber = 250, ProductPrice = 11 } };
                Assert.True(Order.Value.Edit(order, User()));
                Assert.True(Order.Value.Lock(order.Guid, User(), false));
                // A second operator can neither take the lock nor release it while K01 holds it.
                Assert.False(Order.Value.Lock(order.Guid, new SysUser(new UserSystemInfo { Username = "other", UserCode = "K02" }), false));
                Assert.False(Order.Value.UnLock(order.Guid, new SysUser(new UserSystemInfo { Username = "other", UserCode = "K02" })));
                Assert.True(Order.Value.UnLock(order.Guid, User()));

                GoldSaleOrder stored = Order.Value.GetOrder(order.Guid, false, true);
                Assert.Equal("250 gold", stored.Product.Single().ProductName);
                // Unlocking sets the lock code to an empty string, not to null.
                Assert.Equal(string.Empty, stored.LockUserCode);
                IList<SaleOrderLog> logs = Order.Value.GetLogList(order.Guid, DateTime.MinValue);
                // The edit log records the old email, which NewOrder built from the site mark.
                Assert.Contains(logs, l => l.LogConetent.StartsWith("修改订单基本信息:原邮件为:edit@example.com;"));
                Assert.True(Order.Value.DeleteSaleOrderLog(logs[0].Guid, User()));
                // Deleting one log leaves one fewer.
                Assert.Equal(logs.Count - 1, Order.Value.GetLogList(order.Guid, DateTime.MinValue).Count);
            });
        }

        [Fact]
        public void OrdersSetToWaitForTheCheckAreInTheWaitCheckList()
        {
            AtForm(() =>
            {
                GoldSaleOrder order = NewOrder("waitcheck", "013,013", 100, 5);
                Order.Value.Add(order, null);
                // SetWaitCheck on a new order puts it in the wait-check list.
                Assert.True(Order.Value.SetWaitCheck(Handle(order.Guid), User()));
                Assert.Contains(Order.GetWaitCheckList(null), o => o.Guid == order.Guid);
            });
        }

        [Fact]
        public void RiskOrdersAreInTheWaitCheckListUntilEditedToAnotherStatus()
        {
            AtForm(() =>
            {
                // This test also loads the stock cache.
                CacheManager.Init_Stock();
                GoldSaleOrder order = NewOrder("risk", "013,014", 100, 5);
                // Added already in the risk status, the order is in the wait-check list without
                // any check step.
                order.Status = (int)SaleOrderStatus.风险订单;
                Assert.True(Order.Value.Add(order, null));
                Assert.Contains(Order.GetWaitCheckList(null), o => o.Guid == order.Guid);
                order.Status = (int)SaleOrderStatus.待处理;
                // Edit writes the new status and takes the order off the list; setting the risk
                // status again puts it back.
                Assert.True(Order.Value.Edit(order, User()));
                Assert.DoesNotContain(Order.GetWaitCheckList(null), o => o.Guid == order.Guid);
                order.Status = (int)SaleOrderStatus.风险订单;
                Assert.True(Order.Value.Edit(order, User()));
                Assert.Contains(Order.GetWaitCheckList(null), o => o.Guid == order.Guid);
            });
        }

        [Fact]
        public void SearchFindsOrdersByBuyerAndCountsThemByStatus()
        {
            // Two orders from the same buyer; only the one named paid is paid below.
            GoldSaleOrder paid = NewOrder("find", "013,005", 100, 5), open = NewOrder("find", "013,005", 100, 5);
            Order.Value.Add(paid, null);
            Order.Value.Add(open, null);
            Order.Value.PaymentPaypalSet(Payment(paid.Guid, 5, "Completed"), User());

            int records, pages;
            GoldSaleOrderQuery query = new GoldSaleOrderQuery { Email = "find@example", Status = "0,1", PageSize = 1 };
            IList<SaleOrderInfo> found = Order.Search(query, User(), out records, out pages);
            Assert.Single(found);
            Assert.Equal(2, records);
            Assert.Equal(2, pages);
            Dictionary<int, int> counts = Order.OrderStatByStatus(new GoldSaleOrderQuery { WebSties = new[] { "find" } }, null);
            // The paid order counts under WaitProcess and the unpaid one under WaitAssign.
            Assert.Equal(1, counts[(int)SaleOrderStatus.WaitAssign]);
            Assert.Equal(1, counts[(int)SaleOrderStatus.WaitProcess]);
            // Only the paid order has a payment row.
            Assert.Equal(paid.Guid, Order.GetPaymentPaypalList(new List<Guid> { paid.Guid, open.Guid }).Rows.Cast<DataRow>().Single()["GuidOrder"]);
        }

        [Fact]
        public void InterfacePaymentGoesThroughTheAutomaticCheck()
        {
            GoldSaleOrder order = NewOrder("auto", "013,006", 100, 5);
            Order.Value.Add(order, null);
            // With a null user the payment counts as coming from the interface, and the automatic
            // check follows.
            Assert.True(Order.Value.PaymentPaypalSet(Payment(order.Guid, 5, "Completed"), null));
            // The buyer has no browser language, so the check does not pass and the order stays paid.
            Assert.Equal("接口付款 自动验证未通过", AutoCheckLog(order.Guid));
            Assert.Equal((int)SaleOrderStatus.WaitProcess, Status(order.Guid));
        }

        private string AutoCheckLog(Guid order)
        {
            string log = null;
            // Polls every 20 ms, up to 300 times or about six seconds, for the order's first log,
            // and returns null if none appears.
            for (int i = 0; i < 300 && log == null; i++)
            {
                Thread.Sleep(20);
                log = Db.Scalar(db.File, "SELECT LogConetent FROM SaleOrderLog WHERE GuidOrder = @p0", order) as string;
            }
            return log;
        }

        [Fact]
        public void TheAutomaticCheckPassesOnlyWhenThePhoneLookupFindsTheBuyersCity()
        {
            // A money rate of 1 for USA, used by the check.
            Db.Exec(db.File, "INSERT INTO SystemMoneyRate (Guid, MoneyName, MoneyRate) VALUES (@p0, 'USA', 1)", Guid.NewGuid());
            using (Stubs.TelLocator locator = new Stubs.TelLocator())
            {
                // The stub locator's URL replaces the phone lookup service.
                Db.SetAppSetting("TelLocatorUrl", locator.Url);
                foreach (string phone in new[] { "(212) 555-0147", "(646) 555-0147" })
                {
                    // The site marks tel212 and tel646 keep the two orders apart.
                    GoldSaleOrder order = NewOrder("tel" + phone.Substring(1, 3), "004,001", 100, 5);
                    order.PhoneOne = phone;
                    order.BrowserLanguage = "EN";
                    order.CreateIP = "66.1.2.3";
                    order.FromUrl = "http://www.google.com/search?q=gold";
                    Order.Value.Add(order, null);
                    // The buyer's stored city, which the phone lookup has to match.
                    Db.Exec(db.File, "INSERT INTO UserWebInfo (Guid, Email, Country, City, ZipCode) VALUES (@p0, @p1, 'USA', 'New York', '10001')", Guid.NewGuid(), order.Email);
                    PaymentPaypal payment = Payment(order.Guid, 5, "Completed");
                    payment.PriceEmailChecked = 1;
                    Order.Value.PaymentPaypalSet(payment, null);
                    bool known = phone.StartsWith("(212");
                    // The test expects only the (212) number to pass and move its order to 发货中;
                    // the other order stays WaitProcess.
                    Assert.Equal(known ? "接口付款 自动验证通过" : "接口付款 自动验证未通过", AutoCheckLog(order.Guid));
                    Assert.Equal((int)(known ? SaleOrderStatus.发货中 : SaleOrderStatus.WaitProcess), Status(order.Guid));
                }
            }
        }

        [Fact]
        public void PaymentCodesHoldAndConfirmTheOrder()
        {
            GoldSaleOrder order = NewOrder("gc", "013,007", 100, 5);
            Order.Value.Add(order, null);
            // Status 525 makes PaymentGCSet hold the order in wait_for_payment and return a
            // non-null result.
            PaymentPaypal pending = Payment(order.Guid, 5, "525");
            Assert.NotNull(Order.Value.PaymentGCSet(pending, null));
            Assert.Equal((int)SaleOrderStatus.wait_for_payment, Status(order.Guid));

            decimal amount;
            // The capture is found by PTxnID, which is the pending payment's PriceId; amount comes
            // back as 5, the payment's price, with the 0.5 handling fee not taken off.
            Assert.True(Order.Value.DocaptureGCSet(new PaymentPaypal { PTxnID = pending.PriceId, PriceStatus = "Completed", Handing = 0.5m }, User(), out amount));
            Assert.Equal(5m, amount);
            Assert.Equal((int)SaleOrderStatus.payed, Status(order.Guid));
            // The confirmation is appended to the old status text.
            Assert.Equal("525(确认到款)", Db.Scalar(db.File, "SELECT PriceStatus FROM PaymentPaypal WHERE Guid = @p0", pending.Guid));
            // The risk note is placed at the start of the order comments.
            Assert.True(Order.PayMentRiskSet("check card; ", order.Guid));
            Assert.StartsWith("check card; ", Order.GetSaleOrderInfo(order.Guid).Comments);
        }

        [Fact]
        public void OldOrdersReadTheLegacyTables()
        {
            Guid guid = Guid.NewGuid();
            // The stored server code has a trailing space, and the list returns it trimmed.
            Db.Exec(db.File, "INSERT INTO OldSaleOrderInfo (Guid, Code, GameServerCode, Email, SaleValue, Status, CreateTime) VALUES (@p0, 'OLD-1', '013,001 ', 'old@example.com', 300, 4, @p1)", guid, new DateTime(2008, 5, 1));
            Db.Exec(db.File, "INSERT INTO OldSaleOrderProduct (Guid, SaleOrderGuid, name, Amount, Number) VALUES (@p0, @p1, '300 gold', 15, 300)", Guid.NewGuid(), guid);
            Db.Exec(db.File, "INSERT INTO OldSaleOrderLog (Guid, SaleOrderGuid, CreateTime, CreateAdminUsername, text) VALUES (@p0, @p1, @p2, 'admin', 'shipped')", Guid.NewGuid(), guid, new DateTime(2008, 5, 2));

            int records, pages;
            // An empty Hashtable applies no filter, and this is the only legacy order so far.
            Model.OldSaleOrderInfo old = OldOrder.OldOrderDataList(new Hashtable(), User(), out records, out pages).Single();
            Assert.Equal("013,001", old.GameServerCode);
            GoldSaleOrder order = OldOrder.GetOldOrder(guid);
            // The Amount column of the legacy product table becomes ProductPrice.
            Assert.Equal(15m, order.Product.Single().ProductPrice);
            Assert.Equal("shipped", order.LogList.Single().LogConetent);

            Db.Exec(db.File, "INSERT INTO OldSaleOrderInfo (Guid, Code, GameServerCode, Email, SaleValue, Status, CreateTime) VALUES (@p0, 'OLD-2', '013,001', 'old@example.com', 200, 4, @p1)", Guid.NewGuid(), new DateTime(2008, 6, 1));
            // PageSize 1 with PageCount 0 returns the first page, which holds OLD-2, the
            // later-created order.
            Hashtable paging = new Hashtable { { Model.ARule.OldSaleOrderInfo.PageSize, 1 }, { Model.ARule.OldSaleOrderInfo.PageCount, 0 } };
            Assert.Equal("OLD-2", OldOrder.OldOrderDataList(paging, User(), out records, out pages).Single().Code);
            Assert.Equal(2, records);
            Assert.Equal(2, pages);
        }

        [Fact]
        public void AutomaticShippingIsSetPerServer()
        {
            // The server starts without automatic shipping.
            Assert.False(AutoShpt.IsAutoShpt("013,008"));
            Assert.True(AutoShpt.Update(new List<GameServerAutoBuy> { new GameServerAutoBuy { GameServerCode = "013,008", Flag = 1 } }));
            Assert.True(AutoShpt.IsAutoShpt("013,008"));
            // SelectList takes the game code 013 and finds the one server that was set.
            Assert.Equal(1, AutoShpt.SelectList("013").Tables[0].Rows.Count);

            GoldSaleOrder order = NewOrder("ship", "013,008", 100, 5);
            Order.Value.Add(order, null);
            Assert.True(AutoShpt.unAutoShpt(order, User()));
            Assert.Equal(1, AutoShpt.Search(new GoldSaleOrderQuery { WebSties = new[] { "ship" }, Flag = "1" }, User()).Single().Flag);
        }

        [Fact]
        public void AutomaticShippingListsTheStockOrders()
        {
            StockOrderInfo stock = new StockOrderInfo { Guid = Guid.NewGuid(), WebSiteMark = "ship2", GameServerCode = "013,009", CharacterName = "Seller", StockTotalValue = 40 };
            Assert.True(BLL.Gold.Stock.Order.Add(ref stock, User()));
            // The stock order's character name comes back in Remark.
            Assert.Equal("Seller", AutoShpt.GetStockOrderList(new Hashtable { { "Guid", stock.Guid } }).Single().Remark);
        }

        [Fact]
        public void AutomaticStockOrderMadeAProblemTakesItsGoldOffTheSaleOrder()
        {
            GoldSaleOrder order = NewOrder("ship3", "013,010", 100, 5);
            Order.Value.Add(order, null);
            // GivenValue is set to 50 directly in the table.
            Db.Exec(db.File, "UPDATE SaleOrderInfo SET GivenValue = 50 WHERE Guid = @p0", order.Guid);
            StockOrderInfo stock = new StockOrderInfo { Guid = Guid.NewGuid(), WebSiteMark = "ship3", GameServerCode = "013,010", SaleOrderCode = order.Code, StockTotalValue = 40 };
            Assert.True(BLL.Gold.Stock.Order.Add(ref stock, User()));
            Assert.True(AutoShpt.SetProb(stock, User()));
            // The 50 given, less the 40 of the stock order made a problem, leaves 10.
            Assert.Equal(10m, Convert.ToDecimal(Db.Scalar(db.File, "SELECT GivenValue FROM SaleOrderInfo WHERE Guid = @p0", order.Guid)));
        }

        [Fact]
        public void AutomaticStockOutOfExactlyTheOwedGoldSetsTheSaleOrderWaitSend()
        {
            GoldSaleOrder order = NewOrder("ship4", "013,020", 100, 5);
            Order.Value.Add(order, null);
            // A stock of 100, the whole value owed by the 100 order, moves it to WaitSend.
            List<StockOrderInfo> stocks = new List<StockOrderInfo> { new StockOrderInfo { WebSiteMark = "ship4", GameServerCode = "013,020", StockTotalValue = 100 } };
            Assert.True(AutoShpt.OutStorage(ref stocks, User()));
            Assert.Equal((int)SaleOrderStatus.WaitSend, Status(order.Guid));

            GoldSaleOrder other = NewOrder("ship4", "013,021", 100, 5);
            Order.Value.Add(other, null);
            // The instance form takes the stock order and the server code in a Hashtable, and the
            // amount in TradeValue.
            Hashtable data = new Hashtable { { "modelStockOrderInfo", new StockOrderInfo() }, { "gamecode", "013,021" } };
            Assert.True(new AutoShpt().OutStorage(new GoldSaleOrderHandleArgs { TradeValue = 100, OtherData = data }, User()));
            Assert.Equal((int)SaleOrderStatus.WaitSend, Status(other.Guid));
        }

        [Fact]
        public void SysStockOutStoresTheTrimmedStockOrderAndAddsNoneForAMissingSaleOrder()
        {
            GoldSaleOrder order = NewOrder("ship5", "013,022", 100, 5);
            Order.Value.Add(order, null);
            // 150 in stock at a price of 750, for an order that owes 100.
            StockOrderInfo stock = new StockOrderInfo { Guid = Guid.NewGuid(), WebSiteMark = "ship5", GameServerCode = "013,022", SaleOrderCode = order.Code, StockTotalValue = 150, StockTotalPrice = 750 };
            Assert.True(AutoShpt.SysOutStorage(new List<StockOrderInfo> { stock }, User()));
            // The stock order is cut to the 100 owed, and its price in proportion: 750 × 100 / 150
            // = 500.
            Assert.Equal(100m, BLL.Gold.Stock.Order.GetInfo(stock.Guid).StockTotalValue);
            Assert.Equal(500m, BLL.Gold.Stock.Order.GetInfo(stock.Guid).StockTotalPrice);

            StockOrderInfo lost = new StockOrderInfo { Guid = Guid.NewGuid(), WebSiteMark = "ship5", GameServerCode = "013,022", SaleOrderCode = "NO-SUCH-ORDER", StockTotalValue = 10 };
            // A stock order that names no existing sale order gives false and is not stored.
            Assert.False(AutoShpt.SysOutStorage(new List<StockOrderInfo> { lost }, User()));
            Assert.Null(BLL.Gold.Stock.Order.GetInfo(lost.Guid));
        }

        [Fact]
        public void PricesFollowProductsRelationsAndPriceSets()
        {
            SaleProductInfo product = new SaleProductInfo { Guid = Guid.NewGuid(), WebSiteMark = "father", GameCode = "021", ProductName = "500 gold", ProductValue = 500, ProductRatio = 1, ProductStatus = 1 };
            Product.Add(product);
            Price.Set(new List<SalePrice> { new SalePrice { WebSiteMark = "father", GameServerCode = "021,001", GuidProduct = product.Guid, SaleProductPrice = 20 } });
            // Setting the same site, server and product again replaces the price, leaving one row
            // with 30.
            Price.Set(new List<SalePrice> { new SalePrice { WebSiteMark = "father", GameServerCode = "021,001", GuidProduct = product.Guid, SaleProductPrice = 30 } });
            Assert.Equal(30m, Price.GetViewList("father", "021").Single().SaleProductPrice);

            // RelationAdd returns 1 for the added relation, after which the child site lists the
            // father's products.
            Assert.Equal(1, Price.RelationAdd(new SalePriceRelation { SiteFather = "father", SiteChild = "child", SiteRatio = 0.9m }));
            Assert.Equal("500 gold", Product.GetList("child", "021").Single().ProductName);
            // The child's price is the father's 30 × 0.9 = 27.
            Assert.Equal(27m, Price.Value.GetViewList_Peer("child", "021", "021,001").Single().SaleProductPrice);

            Model.SaleGoldPriceSet set = new Model.SaleGoldPriceSet { Guid = Guid.NewGuid(), Name = "weekend", Type = 1, WebsiteMark = "father", GameServerCode = "021,001" };
            // A weekend price set of 25 for the product on the father site.
            Assert.True(BLL.Gold.Sale.SaleGoldPriceSet.AddSaleGoldPriceConfig(new ConfigPriceSetEntity { Config = set, Prices = new List<SalePriceConfig> { new SalePriceConfig { GuidProduct = product.Guid, SaleProductPrice = 25 } } }));
            Assert.Equal("weekend", BLL.Gold.Sale.SaleGoldPriceSet.GetList(new SaleGoldPriceSetQuery { WebSiteMark = new List<string> { "father" } }).Single().Name);
            Assert.Equal(25m, BLL.Gold.Sale.SaleGoldPriceSet.GetGoldPricebyWebAndGame(new Dictionary<string, object> { { "WebSiteMark", "father" }, { "GameServerCode", "021,001" } }).Single().SaleProductPrice);
            Assert.Equal("500 gold", BLL.Gold.Sale.SaleGoldPriceSet.ConfigPriceDetailsGet(set.Guid).Rows[0]["ProductName"]);
        }

        [Fact]
        public void PriceConfigurationsSetTheirOwnPrices()
        {
            SaleProductInfo product = new SaleProductInfo { Guid = Guid.NewGuid(), WebSiteMark = "conf", GameCode = "022", ProductName = "100 gold", ProductValue = 100, ProductStatus = 1 };
            Product.Add(product);
            GoldPriceConfigEntity config = new GoldPriceConfigEntity { Guid = Guid.NewGuid(), Name = "night", WebSiteMark = "conf" };
            Assert.True(GoldPriceConfig.GoldConfigAdd(config));
            // The dictionary keys are lowercase names, and the returned table holds a price row
            // that the test edits and saves back.
            DataTable prices = GoldPriceConfig.GetConfigPrice(new Dictionary<string, object> { { "websitemark", "conf" }, { "gameservers", new[] { "022,001" } }, { "configguid", config.Guid } }).Tables[0];
            prices.Rows[0]["SaleProductPrice"] = 7.5m;
            Assert.True(GoldPriceConfig.ConfigPriceUpdate(prices));
            // The type 2 lookup returns the configured price together with its config guid; the
            // type 1 lookup finds nothing and returns null.
            SalePrice2 price = GoldPriceConfig.GetGoldPriceBySiteAndServer("conf", "022,001", 2).Single();
            Assert.Equal(7.5m, price.SaleProductPrice);
            Assert.Equal(config.Guid, price.ConfigGuid);
            Assert.Null(GoldPriceConfig.GetGoldPriceBySiteAndServer("conf", "022,001", 1));

            Assert.True(BLL.Gold.Sale.Config.Set(new SaleConfig { Guid = Guid.NewGuid(), WebSiteMark = "conf", GameServerCode = "022,001", SaleStatus = 1 }));
            // Without a Guid, the second Set still updates the existing setting for the same site
            // and server.
            Assert.True(BLL.Gold.Sale.Config.Set(new SaleConfig { WebSiteMark = "conf", GameServerCode = "022,001", SaleStatus = 0 }));
            Assert.Equal(0, BLL.Gold.Sale.Config.Get("conf", "022,001").SaleStatus);
            Model.GoldSaleStockConfig stock = new Model.GoldSaleStockConfig { Guid = Guid.NewGuid(), WebSiteMark = "conf", GameServerCode = "022,001" };
            Assert.True(BLL.Gold.Sale.GoldSaleStockConfig.AddConfig(stock));
            // A second stock config for the same site and server is refused.
            Assert.False(BLL.Gold.Sale.GoldSaleStockConfig.AddConfig(new Model.GoldSaleStockConfig { Guid = Guid.NewGuid(), WebSiteMark = "conf", GameServerCode = "022,001" }));
        }

        [Fact]
        public void CouponLowersTheOrderAndIsUsedUp()
        {
            // 10 percent off the price, usable on all sites.
            SaleCouponInfo coupon = new SaleCouponInfo { Guid = Guid.NewGuid(), CouponCode = "SAVE10", CouponEnable = 1, CouponStatus = 1, CouponPercent = 10, AccessMode = (int)CouponAccessModeType.AllAccessDisability,
                CouponTimeStart = DateTime.Now.AddDays(-1), CouponTimeEnd = DateTime.Now.AddDays(1), CreateTime = DateTime.Now, DiscountType = (int)LPDiscountType.Price };
            // A fixed 5 off, limited to sites a and b.
            SaleCouponInfo siteCoupon = new SaleCouponInfo { Guid = Guid.NewGuid(), CouponCode = "SITE5", CouponEnable = 1, CouponValue = 5, AccessMode = (int)CouponAccessModeType.WebSiteDisability,
                WebSiteMark = "a,b", CouponTimeStart = DateTime.Now.AddDays(-1), CouponTimeEnd = DateTime.Now.AddDays(1), CreateTime = DateTime.Now };
            Assert.True(Coupon.Add(new List<SaleCouponInfo> { coupon, siteCoupon }));
            Assert.NotNull(Coupon.GetInfo("SITE5", "", "b", "013,001"));
            // Site c is not in a,b.
            Assert.Null(Coupon.GetInfo("SITE5", "", "c", "013,001"));
            siteCoupon.CouponCode = "SAVE10";
            // Renaming a coupon to a code already in use is refused.
            Assert.False(Coupon.Edit(new Dictionary<string, object> { { "info", siteCoupon }, { "changecode", true } }));

            GoldSaleOrder order = NewOrder("coupon", "013,009", 1000, 200);
            order.Promotion = new SaleOrderPromotion { Guid = Guid.NewGuid(), CouponCode = "SAVE10" };
            Assert.True(Order.Value.Add(order, null));
            SaleOrderInfo stored = Order.GetSaleOrderInfo(order.Guid);
            // 200 less 10 percent, a discount of 20, leaves 180, and both promotion flags are set.
            Assert.Equal(180m, stored.SaleTotalPrice);
            Assert.Equal((int)(PromotionType.促销规则 | PromotionType.优惠券), stored.PromotionType);
            Assert.Equal(20m, Order.Value.GetOrder(order.Guid).Promotion.CouponEnjoy);
            // Used + 0 reads the column as a number, and the test expects it boxed as a long.
            Assert.Equal(1L, Db.Scalar(db.File, "SELECT Used + 0 FROM SaleCouponInfo WHERE Guid = @p0", coupon.Guid));
        }

        [Fact]
        public void BudgetDayReportSetsRealisedSalesAgainstTheBudget()
        {
            DateTime start = new DateTime(2020, 3, 1), end = new DateTime(2020, 4, 1);
            // An income of 3100 budgeted from 1 March to 1 April, which is 31 days.
            Assert.True(Budget.AddBudgetInfo(new BudgetInfo { Guid = Guid.NewGuid(), GameCode = "031", InCome = 3100, Proffer = 310, StartTiem = start, EndTiem = end }));
            Assert.Equal(start, Budget.SelectBudgetInfoList(new GoldBudgetQuery { GameCodeList = new List<string> { "031" }, StartTime = start, EndTime = end }).Single().StartTiem);
            GoldSaleOrder order = NewOrder("budget", "031,001", 1000, 100);
            // The creation time puts the order inside the queried days.
            order.CreateTime = new DateTime(2020, 3, 10);
            Order.Value.Add(order, null);
            Db.Exec(db.File, "UPDATE SaleOrderInfo SET Status = @p0 WHERE Guid = @p1", (int)SaleOrderStatus.Complete, order.Guid);

            BudgetResult result = Budget.SelectGoldBudgetDayPeport(new GoldBudgetQuery { GameCodeList = new List<string> { "031" }, StartTime = new DateTime(2020, 3, 1), EndTime = new DateTime(2020, 3, 11),
                USDRate = 7, TypeEntity = new List<BudgetEntity> { new BudgetEntity { WebSiteType = "budget", WebSiteList = new List<string> { "budget" } } } });
            // 3100 / 31 = 100 a day, so the 10 days queried give 1000.
            Assert.Equal(1000m, result.DayBudget.Single().InCome);
            // The order price of 100 at USDRate 7 gives 700 realised.
            Assert.Equal(700m, result.DayRealization.Single().InCome);
            Assert.Equal(700m, result.WebSiteDayrealization.Single().WebSiteBudgetList.Single().InCome);
        }

        [Fact]
        public void B2BPricesAndCompletedOrders()
        {
            Guid user = Guid.NewGuid();
            Assert.True(B2B.setB2BPriceInfo(new List<B2BPriceSet> { new B2BPriceSet { UserGuid = user, GameServerCode = "013,010", PriceConfig = 0.5m } }));
            // Setting the same user and server again replaces the price, leaving one row with 0.6.
            Assert.True(B2B.setB2BPriceInfo(new List<B2BPriceSet> { new B2BPriceSet { UserGuid = user, GameServerCode = "013,010", PriceConfig = 0.6m } }));
            Assert.Equal(0.6m, B2B.getb2bPriceXML(user).Rows.Cast<DataRow>().Single()["PriceConfig"]);

            GoldSaleOrder paid = NewOrder("b2b", "013,010", 100, 5), open = NewOrder("b2b", "013,010", 100, 5);
            Order.Value.Add(paid, null);
            Order.Value.Add(open, null);
            Order.Value.PaymentPaypalSet(Payment(paid.Guid, 5, "Completed"), User());
            // Only the paid order is completed; the unpaid one stays WaitAssign, and the call
            // still returns true.
            Assert.True(B2B.OrderCompleteSet(new List<Guid> { paid.Guid, open.Guid }));
            Assert.Equal((int)SaleOrderStatus.Complete, Status(paid.Guid));
            Assert.Equal((int)SaleOrderStatus.WaitAssign, Status(open.Guid));
        }

        [Fact]
        public void WebSiteGuestsAreCountedOncePerDayAndLogged()
        {
            WebSiteGuestInfo guest = new WebSiteGuestInfo { Guid = Guid.NewGuid(), WebSiteMark = "guest", Date = new DateTime(2021, 1, 5), VisitorsCount = 10, VisitorsIPCount = 8, CreateTime = DateTime.Now };
            Assert.True(WebSiteGuest.WebSiteGuestAdd(guest, User()));
            // An update with no changes returns false.
            Assert.False(WebSiteGuest.WebSiteGuestUpdate(guest, User()));
            guest.VisitorsCount = 12;
            Assert.True(WebSiteGuest.WebSiteGuestUpdate(guest, User()));
            // The change log names the field with its old and new counts.
            Assert.Equal(new[] { "添加网站访客信息", "修改信息：网站访客数量由10改为12;" }, WebSiteGuest.SearchWebSiteGuestSearch(guest.Guid).Select(l => l.LogContent).ToArray());
            // A day that is already stored for the site adds nothing, so the returned list is
            // empty.
            Assert.Empty(WebSiteGuest.WebSiteGuestListAdd(new List<WebSiteGuestInfo> { new WebSiteGuestInfo { WebSiteMark = "guest", Date = new DateTime(2021, 1, 5) } }));
            Assert.Equal(12, WebSiteGuest.WebSiteGuestSearch(new Dictionary<WebSiteGuestInfo.Value, object> { { WebSiteGuestInfo.Value.WebSiteMark, "guest" } }).Single().VisitorsCount);
        }

        [Fact]
        public void AdvertisingIsSearchedAndSetAgainstSales()
        {
            DateTime day = new DateTime(2021, 2, 1);
            GameAdvertisingInfo google = new GameAdvertisingInfo { Guid = Guid.NewGuid(), WebSiteMark = "ads", GameCode = "041", ADType = 1, Date = day, Advertising = 30, ADClicks = 100 };
            Assert.True(GameAdvertising.GameAdvertisingAdd(google));
            Assert.True(GameAdvertising.GameAdvertisingAdd(new GameAdvertisingInfo { Guid = Guid.NewGuid(), WebSiteMark = "ads", GameCode = "041", ADType = 2, Date = day, Advertising = 20 }));
            Assert.Equal(google.Guid, GameAdvertising.GameAdvertisingSearch(new GoldSaleAdvertisingQuery { WebSiteMark = new List<string> { "ads" }, ADTypes = "1" }).Single().Guid);

            GoldSaleOrder order = NewOrder("ads", "041,001", 100, 80);
            order.CreateTime = day.AddHours(3);
            Order.Value.Add(order, null);
            Db.Exec(db.File, "UPDATE SaleOrderInfo SET Status = @p0 WHERE Guid = @p1", (int)SaleOrderStatus.Complete, order.Guid);
            // Profit 30 is the completed order's 80 less the 30 and 20 of advertising.
            DataRow profit = GameAdvertising.GlodSaleProfitAnalyse(new GoldSaleProfitQuery { StartTime = day, EndTime = day.AddDays(1) }).Rows.Cast<DataRow>().Single(r => (string)r["WebSiteMark"] == "ads");
            Assert.Equal(30m, profit["Profit"]);
        }

        [Fact]
        public void CrmAdjustmentsStandNextToTheDaysSales()
        {
            DateTime day = new DateTime(2021, 3, 1);
            // An adjustment with no fields set is refused.
            Assert.False(CRMSaleDataAnalysisBll.AddAdjustedInfo(new AdjustedDataInfo()));
            Assert.True(CRMSaleDataAnalysisBll.AddAdjustedInfo(new AdjustedDataInfo { Guid = Guid.NewGuid(), WebSiteMark = "crm", AdjustedDate = day, AdjustedValue = -15 }));
            GoldSaleOrder order = NewOrder("crm", "013,011", 100, 60);
            order.CreateTime = day.AddHours(2);
            Order.Value.Add(order, null);
            Db.Exec(db.File, "UPDATE SaleOrderInfo SET Status = @p0 WHERE Guid = @p1", (int)SaleOrderStatus.Complete, order.Guid);

            Hashtable query = new Hashtable { { AdjustedDataInfo.AdjustedDataInfos.BeginTime, day }, { AdjustedDataInfo.AdjustedDataInfos.EndTime, day.AddDays(1) }, { AdjustedDataInfo.AdjustedDataInfos.WebSiteMark, "crm" } };
            CRMAdjustedEntity entity = CRMSaleDataAnalysisBll.SearchAdjustedList(query).Single();
            // OrderValue holds the order's price, 60, not its gold value of 100.
            Assert.Equal(60m, entity.OrderValue);
            Assert.Equal(-15m, entity.AdjustedValue);
            query[AdjustedDataInfo.AdjustedDataInfos.EndTime] = day;
            // An empty day range gives null rather than an empty list.
            Assert.Null(CRMSaleDataAnalysisBll.SearchAdjustedList(query));
        }
    }
}
