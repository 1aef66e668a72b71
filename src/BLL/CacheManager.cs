/*
 * Holds one shared instance per cached data set (sites, games, servers, price settings,
 * departments, roles, per-server totals, and several sale and stock order queues) and sends reads
 * and changes through it. Which caches exist depends on BLL.Common.RunAtForm. When it is false,
 * the static constructor builds only the site, game, server and price caches. When it is true,
 * nothing is built until the Init_ or ReInit_ methods run, and each of those builds its full
 * group. Most change methods forward to their cache and raise the matching Trigger event only when
 * the cache reports success; accessors of optional caches return null or do nothing while the
 * cache is absent.
 */
using System;
using System.Collections.Generic;
using BLL.Caching;
using Model;
using Entity.Extend;
using GoldPriceConfigByUrl = BLL.Caching.GoldPriceConfigByUrl;
using EventType = BLL.Caching.EventType;
namespace BLL
{
    /// <summary>
    /// 缓存管理
    /// 对几类项对象的缓存存取
    /// </summary>
    public static class CacheManager
    {
        #region 静态缓存池

        #region Sys

        /// <summary>
        /// Process-wide cache instances; running an Init_ method again assigns a new instance to
        /// the field rather than merging into the old one.
        /// </summary>
        static BLL.Caching.Game _Game;
        static BLL.Caching.GameServer _GameServer;
        static WebSite _WebSite;
        static GoldSaleOrderNew _GoldSaleOrderNew;
        static GoldSaleOrderProblem _GoldSaleOrderProblem;
        static GoldSaleOrderSending _GoldSaleOrderSending;
        static GoldStockOrderNew _GoldStockOrderNew;
        /// <summary>
        /// Holds a GoldSaleOrderWaitCheck cache of SaleOrderInfo items; it is built in Init_Stock
        /// and read and changed through the GoldSaleOrderWaitCheck members below.
        /// </summary>
        static GoldSaleOrderWaitCheck _GoldStockOrderWaitCheck;
        static GoldStockOrderProblem _GoldStockOrderProblem;
        static Role _Role;
        static Dept _Dept;
        static GoldPriceConfigByUrl _PriceConfig;

        /// <summary>
        /// Per-server totals, built only by Init_Sys when RunAtForm is true, which is why every
        /// GameServerExtend member checks it for null.
        /// </summary>
        static GameServerExtend _ServerExtend;
        /// <summary>
        /// Runs on first use of CacheManager. When RunAtForm is true it builds nothing, so every
        /// field stays null until a caller runs Init_ or ReInit_ methods. Otherwise Init_Sys builds
        /// its four unconditional caches, and Init_Sale and Init_Stock return at once because they
        /// test RunAtForm themselves.
        /// </summary>
        static CacheManager()
        {
            if (BLL.Common.RunAtForm)
                return;

            Init_Sys();
            Init_Sale();
            Init_Stock();
        }

        /// <summary>
        /// Releases each cache that was built, skipping null fields. The per-server totals are only
        /// emptied with RemoveAll. The fields are not set back to null here, so the null checks in
        /// the accessors still find the released instances.
        /// </summary>
        public static void Dispose()
        {
            if (_WebSite != null)
                _WebSite.Dispose();
            if (_Game != null)
                _Game.Dispose();
            if (_GameServer != null)
                _GameServer.Dispose();

            if (_GoldSaleOrderNew != null)
                _GoldSaleOrderNew.Dispose();
            if (_GoldSaleOrderProblem != null)
                _GoldSaleOrderProblem.Dispose();
            if (_GoldSaleOrderSending != null)
                _GoldSaleOrderSending.Dispose();

            if (_GoldStockOrderNew != null)
                _GoldStockOrderNew.Dispose();
            if (_GoldStockOrderProblem != null)
                _GoldStockOrderProblem.Dispose();
            if (_GoldStockOrderWaitCheck != null)
                _GoldStockOrderWaitCheck.Dispose();
            if (_Role != null)
                _Role.Dispose();
            if (_Dept != null)
                _Dept.Dispose();
            if (_PriceConfig != null)
                _PriceConfig.Dispose();
            if (_ServerExtend != null)
                _ServerExtend.RemoveAll();
        }

