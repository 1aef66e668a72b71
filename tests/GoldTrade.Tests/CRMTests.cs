/*
 * Exercises the CRM business layer against the shared test database: adding players and their log
 * entries, assigning them to managers, visit checks, manager changes, contact logs, player
 * statuses, CRM orders, sales analyses, managers with groups and days off, search accounts, and
 * the CRM event. Tests mostly build their own rows with fresh Guids and random e-mails, and they
 * read back through the same layer to see what was stored. NewPlayer goes through the player-add
 * call with the form flag switched on. SaleOrder writes a sale order and its PayPal payment
 * straight into the database file. These two helpers supply the data the order and analysis tests
 * start from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Arguments.CRM;
using BLL.CRM;
using Entity;
using Example;
using Model;
using Xunit;
using PlayerLogs = BLL.CRM.PlayerLog;
using Status = Model.CRM.PlayerStatus;

namespace GoldTrade.Tests
{
    /// <summary>
    /// Joining the "GoldTrade" collection hands the test the single GoldTradeDb fixture, and xUnit
    /// does not run tests of one collection in parallel. The static RunAtForm flag toggled below
    /// depends on that.
    /// </summary>
    [Collection("GoldTrade")]
    public class CRMTests
    {
        /// <summary>
        /// Acts as the operator for every call. Its user name "kefu02" is what later shows up as
        /// ManageName, as a contact's manager and as LockUserName.
        /// </summary>
        private static readonly SysUser User = new SysUser(new UserSystemInfo { Username = "kefu02", UserCode = "K02" });
        private readonly GoldTradeDb db;

        public CRMTests(GoldTradeDb db)
        {
            this.db = db;
        }

        private static string Mail()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com";
        }

        /// <summary>
        /// A player added as the CRM form adds it (with its log entry).
        /// </summary>
        private static PlayerInfo NewPlayer(Guid manager, string site = "site1")
        {
            string mail = Mail();
            // The PayPal address is the player's e-mail with "pay-" in front. The site and server
            // defaults are the values the checker in AVisitIsCheckedThenSentBack is limited to.
            // Passing Guid.Empty as the manager leaves the player waiting for assignment.
            PlayerInfo player = new PlayerInfo { Guid = Guid.NewGuid(), Email = mail, PaypalEmail = "pay-" + mail, CharacterName = "Jaina", PlayerLevel = "F", WebSiteMark = site, GameServerCode = "013,s1", ManageGuid = manager, Createtime = DateTime.Now };
            // RunAtForm is static and shared by all tests, so it is reset in finally even when the
            // add fails.
            BLL.Common.RunAtForm = true;
            try { Assert.True(Player.PlayerAdd(player, User)); }
            finally { BLL.Common.RunAtForm = false; }
            return player;
        }

        /// <summary>
        /// A sale order of today and its payment.
        /// </summary>
        private Guid SaleOrder(string email, string payer, int status, string coupon = null)
        {
            Guid order = Guid.NewGuid();
            // The values fill @p0 to @p5 in order. Every order gets a total value of 100 and a
            // price of 20, and its code is "SO" plus six hex digits of its Guid.
            // AManagersOrdersAreAnalysed relies on the fixed value of 100.
            Db.Exec(db.File, "INSERT INTO SaleOrderInfo (Guid, Code, Email, Fullname, CharacterName, GameServerCode, WebSiteMark, Status, SaleTotalValue, SaleTotalPrice, CouponCode, CreateTime) VALUES (@p0, @p1, @p2, 'Jaina P', 'Jaina', '013,s1', 'site1', @p3, 100, 20, @p4, @p5)",
                order, "SO" + order.ToString("N").Substring(0, 6), email, status, coupon, DateTime.Now);
            // The payment is tied to the order by GuidOrder. Its PriceEmail is what the CRM order
            // reads back as the payer and what the statistics group by.
            Db.Exec(db.File, "INSERT INTO PaymentPaypal (Guid, GuidOrder, PriceEmail, PriceTime) VALUES (@p0, @p1, @p2, @p3)", Guid.NewGuid(), order, payer, DateTime.Now);
            return order;
        }

        [Fact]
        public void PlayerAddLogsItAndABatchHandsBackKnownEmails()
        {
            PlayerInfo player = NewPlayer(Guid.Empty);
            Assert.Equal(player.Email, Player.GetInfo(player.Guid).Email);
            // The creation log holds a fixed text followed by the PayPal address, not the player's
            // e-mail, in brackets.
            Assert.Equal("客户添加。[客户邮箱：" + player.PaypalEmail + "]", PlayerLogs.LogGet(new PlayerLogQuery { PlayerGuid = player.Guid }).Single().LogContent);

            // The batch add returns only the entries whose e-mail is already known. Here that is
            // the copy of the existing player; the entry with a new address is not returned.
            IList<PlayerInfo> replicas = Player.PlayerAdd(new List<PlayerInfo> { new PlayerInfo { Guid = Guid.NewGuid(), Email = player.Email }, new PlayerInfo { Guid = Guid.NewGuid(), Email = Mail() } }, User);
            Assert.Equal(player.Email, replicas.Single().Email);
            // An empty batch gives null rather than an empty list.
            Assert.Null(Player.PlayerAdd(new List<PlayerInfo>(), User));
        }

        [Fact]
        public void PlayersAreAssignedSearchedAndTakenBack()
        {
            Guid manager = Guid.NewGuid();
            PlayerInfo a = NewPlayer(Guid.Empty, "siteA"), b = NewPlayer(Guid.Empty, "siteB");
            Assert.Contains(Player.GetWaitAssignPlayers(), p => p.Guid == a.Guid);
            // Without an OperatorGuid the assignment is refused.
            Assert.False(Player.AssignPlayer(new AssignPlayerArgs { PlayerGuidList = new List<Guid> { a.Guid }, OperatorName = "mgr" }, User));
            Assert.True(Player.AssignPlayer(new AssignPlayerArgs { PlayerGuidList = new List<Guid> { a.Guid, b.Guid }, OperatorGuid = manager, OperatorName = "mgr" }, User));

            // The site list includes a value containing a quote, which must neither break the
            // query nor match. Status -99 is used here and in AnOrderWithoutPlayerMakesOne, and a
            // freshly added player is still found with it.
            PlayerInfo found = Player.Value.SearchPlayer(new PlayerQueryArgs { ManageGuid = manager, WebSiteMark = new[] { "siteB", "x'y" }, Status = -99 }).Single();
            Assert.Equal(b.Guid, found.Guid);
            Assert.Equal("mgr", found.ManageName);
            // The Guid overload returns both assigned players. The query overload used after the
            // take-back filters the same way.
            Assert.Equal(2, Player.GetPlayerByManager(manager).Count);

            // Taking a player back removes it from the manager and puts it back in the
            // waiting-for-assignment list.
            Assert.True(Player.TackBackPlayer(new List<Guid> { a.Guid }, User));
            Assert.Equal(b.Guid, Player.GetPlayerByManager(new PlayerQueryArgs { ManageGuid = manager }).Single().Guid);
            Assert.Contains(Player.GetWaitAssignPlayers(), p => p.Guid == a.Guid);
        }

        [Fact]
        public void AVisitIsCheckedThenSentBack()
        {
            PlayerInfo player = NewPlayer(Guid.Empty);
            // Sending to checking sets the player to ToBeChecked and stores the summary in a visit
            // check record. The record's id is kept on the player as VisitCheckId.
            Assert.True(Player.SetPlayerWaitCheck(new VisitCheckInfo { PlayerGuid = player.Guid, Summary = "called back" }, User));
            PlayerInfo waiting = Player.GetInfo(player.Guid);
            Assert.Equal((int)Status.ToBeChecked, waiting.Status);
            Assert.Equal("called back", VisitCheck.GetVisitCheckInfo(waiting.VisitCheckId).Summary);
            // only a player whose check failed may be sent to checking again
            Assert.False(Player.SetPlayerWaitCheck(new VisitCheckInfo { PlayerGuid = player.Guid }, User));
            // The checker sees only players whose site and server are in its lists. Both match the
            // NewPlayer defaults.
            SysUser checker = new SysUser(new UserSystemInfo()) { WebSiteMarkList = new List<string> { "site1" }, GameAndServerList = new List<string> { "013,s1" } };
            Assert.Contains(Player.GetWaitCheckPlayerList(waiting.Status, checker), p => p.Guid == player.Guid);

            // Approval makes the player Formal and records one check time row.
            Assert.True(Player.SetPlayerCheckSuccess(new PlayerCheckArgs { PlayerGuid = player.Guid, VisitCheckId = waiting.VisitCheckId, ManagerName = "boss" }));
            Assert.Equal((int)Status.Formal, Player.GetInfo(player.Guid).Status);
            Assert.Equal(1, Player.PlayerCheckTimeGet(player.Guid).Rows.Count);

            // Failing the same check afterwards sets ConfirmFailed and removes the visit check
            // record. The last log entry then holds the fixed return text with the remark in
            // parentheses.
            Assert.True(Player.SetPlayerCheckFailed(new PlayerCheckArgs { PlayerGuid = player.Guid, VisitCheckId = waiting.VisitCheckId, ManagerName = "boss", Remark = "wrong number" }));
            Assert.Equal((int)Status.ConfirmFailed, Player.GetInfo(player.Guid).Status);
            Assert.Null(VisitCheck.GetVisitCheckInfo(waiting.VisitCheckId));
            Assert.Equal("已联系客户退回。(wrong number)", PlayerLogs.LogGet(new PlayerLogQuery { PlayerGuid = player.Guid }).Last().LogContent);
        }

        [Fact]
        public void AManagerChangeIsRequestedAndApproved()
        {
            Guid before = Guid.NewGuid(), after = Guid.NewGuid();
            PlayerInfo player = NewPlayer(before);
            string name = "customer " + player.Email;
            VisitCheckInfo request = new VisitCheckInfo { PlayerGuid = player.Guid, ResendUserGuid = after, ResendUserName = "newmgr", CurrentUserGuid = Guid.NewGuid(), Type = (int)Model.CRM.PlayerCheckType.ManagerChange, ManagerName = name + "●" + before };
            Assert.True(Player.SetPlayerConvert(request, User));

            // Status -1 lists the pending change requests; the entry for this player is picked out
            // by its Guid.
            CRMPlayerAndCheckInfo pending = Player.GetWaitConvertInfoList(new VisitCheckHandleArgs { Status = -1 }).Single(c => c.PlayerGuid == player.Guid);
            Assert.Equal(player.Email, pending.Email);
            Assert.True(Player.SetPlayerConvertSuccess(new VisitCheckHandleArgs { VisitCheckID = pending.Pid, Remark = name }, User));
            PlayerInfo moved = Player.GetInfo(player.Guid);
            // After approval the player's manager Guid and name are the ones given as
            // ResendUserGuid and ResendUserName.
            Assert.Equal(after, moved.ManageGuid);
            Assert.Equal("newmgr", moved.ManageName);
            // A request can be approved only once; a second approval of the same Pid fails.
            Assert.False(Player.SetPlayerConvertSuccess(new VisitCheckHandleArgs { VisitCheckID = pending.Pid, Remark = name }, User));
            Assert.Equal(4L, Db.Scalar(db.File, "SELECT COUNT(*) FROM SysRemindInfo WHERE RemindDescription LIKE @p0", "%" + name + "%"));
        }

        [Fact]
        public void PlayerLogEntriesAreEditedAndSoftDeleted()
        {
            PlayerInfo player = NewPlayer(Guid.Empty);
            // The PlayerType 2 filter still returns the single creation entry.
            Model.PlayerLog entry = PlayerLogs.LogGet(new PlayerLogQuery { PlayerGuid = player.Guid, PlayerType = 2 }).Single();
            Assert.True(PlayerLogs.Update(new Model.PlayerLog { Guid = entry.Guid, LogContent = "edited" }));
            // The window from today to two days ahead contains the entry, which now shows the
            // edited text.
            Assert.Equal("edited", PlayerLogs.LogGet(new PlayerLogQuery { PlayerGuid = player.Guid, StartTime = DateTime.Today, EndTime = DateTime.Today.AddDays(2) }).Single().LogContent);
            Assert.True(PlayerLogs.Delete(entry.Guid));
            // After the delete no entry is returned, and the result is null rather than an empty
            // list.
            Assert.Null(PlayerLogs.LogGet(new PlayerLogQuery { PlayerGuid = player.Guid }));
        }

        [Fact]
        public void AContactLogCountsTheContactAndIsFoundByEmail()
        {
            PlayerInfo player = NewPlayer(Guid.Empty);
            ContactLog log = new ContactLog { Guid = Guid.NewGuid(), GuidPlayer = player.Guid, ContactType = "phone", LogContent = "asked for a price", Status = 1 };
            // Adding a contact log raises the player's ContactCount from 0 to 1.
            Assert.True(Log.Add(log, User));
            Assert.Equal(1, Player.GetInfo(player.Guid).ContactCount);

            // The lookup takes the player's e-mail under the "Email" key. It returns a dictionary
            // whose "contact" entry is the list of contact logs, each carrying the operator's
            // name.
            Dictionary<string, object> found = Player.GetLogList(new Dictionary<string, string> { { "Email", player.Email } });
            Assert.Equal("kefu02", ((IList<ContactLog>)found["contact"]).Single().ManageName);
            Assert.True(Log.Delete(log.Guid));
            Assert.Null(Log.LogListGet(new LogQuery(player.Guid, CRMStatus.CRM)));
            // A log for a player Guid that does not exist is refused.
            Assert.False(Log.Add(new ContactLog { Guid = Guid.NewGuid(), GuidPlayer = Guid.NewGuid() }, User));
        }

        [Fact]
        public void PlayerStatusesAreStoredRefreshedAndDeleted()
        {
            string server = "013," + Guid.NewGuid().ToString("N").Substring(0, 6);
            PlayerStatusInfo status = new PlayerStatusInfo { Guid = Guid.NewGuid(), ManageGuid = Guid.NewGuid(), CharName = "Thrall", GameServerCode = server, Status = "offline", ReceiveTime = DateTime.Now };
            Assert.True(PlayerStatus.AddPlayerStatus(new List<PlayerStatusInfo> { status }));
            // No Guid is given, so the update finds the row by character name and server. It
            // changes the status and ServerExp but keeps the row's Guid and ManageGuid.
            Assert.True(PlayerStatus.UpdatePlayerStatusList(new List<PlayerStatusInfo> { new PlayerStatusInfo { CharName = "Thrall", GameServerCode = server, Status = "online", ServerExp = 5, ReceiveTime = DateTime.Now } }));

            PlayerStatusInfo stored = PlayerStatus.SearchPlayerStatusList(new Hashtable { { "Guid", status.Guid } }).Single();
            Assert.Equal("online", stored.Status);
            Assert.Equal(5, stored.ServerExp);
            Assert.Equal(status.ManageGuid, PlayerStatus.SearchPlayerStatusList(server, 10).Single().ManageGuid);
            Assert.True(PlayerStatus.DeletePlayerStatus(status.Guid));
            // Once the row is deleted the server search returns null, and an empty list cannot be
            // added.
            Assert.Null(PlayerStatus.SearchPlayerStatusList(server, 10));
            Assert.False(PlayerStatus.AddPlayerStatus(new List<PlayerStatusInfo>()));
        }

        [Fact]
        public void ACrmOrderIsTakenOnceLinkedLockedAndAllocated()
        {
            PlayerInfo player = NewPlayer(Guid.Empty);
            Guid order = SaleOrder(player.Email, "payer@example.com", 1);
            // The first add returns 1. Adding the same order Guid again returns -1 instead of a
            // second row.
            Assert.Equal(1, CRMOrder.CrmOrderAdd(new CRMOrderInfo { Guid = order, Code = "C1", Status = 1 }));
            Assert.Equal(-1, CRMOrder.CrmOrderAdd(new CRMOrderInfo { Guid = order }));
            Assert.True(CRMOrder.OrderIsInCrm(order));

            // the e-mails are stored encrypted and read back plain
            Assert.NotEqual(player.Email, Db.Scalar(db.File, "SELECT Email FROM CRMOrderInfo WHERE Guid = @p0", order));
            // Reading through the layer gives the plain customer e-mail, the payer address from
            // the payment row, and the player whose e-mail matches.
            CRMOrderInfo found = CRMOrder.Search(new CRMOrderQuery { Status = 1 }).Single(o => o.Guid == order);
            Assert.Equal(player.Email, found.Email);
            Assert.Equal("payer@example.com", found.PriceEmail);
            Assert.Equal(player.Guid, found.GuidPlayer);
            Assert.Equal(player.Guid, Player.SearchPlayersByOrderGuid(order).Single().Guid);

            // Locking writes the operator's name as LockUserName, and unlocking releases it.
            Assert.True(VisitCheck.OrderLock(order, User));
            Assert.Equal("kefu02", CRMOrder.Search(new CRMOrderQuery { Status = 1 }).Single(o => o.Guid == order).LockUserName);
            Assert.True(VisitCheck.OrderUnLock(order, User));
            // Allocation takes a map from the order Guid's string form to the new owner's name.
            // Afterwards the order belongs to "kefu03" with an empty lock name.
            Assert.True(CRMOrder.AllocationOrder(new Dictionary<string, object> { { order.ToString(), "kefu03" } }));
            CRMOrderInfo allocated = CRMOrder.GetCRMUserOrder("kefu03").Single();
            Assert.Equal(string.Empty, allocated.LockUserName);
            Assert.Equal("C1", allocated.Code);
            // The page search writes the total number of rows back into the query's RecordCount.
            CRMOrderQuery page = new CRMOrderQuery { Owner = "kefu03", PageIndex = 1, PageSize = 10 };
            Assert.Single((IList<CRMOrderInfo>)CRMOrder.CrmOrderPageSearch(page)["data"]);
            Assert.Equal(1, page.RecordCount);
        }

        [Fact]
        public void AnOrderWithoutPlayerMakesOne()
        {
            string mail = Mail();
            Guid order = SaleOrder(mail, "pay-" + mail, 1);
            // The sale order is taken into the CRM before any player has its address.
            Assert.Equal(1, CRMOrder.CrmOrderAdd(new CRMOrderInfo { Guid = order }));
            // The character name is padded with spaces and is expected back trimmed.
            SaleOrderInfo sale = new SaleOrderInfo { Guid = order, CreateTime = DateTime.Now, CharacterName = " Jaina ", Fullname = "Jaina P", GameServerCode = "013,s1", WebSiteMark = "site1" };
            BLL.Common.RunAtForm = true;
            // Converting the order makes a new player, with the form flag on as in NewPlayer.
            try { Assert.True(Player.GoldChangeCRMNew(sale, User)); }
            finally { BLL.Common.RunAtForm = false; }

            // The new player is found by the payer address from the payment row. Its e-mail comes
            // from the sale order, and its level is "F".
            PlayerInfo made = Player.Value.SearchPlayer(new PlayerQueryArgs { PaypalEmail = "pay-" + mail, Status = -99 }).Single();
            Assert.Equal(mail, made.Email);
            Assert.Equal("Jaina", made.CharacterName);
            Assert.Equal("F", made.PlayerLevel);
        }

        [Fact]
        public void AManagersOrdersAreAnalysed()
        {
            ManageInfo manager = new ManageInfo { Guid = Guid.NewGuid(), ManageGuid = Guid.NewGuid(), ManageName = "analyst " + Mail() };
            Assert.True(Manage.Add(manager));
            PlayerInfo player = NewPlayer(manager.ManageGuid);
            string payer = "pay-" + player.Email;
            // The first order has status 6 and coupon C10; the second has status 2 and no coupon.
            // Both belong to the same player and payer.
            Guid order = SaleOrder(player.Email, payer, 6, "C10");
            SaleOrder(player.Email, payer, 2);
            // The query covers today, status 6 with the collection "6,7", and coupon C10, so only
            // the first order qualifies.
            AnalyseQuery query = new AnalyseQuery { ManageGuid = manager.ManageGuid, StartTime = DateTime.Today, EndTime = DateTime.Today.AddDays(1), Status = 6, StatusCollection = "6,7", CouponCode = "C10" };

            Assert.Equal(order, Player.SaleGoldAnalyseByStatus(query).Single().Guid);
            Assert.Equal(payer, Player.SaleGoldStatistics(query).Single().Comments);
            Assert.Single(Player.SaleGoldAnalyse(new AnalyseQuery { ManageGuid = manager.ManageGuid, StartTime = DateTime.Today, EndTime = DateTime.Today.AddDays(1), Status = 2 }));
            // With no ManageGuid the analysis returns null.
            Assert.Null(Player.SaleGoldAnalyse(new AnalyseQuery { StartTime = DateTime.Today, EndTime = DateTime.Today.AddDays(1) }));

            // The report is keyed by manager name, and its crmlist holds manager Guids as strings.
            Dictionary<string, object> report = Player.CrmSaleOrderAnalysis(new Dictionary<string, object> { { "orderstart", DateTime.Today }, { "orderend", DateTime.Today.AddDays(1) }, { "crmlist", new[] { manager.ManageGuid.ToString() } }, { "orderstatus", "6" } });
            Assert.Equal(order, ((IList<SaleOrderInfo>)report[manager.ManageName]).Single().Guid);
            // The payment e-mails are one comma-separated string, and the result is keyed by each
            // address. The payer made two orders of value 100 each, giving BuyCount 2, TotalValue
            // 200 and SiteBuyCount 2 for site1.
            GoldOrderStatEXT stat = Player.GoldOrderStat(new GoldOrderStatArgs { PaymentEmails = payer + ", other@example.com", Websitemark = "site1" })[payer];
            Assert.Equal(2, stat.BuyCount);
            Assert.Equal(200m, stat.TotalValue);
            Assert.Equal(2, stat.SiteBuyCount);
        }

        [Fact]
        public void ManagersGroupsAndDaysOff()
        {
            Model.ManageGroup group = new Model.ManageGroup { Guid = Guid.NewGuid(), GroupName = "night shift" };
            // Adding a group returns the count 1.
            Assert.Equal(1, BLL.CRM.ManageGroup.AddGroup(group));
            ManageInfo manager = new ManageInfo { Guid = Guid.NewGuid(), ManageGuid = Guid.NewGuid(), ManageName = "anna", Remark = "r", GroupGuid = group.Guid };
            Assert.True(Manage.Add(manager));
            // An entry with nothing but a Guid is refused.
            Assert.False(Manage.Add(new ManageInfo { Guid = Guid.NewGuid() }));
            Assert.True(Manage.Update(new ManageInfo { Guid = manager.Guid, ManageGuid = manager.ManageGuid, MSN = "anna@msn" }));
            Assert.Equal("anna@msn", Manage.GetInfo(new Hashtable { { ARule.ManageInfo.ManageGuid, manager.ManageGuid } }).MSN);
            // The list returns the manager's remark joined to the group name with "¤", which gives
            // "r¤night shift".
            Assert.Equal("r¤night shift", Manage.GetList().Single(m => m.Guid == manager.Guid).Remark);
            // The manager is found through a player it manages, looked up by that player's e-mail.
            Assert.Equal("anna", Manage.GetCrmManageByEmail(NewPlayer(manager.ManageGuid).Email).ManageName);
            Assert.Equal(1, BLL.CRM.ManageGroup.DeleteGroup(group.Guid));

            DayOfManageInfo off = new DayOfManageInfo { Guid = Guid.NewGuid(), ManageGuid = manager.ManageGuid, StartTime = DateTime.Today, EndTime = DateTime.Today.AddDays(1) };
            Assert.True(Manage.DayOfManageAdd(new List<DayOfManageInfo> { off }));
            // The day-off entry reads back with the manager's name.
            Assert.Equal("anna", Manage.GetDayOfManageInfo(off.Guid).ManageName);
            Assert.Contains(Manage.SearchDayOfManage(new DayOfManageQuery { StartTime = DateTime.Today, EndTime = DateTime.Today.AddDays(2) }), d => d.Guid == off.Guid);
            // A window that starts and ends today finds nothing, so the result is null.
            Assert.Null(Manage.SearchDayOfManage(new DayOfManageQuery { StartTime = DateTime.Today, EndTime = DateTime.Today }));
        }

        [Fact]
        public void SearchAccountsKeepTheirServers()
        {
            string game = Guid.NewGuid().ToString("N").Substring(0, 6);
            // The account is given two servers of a random game. GetAccountDetails then returns
            // one server account per server.
            SearchAccountEntity account = new SearchAccountEntity(new SearchAccountInfo { Guid = Guid.NewGuid(), AccountName = "acc", AccountPassWord = "pw", AccountStatus = 1 }, null) { GameServerList = new List<string> { game + ",s1", game + ",s2" } };
            Assert.True(SearchAccount.AddAccountInfo(account));
            Assert.Equal(2, SearchAccount.GetAccountDetails(account.Guid).ServerCodeAccounts.Count);
            // AccountStatus -1 in the query still finds the active account through its second
            // server.
            Assert.Equal("acc", SearchAccount.SearchAccountList(new Arguments.SearchAccountQuery { GameServerCode = game + ",s2", AccountStatus = -1 }).Single().AccountName);
            Assert.Equal("pw", PlayerStatus.GetAccountByServer(game)[1].AccountPassWord);

            // The status change takes a Hashtable keyed by the SearchAccountInfo member names.
            Assert.True(SearchAccount.SetAccountStatus(new Hashtable { { SearchAccountInfo.Member.Guid, account.Guid }, { SearchAccountInfo.Member.AccountStatus, 2 } }));
            Assert.Equal(2, SearchAccount.GetAccountDetails(account.Guid).AccountStatus);
            // Eleven servers make the update fail.
            account.GameServerList = Enumerable.Range(0, 11).Select(i => game + "," + i).ToList();
            Assert.False(SearchAccount.UpdateAccountInfo(account));
            Assert.True(SearchAccount.DeleteAccountInfo(account.Guid));
            // After the delete both the account and its by-server lookup return null.
            Assert.Null(SearchAccount.GetAccountDetails(account.Guid));
            Assert.Null(PlayerStatus.GetAccountByServer(game));
        }

        [Fact]
        public void CrmOrderCallsRaiseTheCrmEvent()
        {
            List<CRMData> seen = new List<CRMData>();
            // The handler records every CRMData raised while subscribed. The finally unsubscribes
            // it so the static event does not outlive the test.
            BLL.Event.CRMEventCallBack handler = seen.Add;
            BLL.Trigger.CRMEvent += handler;
            try
            {
                Assert.True(CRMOrderCall.OrderAdd(new CRMOrderInfo { Guid = Guid.NewGuid() }));
                Assert.False(CRMOrderCall.OrderUpdate(new CRMOrderInfo()));
            }
            finally { BLL.Trigger.CRMEvent -= handler; }
            // Exactly one event, OrderNew, is raised. The update of an empty order fails and
            // raises nothing.
            Assert.Equal(CRMCmd.OrderNew, seen.Single().Cmd);
        }
    }
}
