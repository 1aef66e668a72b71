/*
 * Integration tests for the game-account trading layer, run against the database of the shared
 * GoldTradeDb fixture. Accounts are created through BLL.Account.Account with a fixed operator,
 * then read back, searched, indexed per site, sold through sale orders, taken in through stock
 * orders and summed in reports. Raw SQL through Db checks the log and property rows these calls
 * leave behind. The customer, player and item tests follow the same pattern of add, change, search
 * and delete. Each test uses its own RealID and server-code prefix, so rows left by other tests in
 * the shared database stay out of its searches and counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Arguments;
using BLL.Account;
using BLL.Customer;
using BLL.Item;
using Entity;
using Example;
using Model;
using Xunit;
using Named = Arguments.Named;

namespace GoldTrade.Tests
{
    /// <summary>Game accounts, their orders and reports, customers and items (area Account).</summary>
    [Collection("GoldTrade")]
    public class AccountTests
    {
        /// <summary>
        /// Shared fixture; only its File path is used, for the raw SQL checks.
        /// </summary>
        private readonly GoldTradeDb db;

        public AccountTests(GoldTradeDb db)
        {
            this.db = db;
        }

        /// <summary>
        /// Operator passed to every call that takes a user; its Username is what a stored account
        /// reports as OperateName.
        /// </summary>
        private static readonly SysUser User = new SysUser(new UserSystemInfo { Username = "kefu02", UserCode = "K02" });

        /// <summary>
        /// Builds an on-sale account with Status 1 and SalePrice 100, deriving ID and WebSiteGuid
        /// from the real ID and server code. Account REP-1 on REP-01 therefore gets site-REP-01,
        /// the key the report test counts by. The part of the server code before the dash matches
        /// the GameCode used in queries, as SRC-01 matches SRC.
        /// </summary>
        private static Entity.Account NewAccount(string realId, string server, params AccountPropertyValue[] values)
        {
            return new Entity.Account
            {
                Guid = Guid.NewGuid(), RealID = realId, ID = realId + "-id", GameServerCode = server, RoleName = "Jaina", RoleLevel = 60, SalePrice = 100m,
                Status = 1, WebSiteGuid = "site-" + server, AccountDescription = string.Empty, Remark = string.Empty, IamgeUrl = string.Empty,
                Apvalues = values,
            };
        }

        private static AccountPropertyValue Value(string name, string value, int type)
        {
            return new AccountPropertyValue { ConfigTypeName = name, Value = value, Type = type };
        }

        /// <summary>
        /// Values of this property type are stored encrypted with BLL.Common.Key, and the tests
        /// read them back through DESDeCode.
        /// </summary>
        private const int Password = (int)Named.AccountConfigType.密码;

        [Fact]
        public void AddStoresTheAccountItsPropertiesAndALog()
        {
            Entity.Account account = NewAccount("ADD-1", "ADD-01", Value("Race", "Orc", 1), Value("Password", "pw1", Password));
            // One Add call writes the account, both property values and a single operation log
            // row.
            Assert.True(BLL.Account.Account.Add(account, User));

            Entity.Account stored = BLL.Account.Account.AccountSelect(account.Guid);
            Assert.Equal("ADD-1", stored.RealID);
            Assert.Equal("kefu02", stored.OperateName);
            Assert.Equal(2, stored.Apvalues.Count);
            string secret = BLL.Account.Account.PropertyListSelect(account.Guid, Named.AccountConfigType.密码).Single().Value;
            Assert.NotEqual("pw1", secret);
            Assert.Equal("pw1", BLL.Common.DESDeCode(secret, BLL.Common.Key));
            Assert.Equal(1L, Db.Scalar(db.File, "SELECT COUNT(*) FROM AccountOperationLog WHERE LogContent = @p0", "添加帐号 【帐号真实ID：ADD-1】"));
        }

        [Fact]
        public void AddRefusesARealIdOnSaleUntilTheInterfaceTakesItOff()
        {
            Entity.Account first = NewAccount("DUP-1", "DUP-01");
            Assert.True(BLL.Account.Account.Add(first, User));
            // A second account with the same RealID is refused while the first is still on sale,
            // and an account with no fields set is refused too.
            Assert.False(BLL.Account.Account.Add(NewAccount("DUP-1", "DUP-01"), User));
            Assert.False(BLL.Account.Account.Add(new Entity.Account(), User));

            // Setting status 2 by RealId takes the first account off sale and logs this against
            // its Guid; after that the same RealID can be added again.
            Assert.True(BLL.Account.Account.AccountStatusUpdate(new Dictionary<string, object> { { "RealId", "DUP-1" }, { "Status", 2 } }));
            Assert.True(BLL.Account.Account.Add(NewAccount("DUP-1", "DUP-01"), User));
            Assert.Equal(1L, Db.Scalar(db.File, "SELECT COUNT(*) FROM AccountOperationLog WHERE AccountGuid = @p0 AND LogContent = '接口下架帐号'", first.Guid));
        }

        [Fact]
        public void EditWritesTheChangesAndKeepsRealIdsUnique()
        {
            Entity.Account account = NewAccount("EDIT-1", "EDIT-01");
            BLL.Account.Account.Add(account, User);
            BLL.Account.Account.Add(NewAccount("EDIT-2", "EDIT-01"), User);

            account.RoleLevel = 70;
            // Edit replaces the property list rather than merging it, so Human becomes the only
            // value.
            account.Apvalues = new List<AccountPropertyValue> { Value("Race", "Human", 1) };
            Assert.True(BLL.Account.Account.Edit(account, User));
            Entity.Account stored = BLL.Account.Account.AccountSelect(account.Guid);
            Assert.Equal(70, stored.RoleLevel);
            Assert.Equal("Human", stored.Apvalues.Single().Value);
            // The log text records the level change from 60 to 70.
            Assert.Equal(1L, Db.Scalar(db.File, "SELECT COUNT(*) FROM AccountOperationLog WHERE AccountGuid = @p0 AND LogContent LIKE '%角色等级由60改为70%'", account.Guid));

            // Changing the RealID to EDIT-2, which another account already holds, is refused.
            account.RealID = "EDIT-2";
            Assert.False(BLL.Account.Account.Edit(account, User));
        }

        [Fact]
        public void SearchFiltersPagesAndCarriesEachAccountsProperties()
        {
            for (int i = 1; i <= 3; i++)
                BLL.Account.Account.Add(NewAccount("SRCH-" + i, "SRC-0" + i, Value("Race", "Elf" + i, 1)), User);
            // GameCode SRC matches the three servers SRC-01 to SRC-03. With PageSize 2 the second
            // page holds one account, while count reports all 3.
            AccountQuery query = new AccountQuery { GameCode = "SRC", Status = new[] { 1 }, AccountType = -1, AccountFromType = -1, PageSize = 2, PageIndex = 2, SortBy = "RealID" };

            int count;
            // The sort returns RealIDs in descending order here: page 1 is SRCH-3 and SRCH-2, and
            // page 2 holds only SRCH-1.
            Assert.Equal("SRCH-1", BLL.Account.Account.AccountListSearch(query, out count).Single().RealID);
            Assert.Equal(3, count);

            query.PageIndex = 1;
            // AccountEntitySearch fills Pvs with each account's properties, so page 1 yields Elf3
            // then Elf2.
            List<Entity.Account> page = BLL.Account.Account.AccountEntitySearch(query, out count);
            Assert.Equal(new[] { "Elf3", "Elf2" }, page.Select(a => a.Pvs.Single().Value));
            // AccountEntitySelect takes the same query and returns SRCH-1 and SRCH-2. It reports
            // the total through query.RecordCount instead of an out parameter.
            Assert.Equal(new[] { "SRCH-1", "SRCH-2" }, BLL.Account.Account.AccountEntitySelect(query).Select(a => a.RealID));
            Assert.Equal(3, query.RecordCount);
        }

        [Fact]
        public void DeleteRemovesTheAccountsAndTheirProperties()
        {
            Entity.Account account = NewAccount("DEL-1", "DEL-01", Value("Race", "Orc", 1));
            BLL.Account.Account.Add(account, User);

            // Delete takes a list and removes the property rows together with the account, after
            // which AccountSelect returns null.
            Assert.True(BLL.Account.Account.Delete(new List<AccountInfo> { account }, User));
            Assert.Null(BLL.Account.Account.AccountSelect(account.Guid));
            Assert.Equal(0L, Db.Scalar(db.File, "SELECT COUNT(*) FROM AccountPropertyValue WHERE AccountGuid = @p0", account.Guid));
        }

        [Fact]
        public void PasswordSetChangesOnePasswordKeepsTheOthersAndNeedsStatusZero()
        {
            // Two properties share the password type; the later call changes only the one whose
            // name matches.
            Entity.Account account = NewAccount("PWD-1", "PWD-01", Value("Password", "old", Password), Value("Bank", "bank", Password));
            // Passwords can only be set while the status is 0, so the account is added with that
            // status.
            account.Status = 0;
            BLL.Account.Account.Add(account, User);

            // The Account field becomes the stored AccountName, checked as login below.
            AccountPwd pwd = new AccountPwd { AccountGuid = account.Guid, Account = "login", ValueList = new List<AccountPropertyValue> { Value("Password", "new", Password) } };
            Assert.True(BLL.Account.Account.AccountPwdSet(pwd));
            Dictionary<string, string> values = BLL.Account.Account.PropertyListSelect(account.Guid).ToDictionary(v => v.ConfigTypeName, v => BLL.Common.DESDeCode(v.Value, BLL.Common.Key));
            Assert.Equal("new", values["Password"]);
            Assert.Equal("bank", values["Bank"]);
            Assert.Equal("login", BLL.Account.Account.AccountSelect(account.Guid).AccountName);

            // Once the status moves to 1, the same request is refused.
            BLL.Account.Account.AccountStatusUpdate(new Dictionary<string, object> { { "RealId", "PWD-1" }, { "Status", 1 } });
            Assert.False(BLL.Account.Account.AccountPwdSet(pwd));
        }

        [Fact]
        public void ConfigsKeepTheirPropertiesAndAreListedByGameCodes()
        {
            AccountConfig config = new AccountConfig { Guid = Guid.NewGuid(), GameCode = "CFA", Name = "Race", Type = 1, ShowType = (int)Model.ARule.AccountGameConfig.ShowType_Enum.图标 };
            config.Properties = new List<AccountProperty> { new AccountProperty { Value = "Orc" }, new AccountProperty { Value = "Elf" } };
            // EntityAdd stores the config together with its two properties; ConfigAdd below stores
            // a config without any.
            Assert.True(Config.EntityAdd(config));
            Assert.True(Config.ConfigAdd(new AccountGameConfig { Guid = Guid.NewGuid(), GameCode = "CFB", Name = "Class", TypeName = string.Empty, WebSiteGuid = string.Empty }));

            Assert.Equal(2, Config.EntitySelect("CFA", -1, null).Single().Properties.Count);
            // ConfigListSelect takes the game codes as one string and returns the configs of both.
            Assert.Equal(new[] { "CFA", "CFB" }, Config.ConfigListSelect("CFA, 'CFB'").Select(c => c.GameCode).OrderBy(c => c));
            AccountProperty orc = Config.PropertyListSelect("CFA").Single(p => p.Value == "Orc");
            // PropertyEdit sets the image name of Orc; only the image is checked afterwards.
            Assert.True(Config.PropertyEdit(new AccountProperty { Guid = orc.Guid, ImageName = "orc.png", Value = string.Empty }));
            Assert.Equal("orc.png", Config.PropertySelect(orc.Guid).ImageName);

            // Deleting the config also removes its properties, and a second delete of the same
            // Guid returns false.
            Assert.True(Config.ConfigDelete(config.Guid));
            Assert.Null(Config.EntitySelect(config.Guid));
            Assert.Null(Config.PropertySelect(orc.Guid));
            Assert.False(Config.ConfigDelete(config.Guid));
        }

        [Fact]
        public void IndexNumbersPickTheAccountsOfASite()
        {
            Guid site = Guid.NewGuid(), copy = Guid.NewGuid(), copy2 = Guid.NewGuid();
            List<AccountIndexInfo> index = new List<AccountIndexInfo>();
            for (int i = 1; i <= 3; i++)
            {
                Entity.Account account = NewAccount("IDX-" + i, "IDX-01");
                BLL.Account.Account.Add(account, User);
                // One index row per account, numbered 1 to 3 on the same site.
                index.Add(new AccountIndexInfo { Guid = Guid.NewGuid(), AccountGuid = account.Guid, AccountIndex = i, GameCode = "IDX", WebSiteGuid = site });
            }
            Assert.True(AccountIndex.Add(index));
            // Update maps an index row's Guid to a new number, so IDX-1 moves from 1 to 9.
            Assert.True(AccountIndex.Update(new Dictionary<Guid, int> { { index[0].Guid, 9 } }));

            // The index range 1 to 3 now covers only IDX-2 and IDX-3, because IDX-1 sits at 9.
            Assert.Equal(new[] { "IDX-2", "IDX-3" }, AccountIndex.GetAccountListByIndex(site, 1, 3).Select(a => a.RealID));
            Assert.Equal(3, AccountIndex.List(new AccountIndexQuery { ID = "IDX-", WebSiteGuidList = new List<string> { site.ToString() } }).Rows.Count);
            // Copying puts the three index rows on each target site in the dictionary.
            Assert.True(AccountIndex.AccountIndexListCopy(new Dictionary<Guid, IList<AccountIndexInfo>> { { copy, index }, { copy2, index } }));
            Assert.Equal(3, AccountIndex.GetAccountIndexListBySite(copy).Count);
            Assert.Equal(3, AccountIndex.GetAccountIndexListBySite(copy2).Count);
            // After the row numbered 2 is deleted, the range 2 to 2 matches nothing and the call
            // returns null, not an empty list.
            Assert.True(AccountIndex.Delete(index[1].Guid));
            Assert.Null(AccountIndex.GetAccountListByIndex(site, 2, 2));
        }

        /// <summary>
        /// Adds a sale order of 80 for the account and pays it in full through PayPal, which moves
        /// the order to status 1.
        /// </summary>
        private static AccountSaleOrder SellOrder(Entity.Account account, string code)
        {
            AccountSaleOrder order = new AccountSaleOrder { Guid = Guid.NewGuid(), AccountInfoGuid = account.Guid, Code = code, GameServerCode = account.GameServerCode, SaleTotalPrice = 80m, WebSiteMark = "us" };
            SaleOrder.Add(order, User);
            SaleOrder.OrderPayMent(new PaymentPaypal { Guid = Guid.NewGuid(), GuidOrder = order.Guid, Price = 80m }, User);
            return order;
        }

        [Fact]
        public void SaleOrderPaidAndCompletedSellsTheAccountAndClearsItsPasswords()
        {
            Entity.Account account = NewAccount("SALE-1", "SAL-01", Value("Race", "Orc", 1), Value("Password", "pw", Password));
            BLL.Account.Account.Add(account, User);
            AccountSaleOrder order = SellOrder(account, "AS-SALE-1");
            Assert.Equal(1, SaleOrder.OrderInfoSelect(order.Guid).Status);

            // Completing the paid order sets both the order and the account to status 2. It also
            // empties the password value while the Race value stays.
            Assert.True(SaleOrder.OrderComplete(new AccountOrderHandleArgs { OrderGuid = order.Guid }, User));
            AccountSaleOrder sold = SaleOrder.OrderInfoSelect(order.Guid);
            Assert.Equal(2, sold.Status);
            Assert.Equal(80m, sold.Pay.Price);
            Assert.Equal(2, sold.Accountinfolist.Single().Status);
            // Sorted by Type, Race (type 1) comes first, followed by the now-empty password
            // property.
            Assert.Equal(new[] { "Orc", string.Empty }, BLL.Account.Account.PropertyListSelect(account.Guid).OrderBy(v => v.Type).Select(v => v.Value));

            int count, pages;
            // Search takes status filters and paging, and returns the total through count.
            Assert.Equal("AS-SALE-1", SaleOrder.Search(new AccountSaleOrderQuery { Code = "AS-SALE-1", Status = new[] { 2 }, PageSize = 10, PageIndex = 1 }, User, out count, out pages).Single().Code);
            Assert.Equal(1, count);
        }

        [Fact]
        public void SaleOrderAddedWithoutAPhoneIsEdited()
        {
            Entity.Account account = NewAccount("SALE-3", "SAL-03");
            BLL.Account.Account.Add(account, User);
            // The order is read back before editing, and Edit then stores the phone that was
            // missing when the order was added.
            AccountSaleOrder order = SaleOrder.OrderInfoSelect(SellOrder(account, "AS-SALE-3").Guid);
            order.Phone = "555-0101";
            Assert.True(SaleOrder.Edit(order, User));
            Assert.Equal("555-0101", SaleOrder.OrderInfoSelect(order.Guid).Phone);
        }

        [Fact]
        public void SaleOrderStatusRulesRefuseWrongMoves()
        {
            Entity.Account account = NewAccount("SALE-2", "SAL-02");
            BLL.Account.Account.Add(account, User);
            AccountSaleOrder order = SellOrder(account, "AS-SALE-2");
            AccountOrderHandleArgs args = new AccountOrderHandleArgs { OrderGuid = order.Guid };

            // A further payment without a price is refused for the order that SellOrder already
            // paid.
            Assert.False(SaleOrder.OrderPayMent(new PaymentPaypal { Guid = Guid.NewGuid(), GuidOrder = order.Guid }, User));
            // From the problem state the order can be refunded once; a second refund and a later
            // completion are both refused.
            Assert.True(SaleOrder.OrderProblem(args, User));
            Assert.True(SaleOrder.OrderRefund(args, User));
            Assert.False(SaleOrder.OrderRefund(args, User));
            Assert.False(SaleOrder.OrderComplete(args, User));
            // The refund puts the account back on sale with status 1 and index -2.
            AccountInfo released = BLL.Account.Account.AccountSelect(account.Guid);
            Assert.Equal(1, released.Status);
            Assert.Equal(-2, released.AccountIndex);
        }

        [Fact]
        public void StockOrderTakesTheAccountInAndIsPaidOnlyAfterReceiving()
        {
            Entity.Account account = NewAccount("STK-1", "STK-01");
            AccountStockOrderInfo info = new AccountStockOrderInfo { Guid = Guid.NewGuid(), Code = "ST-1", AccountInfoGuid = account.Guid, GameServerCode = "STK-01", PaypalEmail = "seller@example.com", OrderType = 1 };
            // The account travels inside the stock order rather than being added first.
            Assert.True(StockOrder.Add(new AccountStockOrder(info, account, null), User));
            AccountOrderHandleArgs args = new AccountOrderHandleArgs { OrderGuid = info.Guid, WebSiteGuid = Guid.NewGuid(), OtherData = new List<decimal> { 120m, 90m } };

            // Paying before receiving is refused. Receiving marks the account's SoldStatus as
            // have, and only then does payment complete the order.
            Assert.False(StockOrder.OrderPay(args, User));
            Assert.True(StockOrder.OrderReceiving(args, User));
            Assert.Equal((int)Named.AccountSaleStockType.have, Convert.ToInt32(Db.Scalar(db.File, "SELECT SoldStatus FROM AccountInfo WHERE Guid = @p0", account.Guid)));
            Assert.True(StockOrder.OrderPay(args, User));
            Assert.Equal((int)Named.AccountStockOrderStatus.completed, StockOrder.OrderInfoSelect(info.Guid).Status);

            int count;
            Assert.Equal("seller@example.com", StockOrder.OrderInfoListSelect(new AccountStockOrderQuery { Code = "ST-1", OrderType = -1 }, out count, User).Single().PaypalEmail);
            // Order tracking by email also finds stock orders, matched on the seller's PayPal
            // address.
            Assert.Equal("ST-1", SaleOrder.AccountOrderTracking(new AccountOrderTracingQuery { Email = "seller@example.com" }).StockOrderList.Single().Code);
        }

        [Fact]
        public void PlayerListingsAreSearchedAndManagersKept()
        {
            Guid manager = Guid.NewGuid();
            Assert.True(Player.AddManager(new AccountManageInfo { Guid = manager, ManageName = "lily" }));
            Assert.True(Player.UpdateManager(new AccountManageInfo { Guid = manager, ManageName = "lucy" }));
            Assert.Contains(Player.SearchManager(), m => m.ManageName == "lucy");

            AccountPlayerInfo player = new AccountPlayerInfo { Guid = Guid.NewGuid(), Manageguid = manager, FullName = "Ann", WebSiteMark = "plr", PlayerType = 2, CreateTime = DateTime.Now };
            Assert.True(Player.AddPlayer(player));
            Player.AddPlayer(new AccountPlayerInfo { Guid = Guid.NewGuid(), Manageguid = manager, FullName = "Bob", WebSiteMark = "plr", PlayerType = 1, CreateTime = DateTime.Now });
            // Filtering by site mark and PlayerType 2 leaves only Ann, on one page.
            AccountPlayerEntity found = Player.SearchPlayer(new AccountPlayerQuery { WebSiteMark = new List<string> { "plr" }, PlayerType = 2, PageIndex = 1, PageSize = 10 });
            Assert.Equal("Ann", found.List.Single().FullName);
            Assert.Equal(1, found.Pagecount);

            Assert.True(Player.DeletePlayer(player.Guid));
            Assert.True(Player.DeleteManager(manager));
            // With Ann and the manager deleted, the search returns null rather than an empty
            // entity.
            Assert.Null(Player.SearchPlayer(new AccountPlayerQuery { Manageguid = manager, PlayerType = 2 }));
        }

        [Fact]
        public void ReportsCountAndSumTheAccounts()
        {
            BLL.Account.Account.Add(NewAccount("REP-1", "REP-01"), User);
            BLL.Account.Account.Add(NewAccount("REP-2", "REP-01"), User);
            // Both accounts share site-REP-01, so REP counts 2, and their sale prices of 100 each
            // sum to 200.
            Assert.Equal(2, Report.AccountCountByGame("site-REP-01")["REP"]);
            Assert.Equal(200m, Convert.ToDecimal(Report.AccountStatistics(new AccountQuery { GameCode = "REP" }).Rows[0]["SalePrice"]));

            AccountOutData data = new AccountOutData { Guid = Guid.NewGuid(), GameCode = "REP", ADPrice = 5m, UseTime = DateTime.Now };
            Assert.True(Report.AccountOutDataAdd(data));
            // AccountOutDataSelect takes its filters as a Hashtable keyed by field name.
            Assert.Equal(5m, Report.AccountOutDataSelect(new Hashtable { { "GameCode", "REP" } }).Single().ADPrice);

            // Of the two cost records, the test expects the one effective yesterday (3), not the
            // one that takes effect tomorrow (4).
            Assert.True(Report.InsertAccountRecordData(new AccountRecordData { Guid = Guid.NewGuid(), GameCode = "REP", CBPrice = 3m, EffectTime = DateTime.Now.AddDays(-1) }, User));
            Assert.True(Report.InsertAccountRecordData(new AccountRecordData { Guid = Guid.NewGuid(), GameCode = "REP", CBPrice = 4m, EffectTime = DateTime.Now.AddDays(1) }, User));
            Assert.Equal(3m, Report.GetAccountRecordDataByGameCode("REP").CBPrice);
        }

        private static CustomerInfo NewCustomer(string email)
        {
            return new CustomerInfo { Guid = Guid.NewGuid(), Email = email, FullName = "Carl", City = "Paris", Country = "FR", MSN = "", PayEmail = email, Phone = "1", Remark = "", Extend1 = "", Extend2 = "", Extend3 = "", CreateTime = DateTime.Now };
        }

        [Fact]
        public void CustomersKeepTheirCharactersAndOrdersAndAreSearched()
        {
            CustomerInfo customer = NewCustomer("carl@example.com");
            Assert.True(CustomerManage.AddCustomer(customer));
            CharacterInfo character = new CharacterInfo { Guid = Guid.NewGuid(), CustomerGuid = customer.Guid, CharacterName = "Carlos", Profession = 3 };
            Assert.True(CustomerManage.AddCharacterInfo(character));
            Assert.True(CustomerManage.AddCustomerOrder(new CustomerOrder { Guid = Guid.NewGuid(), CustomerGuid = customer.Guid, CharacterGuid = character.Guid, OrderCode = "CO-1", TotalPrice = 9m, OrderTime = DateTime.Now }));

            customer.City = "Lyon";
            Assert.True(CustomerManage.UpdateCustomer(customer));
            // Searching by character name and order code together, or by character name alone,
            // finds the one customer, now in Lyon.
            CustomerResultEntity found = CustomerManage.SearchCustomer(new CustomerQuery { CharacterName = "Carlos", OrderCode = "CO-1", PageSize = 10, PageIndex = 1 });
            Assert.Equal("Lyon", found.List.Single().City);
            Assert.Equal(1, found.Total);
            Assert.Equal(1, CustomerManage.SearchCustomer(new CustomerQuery { CharacterName = "Carlos", PageSize = 10, PageIndex = 1 }).Total);
            Assert.Equal(3, CustomerManage.GetCharacterByCustomer(customer.Guid).Single().Profession);
            Assert.Equal(9m, CustomerManage.GetOrderByCustomer(customer.Guid).Single().TotalPrice);
            // A search matching nothing returns null.
            Assert.Null(CustomerManage.SearchCustomer(new CustomerQuery { OrderCode = "CO-none" }));
        }

        [Fact]
        public void CustomerImportTakesTheCustomerCharacterAndOrderOfAGoldOrder()
        {
            Guid order = Guid.NewGuid();
            // A gold order is written straight into SaleOrderInfo, and the import methods read it
            // through orderguid, ordertype 1 and the user name.
            Db.Exec(db.File, "INSERT INTO SaleOrderInfo (Guid, Code, Email, Fullname, CharacterName, GameServerCode, CreateTime, SaleTotalPrice, SaleTotalValue) VALUES (@p0, 'GO-1', 'dan@example.com', 'Dan', 'Dante', 'WOW-EU-1', @p1, 30, 1000)", order, DateTime.Now);
            Dictionary<string, object> args = new Dictionary<string, object> { { "orderguid", order }, { "ordertype", 1 }, { "username", "kefu02" } };

            // Each import reports its outcome as a message, and a repeated customer or order
            // import reports the existing row instead of duplicating it.
            Assert.Equal("导入客户信息成功", CustomerManage.InportCustomerInfo(args));
            Assert.Equal("客户信息已存在", CustomerManage.InportCustomerInfo(args));
            Assert.Equal("0", CustomerManage.GetCustomerStatus(args));
            Assert.Equal("导入角色信息成功", CustomerManage.InportCharacterInfo(args));
            Assert.Equal("导入订单信息成功", CustomerManage.InputOrderInfo(args));
            Assert.Equal("订单信息已存在", CustomerManage.InputOrderInfo(args));
            // With ordertype 2 the same Guid is not found, so the order import fails.
            args["ordertype"] = 2;
            Assert.Equal("获取当前订单信息失败，请查证后再试！", CustomerManage.InputOrderInfo(args));

            Guid customer = (Guid)Db.Scalar(db.File, "SELECT Guid FROM CustomerInfo WHERE Email = 'dan@example.com'");
            CustomerOrder imported = CustomerManage.GetOrderByCustomer(customer).Single();
            Assert.Equal("Dante", imported.CharacterName);
            // The imported order points at the imported character through that character's Guid.
            Assert.Equal(CustomerManage.GetCharacterByCustomer(customer).Single().Guid, imported.CharacterGuid);
        }

        [Fact]
        public void ItemOrdersGoFromPaidToSendingToCompleted()
        {
            ItemOrderInfo order = new ItemOrderInfo { Guid = Guid.NewGuid(), OrderCode = "IO-1", GameCode = "ITM", State = (int)Named.ItemOrderState.AlreadyMoney, CreateTime = DateTime.Now };
            // An item order with no products is refused.
            Assert.False(ItemManager.AddItemOrder(order, new List<ItemOrderProduct>()));
            Assert.True(ItemManager.AddItemOrder(order, new List<ItemOrderProduct> { new ItemOrderProduct { ProductGuid = Guid.NewGuid(), Number = 2 } }));

            // Completion needs the sending state first, and each successful state change writes
            // one ItemOrderLog row, two in all.
            Assert.False(ItemManager.SetOrderComplete(order.Guid, "kefu02"));
            Assert.True(ItemManager.SetOrderToSending(order.Guid, "kefu02"));
            Assert.True(ItemManager.SetOrderComplete(order.Guid, "kefu02"));
            Assert.Equal((int)Named.ItemOrderState.Completed, ItemManager.GetItemOrderDetail(order.Guid).OrderInfo.State);
            Assert.Equal(2L, Db.Scalar(db.File, "SELECT COUNT(*) FROM ItemOrderLog WHERE OrderGuid = @p0", order.Guid));

            SearchResult result = ItemManager.GetItemOrder(new Arguments.Web.ItemOrderArgs { OrderCode = "IO-1", State = (int)Named.ItemOrderState.Completed, PageNow = "1", PageSize = 10 });
            Assert.Equal(1, result.Count);
            // Deleting the order also removes its product rows.
            Assert.True(ItemManager.DeleteItemOrder(order.Guid));
            Assert.Equal(0L, Db.Scalar(db.File, "SELECT COUNT(*) FROM ItemOrderProduct WHERE OrderGuid = @p0", order.Guid));
        }

        [Fact]
        public void ItemCatalogueKeepsConfigsTypesAndProductsAndChecksAdmins()
        {
            ItemSaleConfig config = new ItemSaleConfig { Guid = Guid.NewGuid(), GameCode = "ITC", WebSiteMark = "us", GameName = "Items", State = "1" };
            Assert.True(ItemManager.AddSaleConfig(config));
            config.GameName = "Item shop";
            Assert.True(ItemManager.UpdataSaleConfig(config));
            Assert.Equal("Item shop", ItemManager.GetSaleConfig("ITC", "us").GameName);
            Assert.Contains(ItemManager.GetSiteItemConfig("us"), c => c.Guid == config.Guid);

            ItemTypeInfo type = new ItemTypeInfo { Guid = Guid.NewGuid(), GameCode = "ITC", TypeName = "Mounts" };
            Assert.True(ItemManager.InsertItemType(type));
            Assert.Equal("Mounts", ItemManager.GetItemTypeList("ITC").Single().TypeName);
            ItemManager.AddItemInfo(new ItemProductInfo { Guid = Guid.NewGuid(), GameServerCode = "ITC-1", WebSiteMark = "us", ItemName = "Horse", ItemTypeGuid = type.Guid });
            // A product with no type is still listed for its server and site, but not when the
            // list is filtered by type.
            ItemManager.AddItemInfo(new ItemProductInfo { Guid = Guid.NewGuid(), GameServerCode = "ITC-1", WebSiteMark = "us", ItemName = "Sword" });
            Assert.Equal(2, ItemManager.GetItemProductList("ITC-1", "us").Count);
            Assert.Equal("Horse", ItemManager.GetItemProductList("ITC-1", "us", type.Guid).Single().ItemName);

            Db.Exec(db.File, "INSERT INTO ItemAdmin (Guid, UserName, Password) VALUES (@p0, 'boss', 'pw')", Guid.NewGuid());
            // AdminLogin returns the admin for a matching password and null otherwise.
            Assert.Equal("boss", ItemManager.AdminLogin("boss", "pw").UserName);
            Assert.Null(ItemManager.AdminLogin("boss", "bad"));
        }
    }
}