        /// <summary>
        /// Builds the website, game, server and price caches in that order, whatever RunAtForm is.
        /// A constructor exception propagates unchanged: caches later in the sequence stay as they
        /// were, and fields already assigned keep their new instances.
        /// </summary>
        public static void Init_Sys()
        {
            #region 系统缓存

            try
            {
                WebSite websit = new WebSite();
                _WebSite = websit;
            }
            catch
            {
                throw;
            }

            try
            {
                BLL.Caching.Game game = new BLL.Caching.Game();
                _Game = game;
            }
            catch
            {
                throw;
            }

            try
            {
                BLL.Caching.GameServer gameserver = new BLL.Caching.GameServer();
                _GameServer = gameserver;
            }
            catch
            {
                throw;
            }

            try
            {
                GoldPriceConfigByUrl priceconfig = new GoldPriceConfigByUrl();
                _PriceConfig = priceconfig;
            }
            catch
            {
                throw;
            }

            #endregion

            // Execution continues past this point only when RunAtForm is true, so the role,
            // department and per-server total caches exist only in that mode.
            if (!BLL.Common.RunAtForm)
                return;

            #region 需要界面刷新的系统缓存

            try
            {
                Role role = new Role();
                _Role = role;
            }
            catch
            {
                throw;
            }

            try
            {
                Dept dept = new Dept();
                _Dept = dept;
            }
            catch
            {
                throw;
            }

            try
            {
                // The totals cache reads GoldSaleOrderSendingList while it is being built. Because
                // ReInit_Sys runs Init_Sys without Init_Sale, the sale totals come from whatever
                // sending cache exists at this moment. If Init_Sale has not yet run, that list is
                // null.
                GameServerExtend serverextend = new GameServerExtend();
                _ServerExtend = serverextend;
            }
            catch
            {
                throw;
            }

            #endregion
        }

