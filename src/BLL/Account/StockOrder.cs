/*
 * Business-layer static methods for stock orders: creating and editing them, reading them singly
 * or as filtered, paged lists, moving them between statuses, claiming them for an operator, and
 * passing account stock records through to the data layer. Writes build a Hashtable that maps
 * column keys to new values and hand it to DAL.AccountManage with the order Guid. Reads turn the
 * returned DataTable rows into Model objects, with a default for each DBNull column. After a
 * successful database write, most methods fire Trigger.AccountStockOrderCall and, when
 * Common.RunAtForm is set, add an order log through SaleOrder.LogAdd. A failed write returns false
 * before either of those steps runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data;
using BLL.Event;
//////////////////////////////////////////////////
// 商品订单业务类
//////////////////////////////////////////////////
namespace BLL.Account
{
    /// <summary>
    /// The class declares no fields, and every member is static. Each call reads or writes only
    /// through DAL.AccountManage, Account, SaleOrder and Trigger, so calls share no in-memory
    /// state.
    /// </summary>
    public class StockOrder
    {
        #region StockOrder
        /// <summary>
        /// 商品订单添加业务方法
        /// </summary>
        /// <param name="orderinfo"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool Add(Entity.AccountStockOrder orderinfo, Entity.SysUser operateuser)
        {
            // Returns false without touching the database when the order, its Guid or its
            // account's Guid is missing.
            if (orderinfo == null || orderinfo.Guid == Guid.Empty || orderinfo.Account.Guid == Guid.Empty)
                return false;
            // Sets the creation time to UTC plus eight hours. For example, 12:00 UTC is stored as
            // 20:00. The log entry below uses DateTime.Now instead, which is the server's local
            // clock.
            orderinfo.CreateTime = DateTime.UtcNow.AddHours(8);
            // The order row is inserted first. If the insert fails, no account is added and no
            // event or log follows.
            bool boo1 = DAL.AccountManage.AccountStockOrderAdd(orderinfo);
            if (boo1 == false)
                return false;
            //添加商品
            bool boo2 = Account.Add(orderinfo.Account, operateuser);//添加商品
            if (boo2 == false)
                return false;
            //添加分析统计
            Trigger.AccountStockOrderCall(EventType.Add, null, orderinfo);

            #region 订单日志相关
            //添加订单日志
            if (Common.RunAtForm)
            {
                // The log is written only when Common.RunAtForm is true. It is skipped if either
                // insert failed.
                Model.AccountOrderLog log = new Model.AccountOrderLog();
                log.CreateTime = DateTime.Now;
                // A known operator marks the entry as a manual order under that operator's name. A
                // null operator marks it as a site order under the name "system".
                if (operateuser != null)
                {
                    log.CreateUsername = operateuser.Username;
                    log.LogContent = "手工订单";
                }
                else
                {
                    log.CreateUsername = "system";
                    log.LogContent = "站点订单";
                }
                // Each log entry gets its own new Guid from NewDateCombine. GuidOrder then ties
                // the entry back to the order.
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = orderinfo.Guid;
                // Records the status the order was created with.
                log.OrderStatus = orderinfo.Status;
                SaleOrder.LogAdd(log);
            }
            #endregion
            return true;
        }
        /// <summary>
        /// 商品订单修改业务方法
        /// </summary>
        /// <param name="orderinfo"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool Edit(Model.AccountStockOrderInfo orderinfo, Entity.SysUser operateuser)
        {
            // A null order or an empty Guid returns false before any update is built.
            if (orderinfo == null || orderinfo.Guid == Guid.Empty)
                return false;
            // The Hashtable collects only the columns to change. Each field has a "leave
            // unchanged" value: an empty Guid, a null or empty string, a price of zero or less, or
            // an OrderType of -1. For example, an AskingPrice of 0 leaves the stored price as it
            // is. This means the method cannot clear a text column or set a price to zero.
            Hashtable hashupdate = new Hashtable();
            if (orderinfo.AccountInfoGuid != Guid.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.AccountInfoGuid, orderinfo.AccountInfoGuid);
            if (orderinfo.Address != null && orderinfo.Address != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.Address, orderinfo.Address);
            if (orderinfo.AskingPrice > 0)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.AskingPrice, orderinfo.AskingPrice);
            if (orderinfo.FullName != null && orderinfo.FullName != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.FullName, orderinfo.FullName);
            if (orderinfo.GameServerCode != null && orderinfo.GameServerCode != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.GameServerCode, orderinfo.GameServerCode);
            if (orderinfo.GivingPrice > 0)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.GivingPrice, orderinfo.GivingPrice);
            if (orderinfo.IP != null && orderinfo.IP != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.IP, orderinfo.IP);
            if (orderinfo.OperateName != null && orderinfo.OperateName != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.OperateName, orderinfo.OperateName);
            if (orderinfo.PayMethod != null && orderinfo.PayMethod != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.PayMethod, orderinfo.PayMethod);
            if (orderinfo.PaypalEmail != null && orderinfo.PaypalEmail != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.PaypalEmail, orderinfo.PaypalEmail);
            if (orderinfo.Phone != null && orderinfo.Phone != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.Phone, orderinfo.Phone);
            if (orderinfo.Remark != null && orderinfo.Remark != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.Remark, orderinfo.Remark);
            // Status has no "leave unchanged" value and is always written. A caller that leaves
            // Status at its default writes that default over the stored status.
            hashupdate.Add(Model.ARule.AccountStockOrderInfo.Status, orderinfo.Status);
            if (orderinfo.StockTotalValue > 0)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.StockTotalValue, orderinfo.StockTotalValue);
            if (orderinfo.WebSiteMark != null && orderinfo.WebSiteMark != string.Empty)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.WebSiteMark, orderinfo.WebSiteMark);
            // -1 is the only value that skips OrderType. A value of 0 is written.
            if (orderinfo.OrderType != -1)
                hashupdate.Add(Model.ARule.AccountStockOrderInfo.OrderType, orderinfo.OrderType);
            // The update is keyed on orderinfo.Guid. Nothing is written if the Hashtable held only
            // Status and the DAL rejects the update.
            bool boo = DAL.AccountManage.AccountStockOrderUpdate(hashupdate, orderinfo.Guid);
            if (boo == false)
                return false;
            #region 订单日志相关
            // The log is added only after a successful update and only when Common.RunAtForm is
            // set.
            if (Common.RunAtForm)
            {
                Model.AccountOrderLog log = new Model.AccountOrderLog();
                log.CreateTime = DateTime.Now;
                if (operateuser != null)
                {
                    log.CreateUsername = operateuser.Username;
                }
                else
                {
                    // Unlike Add, a null operator leaves the user name empty here rather than
                    // "system".
                    log.CreateUsername = string.Empty;
                }
                log.LogContent = "修改订单基本信息";
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = orderinfo.Guid;
                // Logs the status taken from the caller's object. That is the value just written
                // at Status.
                log.OrderStatus = orderinfo.Status;
                SaleOrder.LogAdd(log);
            }
            #endregion
            return true;
        }
        #endregion

        #region Account
        /// <summary>
        /// 根据订单Guid 获取订单实体
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static Entity.AccountStockOrder OrderInfoSelect(Guid guid)
        {
            // An empty Guid returns null without querying.
            if (guid == Guid.Empty)
                return null;
            // Returns null when no order row exists for the Guid. In that case no account or log
            // lookup is made.
            Model.AccountStockOrderInfo modeldetail = DAL.AccountManage.AccountStockOrderSelect(guid);
            if (modeldetail == null)
                return null;
            // The account is looked up by the order's AccountInfoGuid. Whatever
            // Account.AccountSelect returns for that Guid is passed on as is.
            Entity.Account account = Account.AccountSelect(modeldetail.AccountInfoGuid);
            //订单日志信息获取
            IList<Model.AccountOrderLog> loglist = SaleOrder.LogListGet(modeldetail.Guid);
            // Combines the stored order row, its account and its logs into one entity.
            return new Entity.AccountStockOrder(modeldetail, account, loglist);
        }

        /// <summary>
        /// 获取订单列表
        /// </summary>
        /// <param name="query">查询条件实体</param>
        /// <param name="recordcount">输出订单条数</param>
        /// <param name="operateuser">操作用户</param>
        /// <returns></returns>
        public static IList<Model.AccountStockOrderInfo> OrderInfoListSelect(Arguments.AccountStockOrderQuery query, out int recordcount, Entity.SysUser operateuser)
        {
            // A filter key is added only when its query value is set. A query with nothing set
            // sends an empty Hashtable, so the DAL applies no filters.
            Hashtable hashselect = new Hashtable();
            if (query.AccountInfoGuid != Guid.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.AccountInfoGuid, query.AccountInfoGuid);
            if (query.Code != null && query.Code != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.Code, query.Code);
            // The date range is applied only when both ends are set. For example, a start with no
            // end adds neither key, so no date filter is used.
            if (query.CreatetimeStart != DateTime.MinValue && query.CreatetimeEnd != DateTime.MinValue)
            {
                hashselect.Add(Model.ARule.AccountStockOrderInfo.CreateTimeStart, query.CreatetimeStart);
                hashselect.Add(Model.ARule.AccountStockOrderInfo.CreateTimeEnd, query.CreatetimeEnd);
            }
            // The query's Email value filters under the PaypalEmail key.
            if (query.Email != null && query.Email != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.PaypalEmail, query.Email);
            if (query.FullName != null && query.FullName != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.FullName, query.FullName);
            // GameCode and GameServerCode go under the same key. When both are supplied,
            // GameServerCode is used.
            if (query.GameCode != null && query.GameCode != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.GameServerCode, query.GameCode);
            if (query.GameServerCode != null && query.GameServerCode != string.Empty)
                hashselect[Model.ARule.AccountStockOrderInfo.GameServerCode] = query.GameServerCode;
            // A status filter is added only when query.Status has at least one element. The whole
            // value is passed to the DAL as is.
            if (query.Status != null && query.Status.Length > 0)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.Status, query.Status);
            if (query.WebSitemark != null && query.WebSitemark != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.WebSiteMark, query.WebSitemark);
            // An OrderType of -1 means no type filter. A value of 0 does filter on type 0.
            if (query.OrderType != -1)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.OrderType, query.OrderType);
            // PageSize and PageIndex go straight to the DAL. recordcount is filled by the DAL
            // call, so it is set even when the method then returns null.
            DataSet ds = DAL.AccountManage.AccountStockOrderListSelect(hashselect, out recordcount, query.PageSize, query.PageIndex);
            // Returns null when the DAL gives no DataSet or no tables. A table with zero rows
            // gives an empty list instead.
            if (ds == null || ds.Tables.Count <= 0)
                return null;
            DataTable dt = ds.Tables[0];
            IList<Model.AccountStockOrderInfo> list = new List<Model.AccountStockOrderInfo>();
            // Each row becomes one model object, in table order. A DBNull column becomes
            // Guid.Empty, string.Empty, DateTime.MinValue or 0. The unboxing casts expect Guid,
            // DateTime, int and decimal columns; any other stored type throws
            // InvalidCastException.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.AccountStockOrderInfo temp = new Model.AccountStockOrderInfo();
                temp.AccountInfoGuid = dt.Rows[i]["AccountInfoGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["AccountInfoGuid"] : Guid.Empty;
                temp.Address = dt.Rows[i]["Address"] != DBNull.Value ? dt.Rows[i]["Address"].ToString() : string.Empty;
                temp.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : string.Empty;
                temp.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                temp.FromUrl = dt.Rows[i]["FromUrl"] != DBNull.Value ? dt.Rows[i]["FromUrl"].ToString() : string.Empty;
                temp.FullName = dt.Rows[i]["FullName"] != DBNull.Value ? dt.Rows[i]["FullName"].ToString() : string.Empty;
                temp.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                temp.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                temp.IP = dt.Rows[i]["IP"] != DBNull.Value ? dt.Rows[i]["IP"].ToString() : string.Empty;
                temp.OperateName = dt.Rows[i]["OperateName"] != DBNull.Value ? dt.Rows[i]["OperateName"].ToString() : string.Empty;
                temp.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : string.Empty;
                // The row's Email column fills the PaypalEmail property.
                temp.PaypalEmail = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : string.Empty;
                temp.Phone = dt.Rows[i]["Phone"] != DBNull.Value ? dt.Rows[i]["Phone"].ToString() : string.Empty;
                temp.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                temp.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                temp.StockTotalValue = dt.Rows[i]["StockTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["StockTotalValue"] : 0;
                temp.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                temp.AskingPrice = dt.Rows[i]["AskingPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["AskingPrice"] : 0;
                temp.GivingPrice = dt.Rows[i]["GivingPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["GivingPrice"] : 0;
                // A DBNull OrderType maps to 0, not -1. Passing such an item to Edit therefore
                // writes OrderType 0 instead of skipping it.
                temp.OrderType = dt.Rows[i]["OrderType"] != DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                list.Add(temp);
            }
            return list;
        }

        /// <summary>
        /// 获取商品订单列表
        /// </summary>
        public static IList<Model.AccountStockOrderInfo> StockOrderInfoListSelect(
            Arguments.AccountStockOrderQuery query, 
            Entity.SysUser operateuser, 
            out int recordcount,
            out int count)
        {
            // Both out values are set first, because C# requires out parameters to be assigned
            // even on the early null return below.
            recordcount = 0;
            count = 0;
            // A null query returns null, with both counts left at 0.
            if (query == null)
                return null;
            // The filter rules match OrderInfoListSelect: only set values are added, the date
            // range needs both ends, and an OrderType of -1 is skipped.
            Hashtable hashselect = new Hashtable();
            if (query.AccountInfoGuid != Guid.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.AccountInfoGuid, query.AccountInfoGuid);
            if (query.Code != null && query.Code != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.Code, query.Code);
            if (query.CreatetimeStart != DateTime.MinValue && query.CreatetimeEnd != DateTime.MinValue)
            {
                hashselect.Add(Model.ARule.AccountStockOrderInfo.CreateTimeStart, query.CreatetimeStart);
                hashselect.Add(Model.ARule.AccountStockOrderInfo.CreateTimeEnd, query.CreatetimeEnd);
            }
            if (query.Email != null && query.Email != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.PaypalEmail, query.Email);
            if (query.FullName != null && query.FullName != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.FullName, query.FullName);
            // As in OrderInfoListSelect, when both GameCode and GameServerCode are given,
            // GameServerCode is used.
            if (query.GameCode != null && query.GameCode != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.GameServerCode, query.GameCode);
            if (query.GameServerCode != null && query.GameServerCode != string.Empty)
                hashselect[Model.ARule.AccountStockOrderInfo.GameServerCode] = query.GameServerCode;
            if (query.Status != null && query.Status.Length > 0)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.Status, query.Status);
            if (query.WebSitemark != null && query.WebSitemark != string.Empty)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.WebSiteMark, query.WebSitemark);
            if (query.OrderType != -1)
                hashselect.Add(Model.ARule.AccountStockOrderInfo.OrderType, query.OrderType);
            // This DAL call returns a second out value, count, alongside recordcount. Both are
            // passed to the caller unchanged.
            DataSet ds = DAL.AccountManage.SelectAccountStockOrderInfoList(hashselect, 
                out recordcount, out count, query.PageSize, query.PageIndex);
            // As in OrderInfoListSelect, a missing DataSet or table gives null, while an empty
            // table gives an empty list.
            if (ds == null || ds.Tables.Count <= 0)
                return null;
            var dt = ds.Tables[0];
            IList<Model.AccountStockOrderInfo> list = new List<Model.AccountStockOrderInfo>();
            // The row mapping is the same as in OrderInfoListSelect, including Email filling
            // PaypalEmail and DBNull OrderType becoming 0.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.AccountStockOrderInfo temp = new Model.AccountStockOrderInfo();
                temp.AccountInfoGuid = dt.Rows[i]["AccountInfoGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["AccountInfoGuid"] : Guid.Empty;
                temp.Address = dt.Rows[i]["Address"] != DBNull.Value ? dt.Rows[i]["Address"].ToString() : string.Empty;
                temp.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : string.Empty;
                temp.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                temp.FromUrl = dt.Rows[i]["FromUrl"] != DBNull.Value ? dt.Rows[i]["FromUrl"].ToString() : string.Empty;
                temp.FullName = dt.Rows[i]["FullName"] != DBNull.Value ? dt.Rows[i]["FullName"].ToString() : string.Empty;
                temp.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                temp.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                temp.IP = dt.Rows[i]["IP"] != DBNull.Value ? dt.Rows[i]["IP"].ToString() : string.Empty;
                temp.OperateName = dt.Rows[i]["OperateName"] != DBNull.Value ? dt.Rows[i]["OperateName"].ToString() : string.Empty;
                temp.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : string.Empty;
                temp.PaypalEmail = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : string.Empty;
                temp.Phone = dt.Rows[i]["Phone"] != DBNull.Value ? dt.Rows[i]["Phone"].ToString() : string.Empty;
                temp.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                temp.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                temp.StockTotalValue = dt.Rows[i]["StockTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["StockTotalValue"] : 0;
                temp.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                temp.AskingPrice = dt.Rows[i]["AskingPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["AskingPrice"] : 0;
                temp.GivingPrice = dt.Rows[i]["GivingPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["GivingPrice"] : 0;
                temp.OrderType = dt.Rows[i]["OrderType"] != DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                list.Add(temp);
            }
            return list;
        }
        #endregion

        #region Operate
        /// <summary>
        /// 获取出售商品新订单信息
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static IList<Model.AccountStockOrderInfo> GetNewList(Entity.SysUser user)
        {
            // The list is created up front, so a missing DataSet returns an empty list rather than
            // null. The other list methods in this class return null in that case.
            IList<Model.AccountStockOrderInfo> list = new List<Model.AccountStockOrderInfo>();
            Hashtable hashselect = new Hashtable();
            // Always filters on the notlock status. Only orders with that status are candidates.
            hashselect.Add(Model.ARule.AccountStockOrderInfo.Status, (int)Arguments.Named.AccountStockOrderStatus.notlock);
            // The user's game and server list is added under the
            // AccountSaleOrderInfo.GameServerList key, and only when the list has entries.
            if (user.GameAndServerList != null && user.GameAndServerList.Count > 0)
                hashselect.Add(Model.ARule.AccountSaleOrderInfo.GameServerList, user.GameAndServerList);
            int recordcount = 0;
            // This DAL overload takes no page size or index. recordcount is read here but not
            // returned.
            DataSet ds = DAL.AccountManage.AccountStockOrderListSelect(hashselect, out recordcount);
            if (ds == null || ds.Tables.Count <= 0)
                return list;
            var dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.AccountStockOrderInfo temp = new Model.AccountStockOrderInfo();
                temp.AccountInfoGuid = dt.Rows[i]["AccountInfoGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["AccountInfoGuid"] : Guid.Empty;
                temp.Address = dt.Rows[i]["Address"] != DBNull.Value ? dt.Rows[i]["Address"].ToString() : string.Empty;
                temp.Code = dt.Rows[i]["Code"] != DBNull.Value ? dt.Rows[i]["Code"].ToString() : string.Empty;
                temp.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                temp.FromUrl = dt.Rows[i]["FromUrl"] != DBNull.Value ? dt.Rows[i]["FromUrl"].ToString() : string.Empty;
                temp.FullName = dt.Rows[i]["FullName"] != DBNull.Value ? dt.Rows[i]["FullName"].ToString() : string.Empty;
                temp.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                temp.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                temp.IP = dt.Rows[i]["IP"] != DBNull.Value ? dt.Rows[i]["IP"].ToString() : string.Empty;
                temp.OperateName = dt.Rows[i]["OperateName"] != DBNull.Value ? dt.Rows[i]["OperateName"].ToString() : string.Empty;
                temp.PayMethod = dt.Rows[i]["PayMethod"] != DBNull.Value ? dt.Rows[i]["PayMethod"].ToString() : string.Empty;
                temp.PaypalEmail = dt.Rows[i]["Email"] != DBNull.Value ? dt.Rows[i]["Email"].ToString() : string.Empty;
                temp.Phone = dt.Rows[i]["Phone"] != DBNull.Value ? dt.Rows[i]["Phone"].ToString() : string.Empty;
                temp.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                temp.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                temp.StockTotalValue = dt.Rows[i]["StockTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["StockTotalValue"] : 0;
                temp.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                temp.AskingPrice = dt.Rows[i]["AskingPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["AskingPrice"] : 0;
                temp.GivingPrice = dt.Rows[i]["GivingPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["GivingPrice"] : 0;
                temp.OrderType = dt.Rows[i]["OrderType"] != DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                // Rows are filtered a second time in memory. A row is kept only if its lowercased
                // WebSiteMark is in WebSiteMarkList and its lowercased GameServerCode is in
                // GameAndServerList. For example, a row marked "Site1" is looked up as "site1".
                // When GameAndServerList is empty, no DAL filter is added, but no row can pass
                // this check.
                if (user.WebSiteMarkList.Contains(temp.WebSiteMark.ToLower()) &&
                    user.GameAndServerList.Contains(temp.GameServerCode.ToLower()))
                {
                    list.Add(temp);
                }
            }
            // The table and DataSet are disposed after mapping. The list holds only copied strings
            // and values, so it stays usable.
            dt.Dispose();
            ds.Dispose();
            return list;
        }

        /// <summary>
        /// 订单问题处理
        /// </summary>
        /// <param name="args"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool OrderProblem(Arguments.AccountOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // An empty order Guid returns false before any lookup.
            if (args.OrderGuid == Guid.Empty)
                return false;
            // The order is reloaded from the database. The status check below uses the stored
            // status, not a value supplied by the caller.
            Model.AccountStockOrderInfo modelorder = DAL.AccountManage.AccountStockOrderSelect(args.OrderGuid);
            // Orders that are invalid, completed or already marked as a problem are refused. Any
            // other status, such as instock or cheat, can be moved to problem.
            if (modelorder == null || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.invalid
                                  || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.completed
                                  || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.problem)
                return false;
            Hashtable hash = new Hashtable();
            // Only the Status column is written. The linked account is left unchanged.
            hash.Add(Model.ARule.AccountStockOrderInfo.Status, (int)Arguments.Named.AccountStockOrderStatus.problem);
            bool boo = DAL.AccountManage.AccountStockOrderUpdate(hash, modelorder.Guid);
            if (boo == false)
                return false;
            // The Remove event is fired with the order as loaded, so its Status still holds the
            // value from before this change.
            Trigger.AccountStockOrderCall(EventType.Remove, null, modelorder);
            #region 订单日志相关
            if (Common.RunAtForm)
            {
                Model.AccountOrderLog log = new Model.AccountOrderLog();
                log.CreateTime = DateTime.Now;
                if (operateuser != null)
                {
                    log.CreateUsername = operateuser.Username;
                }
                else
                {
                    log.CreateUsername = string.Empty;
                }
                // A non-empty remark from args.Log is added in brackets after the fixed log text.
                if (args.Log != null && args.Log != string.Empty)
                    log.LogContent = "设置问题。备注[" + args.Log + "]";
                else
                    log.LogContent = "设置问题。";
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = modelorder.Guid;
                // modelorder was not updated after the write, so the log records the status the
                // order had before it was set to problem.
                log.OrderStatus = modelorder.Status;
                SaleOrder.LogAdd(log);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 设置订单为无效订单
        /// </summary>
        /// <param name="args"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool OrderInvalid(Arguments.AccountOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // An empty order Guid returns false before any lookup.
            if (args.OrderGuid == Guid.Empty)
                return false;
            Model.AccountStockOrderInfo modelorder = DAL.AccountManage.AccountStockOrderSelect(args.OrderGuid);
            // Only invalid and completed orders are refused. A problem or cheat order can still be
            // set to invalid.
            if (modelorder == null || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.invalid
                                  || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.completed)
                return false;
            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.AccountStockOrderInfo.Status, (int)Arguments.Named.AccountStockOrderStatus.invalid);
            bool boo = DAL.AccountManage.AccountStockOrderUpdate(hash, modelorder.Guid);
            if (boo == false)
                return false;
            // The event fires only after the status update succeeds, again with the order as it
            // was loaded.
            Trigger.AccountStockOrderCall(EventType.Remove, null, modelorder);
            // When the order is linked to an account, the account's SoldStatus is reset to unsale
            // and SaleOrder.ClearValue is called for it. The method's return value does not depend
            // on the result of AccountUpdate.
            if (modelorder.AccountInfoGuid != Guid.Empty)
            {
                Hashtable hashlocal = new Hashtable();
                hashlocal.Add(Model.ARule.AccountInfo.SoldStatus, (int)Arguments.Named.AccountSaleStockType.unsale);
                DAL.AccountManage.AccountUpdate(hashlocal, modelorder.AccountInfoGuid);
                SaleOrder.ClearValue(modelorder.AccountInfoGuid);
            }
            #region 订单日志相关
            // The log text marks the order as voided, with the optional remark in brackets. The
            // logged status is the one from before the change.
            if (Common.RunAtForm)
            {
                Model.AccountOrderLog log = new Model.AccountOrderLog();
                log.CreateTime = DateTime.Now;
                if (operateuser != null)
                {
                    log.CreateUsername = operateuser.Username;
                }
                else
                {
                    log.CreateUsername = string.Empty;
                }
                if (args.Log != null && args.Log != string.Empty)
                    log.LogContent = "设置作废。备注[" + args.Log + "]";
                else
                    log.LogContent = "设置作废。";
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = modelorder.Guid;
                log.OrderStatus = modelorder.Status;
                SaleOrder.LogAdd(log);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 订单入库处理
        /// </summary>
        /// <param name="args"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool OrderReceiving(Arguments.AccountOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // args.OtherData must be a List<decimal>. The type test guards the cast below. The
            // list also needs at least two elements, because indexes 0 and 1 are both read; a
            // shorter list throws ArgumentOutOfRangeException.
            if (args.OrderGuid == Guid.Empty || args.OtherData == null || !(args.OtherData is List<decimal>))
                return false;
            Model.AccountStockOrderInfo modelorder = DAL.AccountManage.AccountStockOrderSelect(args.OrderGuid);
            // Invalid, completed and instock orders are refused, so an order is received into
            // stock at most once until its status changes again.
            if (modelorder == null || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.invalid
                                  || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.completed
                                  || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.instock)
                return false;
            // Receiving needs a linked account, because that account is updated below.
            if (modelorder.AccountInfoGuid == Guid.Empty)
                return false;
            List<decimal> lisvalue = (List<decimal>)args.OtherData;
            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.AccountStockOrderInfo.Status, (int)Arguments.Named.AccountStockOrderStatus.instock);
            // lisvalue[0] becomes the order's GivingPrice and also the account's AskingPrice,
            // while lisvalue[1] becomes the account's GivingPrice. For example, [100, 80] gives
            // the order a GivingPrice of 100, and the account an AskingPrice of 100 and a
            // GivingPrice of 80.
            hash.Add(Model.ARule.AccountStockOrderInfo.GivingPrice, lisvalue[0]);
            bool boo = DAL.AccountManage.AccountStockOrderUpdate(hash, modelorder.Guid);
            if (boo == false)
                return false;
            // The event fires once the order is instock, before the account is checked.
            Trigger.AccountStockOrderCall(EventType.Remove, null, modelorder);
            // The account is loaded only to confirm it exists. If it is missing, the method
            // returns false while the order stays instock.
            Model.AccountInfo account = DAL.AccountManage.AccountSelect(modelorder.AccountInfoGuid, false, false);
            if (account == null)
                return false;
            // One timestamp is shared by the account's ModifyTime and the log's CreateTime, so the
            // two match exactly.
            DateTime time = DateTime.Now;
            if (modelorder.AccountInfoGuid != Guid.Empty)
            {
                Hashtable hashlocal = new Hashtable();
                hashlocal.Add(Model.ARule.AccountInfo.SoldStatus, (int)Arguments.Named.AccountSaleStockType.have);
                hashlocal.Add(Model.ARule.AccountInfo.AskingPrice, lisvalue[0]);
                hashlocal.Add(Model.ARule.AccountInfo.GivingPrice, lisvalue[1]);
                hashlocal.Add(Model.ARule.AccountInfo.ModifyTime, time);
                // The account is assigned the website Guid supplied in args.
                hashlocal.Add(Model.ARule.AccountInfo.WebSiteGuid, args.WebSiteGuid);
                // If the account update fails, the method returns false with the order already
                // instock and no log written.
                if (!DAL.AccountManage.AccountUpdate(hashlocal, modelorder.AccountInfoGuid))
                    return false;
            }
            #region 订单日志相关
            if (Common.RunAtForm)
            {
                Model.AccountOrderLog log = new Model.AccountOrderLog();
                log.CreateTime = time;
                if (operateuser != null)
                {
                    log.CreateUsername = operateuser.Username;
                }
                else
                {
                    log.CreateUsername = string.Empty;
                }
                // The log text records the account being received into stock, with the optional
                // remark in brackets.
                if (args.Log != null && args.Log != string.Empty)
                    log.LogContent = "设置帐号入库。备注[" + args.Log + "]";
                else
                    log.LogContent = "设置帐号入库。";
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = modelorder.Guid;
                log.OrderStatus = modelorder.Status;
                SaleOrder.LogAdd(log);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 设置订单欺诈订单
        /// </summary>
        /// <param name="args"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool OrderCheat(Arguments.AccountOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // An empty order Guid returns false before any lookup.
            if (args.OrderGuid == Guid.Empty)
                return false;
            Model.AccountStockOrderInfo modelorder = DAL.AccountManage.AccountStockOrderSelect(args.OrderGuid);
            // Invalid, completed and cheat orders are refused. Problem and instock orders can be
            // marked as cheat.
            if (modelorder == null || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.invalid
                                  || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.completed
                                  || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.cheat)
                return false;
            // Orders without a linked account are refused before any write.
            if (modelorder.AccountInfoGuid == Guid.Empty)
                return false;
            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.AccountStockOrderInfo.Status, (int)Arguments.Named.AccountStockOrderStatus.cheat);
            bool boo = DAL.AccountManage.AccountStockOrderUpdate(hash, modelorder.Guid);
            if (boo == false)
                return false;
            // Fired with the order as loaded, after its status is set to cheat.
            Trigger.AccountStockOrderCall(EventType.Remove, null, modelorder);
            // The linked account is reset to unsale. Unlike OrderInvalid, SaleOrder.ClearValue is
            // not called here, and the update's result does not change the return value.
            if (modelorder.AccountInfoGuid != Guid.Empty)
            {
                Hashtable hashlocal = new Hashtable();
                hashlocal.Add(Model.ARule.AccountInfo.SoldStatus, (int)Arguments.Named.AccountSaleStockType.unsale);
                DAL.AccountManage.AccountUpdate(hashlocal, modelorder.AccountInfoGuid);
            }
            #region 订单日志相关
            //添加订单日志
            if (Common.RunAtForm)
            {
                Model.AccountOrderLog log = new Model.AccountOrderLog();
                log.CreateTime = DateTime.Now;
                if (operateuser != null)
                {
                    log.CreateUsername = operateuser.Username;
                }
                else
                {
                    log.CreateUsername = string.Empty;
                }
                // The log text records the order as fraud, with the optional remark in brackets.
                if (args.Log != null && args.Log != string.Empty)
                    log.LogContent = "设置欺诈。备注[" + args.Log + "]";
                else
                    log.LogContent = "设置欺诈。";
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = modelorder.Guid;
                log.OrderStatus = modelorder.Status;
                SaleOrder.LogAdd(log);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 订单确认付款
        /// </summary>
        /// <param name="args"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool OrderPay(Arguments.AccountOrderHandleArgs args, Entity.SysUser operateuser)
        {
            // An empty order Guid returns false before any lookup.
            if (args.OrderGuid == Guid.Empty)
                return false;
            Model.AccountStockOrderInfo modelorder = DAL.AccountManage.AccountStockOrderSelect(args.OrderGuid);
            // Invalid, completed and cheat orders are refused. Notlock, problem and instock orders
            // pass this check.
            if ((modelorder == null || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.invalid
                                  || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.completed
                                  || modelorder.Status == (int)Arguments.Named.AccountStockOrderStatus.cheat))
                return false;
            // Payment also needs a linked account and a GivingPrice above zero. An order whose
            // GivingPrice was never set, for example by OrderReceiving, cannot be completed.
            if (modelorder.AccountInfoGuid == Guid.Empty || modelorder.GivingPrice <= 0)
                return false;
            Hashtable hash = new Hashtable();
            // Only the order's status changes to completed. The linked account is not updated
            // here.
            hash.Add(Model.ARule.AccountStockOrderInfo.Status, (int)Arguments.Named.AccountStockOrderStatus.completed);
            bool boo = DAL.AccountManage.AccountStockOrderUpdate(hash, modelorder.Guid);
            if (boo == false)
                return false;
            Trigger.AccountStockOrderCall(EventType.Remove, null, modelorder);
            #region 订单日志相关
            //添加订单日志
            if (Common.RunAtForm)
            {
                Model.AccountOrderLog log = new Model.AccountOrderLog();
                log.CreateTime = DateTime.Now;
                if (operateuser != null)
                {
                    log.CreateUsername = operateuser.Username;
                }
                else
                {
                    log.CreateUsername = string.Empty;
                }
                // The log text records the payment, with the optional remark in brackets. The
                // logged status is the one from before completion.
                if (args.Log != null && args.Log != string.Empty)
                    log.LogContent = "设置付款。备注[" + args.Log + "]";
                else
                    log.LogContent = "设置付款。";
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = modelorder.Guid;
                log.OrderStatus = modelorder.Status;
                SaleOrder.LogAdd(log);
            }
            #endregion
            return true;

        }

        /// <summary>
        /// 签收订单
        /// </summary>
        /// <param name="orderguid">订单guid</param>
        /// <param name="operater">签收人</param>
        /// <param name="enforce">是否强制签收</param>
        /// <returns></returns>
        public static bool Lock(Guid orderguid, Entity.SysUser operater, bool enforce)
        {
            // A null operator returns false, since the operator's user name is what gets stored.
            if (operater == null)
                return false;
            // The order only has to exist. Its status is not checked, and any OperateName already
            // set is overwritten, whether or not enforce is true.
            Model.AccountStockOrderInfo modelorder = DAL.AccountManage.AccountStockOrderSelect(orderguid);
            if (modelorder == null)
                return false;
            Hashtable hash = new Hashtable();
            hash.Add(Model.ARule.AccountStockOrderInfo.OperateName, operater.Username);
            // Only OperateName is written. On failure the method returns false and neither the
            // event nor the log runs.
            if (DAL.AccountManage.AccountStockOrderUpdate(hash, orderguid))
            {
                // The loaded copy is given the new name so that the Edit event carries it.
                modelorder.OperateName = operater.Username;
                Trigger.AccountStockOrderCall(EventType.Edit, null, modelorder);
                if (operater != null)
                {
                    // This log is written whether or not Common.RunAtForm is set.
                    Model.AccountOrderLog log = new Model.AccountOrderLog();
                    log.CreateTime = DateTime.Now;
                    log.CreateUsername = operater.Username;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = modelorder.Guid;
                    log.OrderStatus = modelorder.Status;
                    // enforce only chooses the log text. Casting Status to the enum and
                    // concatenating it prints the member name, or the bare number for a value with
                    // no matching member.
                    if (enforce)
                        log.LogContent = "强制签收订单。[订单状态：" + (Arguments.Named.AccountStockOrderStatus)modelorder.Status + "]";
                    else
                        log.LogContent = "签收订单。[订单状态：" + (Arguments.Named.AccountStockOrderStatus)modelorder.Status + "]";
                    SaleOrder.LogAdd(log);
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 解除订单签收状态
        /// </summary>
        /// <param name="orderguid">订单guid</param>
        /// <param name="operater">解除签收用户</param>
        /// <returns></returns>
        public static bool UnLock(Guid orderguid, Entity.SysUser operater)
        {
            // A null operator returns false. The operator is not compared with the name currently
            // stored on the order.
            if (operater == null)
                return false;
            // The order only has to exist. Its status is not checked.
            Model.AccountStockOrderInfo modelorder = DAL.AccountManage.AccountStockOrderSelect(orderguid);
            if (modelorder == null)
                return false;
            Hashtable hash = new Hashtable();
            // Clears the claim by writing an empty string to OperateName. No log entry is written
            // for unlocking.
            hash.Add(Model.ARule.AccountStockOrderInfo.OperateName, "");
            if (DAL.AccountManage.AccountStockOrderUpdate(hash, orderguid))
            {
                // The loaded copy is cleared the same way before the Edit event is fired with it.
                modelorder.OperateName = "";
                Trigger.AccountStockOrderCall(EventType.Edit, null, modelorder);
                return true;
            }
            else
                return false;
        }
        #endregion

        #region AccountStock
        /// <summary>
        /// 添加商品帐户入库实入
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool AccountStockAdd(Model.AccountStockInfo info)
        {
            // Null info or an empty Guid returns false. Otherwise the DAL result is returned as
            // is.
            if (info == null || info.Guid == Guid.Empty)
                return false;
            return DAL.AccountManage.AccountStockAdd(info);
        }

        /// <summary>
        /// 修改商品帐户实人信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool AccountStockEdit(Model.AccountStockInfo info)
        {
            // Null info or an empty Guid returns false. Otherwise the DAL result is returned as
            // is.
            if (info == null || info.Guid == Guid.Empty)
                return false;
            return DAL.AccountManage.AccountStockEdit(info);
        }

        /// <summary>
        /// 删除商品帐户实人信息通过商品帐户编号
        /// </summary>
        /// <param name="accountguid"></param>
        /// <returns></returns>
        public static bool AccountStockDelete(Guid accountguid)
        {
            // An empty account Guid returns false without calling the DAL.
            if (accountguid == Guid.Empty)
                return false;
            return DAL.AccountManage.AccountStockDelete(accountguid);
        }

        /// <summary>
        /// 批量添加商品帐户资料
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<Guid> AccountStockListAdd(IList<Model.AccountStockInfo> list)
        {
            // A null or empty list returns null rather than an empty list of Guids.
            if (list == null || list.Count == 0)
                return null;
            return DAL.AccountManage.AccountStockAddList(list);
        }

        /// <summary>
        /// 根据Guid获取商品帐户资料
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static Model.AccountStockInfo AccountStockGet(Guid guid)
        {
            // An empty Guid returns null without querying.
            if (guid == Guid.Empty)
                return null;
            return DAL.AccountManage.GetAccountStockInfo(guid);
        }

        /// <summary>
        /// 商品帐户资料查询
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static IList<Model.AccountStockInfo> AccountStockSearch(Arguments.AccountStockQuery query)
        {
            // Filters are typed keys in a Dictionary, and only non-empty query strings are added.
            // An empty query sends an empty dictionary.
            Dictionary<Model.AccountStockInfo.Value, object> dic = new Dictionary<Model.AccountStockInfo.Value, object>();
            if (!String.IsNullOrEmpty(query.AccountId))
                dic.Add(Model.AccountStockInfo.Value.AccountId, query.AccountId);
            if (!String.IsNullOrEmpty(query.AccountName))
                dic.Add(Model.AccountStockInfo.Value.AccountName, query.AccountName);
            if (!String.IsNullOrEmpty(query.PaypalEmail))
                dic.Add(Model.AccountStockInfo.Value.PaypalEmail, query.PaypalEmail);
            if (!String.IsNullOrEmpty(query.PlayerName))
                dic.Add(Model.AccountStockInfo.Value.PlayerName, query.PlayerName);
            if (!String.IsNullOrEmpty(query.PlayerPhone))
                dic.Add(Model.AccountStockInfo.Value.PlayerPhone, query.PlayerPhone);
            if (!String.IsNullOrEmpty(query.RoleName))
                dic.Add(Model.AccountStockInfo.Value.RoleName, query.RoleName);
            DataTable dt = DAL.AccountManage.AccountStockSearch(dic);
            // Returns null both when the DAL gives no table and when the table has no rows.
            if (dt == null || dt.Rows.Count == 0)
                return null;
            IList<Model.AccountStockInfo> list = new List<Model.AccountStockInfo>();
            // Rows map to AccountStockInfo in table order, with DBNull columns becoming
            // Guid.Empty, string.Empty, DateTime.MinValue or 0.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.AccountStockInfo temp = new Model.AccountStockInfo();
                temp.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                temp.AccountId = dt.Rows[i]["AccountId"] != DBNull.Value ? dt.Rows[i]["AccountId"].ToString() : string.Empty;
                temp.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : string.Empty;
                temp.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                temp.PaypalEmail = dt.Rows[i]["PaypalEmail"] != DBNull.Value ? dt.Rows[i]["PaypalEmail"].ToString() : string.Empty;
                // PayTime is kept as text. The column value is converted with ToString, so its
                // format comes from that conversion.
                temp.PayTime = dt.Rows[i]["PayTime"] != DBNull.Value ?  dt.Rows[i]["PayTime"].ToString() : string.Empty;
                temp.PlayerName = dt.Rows[i]["PlayerName"] != DBNull.Value ? dt.Rows[i]["PlayerName"].ToString() : string.Empty;
                temp.PlayerPhone = dt.Rows[i]["PlayerPhone"] != DBNull.Value ? dt.Rows[i]["PlayerPhone"].ToString() : string.Empty;
                temp.RoleName = dt.Rows[i]["RoleName"] != DBNull.Value ? dt.Rows[i]["RoleName"].ToString() : string.Empty;
                // A non-null StockPrice must be stored as decimal, or the unboxing throws
                // InvalidCastException.
                temp.StockPrice = dt.Rows[i]["StockPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["StockPrice"] :0;
                list.Add(temp);
            }
            return list;
        }

        #endregion
    }
}
