/*
 * Checks the arguments for the item-sale back office and passes them to the static
 * DAL.ItemSaleManage methods. These cover admin login, per-game sale configs, item products, item
 * types and orders. Null, empty-string and Guid.Empty inputs are turned away here with false or
 * null, so the data layer is not called for them. Update methods copy chosen model fields into a
 * Hashtable keyed by Model.ARule column constants and pass it along with the record Guid. Order
 * changes write the order first and add a log row only if that write succeeded. The status methods
 * also read the order and check its current state before moving it on.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Entity;

namespace BLL.Item
{
    /// <summary>
    /// Has no fields and only static members, so no state carries over between calls.
    /// </summary>
    public class ItemManager
    {
        /// <summary>
        /// Username and password must both be non-null and non-empty, or null is returned without a
        /// lookup. A null result can mean either bad input or whatever the data layer returns when
        /// login fails.
        /// </summary>
        public static Model.ItemAdmin AdminLogin(string username, string password)
        {
            if (username != null && username != string.Empty && password != null && password != string.Empty)
                return DAL.ItemSaleManage.AdminLogin(username, password);
            return null;
        }
        /// <summary>
        /// Only a null config is rejected; its field contents reach the data layer unchecked.
        /// </summary>
        public static bool AddSaleConfig(Model.ItemSaleConfig config)
        {
            if (config != null)
                return DAL.ItemSaleManage.AddItemSaleConfig(config);
            return false;
        }
        /// <summary>
        /// Only GameCode, GameName, GameSummary, State and WebSiteMark are written, and config.Guid
        /// selects the row. Other properties of config are not updated. Only null is checked, so a
        /// config whose Guid is Guid.Empty still reaches the data layer.
        /// </summary>
        public static bool UpdataSaleConfig(Model.ItemSaleConfig config)
        {
            if (config != null)
            {
                Hashtable hash = new Hashtable();
                hash.Add(Model.ARule.ItemSaleConfig.GameCode, config.GameCode);
                hash.Add(Model.ARule.ItemSaleConfig.GameName, config.GameName);
                hash.Add(Model.ARule.ItemSaleConfig.GameSummary, config.GameSummary);
                hash.Add(Model.ARule.ItemSaleConfig.State, config.State);
                hash.Add(Model.ARule.ItemSaleConfig.WebSiteMark, config.WebSiteMark);
                return DAL.ItemSaleManage.UpdataItemSaleConfig(hash, config.Guid);
            }
            return false;
        }
        /// <summary>
        /// Guid.Empty counts as no key and returns false without touching the data layer. Every
        /// Guid-taking method below follows the same rule, with lookups returning null instead of
        /// false.
        /// </summary>
        public static bool DeleteSaleConfig(Guid configguid)
        {
            if (configguid != Guid.Empty)
                return DAL.ItemSaleManage.DeleteItemSaleConfig(configguid);
            return false;
        }
        /// <summary>
        /// Looks up one config by game code plus site mark; both must be non-empty or null is
        /// returned.
        /// </summary>
        public static Model.ItemSaleConfig GetSaleConfig(string gamecode, string websitemark)
        {
            if (gamecode != null && websitemark != null && gamecode != string.Empty && websitemark != string.Empty)
                return DAL.ItemSaleManage.GetItemSaleConfigInfo(gamecode, websitemark);
            return null;
        }
        /// <summary>
        /// This is the only read with no argument check. It lists configs for every site, while
        /// GetSiteItemConfig narrows the list to one site mark.
        /// </summary>
        public static IList<Model.ItemSaleConfig> GetAllConfig()
        {
            return DAL.ItemSaleManage.GetItemSaleConfigList();
        }
        /// <summary>
        /// A null or empty sitemark returns null rather than an empty list, so callers must test
        /// for null before iterating. The list getters below follow the same rule.
        /// </summary>
        public static IList<Model.ItemSaleConfig> GetSiteItemConfig(string sitemark)
        {
            if (sitemark != null && sitemark != string.Empty)
                return DAL.ItemSaleManage.GetItemSaleConfigList(sitemark);
            return null;
        }
        public static bool AddItemInfo(Model.ItemProductInfo info)
        {
            if (info != null)
                return DAL.ItemSaleManage.AddItemProduct(info);
            return false;
        }
        /// <summary>
        /// Eleven product columns are copied into the Hashtable, and info.Guid selects the row
        /// without being written itself. A product column that is not added here stays unchanged on
        /// update.
        /// </summary>
        public static bool UpdataItemInfo(Model.ItemProductInfo info)
        {
            if (info != null)
            {
                Hashtable hash = new Hashtable();
                hash.Add(Model.ARule.ItemProductInfo.GameServerCode, info.GameServerCode);
                hash.Add(Model.ARule.ItemProductInfo.GameServerName, info.GameServerName);
                hash.Add(Model.ARule.ItemProductInfo.ItemName, info.ItemName);
                hash.Add(Model.ARule.ItemProductInfo.ItemPhotoUrl, info.ItemPhotoUrl);
                hash.Add(Model.ARule.ItemProductInfo.ItemPrice, info.ItemPrice);
                hash.Add(Model.ARule.ItemProductInfo.ItemRemark, info.ItemRemark);
                hash.Add(Model.ARule.ItemProductInfo.ItemShowIndex, info.ItemShowIndex);
                hash.Add(Model.ARule.ItemProductInfo.ItemValue, info.ItemValue);
                hash.Add(Model.ARule.ItemProductInfo.State, info.State);
                hash.Add(Model.ARule.ItemProductInfo.WebSiteMark, info.WebSiteMark);
                hash.Add(Model.ARule.ItemProductInfo.ItemTypeGuid, info.ItemTypeGuid);
                return DAL.ItemSaleManage.UpdataItemProduct(hash, info.Guid);
            }
            return false;
        }
        public static bool DeleteItemInfo(Guid itemguid)
        {
            if (itemguid != Guid.Empty)
                return DAL.ItemSaleManage.DeleteItemProduct(itemguid);
            return false;
        }
        public static IList<Model.ItemProductInfo> GetItemProductList(string gameservercode, string websitemark)
        {
            if (gameservercode != null && websitemark != null && gameservercode != string.Empty && websitemark != string.Empty)
                return DAL.ItemSaleManage.GetItemProductList(gameservercode, websitemark);
            return null;
        }
        /// <summary>
        /// Works like the two-argument overload but also filters by item type. All three arguments
        /// must be present, so a Guid.Empty type returns null rather than the unfiltered list.
        /// </summary>
        public static IList<Model.ItemProductInfo> GetItemProductList(string gameservercode, string websitemark, Guid typeguid)
        {
            if (gameservercode != null && gameservercode != string.Empty && websitemark != null && websitemark != string.Empty && typeguid != Guid.Empty)
                return DAL.ItemSaleManage.GetItemProductList(gameservercode, websitemark, typeguid);
            return null;
        }
        public static Model.ItemProductInfo GetItemProductInfo(Guid productguid)
        {
            if (productguid != Guid.Empty)
                return DAL.ItemSaleManage.GetItemProductInfo(productguid);
            return null;
        }
        /// <summary>
        /// An order must come with at least one product line; an empty or null list returns false
        /// and nothing is stored.
        /// </summary>
        public static bool AddItemOrder(Model.ItemOrderInfo order, IList<Model.ItemOrderProduct> orderproduct)
        {
            if (order != null && orderproduct != null && orderproduct.Count > 0)
                return DAL.ItemSaleManage.AddItemOrder(order, orderproduct);
            return false;
        }
        /// <summary>
        /// Rewrites the order's editable columns without touching its product lines, then records
        /// who made the change. The log is built before the update but saved only after the update
        /// succeeds. If saving the log fails, the method returns false even though the order row
        /// has already changed.
        /// </summary>
        public static bool UpdataItemOrder(Model.ItemOrderInfo order, string username)
        {
            if (order != null)
            {
                Hashtable hash = new Hashtable();
                hash.Add(Model.ARule.ItemOrderInfo.CharacterName, order.CharacterName);
                hash.Add(Model.ARule.ItemOrderInfo.Comments, order.Comments);
                hash.Add(Model.ARule.ItemOrderInfo.Email, order.Email);
                hash.Add(Model.ARule.ItemOrderInfo.FullName, order.FullName);
                hash.Add(Model.ARule.ItemOrderInfo.GameServerCode, order.GameServerCode);
                hash.Add(Model.ARule.ItemOrderInfo.GameServerName, order.GameServerName);
                hash.Add(Model.ARule.ItemOrderInfo.PhoneOne, order.PhoneOne);
                hash.Add(Model.ARule.ItemOrderInfo.PhoneTwo, order.PhoneTwo);
                hash.Add(Model.ARule.ItemOrderInfo.SaleTotalPrice, order.SaleTotalPrice);
                hash.Add(Model.ARule.ItemOrderInfo.SaleTotalValue, order.SaleTotalValue);
                hash.Add(Model.ARule.ItemOrderInfo.State, order.State);
                // The log key comes from NewDateCombine(), and CreateTime is taken from the local
                // clock here.
                Model.ItemOrderLog log = new Model.ItemOrderLog()
                {
                    Guid = PickGold.Database.Common.NewDateCombine().Value,
                    CreateTime = DateTime.Now,
                    LogText = "对该订单进行了修改操作 !",
                    OrderGuid = order.Guid,
                    UserName = username
                };
                bool ret = DAL.ItemSaleManage.UpdataItemOrder(hash, order.Guid);
                if (ret)
                    ret = DAL.ItemSaleManage.AddItemOrderLog(log);
                return ret;
            }
            return false;
        }
        /// <summary>
        /// Works like the overload above, but also hands the product lines to the data layer
        /// together with the order's columns. A null or empty product list returns false before
        /// anything is written.
        /// </summary>
        public static bool UpdataItemOrder(Model.ItemOrderInfo order, IList<Model.ItemOrderProduct> orderproduct, string username)
        {
            if (order != null && orderproduct != null && orderproduct.Count > 0)
            {
                Hashtable hash = new Hashtable();
                hash.Add(Model.ARule.ItemOrderInfo.CharacterName, order.CharacterName);
                hash.Add(Model.ARule.ItemOrderInfo.Comments, order.Comments);
                hash.Add(Model.ARule.ItemOrderInfo.Email, order.Email);
                hash.Add(Model.ARule.ItemOrderInfo.FullName, order.FullName);
                hash.Add(Model.ARule.ItemOrderInfo.GameServerCode, order.GameServerCode);
                hash.Add(Model.ARule.ItemOrderInfo.GameServerName, order.GameServerName);
                hash.Add(Model.ARule.ItemOrderInfo.PhoneOne, order.PhoneOne);
                hash.Add(Model.ARule.ItemOrderInfo.PhoneTwo, order.PhoneTwo);
                hash.Add(Model.ARule.ItemOrderInfo.SaleTotalPrice, order.SaleTotalPrice);
                hash.Add(Model.ARule.ItemOrderInfo.SaleTotalValue, order.SaleTotalValue);
                hash.Add(Model.ARule.ItemOrderInfo.State, order.State);
                Model.ItemOrderLog log = new Model.ItemOrderLog()
                {
                    Guid = PickGold.Database.Common.NewDateCombine().Value,
                    CreateTime = DateTime.Now,
                    LogText = "对该订单进行了修改操作 !",
                    OrderGuid = order.Guid,
                    UserName = username
                };
                bool ret = DAL.ItemSaleManage.UpdataItemOrder(hash, orderproduct, order.Guid);
                if (ret)
                    ret = DAL.ItemSaleManage.AddItemOrderLog(log);
                return ret;
            }
            return false;
        }
        public static bool DeleteItemOrder(Guid orderguid)
        {
            if (orderguid != Guid.Empty)
                return DAL.ItemSaleManage.DeleteItemOrder(orderguid);
            return false;
        }
        /// <summary>
        /// Builds a filter only from the criteria that are set, leaving out Guid.Empty, null or
        /// empty strings, DateTime.MinValue dates and a State of 0. For example, args with
        /// OrderCode "A1", both times at MinValue and State 0 give a Hashtable holding only the
        /// OrderCode key. The data layer then filters on that key alone.
        /// </summary>
        public static Entity.SearchResult GetItemOrder(Arguments.Web.ItemOrderArgs args)
        {
            if (args != null)
            {
                Hashtable hash = new Hashtable();
                if (args.OrderGuid != Guid.Empty)
                    hash.Add(Model.ARule.ItemOrderInfo.Guid, args.OrderGuid);
                if (args.OrderCode != null && args.OrderCode != string.Empty)
                    hash.Add(Model.ARule.ItemOrderInfo.OrderCode, args.OrderCode);
                // StartTime and EndTime go in as separate keys, so the time range can be open on
                // either side.
                if (args.StartTime > DateTime.MinValue)
                    hash.Add(Model.ARule.ItemOrderInfo.CreateTimeStart, args.StartTime);
                if (args.EndTime > DateTime.MinValue)
                    hash.Add(Model.ARule.ItemOrderInfo.CreateTimeEnd, args.EndTime);
                if (args.GameCode != null && args.GameCode != string.Empty)
                    hash.Add(Model.ARule.ItemOrderInfo.GameCode, args.GameCode);
                if (args.WebSiteMark != null && args.WebSiteMark != string.Empty)
                    hash.Add(Model.ARule.ItemOrderInfo.WebSiteMark, args.WebSiteMark);
                if (args.State != 0)
                    hash.Add(Model.ARule.ItemOrderInfo.State, args.State);
                // The data layer fills count as an out value, and SearchResult pairs it with the
                // returned page of rows. PageSize and PageNow are passed through without checks.
                int count = 0;
                IList<Model.ItemOrderInfo> list = DAL.ItemSaleManage.SelectItemOrder(hash, args.PageSize, args.PageNow, out count);
                Entity.SearchResult result = new Entity.SearchResult(count, list);
                return result;
            }
            return null;
        }
        public static Entity.ItemOrder GetItemOrderDetail(Guid orderguid)
        {
            if (orderguid != Guid.Empty)
                return DAL.ItemSaleManage.GetItemOrderDetail(orderguid);
            return null;
        }
        public static bool AddItemOrderLog(Model.ItemOrderLog log)
        {
            if (log != null)
                return DAL.ItemSaleManage.AddItemOrderLog(log);
            return false;
        }
        public static bool InsertItemType(Model.ItemTypeInfo info)
        {
            if (info != null)
                return DAL.ItemSaleManage.InsertItemTypeInfo(info);
            return false;
        }
        /// <summary>
        /// Unlike the other update methods, this one passes the whole model on and builds no column
        /// Hashtable.
        /// </summary>
        public static bool UpdateItemType(Model.ItemTypeInfo info)
        {
            if (info != null)
                return DAL.ItemSaleManage.UpdateItemTypeInfo(info);
            return false;
        }
        public static bool DeleteItemType(Guid guid)
        {
            if (guid != Guid.Empty)
                return DAL.ItemSaleManage.DeleteItemTypeInfo(guid);
            return false;
        }
        public static Model.ItemTypeInfo GetItemTypeInfo(Guid guid)
        {
            if (guid != Guid.Empty)
                return DAL.ItemSaleManage.GetItemTypeInfo(guid);
            return null;
        }
        public static IList<Model.ItemTypeInfo> GetItemTypeList(string gamecode)
        {
            if (gamecode != null && gamecode != string.Empty)
                return DAL.ItemSaleManage.GetItemTypeList(gamecode);
            return null;
        }
        /// <summary>
        /// Moves an order from AlreadyMoney to Sending. The order is read first, and a missing
        /// order, a missing OrderInfo or any other state returns false without writing. The current
        /// state is compared as an int, while the new value goes into the Hashtable as the enum
        /// value itself.
        /// </summary>
        public static bool SetOrderToSending(Guid orderguid, string username)
        {
            if (orderguid != Guid.Empty)
            {
                Entity.ItemOrder order = DAL.ItemSaleManage.GetItemOrderDetail(orderguid);
                if (order != null && order.OrderInfo != null && order.OrderInfo.State == (int)Arguments.Named.ItemOrderState.AlreadyMoney)
                {
                    Model.ItemOrderLog log = new Model.ItemOrderLog()
                    {
                        Guid = PickGold.Database.Common.NewDateCombine().Value,
                        OrderGuid = orderguid,
                        LogText = "确认订单收款成功，将订单设置成发货中!",
                        UserName = username
                    };
                    Hashtable hash = new Hashtable();
                    hash.Add(Model.ARule.ItemOrderInfo.State, Arguments.Named.ItemOrderState.Sending);
                    bool ret = DAL.ItemSaleManage.UpdataItemOrder(hash, orderguid);
                    if (ret)
                    {
                        ret = DAL.ItemSaleManage.AddItemOrderLog(log);
                    }
                    return ret;
                }
            }
            return false;
        }
        /// <summary>
        /// Moves an order from Sending to Completed, so SetOrderToSending must already have
        /// succeeded on it. Orders in any other state return false and stay untouched. As in the
        /// other status methods, the log is saved only after the state write succeeds.
        /// </summary>
        public static bool SetOrderComplete(Guid orderguid, string username)
        {
            if (orderguid != Guid.Empty)
            {
                Entity.ItemOrder order = DAL.ItemSaleManage.GetItemOrderDetail(orderguid);
                if (order != null && order.OrderInfo != null && order.OrderInfo.State == (int)Arguments.Named.ItemOrderState.Sending)
                {
                    Model.ItemOrderLog log = new Model.ItemOrderLog()
                    {
                        Guid = PickGold.Database.Common.NewDateCombine().Value,
                        OrderGuid = orderguid,
                        LogText = "该订单已完成 !",
                        UserName = username
                    };
                    Hashtable hash = new Hashtable();
                    hash.Add(Model.ARule.ItemOrderInfo.State, Arguments.Named.ItemOrderState.Completed);
                    bool ret = DAL.ItemSaleManage.UpdataItemOrder(hash, orderguid);
                    if (ret)
                        ret = DAL.ItemSaleManage.AddItemOrderLog(log);
                    return ret;
                }
            }
            return false;
        }
        /// <summary>
        /// Sets any readable order to Blankout without checking its current state, so even a
        /// completed order can be voided. The only precondition is that the order and its OrderInfo
        /// can be loaded.
        /// </summary>
        public static bool SetOrderBlankOut(Guid orderguid, string username)
        {
            if (orderguid != Guid.Empty)
            {
                Entity.ItemOrder order = DAL.ItemSaleManage.GetItemOrderDetail(orderguid);
                if (order != null && order.OrderInfo != null)
                {
                    Model.ItemOrderLog log = new Model.ItemOrderLog()
                    {
                        Guid = PickGold.Database.Common.NewDateCombine().Value,
                        OrderGuid = orderguid,
                        LogText = "该订单被设置成作废单 !",
                        UserName = username
                    };
                    Hashtable hash = new Hashtable();
                    hash.Add(Model.ARule.ItemOrderInfo.State, Arguments.Named.ItemOrderState.Blankout);
                    bool ret = DAL.ItemSaleManage.UpdataItemOrder(hash, orderguid);
                    if (ret)
                        ret = DAL.ItemSaleManage.AddItemOrderLog(log);
                    return ret;
                }
            }
            return false;
        }
    }
}
