/*
 * Runs a chain of GoldTrade scenarios against one fresh SQLite file, registered as the "PickGold"
 * connection string. It covers a CRM task plan, players and visits, stock and storage,
 * power-leveling orders, the server cache, account sales, system setup with login, and gold sales.
 * Every helper gets the file path so it can insert rows the business calls are given and read
 * results straight back with Db.Scalar. All scenarios share the database, so their order matters.
 * BLL.Common.RunAtForm is switched on for CRM, Account and Sale; CRM and Sale switch it off again,
 * while Account leaves it on through Sys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arguments;
using BLL.CRM;
using BLL.Gold.Sale;
using Entity;
using Model;

namespace Example
{
    /// <summary>Example.exe GoldTrade: a CRM task plan added, changed and read back through BLL.CRM.Task, then a short run of each area.</summary>
    public static class GoldTradeExample
    {
        public static void Run()
        {
            // The schema folder is GoldTrade, but the file is registered under the
            // connectionStrings name "PickGold", not as an appSettings key.
            string file = Db.Create("GoldTrade");
            Db.SetConnectionString("PickGold", Db.ConnectionString(file));
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu01" });

            // The Guid is kept so that Update and TaskGet address the same task.
            TaskInfo task = new TaskInfo { Guid = Guid.NewGuid(), Comment = "call VIP players", PlayerLevel = "VIP", ContactCyc = 7, TaskType = 1, TaskColor = "red" };
            Console.WriteLine("Task.Add: " + Task.Add(task, user));
            // Update gets a new TaskInfo with the same Guid, an empty PlayerLevel and TaskColor,
            // and ContactCyc left at 0; the TaskGet print shows which of these fields the stored
            // task kept.
            Console.WriteLine("Task.Update: " + Task.Update(new TaskInfo { Guid = task.Guid, Comment = "call VIP players weekly", PlayerLevel = string.Empty, TaskColor = string.Empty }, user));

            TaskInfo stored = Task.TaskGet(task.Guid);
            Console.WriteLine("Task.TaskGet: " + stored.Comment + " / level " + stored.PlayerLevel + " / every " + stored.ContactCyc + " days / by " + stored.ManageName);
            // Counts PlayerLog rows straight from the file, showing whether the two task calls
            // wrote log entries.
            Console.WriteLine("player log rows: " + Db.Scalar(file, "SELECT COUNT(*) FROM PlayerLog"));
            // Each helper adds to the same database, and Sys runs with RunAtForm left on by
            // Account, so reordering these calls changes what each one starts from.
            CRM(file);
            Stock(file);
            PL(file);
            Caching(file);
            Account(file);
            Sys(file);
            Sale(file);
        }

        /// <summary>CRM: two players added, one given a task plan (by its level) and a visit that is checked; its tasks and log printed.</summary>
        private static void CRM(string file)
        {
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu02" });
            // Both players use game code 013 before the comma in GameServerCode, the same prefix
            // that Sys and Sale use for their server codes.
            PlayerInfo anna = new PlayerInfo { Guid = Guid.NewGuid(), Email = "anna@example.com", PaypalEmail = "pay.anna@example.com", CharacterName = "Anna", PlayerLevel = "A", WebSiteMark = "site1", GameServerCode = "013,s1", Createtime = DateTime.Now };
            PlayerInfo bob = new PlayerInfo { Guid = Guid.NewGuid(), Email = "bob@example.com", PaypalEmail = "pay.bob@example.com", CharacterName = "Bob", PlayerLevel = "F", WebSiteMark = "site1", GameServerCode = "013,s2", Createtime = DateTime.Now };
            // RunAtForm stays on from here until the visit is checked, and is reset before the
            // task and log queries.
            BLL.Common.RunAtForm = true;
            Console.WriteLine("Player.PlayerAdd: " + Player.PlayerAdd(anna, user) + ", " + Player.PlayerAdd(bob, user));
            // A level-A plan, matching anna's PlayerLevel, which the TaskListGet query below uses
            // as its filter.
            Console.WriteLine("Task.Add (level A): " + Task.Add(new TaskInfo { Guid = Guid.NewGuid(), Comment = "call level A players", PlayerLevel = "A", ContactCyc = 3, TaskType = 1, TaskColor = "65280" }, user));

            Console.WriteLine("Player.SetPlayerWaitCheck (visit): " + Player.SetPlayerWaitCheck(new VisitCheckInfo { PlayerGuid = anna.Guid, Summary = "called, wants 10k gold" }, user));
            // The visit just added is found through the player's VisitCheckId; that id is passed
            // to the check and to the SQL that reads its Checked column.
            int visit = Player.GetInfo(anna.Guid).VisitCheckId;
            Console.WriteLine("Player.SetPlayerCheckSuccess (visit " + visit + "): " + Player.SetPlayerCheckSuccess(new Arguments.CRM.PlayerCheckArgs { PlayerGuid = anna.Guid, VisitCheckId = visit, ManagerName = "boss" }));
            // Status is cast to PlayerStatus so its name prints instead of a number.
            Console.WriteLine("Anna's status: " + (Model.CRM.PlayerStatus)Player.GetInfo(anna.Guid).Status + ", visit checked: " + Db.Scalar(file, "SELECT Checked FROM VisitCheckInfo WHERE Pid = @p0", visit));
            BLL.Common.RunAtForm = false;

            foreach (TaskInfo task in Task.TaskListGet(new Arguments.CRM.TaskQuery { PlayerLevel = anna.PlayerLevel }))
                Console.WriteLine("Anna's task: " + task.Comment + " every " + task.ContactCyc + " days");
            foreach (Model.PlayerLog log in BLL.CRM.PlayerLog.LogGet(new Arguments.CRM.PlayerLogQuery { PlayerGuid = anna.Guid }))
                Console.WriteLine("Anna's log: " + log.ManageName + ": " + log.LogContent);
        }

        /// <summary>
        /// A stock order booked in for a storage character, the gold stored, part of it taken out for a
        /// sale order, and the storage account printed.
        /// </summary>
        private static void Stock(string file)
        {
            // This user has a UserCode, unlike the CRM users, and every storage and stock call
            // below is given it along with the username.
            SysUser user = new SysUser(new UserSystemInfo { Username = "cangku01", UserCode = "C01" });
            GameAccountInfo account = new GameAccountInfo { Guid = Guid.NewGuid(), AccountName = "keeper01", GameCode = "WOW", AccountStatus = 1, Type = 1 };
            // account is passed by ref, and its Guid is read after the call for the part row and
            // every later lookup.
            BLL.Gold.Storage.Account.AccountAdd(ref account, user);
            Guid part = Guid.NewGuid();
            // The part row is inserted by SQL with StorageValue 0 under its own Guid;
            // AccountPartAdd is then handed a GameAccountPartInfo with that same Guid.
            Db.Exec(file, "INSERT INTO GameAccountPartInfo (Guid, GuidGameAccount, GameServerCode, FormType, StorageValue) VALUES (@p0, @p1, 'WOW001', 1, 0)", part, account.Guid);
            // The dictionary keys "partinfo" and "usingwebsite" are plain text; site mark 15995
            // matches the price row and the stock order below.
            BLL.Gold.Storage.Account.AccountPartAdd(new System.Collections.Generic.Dictionary<string, object> {
                { "partinfo", new GameAccountPartInfo { Guid = part, GuidGameAccount = account.Guid, CharacterName = "Keeper", GameServerCode = "WOW001", PartStatus = 1, IsB2B = 1, FormType = 1 } },
                { "usingwebsite", new System.Collections.Generic.List<string> { "15995" } } }, user);
            // A price row of 0.5 for 5000 on WOW001 and site 15995, the same pair the stock order
            // uses.
            Db.Exec(file, "INSERT INTO StockValuePrice (Guid, WebSiteMark, GameServerCode, StockPrice, StockValue, SetStockValue, StockStatus, StockType) VALUES (@p0, '15995', 'WOW001', 0.5, 5000, 5000, 0, 0)", Guid.NewGuid());

            // 1000 for 500 is 0.5 each, the same rate as the price row.
            StockOrderInfo order = new StockOrderInfo { Guid = Guid.NewGuid(), Code = "ST0001", WebSiteMark = "15995", GameServerCode = "WOW001", StockTotalValue = 1000, StockTotalPrice = 500 };
            // order goes by ref; GameAccountNickname is not set in the initializer, so the printed
            // name is whatever Add put there.
            Console.WriteLine("Stock.Order.Add: " + BLL.Gold.Stock.Order.Add(ref order, user) + " / receiving character " + order.GameAccountNickname);
            Console.WriteLine("Stock.Order.OfferSendSet: " + BLL.Gold.Stock.Order.OfferSendSet(order.Guid));
            // The whole 1000 goes into storage at 500, after OfferSendSet has run on the same
            // order Guid.
            StorageInInfo storagein = new StorageInInfo { Guid = Guid.NewGuid(), GuidOrder = order.Guid, TradeValue = 1000, TradePrice = 500, FormType = 1 };
            // The status is cast to StockOrderStatus so its name prints.
            Console.WriteLine("Stock.Order.InStorage: " + BLL.Gold.Stock.Order.InStorage(storagein, user) + " / order status " + (Arguments.Named.StockOrderStatus)BLL.Gold.Stock.Order.GetInfo(order.Guid).Status);

            Guid sale = Guid.NewGuid();
            // The sale order is inserted by SQL with status 2: 300 for 240, with an original price
            // of 250.
            Db.Exec(file, "INSERT INTO SaleOrderInfo (Guid, Code, WebSiteMark, GameServerCode, SaleTotalValue, SaleTotalPrice, OriginTotalPrice, Status) VALUES (@p0, 'SA0001', '15995', 'WOW001', 300, 240, 250, 2)", sale);
            // The stock-out links the sale order and the part; at the 0.5 buying rate, 300 taken
            // out would be worth 150 against the sale's 240.
            StorageOutInfo storageout = new StorageOutInfo { Guid = Guid.NewGuid(), GuidOrder = sale, GuidGameAccountPart = part, TradeValue = 300, FormType = 1, CreateUsername = user.Username };
            Console.WriteLine("Storage.StorageOut.Add: " + BLL.Gold.Storage.StorageOut.Add(storageout, user));
            foreach (ViewOutStorageListTable row in BLL.Gold.Storage.StorageOut.Value.GetViewList(new Arguments.StorageOutQuery { SaleOrderGuid = sale, OrderStatus = int.MinValue }, user))
                Console.WriteLine("  out " + row.OutStorageSum + " for " + row.SaleOrderCode + ", cost " + row.OutStorageCost + ", profit " + row.OutStorageProfit);

            // Lists the account's parts with the stored value and average price they hold after
            // the in and out movements.
            foreach (GameAccountPartInfo p in BLL.Gold.Storage.Account.GetAccountPartList(account, user))
                Console.WriteLine("Storage account " + account.AccountName + " / " + p.CharacterName + "@" + p.GameServerCode + ": " + p.StorageValue + " gold at " + p.StoragePriceAvg);
        }


        /// <summary>A level price set for a game, a power-leveling order priced from it, its payment checked.</summary>
        private static void PL(string file)
        {
            // Sets two bands for site pl-site and game WOW: levels 1-60 at 40 over 30 days and
            // 60-70 at 25 over 20 days. The Guid.Empty and null arguments are passed as they are.
            BLL.PL.Product.Level.Set("pl-site", "WOW", Guid.Empty, new List<PLGameLevel> {
                new PLGameLevel { LevelBegin = 1, LevelEnd = 60, LevelLPrice = 40, LevelTime = 30 },
                new PLGameLevel { LevelBegin = 60, LevelEnd = 70, LevelLPrice = 25, LevelTime = 20 } }, null);
            // Levels 1 to 70 run across both bands end to end.
            PLOrderProductInfo price = BLL.PL.Product.Level.GetPrice("pl-site", "WOW", Guid.Empty, 1, 70);
            Console.WriteLine("PL level price " + price.ItemName + ": " + price.ItemPrice + " in " + price.ItemTime + " days");

            // The order total and the single product both take the quoted ItemPrice.
            PLOrder order = new PLOrder { Guid = Guid.NewGuid(), Code = "PL0001", WebSiteMark = "pl-site", GameServerCode = "WOW", TotalPrice = price.ItemPrice,
                Product = new List<PLOrderProduct> { new PLOrderProduct { Guid = Guid.NewGuid(), ItemName = price.ItemName, ItemPrice = price.ItemPrice } } };
            // Added by ref with no user.
            Console.WriteLine("PL Order.Add: " + BLL.PL.Order.Add(ref order, null));
            // Staff with an empty ModuleList, not a null one.
            SysUser staff = new SysUser(new UserSystemInfo { Username = "kefu01", UserCode = "K01" }) { ModuleList = new List<string>() };
            // Edit first moves the order to PayNeedCheck, with CharacterLevel -1, so SetCheck is
            // called on an order in that status.
            BLL.PL.Order.Edit(new PLOrderInfo { Guid = order.Guid, Status = (int)Arguments.Named.PLOrderStatus.PayNeedCheck, CharacterLevel = -1 }, staff);
            Console.WriteLine("PL Order.SetCheck: " + BLL.PL.Order.SetCheck(new Arguments.PLOrderHandleArgs { OrderGuid = order.Guid }, staff));

            PLOrder stored = BLL.PL.Order.GetOrder(order.Guid, staff);
            // The status is cast to PLOrderStatus for its name; Product.Count shows how many
            // products GetOrder loaded back.
            Console.WriteLine("PL order " + stored.Code + ": " + (Arguments.Named.PLOrderStatus)stored.Status + ", " + stored.TotalPrice + ", products " + stored.Product.Count);
        }

        /// <summary>The game-server cache before and after a server is added and the Trigger's refresh reloads it.</summary>
        private static void Caching(string file)
        {
            // Rebuilt on each call from the cached server list: codes sorted and joined in
            // brackets, so codes a and b print as "[a, b]".
            Func<string> cached = () => "[" + string.Join(", ", BLL.Sys.Game.GetGameServerList().Select(s => s.Code).OrderBy(c => c)) + "]";
            Console.WriteLine("servers cached: " + cached());
            // The handler is attached before the add and the refresh, so a raise during either one
            // is printed.
            BLL.Trigger.SysCacheInit += () => Console.WriteLine("Trigger.SysCacheInit raised");
            // server goes in without an ItemID; the next line prints the value it holds after
            // GameServerAdd.
            GameServerInfo server = new GameServerInfo { Guid = Guid.NewGuid(), Code = "WOW,US-Stormrage", ServerNameMain = "Stormrage", ServerStatus = 1 };
            Console.WriteLine("Game.GameServerAdd: " + BLL.Sys.Game.GameServerAdd(server) + ", item id " + server.ItemID);
            // The list is read again before ReInit_Sys and once more after it, so the two lines
            // show what the refresh changes.
            Console.WriteLine("servers cached before the refresh: " + cached());
            BLL.CacheManager.ReInit_Sys();
            Console.WriteLine("servers cached after the refresh: " + cached());
        }

        /// <summary>A game account with two properties, sold through an account sale order.</summary>
        private static void Account(string file)
        {
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu01", UserCode = "K01" });
            // RunAtForm is switched on here and not switched off, so it is still on in Sys.
            BLL.Common.RunAtForm = true;
            Entity.Account account = new Entity.Account { Guid = Guid.NewGuid(), RealID = "R-1001", ID = "hero01", AccountName = "hero01@mail", GameServerCode = "WOW-US-01", RoleName = "Thrall", RoleLevel = 80, SalePrice = 120m, Status = 1, WebSiteGuid = "site-1" };
            // The second property's Type comes from AccountConfigType.密码 rather than the literal 1
            // used by the first.
            account.Apvalues = new List<AccountPropertyValue>
            {
                new AccountPropertyValue { ConfigTypeName = "Race", Value = "Orc", Type = 1 },
                new AccountPropertyValue { ConfigTypeName = "Password", Value = "s3cret", Type = (int)Arguments.Named.AccountConfigType.密码 },
            };
            Console.WriteLine("Account.Add: " + BLL.Account.Account.Add(account, user));

            // AccountInfoGuid ties the order to the account, and its 120 total equals the
            // account's SalePrice.
            AccountSaleOrder order = new AccountSaleOrder { Guid = Guid.NewGuid(), AccountInfoGuid = account.Guid, Code = "AS-1001", FullName = "John Smith", PaypalEmail = "john@example.com", GameServerCode = "WOW-US-01", SaleTotalPrice = 120m };
            Console.WriteLine("SaleOrder.Add: " + BLL.Account.SaleOrder.Add(order, user));
            // Payment and then completion, both on order.Guid; the payment is 120 from the same
            // address as the order's PaypalEmail.
            Console.WriteLine("SaleOrder.OrderPayMent: " + BLL.Account.SaleOrder.OrderPayMent(new PaymentPaypal { Guid = Guid.NewGuid(), GuidOrder = order.Guid, Price = 120m, PriceEmail = "john@example.com" }, user));
            Console.WriteLine("SaleOrder.OrderComplete: " + BLL.Account.SaleOrder.OrderComplete(new AccountOrderHandleArgs { OrderGuid = order.Guid, Log = "delivered" }, user));

            Entity.Account stored = BLL.Account.Account.AccountSelect(account.Guid);
            // SalePrice prints with two decimals, so 120 prints as 120.00.
            Console.WriteLine("account " + stored.RealID + ": " + stored.RoleName + " level " + stored.RoleLevel + ", status " + stored.Status + ", price " + stored.SalePrice.ToString("0.00"));
            foreach (AccountPropertyValue value in stored.Apvalues)
                Console.WriteLine("  property " + value.ConfigTypeName + " = '" + value.Value + "'");
            AccountSaleOrder sold = BLL.Account.SaleOrder.OrderInfoSelect(order.Guid);
            Console.WriteLine("order " + sold.Code + ": status " + sold.Status + ", paid " + sold.Pay.Price.ToString("0.00") + " by " + sold.Pay.PriceEmail);
            foreach (AccountOrderLog log in sold.Loglist)
                Console.WriteLine("  log [" + log.OrderStatus + "] " + log.LogContent + " (" + log.CreateUsername + ")");
        }

        /// <summary>A game with a server, a site, a user in a role holding both; the user logs in.</summary>
        private static void Sys(string file)
        {
            // Written before any login, so both Login calls run with isLoginCheck set to "true".
            Db.SetAppSetting("isLoginCheck", "true");
            // The game code 013 reappears as the prefix of the server code below.
            Console.WriteLine("Game.GameAdd: " + BLL.Sys.Game.GameAdd(new GameInfo { Guid = Guid.NewGuid(), Code = "013", GameNameMain = "World of Warcraft", GameStatus = 1 }, null));
            GameServerInfo server = new GameServerInfo { Guid = Guid.NewGuid(), Code = "013,EU-Ragnaros", ServerNameMain = "Ragnaros", ServerStatus = 1 };
            Console.WriteLine("Game.GameServerAdd: " + BLL.Sys.Game.GameServerAdd(server) + " (item " + server.ItemID + ")");
            Console.WriteLine("WebSite.Add: " + BLL.Sys.WebSite.Add(new WebSiteInfo { Guid = Guid.NewGuid(), SiteMark = "GoldShop", SiteName = "Gold Shop", SiteStatus = 1 }));

            RoleInfo role = new RoleInfo { Guid = Guid.NewGuid(), RoleName = "EU sales", Status = 1 };
            // The role is tied to site GoldShop and to this server's Code through GuidRole in both
            // relation lists; the two nulls are passed as they are.
            BLL.Sys.User.Role.Add(role, null, new System.Collections.Generic.List<RoleSiteRaletion> { new RoleSiteRaletion { Guid = Guid.NewGuid(), GuidRole = role.Guid, WebSiteMark = "GoldShop" } },
                new System.Collections.Generic.List<RoleGameServerRelation> { new RoleGameServerRelation { Guid = Guid.NewGuid(), GuidRole = role.Guid, GameServerCode = server.Code } }, null);
            UserSystemInfo info = new UserSystemInfo { Guid = Guid.NewGuid(), UserCode = "sales01", Username = "Sales One", Password = "secret", Status = 1, CreateTime = DateTime.Now };
            // The user-to-role link uses the role's Guid and the user's Guid.
            Console.WriteLine("User.Add: " + BLL.Sys.User.Add(info, new System.Collections.Generic.List<UserRoleRelation> { new UserRoleRelation { Guid = Guid.NewGuid(), GuidRole = role.Guid, GuidUser = info.Guid } }, null));

            string msg = null;
            // The first array item is the UserCode, not the Username. A null result prints msg;
            // any other result prints "?".
            Console.WriteLine("User.Login with a wrong password: " + (BLL.Sys.User.Login(new[] { "sales01", "wrong" }, ref msg) == null ? msg : "?"));
            SysUser login = BLL.Sys.User.Login(new[] { "sales01", "secret" }, ref msg);
            Console.WriteLine("User.Login: " + login.Username + ", servers " + string.Join(" / ", login.GameAndServerList) + ", sites " + string.Join(" / ", login.WebSiteMarkList));
            // LoginCount is read straight from SysUserLoginCheck for this user's Guid.
            Console.WriteLine("logins recorded: " + Db.Scalar(file, "SELECT LoginCount FROM SysUserLoginCheck WHERE UserInfoGuid = @p0", info.Guid));
        }

        /// <summary>A site sells gold of a server at the price it sets; the order is paid, checked, shipped and printed with its log.</summary>
        private static void Sale(string file)
        {
            BLL.Common.RunAtForm = true;
            // Both caches are initialized before the product and price are set.
            BLL.CacheManager.Init_Sale();
            BLL.CacheManager.Init_Sys();
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu01", UserCode = "K01" }) { ModuleList = new List<string>() };
            // The site is goldshop in lower case, as in the price and the order below, while the
            // Sys site is GoldShop.
            SaleProductInfo product = new SaleProductInfo { Guid = Guid.NewGuid(), WebSiteMark = "goldshop", GameCode = "013", ProductName = "1000 gold", ProductValue = 1000, ProductRatio = 1, ProductStatus = 1 };
            BLL.Gold.Sale.Product.Add(product);
            // The server price is 48, while the order below is placed at 50 for the same 1000.
            Price.Set(new List<SalePrice> { new SalePrice { WebSiteMark = "goldshop", GameServerCode = "013,001", GuidProduct = product.Guid, SaleProductPrice = 48 } });
            Guid part = Guid.NewGuid();
            // A part on the same server holding 5000 at 0.03; OutStorage later takes 1000 from it.
            Db.Exec(file, "INSERT INTO GameAccountPartInfo (Guid, GameServerCode, CharacterName, StorageValue, StoragePriceAvg) VALUES (@p0, '013,001', 'bank1', 5000, 0.03)", part);

            GoldSaleOrder order = new GoldSaleOrder { Guid = Guid.NewGuid(), Code = "20240501120000000001", WebSiteMark = "goldshop", GameServerCode = "013,001", Email = "ann@example.com",
                Fullname = "Ann Buyer", PhoneOne = "555-0100", PhoneTwo = "", PayMethod = "PayPal", CharacterName = "Ann", SaleTotalValue = 1000, SaleTotalPrice = 50,
                Product = new List<SaleOrderProduct> { new SaleOrderProduct { ProductName = "1000 gold", ProductNumber = 1000, ProductPrice = 50 } } };
            Console.WriteLine("Order.Add: " + Order.Value.Add(order, null));
            Console.WriteLine("Order.PaymentPaypalSet: " + Order.Value.PaymentPaypalSet(new PaymentPaypal { Guid = Guid.NewGuid(), GuidOrder = order.Guid, Price = 50, PriceId = "TX1001", PriceStatus = "Completed", PriceTime = DateTime.Now }, user));
            // CreateTime is not set in the initializer, so OrderTime gets whatever Add left on the
            // order object.
            Console.WriteLine("Order.SetCheck: " + Order.Value.SetCheck(new GoldSaleOrderHandleArgs { OrderGuid = order.Guid, OrderTime = order.CreateTime }, user));
            // OutValue 1000 equals the order's SaleTotalValue, StorageValue 5000 equals the part's
            // inserted stock, and PartGuid points at that row.
            Dictionary<string, object> item = new Dictionary<string, object> { { "OrderGuid", order.Guid }, { "PartGuid", part }, { "OutValue", 1000m }, { "BonusResend", "0" },
                { "IsStorageCheck", false }, { "StorageValue", 5000m }, { "GameServerCode", "013,001" } };
            Console.WriteLine("Order.OutStorage: " + Order.Value.OutStorage(new GoldSaleOrderHandleArgs { OtherData = new List<Dictionary<string, object>> { item } }, user));

            GoldSaleOrder stored = Order.Value.GetOrder(order.Guid, true, true);
            Console.WriteLine("order " + stored.Code + ": " + stored.SaleTotalValue + " gold on " + stored.GameServerCode + " for " + stored.SaleTotalPrice + ", paid " + stored.PaymentInfo.Price
                + " (" + stored.PaymentInfo.PriceId + "), shipped " + stored.GivenValue + ", status " + (Named.SaleOrderStatus)stored.Status + " (" + stored.Status + ")");
            foreach (SaleOrderLog log in stored.LogList)
                Console.WriteLine("  log [" + log.OrderStatus + "] " + log.CreateUsername + ": " + log.LogConetent);
            // Switched off at the end of the last scenario.
            BLL.Common.RunAtForm = false;
        }
    }
}
