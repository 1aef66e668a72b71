/*
 * Handles gold stock-purchase orders in the business layer: creating them, looking them up,
 * changing their status, receiving their stock into storage, marking payment and writing order
 * logs. Every method is static and works over DAL.StockOrder. Each change goes to the database
 * first, and follow-up steps run only when that write succeeds. Those steps move the per-site,
 * per-server stock balance through Product.ValueChange. When Common.RunAtForm is set, they also
 * update the cached new and problem lists in CacheManager, raise a value event through Trigger and
 * write a StockOrderLog through LogAdd. Searches build a Hashtable of named conditions, narrow it
 * by the operator's site and server lists, and map the rows returned into entities.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Collections;
using PickGold.Database;
using Entity;
using Model;
using Arguments;
using static Arguments.Named;
using BLL.Gold.Storage;
using BLL.Web;
using BLL.Gold;
using BLL.Event;

namespace BLL.Gold.Stock
{
    /// <summary>
    /// 业务层：黄金回收站 [黄金回收站] [模块]
    /// </summary>
    public class Order
    {
        #region 添加订单

        /// <summary>
        /// 添加订单
        /// </summary>
        /// <param name="orderinfo">关联申请的内容对象</param>
        /// <param name="operater">操作该服务的用户</param>
        /// <returns>bool</returns>
        public static bool Add(ref StockOrderInfo orderinfo, SysUser operater)
        {
            #region 设置游戏角色GUID

            // With no account-part GUID given, a receiving character is looked up. The first name
            // from the stock account-part name list for this site and server is matched against
            // the server's account parts. The first part whose character name equals that name
            // supplies both the nickname and the GUID. If nothing matches, the GUID stays empty
            // and the order is still inserted.
            if (orderinfo.GuidGameAccountPart == Guid.Empty)
            {
                //确定游戏账号游戏角色名称，符合三代【绑定账号】认定
                Dictionary<string, string> _query = new Dictionary<string, string>();
                _query.Add("websitemark", orderinfo.WebSiteMark);
                _query.Add("gameservercode", orderinfo.GameServerCode);
                // The two lower-case keys are the filters this name lookup receives. A null or
                // empty name list skips the whole character lookup.
                var _nicknames = Storage.Account.GetStockAccountPartNameList(_query, null);
                if (_nicknames != null && _nicknames.Count > 0)
                {
                    // Only the first name in the list is tried here. AddFromWebSite also tries the
                    // others.
                    var _nickname = _nicknames[0];

                    // The part list here is scoped to the server alone, with no site filter. The
                    // null user argument is passed as the storage layer's operator.
                    var _parts = Storage.Account.GetGameAccountPart(orderinfo.GameServerCode, (SysUser)null);
                    if (_parts != null && _parts.Count > 0)
                    {
                        for (int i = 0; i < _parts.Count; i++)
                        {
                            // The loop breaks on the first match, so when two parts share the
                            // name, the earlier one in list order is used.
                            if (_parts[i].CharacterName == _nickname)
                            {
                                orderinfo.GameAccountNickname = _nickname;
                                orderinfo.GuidGameAccountPart = _parts[i].Guid;
                                break;
                            }
                        }
                    }
                }
            }

            #endregion

            // An unset creation time is filled with the current UTC time plus eight hours, the
            // same offset that OfferSendSet later subtracts. A time supplied by the caller is
            // kept.
            if (orderinfo.CreateTime == DateTime.MinValue) orderinfo.CreateTime = DateTime.UtcNow.AddHours(8);
            // Nothing after the insert runs when it fails, so the balance, cache and log are left
            // untouched and false is returned. On success the balance for the site and server
            // drops by the order's StockTotalValue. For example, an order of 500 lowers it by 500,
            // and SetProblem or SetInvalid later give that 500 back.
            if (DAL.StockOrder.InsertStockOrderInfo(orderinfo))
            {
                //临时余额
                Product.ValueChange(orderinfo.WebSiteMark, orderinfo.GameServerCode, -orderinfo.StockTotalValue);

                #region 前台附加功能

                // Only the form side maintains the cache, raises the event and writes the log.
                // Elsewhere the method returns true straight after the insert and the balance
                // change.
                if (Common.RunAtForm)//前台的附加功能
                {
                    //更新缓存
                    ViewStockOrderInfo _vieworderinfo = DAL.StockOrder.SelectViewStockOrderInfo(orderinfo.Guid);
                    // The order is read back as a view row so the cache holds the joined data. If
                    // that read returns null, the cache insert, refresh and event are skipped, but
                    // the log is still written.
                    if (_vieworderinfo != null)
                    {
                        //插入待处理订单集合
                        CacheManager.GoldStockOrderNewInsert(_vieworderinfo);

                        //刷新带负成品数据
                        Product.ValueChange(orderinfo.WebSiteMark, orderinfo.GameServerCode);

                        // The event payload carries the server code and the positive stock value
                        // of the new order. SetProblem, SetInvalid and InStorage send the negated
                        // value under the same event type.
                        Dictionary<string, dynamic> _info = new Dictionary<string, dynamic>();
                        // Values come from the view row just read, not from the argument, so they
                        // reflect what was stored.
                        _info.Add("GameServerCode", _vieworderinfo.GameServerCode);
                        _info.Add("StockValue", _vieworderinfo.StockTotalValue);
                        Trigger.SysStockOrderValueCall(EventType.Add, _info);
                    }

                    //添加订单日志
                    StockOrderLog _log = new StockOrderLog();
                    // LogAdd sets CreateTime to DateTime.Now again, so this value is replaced
                    // before the insert.
                    _log.CreateTime = DateTime.Now;
                    // Each log row gets a new GUID from NewDateCombine.
                    _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    _log.GuidOrder = orderinfo.Guid;
                    // A non-null operator labels the log as a manual order and a null one as a
                    // site order. With a null operator, LogAdd records System as the creator.
                    if (operater != null)
                        _log.LogContent = "手工订单";
                    else
                        _log.LogContent = "站点订单";
                    // The logged status is the one on the argument as passed in, not a value read
                    // back from the database.
                    _log.OrderStatus = orderinfo.Status;

                    // The result of the log insert is ignored, so a failed log does not change the
                    // true returned below.
                    LogAdd(_log, operater);
                }

                #endregion

                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 添加数据订单，不完整来源可通过WebSite添加
        /// </summary>
        /// <param name="orderinfo"></param>
        /// <returns></returns>
        public static bool AddFromWebSite(ref StockOrderInfo orderinfo)
        {
            // A site mark or server code equal to the empty string rejects the order before any
            // price lookup.
            if (orderinfo.WebSiteMark == string.Empty || orderinfo.GameServerCode == string.Empty) return false;

            // The price record for the site and server gates the order. A negative StockStatus, or
            // both StockValue and SetStockValue at or below zero, returns false with nothing
            // written. For example, StockValue 0 with SetStockValue 200 passes, while 0 and 0
            // fails.
            StockValuePrice _price = Product.GetValuePriceInfo(orderinfo.WebSiteMark, orderinfo.GameServerCode);
            if (_price.StockStatus < 0) return false;
            if (_price.StockValue <= 0m && _price.SetStockValue <= 0m) return false;
            #region 设置游戏角色GUID

            // Lookup order differs from Add. First, parts scoped to both server and site are
            // compared with every name in the list. If none of them matches, parts scoped to the
            // server alone are compared with the first name only.
            if (orderinfo.GuidGameAccountPart == Guid.Empty)
            {
                //确定游戏账号游戏角色名称，符合三代【绑定账号】认定
                Dictionary<string, string> _query = new Dictionary<string, string>();
                _query.Add("websitemark", orderinfo.WebSiteMark);
                _query.Add("gameservercode", orderinfo.GameServerCode);
                var _nicknames = BLL.Gold.Storage.Account.GetStockAccountPartNameList(_query, null);
                if (_nicknames != null && _nicknames.Count > 0)
                {
                    var _nickname = _nicknames[0];
                    // This overload of GetGameAccountPart takes the site mark as well, so only
                    // parts belonging to this site take part in the first pass.
                    var _parts = BLL.Gold.Storage.Account.GetGameAccountPart(orderinfo.GameServerCode, orderinfo.WebSiteMark, (SysUser)null);
                    if (_parts != null && _parts.Count > 0)
                    {
                        for (int i = 0; i < _parts.Count; i++)
                        {
                            for (int j = 0; j < _nicknames.Count; j++)
                            {
                                // The break leaves only the inner name loop, and the outer part
                                // loop carries on. So the last part in list order that matches any
                                // name sets the nickname and GUID.
                                if (_parts[i].CharacterName == _nicknames[j])
                                {
                                    orderinfo.GameAccountNickname = _parts[i].CharacterName;
                                    orderinfo.GuidGameAccountPart = _parts[i].Guid;
                                    break;
                                }
                            }
                        }
                    }
                    // Reached only when the site-scoped pass found nothing, or when the
                    // site-scoped list was null or empty.
                    if (orderinfo.GuidGameAccountPart == Guid.Empty)
                    {
                        //没有对应的收货角色
                        var _fparts = BLL.Gold.Storage.Account.GetGameAccountPart(orderinfo.GameServerCode, (SysUser)null);
                        if (_fparts != null && _fparts.Count > 0)
                        {
                            for (int i = 0; i < _fparts.Count; i++)
                            {
                                if (_fparts[i].CharacterName == _nickname)
                                {
                                    orderinfo.GameAccountNickname = _nickname;
                                    orderinfo.GuidGameAccountPart = _fparts[i].Guid;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            // Same creation-time default as in Add.
            if (orderinfo.CreateTime == DateTime.MinValue) orderinfo.CreateTime = DateTime.UtcNow.AddHours(8);
            // Unlike Add, this path writes the site-order log before the balance change. It never
            // touches the cache or raises the event, whatever RunAtForm holds.
            if (DAL.StockOrder.InsertStockOrderInfo(orderinfo))
            {
                //添加订单日志
                StockOrderLog _log = new StockOrderLog();
                _log.CreateTime = DateTime.Now;
                _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                _log.GuidOrder = orderinfo.Guid;
                _log.LogContent = "站点订单";
                // With a null operator, LogAdd stamps System as creator code and name. The log's
                // OrderStatus is left at its default, because it is not set here.
                LogAdd(_log, null);

                //临时余额
                Product.ValueChange(orderinfo.WebSiteMark, orderinfo.GameServerCode, -orderinfo.StockTotalValue);

                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 自动交易的黄金回收订单的订单数据添加入数据库的方法
        /// </summary>
        /// <param name="orderinfo"></param>
        /// <returns></returns>
        public static bool AutoShopOrderAdd(ref StockOrderInfo orderinfo, SysUser operater)
        {
            // Inserts through AddStockOrderInfo rather than InsertStockOrderInfo. It does no
            // account-part lookup, no balance reduction and no log. After a successful insert,
            // only the form-side cache insert, balance refresh and event follow.
            if (orderinfo.CreateTime == DateTime.MinValue) orderinfo.CreateTime = DateTime.UtcNow.AddHours(8);
            if (DAL.StockOrder.AddStockOrderInfo(orderinfo))
            {
                #region 前台附加功能

                if (Common.RunAtForm)//前台的附加功能
                {
                    //更新缓存
                    ViewStockOrderInfo _vieworderinfo = DAL.StockOrder.SelectViewStockOrderInfo(orderinfo.Guid);
                    if (_vieworderinfo != null)
                    {
                        //插入待处理订单集合
                        CacheManager.GoldStockOrderNewInsert(_vieworderinfo);

                        //刷新带负成品数据
                        Product.ValueChange(orderinfo.WebSiteMark, orderinfo.GameServerCode);

                        Dictionary<string, dynamic> _info = new Dictionary<string, dynamic>();
                        _info.Add("GameServerCode", _vieworderinfo.GameServerCode);
                        _info.Add("StockValue", _vieworderinfo.StockTotalValue);
                        Trigger.SysStockOrderValueCall(EventType.Add, _info);
                    }
                }

                #endregion

                return true;
            }
            else
                return false;
        }

        #endregion

        #region 查询订单信息

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="m_Guid"></param>
        /// <returns></returns>
        public static bool IsExist(Guid m_Guid)
        {
            // Passes the order GUID to the data layer's existence check and returns its answer.
            return DAL.StockOrder.IsExist(m_Guid);
        }
        /// <summary>
        /// 修改订单信息
        /// </summary>
        /// <param name="orderinfo"></param>
        /// <returns></returns>
        public static bool Edit(StockOrderInfo orderinfo, SysUser operater)
        {
            // A null order or a failed update returns false. Every other path ends in true.
            if (orderinfo == null) return false;
            // Only fields that carry a value are written. Null or empty strings, empty GUIDs and
            // zero numbers are left out, so this method cannot clear a column or set a number back
            // to zero. For example, an argument with Remark "" and ReadValue 0 leaves both stored
            // columns as they were.
            Hashtable _Hashtable = new Hashtable();
            // Status, LockUser fields and the times are written only when they pass the checks
            // below. Status is not among them, so Edit does not change an order's status.
            if (orderinfo.GuidGameAccountPart != Guid.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.GuidGameAccountPart, orderinfo.GuidGameAccountPart);
            if (orderinfo.GameAccountNickname != null && orderinfo.GameAccountNickname != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.GameAccountNickname, orderinfo.GameAccountNickname);
            if (orderinfo.AccountBank != null && orderinfo.AccountBank != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.AccountBank, orderinfo.AccountBank);
            if (orderinfo.AccountCode != null && orderinfo.AccountCode != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.AccountCode, orderinfo.AccountCode);
            if (orderinfo.AccountName != null && orderinfo.AccountName != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.AccountName, orderinfo.AccountName);
            if (orderinfo.CharacterName != null && orderinfo.CharacterName != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.CharacterName, orderinfo.CharacterName);
            if (orderinfo.GameServerCode != null && orderinfo.GameServerCode != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.GameServerCode, orderinfo.GameServerCode);
            if (orderinfo.GuidUser != Guid.Empty)
            {
                // A non-empty user GUID also writes WebUserName, even when that name is empty or
                // null.
                _Hashtable.Add(Model.ARule.StockOrderInfo.GuidUser, orderinfo.GuidUser);
                _Hashtable.Add(Model.ARule.StockOrderInfo.WebUserName, orderinfo.WebUserName);
            }
            if (orderinfo.Linkman != null && orderinfo.Linkman != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.Linkman, orderinfo.Linkman);
            if (orderinfo.LockUserCode != null && orderinfo.LockUserCode != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserCode, orderinfo.LockUserCode);
            if (orderinfo.LockUserName != null && orderinfo.LockUserName != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserName, orderinfo.LockUserName);
            if (orderinfo.MSNQQ != null && orderinfo.MSNQQ != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.MSNQQ, orderinfo.MSNQQ);
            if (orderinfo.PhoneOne != null && orderinfo.PhoneOne != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.PhoneOne, orderinfo.PhoneOne);
            if (orderinfo.PhoneTwo != null && orderinfo.PhoneTwo != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.PhoneTwo, orderinfo.PhoneTwo);
            // Zero counts as not set for ReadPrice, ReadValue, StockTotalPrice and
            // StockTotalValue.
            if (orderinfo.ReadPrice != 0)
                _Hashtable.Add(Model.ARule.StockOrderInfo.ReadPrice, orderinfo.ReadPrice);
            if (orderinfo.ReadValue != 0)
                _Hashtable.Add(Model.ARule.StockOrderInfo.ReadValue, orderinfo.ReadValue);
            if (orderinfo.Remark != null && orderinfo.Remark != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.Remark, orderinfo.Remark);
            if (orderinfo.StockTotalPrice != 0)
                _Hashtable.Add(Model.ARule.StockOrderInfo.StockTotalPrice, orderinfo.StockTotalPrice);
            if (orderinfo.StockTotalValue != 0)
                _Hashtable.Add(Model.ARule.StockOrderInfo.StockTotalValue, orderinfo.StockTotalValue);
            if (orderinfo.WebSiteMark != null && orderinfo.WebSiteMark != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.WebSiteMark, orderinfo.WebSiteMark);
            if (orderinfo.WebUserArea != null && orderinfo.WebUserArea != string.Empty)
                _Hashtable.Add(Model.ARule.StockOrderInfo.WebUserArea, orderinfo.WebUserArea);
            // StockOrderType is written on every call, so a caller that never set it writes the
            // type's default value.
            _Hashtable.Add(Model.ARule.StockOrderInfo.StockOrderType, orderinfo.StockOrderType);
            // This flag is set when the update succeeds and is returned.
            bool _isOrderCountChange = false;
            // The Hashtable holds at least StockOrderType, so the update never runs with an empty
            // set of columns.
            if (DAL.StockOrder.UpdateStockOrderInfo(_Hashtable, orderinfo.Guid))
            {
                _isOrderCountChange = true;
                //更新缓存
                ViewStockOrderInfo _vieworderinfo = DAL.StockOrder.SelectViewStockOrderInfo(orderinfo.Guid);
                if (_vieworderinfo != null)
                {
                    // The view row read back picks the cached list to refresh. Statuses 0 and 1 go
                    // to the new-order list, -1 goes to the problem list, and any other status
                    // leaves the cache unchanged. This runs whether or not RunAtForm is set.
                    switch (_vieworderinfo.Status)
                    {
                        case 0:
                            CacheManager.GoldStockOrderNewUpdate(_vieworderinfo);
                            break;
                        case -1:
                            CacheManager.GoldStockOrderProblemUpdate(_vieworderinfo);
                            break;
                        case 1:
                            CacheManager.GoldStockOrderNewUpdate(_vieworderinfo);
                            break;
                    }
                }

                // A log is written only on the form side with a known operator. Its status comes
                // from the argument, not from the row read back.
                if (Common.RunAtForm)//前台的附加功能
                {
                    #region 添加订单日志
                    if (operater != null)
                    {
                        StockOrderLog _log = new StockOrderLog();
                        _log.CreateTime = DateTime.Now;
                        _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        _log.GuidOrder = orderinfo.Guid;
                        _log.LogContent = "修改该订单";
                        _log.OrderStatus = orderinfo.Status;
                        LogAdd(_log, operater);
                    }
                    #endregion
                }
            }
            // Returns true once the update succeeds, even if the cache read or the log fails.
            return _isOrderCountChange;
        }
        /// <summary>
        /// 获取黄金回收订单的详细信息
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static StockOrderInfo GetInfo(Guid orderguid)
        {
            // Returns what the data layer gives. GetViewInfo treats null as order not found.
            return DAL.StockOrder.SelectStockOrderInfo(orderguid);
        }
        /// <summary>
        /// 获取黄金回收订单的详细信息
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static ViewStockOrderInfo GetViewInfo(Guid orderguid)
        {
            // Builds the view from the stored order rather than from the joined view query, so
            // fields that exist only on the view depend on what the ViewStockOrderInfo constructor
            // fills in.
            StockOrderInfo _info = GetInfo(orderguid);
            if (_info == null)
                return null;
            ViewStockOrderInfo _viewinfo = new ViewStockOrderInfo(_info);
            // A user is looked up by GuidUser. When found, its login name replaces WebUserName.
            // Otherwise the name set by the constructor stays.
            UserWebLogin _userinfo = BLL.Web.User.GetLogin(_info.GuidUser);
            GameAccountPartInfo _partinfo = BLL.Gold.Storage.Account.GetAccountPartInfo(_info.GuidGameAccountPart, null);
            if (_userinfo != null)
                _viewinfo.WebUserName = _userinfo.Username;
            return _viewinfo;
        }
        /// <summary>
        /// 获取黄金订单列表[查询订单列表专用]
        /// </summary>
        /// <param name="args">查询条件</param>
        /// <param name="recordcount">记录数</param>
        /// <param name="operater">用户信息</param>
        /// <returns></returns>
        public static IList<StockOrderInfo> Search(GoldStockOrderQuery args, out int recordcount, SysUser operater)
        {
            // Paged search used by order list pages. Each condition is added only when set.
            // DateTime.MinValue dates, empty GUIDs and null or empty strings are skipped, and
            // Status is added when not null.
            IList<StockOrderInfo> _orderlist = new List<StockOrderInfo>();
            Hashtable _queryht = new Hashtable();
            if (args.EndTime != DateTime.MinValue) _queryht.Add(Model.ARule.StockOrderInfo.EndTime, args.EndTime);
            // A user GUID takes priority over a user name. A name is resolved by trying each site
            // in WebSties in order and taking the first site where that login exists.
            if (args.WebUserGuid != Guid.Empty)
                _queryht.Add(Model.ARule.StockOrderInfo.GuidUser, args.WebUserGuid);
            else if (args.WebUsername != null && args.WebUsername.Trim() != "")
            {
                UserWebLogin _webuserinfo = null;
                // If no site has the login, or WebSties is null, no user condition is added, so
                // the search is not limited to any user.
                for (int i = 0; args.WebSties != null && i < args.WebSties.Length; i++)
                {
                    _webuserinfo = BLL.Web.User.GetLogin(args.WebSties[i], args.WebUsername);
                    if (_webuserinfo != null)
                    {
                        _queryht.Add(Model.ARule.StockOrderInfo.GuidUser, _webuserinfo.Guid);
                        break;
                    }
                }
            }
            if (args.OrderCode != null && args.OrderCode != string.Empty)
                _queryht.Add(Model.ARule.StockOrderInfo.Code, args.OrderCode);
            if (args.StartTime != DateTime.MinValue) _queryht.Add(Model.ARule.StockOrderInfo.StartTime, args.StartTime);
            // Status is passed as given, so the data layer decides how a single value or a list is
            // matched.
            if (args.Status != null)
                _queryht.Add(Model.ARule.StockOrderInfo.Status, args.Status);
            if (!string.IsNullOrEmpty(args.CreateUserName))
                _queryht.Add(Model.ARule.StockOrderInfo.CreateUserName, args.CreateUserName);

            #region 相关权限过滤

            // On the form, a single server code is passed through as it is only when there is no
            // operater. Otherwise the codes, or a null list, are filtered against
            // the operator's game and server list.
            if (Common.RunAtForm)
            {
                // Trace on the form side with no operator: ["A01"] adds the string "A01" and
                // ["A01","B02"] adds the array. With an operator, UserGameServerFilter's result is
                // added as an array. A null list adds null with no operator, or the filter result
                // with one.
                if (args.GameServers != null)
                {
                    if (args.GameServers.Length > 1 || operater != null)
                        _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
                    else
                        _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, args.GameServers[0]);
                }
                else
                    _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
            }
            else
            {
                // Off the form side, a null or empty server list adds no condition, so orders from
                // every server match.
                if (args.GameServers != null && args.GameServers.Length > 0)
                    if (args.GameServers.Length > 1)
                        _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, args.GameServers);
                    else
                        _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, args.GameServers[0]);
            }

            // On the form side the site key is always added. It holds the filtered array with an
            // operator, or WebSties as it is, possibly null, without one. Off the form side it is
            // added only for a non-empty array.
            if (Common.RunAtForm)
                _queryht.Add(Model.ARule.StockOrderInfo.WebSiteMark, operater != null ? Common.UserWebSiteFilter(args.WebSties, operater.WebSiteMarkList).ToArray() : args.WebSties);
            else
                if (args.WebSties != null && args.WebSties.Length > 0)
                    _queryht.Add(Model.ARule.StockOrderInfo.WebSiteMark, args.WebSties);

            #endregion

            DataSet _ds;
            // A page size or page index of -1 asks for every matching row, and recordcount is then
            // 0 rather than the row total. Otherwise the data layer fills recordcount for the
            // pager.
            if (args.PageSize == -1 || args.PageIndex == -1)
            {
                _ds = DAL.StockOrder.SelectStockOrderInfoList(_queryht);
                recordcount = 0;
            }
            else
                _ds = DAL.StockOrder.SelectStockOrderInfoList(_queryht, out recordcount, args.PageSize, args.PageIndex);
            // No DataSet, or a DataSet with no tables, returns null here rather than an empty list
            // and sets recordcount to 0, so callers must check for null.
            if (_ds == null || _ds.Tables.Count <= 0)
            {
                recordcount = 0;
                return null;
            }
            DataTable dt = _ds.Tables[0];
            // Each row is copied column by column, with DBNull turned into an empty string,
            // DateTime.MinValue, Guid.Empty or 0. Decimals go through ToString and
            // Convert.ToDecimal, while Status and BuyType are unboxed straight to int, so those
            // columns must hold int values.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                StockOrderInfo _storeinfo = new StockOrderInfo();

                _storeinfo.AccountBank = dt.Rows[i]["AccountBank"] != DBNull.Value ? dt.Rows[i]["AccountBank"].ToString() : "";
                _storeinfo.AccountCode = dt.Rows[i]["AccountCode"] != DBNull.Value ? dt.Rows[i]["AccountCode"].ToString() : "";
                _storeinfo.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : "";
                _storeinfo.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                _storeinfo.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                _storeinfo.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                // CreateTime is unboxed directly, so the column must be a DateTime type.
                _storeinfo.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                _storeinfo.GameAccountNickname = dt.Rows[i]["GameAccountNickname"] != DBNull.Value ? dt.Rows[i]["GameAccountNickname"].ToString() : "";
                _storeinfo.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                _storeinfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                _storeinfo.GuidGameAccountPart = dt.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidGameAccountPart"] : Guid.Empty;
                _storeinfo.GuidUser = dt.Rows[i]["GuidUser"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidUser"] : Guid.Empty;
                _storeinfo.Linkman = dt.Rows[i]["Linkman"] != DBNull.Value ? dt.Rows[i]["Linkman"].ToString() : "";
                _storeinfo.MSNQQ = dt.Rows[i]["MSNQQ"] != DBNull.Value ? dt.Rows[i]["MSNQQ"].ToString() : "";
                _storeinfo.OrderRate = dt.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                _storeinfo.OrderRateName = dt.Rows[i]["OrderRateName"] != DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                _storeinfo.PhoneOne = dt.Rows[i]["PhoneOne"] != DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                _storeinfo.PhoneTwo = dt.Rows[i]["PhoneTwo"] != DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                _storeinfo.ReadPrice = dt.Rows[i]["ReadPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadPrice"].ToString()) : 0;
                _storeinfo.ReadValue = dt.Rows[i]["ReadValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadValue"].ToString()) : 0;
                _storeinfo.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : "";
                _storeinfo.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                _storeinfo.StockTotalPrice = dt.Rows[i]["StockTotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalPrice"].ToString()) : 0;
                _storeinfo.StockTotalValue = dt.Rows[i]["StockTotalValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalValue"].ToString()) : 0;
                _storeinfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                _storeinfo.TradePwd = dt.Rows[i]["TradePwd"] != DBNull.Value ? dt.Rows[i]["TradePwd"].ToString() : "";
                _storeinfo.WebUserName = dt.Rows[i]["WebUserName"] != DBNull.Value ? dt.Rows[i]["WebUserName"].ToString() : "";
                _storeinfo.WebUserArea = dt.Rows[i]["WebUserArea"] != DBNull.Value ? dt.Rows[i]["WebUserArea"].ToString() : "";
                _storeinfo.BuyType = dt.Rows[i]["BuyType"] != DBNull.Value ? (int)dt.Rows[i]["BuyType"] : 0;
                // The CreateUserName column is kept as CreateUserName here, while the unpaged
                // overload puts it into StockInUserName.
                _storeinfo.CreateUserName = dt.Rows[i]["CreateUserName"] != DBNull.Value ? dt.Rows[i]["CreateUserName"].ToString() : string.Empty;

                _orderlist.Add(_storeinfo);
            }
            // The table and set are disposed after copying. The returned list holds only the new
            // entity objects.
            dt.Dispose();
            _ds.Dispose();
            return _orderlist;
        }
        /// <summary>
        /// 获取订单列表[查询订单列表]
        /// </summary>
        /// <param name="args">查询条件</param>
        /// <param name="operater">用户信息</param>
        /// <returns></returns>
        public static IList<StockOrderInfo> Search(GoldStockOrderQuery args, SysUser operater)
        {
            // Unpaged search. Unlike the paged overload, it has no order-code, single-name or
            // creator filter. An empty result returns an empty list rather than null.
            IList<StockOrderInfo> _orderlist = new List<StockOrderInfo>();
            Hashtable _queryht = new Hashtable();
            if (args.EndTime != DateTime.MinValue) _queryht.Add(Model.ARule.StockOrderInfo.EndTime, args.EndTime);
            if (args.StartTime != DateTime.MinValue) _queryht.Add(Model.ARule.StockOrderInfo.StartTime, args.StartTime);
            if (args.Status != null)
                _queryht.Add(Model.ARule.StockOrderInfo.Status, args.Status);
            // A user GUID and a list of user names can both be given, and both conditions are then
            // added.
            if (args.WebUserGuid != Guid.Empty)
                _queryht.Add(Model.ARule.StockOrderInfo.GuidUser, args.WebUserGuid);
            // The name list goes under WebUserName_In, a key the paged search does not use.
            if (args.WebUsers != null && args.WebUsers.Count > 0)
                _queryht.Add(Model.ARule.StockOrderInfo.WebUserName_In, args.WebUsers);

            #region 相关权限过滤

            //后台走相同权限过滤，其他走全查询
            if (Common.RunAtForm)
            {
                // Server filtering follows the same rules as in the paged search.
                if (args.GameServers != null)
                {
                    if (args.GameServers.Length > 1 || operater != null)
                        _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
                    else
                        _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, args.GameServers[0]);
                }
                else
                    _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
            }
            else
            {
                if (args.GameServers != null && args.GameServers.Length > 0)
                    if (args.GameServers.Length > 1)
                        _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, args.GameServers);
                    else
                        _queryht.Add(Model.ARule.StockOrderInfo.GameServerCode, args.GameServers[0]);
            }

            if (Common.RunAtForm)
                _queryht.Add(Model.ARule.StockOrderInfo.WebSiteMark, operater != null ? Common.UserWebSiteFilter(args.WebSties, operater.WebSiteMarkList).ToArray() : args.WebSties);
            else
                if (args.WebSties != null && args.WebSties.Length > 0)
                    _queryht.Add(Model.ARule.StockOrderInfo.WebSiteMark, args.WebSties);

            #endregion

            // This overload always fetches every matching row.
            DataSet _ds = DAL.StockOrder.SelectStockOrderInfoList(_queryht);
            if (_ds == null || _ds.Tables.Count <= 0) return _orderlist;
            DataTable dt = _ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                StockOrderInfo _storeinfo = new StockOrderInfo();

                _storeinfo.AccountBank = dt.Rows[i]["AccountBank"] != DBNull.Value ? dt.Rows[i]["AccountBank"].ToString() : "";
                _storeinfo.AccountCode = dt.Rows[i]["AccountCode"] != DBNull.Value ? dt.Rows[i]["AccountCode"].ToString() : "";
                _storeinfo.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : "";
                _storeinfo.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                _storeinfo.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                _storeinfo.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                _storeinfo.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                _storeinfo.GameAccountNickname = dt.Rows[i]["GameAccountNickname"] != DBNull.Value ? dt.Rows[i]["GameAccountNickname"].ToString() : "";
                _storeinfo.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                _storeinfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                _storeinfo.GuidGameAccountPart = dt.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidGameAccountPart"] : Guid.Empty;
                _storeinfo.GuidUser = dt.Rows[i]["GuidUser"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidUser"] : Guid.Empty;
                _storeinfo.Linkman = dt.Rows[i]["Linkman"] != DBNull.Value ? dt.Rows[i]["Linkman"].ToString() : "";
                _storeinfo.MSNQQ = dt.Rows[i]["MSNQQ"] != DBNull.Value ? dt.Rows[i]["MSNQQ"].ToString() : "";
                _storeinfo.OrderRate = dt.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                _storeinfo.OrderRateName = dt.Rows[i]["OrderRateName"] != DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                _storeinfo.PhoneOne = dt.Rows[i]["PhoneOne"] != DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                _storeinfo.PhoneTwo = dt.Rows[i]["PhoneTwo"] != DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                _storeinfo.ReadPrice = dt.Rows[i]["ReadPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadPrice"].ToString()) : 0;
                _storeinfo.ReadValue = dt.Rows[i]["ReadValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadValue"].ToString()) : 0;
                _storeinfo.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : "";
                _storeinfo.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                _storeinfo.StockTotalPrice = dt.Rows[i]["StockTotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalPrice"].ToString()) : 0;
                _storeinfo.StockTotalValue = dt.Rows[i]["StockTotalValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalValue"].ToString()) : 0;
                _storeinfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                _storeinfo.TradePwd = dt.Rows[i]["TradePwd"] != DBNull.Value ? dt.Rows[i]["TradePwd"].ToString() : "";
                _storeinfo.WebUserName = dt.Rows[i]["WebUserName"] != DBNull.Value ? dt.Rows[i]["WebUserName"].ToString() : "";
                _storeinfo.WebUserArea = dt.Rows[i]["WebUserArea"] != DBNull.Value ? dt.Rows[i]["WebUserArea"].ToString() : "";
                // Plan, pay and goods times, PayID and StockOrderType are mapped here, while the
                // paged overload leaves them at their defaults.
                _storeinfo.PlanTime = dt.Rows[i]["PlanTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlanTime"] : DateTime.MinValue;
                _storeinfo.PayTime = dt.Rows[i]["PayTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PayTime"] : DateTime.MinValue;
                _storeinfo.GoodsTime = dt.Rows[i]["GoodsTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["GoodsTime"] : DateTime.MinValue;
                _storeinfo.PayID = dt.Rows[i]["PayID"] != DBNull.Value ? dt.Rows[i]["PayID"].ToString() : "";
                _storeinfo.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                _storeinfo.BuyType = dt.Rows[i]["BuyType"] != DBNull.Value ? (int)dt.Rows[i]["BuyType"] : 0;
                _storeinfo.StockInUserName = dt.Rows[i]["CreateUserName"] != DBNull.Value ? dt.Rows[i]["CreateUserName"].ToString() : string.Empty;
                // StockOrderType is unboxed straight to int, like Status and BuyType.
                _storeinfo.StockOrderType = dt.Rows[i]["StockOrderType"] != DBNull.Value ? (int)dt.Rows[i]["StockOrderType"] : 0;

                _orderlist.Add(_storeinfo);
            }
            dt.Dispose();
            _ds.Dispose();
            return _orderlist;
        }
        /// <summary>
        /// 根据订单GUID列表,获取订单的创建人名称
        /// </summary>
        /// <param name="_orderguid">订单编号GUID列表</param>
        /// <returns>订单GUID，订单创建人名称</returns>
        public static Dictionary<Guid, string> GetOrderCreateUser(List<Guid> _orderguid)
        {
            // A null or empty GUID list returns null without calling the data layer.
            if (_orderguid == null || _orderguid.Count == 0)
                return null;
            else
                return DAL.StockOrder.GetOrderCreateUser(_orderguid);
        }
        /// <summary>
        /// 获取默认已关联新订单列表
        /// </summary>
        /// <returns></returns>
        public static IList<ViewStockOrderInfo> GetNewList(SysUser operater)
        {
            // Off the form side, or with no operator, the cached list is returned as the property
            // gives it. With an operator, a new list holds only the orders the operator may see.
            if (!Common.RunAtForm)
                return CacheManager.GoldStockOrderNewList;
            if (operater == null)
                return CacheManager.GoldStockOrderNewList;
            IList<ViewStockOrderInfo> _list = CacheManager.GoldStockOrderNewList;
            IList<ViewStockOrderInfo> _res = new List<ViewStockOrderInfo>();
            for (int i = 0; i < _list.Count; i++)
            {
                // Site marks are lower-cased before the lookup, while server codes are compared as
                // stored, so WebSiteMarkList is expected to hold lower-case marks. For example, an
                // order with site "ABC" matches an operator list containing "abc".
                if (operater.WebSiteMarkList.Contains(_list[i].WebSiteMark.ToLower()) && operater.GameAndServerList.Contains(_list[i].GameServerCode))
                    _res.Add(_list[i]);
            }
            // The filtered list is a new List, so changing it does not affect the cache.
            return _res;
        }
        /// <summary>
        /// 获取问题订单列表
        /// </summary>
        /// <returns></returns>
        public static IList<ViewStockOrderInfo> GetProblemList(SysUser operater)
        {
            // Filters the cached problem orders by the same rules as GetNewList.
            if (!Common.RunAtForm)
                return CacheManager.GoldStockOrderProblemList;
            if (operater == null)
                return CacheManager.GoldStockOrderProblemList;
            IList<ViewStockOrderInfo> _list = CacheManager.GoldStockOrderProblemList;
            IList<ViewStockOrderInfo> _res = new List<ViewStockOrderInfo>();
            for (int i = 0; i < _list.Count; i++)
            {
                if (operater.WebSiteMarkList.Contains(_list[i].WebSiteMark.ToLower()) && operater.GameAndServerList.Contains(_list[i].GameServerCode))
                    _res.Add(_list[i]);
            }
            return _res;
        }
        /// <summary>
        /// 获取付款确认列表
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static IList<ViewStockOrderInfo> GetPaymentList(GoldStockOrderQuery args, SysUser user)
        {
            // The query is built with no operator permission filter. Conditions are added whenever
            // they are not null, so, unlike Search, an empty OrderCode or AccountName is still
            // sent as a condition.
            IList<ViewStockOrderInfo> _orderlist = new List<ViewStockOrderInfo>();
            Hashtable _queryht = new Hashtable();
            if (args.OrderCode != null)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.Code, args.OrderCode);
            if (args.AccountName != null)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.AccountName, args.AccountName);
            if (args.AccountCode != null)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.AccountCode, args.AccountCode);
            if (args.WebUserGuid != Guid.Empty)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.GuidUser, args.WebUserGuid);
            if (args.WebUsername != null)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.WebUserName, args.WebUsername);
            if (args.StartTime != DateTime.MinValue)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.StartTime, args.StartTime);
            if (args.EndTime != DateTime.MinValue)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.EndTime, args.EndTime);
            if (args.PayStartTime != DateTime.MinValue)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.PayStartTime, args.PayStartTime);
            if (args.PayEndTime != DateTime.MinValue)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.PayEndTime, args.PayEndTime);
            // The server and site arrays are passed as they are, without checking for empty
            // arrays.
            if (args.GameServers != null)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.GameServerCode, args.GameServers);
            if (args.Status != null)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.Status, args.Status);
            if (args.WebSties != null)
                _queryht.Add(Model.ARule.ViewStockOrderInfo.WebSiteMark, args.WebSties);
            // The pay-type condition is added only here; the Search methods do not use it.
            if (args.WebUserPayType != null)//付款方式
                _queryht.Add(Model.ARule.ViewStockOrderInfo.WebUserPayType, args.WebUserPayType);

            // A null table yields an empty list, because the loop condition tests dt before each
            // row.
            DataTable dt = DAL.StockOrder.SelectViewStockOrderInfoList(_queryht);
            for (int i = 0; dt != null && i < dt.Rows.Count; i++)
            {
                ViewStockOrderInfo _info = new ViewStockOrderInfo();
                _info.AccountBank = dt.Rows[i]["AccountBank"] != DBNull.Value ? dt.Rows[i]["AccountBank"].ToString() : "";
                _info.AccountCode = dt.Rows[i]["AccountCode"] != DBNull.Value ? dt.Rows[i]["AccountCode"].ToString() : "";
                _info.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : "";
                _info.CharacterName = dt.Rows[i]["CharacterName"] != DBNull.Value ? dt.Rows[i]["CharacterName"].ToString() : "";
                _info.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : "";
                _info.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                _info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                _info.GameAccountNickname = dt.Rows[i]["GameAccountNickname"] != DBNull.Value ? dt.Rows[i]["GameAccountNickname"].ToString() : "";
                _info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                _info.GoodsTime = dt.Rows[i]["GoodsTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["GoodsTime"] : DateTime.MinValue;
                _info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                _info.GuidGameAccountPart = dt.Rows[i]["GuidGameAccountPart"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidGameAccountPart"] : Guid.Empty;
                _info.GuidUser = dt.Rows[i]["GuidUser"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidUser"] : Guid.Empty;
                _info.Linkman = dt.Rows[i]["Linkman"] != DBNull.Value ? dt.Rows[i]["Linkman"].ToString() : "";
                _info.MSNQQ = dt.Rows[i]["MSNQQ"] != DBNull.Value ? dt.Rows[i]["MSNQQ"].ToString() : "";
                _info.OrderRate = dt.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["OrderRate"].ToString()) : 0;
                _info.OrderRateName = dt.Rows[i]["OrderRateName"] != DBNull.Value ? dt.Rows[i]["OrderRateName"].ToString() : "";
                _info.PhoneOne = dt.Rows[i]["PhoneOne"] != DBNull.Value ? dt.Rows[i]["PhoneOne"].ToString() : "";
                _info.PhoneTwo = dt.Rows[i]["PhoneTwo"] != DBNull.Value ? dt.Rows[i]["PhoneTwo"].ToString() : "";
                _info.ReadPrice = dt.Rows[i]["ReadPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadPrice"].ToString()) : 0;
                _info.ReadValue = dt.Rows[i]["ReadValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ReadValue"].ToString()) : 0;
                _info.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : "";
                // Status, BuyType and StockOrderType are unboxed as int, and the decimal columns
                // are parsed from their string form.
                _info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                _info.StockTotalPrice = dt.Rows[i]["StockTotalPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalPrice"].ToString()) : 0;
                _info.StockTotalValue = dt.Rows[i]["StockTotalValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["StockTotalValue"].ToString()) : 0;
                _info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                _info.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : "";
                _info.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : "";
                _info.PayID = dt.Rows[i]["PayID"] != DBNull.Value ? dt.Rows[i]["PayID"].ToString() : "";
                _info.PlanTime = dt.Rows[i]["PlanTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PlanTime"] : DateTime.MinValue;
                _info.PayTime = dt.Rows[i]["PayTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["PayTime"] : DateTime.MinValue;
                _info.WebUserName = dt.Rows[i]["WebUserName"] != DBNull.Value ? dt.Rows[i]["WebUserName"].ToString() : "";
                _info.WebUserArea = dt.Rows[i]["WebUserArea"] != DBNull.Value ? dt.Rows[i]["WebUserArea"].ToString() : "";
                _info.BuyType = dt.Rows[i]["BuyType"] != DBNull.Value ? (int)dt.Rows[i]["BuyType"] : 0;
                _info.StockOrderType = dt.Rows[i]["StockOrderType"] != DBNull.Value ? (int)dt.Rows[i]["StockOrderType"] : 0;

                _orderlist.Add(_info);
            }
            // The table is disposed only when one came back.
            if (dt != null) dt.Dispose();
            return _orderlist;
        }

        #endregion

        #region 修改订单信息

        /// <summary>
        /// 订单签收
        /// </summary>
        /// <param name="orderguid">订单GUID</param>
        /// <param name="operater">操作者</param>
        /// <param name="enforce">是否强制标记，如果强制，修改者不能是其他人</param>
        /// <returns></returns>
        public static bool Lock(Guid orderguid, SysUser operater, bool enforce)
        {
            // The operator's code and name are read when building the update, so the operator must
            // not be null. The enforce flag changes only the log text.
            ViewStockOrderInfo _vieworderinfo = GetViewInfo(orderguid);
            if (_vieworderinfo == null) return false;
            Hashtable _Hashtable = new Hashtable();
            _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserCode, operater.UserCode);
            _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserName, operater.Username);
            // A failed update returns false before any cache or log step.
            bool _isok = DAL.StockOrder.UpdateStockOrderInfo(_Hashtable, orderguid);
            if (!_isok) return false;
            //缓存操作
            if (Common.RunAtForm)
            {
                _vieworderinfo.LockUserCode = operater.UserCode;
                _vieworderinfo.LockUserName = operater.Username;
                // The form-side view copy gets the new lock holder and is pushed to the list
                // matching its status. Statuses other than problem, new and relation leave the
                // cache alone.
                StockOrderStatus _orderstatus = (StockOrderStatus)_vieworderinfo.Status;
                switch (_orderstatus)
                {
                    case StockOrderStatus.ProblemOrder:
                        CacheManager.GoldStockOrderProblemUpdate(_vieworderinfo);
                        break;
                    case StockOrderStatus.NewOrder:
                    case StockOrderStatus.RelationOrder:
                        CacheManager.GoldStockOrderNewUpdate(_vieworderinfo);
                        break;
                }
            }
            // With a non-null operator, the lock is logged along with the current status name.
            if (operater != null)
            {
                #region 添加订单日志
                StockOrderLog _log = new StockOrderLog();
                // LogAdd replaces this UTC-plus-eight time with DateTime.Now.
                _log.CreateTime = DateTime.UtcNow.AddHours(8);
                _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                _log.GuidOrder = _vieworderinfo.Guid;
                _log.OrderStatus = _vieworderinfo.Status;
                if (enforce)
                {
                    // The status is shown by its StockOrderStatus name, or as the raw number when
                    // the value has no enum name.
                    _log.LogContent = "强制签收订单。[订单状态：" + ((StockOrderStatus)_vieworderinfo.Status).ToString() + "]";
                }
                else
                {
                    _log.LogContent = "签收订单。[订单状态：" + ((StockOrderStatus)_vieworderinfo.Status).ToString() + "]";
                }
                // LogAdd sets these same two fields again from the operator.
                _log.CreateUsercode = operater.UserCode;
                _log.CreateUsername = operater.Username;
                LogAdd(_log, operater);
                #endregion
            }
            return true;
        }
        /// <summary>
        /// 订单解锁
        /// </summary>
        /// <param name="orderguid">订单GUID</param>
        /// <param name="operater">操作者</param>
        /// <returns></returns>
        public static bool UnLock(Guid orderguid, SysUser operater)
        {
            // Empty strings are written as the lock holder in the database and on the cached copy.
            // No log is written and the current holder is not checked.
            ViewStockOrderInfo _vieworderinfo = GetViewInfo(orderguid);
            if (_vieworderinfo == null) return false;
            Hashtable _Hashtable = new Hashtable();
            _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserCode, "");
            _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserName, "");
            bool _isok = DAL.StockOrder.UpdateStockOrderInfo(_Hashtable, orderguid);
            if (!_isok) return false;
            //缓存操作
            if (Common.RunAtForm)
            {
                _vieworderinfo.LockUserCode = "";
                _vieworderinfo.LockUserName = "";
                // The cache list is chosen by status, the same way as in Lock.
                StockOrderStatus _orderstatus = (StockOrderStatus)_vieworderinfo.Status;
                switch (_orderstatus)
                {
                    case StockOrderStatus.ProblemOrder:
                        CacheManager.GoldStockOrderProblemUpdate(_vieworderinfo);
                        break;
                    case StockOrderStatus.NewOrder:
                    case StockOrderStatus.RelationOrder:
                        CacheManager.GoldStockOrderNewUpdate(_vieworderinfo);
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// 更改黄金数量
        /// </summary>
        /// <param name="StockOrder"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool UptStockSum(StockOrderInfo StockOrder, SysUser operater)
        {
            // ReadValue is the only column written. The form side then reads the view back, sets
            // its StockTotalValue from the argument and passes it to both the new and the problem
            // list updates.
            Hashtable _Hashtable = new Hashtable();
            _Hashtable.Add(Model.ARule.StockOrderInfo.ReadValue, StockOrder.ReadValue);
            if (DAL.StockOrder.UpdateStockOrderInfo(_Hashtable, StockOrder.Guid))
            {
                //缓存操作
                if (Common.RunAtForm)
                {
                    ViewStockOrderInfo _vieworderinfo = DAL.StockOrder.SelectViewStockOrderInfo(StockOrder.Guid);
                    if (_vieworderinfo == null)
                    {
                        // Reached only on the form side when the view read after a successful
                        // write returns null.
                        return false;
                    }
                    var _oldstocksum = _vieworderinfo.StockTotalValue;
                    _vieworderinfo.StockTotalValue = StockOrder.StockTotalValue;
                    CacheManager.GoldStockOrderNewUpdate(_vieworderinfo);
                    CacheManager.GoldStockOrderProblemUpdate(_vieworderinfo);
                }
            }
            return true;
        }
        /// <summary>
        /// [默认订单列表]设置成已交易
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static bool OfferSendSet(Guid orderguid)
        {
            // Only status 0 orders can move on. A missing order or any other status returns false.
            ViewStockOrderInfo _vieworderinfo = DAL.StockOrder.SelectViewStockOrderInfo(orderguid);
            if (_vieworderinfo == null || _vieworderinfo.Status != 0) return false;
            if (!Common.RunAtForm)
            {
                // Off the form side, the game is looked up by site mark and the first three
                // characters of the server code. Server codes shorter than three characters make
                // Substring throw.
                var gameinfo = BLL.Config.GetGameInfo(_vieworderinfo.WebSiteMark, _vieworderinfo.GameServerCode.Substring(0, 3));
                //如果游戏线不为空前提下
                if (gameinfo != null)
                {
                    // CreateTime is stored as UTC plus eight hours, so subtracting eight hours
                    // gives UTC before the compare. For example, a stored 10:00 and a UTC time of
                    // 01:59 give 02:00 minus 01:59, which is -60 seconds, so false is returned.
                    // Any gap under one second truncates to 0 and is refused too.
                    if ((int)(DateTime.UtcNow - _vieworderinfo.CreateTime.AddHours(-8)).TotalSeconds <= 0)
                        return false;
                }
            }
            Hashtable _Hashtable = new Hashtable();
            // Moves the order to RelationOrder and stamps PayTime with UTC plus eight hours. The
            // form-side cache copy is updated with the new status. No event or log is written.
            _Hashtable.Add(Model.ARule.StockOrderInfo.Status, StockOrderStatus.RelationOrder);
            _Hashtable.Add(Model.ARule.StockOrderInfo.PayTime, DateTime.UtcNow.AddHours(8));
            if (DAL.StockOrder.UpdateStockOrderInfo(_Hashtable, orderguid))
            {
                if (Common.RunAtForm)
                {
                    _vieworderinfo.Status = (int)StockOrderStatus.RelationOrder;
                    CacheManager.GoldStockOrderNewUpdate(_vieworderinfo);
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 设置正常订单为问题订单
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static bool SetProblem(GoldStockOrderHandleArgs handleargs, SysUser operater)
        {
            // Statuses -1, -2, 3 and 4 are refused. Any other status can become a problem order.
            ViewStockOrderInfo _vieworderinfo = DAL.StockOrder.SelectViewStockOrderInfo(handleargs.OrderGuid);
            if (_vieworderinfo == null || _vieworderinfo.Status == -1 || _vieworderinfo.Status == -2 || _vieworderinfo.Status == 3 || _vieworderinfo.Status == 4)
                return false;
            Hashtable _Hashtable = new Hashtable();
            _Hashtable.Add(Model.ARule.StockOrderInfo.Status, StockOrderStatus.ProblemOrder);
            _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserCode, "");
            _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserName, "");
            // The lock is cleared in the same update. On success, the order's StockTotalValue is
            // added back to the site's balance whatever the earlier status or RunAtForm. For
            // example, a 500 order restores 500.
            if (DAL.StockOrder.UpdateStockOrderInfo(_Hashtable, handleargs.OrderGuid))
            {
                //临时余额
                Product.ValueChange(_vieworderinfo.WebSiteMark, _vieworderinfo.GameServerCode, _vieworderinfo.StockTotalValue);
                if (Common.RunAtForm)
                {
                    // This reads the status from before the change, which is why the status is
                    // overwritten only afterwards. Only orders that were 0 or 1 refresh the
                    // balance and send the negated value event.
                    if (_vieworderinfo.Status == 0 || _vieworderinfo.Status == 1)
                    {
                        //刷新带负成品数据
                        Product.ValueChange(_vieworderinfo.WebSiteMark, _vieworderinfo.GameServerCode);


                        Dictionary<string, dynamic> _info = new Dictionary<string, dynamic>();
                        _info.Add("GameServerCode", _vieworderinfo.GameServerCode);
                        _info.Add("StockValue", -_vieworderinfo.StockTotalValue);
                        Trigger.SysStockOrderValueCall(EventType.Add, _info);
                    }

                    //更新缓存
                    CacheManager.GoldStockOrderNewRemove(_vieworderinfo.Guid);
                    _vieworderinfo.Status = (int)StockOrderStatus.ProblemOrder;
                    _vieworderinfo.LockUserCode = "";
                    _vieworderinfo.LockUserName = "";
                    CacheManager.GoldStockOrderProblemInsert(_vieworderinfo);

                    // A log is written only with an operator, recording the problem status and any
                    // handling note.
                    if (operater != null)
                    {
                        #region 添加订单日志
                        StockOrderLog _log = new StockOrderLog();
                        _log.CreateTime = DateTime.Now;
                        _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        _log.GuidOrder = _vieworderinfo.Guid;
                        _log.OrderStatus = (int)StockOrderStatus.ProblemOrder;
                        // A non-empty HandleLog is appended in brackets. A null HandleLog also
                        // differs from string.Empty, takes this branch, and is joined as empty
                        // text.
                        if (handleargs.HandleLog != string.Empty)
                        {
                            _log.LogContent = "设置为问题订单,备注（" + handleargs.HandleLog + "）";
                        }
                        else
                        {
                            _log.LogContent = "设置为问题订单";
                        }
                        LogAdd(_log, operater);
                        #endregion
                    }
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 设置问题订单为正常订单
        /// </summary>
        /// <param name="orderguid"></param>
        /// <returns></returns>
        public static bool SetReset(GoldStockOrderHandleArgs handleargs, SysUser operater)
        {
            ViewStockOrderInfo _vieworderinfo = DAL.StockOrder.SelectViewStockOrderInfo(handleargs.OrderGuid);
            // Only problem orders can be reset. They go to RelationOrder, not to the status they
            // held before SetProblem.
            if (_vieworderinfo == null || _vieworderinfo.Status != (int)StockOrderStatus.ProblemOrder)
                return false;
            Hashtable _Hashtable = new Hashtable();
            _Hashtable.Add(Model.ARule.StockOrderInfo.Status, StockOrderStatus.RelationOrder);
            // On success the stock value is taken again. For example, a 500 order that SetProblem
            // had given back lowers the balance by 500 once more.
            if (DAL.StockOrder.UpdateStockOrderInfo(_Hashtable, handleargs.OrderGuid))
            {
                //临时余额
                Product.ValueChange(_vieworderinfo.WebSiteMark, _vieworderinfo.GameServerCode, -_vieworderinfo.StockTotalValue);
                // On the form side the order moves from the problem list to the new-order list,
                // the balance is refreshed and a positive value event is raised.
                if (Common.RunAtForm)
                {
                    //更新缓存
                    CacheManager.GoldStockOrderProblemRemove(_vieworderinfo.Guid);
                    _vieworderinfo.Status = (int)StockOrderStatus.RelationOrder;
                    CacheManager.GoldStockOrderNewInsert(_vieworderinfo);

                    //刷新带负成品数据
                    Product.ValueChange(_vieworderinfo.WebSiteMark, _vieworderinfo.GameServerCode);

                    Dictionary<string, dynamic> _info = new Dictionary<string, dynamic>();
                    _info.Add("GameServerCode", _vieworderinfo.GameServerCode);
                    _info.Add("StockValue", _vieworderinfo.StockTotalValue);
                    Trigger.SysStockOrderValueCall(EventType.Add, _info);

                    if (operater != null)
                    {
                        #region 添加订单日志
                        StockOrderLog _log = new StockOrderLog();
                        _log.CreateTime = DateTime.Now;
                        _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        _log.GuidOrder = _vieworderinfo.Guid;
                        // The logged status is RelationOrder, matching the value written to the
                        // database.
                        _log.OrderStatus = (int)StockOrderStatus.RelationOrder;
                        _log.LogContent = "重置问题订单";
                        LogAdd(_log, operater);
                        #endregion
                    }
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 设置非完成订单为无效订单
        /// </summary>
        /// <param name="orderguid">订单GUID</param>
        /// <returns></returns>
        public static bool SetInvalid(GoldStockOrderHandleArgs handleargs, SysUser operater)
        {
            // The plain order row is read here, not the view. Only a missing order or status -2 is
            // refused, so any other status can be made invalid.
            StockOrderInfo _orderinfo = DAL.StockOrder.SelectStockOrderInfo(handleargs.OrderGuid);
            if (_orderinfo == null || _orderinfo.Status == -2)
                return false;
            Hashtable _Hashtable = new Hashtable();
            _Hashtable.Add(Model.ARule.StockOrderInfo.Status, StockOrderStatus.InvalidOrder);
            // On success, the value is given back except for status -1, which SetProblem already
            // gave back, and PaymentCheck. For example, a new 500 order restores 500, while a
            // problem order restores nothing.
            if (DAL.StockOrder.UpdateStockOrderInfo(_Hashtable, handleargs.OrderGuid))
            {
                //临时余额
                if (_orderinfo.Status != -1 && _orderinfo.Status != (int)StockOrderStatus.PaymentCheck)//如果不是问题订单，也不是付款后的订单则余额补回
                    Product.ValueChange(_orderinfo.WebSiteMark, _orderinfo.GameServerCode, _orderinfo.StockTotalValue);
                // Both cached lists are cleared of the order without first checking which one
                // holds it.
                if (Common.RunAtForm)
                {
                    //更新缓存
                    CacheManager.GoldStockOrderNewRemove(_orderinfo.Guid);
                    CacheManager.GoldStockOrderProblemRemove(_orderinfo.Guid);

                    // The refresh and negated event follow the same status rule as the balance
                    // give-back above.
                    if (_orderinfo.Status != -1 && _orderinfo.Status != (int)StockOrderStatus.PaymentCheck)
                    {
                        //刷新带负成品数据
                        Product.ValueChange(_orderinfo.WebSiteMark, _orderinfo.GameServerCode);


                        Dictionary<string, dynamic> _info = new Dictionary<string, dynamic>();
                        _info.Add("GameServerCode", _orderinfo.GameServerCode);
                        _info.Add("StockValue", -_orderinfo.StockTotalValue);
                        Trigger.SysStockOrderValueCall(EventType.Add, _info);
                    }

                    if (operater != null)
                    {
                        #region 添加订单日志
                        StockOrderLog _log = new StockOrderLog();
                        _log.CreateTime = DateTime.Now;
                        _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        _log.GuidOrder = _orderinfo.Guid;
                        _log.OrderStatus = (int)StockOrderStatus.InvalidOrder;
                        // HandleLog is treated as in SetProblem.
                        if (handleargs.HandleLog != string.Empty)
                            _log.LogContent = "设置为作废订单,备注（" + handleargs.HandleLog + "）";
                        else
                            _log.LogContent = "设置为作废订单";
                        LogAdd(_log, operater);
                        #endregion
                    }
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 批量设置为无效订单
        /// </summary>
        /// <param name="handleargsList"></param>
        /// <returns></returns>
        public static bool SetBatchInvalid(List<GoldStockOrderHandleArgs> handleargsList, SysUser operater)
        {
            // Orders are processed in list order through SetInvalid. The first failure returns
            // false and leaves the earlier orders already invalid. A null or empty list returns
            // false.
            if (handleargsList != null && handleargsList.Count > 0)
            {
                for (int i = 0; i < handleargsList.Count; i++)
                {
                    // Each call checks and updates its own order, so the same GUID twice fails on
                    // the second pass because its status is then -2.
                    if (!SetInvalid(handleargsList[i], operater))
                        return false;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 设置订单显示状态

        #region 进出库
        /// <summary>
        /// [库存收货]订单设置成订单已交易或者已收货，同时添加入库日志
        /// </summary>
        /// <param name="handleargs"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool InStorage(StorageInInfo handleargs, SysUser operater)
        {

            ViewStockOrderInfo _vieworderinfo = DAL.StockOrder.SelectViewStockOrderInfo(handleargs.GuidOrder);
            // Requires a view row, a RelationOrder or NewOrder status and an assigned account
            // part, else returns false with nothing written.
            if (_vieworderinfo == null || (_vieworderinfo.Status != (int)StockOrderStatus.RelationOrder && _vieworderinfo.Status != (int)StockOrderStatus.NewOrder) || _vieworderinfo.GuidGameAccountPart == Guid.Empty)
                return false;
            Guid _orguid = _vieworderinfo.Guid;
            if (IsExist(_orguid))
            {
                return false;
            }
            // One update clears the lock, stores the trade price and value as read price and
            // value, sets OutOfOrder, and stamps goods and pay times with DateTime.Now.
            Hashtable _Hashtable = new Hashtable();
            _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserCode, "");
            _Hashtable.Add(Model.ARule.StockOrderInfo.LockUserName, "");
            _Hashtable.Add(Model.ARule.StockOrderInfo.ReadPrice, handleargs.TradePrice);
            _Hashtable.Add(Model.ARule.StockOrderInfo.ReadValue, handleargs.TradeValue);
            _Hashtable.Add(Model.ARule.StockOrderInfo.Status, StockOrderStatus.OutOfOrder);
            _Hashtable.Add(Model.ARule.StockOrderInfo.GoodsTime, DateTime.Now);
            _Hashtable.Add(Model.ARule.StockOrderInfo.PayTime, DateTime.Now);
            // A request with an empty account-part GUID takes the order's GUID, so StorageIn.Add
            // receives a non-empty part.
            if (handleargs.GuidGameAccountPart != Guid.Empty)
                handleargs.GuidGameAccountPart = handleargs.GuidGameAccountPart;
            else
                handleargs.GuidGameAccountPart = _vieworderinfo.GuidGameAccountPart;
            // The order row is changed before the storage record is added, and the undo below
            // restores it if adding fails.
            bool _isok = DAL.StockOrder.UpdateStockOrderInfo(_Hashtable, handleargs.GuidOrder);
            if (!_isok)
                return false;
            // Average unit price is StockTotalPrice divided by StockTotalValue when both are
            // positive, else 0. For example, 1000 over 500 gives 2, and a value of 0 gives 0 with
            // no division.
            handleargs.StockOrderAvg = (_vieworderinfo.StockTotalValue > 0m && _vieworderinfo.StockTotalPrice > 0m) ? _vieworderinfo.StockTotalPrice / _vieworderinfo.StockTotalValue : 0m;
            // If the storage record fails, the order is written back. Lock, read price and value
            // and status are restored, and GoodsTime is set to the earlier PlanTime. The undo
            // result is not checked and false is returned.
            if (!StorageIn.Add(handleargs, operater))
            {
                //撤消订单
                Hashtable _UndoHashtable = new Hashtable();
                _UndoHashtable.Add(Model.ARule.StockOrderInfo.LockUserCode, _vieworderinfo.LockUserCode);
                _UndoHashtable.Add(Model.ARule.StockOrderInfo.LockUserName, _vieworderinfo.LockUserName);
                _UndoHashtable.Add(Model.ARule.StockOrderInfo.ReadPrice, _vieworderinfo.ReadPrice);
                _UndoHashtable.Add(Model.ARule.StockOrderInfo.ReadValue, _vieworderinfo.ReadValue);
                _UndoHashtable.Add(Model.ARule.StockOrderInfo.Status, _vieworderinfo.Status);
                _UndoHashtable.Add(Model.ARule.StockOrderInfo.GoodsTime, _vieworderinfo.PlanTime);
                DAL.StockOrder.UpdateStockOrderInfo(_UndoHashtable, handleargs.GuidOrder);
                return false;
            }
            // On the form side the order leaves both lists and a negated value event is raised. No
            // balance change is made here.
            if (Common.RunAtForm)
            {
                //更新缓存
                CacheManager.GoldStockOrderProblemRemove(_vieworderinfo.Guid);
                CacheManager.GoldStockOrderNewRemove(_vieworderinfo.Guid);


                Dictionary<string, dynamic> _info = new Dictionary<string, dynamic>();
                _info.Add("GameServerCode", _vieworderinfo.GameServerCode);
                _info.Add("StockValue", -_vieworderinfo.StockTotalValue);
                Trigger.SysStockOrderValueCall(EventType.Add, _info);

                if (operater != null)
                {
                    #region 添加订单日志
                    StockOrderLog _log = new StockOrderLog();
                    _log.CreateTime = DateTime.Now;
                    _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    _log.GuidOrder = _vieworderinfo.Guid;
                    _log.OrderStatus = (int)StockOrderStatus.OutOfOrder;
                    _log.LogContent = "对此订单进行收货操作";
                    // The log records OutOfOrder, the status just written.
                    LogAdd(_log, operater);
                    #endregion
                }
            }
            return true;
        }
        #endregion

        #region 付款确认
        /// <summary>
        /// [付款确认]订单设置成已付款
        /// </summary>
        /// <param name="argsList"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool PaymentSet(IList<GoldStockOrderHandleArgs> argsList, SysUser operater)
        {
            // A null or empty list returns false. The data layer sets Payment on every listed
            // order in one call.
            if (argsList == null || argsList.Count <= 0) return false;
            if (DAL.StockOrder.PaymentSet(argsList, StockOrderStatus.Payment))
            {
                if (Common.RunAtForm)
                {
                    for (int i = 0; i < argsList.Count; i++)
                    {
                        #region 添加订单日志
                        if (operater == null)
                        {
                            // A null operator stops the loop at its first item, so no log is
                            // written for any order.
                            break;
                        }
                        StockOrderLog _log = new StockOrderLog();
                        _log.CreateTime = DateTime.Now;
                        _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        _log.GuidOrder = argsList[i].OrderGuid;
                        _log.OrderStatus = (int)StockOrderStatus.Payment;
                        _log.LogContent = "将此订单设置为付款未审核";
                        LogAdd(_log, operater);
                        #endregion
                    }
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// [付款确认]订单设置成为待处理
        /// </summary>
        /// <param name="argsList"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool PaymentCancle(IList<GoldStockOrderHandleArgs> argsList, SysUser operater)
        {
            if (argsList == null || argsList.Count <= 0) return false;
            // Returns the listed orders to OutOfOrder through the same data-layer call used by
            // PaymentSet.
            if (DAL.StockOrder.PaymentSet(argsList, StockOrderStatus.OutOfOrder))
            {
                if (Common.RunAtForm)
                {
                    for (int i = 0; i < argsList.Count; i++)
                    {
                        #region 添加订单日志
                        if (operater == null)
                        {
                            break;
                        }
                        StockOrderLog _log = new StockOrderLog();
                        _log.CreateTime = DateTime.Now;
                        _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        _log.GuidOrder = argsList[i].OrderGuid;
                        _log.OrderStatus = (int)StockOrderStatus.OutOfOrder;
                        _log.LogContent = "将此订单付款撤消";
                        LogAdd(_log, operater);
                        #endregion
                    }
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// [付款确认]订单设置成已付款
        /// </summary>
        /// <param name="argsList"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool PaymentCheckSet(IList<GoldStockOrderHandleArgs> argsList, SysUser operater)
        {
            if (argsList == null || argsList.Count <= 0) return false;
            // Sets PaymentCheck through the separate PaymentCheckSet data call. None of the
            // payment methods change the balance or cache.
            if (DAL.StockOrder.PaymentCheckSet(argsList, StockOrderStatus.PaymentCheck))
            {
                if (Common.RunAtForm)
                {
                    for (int i = 0; i < argsList.Count; i++)
                    {
                        #region 添加订单日志
                        if (operater == null)
                        {
                            break;
                        }
                        StockOrderLog _log = new StockOrderLog();
                        _log.CreateTime = DateTime.Now;
                        _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        _log.GuidOrder = argsList[i].OrderGuid;
                        _log.OrderStatus = (int)StockOrderStatus.PaymentCheck;
                        _log.LogContent = "审核此订单付款";
                        LogAdd(_log, operater);
                        #endregion
                    }
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// [付款确认]订单设置成付款未审核
        /// </summary>
        /// <param name="argsList"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool PaymentUnCheckSet(IList<GoldStockOrderHandleArgs> argsList, SysUser operater)
        {
            if (argsList == null || argsList.Count <= 0) return false;
            // Takes the listed orders from checked back to Payment, using the same data call as
            // PaymentCheckSet.
            if (DAL.StockOrder.PaymentCheckSet(argsList, StockOrderStatus.Payment))
            {
                if (Common.RunAtForm)
                {
                    for (int i = 0; i < argsList.Count; i++)
                    {
                        #region 添加订单日志
                        if (operater == null)
                        {
                            break;
                        }
                        StockOrderLog _log = new StockOrderLog();
                        _log.CreateTime = DateTime.Now;
                        _log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        _log.GuidOrder = argsList[i].OrderGuid;
                        _log.OrderStatus = (int)StockOrderStatus.Payment;
                        _log.LogContent = "撤消此订单付款审核";
                        LogAdd(_log, operater);
                        #endregion
                    }
                }
                return true;
            }
            else
                return false;
        }
        #endregion


        #region AccountBank

        /// <summary>
        /// 获取账户管理信息
        /// </summary>
        /// <returns></returns>
        public static AccountBankInfo AccountBankGet()
        {
            // Passes through to the data layer's account bank reader.
            return DAL.SysBase.GetAccountBankInfo();
        }
        /// <summary>
        /// 设置账户管理信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool AccountBankSet(AccountBankInfo info)
        {
            // A null object or an empty Guid returns false without writing.
            if (info == null || info.Guid == Guid.Empty)
                return false;
            return DAL.SysBase.SetAccountBankInfo(info);
        }
        #endregion


        #endregion

        #region 订单日志
        /// <summary>
        /// 订单日志[带操作人，带插入系统用户]
        /// </summary>
        /// <param name="loginfo"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static bool LogAdd(StockOrderLog loginfo, SysUser operater)
        {
            // The creator is taken from the operator, or is System without one.
            if (operater != null)
            {
                loginfo.CreateUsername = operater.Username;
                loginfo.CreateUsercode = operater.UserCode;
            }
            else
            {
                loginfo.CreateUsercode = "System";
                loginfo.CreateUsername = "System";
            }
            // Every caller's CreateTime is replaced here, so all logs carry local DateTime.Now.
            loginfo.CreateTime = DateTime.Now;
            // Returns the insert result. The callers in this class ignore it.
            return DAL.StockOrder.InsertStockOrderLog(loginfo);
        }
        /// <summary>
        /// 获取订单日志列表
        /// </summary>
        /// <param name="orderguid"></param>
        public static IList<StockOrderLog> GetLogList(Guid orderguid)
        {
            // A missing DataSet or table returns an empty list. Each row maps six columns, with
            // DBNull turned into defaults. The creator code is not read back.
            IList<StockOrderLog> _list = new List<StockOrderLog>();
            Hashtable _queryht = new Hashtable();
            _queryht.Add(Model.ARule.StockOrderLog.GuidOrder, orderguid);
            DataSet _ds = DAL.StockOrder.SelectStockOrderLogList(_queryht);
            if (_ds == null || _ds.Tables.Count <= 0)
                return _list;
            DataTable dt = _ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                StockOrderLog _info = new StockOrderLog();
                _info.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                _info.CreateUsername = dt.Rows[i]["CreateUsername"] != DBNull.Value ? dt.Rows[i]["CreateUsername"].ToString() : "";
                _info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                _info.GuidOrder = dt.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidOrder"] : Guid.Empty;
                // OrderStatus is unboxed straight to int, so the column must hold int values.
                _info.OrderStatus = dt.Rows[i]["OrderStatus"] != DBNull.Value ? (int)dt.Rows[i]["OrderStatus"] : 0;
                _info.LogContent = dt.Rows[i]["LogContent"] != DBNull.Value ? dt.Rows[i]["LogContent"].ToString() : "";
                _list.Add(_info);
            }
            dt.Dispose();
            _ds.Dispose();
            return _list;
        }
        /// <summary>
        ///获取订单创建人
        /// </summary>
        /// <param name="_orderguidlist"></param>
        public static DataTable GetCreateUser(List<Guid> _orderguidlist)
        {
            // The GUID list goes to the data layer unchecked, unlike GetOrderCreateUser, which
            // refuses a null or empty list.
            return DAL.StockOrder.GetCreateUser(_orderguidlist);
        }
        #endregion

        /// <summary>
        /// 获取支付宝信息
        /// </summary>
        /// <returns></returns>
        public static StringBuilder GetAlipayModel()
        {
            StringBuilder strAlipayinfo = new StringBuilder();
            return strAlipayinfo;
        }
    }
}
