/*
 * Checks the caches and the Trigger event hub. Without the form flag a new game server reaches the
 * server cache only after ReInit_Sys. With the flag on, adds update the caches at once and notify
 * the refresh listeners. The tests also cover the price config cache, forwarding through
 * Trigger.Synchronous, site events raised on the thread pool, PL order events, per-thread data
 * with the DES helpers, and a report limited to the user's servers and sites. Every handler is
 * removed once the test is done, because the events are static and shared by the whole collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BLL;
using BLL.Caching;
using BLL.Gold.Sale;
using Entity;
using Model;
using PickGold;
using Xunit;
using Game = BLL.Sys.Game;

namespace GoldTrade.Tests
{
    [Collection("GoldTrade")]
    public class CachingTests
    {
        /// <summary>
        /// The fixture is requested but not kept. Asking for it makes xUnit create the shared
        /// database before the first cache load.
        /// </summary>
        public CachingTests(GoldTradeDb db)
        {
            // The caches load on first use outside the form host.
            Game.GetGameServerList();
        }

        [Fact]
        public void ServerCacheTakesANewServerOnTheSysCacheInitRefresh()
        {
            GameServerInfo server = new GameServerInfo { Guid = Guid.NewGuid(), Code = "CCH,S1", ServerNameMain = "Cache One", ServerStatus = 1 };
            Assert.True(Game.GameServerAdd(server));
            // Without the form flag the add reaches the database but not the cached list.
            Assert.DoesNotContain(Game.GetGameServerList(), s => s.Guid == server.Guid);

            int inits = 0;
            HNoReturnDelegate init = () => inits++;
            Trigger.SysCacheInit += init;
            // ReInit_Sys raises SysCacheInit once and reloads, after which the server is present
            // with a positive ItemID.
            try { CacheManager.ReInit_Sys(); }
            finally { Trigger.SysCacheInit -= init; }
            Assert.Equal(1, inits);
            Assert.True(Game.GetGameServerList().Single(s => s.Guid == server.Guid).ItemID > 0);
        }

        [Fact]
        public void FormHostCachesFollowChangesAndTellTheirListeners()
        {
            List<string> seen = new List<string>();
            GameRefreshCallback games = e => seen.Add(e.EventType + " " + ((GameInfo)e.Data).Code);
            GameServerRefreshCallback servers = e => seen.Add(e.EventType + " " + ((GameServerInfo)e.Data).Code);
            Trigger.GameRefresh += games;
            Trigger.GameServerRefresh += servers;
            // With the form flag on, each add updates the cache and raises its refresh event. The
            // game's event comes before the server's, in the order of the calls.
            BLL.Common.RunAtForm = true;
            try
            {
                Assert.True(Game.GameAdd(new GameInfo { Guid = Guid.NewGuid(), Code = "FRM", GameNameMain = "Form game" }, null));
                Assert.True(Game.GameServerAdd(new GameServerInfo { Guid = Guid.NewGuid(), Code = "FRM,S1" }));
            }
            finally
            {
                BLL.Common.RunAtForm = false;
                Trigger.GameRefresh -= games;
                Trigger.GameServerRefresh -= servers;
            }
            Assert.Equal(new[] { "Insert FRM", "Insert FRM,S1" }, seen);
            // The node list nests the new server under its game, matched by the code prefix.
            Assert.Equal("FRM,S1", Game.GetGameNodeList().Single(g => g.Code == "FRM").ServerList.Single().Code);
        }

        [Fact]
        public void PriceConfigCacheReplacesAndDropsAGroup()
        {
            List<BLL.Caching.EventType> seen = new List<BLL.Caching.EventType>();
            GoldPriceConfigByUrlCallback listener = e => seen.Add(e.EventType);
            SaleGoldPriceConfig config = new SaleGoldPriceConfig { Guid = Guid.NewGuid(), Name = "weekend", Value = 1.2m, WebSiteMark = "cch" };
            Trigger.PriceConfigRefresh += listener;
            try
            {
                // Saving returns 1. The listener sees the save as an Init event and the delete as
                // a Remove event, and nothing else.
                Assert.Equal(1, Price.Value.PriceConfigSave(config));
                Assert.Equal(1.2m, Price.GetGoldPriceConfigList().Single(c => c.Guid == config.Guid).Value);
                // The site filter "cch" finds only this config.
                Assert.Equal(1.2m, Price.PriceConfigGet(new List<string> { "cch" }).Single().Value);
                Assert.True(Price.PriceConfigDelete(config.Guid));
            }
            finally { Trigger.PriceConfigRefresh -= listener; }
            Assert.DoesNotContain(Price.GetGoldPriceConfigList(), c => c.Guid == config.Guid);
            Assert.Equal(new[] { BLL.Caching.EventType.Init, BLL.Caching.EventType.Remove }, seen.ToArray());
        }

        [Fact]
        public void TriggerForwardsThroughSynchronousAndRaisesSiteEventsOnThePool()
        {
            int local = 0;
            Arguments.NetWorkData sent = null;
            HNoReturnDelegate<GameServerInfo> insert = s => local++;
            Trigger.GameServerInsert += insert;
            // While Synchronous is set, raising an event hands the NetWorkData to it instead of
            // calling the local handlers. That is why local stays 0 until the captured Handler is
            // invoked by hand.
            Trigger.Synchronous = d => sent = d;
            try { Trigger.OnGameServerInsert(new GameServerInfo { Code = "SYN" }); }
            finally { Trigger.Synchronous = null; }
            Assert.Equal(0, local);
            sent.Handler.Invoke();
            // The handler is removed only after Handler.Invoke, because the invoke is what finally
            // reaches it and raises local to 1.
            Trigger.GameServerInsert -= insert;
            Assert.Equal(1, local);

            ManualResetEvent done = new ManualResetEvent(false);
            HNoReturnDelegate<WebSiteInfo> site = s => done.Set();
            Trigger.Value.WebSiteInsert += site;
            // Site events on the Trigger instance run on the thread pool, so the test waits up to
            // five seconds for the handler to signal.
            Trigger.Value.OnWebSiteInsert(new WebSiteInfo { SiteMark = "pool" });
            Assert.True(done.WaitOne(5000));
            Trigger.Value.WebSiteInsert -= site;
        }

        [Fact]
        public void PLOrderChangesReachThePLOrderEvent()
        {
            List<string> seen = new List<string>();
            BLL.Event.PLOrderCallback listener = (type, target, data) => seen.Add(type + " " + target);
            Trigger.PLOrder += listener;
            try
            {
                PLOrder order = new PLOrder { Guid = Guid.NewGuid(), WebSiteMark = "cch", Product = new List<PLOrderProduct>() };
                // Adding a PL order with a null user raises the PLOrder event once, with type
                // "Add" and target "new".
                Assert.True(BLL.PL.Order.Add(ref order, null));
            }
            finally { Trigger.PLOrder -= listener; }
            Assert.Equal(new[] { "Add new" }, seen);
        }

        [Fact]
        public void ThreadDataStaysWithItsThread()
        {
            // Data set on this thread is not seen by a new thread. The "unread" start value shows
            // that the null really came from the read.
            BLL.Common.SetThreadData("cch-key", 7);
            object other = "unread";
            Thread thread = new Thread(() => other = BLL.Common.GetThreadData("cch-key"));
            thread.Start();
            thread.Join();
            Assert.Equal(7, BLL.Common.GetThreadData("cch-key"));
            Assert.Null(other);
            // Encoding with the shared key and decoding with the same key gives back "gold".
            Assert.Equal("gold", BLL.Common.DESDeCode(BLL.Common.DESEnCode("gold", BLL.Common.Key), BLL.Common.Key));
        }

        [Fact]
        public void ReportKeepsToTheUsersGameServersAndSites()
        {
            SysUser user = new SysUser(new UserSystemInfo { Username = "kefu02" })
            { GameAndServerList = new List<string> { "G9" }, WebSiteMarkList = new List<string> { "site-a" } };

            // A server outside the user's list or a site outside it gives null. "SITE-A" matches
            // "site-a" regardless of case.
            Assert.Null(BLL.PL.Order.PLSaleSumAndPriceStat(new Hashtable { { "GameServerCode", "G8" }, { "WebSiteMark", "site-a" } }, user));
            Assert.Null(BLL.PL.Order.PLSaleSumAndPriceStat(new Hashtable { { "GameServerCode", "G9" }, { "WebSiteMark", "site-b" } }, user));
            Assert.NotNull(BLL.PL.Order.PLSaleSumAndPriceStat(new Hashtable { { "GameServerCode", "G9" }, { "WebSiteMark", "SITE-A" } }, user));
        }
    }
}