        /// <summary>
        /// Builds the new, problem and sending sale order caches, but only when RunAtForm is true.
        /// Otherwise the fields keep their current values, which are null if they were never built,
        /// and the accessors below then return null or do nothing.
        /// </summary>
        public static void Init_Sale()
        {
            if (BLL.Common.RunAtForm == false) { return; }
            try
            {
                GoldSaleOrderNew ordernew = new GoldSaleOrderNew();
                _GoldSaleOrderNew = ordernew;
            }
            catch
            {
                throw;
            }

            try
            {
                GoldSaleOrderProblem orderproblem = new GoldSaleOrderProblem();
                _GoldSaleOrderProblem = orderproblem;
            }
            catch
            {
                throw;
            }

            try
            {
                GoldSaleOrderSending orderout = new GoldSaleOrderSending();
                _GoldSaleOrderSending = orderout;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same RunAtForm gate as Init_Sale and builds the wait-check, new and problem
        /// stock order caches, in that order.
        /// </summary>
        public static void Init_Stock()
        {
            if (BLL.Common.RunAtForm == false)
            {
                return;
            }
            try
            {
                GoldSaleOrderWaitCheck stockordercheck = new GoldSaleOrderWaitCheck();
                _GoldStockOrderWaitCheck = stockordercheck;
            }
            catch
            {
                throw;
            }

            try
            {
                GoldStockOrderNew ordernew = new GoldStockOrderNew();
                _GoldStockOrderNew = ordernew;
            }
            catch
            {
                throw;
            }

            try
            {
                GoldStockOrderProblem orderproblem = new GoldStockOrderProblem();
                _GoldStockOrderProblem = orderproblem;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the system caches first and raises SysCacheInitCall afterwards, so handlers
        /// read the fresh instances. If Init_Sys throws, no event is raised.
        /// </summary>
        public static void ReInit_Sys()
        {
            Init_Sys();
            Trigger.SysCacheInitCall();
        }

        /// <summary>
        /// Rebuilds the sale queues before raising the shared SysCacheInitCall event. When
        /// RunAtForm is false nothing is rebuilt, but the event is still raised.
        /// </summary>
        public static void ReInit_Sale()
        {
            Init_Sale();
            Trigger.SysCacheInitCall();
        }

        /// <summary>
        /// Same pattern for the stock queues. The event is raised even when the RunAtForm gate
        /// skipped the rebuild.
        /// </summary>
        public static void ReInit_Stock()
        {
            Init_Stock();
            Trigger.SysCacheInitCall();
        }
        #endregion

        #region WebSite

        internal static IList<WebSiteInfo> WebSiteList
        {
            // Reads _WebSite with no null check. When RunAtForm is true, this cache exists only
            // after Init_Sys or ReInit_Sys has run. The same holds for the game and server
            // accessors below.
            get { return _WebSite.GetList(); }
        }
        internal static void WebSiteInsert(WebSiteInfo websiteinfo)
        {
            // Raises WebSiteRefreshCall only when the cache's Insert returns true; on false,
            // listeners are not notified.
            if (_WebSite.Insert(websiteinfo))
                Trigger.WebSiteRefreshCall(EventType.Insert, websiteinfo);
        }
        internal static void WebSiteUpdate(WebSiteInfo websiteinfo)
        {
            if (_WebSite.Update(websiteinfo))
                Trigger.WebSiteRefreshCall(EventType.Update, websiteinfo);
        }
        /// <summary>
        /// The Remove event carries only the Guid, not the removed object, so handlers have to
        /// match on the key. Every Remove method in this class does the same.
        /// </summary>
        internal static void WebSiteRemove(Guid websiteguid)
        {
            if (_WebSite.Remove(websiteguid))
                Trigger.WebSiteRefreshCall(EventType.Remove, websiteguid);
        }

        #endregion

        #region GameInfo

        internal static IList<GameInfo> GameInfoList
        {
            get { return _Game.GetList(); }
        }
        /// <summary>
        /// Returns the game cache's node list of Entity.Game items, a different shape from
        /// GameInfoList but drawn from the same cache.
        /// </summary>
        internal static IList<Entity.Game> GameNodeList
        {
            get { return _Game.GetNodeList(); }
        }
        internal static void GameInsert(GameInfo gameinfo)
        {
            if (_Game.Insert(gameinfo))
                Trigger.GameRefreshCall(EventType.Insert, gameinfo);
        }
        internal static void GameUpdate(GameInfo gameinfo)
        {
            if (_Game.Update(gameinfo))
                Trigger.GameRefreshCall(EventType.Update, gameinfo);
        }
        internal static void GameRemove(Guid gameguid)
        {
            if (_Game.Remove(gameguid))
                Trigger.GameRefreshCall(EventType.Remove, gameguid);
        }
        /// <summary>
        /// Passes straight to the game cache and raises no Trigger event.
        /// </summary>
        internal static void GameFillServer(string gamecode, IList<GameServerInfo> serverlist)
        {
            _Game.FillServer(gamecode, serverlist);
        }
        #endregion

        #region GameServerInfo

        /// <summary>
        /// Exposes the server cache object itself rather than a list, so callers can use its own
        /// members. It is null whenever _GameServer has not been built.
        /// </summary>
        internal static BLL.Caching.GameServer GameServerInfo
        {
            get
            {
                return _GameServer;
            }
        }
        internal static IList<GameServerInfo> GameServerList
        {
            get { return _GameServer.GetList(); }
        }
        internal static void GameServerInsert(GameServerInfo gameserverinfo)
        {
            // After a successful insert, first adds a totals entry for the server's Code, which is
            // a no-op when that cache is absent or already has the code. It then raises the Insert
            // event, so listeners can already find the new entry.
            if (_GameServer.Insert(gameserverinfo))
            {
                GameServerExtendInsert(gameserverinfo.Code);
                Trigger.GameServerRefreshCall(EventType.Insert, gameserverinfo);
            }
        }
        internal static void GameServerUpdate(GameServerInfo gameserverinfo)
        {
            if (_GameServer.Update(gameserverinfo))
                Trigger.GameServerRefreshCall(EventType.Update, gameserverinfo);
        }
        /// <summary>
        /// This remove path does not touch the per-server totals cache.
        /// </summary>
        internal static void GameServerRemove(Guid gameserverguid)
        {
            if (_GameServer.Remove(gameserverguid))
                Trigger.GameServerRefreshCall(EventType.Remove, gameserverguid);
        }
        #endregion

        #region GameServerExtend

        internal static IList<ServerExtendInfo> GameServerExtendList
        {
            // Returns null, not an empty list, when the totals cache was never built.
            get { return _ServerExtend == null ? null : _ServerExtend.GetList(); }
        }
        /// <summary>
        /// Maps target to a single slot: 0 feeds stock, 1 storage, 2 sale, and the other two slots
        /// receive -1, which GameServerExtend.Update reads as leave unchanged. Example: target 1
        /// with value 50 calls Update(code, model, -1, 50, -1), which adds 50 to StorageValue, or
        /// sets it to 50 when model is Override. Any other target changes nothing.
        /// </summary>
        internal static void GameServerExtendUpdate(int target, BLL.Event.EventType model, string gameservercode, decimal value)
        {
            if (_ServerExtend == null)
            { return; }
            _ServerExtend.Update(gameservercode, model, target == 0 ? value : -1, target == 1 ? value : -1, target == 2 ? value : -1);
        }
        internal static void GameServerExtendInsert(string gameservercode)
        {
            if (_ServerExtend == null)
            { return; }
            _ServerExtend.Insert(gameservercode);
        }
        internal static void GameServerExtendRemove(string gameservercode)
        {
        }
        #endregion

        #region GoldSaleOrderNew
        internal static IList<SaleOrderInfo> GoldSaleOrderNewList
        {
            // Returns null rather than an empty list when the sale queue is absent, meaning
            // RunAtForm is false or Init_Sale has not run. Callers must handle null for every
            // optional list below.
            get { return _GoldSaleOrderNew == null ? null : _GoldSaleOrderNew.GetList(); }
        }
        internal static SaleOrderInfo GoldSaleOrderNewGet(Guid guid)
        {
            if (_GoldSaleOrderNew == null)
            { return null; }
            // Looks up the order through the cache's Guid indexer; returns null when the cache is
            // absent.
            return _GoldSaleOrderNew[guid];
        }
        internal static void GoldSaleOrderNewInsert(SaleOrderInfo orderinfo)
        {
            if (_GoldSaleOrderNew == null)
            {
                return;
            }
            // Only the update path below masks the email; insert stores it exactly as given.
            if (_GoldSaleOrderNew.Insert(orderinfo))
                Trigger.GoldSaleOrderNewRefreshCall(EventType.Insert, orderinfo);
        }
        internal static void GoldSaleOrderNewUpdate(SaleOrderInfo orderinfo)
        {
            if (_GoldSaleOrderNew == null)
            { return; }

            if (orderinfo.Email != null && orderinfo.Email.Trim().Length >= 2)
            {
                orderinfo.Email = "**" + orderinfo.Email.Substring(2);
            }
            if (_GoldSaleOrderNew.Update(orderinfo))
                Trigger.GoldSaleOrderNewRefreshCall(EventType.Update, orderinfo);
        }
        internal static void GoldSaleOrderNewRemove(Guid orderguid)
        {
            if (_GoldSaleOrderNew == null)
            { return; }
            if (_GoldSaleOrderNew.Remove(orderguid))
                Trigger.GoldSaleOrderNewRefreshCall(EventType.Remove, orderguid);
        }
        #endregion

        #region GoldSaleOrderProblem

        internal static IList<SaleOrderInfo> GoldSaleOrderProblemList
        {
            get { return _GoldSaleOrderProblem == null ? null : _GoldSaleOrderProblem.GetList(); }
        }
        internal static SaleOrderInfo GoldSaleOrderProblemGet(Guid guid)
        {
            if (_GoldSaleOrderProblem == null)
            { return null; }
            // Same Guid indexer lookup as the new-order queue.
            return _GoldSaleOrderProblem[guid];
        }
        internal static void GoldSaleOrderProblemInsert(SaleOrderInfo orderinfo)
        {
            if (_GoldSaleOrderProblem == null)
            { return; }
            if (_GoldSaleOrderProblem.Insert(orderinfo))
                Trigger.GoldSaleOrderProblemRefreshCall(EventType.Insert, orderinfo);
        }
        internal static void GoldSaleOrderProblemUpdate(SaleOrderInfo orderinfo)
        {
            if (_GoldSaleOrderProblem == null)
            { return; }
            if (_GoldSaleOrderProblem.Update(orderinfo))
                Trigger.GoldSaleOrderProblemRefreshCall(EventType.Update, orderinfo);
        }
        internal static void GoldSaleOrderProblemRemove(Guid orderguid)
        {
            if (_GoldSaleOrderProblem == null)
            { return; }
            if (_GoldSaleOrderProblem.Remove(orderguid))
                Trigger.GoldSaleOrderProblemRefreshCall(EventType.Remove, orderguid);
        }
        #endregion

        #region GoldSaleOrderSending

        internal static IList<SaleOrderInfo> GoldSaleOrderSendingList
        {
            // The sending queue is also what the per-server totals cache reads to compute sale
            // values.
            get { return _GoldSaleOrderSending == null ? null : _GoldSaleOrderSending.GetList(); }
        }

        internal static void GoldSaleOrderSendingInsert(SaleOrderInfo orderoutinfo)
        {
            if (_GoldSaleOrderSending == null)
            { return; }
            if (_GoldSaleOrderSending.Insert(orderoutinfo))
                Trigger.GoldSaleOrderSendingRefreshCall(EventType.Insert, orderoutinfo);
        }
        internal static void GoldSaleOrderSendingUpdate(SaleOrderInfo orderoutinfo)
        {
            if (_GoldSaleOrderSending == null)
            { return; }
            if (_GoldSaleOrderSending.Update(orderoutinfo))
                Trigger.GoldSaleOrderSendingRefreshCall(EventType.Update, orderoutinfo);
        }
        internal static void GoldSaleOrderSendingRemove(Guid orderguid)
        {
            if (_GoldSaleOrderSending == null)
            { return; }
            if (_GoldSaleOrderSending.Remove(orderguid))
                Trigger.GoldSaleOrderSendingRefreshCall(EventType.Remove, orderguid);
        }
        internal static SaleOrderInfo GoldSaleOrderSendingGet(Guid orderguid)
        {
            if (_GoldSaleOrderSending == null)
            { return null; }
            // This queue looks up items with GetItem instead of an indexer; returns null when the
            // cache is absent.
            return _GoldSaleOrderSending.GetItem(orderguid);
        }
        #endregion

        #region GoldStockOrderNew

        internal static IList<ViewStockOrderInfo> GoldStockOrderNewList
        {
            // The stock queues hold ViewStockOrderInfo items, unlike the sale queues.
            get { return _GoldStockOrderNew == null ? null : _GoldStockOrderNew.GetList(); }
        }

        internal static void GoldStockOrderNewInsert(ViewStockOrderInfo orderinfo)
        {
            if (_GoldStockOrderNew == null)
            { return; }
            if (_GoldStockOrderNew.Insert(orderinfo))
                Trigger.GoldStockOrderNewRefreshCall(EventType.Insert, orderinfo);
        }
        internal static void GoldStockOrderNewUpdate(ViewStockOrderInfo orderinfo)
        {
            if (_GoldStockOrderNew == null)
            { return; }
            if (_GoldStockOrderNew.Update(orderinfo))
                Trigger.GoldStockOrderNewRefreshCall(EventType.Update, orderinfo);
        }
        internal static void GoldStockOrderNewRemove(Guid orderguid)
        {
            if (_GoldStockOrderNew == null)
            { return; }
            if (_GoldStockOrderNew.Remove(orderguid))
                Trigger.GoldStockOrderNewRefreshCall(EventType.Remove, orderguid);
        }

        #endregion

        #region GoldStockOrderWaitCheck

        internal static IList<SaleOrderInfo> GoldSaleOrderWaitCheckList
        {
            // Backed by _GoldStockOrderWaitCheck, which Init_Stock fills, although its items are
            // SaleOrderInfo.
            get { return _GoldStockOrderWaitCheck == null ? null : _GoldStockOrderWaitCheck.GetList(); }
        }

        internal static void GoldSaleOrderWaitCheckInsert(SaleOrderInfo orderinfo)
        {
            if (_GoldStockOrderWaitCheck == null)
            { return; }
            if (_GoldStockOrderWaitCheck.Insert(orderinfo))
                Trigger.GoldStockOrderWaitCheckRefreshCall(EventType.Insert, orderinfo);
        }
        internal static void GoldSaleOrderWaitCheckUpdate(SaleOrderInfo orderinfo)
        {
            if (_GoldStockOrderWaitCheck == null)
            { return; }
            if (_GoldStockOrderWaitCheck.Update(orderinfo))
                Trigger.GoldStockOrderWaitCheckRefreshCall(EventType.Update, orderinfo);
        }
        internal static void GoldSaleOrderWaitCheckRemove(Guid orderguid)
        {
            if (_GoldStockOrderWaitCheck == null)
            { return; }
            if (_GoldStockOrderWaitCheck.Remove(orderguid))
                Trigger.GoldStockOrderWaitCheckRefreshCall(EventType.Remove, orderguid);
        }

        #endregion

        #region GoldStockOrderProblem

        internal static IList<ViewStockOrderInfo> GoldStockOrderProblemList
        {
            // Returns null when Init_Stock has not built the stock problem queue.
            get { return _GoldStockOrderProblem == null ? null : _GoldStockOrderProblem.GetList(); }
        }

        internal static void GoldStockOrderProblemInsert(ViewStockOrderInfo orderinfo)
        {
            if (_GoldStockOrderProblem == null)
            { return; }
            if (_GoldStockOrderProblem.Insert(orderinfo))
                Trigger.GoldStockOrderProblemRefreshCall(EventType.Insert, orderinfo);
        }
        internal static void GoldStockOrderProblemUpdate(ViewStockOrderInfo orderinfo)
        {
            if (_GoldStockOrderProblem == null)
            { return; }
            if (_GoldStockOrderProblem.Update(orderinfo))
                Trigger.GoldStockOrderProblemRefreshCall(EventType.Update, orderinfo);
        }
        internal static void GoldStockOrderProblemRemove(Guid orderguid)
        {
            if (_GoldStockOrderProblem == null)
            { return; }
            if (_GoldStockOrderProblem.Remove(orderguid))
                Trigger.GoldStockOrderProblemRefreshCall(EventType.Remove, orderguid);
        }

        #endregion
        #region DeptInfo

        internal static IList<DeptInfo> DeptList
        {
            // Department and role caches exist only in RunAtForm mode, so both lists are null
            // otherwise.
            get { return _Dept == null ? null : _Dept.GetList(); }
        }
        internal static IList<DeptNode> DeptNodeList
        {
            // Returns the department cache's node form, read from the same cache as DeptList.
            get { return _Dept == null ? null : _Dept.GetNodeList(); }
        }
        internal static void DeptInsert(DeptInfo deptinfo)
        {
            if (_Dept == null)
            { return; }
            if (_Dept.Insert(deptinfo))
                Trigger.DeptRefreshCall(EventType.Insert, deptinfo);
        }
        internal static void DeptUpdate(DeptInfo deptinfo)
        {
            if (_Dept == null)
            { return; }
            if (_Dept.Update(deptinfo))
                Trigger.DeptRefreshCall(EventType.Update, deptinfo);
        }
        internal static void DeptRemove(Guid deptguid)
        {
            if (_Dept == null)
            { return; }
            if (_Dept.Remove(deptguid))
                Trigger.DeptRefreshCall(EventType.Remove, deptguid);
        }
        #endregion

        #region RoleInfo

        internal static IList<RoleInfo> RoleList
        {
            // Returns null outside RunAtForm mode or before Init_Sys has run.
            get { return _Role == null ? null : _Role.GetList(); }
        }
        internal static void RoleInsert(RoleInfo roleinfo)
        {
            if (_Role == null)
            { return; }
            if (_Role.Insert(roleinfo))
                Trigger.RoleRefreshCall(EventType.Insert, roleinfo);
        }
        internal static void RoleUpdate(RoleInfo roleinfo)
        {
            if (_Role == null)
            { return; }
            if (_Role.Update(roleinfo))
                Trigger.RoleRefreshCall(EventType.Update, roleinfo);
        }
        internal static void RoleRemove(Guid roleguid)
        {
            if (_Role == null)
            { return; }
            if (_Role.Remove(roleguid))
                Trigger.RoleRefreshCall(EventType.Remove, roleguid);
        }
        #endregion

        #region 价格配置
        internal static SaleGoldPriceConfig[] GetPriceConfigArray()
        {
            // Returns the price cache's array, or null when the cache is absent.
            return _PriceConfig == null ? null : _PriceConfig.GetArray();
        }

        internal static void PriceConfigSave(List<SaleGoldPriceConfig> list)
        {
            // Ignores a null or empty list. Otherwise it raises the event with EventType.Init and
            // the whole list, but only when Save returns a positive count.
            if (_PriceConfig == null || list == null || list.Count == 0)
            { return; }
            if (_PriceConfig.Save(list) > 0)
                Trigger.PriceConfigRefreshCall(EventType.Init, list);
        }
        internal static void PriceConfigRemove(Guid guid)
        {
            if (_PriceConfig == null)
            { return; }
            // Uses the same positive-count rule as PriceConfigSave; the event carries only the
            // Guid.
            if (_PriceConfig.Remove(guid) > 0)
                Trigger.PriceConfigRefreshCall(EventType.Remove, guid);
        }
        #endregion
        #endregion
    }
}
