/*
 * Exercises the system-settings business classes against a shared database: web sites with their
 * games, managers, scripts, base info, geography and traffic, then money rates, order colours and
 * notes, IP ranges, the system log, reminders and dealers. Each test writes rows through the
 * business calls and reads them back through the matching queries, so a failing read usually
 * points to the paired write. Rows stay in the database between tests, so every test uses its own
 * site marks, order types and user names before checking with Single or exact counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BLL.Sys;
using Example;
using Model;
using Xunit;

namespace GoldTrade.Tests
{
    /// <summary>Web sites, money rates, order colours and notes, IP data, the system log,
    /// reminders and rooms (dealers).</summary>
    [Collection("GoldTrade")]
    public class SysSettingsTests
    {
        /// <summary>
        /// Database handed in by the "GoldTrade" collection; only the dealer test uses it directly,
        /// to insert a stock order by raw SQL.
        /// </summary>
        private readonly GoldTradeDb db;

        public SysSettingsTests(GoldTradeDb db)
        {
            this.db = db;
        }

        /// <summary>
        /// Adds an enabled site under the given mark and fails the test at once if the add is
        /// refused, so later steps never run against a missing site.
        /// </summary>
        private static WebSiteInfo Site(string mark)
        {
            WebSiteInfo site = new WebSiteInfo { Guid = Guid.NewGuid(), SiteMark = mark, SiteName = mark + " shop", SiteStatus = 1, SiteType = 2 };
            Assert.True(WebSite.Add(site));
            return site;
        }

        [Fact]
        public void SiteMarksAreUniqueAndUpdateSetsTheRolesHoldingTheSite()
        {
            WebSiteInfo site = Site("gold1");
            // A second site with the same mark must throw, not return false.
            Assert.Throws<Exception>(() => WebSite.Add(new WebSiteInfo { Guid = Guid.NewGuid(), SiteMark = "gold1" }));

            Guid role = Guid.NewGuid();
            site.SiteName = "Gold One";
            // Update takes a Hashtable with the site under "Site" and a role map under "Role"; the
            // role listed here becomes the one tied to the site, as the next checks read back.
            Assert.True(WebSite.Update(new Hashtable { { "Site", site }, { "Role", new Dictionary<Guid, string> { { role, "sales" } } } }, null));
            Assert.Equal("Gold One", WebSite.GetWebSiteInfo("gold1").SiteName);
            Assert.Equal(role, WebSite.SearchRoleSiteRaletionBySite("gold1")[0].GuidRole);
            // Without a "Role" entry the update is refused.
            Assert.False(WebSite.Update(new Hashtable { { "Site", site } }, null));
        }

        [Fact]
        public void SiteGamesReplaceTheListAndJoinTheGames()
        {
            Site("gold2");
            BLL.Sys.Game.GameAdd(new GameInfo { Guid = Guid.NewGuid(), Code = "051", GameNameMain = "Lineage", GameCoinUnit = "Adena", GameStatus = 1 }, null);
            // This first list names game "052", which was never added; the second call must
            // replace it, since the single-row check below would fail if the two lists were
            // merged.
            WebSite.SetGame(new List<WebSiteGame> { new WebSiteGame { WebSiteMark = "gold2", GameCode = "052" } });
            Assert.True(WebSite.SetGame(new List<WebSiteGame> { new WebSiteGame { WebSiteMark = "gold2", GameCode = "051", SiteTypeStatus = 1 } }));
            IList<ViewSiteGameInfo> games = WebSite.GetSiteGameInfoList("gold2");
            Assert.Equal("Adena", Assert.Single(games).GameCoinUnit);
            // A user whose games hold only "052" sees nothing for this site, and the call answers
            // null rather than an empty list.
            Assert.Null(WebSite.GetSiteGameInfoList("gold2", new Entity.SysUser(new UserSystemInfo()) { GameAndServerList = new List<string> { "052" } }));
        }

        [Fact]
        public void ManagersScriptsAndBaseInfoAreKeptASite()
        {
            WebSiteManage manage = new WebSiteManage { WebGuid = Guid.NewGuid(), SiteManageCode = "M1", SiteManageName = "first" };
            Assert.True(WebSite.TypeAdd(manage));
            manage.SiteManageName = "renamed";
            Assert.True(WebSite.TypeEdit(manage));
            // GetTypeList returns every manager, so the check searches for this one by Guid and
            // new name.
            Assert.Contains(WebSite.GetTypeList(), m => m.WebGuid == manage.WebGuid && m.SiteManageName == "renamed");
            Assert.True(WebSite.TypeDelete(manage.WebGuid));

            // Scripts are found by site mark plus script type, here "gold3" and "ga".
            Assert.True(WebSite.CopyWebSiteScript(new List<WebSiteScript> { new WebSiteScript { Guid = Guid.NewGuid(), WebSiteMark = "gold3", WebSiteType = "ga", WebSiteCode = "<script/>" } }));
            Assert.Equal("<script/>", WebSite.GetScript("gold3", "ga"));

            WebSite.BaseInfoAdd(new WebSiteBaseInfo { Guid = Guid.NewGuid(), WebSiteMark = "gold3", InfoName = "about" });
            WebSite.BaseInfoAdd(new WebSiteBaseInfo { Guid = Guid.NewGuid(), WebSiteMark = "gold4", InfoName = "faq" });
            // Base info stored for "gold4" must not appear in the "gold3" list.
            Assert.Equal("about", Assert.Single(WebSite.GetBaseInfoList("gold3")).InfoName);
        }

        [Fact]
        public void CountriesFormATreeOfProvincesAndCities()
        {
            CountryInfo country = new CountryInfo { Guid = Guid.NewGuid(), CountryName = "Canada" };
            ProvinceInfo province = new ProvinceInfo { Guid = Guid.NewGuid(), CountryGuid = country.Guid, ProvinceName = "Quebec" };
            Assert.True(WebSite.CountryAdd(country) && WebSite.ProvinceAdd(province));
            Assert.True(WebSite.CityAdd(new CityInfo { Guid = Guid.NewGuid(), ProvinceGuid = province.Guid, CityName = "Montreal" }));
            // A city with no Guid and no province is refused.
            Assert.False(WebSite.CityAdd(new CityInfo()));

            Assert.Equal("Quebec", WebSite.ProvinceListGet(country.Guid)[0].ProvinceName);
            // CountryEntityList nests provinces and their cities under each country; the cast lets
            // the test pick this country out of all stored ones.
            Entity.CountryEntity tree = ((List<Entity.CountryEntity>)WebSite.CountryEntityList()).Find(c => c.Guid == country.Guid);
            Assert.Equal("Montreal", tree.ProvinceList[0].CityList[0].CityName);
        }

        [Fact]
        public void FlowStatsAreFoundBySiteAndTime()
        {
            WebSite.WebSiteFlowAdd(new WebSiteFlowStats { Guid = Guid.NewGuid(), WebSiteMark = "gold5", TimePoint = new DateTime(2020, 1, 1), FlowValue = 5 });
            WebSite.WebSiteFlowAdd(new WebSiteFlowStats { Guid = Guid.NewGuid(), WebSiteMark = "gold5", TimePoint = new DateTime(2020, 3, 1), FlowValue = 9 });
            // Only rows from StartTime on count: the January row with 5 falls before 1 February,
            // leaving the March row with 9.
            IList<WebSiteFlowStats> flows = WebSite.WebSiteFlowGet(new Dictionary<string, object> { { "WebSiteMark", "gold5" }, { "StartTime", new DateTime(2020, 2, 1) } });
            Assert.Equal(9m, Assert.Single(flows).FlowValue);
        }

        [Fact]
        public void MoneyRatesGiveTheCrossRate()
        {
            MoneyRate.Add(new SystemMoneyRate { Guid = Guid.NewGuid(), MoneyName = "CNY", MoneyRate = 6.5m, MoneyUnit = "¥" }, null);
            MoneyRate.Add(new SystemMoneyRate { Guid = Guid.NewGuid(), MoneyName = "EUR", MoneyRate = 0.5m, MoneyUnit = "€" }, null);
            // The cross rate divides the first currency's rate by the second: 6.5 / 0.5 = 13.
            Assert.Equal(13m, MoneyRate.GetMoneyRate("CNY", "EUR"));
            // An unknown currency yields 0 instead of an error.
            Assert.Equal(0m, MoneyRate.GetMoneyRate("CNY", "GBP"));
        }

        [Fact]
        public void OrderColoursAreUniqueASiteAndTypeAndKeepTheirSign()
        {
            OrderColorInfo red = new OrderColorInfo { Guid = Guid.NewGuid(), OrderColor = "red", OrderType = 7, SiteWebMark = "gold6", OrderSign = "!", OrderStatus = 1 };
            Assert.True(OrderColor.Add(red));
            // Same colour, order type and site as red, so it is refused.
            Assert.False(OrderColor.Add(new OrderColorInfo { Guid = Guid.NewGuid(), OrderColor = "red", OrderType = 7, SiteWebMark = "gold6" }));
            red.OrderSign = "*";
            // Edit stores the new sign but not the status: the stored row keeps 1 though -99 was
            // sent.
            red.OrderStatus = -99;
            Assert.True(OrderColor.Edit(red));
            OrderColorInfo stored = Assert.Single(OrderColor.GetList(7));
            Assert.Equal("*", stored.OrderSign);
            Assert.Equal(1, stored.OrderStatus);
        }

        [Fact]
        public void OrderNotesAreListedByType()
        {
            SaleOrderNote note = new SaleOrderNote { Guid = Guid.NewGuid(), NoteName = "late", NoteContent = "sent late", NoteType = 31 };
            Assert.True(OrderNote.OrderNoteAdd(note, null));
            // GoldSaleOrderNote.NoteAdd writes to the same notes that OrderNote reads, as the
            // two-type count below shows.
            Assert.True(GoldSaleOrderNote.NoteAdd(new SaleOrderNote { Guid = Guid.NewGuid(), NoteName = "other", NoteType = 32 }));
            Assert.False(OrderNote.OrderNoteAdd(new SaleOrderNote(), null));
            Assert.Equal("sent late", Assert.Single(OrderNote.OrderNoteListByTypeGet(new[] { 31 })).NoteContent);
            Assert.Equal(2, OrderNote.OrderNoteListByTypeGet(new[] { 31, 32 }).Count);
        }

        [Fact]
        public void IpRangesBecomeNumbers()
        {
            // "|" splits a range into two addresses, and both dots and commas split the octets;
            // each address becomes a number: 192·2^24 + 168·2^16 + 0·2^8 + 1 = 3232235521, and the
            // end address, ending in 3, gives 3232235523.
            IPAddress range = Assert.Single(IPData.GetIPList("192.168.0.1|192,168,0,3"));
            Assert.Equal(3232235521L, range.IP1);
            Assert.Equal(3232235523L, range.IP2);
        }

        [Fact]
        public void TheSystemLogIsPagedNewestFirst()
        {
            for (int i = 0; i < 3; i++)
                Assert.True(Log.AddSystemLog(new LogHandleInfo { Guid = Guid.NewGuid(), Command = "paging" + i, Username = "pager", CreateTime = new DateTime(2021, 1, 1 + i), LogContent = new byte[] { (byte)i } }));
            int pages = 0;
            // After the filter come the page count (filled in), page size 2 and page 1; three rows
            // at two per page give 2 pages, and newest-first order puts the 3 January and 2
            // January entries on page 1.
            IList<LogHandleInfo> page = Log.GetSystemLogList(new Hashtable { { "Username", "pager" } }, ref pages, 2, 1);
            Assert.Equal(2, pages);
            Assert.Equal(new[] { "paging2", "paging1" }, SysTests.ListOf(page, l => l.Command));
            // The byte content comes back unchanged.
            Assert.Equal(new byte[] { 2 }, page[0].LogContent);
        }

        [Fact]
        public void RemindersOfType6GoToTheTargetDepartment()
        {
            Guid dept = Guid.NewGuid();
            Assert.True(Remind.RemindAdd(new SysRemindInfo { Guid = Guid.NewGuid(), RemindType = 6, TargetDeptGuid = dept, UserName = "reminded", RemindTime = DateTime.Now }));
            Assert.False(Remind.RemindAdd(new SysRemindInfo()));
            // For type 6 the stored RemindUserGuid is the target department's Guid.
            Assert.Equal(dept, Assert.Single(Remind.RemindGet(new Hashtable { { "UserName", "reminded" } })).RemindUserGuid);
        }

        [Fact]
        public void DealersAreRefusedWhenANameIsTaken()
        {
            DealerInfo dealer = new DealerInfo { Guid = Guid.NewGuid(), Username = "dealer1", Email = "d1@example.com", Status = 1, CreateTime = DateTime.Now };
            // Add returns a message text instead of a bool; the second call returns the "already
            // exists" text naming the clashing user name.
            Assert.Equal("增加成功！！", RoomInfo.Add(dealer));
            Assert.Equal("保存失败,'dealer1'已经存在！", RoomInfo.Add(new DealerInfo { Guid = Guid.NewGuid(), Username = "dealer1" }));
            // Edit takes the dealer's Guid plus only the fields to change.
            Assert.True(RoomInfo.Edit(new Hashtable { { "Guid", dealer.Guid }, { "Fullname", "Dealer One" } }));
            Assert.Equal("Dealer One", Assert.Single(RoomInfo.Select(new Hashtable { { "Username", "dealer1" } })).Fullname);

            // The stock order is inserted directly and tied to the dealer by GuidUser, so
            // GetStockCollect can find it by the dealer's user name and report its total value of
            // 100 in the first row of its table.
            Db.Exec(db.File, "INSERT INTO StockOrderInfo (Guid, GuidUser, StockTotalValue, StockTotalPrice, CreateTime) VALUES (@p0, @p1, 100, 20, @p2)", Guid.NewGuid(), dealer.Guid, DateTime.Now);
            Assert.Equal(100m, RoomInfo.GetStockCollect(new Dictionary<string, object> { { "Username", "dealer1" } }).Rows[0]["StockTotalValue"]);
            Assert.True(RoomInfo.Delete(dealer.Guid));
        }
    }
}
