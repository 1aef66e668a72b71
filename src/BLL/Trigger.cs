/*
 * Routes change notifications from business code to subscribers through static events whose add
 * and remove accessors lock on the Trigger type. Each public On* method first checks the static
 * Synchronous delegate. When it is set, the method wraps a delegate to itself plus its arguments
 * in a NetWorkData and hands that to Synchronous, and nothing fires locally. When it is null, the
 * local subscribers are invoked. The internal *Call methods skip that routing and raise their
 * callback at once, some after validating a dictionary and updating CacheManager, while the
 * WebSite operation events keep per-handler records in static lists, dispatch with BeginInvoke and
 * drop handlers after repeated failures.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PickGold;
using static Arguments.Named;
using BLL.Event;
using BLL.Caching;
namespace BLL {
    /// <summary>
    /// Deriving from MarshalByRefObject lets another application domain hold a proxy to a Trigger,
    /// so instance members such as OnLogin and the WebSite On* methods run in the domain that
    /// created the object. The static members are reached by type name and run in whichever domain
    /// calls them. All state below is static, so any instance, including Value, sees the same
    /// subscribers.
    /// </summary>
    public class Trigger : MarshalByRefObject {
        #region Constant
        /// <summary>
        /// Failure threshold for the WebSite handler lists. The check is &gt;=, so the tenth
        /// failure counted since the handler's last successful dispatch unsubscribes it. Example:
        /// nine dispatch failures in a row leave ErrorTimes at 9, and the next failure raises it to
        /// 10, which meets the limit and triggers removal.
        /// </summary>
        private const Int32 MAX_DELEGATE_ERROR = 10;
        #endregion
        #region Delegate Performance
        /// <summary>
        /// 全局性同步事件，设置后所有事件均通过它传递
        /// </summary>
        public static HNoReturnDelegate<Arguments.NetWorkData> Synchronous;
        #endregion
        #region Singleton
        /// <summary>
        /// Backing field for Value; it stays null until the first read of Value, and nothing in
        /// this class resets it.
        /// </summary>
        private static Trigger _Value = null;
        /// <summary>
        /// Lazy accessor: the first read constructs the instance and later reads return it. The
        /// null test is not under a lock, so two threads reading first at the same moment can each
        /// construct a Trigger, and the last assignment is kept. Because every field of Trigger is
        /// static, either object reaches the same subscriber lists and delegates.
        /// </summary>
        public static Trigger Value {
            get {
                if (_Value == null) _Value = new Trigger();
                return _Value;
            }
        }
        #endregion
        /// <summary>
        /// Public static delegate field rather than an event. Any code can assign it outright,
        /// replacing whatever handler was there before, and can also read or invoke it directly. It
        /// takes the user code, password, host name and a force flag and yields a string that
        /// OnLogin passes back.
        /// </summary>
        public static HByReturnDelegate<string, string, string, string, bool> Login;
        /// <summary>
        /// Returns null when Login is unset, so a caller cannot tell a missing hook from a handler
        /// that itself returned null. If several handlers were combined into Login, C# multicast
        /// rules run every one in order and hand back only the last one's string. Unlike the
        /// notifiers below, this method never consults Synchronous.
        /// </summary>
        public string OnLogin(string userCode, string userPassword, string hostName, bool compelling) {
            if (Login == null) return null;
            else return Login(userCode, userPassword, hostName, compelling);
        }
        #region Event - WebSite - Model.WebSiteInfo
        /// <summary>
        /// Multicast backing field for WebSiteRefresh. A null value means no subscribers, and the
        /// raise method relies on that to skip the call.
        /// </summary>
        private static WebSiteRefreshCallback _WebSiteRefresh = null;
        /// <summary>
        /// Static event with explicit accessors marked Synchronized; for static methods that
        /// attribute locks on the Trigger type object, so concurrent subscribe and unsubscribe
        /// calls are serialized. Raising in WebSiteRefreshCall takes no lock and reads the field as
        /// it is at that moment. The same accessor pattern is repeated for every static event in
        /// this class.
        /// </summary>
        public static event WebSiteRefreshCallback WebSiteRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _WebSiteRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _WebSiteRefresh -= value;
            }
        }
        /// <summary>
        /// Internal raise point for WebSiteRefresh. The Caching.EventType and untyped data are
        /// wrapped in a new WebSiteRefreshEventArgs for every raise. It ignores Synchronous and
        /// calls subscribers in order on the calling thread. By ordinary multicast rules, an
        /// exception from one subscriber propagates to the caller and the subscribers after it are
        /// not reached.
        /// </summary>
        internal static void WebSiteRefreshCall(Caching.EventType eventType, object eventData) {
            if (_WebSiteRefresh != null) _WebSiteRefresh(new WebSiteRefreshEventArgs(eventType, eventData));
        }
        #endregion
        #region Delegate Define - Trigger
        /// <summary>
        /// Static list behind the instance event WebSiteInit, so every Trigger instance adds to and
        /// reads the same list. It stays null until the first subscription, which is why both
        /// accessors and OnWebSiteInit test for null before touching it.
        /// </summary>
        private static List<CEventItem<HNoReturnDelegate>> _WebSiteInitEventList = null;
        /// <summary>
        /// Instance event with custom accessors that take no lock, unlike the static events. Each
        /// add wraps the handler in a new CEventItem and appends it. Adding the same handler twice
        /// therefore leaves two entries, and both are dispatched on every raise.
        /// </summary>
        public event HNoReturnDelegate WebSiteInit {
            add {
                if (_WebSiteInitEventList == null) _WebSiteInitEventList = new List<CEventItem<HNoReturnDelegate>>();
                _WebSiteInitEventList.Add(new CEventItem<HNoReturnDelegate>(value));
            }
            // Unsubscribing before any add does nothing. Otherwise a throwaway CEventItem is built
            // for the lookup, and because CEventItem.Equals compares the wrapped handlers,
            // Contains and Remove find the stored entry by delegate equality. Remove deletes only
            // the first match, so one of two duplicate subscriptions stays in place.
            remove {
                if (_WebSiteInitEventList == null) return;
                if (_WebSiteInitEventList.Contains(new CEventItem<HNoReturnDelegate>(value))) _WebSiteInitEventList.Remove(new CEventItem<HNoReturnDelegate>(value));
            }
        }
        /// <summary>
        /// Same per-handler list scheme as WebSiteInit, holding handlers that receive the inserted
        /// Model.WebSiteInfo; it is created on first add and shared by all instances.
        /// </summary>
        private static List<CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>> _WebSiteInsertEventList = null;
        /// <summary>
        /// Accessors follow WebSiteInit: add appends a fresh CEventItem even for a handler already
        /// present, and remove drops the first entry whose handler equals the given delegate.
        /// </summary>
        public event HNoReturnDelegate<Model.WebSiteInfo> WebSiteInsert {
            add {
                if (_WebSiteInsertEventList == null) _WebSiteInsertEventList = new List<CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>>();
                _WebSiteInsertEventList.Add(new CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>(value));
            }
            remove {
                if (_WebSiteInsertEventList == null) return;
                if (_WebSiteInsertEventList.Contains(new CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>(value))) _WebSiteInsertEventList.Remove(new CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>(value));
            }
        }
        /// <summary>
        /// Per-handler list for WebSiteUpdate; entries carry their own failure count and are
        /// removed by OnWebSiteUpdate after MAX_DELEGATE_ERROR failures.
        /// </summary>
        private static List<CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>> _WebSiteUpdateEventList = null;
        /// <summary>
        /// Unsynchronized accessors, like the other WebSite events, so a subscribe that runs at the
        /// same time as a raise on another thread touches the same List without coordination.
        /// </summary>
        public event HNoReturnDelegate<Model.WebSiteInfo> WebSiteUpdate {
            add {
                if (_WebSiteUpdateEventList == null) _WebSiteUpdateEventList = new List<CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>>();
                _WebSiteUpdateEventList.Add(new CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>(value));
            }
            remove {
                if (_WebSiteUpdateEventList == null) return;
                if (_WebSiteUpdateEventList.Contains(new CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>(value))) _WebSiteUpdateEventList.Remove(new CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>(value));
            }
        }
        /// <summary>
        /// Per-handler list for WebSiteDelete, whose handlers receive only the Guid of the removed
        /// site rather than the site object.
        /// </summary>
        private static List<CEventItem<HNoReturnDelegate<Guid>>> _WebSiteDeleteEventList = null;
        /// <summary>
        /// Add and remove behave as for WebSiteInit; removal by delegate equality means a new
        /// delegate to the same method and target unsubscribes an earlier one.
        /// </summary>
        public event HNoReturnDelegate<Guid> WebSiteDelete {
            add {
                if (_WebSiteDeleteEventList == null) _WebSiteDeleteEventList = new List<CEventItem<HNoReturnDelegate<Guid>>>();
                _WebSiteDeleteEventList.Add(new CEventItem<HNoReturnDelegate<Guid>>(value));
            }
            remove {
                if (_WebSiteDeleteEventList == null) return;
                if (_WebSiteDeleteEventList.Contains(new CEventItem<HNoReturnDelegate<Guid>>(value))) _WebSiteDeleteEventList.Remove(new CEventItem<HNoReturnDelegate<Guid>>(value));
            }
        }
        /// <summary>
        /// Per-handler list for WebSiteClear, a parameterless notification handled like
        /// WebSiteInit.
        /// </summary>
        private static List<CEventItem<HNoReturnDelegate>> _WebSiteClearEventList = null;
        /// <summary>
        /// Accessors mirror WebSiteInit; the list, once created, is never set back to null, so an
        /// emptied list is skipped by the loop rather than by the null test.
        /// </summary>
        public event HNoReturnDelegate WebSiteClear {
            add {
                if (_WebSiteClearEventList == null) _WebSiteClearEventList = new List<CEventItem<HNoReturnDelegate>>();
                _WebSiteClearEventList.Add(new CEventItem<HNoReturnDelegate>(value));
            }
            remove {
                if (_WebSiteClearEventList == null) return;
                if (_WebSiteClearEventList.Contains(new CEventItem<HNoReturnDelegate>(value))) _WebSiteClearEventList.Remove(new CEventItem<HNoReturnDelegate>(value));
            }
        }
        #endregion
        #region OnMethods - Trigger
        /// <summary>
        /// Two modes. With Synchronous set, a delegate to this same method, bound to this instance,
        /// is wrapped in a CDelegate and NetWorkData and given to Synchronous; nothing fires here,
        /// and running that delegate later reaches subscribers only where Synchronous is null,
        /// since otherwise it forwards again. With Synchronous null, each stored handler is started
        /// with BeginInvoke and the method returns without waiting for any of them.
        /// </summary>
        public void OnWebSiteInit() {
            if (Synchronous != null) {
                // The method group is converted to a delegate whose target is this instance, so
                // the forwarded work item carries a reference back to this Trigger.
                HNoReturnDelegate dele = this.OnWebSiteInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                // An absent list means nobody ever subscribed; returning here keeps the loop from
                // dereferencing null.
                if (_WebSiteInitEventList == null) return;
                // Index loop over the live list with Count re-read each pass. When the catch
                // removes a handler, later entries shift down by one, so the entry that slides
                // into slot n is not dispatched on this pass; re-reading Count keeps the index
                // within range after the removal.
                for (int n = 0; n < _WebSiteInitEventList.Count; n++) {
                    var i = _WebSiteInitEventList[n];
                    try {
                        // Asynchronous delegate invocation queues the handler on the thread pool,
                        // passing EndWebSiteInit as completion callback and the CEventItem as
                        // async state so the callback can find the record. An exception at this
                        // point means the dispatch itself failed; exceptions thrown by the handler
                        // surface later, in EndWebSiteInit.
                        i.Handler.BeginInvoke(EndWebSiteInit, i);
                        // Assigning LastSucceed also zeroes ErrorTimes, so each successful
                        // dispatch clears failures that EndWebSiteInit recorded earlier. Handler
                        // exceptions counted there therefore never trigger removal by themselves,
                        // since the limit is checked only in the catch below; they matter only
                        // when a dispatch failure follows before any success.
                        i.LastSucceed = DateTime.Now;
                    } catch {
                        // Counts a failed dispatch. On reaching MAX_DELEGATE_ERROR the handler is
                        // unsubscribed through this instance's event remove accessor, which drops
                        // the first list entry with an equal delegate, possibly a duplicate entry
                        // rather than this exact record.
                        i.ErrorTimes++;
                        if (i.ErrorTimes >= MAX_DELEGATE_ERROR) WebSiteInit -= i.Handler;
                    }
                }
            }
        }
        /// <summary>
        /// Same two modes as OnWebSiteInit. Under Synchronous the CDelegate also stores webSiteInfo
        /// so the forwarded call replays with the same argument. Locally every handler receives
        /// that one object, possibly on several pool threads at once, so changes a handler makes to
        /// it are visible to the others. A null argument is passed on unchecked.
        /// </summary>
        public void OnWebSiteInsert(Model.WebSiteInfo webSiteInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.WebSiteInfo> dele = this.OnWebSiteInsert;
                // The wrapper keeps the method and its single argument together so that the
                // receiving side of Synchronous can rebuild the call without knowing its
                // signature.
                CDelegate<object, Model.WebSiteInfo> handler = new CDelegate<object, Model.WebSiteInfo>(dele, webSiteInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WebSiteInsertEventList == null) return;
                for (int n = 0; n < _WebSiteInsertEventList.Count; n++) {
                    var i = _WebSiteInsertEventList[n];
                    try {
                        // The site object comes first, then the completion callback and the state,
                        // matching the BeginInvoke signature generated for a delegate with one
                        // parameter.
                        i.Handler.BeginInvoke(webSiteInfo, EndWebSiteInsert, i);
                        i.LastSucceed = DateTime.Now;
                    } catch {
                        i.ErrorTimes++;
                        // After ten counted failures the handler is taken out through the
                        // WebSiteInsert remove accessor; other handlers in the list are
                        // unaffected.
                        if (i.ErrorTimes >= MAX_DELEGATE_ERROR) WebSiteInsert -= i.Handler;
                    }
                }
            }
        }
        /// <summary>
        /// Update counterpart of OnWebSiteInsert: forwarded with its argument when Synchronous is
        /// set, otherwise dispatched asynchronously to each stored handler with failure counting.
        /// </summary>
        public void OnWebSiteUpdate(Model.WebSiteInfo webSiteInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.WebSiteInfo> dele = this.OnWebSiteUpdate;
                CDelegate<object, Model.WebSiteInfo> handler = new CDelegate<object, Model.WebSiteInfo>(dele, webSiteInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WebSiteUpdateEventList == null) return;
                for (int n = 0; n < _WebSiteUpdateEventList.Count; n++) {
                    var i = _WebSiteUpdateEventList[n];
                    try {
                        // Each handler gets its own asynchronous call; there is no ordering
                        // between handlers, and one handler's exception does not stop the others
                        // from being dispatched.
                        i.Handler.BeginInvoke(webSiteInfo, EndWebSiteUpdate, i);
                        i.LastSucceed = DateTime.Now;
                    } catch {
                        i.ErrorTimes++;
                        if (i.ErrorTimes >= MAX_DELEGATE_ERROR) WebSiteUpdate -= i.Handler;
                    }
                }
            }
        }
        /// <summary>
        /// Delete notification carrying only the site's Guid. Because Guid is a value type, each
        /// BeginInvoke and the forwarded CDelegate get their own copy of it.
        /// </summary>
        public void OnWebSiteDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = this.OnWebSiteDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WebSiteDeleteEventList == null) return;
                for (int n = 0; n < _WebSiteDeleteEventList.Count; n++) {
                    var i = _WebSiteDeleteEventList[n];
                    try {
                        // The Guid argument precedes callback and state; EndWebSiteDelete receives
                        // the same CEventItem back through AsyncState.
                        i.Handler.BeginInvoke(guid, EndWebSiteDelete, i);
                        i.LastSucceed = DateTime.Now;
                    } catch {
                        i.ErrorTimes++;
                        if (i.ErrorTimes >= MAX_DELEGATE_ERROR) WebSiteDelete -= i.Handler;
                    }
                }
            }
        }
        /// <summary>
        /// Parameterless clear notification, routed and dispatched exactly like OnWebSiteInit.
        /// </summary>
        public void OnWebSiteClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = this.OnWebSiteClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WebSiteClearEventList == null) return;
                for (int n = 0; n < _WebSiteClearEventList.Count; n++) {
                    var i = _WebSiteClearEventList[n];
                    try {
                        // Completion goes to EndWebSiteClear, whose cast of AsyncState depends on
                        // this call passing the CEventItem as state.
                        i.Handler.BeginInvoke(EndWebSiteClear, i);
                        i.LastSucceed = DateTime.Now;
                    } catch {
                        i.ErrorTimes++;
                        if (i.ErrorTimes >= MAX_DELEGATE_ERROR) WebSiteClear -= i.Handler;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Per-subscription record for the WebSite lists. It holds the handler, a failure counter
        /// that both the dispatch loops and the pool-thread callbacks update, and the time of the
        /// last successful dispatch. Equality and hashing follow the handler, so a new wrapper
        /// built around a delegate can locate the stored record.
        /// </summary>
        class CEventItem<T> {
            /// <summary>
            /// Public and settable; changing it after the record is in a list changes which
            /// delegates the record equals, and its hash.
            /// </summary>
            public T Handler;
            /// <summary>
            /// Raised by failed dispatches and by failing EndInvoke calls, and set back to zero by
            /// every LastSucceed assignment.
            /// </summary>
            public Int32 ErrorTimes;
            private DateTime _LastSucceed;
            /// <summary>
            /// A new record starts with zero failures and its creation time as the last success,
            /// because the constructor goes through the LastSucceed setter.
            /// </summary>
            public CEventItem(T handler) {
                ErrorTimes = 0;
                Handler = handler;
                LastSucceed = DateTime.Now;
            }

            /// <summary>
            /// MinValue and MaxValue are not stored; either one is replaced by the current time.
            /// Every assignment, whatever the value, also resets ErrorTimes, so writing this
            /// property is how a success is recorded and a failure streak ended.
            /// </summary>
            public DateTime LastSucceed {
                get { return _LastSucceed; }
                set {
                    if (value == DateTime.MinValue || value == DateTime.MaxValue) _LastSucceed = DateTime.Now;
                    else _LastSucceed = value;
                    ErrorTimes = 0;
                }
            }
            /// <summary>
            /// With a null handler it falls back to reference equality. Given another CEventItem of
            /// the same type it compares handlers, so wrappers of equal delegates are equal. Given
            /// anything else it compares the handler with obj itself, so a record also equals the
            /// bare delegate it wraps, while the delegate's own Equals returns false for the
            /// record.
            /// </summary>
            public override bool Equals(object obj) {
                if (Handler == null) return base.Equals(obj);
                CEventItem<T> other = obj as CEventItem<T>;
                if (other == null) return Handler.Equals(obj);
                else return Handler.Equals(other.Handler);
            }
            /// <summary>
            /// Matches Equals: records that compare equal by handler return the handler's hash, and
            /// a null handler falls back to the identity hash, keeping hashed lookups consistent
            /// with equality.
            /// </summary>
            public override int GetHashCode() {
                if (Handler == null) return base.GetHashCode();
                else return Handler.GetHashCode();
            }
        }

        /// <summary>
        /// Completion callback on a thread-pool thread. EndInvoke must be called once for each
        /// BeginInvoke. If the handler threw, the exception is caught here on the pool thread,
        /// and ErrorTimes is increased.
        /// </summary>
        private static void EndWebSiteInit(IAsyncResult result) { Trigger.CEventItem<HNoReturnDelegate> item = (Trigger.CEventItem<HNoReturnDelegate>)result.AsyncState; try { item.Handler.EndInvoke(result); } catch { item.ErrorTimes++; } }
        /// <summary>
        /// Completion callback for OnWebSiteInsert. The cast relies on AsyncState being the
        /// CEventItem passed at dispatch. EndInvoke is called on that same delegate, and a handler
        /// exception caught here only raises ErrorTimes, which the next successful dispatch resets.
        /// </summary>
        private static void EndWebSiteInsert(IAsyncResult result) { Trigger.CEventItem<HNoReturnDelegate<Model.WebSiteInfo>> item = (Trigger.CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>)result.AsyncState; try { item.Handler.EndInvoke(result); } catch { item.ErrorTimes++; } }
        /// <summary>
        /// Completion callback for OnWebSiteUpdate, identical in shape to EndWebSiteInsert; it
        /// never removes a handler itself, since removal is decided only in the dispatch loop.
        /// </summary>
        private static void EndWebSiteUpdate(IAsyncResult result) { Trigger.CEventItem<HNoReturnDelegate<Model.WebSiteInfo>> item = (Trigger.CEventItem<HNoReturnDelegate<Model.WebSiteInfo>>)result.AsyncState; try { item.Handler.EndInvoke(result); } catch { item.ErrorTimes++; } }
        /// <summary>
        /// Completion callback for OnWebSiteDelete; its cast must stay in step with the Guid-based
        /// CEventItem type used by that list.
        /// </summary>
        private static void EndWebSiteDelete(IAsyncResult result) { Trigger.CEventItem<HNoReturnDelegate<Guid>> item = (Trigger.CEventItem<HNoReturnDelegate<Guid>>)result.AsyncState; try { item.Handler.EndInvoke(result); } catch { item.ErrorTimes++; } }
        /// <summary>
        /// Completion callback for OnWebSiteClear, using the parameterless record type shared with
        /// WebSiteInit.
        /// </summary>
        private static void EndWebSiteClear(IAsyncResult result) { Trigger.CEventItem<HNoReturnDelegate> item = (Trigger.CEventItem<HNoReturnDelegate>)result.AsyncState; try { item.Handler.EndInvoke(result); } catch { item.ErrorTimes++; } }

        #region Event - Game - Model.GameInfo
        /// <summary>
        /// Multicast backing field for GameRefresh; null means no subscribers.
        /// </summary>
        private static GameRefreshCallback _GameRefresh = null;
        /// <summary>
        /// Locked static event for game refresh callbacks, raised only through GameRefreshCall.
        /// </summary>
        public static event GameRefreshCallback GameRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameRefresh -= value;
            }
        }
        /// <summary>
        /// Internal raise point: builds a GameRefreshEventArgs from the Caching.EventType and data
        /// and calls subscribers on the calling thread, without consulting Synchronous.
        /// </summary>
        internal static void GameRefreshCall(Caching.EventType eventType, object eventData) {
            if (_GameRefresh != null) _GameRefresh(new GameRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// From here on, operation events are plain multicast delegates with locked accessors
        /// instead of CEventItem lists: there is no failure counting or automatic removal, and
        /// raising is synchronous.
        /// </summary>
        private static HNoReturnDelegate _GameInit = null;
        /// <summary>
        /// Subscribers are kept in subscription order by delegate combination; removing a handler
        /// added twice removes its last occurrence.
        /// </summary>
        public static event HNoReturnDelegate GameInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameInit -= value;
            }
        }
        /// <summary>
        /// Backing field for GameInsert; its handlers receive the inserted Model.GameInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.GameInfo> _GameInsert = null;
        public static event HNoReturnDelegate<Model.GameInfo> GameInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameInsert -= value;
            }
        }
        /// <summary>
        /// Backing field for GameUpdate; handlers receive the updated Model.GameInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.GameInfo> _GameUpdate = null;
        public static event HNoReturnDelegate<Model.GameInfo> GameUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameUpdate -= value;
            }
        }
        /// <summary>
        /// Backing field for GameDelete; handlers receive only the Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _GameDelete = null;
        public static event HNoReturnDelegate<Guid> GameDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameDelete -= value;
            }
        }
        /// <summary>
        /// Backing field for GameClear, a parameterless notification.
        /// </summary>
        private static HNoReturnDelegate _GameClear = null;
        public static event HNoReturnDelegate GameClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameClear -= value;
            }
        }
        /// <summary>
        /// Static, so the forwarded delegate has no target instance. With Synchronous null,
        /// subscribers run in order on the calling thread; the first exception escapes to the
        /// caller and the remaining subscribers are skipped, unlike the asynchronous WebSite
        /// dispatch.
        /// </summary>
        public static void OnGameInit() {
            if (Synchronous != null) {
                // The forwarded handler calls back into OnGameInit, which raises locally only
                // where Synchronous is null and otherwise forwards again.
                HNoReturnDelegate dele = OnGameInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameInit != null) _GameInit();
            }
        }
        /// <summary>
        /// gameInfo is stored in the CDelegate as the value to replay; locally subscribers receive
        /// the very same reference, and null is passed through unchecked.
        /// </summary>
        public static void OnGameInsert(Model.GameInfo gameInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.GameInfo> dele = OnGameInsert;
                CDelegate<object, Model.GameInfo> handler = new CDelegate<object, Model.GameInfo>(dele, gameInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameInsert != null) _GameInsert(gameInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnGameInsert with the same routing and synchronous local
        /// invocation.
        /// </summary>
        public static void OnGameUpdate(Model.GameInfo gameInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.GameInfo> dele = OnGameUpdate;
                CDelegate<object, Model.GameInfo> handler = new CDelegate<object, Model.GameInfo>(dele, gameInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameUpdate != null) _GameUpdate(gameInfo);
            }
        }
        /// <summary>
        /// Delete notification by Guid; the value is copied into the forwarded wrapper.
        /// </summary>
        public static void OnGameDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnGameDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameDelete != null) _GameDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification; routed like OnGameInit.
        /// </summary>
        public static void OnGameClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnGameClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameClear != null) _GameClear();
            }
        }
        #endregion

        #region Event - GameServer - Model.GameServerInfo
        /// <summary>
        /// Multicast backing field for GameServerRefresh; null means no subscribers.
        /// </summary>
        private static GameServerRefreshCallback _GameServerRefresh = null;
        /// <summary>
        /// Locked static event for game-server refresh callbacks, raised only by
        /// GameServerRefreshCall.
        /// </summary>
        public static event GameServerRefreshCallback GameServerRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameServerRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameServerRefresh -= value;
            }
        }
        /// <summary>
        /// Wraps the Caching.EventType and data in GameServerRefreshEventArgs and calls subscribers
        /// synchronously, bypassing Synchronous.
        /// </summary>
        internal static void GameServerRefreshCall(Caching.EventType eventType, object eventData) {
            if (_GameServerRefresh != null) _GameServerRefresh(new GameServerRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// Start of the game-server operation events, handled exactly like the game events above:
        /// plain multicast fields behind locked accessors.
        /// </summary>
        private static HNoReturnDelegate _GameServerInit = null;
        public static event HNoReturnDelegate GameServerInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameServerInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameServerInit -= value;
            }
        }
        /// <summary>
        /// Handlers receive the inserted Model.GameServerInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.GameServerInfo> _GameServerInsert = null;
        public static event HNoReturnDelegate<Model.GameServerInfo> GameServerInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameServerInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameServerInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.GameServerInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.GameServerInfo> _GameServerUpdate = null;
        public static event HNoReturnDelegate<Model.GameServerInfo> GameServerUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameServerUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameServerUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive the deleted server's Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _GameServerDelete = null;
        public static event HNoReturnDelegate<Guid> GameServerDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameServerDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameServerDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification for game servers.
        /// </summary>
        private static HNoReturnDelegate _GameServerClear = null;
        public static event HNoReturnDelegate GameServerClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GameServerClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GameServerClear -= value;
            }
        }
        /// <summary>
        /// With Synchronous set, forwards a delegate to this method; otherwise invokes
        /// GameServerInit subscribers in order on this thread.
        /// </summary>
        public static void OnGameServerInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnGameServerInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameServerInit != null) _GameServerInit();
            }
        }
        /// <summary>
        /// Forwards gameServerInfo with the call when Synchronous is set; otherwise passes the same
        /// reference to each subscriber.
        /// </summary>
        public static void OnGameServerInsert(Model.GameServerInfo gameServerInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.GameServerInfo> dele = OnGameServerInsert;
                CDelegate<object, Model.GameServerInfo> handler = new CDelegate<object, Model.GameServerInfo>(dele, gameServerInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameServerInsert != null) _GameServerInsert(gameServerInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnGameServerInsert.
        /// </summary>
        public static void OnGameServerUpdate(Model.GameServerInfo gameServerInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.GameServerInfo> dele = OnGameServerUpdate;
                CDelegate<object, Model.GameServerInfo> handler = new CDelegate<object, Model.GameServerInfo>(dele, gameServerInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameServerUpdate != null) _GameServerUpdate(gameServerInfo);
            }
        }
        /// <summary>
        /// Delete by Guid, routed or raised like the other delete notifiers.
        /// </summary>
        public static void OnGameServerDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnGameServerDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameServerDelete != null) _GameServerDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification for game servers.
        /// </summary>
        public static void OnGameServerClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnGameServerClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_GameServerClear != null) _GameServerClear();
            }
        }
        #endregion

        #region Event - SysMoneyRate - Model.SystemMoneyRate
        /// <summary>
        /// Unlike the refresh callbacks above, this callback is called with an Event.EventType and
        /// the raw data directly rather than with an EventArgs object; Event.EventType is a
        /// different type from the Caching.EventType used by the refresh calls.
        /// </summary>
        private static SysMoneyRateEventCallback _SysMoneyRate = null;
        /// <summary>
        /// Locked static event for money-rate changes, raised only by SysMoneyRateCall.
        /// </summary>
        public static event SysMoneyRateEventCallback SysMoneyRate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysMoneyRate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysMoneyRate -= value;
            }
        }
        /// <summary>
        /// Passes type and data straight through without inspecting them and without consulting
        /// Synchronous.
        /// </summary>
        internal static void SysMoneyRateCall(Event.EventType etype, object edata) {
            if (_SysMoneyRate != null) _SysMoneyRate(etype, edata);
        }
        /// <summary>
        /// This section has no init or clear events, only insert, update and delete.
        /// </summary>
        private static HNoReturnDelegate<Model.SystemMoneyRate> _SysMoneyRateInsert = null;
        /// <summary>
        /// Handlers receive the inserted Model.SystemMoneyRate.
        /// </summary>
        public static event HNoReturnDelegate<Model.SystemMoneyRate> SysMoneyRateInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysMoneyRateInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysMoneyRateInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.SystemMoneyRate.
        /// </summary>
        private static HNoReturnDelegate<Model.SystemMoneyRate> _SysMoneyRateUpdate = null;
        public static event HNoReturnDelegate<Model.SystemMoneyRate> SysMoneyRateUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysMoneyRateUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysMoneyRateUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive the deleted rate's Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _SysMoneyRateDelete = null;
        public static event HNoReturnDelegate<Guid> SysMoneyRateDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysMoneyRateDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysMoneyRateDelete -= value;
            }
        }
        /// <summary>
        /// Routed through Synchronous when set; otherwise calls SysMoneyRateInsert subscribers with
        /// the same object.
        /// </summary>
        public static void OnSysMoneyRateInsert(Model.SystemMoneyRate systemMoneyRate) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SystemMoneyRate> dele = OnSysMoneyRateInsert;
                CDelegate<object, Model.SystemMoneyRate> handler = new CDelegate<object, Model.SystemMoneyRate>(dele, systemMoneyRate);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysMoneyRateInsert != null) _SysMoneyRateInsert(systemMoneyRate);
            }
        }
        /// <summary>
        /// Update counterpart of OnSysMoneyRateInsert.
        /// </summary>
        public static void OnSysMoneyRateUpdate(Model.SystemMoneyRate systemMoneyRate) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SystemMoneyRate> dele = OnSysMoneyRateUpdate;
                CDelegate<object, Model.SystemMoneyRate> handler = new CDelegate<object, Model.SystemMoneyRate>(dele, systemMoneyRate);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysMoneyRateUpdate != null) _SysMoneyRateUpdate(systemMoneyRate);
            }
        }
        /// <summary>
        /// Delete by Guid for money rates.
        /// </summary>
        public static void OnSysMoneyRateDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnSysMoneyRateDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysMoneyRateDelete != null) _SysMoneyRateDelete(guid);
            }
        }
        #endregion
        #region Event - SysUser - Model.UserSystemInfo
        /// <summary>
        /// Backing field for the SysUser callback, which like SysMoneyRate receives an
        /// Event.EventType and raw data.
        /// </summary>
        private static SysUserCallBack _SysUser = null;
        /// <summary>
        /// Locked static event raised only by SysUserCall.
        /// </summary>
        public static event SysUserCallBack SysUser {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysUser += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysUser -= value;
            }
        }
        /// <summary>
        /// Forwards type and data unchanged to subscribers on the calling thread, without
        /// validation.
        /// </summary>
        internal static void SysUserCall(Event.EventType type, object data) {
            if (_SysUser != null) _SysUser(type, data);
        }
        /// <summary>
        /// Handlers receive the inserted Model.UserSystemInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.UserSystemInfo> _SysUserInsert = null;
        public static event HNoReturnDelegate<Model.UserSystemInfo> SysUserInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysUserInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysUserInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.UserSystemInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.UserSystemInfo> _SysUserUpdate = null;
        public static event HNoReturnDelegate<Model.UserSystemInfo> SysUserUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysUserUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysUserUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive the deleted user's Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _SysUserDelete = null;
        public static event HNoReturnDelegate<Guid> SysUserDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysUserDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysUserDelete -= value;
            }
        }
        /// <summary>
        /// Routes through Synchronous when set; otherwise hands userSystemInfo to SysUserInsert
        /// subscribers.
        /// </summary>
        public static void OnSysUserInsert(Model.UserSystemInfo userSystemInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.UserSystemInfo> dele = OnSysUserInsert;
                CDelegate<object, Model.UserSystemInfo> handler = new CDelegate<object, Model.UserSystemInfo>(dele, userSystemInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysUserInsert != null) _SysUserInsert(userSystemInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnSysUserInsert.
        /// </summary>
        public static void OnSysUserUpdate(Model.UserSystemInfo userSystemInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.UserSystemInfo> dele = OnSysUserUpdate;
                CDelegate<object, Model.UserSystemInfo> handler = new CDelegate<object, Model.UserSystemInfo>(dele, userSystemInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysUserUpdate != null) _SysUserUpdate(userSystemInfo);
            }
        }
        /// <summary>
        /// Delete by Guid for system users.
        /// </summary>
        public static void OnSysUserDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnSysUserDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysUserDelete != null) _SysUserDelete(guid);
            }
        }
        #endregion

        /// <summary>
        /// Unrouted raise of SysCacheInit: it ignores Synchronous, whereas OnSysCacheInit below
        /// forwards when Synchronous is set. The backing field is declared after this method, which
        /// C# allows.
        /// </summary>
        internal static void SysCacheInitCall() {
            if (_SysCacheInit != null) _SysCacheInit();
        }
        /// <summary>
        /// Shared by SysCacheInitCall and OnSysCacheInit, so both raise the same subscriber list.
        /// </summary>
        private static HNoReturnDelegate _SysCacheInit = null;

        /// <summary>
        /// 退出缓存内部结构重建后发出所有缓存重新初始化的通知
        /// </summary>
        public static event HNoReturnDelegate SysCacheInit {
            // Locked accessors, as for the other static events.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysCacheInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysCacheInit -= value;
            }
        }
        /// <summary>
        /// Routed variant of SysCacheInitCall: with Synchronous set the notification is forwarded
        /// instead of raised, so local subscribers see it only through that path.
        /// </summary>
        public static void OnSysCacheInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnSysCacheInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysCacheInit != null) _SysCacheInit();
            }
        }

        #region Event - Role - Model.RoleInfo
        /// <summary>
        /// Multicast backing field for RoleRefresh.
        /// </summary>
        private static RoleRefreshCallback _RoleRefresh = null;
        /// <summary>
        /// Locked static event for role refresh callbacks, raised only by RoleRefreshCall.
        /// </summary>
        public static event RoleRefreshCallback RoleRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _RoleRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _RoleRefresh -= value;
            }
        }
        /// <summary>
        /// Builds a RoleRefreshEventArgs and calls subscribers synchronously, bypassing
        /// Synchronous.
        /// </summary>
        internal static void RoleRefreshCall(Caching.EventType eventType, object eventData) {
            if (_RoleRefresh != null) _RoleRefresh(new RoleRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// Role operation events follow the game pattern: init, insert, update, delete and clear,
        /// each a plain multicast field.
        /// </summary>
        private static HNoReturnDelegate _RoleInit = null;
        public static event HNoReturnDelegate RoleInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _RoleInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _RoleInit -= value;
            }
        }
        /// <summary>
        /// Handlers receive the inserted Model.RoleInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.RoleInfo> _RoleInsert = null;
        public static event HNoReturnDelegate<Model.RoleInfo> RoleInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _RoleInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _RoleInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.RoleInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.RoleInfo> _RoleUpdate = null;
        public static event HNoReturnDelegate<Model.RoleInfo> RoleUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _RoleUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _RoleUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive the deleted role's Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _RoleDelete = null;
        public static event HNoReturnDelegate<Guid> RoleDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _RoleDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _RoleDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification for roles.
        /// </summary>
        private static HNoReturnDelegate _RoleClear = null;
        public static event HNoReturnDelegate RoleClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _RoleClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _RoleClear -= value;
            }
        }
        /// <summary>
        /// Forwards itself through Synchronous when set; otherwise runs RoleInit subscribers in
        /// order on this thread.
        /// </summary>
        public static void OnRoleInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnRoleInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_RoleInit != null) _RoleInit();
            }
        }
        /// <summary>
        /// Forwards roleInfo with the call, or passes the same reference to local subscribers.
        /// </summary>
        public static void OnRoleInsert(Model.RoleInfo roleInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.RoleInfo> dele = OnRoleInsert;
                CDelegate<object, Model.RoleInfo> handler = new CDelegate<object, Model.RoleInfo>(dele, roleInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_RoleInsert != null) _RoleInsert(roleInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnRoleInsert.
        /// </summary>
        public static void OnRoleUpdate(Model.RoleInfo roleInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.RoleInfo> dele = OnRoleUpdate;
                CDelegate<object, Model.RoleInfo> handler = new CDelegate<object, Model.RoleInfo>(dele, roleInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_RoleUpdate != null) _RoleUpdate(roleInfo);
            }
        }
        /// <summary>
        /// Delete by Guid for roles.
        /// </summary>
        public static void OnRoleDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnRoleDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_RoleDelete != null) _RoleDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification for roles.
        /// </summary>
        public static void OnRoleClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnRoleClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_RoleClear != null) _RoleClear();
            }
        }
        #endregion

        #region Event - Dept - Model.DeptInfo
        /// <summary>
        /// Multicast backing field for DeptRefresh.
        /// </summary>
        private static DeptRefreshCallback _DeptRefresh = null;
        /// <summary>
        /// Locked static event for department refresh callbacks, raised only by DeptRefreshCall.
        /// </summary>
        public static event DeptRefreshCallback DeptRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _DeptRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _DeptRefresh -= value;
            }
        }
        /// <summary>
        /// Builds a DeptRefreshEventArgs and calls subscribers on the calling thread, bypassing
        /// Synchronous.
        /// </summary>
        internal static void DeptRefreshCall(Caching.EventType eventType, object eventData) {
            if (_DeptRefresh != null) _DeptRefresh(new DeptRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// Department operation events, same five-event pattern as roles.
        /// </summary>
        private static HNoReturnDelegate _DeptInit = null;
        public static event HNoReturnDelegate DeptInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _DeptInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _DeptInit -= value;
            }
        }
        /// <summary>
        /// Handlers receive the inserted Model.DeptInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.DeptInfo> _DeptInsert = null;
        public static event HNoReturnDelegate<Model.DeptInfo> DeptInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _DeptInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _DeptInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.DeptInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.DeptInfo> _DeptUpdate = null;
        public static event HNoReturnDelegate<Model.DeptInfo> DeptUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _DeptUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _DeptUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive the deleted department's Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _DeptDelete = null;
        public static event HNoReturnDelegate<Guid> DeptDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _DeptDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _DeptDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification for departments.
        /// </summary>
        private static HNoReturnDelegate _DeptClear = null;
        public static event HNoReturnDelegate DeptClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _DeptClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _DeptClear -= value;
            }
        }
        /// <summary>
        /// Routed like OnRoleInit.
        /// </summary>
        public static void OnDeptInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnDeptInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_DeptInit != null) _DeptInit();
            }
        }
        /// <summary>
        /// Forwards deptInfo with the call when Synchronous is set; otherwise hands it to
        /// DeptInsert subscribers.
        /// </summary>
        public static void OnDeptInsert(Model.DeptInfo deptInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.DeptInfo> dele = OnDeptInsert;
                CDelegate<object, Model.DeptInfo> handler = new CDelegate<object, Model.DeptInfo>(dele, deptInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_DeptInsert != null) _DeptInsert(deptInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnDeptInsert.
        /// </summary>
        public static void OnDeptUpdate(Model.DeptInfo deptInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.DeptInfo> dele = OnDeptUpdate;
                CDelegate<object, Model.DeptInfo> handler = new CDelegate<object, Model.DeptInfo>(dele, deptInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_DeptUpdate != null) _DeptUpdate(deptInfo);
            }
        }
        /// <summary>
        /// Delete by Guid for departments.
        /// </summary>
        public static void OnDeptDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnDeptDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_DeptDelete != null) _DeptDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification for departments.
        /// </summary>
        public static void OnDeptClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnDeptClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_DeptClear != null) _DeptClear();
            }
        }
        #endregion

        #region Event - Price - Model.saleGoldPriceConfig
        /// <summary>
        /// Backing field for PriceConfigRefresh, typed as GoldPriceConfigByUrlCallback.
        /// </summary>
        private static GoldPriceConfigByUrlCallback _PriceConfigRefresh = null;
        /// <summary>
        /// Locked static event for price-configuration refreshes, raised only by
        /// PriceConfigRefreshCall.
        /// </summary>
        public static event GoldPriceConfigByUrlCallback PriceConfigRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PriceConfigRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PriceConfigRefresh -= value;
            }
        }
        /// <summary>
        /// The event-args constructor here takes the data first and the event type second, the
        /// reverse of the other refresh calls in this class, so the two values must be kept in that
        /// order when this line is edited.
        /// </summary>
        internal static void PriceConfigRefreshCall(Caching.EventType eventType, object eventData) {
            if (_PriceConfigRefresh != null) _PriceConfigRefresh(new GoldPriceConfigByUrlEventArgs(eventData, eventType));
        }
        /// <summary>
        /// Price-configuration operation events, same five-event pattern, with
        /// Model.SaleGoldPriceConfig as the payload.
        /// </summary>
        private static HNoReturnDelegate _PriceConfigInit = null;
        public static event HNoReturnDelegate PriceConfigInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PriceConfigInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PriceConfigInit -= value;
            }
        }
        /// <summary>
        /// Handlers receive the inserted Model.SaleGoldPriceConfig.
        /// </summary>
        private static HNoReturnDelegate<Model.SaleGoldPriceConfig> _PriceConfigInsert = null;
        public static event HNoReturnDelegate<Model.SaleGoldPriceConfig> PriceConfigInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PriceConfigInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PriceConfigInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.SaleGoldPriceConfig.
        /// </summary>
        private static HNoReturnDelegate<Model.SaleGoldPriceConfig> _PriceConfigUpdate = null;
        public static event HNoReturnDelegate<Model.SaleGoldPriceConfig> PriceConfigUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PriceConfigUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PriceConfigUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive the deleted configuration's Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _PriceConfigDelete = null;
        public static event HNoReturnDelegate<Guid> PriceConfigDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PriceConfigDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PriceConfigDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification for price configurations.
        /// </summary>
        private static HNoReturnDelegate _PriceConfigClear = null;
        public static event HNoReturnDelegate PriceConfigClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PriceConfigClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PriceConfigClear -= value;
            }
        }
        /// <summary>
        /// Routed like the other init notifiers.
        /// </summary>
        public static void OnPriceConfigInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnPriceConfigInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_PriceConfigInit != null) _PriceConfigInit();
            }
        }
        /// <summary>
        /// Forwards priceconfig with the call when Synchronous is set; otherwise hands it to
        /// PriceConfigInsert subscribers.
        /// </summary>
        public static void OnPriceConfigInsert(Model.SaleGoldPriceConfig priceconfig) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SaleGoldPriceConfig> dele = OnPriceConfigInsert;
                CDelegate<object, Model.SaleGoldPriceConfig> handler = new CDelegate<object, Model.SaleGoldPriceConfig>(dele, priceconfig);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_PriceConfigInsert != null) _PriceConfigInsert(priceconfig);
            }
        }
        /// <summary>
        /// Update counterpart of OnPriceConfigInsert.
        /// </summary>
        public static void OnPriceConfigUpdate(Model.SaleGoldPriceConfig priceconfig) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SaleGoldPriceConfig> dele = OnPriceConfigUpdate;
                CDelegate<object, Model.SaleGoldPriceConfig> handler = new CDelegate<object, Model.SaleGoldPriceConfig>(dele, priceconfig);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_PriceConfigUpdate != null) _PriceConfigUpdate(priceconfig);
            }
        }
        /// <summary>
        /// Delete by Guid for price configurations.
        /// </summary>
        public static void OnPriceConfigDelete(Guid priceconfigguid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnPriceConfigDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, priceconfigguid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_PriceConfigDelete != null) _PriceConfigDelete(priceconfigguid);
            }
        }
        /// <summary>
        /// Clear notification for price configurations.
        /// </summary>
        public static void OnPriceConfigClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnPriceConfigClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_PriceConfigClear != null) _PriceConfigClear();
            }
        }
        #endregion

        #region Event - SysModule - Model.ModuleInfo
        /// <summary>
        /// Backing field for the SysModule callback, raised with an Event.EventType and raw data.
        /// </summary>
        private static SysModuleEventCallBack _SysModule = null;
        /// <summary>
        /// Locked static event raised only by SysModuleChanageCall.
        /// </summary>
        public static event SysModuleEventCallBack SysModule {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysModule += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysModule -= value;
            }
        }
        /// <summary>
        /// Passes type and data through unchanged and without consulting Synchronous.
        /// </summary>
        internal static void SysModuleChanageCall(Event.EventType type, object data) {
            if (_SysModule != null) _SysModule(type, data);
        }
        /// <summary>
        /// Module events have insert, update and delete only, each carrying Model.ModuleInfo or a
        /// Guid.
        /// </summary>
        private static HNoReturnDelegate<Model.ModuleInfo> _SysModuleInsert = null;
        public static event HNoReturnDelegate<Model.ModuleInfo> SysModuleInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysModuleInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysModuleInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.ModuleInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.ModuleInfo> _SysModuleUpdate = null;
        public static event HNoReturnDelegate<Model.ModuleInfo> SysModuleUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysModuleUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysModuleUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive the deleted module's Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _SysModuleDelete = null;
        public static event HNoReturnDelegate<Guid> SysModuleDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysModuleDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysModuleDelete -= value;
            }
        }
        /// <summary>
        /// Forwards moduleInfo with the call when Synchronous is set; otherwise hands it to
        /// SysModuleInsert subscribers.
        /// </summary>
        public static void OnSysModuleInsert(Model.ModuleInfo moduleInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ModuleInfo> dele = OnSysModuleInsert;
                CDelegate<object, Model.ModuleInfo> handler = new CDelegate<object, Model.ModuleInfo>(dele, moduleInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysModuleInsert != null) _SysModuleInsert(moduleInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnSysModuleInsert.
        /// </summary>
        public static void OnSysModuleUpdate(Model.ModuleInfo moduleInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ModuleInfo> dele = OnSysModuleUpdate;
                CDelegate<object, Model.ModuleInfo> handler = new CDelegate<object, Model.ModuleInfo>(dele, moduleInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysModuleUpdate != null) _SysModuleUpdate(moduleInfo);
            }
        }
        /// <summary>
        /// Delete by Guid for modules.
        /// </summary>
        public static void OnSysModuleDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnSysModuleDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysModuleDelete != null) _SysModuleDelete(guid);
            }
        }
        #endregion

        #region Event - SaleOrder
        /// <summary>
        /// Backing field for SaleOrder, whose callback also receives a target string.
        /// </summary>
        private static SaleOrderCallback _SaleOrder = null;
        /// <summary>
        /// Locked static event raised only by SaleOrderCall.
        /// </summary>
        public static event SaleOrderCallback SaleOrder {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SaleOrder += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SaleOrder -= value;
            }
        }
        /// <summary>
        /// Passes the type, target and data through as given; nothing here inspects the target, and
        /// Synchronous is not consulted.
        /// </summary>
        internal static void SaleOrderCall(Event.EventType etpye, string target, object edata) {
            if (_SaleOrder != null) _SaleOrder(etpye, target, edata);
        }
        /// <summary>
        /// Sale-order operation events carry a SaleOrderStatus alongside the order or its Guid, so
        /// subscribers learn the status in the same call.
        /// </summary>
        private static HNoReturnDelegate<SaleOrderStatus, Model.SaleOrderInfo> _SaleOrderInsert = null;
        public static event HNoReturnDelegate<SaleOrderStatus, Model.SaleOrderInfo> SaleOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SaleOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SaleOrderInsert -= value;
            }
        }
        /// <summary>
        /// Update handlers receive the status and the updated Model.SaleOrderInfo, in that order.
        /// </summary>
        private static HNoReturnDelegate<SaleOrderStatus, Model.SaleOrderInfo> _SaleOrderUpdate = null;
        public static event HNoReturnDelegate<SaleOrderStatus, Model.SaleOrderInfo> SaleOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SaleOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SaleOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Delete handlers receive the status and the order's Guid.
        /// </summary>
        private static HNoReturnDelegate<SaleOrderStatus, Guid> _SaleOrderDelete = null;
        public static event HNoReturnDelegate<SaleOrderStatus, Guid> SaleOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SaleOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SaleOrderDelete -= value;
            }
        }
        /// <summary>
        /// With Synchronous set, both arguments go into a CDelegate with two argument types in the
        /// same order as the method, so the forwarded call restores them in that order.
        /// </summary>
        public static void OnSaleOrderInsert(SaleOrderStatus saleOrderStatus, Model.SaleOrderInfo saleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<SaleOrderStatus, Model.SaleOrderInfo> dele = OnSaleOrderInsert;
                CDelegate<object, SaleOrderStatus, Model.SaleOrderInfo> handler = new CDelegate<object, SaleOrderStatus, Model.SaleOrderInfo>(dele, saleOrderStatus, saleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SaleOrderInsert != null) _SaleOrderInsert(saleOrderStatus, saleOrderInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnSaleOrderInsert with the same two-argument routing.
        /// </summary>
        public static void OnSaleOrderUpdate(SaleOrderStatus saleOrderStatus, Model.SaleOrderInfo saleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<SaleOrderStatus, Model.SaleOrderInfo> dele = OnSaleOrderUpdate;
                CDelegate<object, SaleOrderStatus, Model.SaleOrderInfo> handler = new CDelegate<object, SaleOrderStatus, Model.SaleOrderInfo>(dele, saleOrderStatus, saleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SaleOrderUpdate != null) _SaleOrderUpdate(saleOrderStatus, saleOrderInfo);
            }
        }
        /// <summary>
        /// Delete notifier pairing the status with a Guid instead of the order object.
        /// </summary>
        public static void OnSaleOrderDelete(SaleOrderStatus saleOrderStatus, Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<SaleOrderStatus, Guid> dele = OnSaleOrderDelete;
                CDelegate<object, SaleOrderStatus, Guid> handler = new CDelegate<object, SaleOrderStatus, Guid>(dele, saleOrderStatus, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SaleOrderDelete != null) _SaleOrderDelete(saleOrderStatus, guid);
            }
        }
        #endregion

        #region Event - New SaleOrder - Model.SaleOrderInfo
        /// <summary>
        /// Backing field for GoldSaleOrderNewRefresh.
        /// </summary>
        private static GoldSaleOrderNewRefreshCallback _GoldSaleOrderNewRefresh = null;
        /// <summary>
        /// Locked static event raised only by GoldSaleOrderNewRefreshCall.
        /// </summary>
        public static event GoldSaleOrderNewRefreshCallback GoldSaleOrderNewRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GoldSaleOrderNewRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GoldSaleOrderNewRefresh -= value;
            }
        }
        /// <summary>
        /// Wraps type and data in GoldSaleOrderNewRefreshEventArgs and calls subscribers
        /// synchronously, bypassing Synchronous.
        /// </summary>
        internal static void GoldSaleOrderNewRefreshCall(Caching.EventType eventType, object eventData) {
            if (_GoldSaleOrderNewRefresh != null) _GoldSaleOrderNewRefresh(new GoldSaleOrderNewRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// Operation events for this section, five-event pattern.
        /// </summary>
        private static HNoReturnDelegate _NewGoldSaleOrderInit = null;
        public static event HNoReturnDelegate NewGoldSaleOrderInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldSaleOrderInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldSaleOrderInit -= value;
            }
        }
        /// <summary>
        /// Insert and update here carry Model.ModuleInfo, the same payload type as the SysModule
        /// events, so handlers must take that type.
        /// </summary>
        private static HNoReturnDelegate<Model.ModuleInfo> _NewGoldSaleOrderInsert = null;
        public static event HNoReturnDelegate<Model.ModuleInfo> NewGoldSaleOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldSaleOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldSaleOrderInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Model.ModuleInfo, matching the insert event above.
        /// </summary>
        private static HNoReturnDelegate<Model.ModuleInfo> _NewGoldSaleOrderUpdate = null;
        public static event HNoReturnDelegate<Model.ModuleInfo> NewGoldSaleOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldSaleOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldSaleOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _NewGoldSaleOrderDelete = null;
        public static event HNoReturnDelegate<Guid> NewGoldSaleOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldSaleOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldSaleOrderDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification.
        /// </summary>
        private static HNoReturnDelegate _NewGoldSaleOrderClear = null;
        public static event HNoReturnDelegate NewGoldSaleOrderClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldSaleOrderClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldSaleOrderClear -= value;
            }
        }
        /// <summary>
        /// Routed like the other init notifiers.
        /// </summary>
        public static void OnNewGoldSaleOrderInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnNewGoldSaleOrderInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldSaleOrderInit != null) _NewGoldSaleOrderInit();
            }
        }
        /// <summary>
        /// Forwards moduleInfo with the call when Synchronous is set; otherwise hands it to
        /// NewGoldSaleOrderInsert subscribers.
        /// </summary>
        public static void OnNewGoldSaleOrderInsert(Model.ModuleInfo moduleInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ModuleInfo> dele = OnNewGoldSaleOrderInsert;
                CDelegate<object, Model.ModuleInfo> handler = new CDelegate<object, Model.ModuleInfo>(dele, moduleInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldSaleOrderInsert != null) _NewGoldSaleOrderInsert(moduleInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnNewGoldSaleOrderInsert, also taking Model.ModuleInfo.
        /// </summary>
        public static void OnNewGoldSaleOrderUpdate(Model.ModuleInfo moduleInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ModuleInfo> dele = OnNewGoldSaleOrderUpdate;
                CDelegate<object, Model.ModuleInfo> handler = new CDelegate<object, Model.ModuleInfo>(dele, moduleInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldSaleOrderUpdate != null) _NewGoldSaleOrderUpdate(moduleInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnNewGoldSaleOrderDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnNewGoldSaleOrderDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldSaleOrderDelete != null) _NewGoldSaleOrderDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification for this section.
        /// </summary>
        public static void OnNewGoldSaleOrderClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnNewGoldSaleOrderClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldSaleOrderClear != null) _NewGoldSaleOrderClear();
            }
        }
        #endregion
        #region Event - Problem SaleOrder - Model.SaleOrderInfo
        /// <summary>
        /// Backing field for GoldSaleOrderProblemRefresh.
        /// </summary>
        private static GoldSaleOrderProblemRefreshCallback _GoldSaleOrderProblemRefresh = null;
        /// <summary>
        /// Locked static event raised only by GoldSaleOrderProblemRefreshCall.
        /// </summary>
        public static event GoldSaleOrderProblemRefreshCallback GoldSaleOrderProblemRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GoldSaleOrderProblemRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GoldSaleOrderProblemRefresh -= value;
            }
        }
        /// <summary>
        /// Wraps type and data in GoldSaleOrderProblemRefreshEventArgs and calls subscribers on the
        /// calling thread.
        /// </summary>
        internal static void GoldSaleOrderProblemRefreshCall(Caching.EventType eventType, object eventData) {
            if (_GoldSaleOrderProblemRefresh != null) _GoldSaleOrderProblemRefresh(new GoldSaleOrderProblemRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// Operation events for this section, with Model.SaleOrderInfo as the payload.
        /// </summary>
        private static HNoReturnDelegate _ProblemGoldSaleOrderInit = null;
        public static event HNoReturnDelegate ProblemGoldSaleOrderInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldSaleOrderInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldSaleOrderInit -= value;
            }
        }
        /// <summary>
        /// Handlers receive the inserted Model.SaleOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.SaleOrderInfo> _ProblemGoldSaleOrderInsert = null;
        public static event HNoReturnDelegate<Model.SaleOrderInfo> ProblemGoldSaleOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldSaleOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldSaleOrderInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.SaleOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.SaleOrderInfo> _ProblemGoldSaleOrderUpdate = null;
        public static event HNoReturnDelegate<Model.SaleOrderInfo> ProblemGoldSaleOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldSaleOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldSaleOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _ProblemGoldSaleOrderDelete = null;
        public static event HNoReturnDelegate<Guid> ProblemGoldSaleOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldSaleOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldSaleOrderDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification.
        /// </summary>
        private static HNoReturnDelegate _ProblemGoldSaleOrderClear = null;
        public static event HNoReturnDelegate ProblemGoldSaleOrderClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldSaleOrderClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldSaleOrderClear -= value;
            }
        }
        /// <summary>
        /// Routed like the other init notifiers.
        /// </summary>
        public static void OnProblemGoldSaleOrderInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnProblemGoldSaleOrderInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldSaleOrderInit != null) _ProblemGoldSaleOrderInit();
            }
        }
        /// <summary>
        /// Forwards saleOrderInfo with the call when Synchronous is set; otherwise hands it to
        /// ProblemGoldSaleOrderInsert subscribers.
        /// </summary>
        public static void OnProblemGoldSaleOrderInsert(Model.SaleOrderInfo saleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SaleOrderInfo> dele = OnProblemGoldSaleOrderInsert;
                CDelegate<object, Model.SaleOrderInfo> handler = new CDelegate<object, Model.SaleOrderInfo>(dele, saleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldSaleOrderInsert != null) _ProblemGoldSaleOrderInsert(saleOrderInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnProblemGoldSaleOrderInsert.
        /// </summary>
        public static void OnProblemGoldSaleOrderUpdate(Model.SaleOrderInfo saleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SaleOrderInfo> dele = OnProblemGoldSaleOrderUpdate;
                CDelegate<object, Model.SaleOrderInfo> handler = new CDelegate<object, Model.SaleOrderInfo>(dele, saleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldSaleOrderUpdate != null) _ProblemGoldSaleOrderUpdate(saleOrderInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnProblemGoldSaleOrderDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnProblemGoldSaleOrderDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldSaleOrderDelete != null) _ProblemGoldSaleOrderDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification for this section.
        /// </summary>
        public static void OnProblemGoldSaleOrderClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnProblemGoldSaleOrderClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldSaleOrderClear != null) _ProblemGoldSaleOrderClear();
            }
        }
        #endregion
        #region Event - Sending SaleOrder - Model.SaleOrderInfo
        /// <summary>
        /// Backing field for GoldSaleOrderSendingRefresh.
        /// </summary>
        private static GoldSaleOrderSendingRefreshCallback _GoldSaleOrderSendingRefresh = null;
        /// <summary>
        /// Locked static event raised only by GoldSaleOrderSendingRefreshCall.
        /// </summary>
        public static event GoldSaleOrderSendingRefreshCallback GoldSaleOrderSendingRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GoldSaleOrderSendingRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GoldSaleOrderSendingRefresh -= value;
            }
        }
        /// <summary>
        /// Wraps type and data in GoldSaleOrderSendingRefreshEventArgs and calls subscribers
        /// synchronously.
        /// </summary>
        internal static void GoldSaleOrderSendingRefreshCall(Caching.EventType eventType, object eventData) {
            if (_GoldSaleOrderSendingRefresh != null) _GoldSaleOrderSendingRefresh(new GoldSaleOrderSendingRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// Operation events for this section, with Model.SaleOrderInfo as the payload.
        /// </summary>
        private static HNoReturnDelegate _SendingGoldSaleOrderInit = null;
        public static event HNoReturnDelegate SendingGoldSaleOrderInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SendingGoldSaleOrderInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SendingGoldSaleOrderInit -= value;
            }
        }
        /// <summary>
        /// Handlers receive the inserted Model.SaleOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.SaleOrderInfo> _SendingGoldSaleOrderInsert = null;
        public static event HNoReturnDelegate<Model.SaleOrderInfo> SendingGoldSaleOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SendingGoldSaleOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SendingGoldSaleOrderInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.SaleOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.SaleOrderInfo> _SendingGoldSaleOrderUpdate = null;
        public static event HNoReturnDelegate<Model.SaleOrderInfo> SendingGoldSaleOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SendingGoldSaleOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SendingGoldSaleOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _SendingGoldSaleOrderDelete = null;
        public static event HNoReturnDelegate<Guid> SendingGoldSaleOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SendingGoldSaleOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SendingGoldSaleOrderDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification.
        /// </summary>
        private static HNoReturnDelegate _SendingGoldSaleOrderClear = null;
        public static event HNoReturnDelegate SendingGoldSaleOrderClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SendingGoldSaleOrderClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SendingGoldSaleOrderClear -= value;
            }
        }
        /// <summary>
        /// Routed like the other init notifiers.
        /// </summary>
        public static void OnSendingGoldSaleOrderInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnSendingGoldSaleOrderInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SendingGoldSaleOrderInit != null) _SendingGoldSaleOrderInit();
            }
        }
        /// <summary>
        /// Forwards saleOrderInfo with the call when Synchronous is set; otherwise hands it to
        /// SendingGoldSaleOrderInsert subscribers.
        /// </summary>
        public static void OnSendingGoldSaleOrderInsert(Model.SaleOrderInfo saleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SaleOrderInfo> dele = OnSendingGoldSaleOrderInsert;
                CDelegate<object, Model.SaleOrderInfo> handler = new CDelegate<object, Model.SaleOrderInfo>(dele, saleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SendingGoldSaleOrderInsert != null) _SendingGoldSaleOrderInsert(saleOrderInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnSendingGoldSaleOrderInsert.
        /// </summary>
        public static void OnSendingGoldSaleOrderUpdate(Model.SaleOrderInfo saleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SaleOrderInfo> dele = OnSendingGoldSaleOrderUpdate;
                CDelegate<object, Model.SaleOrderInfo> handler = new CDelegate<object, Model.SaleOrderInfo>(dele, saleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SendingGoldSaleOrderUpdate != null) _SendingGoldSaleOrderUpdate(saleOrderInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnSendingGoldSaleOrderDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnSendingGoldSaleOrderDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SendingGoldSaleOrderDelete != null) _SendingGoldSaleOrderDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification for this section.
        /// </summary>
        public static void OnSendingGoldSaleOrderClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnSendingGoldSaleOrderClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SendingGoldSaleOrderClear != null) _SendingGoldSaleOrderClear();
            }
        }
        #endregion

        #region Event - SysSaleOrderValue - Model.SaleOrderInfo
        /// <summary>
        /// Backing field for SysSaleOrderValue; it is raised only after SysSaleOrderValueCall has
        /// validated the data and updated the cache.
        /// </summary>
        private static SysSaleOrderValueEventCallBack _SysSaleOrderValue = null;
        /// <summary>
        /// Locked static event for sale-value changes.
        /// </summary>
        public static event SysSaleOrderValueEventCallBack SysSaleOrderValue {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysSaleOrderValue += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysSaleOrderValue -= value;
            }
        }
        /// <summary>
        /// Validates, updates the cache, then notifies, in that order. Example: data
        /// {"GameServerCode": "S7", "SaleValue": 25m} leads to
        /// CacheManager.GameServerExtendUpdate(2, type, "S7", 25m) and then SysSaleOrderValue(type,
        /// data). Data that fails any check is dropped without error and without reaching
        /// subscribers.
        /// </summary>
        internal static void SysSaleOrderValueCall(Event.EventType type, object data) {
            // Anything that is not a Dictionary<string, object> or a subclass of it, including
            // null, is ignored silently.
            if (!(data is Dictionary<string, object>)) return;
            Dictionary<string, object> dictionary = (Dictionary<string, object>)data;
            // Both keys must exist; a dictionary holding only one of them is ignored.
            if (!dictionary.ContainsKey("GameServerCode") || !dictionary.ContainsKey("SaleValue")) return;
            // The selector 2 is the only difference from the stock (0) and storage (1) calls. The
            // (decimal) cast unboxes, so SaleValue must hold a boxed decimal: a boxed double or
            // int throws InvalidCastException, and a null GameServerCode throws on ToString. If
            // this line throws, subscribers are not notified.
            CacheManager.GameServerExtendUpdate(2, type, dictionary["GameServerCode"].ToString(), (decimal)dictionary["SaleValue"]);
            // Subscribers receive the original data object, so they see the same dictionary
            // instance, including any extra keys.
            if (_SysSaleOrderValue != null) _SysSaleOrderValue(type, data);
        }
        /// <summary>
        /// Insert handlers receive the whole dictionary rather than a typed model.
        /// </summary>
        private static HNoReturnDelegate<Dictionary<string, object>> _SysSaleOrderValueInsert = null;
        public static event HNoReturnDelegate<Dictionary<string, object>> SysSaleOrderValueInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysSaleOrderValueInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysSaleOrderValueInsert -= value;
            }
        }
        /// <summary>
        /// Update handlers also receive the whole dictionary.
        /// </summary>
        private static HNoReturnDelegate<Dictionary<string, object>> _SysSaleOrderValueUpdate = null;
        public static event HNoReturnDelegate<Dictionary<string, object>> SysSaleOrderValueUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysSaleOrderValueUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysSaleOrderValueUpdate -= value;
            }
        }
        /// <summary>
        /// Delete handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _SysSaleOrderValueDelete = null;
        public static event HNoReturnDelegate<Guid> SysSaleOrderValueDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysSaleOrderValueDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysSaleOrderValueDelete -= value;
            }
        }
        /// <summary>
        /// Unlike SysSaleOrderValueCall, this notifier neither checks the dictionary's keys nor
        /// updates the cache; it only routes or raises.
        /// </summary>
        public static void OnSysSaleOrderValueInsert(Dictionary<string, object> dictionary) {
            if (Synchronous != null) {
                HNoReturnDelegate<Dictionary<string, object>> dele = OnSysSaleOrderValueInsert;
                CDelegate<object, Dictionary<string, object>> handler = new CDelegate<object, Dictionary<string, object>>(dele, dictionary);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysSaleOrderValueInsert != null) _SysSaleOrderValueInsert(dictionary);
            }
        }
        /// <summary>
        /// Update counterpart of OnSysSaleOrderValueInsert, equally unvalidated.
        /// </summary>
        public static void OnSysSaleOrderValueUpdate(Dictionary<string, object> dictionary) {
            if (Synchronous != null) {
                HNoReturnDelegate<Dictionary<string, object>> dele = OnSysSaleOrderValueUpdate;
                CDelegate<object, Dictionary<string, object>> handler = new CDelegate<object, Dictionary<string, object>>(dele, dictionary);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysSaleOrderValueUpdate != null) _SysSaleOrderValueUpdate(dictionary);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnSysSaleOrderValueDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnSysSaleOrderValueDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysSaleOrderValueDelete != null) _SysSaleOrderValueDelete(guid);
            }
        }
        #endregion

        #region Event - New StockOrder - Model.StockOrderInfo
        /// <summary>
        /// Backing field for GoldStockOrderNewRefresh.
        /// </summary>
        private static GoldStockOrderNewRefreshCallback _GoldStockOrderNewRefresh = null;
        /// <summary>
        /// Locked static event raised only by GoldStockOrderNewRefreshCall.
        /// </summary>
        public static event GoldStockOrderNewRefreshCallback GoldStockOrderNewRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GoldStockOrderNewRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GoldStockOrderNewRefresh -= value;
            }
        }
        /// <summary>
        /// Wraps type and data in GoldStockOrderNewRefreshEventArgs and calls subscribers on the
        /// calling thread.
        /// </summary>
        internal static void GoldStockOrderNewRefreshCall(Caching.EventType eventType, object eventData) {
            if (_GoldStockOrderNewRefresh != null) _GoldStockOrderNewRefresh(new GoldStockOrderNewRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// Operation events for this section, with Model.ViewStockOrderInfo as the payload.
        /// </summary>
        private static HNoReturnDelegate _NewGoldStockOrderInit = null;
        public static event HNoReturnDelegate NewGoldStockOrderInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldStockOrderInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldStockOrderInit -= value;
            }
        }
        /// <summary>
        /// Handlers receive the inserted Model.ViewStockOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.ViewStockOrderInfo> _NewGoldStockOrderInsert = null;
        public static event HNoReturnDelegate<Model.ViewStockOrderInfo> NewGoldStockOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldStockOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldStockOrderInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.ViewStockOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.ViewStockOrderInfo> _NewGoldStockOrderUpdate = null;
        public static event HNoReturnDelegate<Model.ViewStockOrderInfo> NewGoldStockOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldStockOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldStockOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _NewGoldStockOrderDelete = null;
        public static event HNoReturnDelegate<Guid> NewGoldStockOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldStockOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldStockOrderDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification.
        /// </summary>
        private static HNoReturnDelegate _NewGoldStockOrderClear = null;
        public static event HNoReturnDelegate NewGoldStockOrderClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _NewGoldStockOrderClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _NewGoldStockOrderClear -= value;
            }
        }
        /// <summary>
        /// Routed like the other init notifiers.
        /// </summary>
        public static void OnNewGoldStockOrderInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnNewGoldStockOrderInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldStockOrderInit != null) _NewGoldStockOrderInit();
            }
        }
        /// <summary>
        /// Forwards viewStockOrderInfo with the call when Synchronous is set; otherwise hands it to
        /// NewGoldStockOrderInsert subscribers.
        /// </summary>
        public static void OnNewGoldStockOrderInsert(Model.ViewStockOrderInfo viewStockOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ViewStockOrderInfo> dele = OnNewGoldStockOrderInsert;
                CDelegate<object, Model.ViewStockOrderInfo> handler = new CDelegate<object, Model.ViewStockOrderInfo>(dele, viewStockOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldStockOrderInsert != null) _NewGoldStockOrderInsert(viewStockOrderInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnNewGoldStockOrderInsert.
        /// </summary>
        public static void OnNewGoldStockOrderUpdate(Model.ViewStockOrderInfo viewStockOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ViewStockOrderInfo> dele = OnNewGoldStockOrderUpdate;
                CDelegate<object, Model.ViewStockOrderInfo> handler = new CDelegate<object, Model.ViewStockOrderInfo>(dele, viewStockOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldStockOrderUpdate != null) _NewGoldStockOrderUpdate(viewStockOrderInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnNewGoldStockOrderDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnNewGoldStockOrderDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldStockOrderDelete != null) _NewGoldStockOrderDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification for this section.
        /// </summary>
        public static void OnNewGoldStockOrderClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnNewGoldStockOrderClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_NewGoldStockOrderClear != null) _NewGoldStockOrderClear();
            }
        }
        #endregion
        #region Event - WaitCheck StockOrder - Model.StockOrderInfo
        /// <summary>
        /// The backing field and event use the GoldSaleOrderWaitCheckRefreshCallback type, and the
        /// raise builds GoldSaleOrderWaitCheckRefreshEventArgs; handlers must match that type.
        /// </summary>
        private static GoldSaleOrderWaitCheckRefreshCallback _GoldStockOrderWaitCheckRefresh = null;
        /// <summary>
        /// Locked static event raised only by GoldStockOrderWaitCheckRefreshCall.
        /// </summary>
        public static event GoldSaleOrderWaitCheckRefreshCallback GoldStockOrderWaitCheckRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GoldStockOrderWaitCheckRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GoldStockOrderWaitCheckRefresh -= value;
            }
        }
        /// <summary>
        /// Calls subscribers synchronously on the calling thread, bypassing Synchronous.
        /// </summary>
        internal static void GoldStockOrderWaitCheckRefreshCall(Caching.EventType eventType, object eventData) {
            if (_GoldStockOrderWaitCheckRefresh != null) _GoldStockOrderWaitCheckRefresh(new GoldSaleOrderWaitCheckRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// Operation events for this section, with Model.ViewStockOrderInfo as the payload.
        /// </summary>
        private static HNoReturnDelegate _WaitCheckGoldStockOrderInit = null;
        public static event HNoReturnDelegate WaitCheckGoldStockOrderInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _WaitCheckGoldStockOrderInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _WaitCheckGoldStockOrderInit -= value;
            }
        }
        /// <summary>
        /// Handlers receive the inserted Model.ViewStockOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.ViewStockOrderInfo> _WaitCheckGoldStockOrderInsert = null;
        public static event HNoReturnDelegate<Model.ViewStockOrderInfo> WaitCheckGoldStockOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _WaitCheckGoldStockOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _WaitCheckGoldStockOrderInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.ViewStockOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.ViewStockOrderInfo> _WaitCheckGoldStockOrderUpdate = null;
        public static event HNoReturnDelegate<Model.ViewStockOrderInfo> WaitCheckGoldStockOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _WaitCheckGoldStockOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _WaitCheckGoldStockOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _WaitCheckGoldStockOrderDelete = null;
        public static event HNoReturnDelegate<Guid> WaitCheckGoldStockOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _WaitCheckGoldStockOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _WaitCheckGoldStockOrderDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification.
        /// </summary>
        private static HNoReturnDelegate _WaitCheckGoldStockOrderClear = null;
        public static event HNoReturnDelegate WaitCheckGoldStockOrderClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _WaitCheckGoldStockOrderClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _WaitCheckGoldStockOrderClear -= value;
            }
        }
        /// <summary>
        /// Routed like the other init notifiers.
        /// </summary>
        public static void OnWaitCheckGoldStockOrderInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnWaitCheckGoldStockOrderInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WaitCheckGoldStockOrderInit != null) _WaitCheckGoldStockOrderInit();
            }
        }
        /// <summary>
        /// Forwards viewStockOrderInfo with the call when Synchronous is set; otherwise hands it to
        /// WaitCheckGoldStockOrderInsert subscribers.
        /// </summary>
        public static void OnWaitCheckGoldStockOrderInsert(Model.ViewStockOrderInfo viewStockOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ViewStockOrderInfo> dele = OnWaitCheckGoldStockOrderInsert;
                CDelegate<object, Model.ViewStockOrderInfo> handler = new CDelegate<object, Model.ViewStockOrderInfo>(dele, viewStockOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WaitCheckGoldStockOrderInsert != null) _WaitCheckGoldStockOrderInsert(viewStockOrderInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnWaitCheckGoldStockOrderInsert.
        /// </summary>
        public static void OnWaitCheckGoldStockOrderUpdate(Model.ViewStockOrderInfo viewStockOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ViewStockOrderInfo> dele = OnWaitCheckGoldStockOrderUpdate;
                CDelegate<object, Model.ViewStockOrderInfo> handler = new CDelegate<object, Model.ViewStockOrderInfo>(dele, viewStockOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WaitCheckGoldStockOrderUpdate != null) _WaitCheckGoldStockOrderUpdate(viewStockOrderInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnWaitCheckGoldStockOrderDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnWaitCheckGoldStockOrderDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WaitCheckGoldStockOrderDelete != null) _WaitCheckGoldStockOrderDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification for this section.
        /// </summary>
        public static void OnWaitCheckGoldStockOrderClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnWaitCheckGoldStockOrderClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WaitCheckGoldStockOrderClear != null) _WaitCheckGoldStockOrderClear();
            }
        }
        #endregion
        #region Event - Problem StockOrder - Model.StockOrderInfo
        /// <summary>
        /// Backing field for GoldStockOrderProblemRefresh.
        /// </summary>
        private static GoldStockOrderProblemRefreshCallback _GoldStockOrderProblemRefresh = null;
        /// <summary>
        /// Locked static event raised only by GoldStockOrderProblemRefreshCall.
        /// </summary>
        public static event GoldStockOrderProblemRefreshCallback GoldStockOrderProblemRefresh {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _GoldStockOrderProblemRefresh += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _GoldStockOrderProblemRefresh -= value;
            }
        }
        /// <summary>
        /// Wraps type and data in GoldStockOrderProblemRefreshEventArgs and calls subscribers
        /// synchronously.
        /// </summary>
        internal static void GoldStockOrderProblemRefreshCall(Caching.EventType eventType, object eventData) {
            if (_GoldStockOrderProblemRefresh != null) _GoldStockOrderProblemRefresh(new GoldStockOrderProblemRefreshEventArgs(eventType, eventData));
        }
        /// <summary>
        /// Operation events for this section, with Model.ViewStockOrderInfo as the payload.
        /// </summary>
        private static HNoReturnDelegate _ProblemGoldStockOrderInit = null;
        public static event HNoReturnDelegate ProblemGoldStockOrderInit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldStockOrderInit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldStockOrderInit -= value;
            }
        }
        /// <summary>
        /// Handlers receive the inserted Model.ViewStockOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.ViewStockOrderInfo> _ProblemGoldStockOrderInsert = null;
        public static event HNoReturnDelegate<Model.ViewStockOrderInfo> ProblemGoldStockOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldStockOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldStockOrderInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.ViewStockOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.ViewStockOrderInfo> _ProblemGoldStockOrderUpdate = null;
        public static event HNoReturnDelegate<Model.ViewStockOrderInfo> ProblemGoldStockOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldStockOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldStockOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _ProblemGoldStockOrderDelete = null;
        public static event HNoReturnDelegate<Guid> ProblemGoldStockOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldStockOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldStockOrderDelete -= value;
            }
        }
        /// <summary>
        /// Parameterless clear notification.
        /// </summary>
        private static HNoReturnDelegate _ProblemGoldStockOrderClear = null;
        public static event HNoReturnDelegate ProblemGoldStockOrderClear {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ProblemGoldStockOrderClear += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ProblemGoldStockOrderClear -= value;
            }
        }
        /// <summary>
        /// Routed like the other init notifiers.
        /// </summary>
        public static void OnProblemGoldStockOrderInit() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnProblemGoldStockOrderInit;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldStockOrderInit != null) _ProblemGoldStockOrderInit();
            }
        }
        /// <summary>
        /// Forwards viewStockOrderInfo with the call when Synchronous is set; otherwise hands it to
        /// ProblemGoldStockOrderInsert subscribers.
        /// </summary>
        public static void OnProblemGoldStockOrderInsert(Model.ViewStockOrderInfo viewStockOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ViewStockOrderInfo> dele = OnProblemGoldStockOrderInsert;
                CDelegate<object, Model.ViewStockOrderInfo> handler = new CDelegate<object, Model.ViewStockOrderInfo>(dele, viewStockOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldStockOrderInsert != null) _ProblemGoldStockOrderInsert(viewStockOrderInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnProblemGoldStockOrderInsert.
        /// </summary>
        public static void OnProblemGoldStockOrderUpdate(Model.ViewStockOrderInfo viewStockOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ViewStockOrderInfo> dele = OnProblemGoldStockOrderUpdate;
                CDelegate<object, Model.ViewStockOrderInfo> handler = new CDelegate<object, Model.ViewStockOrderInfo>(dele, viewStockOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldStockOrderUpdate != null) _ProblemGoldStockOrderUpdate(viewStockOrderInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnProblemGoldStockOrderDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnProblemGoldStockOrderDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldStockOrderDelete != null) _ProblemGoldStockOrderDelete(guid);
            }
        }
        /// <summary>
        /// Clear notification for this section.
        /// </summary>
        public static void OnProblemGoldStockOrderClear() {
            if (Synchronous != null) {
                HNoReturnDelegate dele = OnProblemGoldStockOrderClear;
                CDelegate handler = new CDelegate(dele);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_ProblemGoldStockOrderClear != null) _ProblemGoldStockOrderClear();
            }
        }
        #endregion

        #region Event - StockChannelClient - Model.ARule.StockChannelInfo
        /// <summary>
        /// Backing field for StockChannelClientComplete, called with an Event.EventType and raw
        /// data.
        /// </summary>
        private static StockChannelClientCompleteEventCallback _StockChannelClientComplete = null;
        /// <summary>
        /// Locked static event raised only by StockChannelClientCompleteCall.
        /// </summary>
        public static event StockChannelClientCompleteEventCallback StockChannelClientComplete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _StockChannelClientComplete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _StockChannelClientComplete -= value;
            }
        }
        /// <summary>
        /// Passes type and data through unchanged on the calling thread, without validation or
        /// Synchronous routing.
        /// </summary>
        internal static void StockChannelClientCompleteCall(Event.EventType etype, object edata) {
            if (_StockChannelClientComplete != null) {
                _StockChannelClientComplete(etype, edata);
            }
        }
        /// <summary>
        /// Insert, update and delete events carry Model.ARule.StockChannelInfo or a Guid.
        /// </summary>
        private static HNoReturnDelegate<Model.ARule.StockChannelInfo> _StockChannelClientCompleteInsert = null;
        public static event HNoReturnDelegate<Model.ARule.StockChannelInfo> StockChannelClientCompleteInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _StockChannelClientCompleteInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _StockChannelClientCompleteInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.ARule.StockChannelInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.ARule.StockChannelInfo> _StockChannelClientCompleteUpdate = null;
        public static event HNoReturnDelegate<Model.ARule.StockChannelInfo> StockChannelClientCompleteUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _StockChannelClientCompleteUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _StockChannelClientCompleteUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _StockChannelClientCompleteDelete = null;
        public static event HNoReturnDelegate<Guid> StockChannelClientCompleteDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _StockChannelClientCompleteDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _StockChannelClientCompleteDelete -= value;
            }
        }
        /// <summary>
        /// Forwards stockChannelInfo with the call when Synchronous is set; otherwise hands it to
        /// StockChannelClientCompleteInsert subscribers.
        /// </summary>
        public static void OnStockChannelClientCompleteInsert(Model.ARule.StockChannelInfo stockChannelInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ARule.StockChannelInfo> dele = OnStockChannelClientCompleteInsert;
                CDelegate<object, Model.ARule.StockChannelInfo> handler = new CDelegate<object, Model.ARule.StockChannelInfo>(dele, stockChannelInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_StockChannelClientCompleteInsert != null) _StockChannelClientCompleteInsert(stockChannelInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnStockChannelClientCompleteInsert.
        /// </summary>
        public static void OnStockChannelClientCompleteUpdate(Model.ARule.StockChannelInfo stockChannelInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.ARule.StockChannelInfo> dele = OnStockChannelClientCompleteUpdate;
                CDelegate<object, Model.ARule.StockChannelInfo> handler = new CDelegate<object, Model.ARule.StockChannelInfo>(dele, stockChannelInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_StockChannelClientCompleteUpdate != null) _StockChannelClientCompleteUpdate(stockChannelInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnStockChannelClientCompleteDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnStockChannelClientCompleteDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_StockChannelClientCompleteDelete != null) _StockChannelClientCompleteDelete(guid);
            }
        }
        #endregion
        #region Event - StockValueChange
        /// <summary>
        /// Internal raise point with one filter: a null or empty gameservercode is dropped, while
        /// websitemark is passed through even when empty. Example: ("siteA", "", 5m) reaches
        /// nobody, and ("siteA", "S1", 5m) reaches every subscriber. Synchronous is not consulted.
        /// </summary>
        internal static void StockValueChangeCall(string websitemark, string gameservercode, decimal stockvalue) {
            // Returning before the filter means nothing is evaluated when there are no
            // subscribers.
            if (_StockValueChange == null) return;
            if (!string.IsNullOrEmpty(gameservercode)) _StockValueChange(websitemark, gameservercode, stockvalue);
        }
        /// <summary>
        /// Shared by StockValueChangeCall and OnStockValueChange, so both raise the same
        /// subscribers.
        /// </summary>
        private static HNoReturnDelegate<string, string, decimal> _StockValueChange = null;
        /// <summary>
        /// Handlers receive the site mark, the game-server code and the stock value, in that order.
        /// </summary>
        public static event HNoReturnDelegate<string, string, decimal> StockValueChange {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _StockValueChange += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _StockValueChange -= value;
            }
        }
        /// <summary>
        /// Unlike StockValueChangeCall, this notifier applies no empty-code filter, so an empty
        /// gameServerCode reaches subscribers here, or is forwarded through Synchronous.
        /// </summary>
        public static void OnStockValueChange(string webSiteMark, string gameServerCode, decimal stockValue) {
            if (Synchronous != null) {
                HNoReturnDelegate<string, string, decimal> dele = OnStockValueChange;
                // All three arguments, including the decimal, are stored in the wrapper so the
                // forwarded call replays them unchanged.
                CDelegate<object, string, string, decimal> handler = new CDelegate<object, string, string, decimal>(dele, webSiteMark, gameServerCode, stockValue);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_StockValueChange != null) _StockValueChange(webSiteMark, gameServerCode, stockValue);
            }
        }
        #endregion
        #region Event - SysStockOrderValue - Model.StockOrderInfo
        /// <summary>
        /// Backing field for SysStockOrderValue; it is raised only after SysStockOrderValueCall has
        /// validated the data and updated the cache.
        /// </summary>
        private static SysStockOrderValueEventCallBack _SysStockOrderValue = null;
        /// <summary>
        /// Locked static event for stock-value changes.
        /// </summary>
        public static event SysStockOrderValueEventCallBack SysStockOrderValue {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysStockOrderValue += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysStockOrderValue -= value;
            }
        }
        /// <summary>
        /// Same validate, update cache, notify order as SysSaleOrderValueCall, with StockValue as
        /// the key. Example: {"GameServerCode": "S2", "StockValue": 40m} gives
        /// GameServerExtendUpdate(0, type, "S2", 40m) and then SysStockOrderValue(type, data).
        /// </summary>
        internal static void SysStockOrderValueCall(Event.EventType type, object data) {
            // Data that is not a Dictionary<string, object>, including null, is ignored silently.
            if (!(data is Dictionary<string, object>)) return;
            Dictionary<string, object> dictionary = (Dictionary<string, object>)data;
            // Both GameServerCode and StockValue must be present, or nothing happens.
            if (!dictionary.ContainsKey("GameServerCode") || !dictionary.ContainsKey("StockValue")) return;
            // Selector 0 distinguishes this call from the sale (2) and storage (1) updates. The
            // unboxing cast needs a boxed decimal, and an exception here stops the notification.
            CacheManager.GameServerExtendUpdate(0, type, dictionary["GameServerCode"].ToString(), (decimal)dictionary["StockValue"]);
            // Subscribers receive the original dictionary object after the cache has been updated.
            if (_SysStockOrderValue != null) _SysStockOrderValue(type, data);
        }
        /// <summary>
        /// Insert handlers receive the whole dictionary.
        /// </summary>
        private static HNoReturnDelegate<Dictionary<string, object>> _SysStockOrderValueInsert = null;
        public static event HNoReturnDelegate<Dictionary<string, object>> SysStockOrderValueInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysStockOrderValueInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysStockOrderValueInsert -= value;
            }
        }
        /// <summary>
        /// Update handlers receive the whole dictionary.
        /// </summary>
        private static HNoReturnDelegate<Dictionary<string, object>> _SysStockOrderValueUpdate = null;
        public static event HNoReturnDelegate<Dictionary<string, object>> SysStockOrderValueUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysStockOrderValueUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysStockOrderValueUpdate -= value;
            }
        }
        /// <summary>
        /// Delete handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _SysStockOrderValueDelete = null;
        public static event HNoReturnDelegate<Guid> SysStockOrderValueDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysStockOrderValueDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysStockOrderValueDelete -= value;
            }
        }
        /// <summary>
        /// Neither checks keys nor touches the cache; it only routes or raises
        /// SysStockOrderValueInsert.
        /// </summary>
        public static void OnSysStockOrderValueInsert(Dictionary<string, object> dictionary) {
            if (Synchronous != null) {
                HNoReturnDelegate<Dictionary<string, object>> dele = OnSysStockOrderValueInsert;
                CDelegate<object, Dictionary<string, object>> handler = new CDelegate<object, Dictionary<string, object>>(dele, dictionary);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysStockOrderValueInsert != null) _SysStockOrderValueInsert(dictionary);
            }
        }
        /// <summary>
        /// Update counterpart of OnSysStockOrderValueInsert, equally unvalidated.
        /// </summary>
        public static void OnSysStockOrderValueUpdate(Dictionary<string, object> dictionary) {
            if (Synchronous != null) {
                HNoReturnDelegate<Dictionary<string, object>> dele = OnSysStockOrderValueUpdate;
                CDelegate<object, Dictionary<string, object>> handler = new CDelegate<object, Dictionary<string, object>>(dele, dictionary);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysStockOrderValueUpdate != null) _SysStockOrderValueUpdate(dictionary);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnSysStockOrderValueDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnSysStockOrderValueDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysStockOrderValueDelete != null) _SysStockOrderValueDelete(guid);
            }
        }
        #endregion

        #region Event - PLOrder - Model.PLOrderInfo
        /// <summary>
        /// Backing field for PLOrder, whose callback also receives a target string.
        /// </summary>
        private static PLOrderCallback _PLOrder = null;
        /// <summary>
        /// Locked static event raised only by PLOrderCall.
        /// </summary>
        public static event PLOrderCallback PLOrder {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PLOrder += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PLOrder -= value;
            }
        }
        /// <summary>
        /// Passes the type, target and data through unchanged on the calling thread, without
        /// Synchronous routing.
        /// </summary>
        internal static void PLOrderCall(Event.EventType etpye, string target, object edata) {
            if (_PLOrder != null) _PLOrder(etpye, target, edata);
        }
        /// <summary>
        /// Insert and update handlers receive four values, a PLOrderStatus, a
        /// Model.ViewPLClientOrderInfo, a Model.PLOrderInfo and a Model.PLOrderClient, in that
        /// order.
        /// </summary>
        private static HNoReturnDelegate<PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient> _PLOrderInsert = null;
        public static event HNoReturnDelegate<PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient> PLOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PLOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PLOrderInsert -= value;
            }
        }
        /// <summary>
        /// Update uses the same four-value signature as insert.
        /// </summary>
        private static HNoReturnDelegate<PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient> _PLOrderUpdate = null;
        public static event HNoReturnDelegate<PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient> PLOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PLOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PLOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Delete handlers receive the status and a Guid.
        /// </summary>
        private static HNoReturnDelegate<PLOrderStatus, Guid> _PLOrderDelete = null;
        public static event HNoReturnDelegate<PLOrderStatus, Guid> PLOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _PLOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _PLOrderDelete -= value;
            }
        }
        /// <summary>
        /// With Synchronous set, all four arguments are stored in a CDelegate with four argument
        /// types in the method's order; otherwise subscribers get the same four references
        /// directly.
        /// </summary>
        public static void OnPLOrderInsert(PLOrderStatus plOrderStatus, Model.ViewPLClientOrderInfo viewPLClientOrderInfo, Model.PLOrderInfo plOrderInfo, Model.PLOrderClient plOrderClient) {
            if (Synchronous != null) {
                HNoReturnDelegate<PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient> dele = OnPLOrderInsert;
                CDelegate<object, PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient> handler = new CDelegate<object, PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient>(dele, plOrderStatus, viewPLClientOrderInfo, plOrderInfo, plOrderClient);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_PLOrderInsert != null) _PLOrderInsert(plOrderStatus, viewPLClientOrderInfo, plOrderInfo, plOrderClient);
            }
        }
        /// <summary>
        /// Update counterpart of OnPLOrderInsert with identical four-argument routing.
        /// </summary>
        public static void OnPLOrderUpdate(PLOrderStatus plOrderStatus, Model.ViewPLClientOrderInfo viewPLClientOrderInfo, Model.PLOrderInfo plOrderInfo, Model.PLOrderClient plOrderClient) {
            if (Synchronous != null) {
                HNoReturnDelegate<PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient> dele = OnPLOrderUpdate;
                CDelegate<object, PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient> handler = new CDelegate<object, PLOrderStatus, Model.ViewPLClientOrderInfo, Model.PLOrderInfo, Model.PLOrderClient>(dele, plOrderStatus, viewPLClientOrderInfo, plOrderInfo, plOrderClient);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_PLOrderUpdate != null) _PLOrderUpdate(plOrderStatus, viewPLClientOrderInfo, plOrderInfo, plOrderClient);
            }
        }
        /// <summary>
        /// Delete notifier pairing the status with a Guid.
        /// </summary>
        public static void OnPLOrderDelete(PLOrderStatus plOrderStatus, Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<PLOrderStatus, Guid> dele = OnPLOrderDelete;
                CDelegate<object, PLOrderStatus, Guid> handler = new CDelegate<object, PLOrderStatus, Guid>(dele, plOrderStatus, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_PLOrderDelete != null) _PLOrderDelete(plOrderStatus, guid);
            }
        }
        #endregion

        #region Event - SysStorageValue - Model.Storage
        /// <summary>
        /// Backing field for SysStorage; it is raised only after SysStorageChanageCall has
        /// validated the data and updated the cache.
        /// </summary>
        private static SysStorageEventCallBack _SysStorage = null;
        /// <summary>
        /// Locked static event for storage-value changes.
        /// </summary>
        public static event SysStorageEventCallBack SysStorage {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysStorage += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysStorage -= value;
            }
        }
        /// <summary>
        /// Same validate, update cache, notify order as the sale and stock value calls, keyed on
        /// StorageValue. Example: {"GameServerCode": "S3", "StorageValue": 8m} gives
        /// GameServerExtendUpdate(1, type, "S3", 8m) and then SysStorage(type, data).
        /// </summary>
        internal static void SysStorageChanageCall(Event.EventType type, object data) {
            // Data that is not a Dictionary<string, object>, including null, is ignored silently.
            if (!(data is Dictionary<string, object>)) return;
            Dictionary<string, object> dictionary = (Dictionary<string, object>)data;
            // Both GameServerCode and StorageValue must be present.
            if (!dictionary.ContainsKey("GameServerCode") || !dictionary.ContainsKey("StorageValue")) return;
            // Selector 1 distinguishes storage from stock (0) and sale (2). A StorageValue that is
            // not a boxed decimal throws InvalidCastException, and subscribers are then not
            // called.
            CacheManager.GameServerExtendUpdate(1, type, dictionary["GameServerCode"].ToString(), (decimal)dictionary["StorageValue"]);
            // Subscribers receive the same dictionary instance after the cache update.
            if (_SysStorage != null) _SysStorage(type, data);
        }
        /// <summary>
        /// Insert handlers receive the whole dictionary.
        /// </summary>
        private static HNoReturnDelegate<Dictionary<string, object>> _SysStorageInsert = null;
        public static event HNoReturnDelegate<Dictionary<string, object>> SysStorageInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysStorageInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysStorageInsert -= value;
            }
        }
        /// <summary>
        /// Update handlers receive the whole dictionary.
        /// </summary>
        private static HNoReturnDelegate<Dictionary<string, object>> _SysStorageUpdate = null;
        public static event HNoReturnDelegate<Dictionary<string, object>> SysStorageUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysStorageUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysStorageUpdate -= value;
            }
        }
        /// <summary>
        /// Delete handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _SysStorageDelete = null;
        public static event HNoReturnDelegate<Guid> SysStorageDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysStorageDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysStorageDelete -= value;
            }
        }
        /// <summary>
        /// Named OnStorage rather than OnSysStorage, but it raises SysStorageInsert; it neither
        /// validates keys nor updates the cache.
        /// </summary>
        public static void OnStorageInsert(Dictionary<string, object> dictionary) {
            if (Synchronous != null) {
                HNoReturnDelegate<Dictionary<string, object>> dele = OnStorageInsert;
                CDelegate<object, Dictionary<string, object>> handler = new CDelegate<object, Dictionary<string, object>>(dele, dictionary);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysStorageInsert != null) _SysStorageInsert(dictionary);
            }
        }
        /// <summary>
        /// Update counterpart of OnStorageInsert, raising SysStorageUpdate.
        /// </summary>
        public static void OnStorageUpdate(Dictionary<string, object> dictionary) {
            if (Synchronous != null) {
                HNoReturnDelegate<Dictionary<string, object>> dele = OnStorageUpdate;
                CDelegate<object, Dictionary<string, object>> handler = new CDelegate<object, Dictionary<string, object>>(dele, dictionary);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysStorageUpdate != null) _SysStorageUpdate(dictionary);
            }
        }
        /// <summary>
        /// Delete by Guid, raising SysStorageDelete.
        /// </summary>
        public static void OnStorageDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnStorageDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_SysStorageDelete != null) _SysStorageDelete(guid);
            }
        }
        #endregion

        #region Event - StockChannelClientAdd - Model.SaleOrderInfo
        /// <summary>
        /// Backing field for StockChannelClientAdd, called with an Event.EventType and raw data.
        /// </summary>
        private static StockChannelClientAddEventCallBack _StockChannelClientAdd = null;
        /// <summary>
        /// Locked static event raised only by StockChannelClientAddCall.
        /// </summary>
        public static event StockChannelClientAddEventCallBack StockChannelClientAdd {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _StockChannelClientAdd += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _StockChannelClientAdd -= value;
            }
        }
        /// <summary>
        /// Passes type and data through unchanged on the calling thread.
        /// </summary>
        internal static void StockChannelClientAddCall(Event.EventType etype, object edata) {
            if (_StockChannelClientAdd != null) _StockChannelClientAdd(etype, edata);
        }
        /// <summary>
        /// Insert, update and delete here carry Model.SaleOrderInfo or a Guid.
        /// </summary>
        private static HNoReturnDelegate<Model.SaleOrderInfo> _StockChannelClientInsert = null;
        public static event HNoReturnDelegate<Model.SaleOrderInfo> StockChannelClientInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _StockChannelClientInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _StockChannelClientInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.SaleOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.SaleOrderInfo> _StockChannelClientUpdate = null;
        public static event HNoReturnDelegate<Model.SaleOrderInfo> StockChannelClientUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _StockChannelClientUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _StockChannelClientUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _StockChannelClientDelete = null;
        public static event HNoReturnDelegate<Guid> StockChannelClientDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _StockChannelClientDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _StockChannelClientDelete -= value;
            }
        }
        /// <summary>
        /// Forwards saleOrderInfo with the call when Synchronous is set; otherwise hands it to
        /// StockChannelClientInsert subscribers.
        /// </summary>
        public static void OnStockChannelClientInsert(Model.SaleOrderInfo saleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SaleOrderInfo> dele = OnStockChannelClientInsert;
                CDelegate<object, Model.SaleOrderInfo> handler = new CDelegate<object, Model.SaleOrderInfo>(dele, saleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_StockChannelClientInsert != null) _StockChannelClientInsert(saleOrderInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnStockChannelClientInsert.
        /// </summary>
        public static void OnStockChannelClientUpdate(Model.SaleOrderInfo saleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.SaleOrderInfo> dele = OnStockChannelClientUpdate;
                CDelegate<object, Model.SaleOrderInfo> handler = new CDelegate<object, Model.SaleOrderInfo>(dele, saleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_StockChannelClientUpdate != null) _StockChannelClientUpdate(saleOrderInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnStockChannelClientDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnStockChannelClientDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_StockChannelClientDelete != null) _StockChannelClientDelete(guid);
            }
        }
        #endregion

        #region Event - WebUserGetPassword - WebSite.ARrgs
        /// <summary>
        /// Backing field for WebUserGetPassword, whose callback takes the new password string and
        /// two argument objects.
        /// </summary>
        private static WebUserPasswordGetEventCallback _WebUserGetPassword = null;
        /// <summary>
        /// Locked static event raised only by WebUserPasswordCall.
        /// </summary>
        public static event WebUserPasswordGetEventCallback WebUserGetPassword {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _WebUserGetPassword += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _WebUserGetPassword -= value;
            }
        }
        /// <summary>
        /// Calls subscribers with the three values as given, on the calling thread and without
        /// Synchronous routing; a subscriber exception propagates to the caller.
        /// </summary>
        internal static void WebUserPasswordCall(string newpwd, Arguments.Web.UserPasswordSet uargs, Arguments.Web.UserPasswordGet userPasswordGet) {
            if (_WebUserGetPassword != null) { _WebUserGetPassword(newpwd, uargs, userPasswordGet); }
        }
        /// <summary>
        /// Handlers receive six values: user Guid, encrypted password, password, user name, mail
        /// address and site mark, in that order.
        /// </summary>
        private static HNoReturnDelegate<Guid, string, string, string, string, string> _WebUserPasswordGet = null;
        /// <summary>
        /// Locked accessors, as for the other static events.
        /// </summary>
        public static event HNoReturnDelegate<Guid, string, string, string, string, string> WebUserPasswordGet {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _WebUserPasswordGet += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _WebUserPasswordGet -= value;
            }
        }
        /// <summary>
        /// With Synchronous set, all six values, both password arguments included, are stored
        /// unchanged in the NetWorkData handed to Synchronous; otherwise subscribers receive them
        /// directly.
        /// </summary>
        public static void OnWebUserPasswordGet(Guid userGuid, string encryptedPassword, string password, string userName, string userMail, string siteMark) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid, string, string, string, string, string> dele = OnWebUserPasswordGet;
                // The argument order in the wrapper must match the method's parameter order, or
                // the forwarded call would replay them into the wrong positions.
                CDelegate<object, Guid, string, string, string, string, string> handler = new CDelegate<object, Guid, string, string, string, string, string>(dele, userGuid, encryptedPassword, password, userName, userMail, siteMark);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_WebUserPasswordGet != null) _WebUserPasswordGet(userGuid, encryptedPassword, password, userName, userMail, siteMark);
            }
        }
        #endregion

        #region Event - ThirdTools
        /// <summary>
        /// Backing field for ThirdTools, whose callback receives a type, a target string and data.
        /// </summary>
        private static ThirdToolsCallBack _ThirdTools = null;
        /// <summary>
        /// Locked static event raised only by ThirdToolsCall.
        /// </summary>
        public static event ThirdToolsCallBack ThirdTools {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _ThirdTools += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _ThirdTools -= value;
            }
        }
        /// <summary>
        /// Passes the three values through unchanged on the calling thread.
        /// </summary>
        internal static void ThirdToolsCall(Event.EventType etpye, string target, object edata) {
            if (_ThirdTools != null) _ThirdTools(etpye, target, edata);
        }
        /// <summary>
        /// Backing field for Send; handlers receive an IDelegate work item.
        /// </summary>
        private static HNoReturnDelegate<IDelegate> _send = null;
        /// <summary>
        /// Locked static event; it has no routed On* counterpart and is raised only by RaiseSend.
        /// </summary>
        public static event HNoReturnDelegate<IDelegate> Send {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _send += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _send -= value;
            }
        }
        /// <summary>
        /// Hands the IDelegate to subscribers as is and never consults Synchronous, so it works the
        /// same whether forwarding is enabled or not.
        /// </summary>
        internal static void RaiseSend(IDelegate handler) {
            if (_send == null) return;
            _send(handler);
        }
        #endregion

        #region Event - Risk - Model.PaymentPaypal
        /// <summary>
        /// Backing field for EstimatePaymentPaypalRisk; there is no refresh callback or internal
        /// raise method in this section.
        /// </summary>
        private static HNoReturnDelegate<Model.PaymentPaypal> _EstimatePaymentPaypalRisk = null;
        /// <summary>
        /// Locked static event whose handlers receive a Model.PaymentPaypal.
        /// </summary>
        public static event HNoReturnDelegate<Model.PaymentPaypal> EstimatePaymentPaypalRisk {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _EstimatePaymentPaypalRisk += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _EstimatePaymentPaypalRisk -= value;
            }
        }
        /// <summary>
        /// Forwards paymentPaypal through Synchronous when set; otherwise calls subscribers
        /// synchronously, so any result a handler records on the object is visible to the caller
        /// once this returns.
        /// </summary>
        public static void OnEstimatePaymentPaypalRisk(Model.PaymentPaypal paymentPaypal) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.PaymentPaypal> dele = OnEstimatePaymentPaypalRisk;
                CDelegate<object, Model.PaymentPaypal> handler = new CDelegate<object, Model.PaymentPaypal>(dele, paymentPaypal);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_EstimatePaymentPaypalRisk != null) _EstimatePaymentPaypalRisk(paymentPaypal);
            }
        }
        #endregion

        #region Event - AccountSaleOrder - Model.AccountSaleOrderInfo
        /// <summary>
        /// Backing field for AccountSaleOrder, whose callback also receives a target string.
        /// </summary>
        private static AccountSaleOrderCallback _AccountSaleOrder = null;
        /// <summary>
        /// Locked static event raised only by AccountSaleOrderCall.
        /// </summary>
        public static event AccountSaleOrderCallback AccountSaleOrder {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _AccountSaleOrder += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _AccountSaleOrder -= value;
            }
        }
        /// <summary>
        /// Passes type, target and data through unchanged on the calling thread.
        /// </summary>
        internal static void AccountSaleOrderCall(Event.EventType etpye, string target, object edata) {
            if (_AccountSaleOrder != null) _AccountSaleOrder(etpye, target, edata);
        }
        /// <summary>
        /// Insert, update and delete events carry Model.AccountSaleOrderInfo or a Guid.
        /// </summary>
        private static HNoReturnDelegate<Model.AccountSaleOrderInfo> _AccountSaleOrderInsert = null;
        public static event HNoReturnDelegate<Model.AccountSaleOrderInfo> AccountSaleOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _AccountSaleOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _AccountSaleOrderInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.AccountSaleOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.AccountSaleOrderInfo> _AccountSaleOrderUpdate = null;
        public static event HNoReturnDelegate<Model.AccountSaleOrderInfo> AccountSaleOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _AccountSaleOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _AccountSaleOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _AccountSaleOrderDelete = null;
        public static event HNoReturnDelegate<Guid> AccountSaleOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _AccountSaleOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _AccountSaleOrderDelete -= value;
            }
        }
        /// <summary>
        /// Forwards accountSaleOrderInfo with the call when Synchronous is set; otherwise hands it
        /// to AccountSaleOrderInsert subscribers.
        /// </summary>
        public static void OnAccountSaleOrderInsert(Model.AccountSaleOrderInfo accountSaleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.AccountSaleOrderInfo> dele = OnAccountSaleOrderInsert;
                CDelegate<object, Model.AccountSaleOrderInfo> handler = new CDelegate<object, Model.AccountSaleOrderInfo>(dele, accountSaleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_AccountSaleOrderInsert != null) _AccountSaleOrderInsert(accountSaleOrderInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnAccountSaleOrderInsert.
        /// </summary>
        public static void OnAccountSaleOrderUpdate(Model.AccountSaleOrderInfo accountSaleOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.AccountSaleOrderInfo> dele = OnAccountSaleOrderUpdate;
                CDelegate<object, Model.AccountSaleOrderInfo> handler = new CDelegate<object, Model.AccountSaleOrderInfo>(dele, accountSaleOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_AccountSaleOrderUpdate != null) _AccountSaleOrderUpdate(accountSaleOrderInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnAccountSaleOrderDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnAccountSaleOrderDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_AccountSaleOrderDelete != null) _AccountSaleOrderDelete(guid);
            }
        }
        #endregion

        #region Event - AccountStockOrder - Model.AccountStockOrderInfo
        /// <summary>
        /// Backing field for AccountStockOrder, whose callback also receives a target string.
        /// </summary>
        private static AccountStockOrderCallback _AccountStockOrder = null;
        /// <summary>
        /// Locked static event raised only by AccountStockOrderCall.
        /// </summary>
        public static event AccountStockOrderCallback AccountStockOrder {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _AccountStockOrder += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _AccountStockOrder -= value;
            }
        }
        /// <summary>
        /// Passes type, target and data through unchanged on the calling thread.
        /// </summary>
        internal static void AccountStockOrderCall(Event.EventType etpye, string target, object edata) {
            if (_AccountStockOrder != null) _AccountStockOrder(etpye, target, edata);
        }
        /// <summary>
        /// Insert, update and delete events carry Model.AccountStockOrderInfo or a Guid.
        /// </summary>
        private static HNoReturnDelegate<Model.AccountStockOrderInfo> _AccountStockOrderInsert = null;
        public static event HNoReturnDelegate<Model.AccountStockOrderInfo> AccountStockOrderInsert {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _AccountStockOrderInsert += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _AccountStockOrderInsert -= value;
            }
        }
        /// <summary>
        /// Handlers receive the updated Model.AccountStockOrderInfo.
        /// </summary>
        private static HNoReturnDelegate<Model.AccountStockOrderInfo> _AccountStockOrderUpdate = null;
        public static event HNoReturnDelegate<Model.AccountStockOrderInfo> AccountStockOrderUpdate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _AccountStockOrderUpdate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _AccountStockOrderUpdate -= value;
            }
        }
        /// <summary>
        /// Handlers receive a Guid.
        /// </summary>
        private static HNoReturnDelegate<Guid> _AccountStockOrderDelete = null;
        public static event HNoReturnDelegate<Guid> AccountStockOrderDelete {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _AccountStockOrderDelete += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _AccountStockOrderDelete -= value;
            }
        }
        /// <summary>
        /// Forwards accountStockOrderInfo with the call when Synchronous is set; otherwise hands it
        /// to AccountStockOrderInsert subscribers.
        /// </summary>
        public static void OnAccountStockOrderInsert(Model.AccountStockOrderInfo accountStockOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.AccountStockOrderInfo> dele = OnAccountStockOrderInsert;
                CDelegate<object, Model.AccountStockOrderInfo> handler = new CDelegate<object, Model.AccountStockOrderInfo>(dele, accountStockOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_AccountStockOrderInsert != null) _AccountStockOrderInsert(accountStockOrderInfo);
            }
        }
        /// <summary>
        /// Update counterpart of OnAccountStockOrderInsert.
        /// </summary>
        public static void OnAccountStockOrderUpdate(Model.AccountStockOrderInfo accountStockOrderInfo) {
            if (Synchronous != null) {
                HNoReturnDelegate<Model.AccountStockOrderInfo> dele = OnAccountStockOrderUpdate;
                CDelegate<object, Model.AccountStockOrderInfo> handler = new CDelegate<object, Model.AccountStockOrderInfo>(dele, accountStockOrderInfo);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_AccountStockOrderUpdate != null) _AccountStockOrderUpdate(accountStockOrderInfo);
            }
        }
        /// <summary>
        /// Delete by Guid.
        /// </summary>
        public static void OnAccountStockOrderDelete(Guid guid) {
            if (Synchronous != null) {
                HNoReturnDelegate<Guid> dele = OnAccountStockOrderDelete;
                CDelegate<object, Guid> handler = new CDelegate<object, Guid>(dele, guid);
                Arguments.NetWorkData arg = new Arguments.NetWorkData(handler);
                Synchronous(arg);
            } else {
                if (_AccountStockOrderDelete != null) _AccountStockOrderDelete(guid);
            }
        }
        #endregion

        #region Event - SysRemind - Model.SysRemindConfig
        /// <summary>
        /// Backing field for SysRemindAdd, with no initializer; a static reference field starts as
        /// null anyway.
        /// </summary>
        private static SysRemindAddEventCallBack _SysRemindAdd;
        /// <summary>
        /// 添加了新的提示
        /// </summary>
        public static event SysRemindAddEventCallBack SysRemindAdd {
            // Locked accessors, as for the other static events.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _SysRemindAdd += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _SysRemindAdd -= value;
            }
        }
        /// <summary>
        /// Public, unlike most raise methods here. Data must be a Dictionary&lt;string, object&gt;
        /// or the call does nothing, but no keys are required and no cache is touched, unlike the
        /// value calls. It does not consult Synchronous.
        /// </summary>
        public static void SysRemindAddEventCall(Event.EventType type, object data) {
            if (!(data is Dictionary<string, object>)) return;
            if (_SysRemindAdd != null) _SysRemindAdd(type, data);
        }
        #endregion
        #region Event - CRM
        /// <summary>
        /// Backing field for CRMEvent, whose handlers receive an Entity.CRMData.
        /// </summary>
        private static CRMEventCallBack _CRMEvent;
        /// <summary>
        /// Locked static event raised only by CRMEventCall.
        /// </summary>
        public static event CRMEventCallBack CRMEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _CRMEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _CRMEvent -= value;
            }
        }
        /// <summary>
        /// Public raise method: null data is dropped before subscribers are checked, and non-null
        /// data goes to subscribers on the calling thread without Synchronous routing.
        /// </summary>
        public static void CRMEventCall(Entity.CRMData data) {
            if (data == null) return;
            if (_CRMEvent != null) _CRMEvent(data);
        }
        #endregion
    }
}
