/*
 * Static operations for sale orders: creating and editing orders, moving them between statuses
 * (payment, completion, refund, void, fraud, problem), locking them to an operator, and reading
 * orders, payment records, logs and tracking data. Each write sends a Hashtable of Model.ARule
 * column keys to DAL.AccountManage. The order row is usually updated first and the linked account
 * row second, and a method returns false at the first failed call without undoing the writes
 * before it. Successful changes raise Trigger.AccountSaleOrderCall events, some only when
 * Common.RunAtForm is true, and record an AccountOrderLog through LogAdd. The readers copy
 * DataTable rows into model objects one field at a time, turning DBNull into an empty string,
 * zero, Guid.Empty or DateTime.MinValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PickGold.Database;
using Model;
using Arguments;
using Entity;
using BLL.Event;
using BLL.Log;


namespace BLL.Account
{
    /// <summary>
    /// 销售单管理
    /// </summary>
    public class SaleOrder
    {
        /// <summary>
        /// 添加销售单
        /// </summary>
        /// <param name="orderinfo">销售单</param>
        /// <param name="operateuser">操作用户，后台添加销售单要写，前台不写</param>
        /// <returns></returns>
        public static bool Add(AccountSaleOrder orderinfo, SysUser operateuser)
        {
            // Both the order's own Guid and its AccountInfoGuid must be set; a null order or
            // either empty Guid returns false before anything is written, so nothing reaches the
            // database.
            if (orderinfo == null || orderinfo.Guid == Guid.Empty || orderinfo.AccountInfoGuid == Guid.Empty)
                return false;
            //设置创建时间
            orderinfo.CreateTime = DateTime.UtcNow.AddHours(8);

            // The insert comes before any event or log, so an order that failed to store never
            // raises Add and never gets a log row.
            bool result = DAL.AccountManage.AccountSaleOrderAdd(orderinfo);
            if (!result)
                return false;

            // Without Common.RunAtForm, Add returns true after the insert alone, with no event and
            // no log entry.
            if (Common.RunAtForm)
            {
                // Only an order created with status 1 raises the Add event here. An order created
                // with status 0 is announced later by OrderPayMent, which moves it from 0 to 1 and
                // raises Add at that point.
                if (orderinfo.Status == 1)
                    Trigger.AccountSaleOrderCall(EventType.Add, null, orderinfo);

                // The operator decides the log text and author. A back-office user is recorded by
                // name with '手工订单'. With no user the author is 'system' and the text is '站点订单'.
                AccountOrderLog log = new AccountOrderLog();
                log.CreateTime = DateTime.Now;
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
                // The log gets its own id from NewDateCombine. It is linked to the order through
                // GuidOrder and records the status the order was created with.
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                log.GuidOrder = orderinfo.Guid;
                log.OrderStatus = orderinfo.Status;

                // LogAdd replaces CreateTime with its own DateTime.Now. Its bool result is not
                // checked, so Add returns true even if writing the log fails.
                LogAdd(log);
            }

            return true;
        }

        /// <summary>
        /// 修改销售单
        /// </summary>
        /// <param name="orderinfo">销售单</param>
        /// <param name="operateuser">操作用户，后台添加销售单要写，前台不写</param>
        /// <returns></returns>
        public static bool Edit(Model.AccountSaleOrderInfo orderinfo,SysUser operateuser)
        {
            // Edit works by comparing the incoming order with the stored row. An empty Guid, or an
            // order that cannot be loaded, returns false before any change.
            if (orderinfo == null || orderinfo.Guid == Guid.Empty)
                return false;
            // Every difference checked below is incoming value against this stored copy. The copy
            // is also the source of the account Guid used when the order moves into status 2.
            AccountSaleOrderInfo orderinfotmp = DAL.AccountManage.AccountSaleOrderSelect(orderinfo.Guid);
            if (orderinfotmp == null || orderinfotmp.Guid == Guid.Empty)
                return false;
            // The builder starts with the prefix '订单修改:'. Near the end the log step compares the
            // text with this bare prefix to decide whether any change was recorded.
            StringBuilder logcontent = new StringBuilder();
            logcontent.Append("订单修改:");

            // 买家地址
            if (!orderinfo.Address.Trim().Equals(orderinfotmp.Address.Trim()))
            {
                // Both sides are trimmed before comparing, so a change in whitespace alone is not
                // logged. An empty side is written as '空'. Example: stored '' and new 'Road 1'
                // gives '买家地址由空改为Road 1'.
                string orerinfotmpstr = "空";
                string orderinfostr = "空";
                if (!string.IsNullOrEmpty(orderinfotmp.Address)) orerinfotmpstr = orderinfotmp.Address;
                if (!string.IsNullOrEmpty(orderinfo.Address)) orderinfostr = orderinfo.Address;
                logcontent.Append("买家地址由" + orerinfotmpstr + "改为" + orderinfostr);
            }

            // 玩家姓名
            if (!orderinfo.FullName.Trim().Equals(orderinfotmp.FullName.Trim()))
            {
                // Same pattern as the address: trimmed comparison, '空' in place of an empty name,
                // and the message shows the old value followed by the new one.
                string orerinfotmpstr = "空";
                string orderinfostr = "空";
                if (!string.IsNullOrEmpty(orderinfotmp.FullName)) orerinfotmpstr = orderinfotmp.FullName;
                if (!string.IsNullOrEmpty(orderinfo.FullName)) orderinfostr = orderinfo.FullName;
                logcontent.Append("玩家姓名由" + orerinfotmpstr + "改为" + orderinfostr);
            }
            // 联系电话
            if (!orderinfo.Phone.Trim().Equals(orderinfotmp.Phone.Trim()))
            {
                // Phone changes are logged the same way, old value then new value, with '空' for an
                // empty side.
                string orerinfotmpstr = "空";
                string orderinfostr = "空";
                if (!string.IsNullOrEmpty(orderinfotmp.Phone)) orerinfotmpstr = orderinfotmp.Phone;
                if (!string.IsNullOrEmpty(orderinfo.Phone)) orderinfostr = orderinfo.Phone;
                logcontent.Append("联系电话由" + orerinfotmpstr + "改为" + orderinfostr);
            }
            // paypal为
            if (!orderinfo.PaypalEmail.Trim().Equals(orderinfotmp.PaypalEmail.Trim()))
            {
                // Unlike the neighbouring fields, only the new email reaches the message: '电子邮件为'
                // plus the new value, or '空' when the new value is empty.
                string orerinfotmpstr = "空";
                string orderinfostr = "空";
                if (!string.IsNullOrEmpty(orderinfotmp.PaypalEmail)) orerinfotmpstr = orderinfotmp.PaypalEmail;
                if (!string.IsNullOrEmpty(orderinfo.PaypalEmail)) orderinfostr = orderinfo.PaypalEmail;
                logcontent.Append("电子邮件为"  + orderinfostr);
            }
            // 付款方式
            if (!orderinfo.PayMethod.Trim().Equals(orderinfotmp.PayMethod.Trim()))
            {
                // Payment method changes use the old-to-new message form, with '空' for an empty
                // side.
                string orerinfotmpstr = "空";
                string orderinfostr = "空";
                if (!string.IsNullOrEmpty(orderinfotmp.PayMethod)) orerinfotmpstr = orderinfotmp.PayMethod;
                if (!string.IsNullOrEmpty(orderinfo.PayMethod)) orderinfostr = orderinfo.PayMethod;
                logcontent.Append("付款方式由" + orerinfotmpstr + "改为" + orderinfostr);
            }
            // 订单状态
            if (orderinfo.Status != orderinfotmp.Status)
            {
                // The integer statuses are cast to AccountSaleOrderStatus, and their enum names
                // are logged. A number with no named member prints as its digits, because that is
                // how Enum.ToString behaves.
                String status1 = ((Arguments.Named.AccountSaleOrderStatus)orderinfotmp.Status).ToString();
                String status2 = ((Arguments.Named.AccountSaleOrderStatus)orderinfo.Status).ToString();
                logcontent.Append("订单状态由" + status1 + "改为" + status2);
            }
            // 订单类型
            if (orderinfo.OrderType != orderinfotmp.OrderType)
            {
                // Order type changes are logged the same way, using the AccountSaleType enum
                // names.
                String type1 = ((Arguments.Named.AccountSaleType)orderinfotmp.OrderType).ToString();
                String type2 = ((Arguments.Named.AccountSaleType)orderinfo.OrderType).ToString();
                logcontent.Append("订单类型由" + type1 + "改为" + type2);
            }
            //如果是预订单不允许下架账号
            if (orderinfotmp.Status == 0 && orderinfo.Status != orderinfotmp.Status)
            {
                // An order leaving status 0 for 8, 1, 2, 6 or 7 first sets the account's 出售类型 to 2
                // and 可见状态 to 1. If that account update fails, Edit returns false before the order
                // row is written. Leaving 0 for any other value skips this step.
                if (orderinfo.Status == 8 || orderinfo.Status == 1 || orderinfo.Status == 2 || orderinfo.Status == 6 || orderinfo.Status == 7)
                {
                    Hashtable hashTable = new Hashtable();
                    hashTable.Add(Model.ARule.AccountInfo.出售类型, 2);
                    hashTable.Add(Model.ARule.AccountInfo.可见状态, 1);
                    // The account is located by the incoming AccountInfoGuid when it is set, else
                    // by the stored one, so a caller that changes the account on the same edit
                    // moves the new account, not the old one.
                    bool brt = DAL.AccountManage.AccountUpdate(hashTable, orderinfo.AccountInfoGuid != Guid.Empty ? orderinfo.AccountInfoGuid : orderinfotmp.AccountInfoGuid);
                    if (!brt)
                        return false;
                    // The marker text is appended to the change log so the account update appears
                    // in the order history.
                    logcontent.Append("  下架帐号   ");
                }
            }
            // 备注
            if (!orderinfo.Remark.Trim().Equals(orderinfotmp.Remark.Trim()))
            {
                // A remark change is logged only when the new remark is non-empty. Clearing a
                // remark adds no text.
                if (!string.IsNullOrEmpty(orderinfo.Remark))
                    logcontent.Append("备注改为:" + orderinfo.Remark);
            }

            // The update table is rebuilt from the incoming order. Text columns are added only
            // when they are not String.Empty, so an empty value leaves that column out of the
            // update. Price, order type and status are always sent.
            Hashtable param = new Hashtable();
            //订单表
            if (orderinfo.AccountInfoGuid != Guid.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.AccountInfoGuid, orderinfo.AccountInfoGuid);
            // SaleTotalPrice is sent on every edit and is never compared, so a price change writes
            // no log text on its own.
            param.Add(Model.ARule.AccountSaleOrderInfo.支付金额, orderinfo.SaleTotalPrice);
            // The checks here compare against String.Empty only, so a null text field still passes
            // them and is added with a null value.
            if (orderinfo.Address != String.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.收货地址, orderinfo.Address);
            if (orderinfo.FullName != String.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.真实姓名, orderinfo.FullName);
            // Server code, operator name and site mark are not among the compared fields. Changes
            // to them are written to the row but add nothing to the change log.
            if (orderinfo.GameServerCode != String.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.游戏服务器, orderinfo.GameServerCode);
            if (orderinfo.OperateName != String.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.操作用户名, orderinfo.OperateName);
            param.Add(Model.ARule.AccountSaleOrderInfo.销售类型, orderinfo.OrderType);
            if (orderinfo.PaypalEmail != String.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.Paypal邮箱, orderinfo.PaypalEmail);
            if (orderinfo.Phone != String.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.电话, orderinfo.Phone);
            if (orderinfo.WebSiteMark != String.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.站点集合, orderinfo.WebSiteMark);
            // The new status is written together with the other columns in one update call, keyed
            // by the order's Guid.
            param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, orderinfo.Status);
            if (orderinfo.Remark != string.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.备注, orderinfo.Remark);
            if (orderinfo.PayMethod != string.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.付款方式, orderinfo.PayMethod);

            // A false result ends Edit here. Any account change from the status-0 branch above has
            // already been written by then.
            bool result = DAL.AccountManage.AccountSaleOrderUpdate(param, orderinfo.Guid);

            if (!result)
                return false;

            #region 如果改为预留状态，分出账号

            // This branch runs only when the order moves into status 2, not when it was already 2.
            // It works on the account named by the stored AccountInfoGuid, not the incoming one.
            if (orderinfo.Status == 2 && orderinfotmp.Status != 2)
            {
                AccountInfo accountinfo = DAL.AccountManage.AccountSelect(orderinfotmp.AccountInfoGuid, false, false);
                if (accountinfo != null)
                {
                    // Sale type decides the account change. Type 2 becomes 1. Type 3 gets no
                    // account write at all: not visibility, not the order link, and no ClearValue.
                    // Any other type becomes 2.
                    bool update = true;
                    param = new Hashtable();
                    if (accountinfo.AccountSaleType == 2)
                        param.Add(Model.ARule.AccountInfo.出售类型, 1);//如果原出售类型为租用订单，则更改为寄售
                    else if (accountinfo.AccountSaleType == 3)
                        update = false;
                    else
                        param.Add(Model.ARule.AccountInfo.出售类型, 2);

                    // Apart from type 3, the account is made visible, its 订单GUID is cleared, and
                    // 修改时间 is set to UTC plus eight hours.
                    param.Add(Model.ARule.AccountInfo.可见状态, 1);
                    param.Add(Model.ARule.AccountInfo.订单GUID, string.Empty);
                    param.Add(Model.ARule.AccountInfo.修改时间, DateTime.UtcNow.AddHours(8));
                    if (update)
                    {
                        // The result of the account update is stored in result, but it does not
                        // change what Edit returns. ClearValue then clears the account's property
                        // values of kind 2.
                        result = DAL.AccountManage.AccountUpdate(param, orderinfotmp.AccountInfoGuid);
                        ClearValue(orderinfotmp.AccountInfoGuid);
                    }
                }
            }

            #endregion

            // The Edit event is raised whether or not Common.RunAtForm is set. It carries the
            // incoming object rather than the stored row.
            Trigger.AccountSaleOrderCall(EventType.Edit, null, orderinfo);

            AccountOrderLog log;
            if (Common.RunAtForm)
            {
                // A log row is written only if text was added after the prefix. An edit that
                // changed only price, account, server code, operator or site mark therefore leaves
                // no log.
                if (!logcontent.ToString().Trim().Equals("订单修改:"))
                {
                    log = new AccountOrderLog();
                    log.CreateTime = DateTime.Now;
                    if (operateuser != null)
                    {
                        log.CreateUsername = operateuser.Username;
                    }
                    else
                    {
                        // Unlike Add, a missing operator is recorded as an empty username, not
                        // 'system'.
                        log.CreateUsername = string.Empty;
                    }
                    log.LogContent = logcontent.ToString();
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = orderinfo.Guid;
                    log.OrderStatus = orderinfo.Status;
                    LogAdd(log);
                }
            }
            return true;
        }

        /// <summary>
        /// 获取销售单
        /// </summary>
        /// <param name="guid">销售单ID</param>
        /// <returns></returns>
        public static AccountSaleOrder OrderInfoSelect(Guid guid)
        {
            // An empty Guid or a missing order gives null. Otherwise the result combines the
            // order, its first payment record, a one-item account list and the log list.
            if (guid == Guid.Empty)
                return null;
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(guid);
            if (orderinfo == null || orderinfo.Guid == Guid.Empty)
                return null;

            // 账号
            AccountInfo accountinfo = DAL.AccountManage.AccountSelect(orderinfo.AccountInfoGuid, false, false);
            // The list always holds exactly one entry. That entry is null when AccountSelect finds
            // no account for the order's AccountInfoGuid.
            IList<AccountInfo> accountinfolist = new List<AccountInfo>();
            accountinfolist.Add(accountinfo);    //担心报错，所以加上，但不会有错

            // 日志
            IList<AccountOrderLog> loglist = LogListGet(orderinfo.Guid);

            // 付款信息
            PaymentPaypal pay = GetPaymentInfo(orderinfo.Guid);
            // pay is null when the order has no payment row. loglist is null when the log query
            // returns no table.
            return new AccountSaleOrder(orderinfo, pay, accountinfolist, loglist);
        }

        /// <summary>
        /// 获取销售单
        /// </summary>
        /// <param name="guid">销售单ID</param>
        /// <returns></returns>
        public static AccountSaleOrder OrderInfoSelectWithOutDes(Guid guid)
        {
            // Differs from OrderInfoSelect only in passing true to AccountSaleOrderSelect and to
            // the payment query. The account and log reads are the same.
            if (guid == Guid.Empty)
                return null;
            // The extra true goes to the DAL overload. This method does not otherwise change how
            // the row is read.
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(guid,true);
            if (orderinfo == null || orderinfo.Guid == Guid.Empty)
                return null;

            // 账号
            AccountInfo accountinfo = DAL.AccountManage.AccountSelect(orderinfo.AccountInfoGuid, false, false);
            IList<AccountInfo> accountinfolist = new List<AccountInfo>();
            accountinfolist.Add(accountinfo);    //担心报错，所以加上，但不会有错

            // 日志
            IList<AccountOrderLog> loglist = LogListGet(orderinfo.Guid);

            // 付款信息
            PaymentPaypal pay = GetPaymentInfo(orderinfo.Guid,true);
            // The result is assembled from the same four parts as OrderInfoSelect, so callers can
            // use either method's result the same way.
            return new AccountSaleOrder(orderinfo, pay, accountinfolist, loglist);
        }

        /// <summary>
        /// 重设Paypal付款金额
        /// </summary>
        /// <param name="pay"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static int UpatePaypalPrice(PaymentPaypal pay, SysUser operateuser)
        {
            // The current payment is read before the update so the old price is still available
            // for the log message.
            PaymentPaypal info = GetPaymentInfo(pay.GuidOrder);
            // The update runs even when no payment record was found. Its int result is returned
            // unchanged to the caller.
            int result = DAL.AccountManage.UpdatePaypalPrice(pay.Price, pay.GuidOrder);
            // A log is written only when a payment existed, the price really changed and at least
            // one row was updated. Example: stored 100, new 90 gives 'paypal付款金额由100改为90'.
            if (info != null && info.Price != pay.Price && result > 0)
            {
                AccountOrderLog log = new AccountOrderLog();
                log.CreateTime = DateTime.Now;
                if (operateuser != null)
                {
                    log.CreateUsername = operateuser.Username;
                }
                else
                {
                    log.CreateUsername = string.Empty;
                }
                // The message uses each decimal's own ToString, so any stored scale such as
                // trailing zeros appears in the text.
                log.LogContent = "paypal付款金额由" + info.Price + "改为"+pay.Price;
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                // This log sets no OrderStatus, so the entry keeps whatever default
                // AccountOrderLog gives that property.
                log.GuidOrder = pay.GuidOrder;

                LogAdd(log);
            }
            return result;
        }

        /// <summary>
        /// 获取付款记录
        /// </summary>
        /// <param name="orderguid">订单GUID</param>
        /// <returns>付款记录</returns>
        private static PaymentPaypal GetPaymentInfo(Guid orderguid)
        {
            // The payment query is filtered only by order Guid. It returns null when there is no
            // DataSet, no table, or no rows.
            Hashtable param = new Hashtable();
            param.Add(Model.ARule.PaymentPaypal.GuidOrder, orderguid);
            DataSet dataset = DAL.AccountManage.SelectPaymentPaypalList(param);
            if (dataset == null || dataset.Tables.Count <= 0 || dataset.Tables[0].Rows.Count < 1)
                return null;

            IList<PaymentPaypal> list = new List<PaymentPaypal>();
            DataTable table = dataset.Tables[0];
            // Only row 0 is mapped. If an order has several payment rows, the first one the query
            // returns is the one used.
            for (int i = 0; i < 1; i++)
            {
                PaymentPaypal info = new PaymentPaypal();
                info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)(table.Rows[i]["Guid"]) : Guid.Empty;
                info.GuidOrder = table.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)(table.Rows[i]["GuidOrder"]) : Guid.Empty;
                // Handing and Price are converted through ToString and Convert.ToDecimal. The
                // other int, decimal and DateTime columns are cast directly, so those columns must
                // hold exactly that type.
                info.Handing = table.Rows[i]["Handing"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["Handing"].ToString()) : 0;
                info.Price = table.Rows[i]["Price"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["Price"].ToString()) : 0;
                info.PriceAddress = table.Rows[i]["PriceAddress"] != DBNull.Value ? table.Rows[i]["PriceAddress"].ToString() : "";
                info.PriceAddressChecked = table.Rows[i]["PriceAddressChecked"] != DBNull.Value ? (int)table.Rows[i]["PriceAddressChecked"] : 0;
                info.OperateTime = table.Rows[i]["OperateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["OperateTime"] : DateTime.MinValue;
                info.OperateUserName = table.Rows[i]["OperateUserName"] != DBNull.Value ? table.Rows[i]["OperateUserName"].ToString() : "";
                info.PriceCountry = table.Rows[i]["PriceCountry"] != DBNull.Value ? table.Rows[i]["PriceCountry"].ToString() : "";
                info.PriceEmail = table.Rows[i]["PriceEmail"] != DBNull.Value ? table.Rows[i]["PriceEmail"].ToString() : "";
                info.PriceEmailChecked = table.Rows[i]["PriceEmailChecked"] != DBNull.Value ? (int)table.Rows[i]["PriceEmailChecked"] : 0;
                info.PriceFax = table.Rows[i]["PriceFax"] != DBNull.Value ? table.Rows[i]["PriceFax"].ToString() : "";
                info.PriceFullname = table.Rows[i]["PriceFullname"] != DBNull.Value ? table.Rows[i]["PriceFullname"].ToString() : "";
                info.PriceId = table.Rows[i]["PriceId"] != DBNull.Value ? table.Rows[i]["PriceId"].ToString() : "";
                info.PriceIP = table.Rows[i]["PriceIP"] != DBNull.Value ? table.Rows[i]["PriceIP"].ToString() : "";
                info.PricePhone = table.Rows[i]["PricePhone"] != DBNull.Value ? table.Rows[i]["PricePhone"].ToString() : "";
                info.PriceStatus = table.Rows[i]["PriceStatus"] != DBNull.Value ? table.Rows[i]["PriceStatus"].ToString() : "";
                info.PriceTime = table.Rows[i]["PriceTime"] != DBNull.Value ? (DateTime)table.Rows[i]["PriceTime"] : DateTime.MinValue;
                info.PriceZipCode = table.Rows[i]["PriceZipCode"] != DBNull.Value ? table.Rows[i]["PriceZipCode"].ToString() : "";
                info.CurrencyType = table.Rows[i]["CurrencyType"] != DBNull.Value ? table.Rows[i]["CurrencyType"].ToString() : string.Empty;
                info.RealAmount = table.Rows[i]["RealAmount"] != DBNull.Value ? (decimal)table.Rows[i]["RealAmount"] : 0;
                info.CreditCardNumber = table.Rows[i]["CreditCardNumber"] != DBNull.Value ? table.Rows[i]["CreditCardNumber"].ToString() : string.Empty;
                list.Add(info);
            }
            // The table and DataSet are disposed after mapping. The returned object holds only
            // copied values, not references to the rows.
            table.Dispose();
            dataset.Dispose();

            // The list always has exactly one item at this point, so list[0] is the record just
            // mapped.
            return list[0];
        }

        /// <summary>
        /// 获取付款记录
        /// </summary>
        /// <param name="orderguid">订单GUID</param>
        /// <returns>付款记录</returns>
        private static PaymentPaypal GetPaymentInfo(Guid orderguid,bool tag)
        {
            Hashtable param = new Hashtable();
            param.Add(Model.ARule.PaymentPaypal.GuidOrder, orderguid);
            // Same mapping as the single-argument overload. tag is only passed to
            // SelectPaymentPaypalList.
            DataSet dataset = DAL.AccountManage.SelectPaymentPaypalList(param, tag);
            if (dataset == null || dataset.Tables.Count <= 0 || dataset.Tables[0].Rows.Count < 1)
                return null;

            IList<PaymentPaypal> list = new List<PaymentPaypal>();
            DataTable table = dataset.Tables[0];
            for (int i = 0; i < 1; i++)
            {
                PaymentPaypal info = new PaymentPaypal();
                info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)(table.Rows[i]["Guid"]) : Guid.Empty;
                info.GuidOrder = table.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)(table.Rows[i]["GuidOrder"]) : Guid.Empty;
                info.Handing = table.Rows[i]["Handing"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["Handing"].ToString()) : 0;
                info.Price = table.Rows[i]["Price"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["Price"].ToString()) : 0;
                info.PriceAddress = table.Rows[i]["PriceAddress"] != DBNull.Value ? table.Rows[i]["PriceAddress"].ToString() : "";
                info.PriceAddressChecked = table.Rows[i]["PriceAddressChecked"] != DBNull.Value ? (int)table.Rows[i]["PriceAddressChecked"] : 0;
                info.OperateTime = table.Rows[i]["OperateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["OperateTime"] : DateTime.MinValue;
                info.OperateUserName = table.Rows[i]["OperateUserName"] != DBNull.Value ? table.Rows[i]["OperateUserName"].ToString() : "";
                info.PriceCountry = table.Rows[i]["PriceCountry"] != DBNull.Value ? table.Rows[i]["PriceCountry"].ToString() : "";
                info.PriceEmail = table.Rows[i]["PriceEmail"] != DBNull.Value ? table.Rows[i]["PriceEmail"].ToString() : "";
                info.PriceEmailChecked = table.Rows[i]["PriceEmailChecked"] != DBNull.Value ? (int)table.Rows[i]["PriceEmailChecked"] : 0;
                info.PriceFax = table.Rows[i]["PriceFax"] != DBNull.Value ? table.Rows[i]["PriceFax"].ToString() : "";
                info.PriceFullname = table.Rows[i]["PriceFullname"] != DBNull.Value ? table.Rows[i]["PriceFullname"].ToString() : "";
                info.PriceId = table.Rows[i]["PriceId"] != DBNull.Value ? table.Rows[i]["PriceId"].ToString() : "";
                info.PriceIP = table.Rows[i]["PriceIP"] != DBNull.Value ? table.Rows[i]["PriceIP"].ToString() : "";
                info.PricePhone = table.Rows[i]["PricePhone"] != DBNull.Value ? table.Rows[i]["PricePhone"].ToString() : "";
                info.PriceStatus = table.Rows[i]["PriceStatus"] != DBNull.Value ? table.Rows[i]["PriceStatus"].ToString() : "";
                info.PriceTime = table.Rows[i]["PriceTime"] != DBNull.Value ? (DateTime)table.Rows[i]["PriceTime"] : DateTime.MinValue;
                info.PriceZipCode = table.Rows[i]["PriceZipCode"] != DBNull.Value ? table.Rows[i]["PriceZipCode"].ToString() : "";
                info.CurrencyType = table.Rows[i]["CurrencyType"] != DBNull.Value ? table.Rows[i]["CurrencyType"].ToString() : string.Empty;
                info.RealAmount = table.Rows[i]["RealAmount"] != DBNull.Value ? (decimal)table.Rows[i]["RealAmount"] : 0;
                info.CreditCardNumber = table.Rows[i]["CreditCardNumber"] != DBNull.Value ? table.Rows[i]["CreditCardNumber"].ToString() : string.Empty;
                list.Add(info);
            }
            table.Dispose();
            dataset.Dispose();

            return list[0];
        }

        /// <summary>
        /// 获取销售单列表
        /// </summary>
        /// <param name="query"></param>
        /// <param name="recordcount"></param>
        /// <returns></returns>
        public static IList<AccountSaleOrderInfo> OrderInfoListSelect(AccountSaleOrderQuery query, out int recordcount, SysUser operateuser)
        {
            // Builds the DAL filter. Each text criterion is added only when it is non-null and
            // non-empty.
            Hashtable param = new Hashtable();
            if (query.AccountInfoGuid != Guid.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.AccountInfoGuid, query.AccountInfoGuid);
            if (query.Code != string.Empty && query.Code != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.订单编号, query.Code);
            if (query.CouponCode != string.Empty && query.CouponCode != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.优惠码, query.CouponCode);		
			// The creation-time range is used only when both ends are set. A query with just a
			// start or just an end date gets no time filter.
			if(query.CreatetimeStart!=DateTime.MinValue && query.CreatetimeEnd!=DateTime.MinValue)
			{		
                param.Add(Model.ARule.AccountSaleOrderInfo.开始创建时间, query.CreatetimeStart);
                param.Add(Model.ARule.AccountSaleOrderInfo.结束创建时间, query.CreatetimeEnd);
            }
            if (query.FullName != string.Empty && query.FullName != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.真实姓名, query.FullName);
            if (query.GameCode != string.Empty && query.GameCode != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.游戏英文简码, query.GameCode);
            if (query.GameServerCode != string.Empty && query.GameServerCode != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.游戏服务器, query.GameServerCode);
            if (query.PaypalEmail != string.Empty && query.PaypalEmail != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.Paypal邮箱, query.PaypalEmail);
            // Status is read through Length, so it must not be null. It is added only when it has
            // at least one element.
            if (query.Status.Length > 0)
                param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, query.Status);
            // WebSitemark is compared only with String.Empty, so a null value is added to the
            // filter.
            if (query.WebSitemark != string.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.站点集合, query.WebSitemark);
            if (!string.IsNullOrEmpty(query.AccountId))
                param.Add(Model.ARule.AccountSaleOrderInfo.账号编号, query.AccountId);
            // The DAL applies PageSize and PageIndex and fills recordcount. The operateuser
            // argument is not passed on.
            DataSet dataset = DAL.AccountManage.AccountSaleOrderListSelect(param, out recordcount, query.PageSize, query.PageIndex);

            // No DataSet or no table gives null. A table with no rows gives an empty list.
            if (dataset == null || dataset.Tables.Count <= 0)
                return null;
            DataTable table = dataset.Tables[0];
            IList<AccountSaleOrderInfo> list = new List<AccountSaleOrderInfo>();
            // Each row of the page becomes one AccountSaleOrderInfo. DBNull columns get empty
            // strings, zero, Guid.Empty or DateTime.MinValue.
            for (int i = 0; i < table.Rows.Count; i++)
            {
                AccountSaleOrderInfo info = new AccountSaleOrderInfo();
                info.AccountInfoGuid = table.Rows[i]["AccountInfoGuid"] != DBNull.Value ? (Guid)(table.Rows[i]["AccountInfoGuid"]) : Guid.Empty;
                info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)(table.Rows[i]["Guid"]) : Guid.Empty;
                info.Address = table.Rows[i]["Address"] != DBNull.Value ? table.Rows[i]["Address"].ToString() : string.Empty;
                info.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : string.Empty;
                info.CouponCode = table.Rows[i]["CouponCode"] != DBNull.Value ? table.Rows[i]["CouponCode"].ToString() : string.Empty;
                info.CouponStatus = table.Rows[i]["CouponStatus"] != DBNull.Value ? (int)table.Rows[i]["CouponStatus"] : 0;
                info.CouponValue = table.Rows[i]["CouponValue"] != DBNull.Value ? (decimal)table.Rows[i]["CouponValue"] : 0;
                info.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.FromUrl = table.Rows[i]["FromUrl"] != DBNull.Value ? table.Rows[i]["FromUrl"].ToString() : string.Empty;
                info.FullName = table.Rows[i]["FullName"] != DBNull.Value ? table.Rows[i]["FullName"].ToString() : string.Empty;
                info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : string.Empty;
                info.IP = table.Rows[i]["IP"] != DBNull.Value ? table.Rows[i]["IP"].ToString() : string.Empty;
                info.OperateName = table.Rows[i]["OperateName"] != DBNull.Value ? table.Rows[i]["OperateName"].ToString() : string.Empty;
                info.OrderType = table.Rows[i]["OrderType"] != DBNull.Value ? (int)table.Rows[i]["OrderType"] : 0;
                info.PayMethod = table.Rows[i]["PayMethod"] != DBNull.Value ? table.Rows[i]["PayMethod"].ToString() : string.Empty;
                info.PaypalEmail = table.Rows[i]["PaypalEmail"] != DBNull.Value ? table.Rows[i]["PaypalEmail"].ToString() : string.Empty;
                info.Phone = table.Rows[i]["Phone"] != DBNull.Value ? table.Rows[i]["Phone"].ToString() : string.Empty;
                info.Remark = table.Rows[i]["Remark"] != DBNull.Value ? table.Rows[i]["Remark"].ToString() : string.Empty;
                info.SaleTotalPrice = table.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)table.Rows[i]["SaleTotalPrice"] : 0;
                info.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)table.Rows[i]["SaleTotalValue"] : 0;
                info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;
                info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 获取有问题订单
        /// </summary>
        /// <returns></returns>
        public static List<AccountSaleOrderInfo> GetProblemOrderList(SysUser user)
        {
            Hashtable param = new Hashtable();
            // All orders with status 6 are loaded without a server or site filter. The operator
            // filter is applied in memory below.
            param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, 6);

            // AccountSaleOrderList is not paged, so every status-6 row comes back in one DataSet.
            DataSet dataset = DAL.AccountManage.AccountSaleOrderList(param);

            if (dataset == null || dataset.Tables.Count <= 0)
                return null;
            DataTable table = dataset.Tables[0];
            List<AccountSaleOrderInfo> list = new List<AccountSaleOrderInfo>();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                AccountSaleOrderInfo info = new AccountSaleOrderInfo();
                info.AccountInfoGuid = table.Rows[i]["AccountInfoGuid"] != DBNull.Value ? (Guid)(table.Rows[i]["AccountInfoGuid"]) : Guid.Empty;
                info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)(table.Rows[i]["Guid"]) : Guid.Empty;
                info.Address = table.Rows[i]["Address"] != DBNull.Value ? table.Rows[i]["Address"].ToString() : string.Empty;
                info.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : string.Empty;
                info.CouponCode = table.Rows[i]["CouponCode"] != DBNull.Value ? table.Rows[i]["CouponCode"].ToString() : string.Empty;
                info.CouponStatus = table.Rows[i]["CouponStatus"] != DBNull.Value ? (int)table.Rows[i]["CouponStatus"] : 0;
                info.CouponValue = table.Rows[i]["CouponValue"] != DBNull.Value ? (decimal)table.Rows[i]["CouponValue"] : 0;
                info.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.FromUrl = table.Rows[i]["FromUrl"] != DBNull.Value ? table.Rows[i]["FromUrl"].ToString() : string.Empty;
                info.FullName = table.Rows[i]["FullName"] != DBNull.Value ? table.Rows[i]["FullName"].ToString() : string.Empty;
                info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : string.Empty;
                info.IP = table.Rows[i]["IP"] != DBNull.Value ? table.Rows[i]["IP"].ToString() : string.Empty;
                info.OperateName = table.Rows[i]["OperateName"] != DBNull.Value ? table.Rows[i]["OperateName"].ToString() : string.Empty;
                info.OrderType = table.Rows[i]["OrderType"] != DBNull.Value ? (int)table.Rows[i]["OrderType"] : 0;
                info.PayMethod = table.Rows[i]["PayMethod"] != DBNull.Value ? table.Rows[i]["PayMethod"].ToString() : string.Empty;
                info.PaypalEmail = table.Rows[i]["PaypalEmail"] != DBNull.Value ? table.Rows[i]["PaypalEmail"].ToString() : string.Empty;
                info.Phone = table.Rows[i]["Phone"] != DBNull.Value ? table.Rows[i]["Phone"].ToString() : string.Empty;
                info.Remark = table.Rows[i]["Remark"] != DBNull.Value ? table.Rows[i]["Remark"].ToString() : string.Empty;
                info.SaleTotalPrice = table.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)table.Rows[i]["SaleTotalPrice"] : 0;
                info.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)table.Rows[i]["SaleTotalValue"] : 0;
                info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;
                info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                // A row is kept only if both its lowercased WebSiteMark and its lowercased
                // GameServerCode are found in the user's lists. Entries in those lists must be
                // lowercase to match.
                if (user.WebSiteMarkList.Contains(info.WebSiteMark.ToLower()) && user.GameAndServerList.Contains(info.GameServerCode.ToLower()))
                {
                    list.Add(info);
                }
            }
            // The filtered list is returned. It can be empty, while no table from the DAL gives
            // null instead.
            return list;
        }

        /// <summary>
        /// 搜索订单
        /// </summary>
        /// <param name="query"></param>
        /// <param name="operater"></param>
        /// <param name="recordcount"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static IList<AccountSaleOrderInfo> Search(AccountSaleOrderQuery query, SysUser operater, out int recordcount,out int count)
        {
            // Both out counts are set to zero first, so a null query returns null with recordcount
            // and count both 0.
            recordcount = 0;
            count = 0;
            if (query == null)
                return null;
            Hashtable param = new Hashtable();
            if (query.AccountInfoGuid != Guid.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.AccountInfoGuid, query.AccountInfoGuid);
            if (query.Code != string.Empty && query.Code != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.订单编号, query.Code);
            if (query.CouponCode != string.Empty && query.CouponCode != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.优惠码, query.CouponCode);		
			if(query.CreatetimeStart!=DateTime.MinValue && query.CreatetimeEnd!=DateTime.MinValue)
			{		
                param.Add(Model.ARule.AccountSaleOrderInfo.开始创建时间, query.CreatetimeStart);
                param.Add(Model.ARule.AccountSaleOrderInfo.结束创建时间, query.CreatetimeEnd);
            }
            if (query.FullName != string.Empty && query.FullName != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.真实姓名, query.FullName);
            if (query.GameCode != string.Empty && query.GameCode != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.游戏英文简码, query.GameCode);
            if (query.GameServerCode != string.Empty && query.GameServerCode != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.游戏服务器, query.GameServerCode);
            if (query.PaypalEmail != string.Empty && query.PaypalEmail != null)
                param.Add(Model.ARule.AccountSaleOrderInfo.Paypal邮箱, query.PaypalEmail);
            if (query.Status.Length > 0)
                param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, query.Status);
            if (query.WebSitemark != string.Empty)
                param.Add(Model.ARule.AccountSaleOrderInfo.站点集合, query.WebSitemark);
            // Besides the OrderInfoListSelect filters, Search can restrict to a list of sites and
            // to a payment code.
            if (query.Websites != null && query.Websites.Length > 0)
                param.Add(Model.ARule.AccountSaleOrderInfo.站点列表, query.Websites);
            if (!string.IsNullOrEmpty(query.AccountId))
                param.Add(Model.ARule.AccountSaleOrderInfo.账号编号, query.AccountId);
            if (!string.IsNullOrEmpty(query.PayCode))
                param.Add(Model.ARule.AccountSaleOrderInfo.付款编号, query.PayCode);		
            // The DAL fills both recordcount and count and applies paging. Both values come back
            // unchanged from it.
            DataSet dataset = DAL.AccountManage.SelectAccountSaleOrderInfoList(param, out recordcount, out count, query.PageSize, query.PageIndex);

            // As in the other readers, no table gives null and an empty table gives an empty list.
            if (dataset == null || dataset.Tables.Count <= 0)
                return null;
            DataTable table = dataset.Tables[0];
            IList<AccountSaleOrderInfo> list = new List<AccountSaleOrderInfo>();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                AccountSaleOrderInfo info = new AccountSaleOrderInfo();
                info.AccountInfoGuid = table.Rows[i]["AccountInfoGuid"] != DBNull.Value ? (Guid)(table.Rows[i]["AccountInfoGuid"]) : Guid.Empty;
                info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)(table.Rows[i]["Guid"]) : Guid.Empty;
                info.Address = table.Rows[i]["Address"] != DBNull.Value ? table.Rows[i]["Address"].ToString() : string.Empty;
                info.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : string.Empty;
                info.CouponCode = table.Rows[i]["CouponCode"] != DBNull.Value ? table.Rows[i]["CouponCode"].ToString() : string.Empty;
                info.CouponStatus = table.Rows[i]["CouponStatus"] != DBNull.Value ? (int)table.Rows[i]["CouponStatus"] : 0;
                info.CouponValue = table.Rows[i]["CouponValue"] != DBNull.Value ? (decimal)table.Rows[i]["CouponValue"] : 0;
                info.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.FromUrl = table.Rows[i]["FromUrl"] != DBNull.Value ? table.Rows[i]["FromUrl"].ToString() : string.Empty;
                info.FullName = table.Rows[i]["FullName"] != DBNull.Value ? table.Rows[i]["FullName"].ToString() : string.Empty;
                info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : string.Empty;
                info.IP = table.Rows[i]["IP"] != DBNull.Value ? table.Rows[i]["IP"].ToString() : string.Empty;
                info.OperateName = table.Rows[i]["OperateName"] != DBNull.Value ? table.Rows[i]["OperateName"].ToString() : string.Empty;
                info.OrderType = table.Rows[i]["OrderType"] != DBNull.Value ? (int)table.Rows[i]["OrderType"] : 0;
                info.PayMethod = table.Rows[i]["PayMethod"] != DBNull.Value ? table.Rows[i]["PayMethod"].ToString() : string.Empty;
                info.PaypalEmail = table.Rows[i]["PaypalEmail"] != DBNull.Value ? table.Rows[i]["PaypalEmail"].ToString() : string.Empty;
                info.Phone = table.Rows[i]["Phone"] != DBNull.Value ? table.Rows[i]["Phone"].ToString() : string.Empty;
                info.Remark = table.Rows[i]["Remark"] != DBNull.Value ? table.Rows[i]["Remark"].ToString() : string.Empty;
                info.SaleTotalPrice = table.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)table.Rows[i]["SaleTotalPrice"] : 0;
                info.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)table.Rows[i]["SaleTotalValue"] : 0;
                info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;
                info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 获取快速订单列表（新订单）
        /// </summary>
        /// <param name="user">后台用户</param>
        /// <returns></returns>
        public static IList<AccountSaleOrderInfo> GetNewList(SysUser user)
        {
            // The list is created before the query, so a missing DataSet or table returns an empty
            // list, not null.
            IList<AccountSaleOrderInfo> list = new List<AccountSaleOrderInfo>();

            Hashtable hashTable = new Hashtable();
            // Only status-1 orders are loaded.
            hashTable.Add(Model.ARule.AccountSaleOrderInfo.订单状态, 1);
			// The game and server filter is added only when the user has entries. A user with an
			// empty or null list sees every status-1 order.
			if (user.GameAndServerList != null && user.GameAndServerList.Count > 0)
			{	
			    hashTable.Add(Model.ARule.AccountSaleOrderInfo.游戏服务器, user.GameAndServerList);
			}
            DataSet dataset = DAL.AccountManage.AccountSaleOrderList(hashTable);

            if (dataset == null || dataset.Tables.Count <= 0)
                return list;
            DataTable table = dataset.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                AccountSaleOrderInfo info = new AccountSaleOrderInfo();
                info.AccountInfoGuid = table.Rows[i]["AccountInfoGuid"] != DBNull.Value ? (Guid)(table.Rows[i]["AccountInfoGuid"]) : Guid.Empty;
                info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)(table.Rows[i]["Guid"]) : Guid.Empty;
                info.Address = table.Rows[i]["Address"] != DBNull.Value ? table.Rows[i]["Address"].ToString() : string.Empty;
                info.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : string.Empty;
                info.CouponCode = table.Rows[i]["CouponCode"] != DBNull.Value ? table.Rows[i]["CouponCode"].ToString() : string.Empty;
                info.CouponStatus = table.Rows[i]["CouponStatus"] != DBNull.Value ? (int)table.Rows[i]["CouponStatus"] : 0;
                info.CouponValue = table.Rows[i]["CouponValue"] != DBNull.Value ? (decimal)table.Rows[i]["CouponValue"] : 0;
                info.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue;
                info.FromUrl = table.Rows[i]["FromUrl"] != DBNull.Value ? table.Rows[i]["FromUrl"].ToString() : string.Empty;
                info.FullName = table.Rows[i]["FullName"] != DBNull.Value ? table.Rows[i]["FullName"].ToString() : string.Empty;
                info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : string.Empty;
                info.IP = table.Rows[i]["IP"] != DBNull.Value ? table.Rows[i]["IP"].ToString() : string.Empty;
                info.OperateName = table.Rows[i]["OperateName"] != DBNull.Value ? table.Rows[i]["OperateName"].ToString() : string.Empty;
                info.OrderType = table.Rows[i]["OrderType"] != DBNull.Value ? (int)table.Rows[i]["OrderType"] : 0;
                info.PayMethod = table.Rows[i]["PayMethod"] != DBNull.Value ? table.Rows[i]["PayMethod"].ToString() : string.Empty;
                info.PaypalEmail = table.Rows[i]["PaypalEmail"] != DBNull.Value ? table.Rows[i]["PaypalEmail"].ToString() : string.Empty;
                info.Phone = table.Rows[i]["Phone"] != DBNull.Value ? table.Rows[i]["Phone"].ToString() : string.Empty;
                info.Remark = table.Rows[i]["Remark"] != DBNull.Value ? table.Rows[i]["Remark"].ToString() : string.Empty;
                info.SaleTotalPrice = table.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)table.Rows[i]["SaleTotalPrice"] : 0;
                info.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)table.Rows[i]["SaleTotalValue"] : 0;
                info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;
                info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                list.Add(info);
            }
            // Unlike Search and OrderInfoListSelect, this reader disposes the table and DataSet
            // after copying the rows.
            table.Dispose();
            dataset.Dispose();

            return list;
        }

        /// <summary>
        /// 订单付款
        /// </summary>
        /// <param name="paymentinfo">付款信息</param>
        /// <param name="operateuser">操作用户，后台必须写，前台不写</param>
        /// <returns></returns>
        public static bool OrderPayMent(PaymentPaypal paymentinfo, SysUser operateuser)
        {
            // Both the payment Guid and its order Guid are required. An operator, when given, is
            // stamped on the payment as OperateUserName.
            if (paymentinfo.Guid == Guid.Empty || paymentinfo.GuidOrder == Guid.Empty)
                return false;
            if (operateuser != null)
                paymentinfo.OperateUserName = operateuser.Username;
            // The log time is taken as UTC plus eight hours, before any writes.
            DateTime createtime = DateTime.UtcNow.AddHours(8);
            //插入付款信息
            bool result = DAL.AccountManage.InsertPaymentPaypal(paymentinfo);

            // The payment row is inserted before the order's status is checked. A payment for a
            // missing order, or for one not in status 0, is still stored while the method returns
            // false.
            if (!result)
                return false;
            //订单要变为待处理状态
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(paymentinfo.GuidOrder);
            // Only an order in status 0 can be paid. Any other status stops here, after the
            // payment insert.
            if (orderinfo == null || orderinfo.Status != 0)
                return false;

            Hashtable param = new Hashtable();
            // Payment moves the order to status 1 and clears its operator name, so no one holds
            // the order afterwards.
            param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, 1);  //待处理状态
            param.Add(Model.ARule.AccountSaleOrderInfo.操作用户名, string.Empty);
            bool result1 = DAL.AccountManage.AccountSaleOrderUpdate(param, paymentinfo.GuidOrder);
            if (!result1)
                return false;

            //是否能下架账号我们得知道
            bool update = true;
            // AccountListSearch reads its filter from this hashtable, and its results are read
            // back from the same table: the DataSet under 查询数据 and the count under 记录总数, which
            // starts at 0.
            Hashtable ht = new Hashtable();
            ht[Model.ARule.AccountInfo.账号GUID] = orderinfo.AccountInfoGuid;
            ht[Model.ARule.AccountInfo.记录总数] = 0;
            DAL.AccountManage.AccountListSearch(ht, false, false);
            DataSet solredset = ht[Model.ARule.AccountInfo.查询数据] as DataSet;
            // The count is cast with (int), so whatever is stored under 记录总数 must be a boxed int.
            int solredtotalcount = (int)ht[Model.ARule.AccountInfo.记录总数];
            DataTable soldtable = null;
            if (solredset != null && solredset.Tables.Count > 0)
                soldtable = solredset.Tables[0];
            // soldtable stays null when no DataSet or table comes back, and then the sale type
            // is treated as unknown.
            if (soldtable != null && soldtable.Rows.Count > 0)
            {
                // A DBNull sale type becomes -1. Only sale type 3 stops the sale-type change; -1
                // and every other value let it go ahead.
                int saletype = soldtable.Rows[0]["AccountSaleType"] == DBNull.Value ? -1 : (int)soldtable.Rows[0]["AccountSaleType"];
                if (saletype != -1)
                {
                    //如果这个账号是搜索来的，并且出售类型等于租用，所以我不应变更出售类型
                    if (saletype == 3)
                        update = false;
                }
            }

            //变更账号出售类型
            Hashtable aparam = new Hashtable();
            // When update is true the account gets 出售类型 2 as well as 可见状态 1. For sale type 3, only
            // visibility is written.
            if (update)
                aparam.Add(Model.ARule.AccountInfo.出售类型, 2);
            aparam.Add(Model.ARule.AccountInfo.可见状态, 1);

            // A failed account update returns false. By then the payment and the order's status 1
            // are already stored.
            bool result2 = DAL.AccountManage.AccountUpdate(aparam, orderinfo.AccountInfoGuid);
            if (!result2)
                return false;

            if (result1 && result2)
            {
                if (Common.RunAtForm)
                {
                    // The in-memory order is brought in line with the row, so the Add event
                    // carries status 1 and no operator.
                    orderinfo.Status = 1;
                    orderinfo.OperateName = string.Empty;
                    Trigger.AccountSaleOrderCall(EventType.Add, null, orderinfo);

                    AccountOrderLog log = new AccountOrderLog();
                    // LogAdd replaces this CreateTime with its own DateTime.Now, so the
                    // UTC-plus-eight value is not the one that gets stored.
                    log.CreateTime = createtime;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = paymentinfo.GuidOrder;
                    log.OrderStatus = 1;
                    // The text tells a manual receipt ('手工收款') from an interface payment ('接口付款'),
                    // and the author falls back to 'system' when no operator is given.
                    log.LogContent = operateuser != null ? "手工收款" : "接口付款";
                    log.CreateUsername = operateuser == null ? "system" : operateuser.Username;

                    LogAdd(log);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// 完成订单
        /// </summary>
        /// <param name="args">订单参数</param>
        /// <param name="operateuser">操作用户</param>
        /// <returns></returns>
        public static bool OrderComplete(AccountOrderHandleArgs args, SysUser operateuser)
        {
            // Only orders in status 1 or 6 can be completed. Any other status, or a missing order,
            // returns false with nothing written.
            if (args.OrderGuid == Guid.Empty)
                return false;
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(args.OrderGuid);
            if(orderinfo==null || (orderinfo.Status!=1 && orderinfo.Status!=6))
                return false;

            Hashtable param = new Hashtable();
            param.Add(Model.ARule.AccountSaleOrderInfo.操作用户名, string.Empty);
            // The order is set to status 2 with its operator cleared. This happens before the
            // account is read.
            param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, 2);  //改为已完成

            bool result1 = DAL.AccountManage.AccountSaleOrderUpdate(param, orderinfo.Guid);

            if (!result1)
                return false;
            // Local time is used for both the account's 修改时间 and the log. This differs from the
            // UTC-plus-eight value used in Edit.
            DateTime time = System.DateTime.Now;
            //出售类型已售
            Hashtable aparam = new Hashtable();
            bool update = true;
            // A missing account returns false, but only after the order has already been moved to
            // status 2.
            AccountInfo info = DAL.AccountManage.AccountSelect(orderinfo.AccountInfoGuid, false, false);
            if (info != null)
            {
                // Same sale-type rule as Edit's move into status 2: type 2 becomes 1, type 3 skips
                // the account update entirely, and any other type becomes 2. Visibility is set to
                // 1 in every case.
                if (info.AccountSaleType == 2)
                    aparam.Add(Model.ARule.AccountInfo.出售类型, 1);
                else if (info.AccountSaleType == 3)
                    update = false;
                else
                    aparam.Add(Model.ARule.AccountInfo.出售类型, 2);
                aparam.Add(Model.ARule.AccountInfo.可见状态, 1);
            }
            else
                return false;
            // The order link is cleared and the modification time is set. Both are written only
            // when update is true.
            aparam.Add(Model.ARule.AccountInfo.订单GUID, string.Empty);
            aparam.Add(Model.ARule.AccountInfo.修改时间, time);

            // result2 starts as true, so skipping the account write for sale type 3 still counts
            // as success.
            bool result2 = true;
            if (update)
            {
                result2 = DAL.AccountManage.AccountUpdate(aparam, orderinfo.AccountInfoGuid);
                // ClearValue runs only together with the account update, so the property values of
                // a type-3 account are kept.
                ClearValue(orderinfo.AccountInfoGuid);
            }

            if (result1 && result2)
            {
                if (Common.RunAtForm)
                {
                    // The Remove event carries the status the order was loaded with, because the
                    // in-memory status is not changed to 2.
                    Trigger.AccountSaleOrderCall(EventType.Remove, null, orderinfo);

                    AccountOrderLog log = new AccountOrderLog();
                    log.CreateTime = time;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = orderinfo.Guid;
                    log.OrderStatus = 2;
                    if (args.Log != null && args.Log != string.Empty)
                        log.LogContent = "设置完成。备注[" + args.Log + "]";
                    else
                        log.LogContent = "设置完成。";
                    // With Common.RunAtForm set, operateuser must be non-null, because its
                    // Username is read without a check.
                    log.CreateUsername = operateuser.Username;

                    LogAdd(log);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 订单退款
        /// </summary>
        /// <param name="args">订单参数</param>
        /// <param name="operateuser">操作用户</param>
        /// <returns></returns>
        public static bool OrderRefund(AccountOrderHandleArgs args, SysUser operateuser)
        {
            if (args.OrderGuid == Guid.Empty)
                return false;
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(args.OrderGuid);
            // A refund is refused from status 0, 2, 3 or 4. It is allowed from 1, 5, 6 or any
            // other value.
            if (orderinfo == null || orderinfo.Status == 0 || orderinfo.Status==2 || orderinfo.Status==4 || orderinfo.Status==3)
                return false;

            Hashtable param = new Hashtable();
            param.Add(Model.ARule.AccountSaleOrderInfo.操作用户名, string.Empty);
            param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, 3);  //改为已退款

            // The order goes to status 3 with its operator cleared before the account is touched.
            bool result1 = DAL.AccountManage.AccountSaleOrderUpdate(param, orderinfo.Guid);

            if (!result1)
                return false;
            Hashtable aparam = new Hashtable();
            // Regardless of the account's current sale type, 出售类型 becomes 1 and SortAndIndexID
            // becomes -2. Visibility and the order link are left as they are.
            aparam.Add(Model.ARule.AccountInfo.出售类型, 1);
            aparam.Add(Model.ARule.AccountInfo.SortAndIndexID, -2);

            // A failed account update makes the method return false after the order is already in
            // status 3.
            bool result2 = DAL.AccountManage.AccountUpdate(aparam, orderinfo.AccountInfoGuid);

            if (result1 && result2)
            {
                if (Common.RunAtForm)
                {
                    // The Remove event and the log are produced only when Common.RunAtForm is
                    // true.
                    Trigger.AccountSaleOrderCall(EventType.Remove, null, orderinfo);

                    AccountOrderLog log = new AccountOrderLog();
                    log.CreateTime = DateTime.Now;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = orderinfo.Guid;
                    log.OrderStatus = 3;
                    if (args.Log != null && args.Log != string.Empty)
                        log.LogContent = "设置退款。备注[" + args.Log + "]";
                    else
                        log.LogContent = "设置退款。";
                    // operateuser must be non-null when Common.RunAtForm is set.
                    log.CreateUsername = operateuser.Username;

                    LogAdd(log);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 订单作废
        /// </summary>
        /// <param name="args">订单参数</param>
        /// <param name="operateuser">操作用户</param>
        /// <returns></returns>
        public static bool OrderInvalid(AccountOrderHandleArgs args, SysUser operateuser)
        {
            if (args.OrderGuid == Guid.Empty)
                return false;
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(args.OrderGuid);
            // Voiding is refused from status 0, 2 or 4. Unlike a refund, an already refunded order
            // (status 3) can still be voided.
            if (orderinfo == null || orderinfo.Status == 0 || orderinfo.Status==2 || orderinfo.Status==4)
                return false;

            Hashtable param = new Hashtable();
            param.Add(Model.ARule.AccountSaleOrderInfo.操作用户名, string.Empty);
            param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, 4);  //改为已作废

            bool result1 = DAL.AccountManage.AccountSaleOrderUpdate(param, orderinfo.Guid);

            if (!result1)
                return false;

            Hashtable aparam = new Hashtable();
            // The account change is the same as in OrderRefund: sale type 1 and SortAndIndexID -2,
            // whatever the account held before.
            aparam.Add(Model.ARule.AccountInfo.出售类型, 1);
            aparam.Add(Model.ARule.AccountInfo.SortAndIndexID, -2);
            

            bool result2 = DAL.AccountManage.AccountUpdate(aparam, orderinfo.AccountInfoGuid);

            if (result1 && result2)
            {
                if (Common.RunAtForm)
                {
                    // The event and log text follow the refund pattern, with status 4 and '设置作废'.
                    Trigger.AccountSaleOrderCall(EventType.Remove, null, orderinfo);

                    AccountOrderLog log = new AccountOrderLog();
                    log.CreateTime = DateTime.Now;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = orderinfo.Guid;
                    log.OrderStatus = 4;
                    if (args.Log != null && args.Log != string.Empty)
                        log.LogContent = "设置作废。备注[" + args.Log + "]";
                    else
                        log.LogContent = "设置作废。";
                    // operateuser must be non-null on this path.
                    log.CreateUsername = operateuser.Username;

                    LogAdd(log);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 订单欺诈
        /// </summary>
        /// <param name="args">订单参数</param>
        /// <param name="operateuser">操作用户</param>
        /// <returns></returns>
        public static bool OrderCheat(AccountOrderHandleArgs args, SysUser operateuser)
        {
            if (args.OrderGuid == Guid.Empty)
                return false;
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(args.OrderGuid);
            // Fraud marking is refused from status 2, 4 or 5. Status 0 is allowed here, unlike in
            // refund, void and problem.
            if (orderinfo == null || orderinfo.Status == 2 || orderinfo.Status == 4 || orderinfo.Status == 5)
                return false;

            Hashtable param = new Hashtable();
            param.Add(Model.ARule.AccountSaleOrderInfo.操作用户名, string.Empty);
            param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, 5);  //改为欺诈单

            bool result1 = DAL.AccountManage.AccountSaleOrderUpdate(param, orderinfo.Guid);

            if (!result1)
                return false;
            // The in-memory status is set to 5 before this first Remove event, which is raised
            // whether or not Common.RunAtForm is set.
            orderinfo.Status = 5;
            Trigger.AccountSaleOrderCall(EventType.Remove, null, orderinfo);

            Hashtable aparam = new Hashtable();
            // The account change is the same as for refund and void, and it is applied after the
            // first event has already been raised.
            aparam.Add(Model.ARule.AccountInfo.出售类型, 1);
            aparam.Add(Model.ARule.AccountInfo.SortAndIndexID, -2);

            bool result2 = DAL.AccountManage.AccountUpdate(aparam, orderinfo.AccountInfoGuid);

            if (result1 && result2)
            {
                if (Common.RunAtForm)
                {
                    // With Common.RunAtForm, a second Remove event is raised after the account
                    // update has succeeded.
                    Trigger.AccountSaleOrderCall(EventType.Remove, null, orderinfo);

                    AccountOrderLog log = new AccountOrderLog();
                    log.CreateTime = DateTime.Now;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = orderinfo.Guid;
                    log.OrderStatus = 5;
                    if (args.Log != null && args.Log != string.Empty)
                        log.LogContent = "设置欺诈。备注[" + args.Log + "]";
                    else
                        log.LogContent = "设置欺诈。";
                    // operateuser must be non-null on this path.
                    log.CreateUsername = operateuser.Username;

                    LogAdd(log);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 修改订单操作用户
        /// </summary>
        /// <param name="orderguid">订单GUID</param>
        /// <param name="operater">操作用户</param>
        /// <returns></returns>
        public static bool Lock(Guid orderguid, SysUser operater,bool enforce)
        {
            // Both lock paths need an operator, and the order must exist. Otherwise false is
            // returned without writing.
            if (operater == null)
                return false;
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(orderguid);
            if (orderinfo == null)
                return false;
            Hashtable param = new Hashtable();
            // 操作用户名 is overwritten whatever its current value. enforce changes only the log text,
            // not whether the lock is taken.
            param.Add(Model.ARule.AccountSaleOrderInfo.操作用户名, operater.Username);
            if (DAL.AccountManage.AccountSaleOrderUpdate(param, orderguid))
            {
                orderinfo.OperateName = operater.Username;
                // The Edit event is raised without regard to Common.RunAtForm and carries the new
                // operator name.
                Trigger.AccountSaleOrderCall(EventType.Edit, null, orderinfo);

                if (operater != null)
                {
                    AccountOrderLog log = new AccountOrderLog();
                    log.CreateTime = DateTime.Now;
                    log.CreateUsername = operater.Username;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = orderinfo.Guid;
                    log.OrderStatus = orderinfo.Status;
                    // The log records the order's current status name, with '强制签收订单' for a forced
                    // lock and '签收订单' otherwise.
                    if (enforce)
                        log.LogContent = "强制签收订单。[订单状态：" + ((Arguments.Named.AccountSaleOrderStatus)orderinfo.Status).ToString()+"]";
                    else
                        log.LogContent = "签收订单。[订单状态：" + ((Arguments.Named.AccountSaleOrderStatus)orderinfo.Status).ToString() + "]";
                    LogAdd(log);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// 释放锁定操作用户
        /// </summary>
        /// <param name="orderguid">订单GUID</param>
        /// <returns></returns>
        public static bool UnLock(Guid orderguid, SysUser operater)
        {
            // UnLock also needs an operator argument, although only the order's operator column is
            // cleared.
            if (operater == null)
                return false;
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(orderguid);
            if (orderinfo == null)
                return false;
            Hashtable param = new Hashtable();
            // The operator name is cleared to an empty string. The Edit event follows, and no log
            // row is written for an unlock.
            param.Add(Model.ARule.AccountSaleOrderInfo.操作用户名, "");
            if (DAL.AccountManage.AccountSaleOrderUpdate(param, orderguid))
            {
                orderinfo.OperateName = "";
                Trigger.AccountSaleOrderCall(EventType.Edit, null, orderinfo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加销售单日志
        /// </summary>
        /// <param name="log">日志实体</param>
        /// <returns></returns>
        public static bool LogAdd(AccountOrderLog log)
        {
            if (log == null)
                return false;
            // A Guid is generated only when the caller left it empty. Callers in this class always
            // set one before calling.
            if (log.Guid == Guid.Empty)
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
            // CreateTime is always replaced with local DateTime.Now, whatever the caller set.
            log.CreateTime = DateTime.Now;
            return DAL.AccountManage.AccountOrderLogAdd(log);

        }

        /// <summary>
        /// 添加销售单日志
        /// </summary>
        /// <param name="log">日志实体</param>
        /// <param name="operater">操作用户</param>
        /// <returns></returns>
        public static bool LogAdd(AccountOrderLog log, SysUser operater)
        {
            // Same as the one-argument overload, but a given operator also overwrites
            // CreateUsername. A null operator keeps the caller's value.
            if (log == null)
                return false;
            if (log.Guid == Guid.Empty)
                log.Guid = PickGold.Database.Common.NewDateCombine().Value;
            log.CreateTime = DateTime.Now;
            if (operater != null)
                log.CreateUsername = operater.Username;
            return DAL.AccountManage.AccountOrderLogAdd(log);
        }

        /// <summary>
        ///  获取订单日志列表
        /// </summary>
        /// <param name="guid">订单GUID</param>
        /// <returns></returns>
        public static IList<AccountOrderLog> LogListGet(Guid guid)
        {
            // An empty Guid or no table gives null. An order with no log rows gives an empty list.
            if (guid == Guid.Empty)
                return null;
            DataSet dataset = DAL.AccountManage.AccountOrderLogListSelect(guid);
            if (dataset == null || dataset.Tables.Count <= 0)
                return null;
            DataTable table = dataset.Tables[0];
            IList<AccountOrderLog> loglist = new List<AccountOrderLog>();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                AccountOrderLog log = new AccountOrderLog();
                log.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)(table.Rows[i]["CreateTime"]) : DateTime.MinValue;
                log.CreateUsername = table.Rows[i]["CreateUsername"] != DBNull.Value ? table.Rows[i]["CreateUsername"].ToString() : string.Empty;
                log.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)(table.Rows[i]["Guid"]) : Guid.Empty;
                log.GuidOrder = table.Rows[i]["GuidOrder"] != DBNull.Value ? (Guid)(table.Rows[i]["GuidOrder"]) : Guid.Empty;
                log.LogContent = table.Rows[i]["LogContent"] != DBNull.Value ? table.Rows[i]["LogContent"].ToString() : string.Empty;
                // A null OrderStatus column becomes 0. The column is cast directly, so it must
                // hold an int.
                log.OrderStatus = table.Rows[i]["OrderStatus"] != DBNull.Value ? (int)table.Rows[i]["OrderStatus"] : 0;
                loglist.Add(log);
            }
            return loglist;
        }

        /// <summary>
        /// 清除账号扩展属性
        /// </summary>
        /// <param name="accountguid">账号GUID</param>
        /// <returns></returns>
        public static bool ClearValue(Guid accountguid)
        {
            // An empty Guid returns false without calling the DAL. Otherwise the property values
            // of kind 2 for this account are cleared.
            if (accountguid == Guid.Empty)
                return false;
            return DAL.AccountManage.AccountPropertyValueClear(accountguid, 2);
        }

        /// <summary>
        /// 订单问题
        /// </summary>
        /// <param name="args">订单参数</param>
        /// <param name="operateuser">操作用户</param>
        /// <returns></returns>
        public static bool OrderProblem(AccountOrderHandleArgs args, SysUser operateuser)
        {
            if (args.OrderGuid == Guid.Empty)
                return false;
            AccountSaleOrderInfo orderinfo = DAL.AccountManage.AccountSaleOrderSelect(args.OrderGuid);
            // A problem flag is refused only from status 0 or 4. Completed, refunded, fraud and
            // existing problem orders can all be set to 6.
            if (orderinfo == null || orderinfo.Status == 0 || orderinfo.Status == 4)
                return false;

            Hashtable param = new Hashtable();
            param.Add(Model.ARule.AccountSaleOrderInfo.操作用户名, string.Empty);
            param.Add(Model.ARule.AccountSaleOrderInfo.订单状态, 6);  //改为问题单

            // Status 6 is written with the operator cleared. Such orders are the ones
            // GetProblemOrderList later loads.
            bool result1 = DAL.AccountManage.AccountSaleOrderUpdate(param, orderinfo.Guid);

            if (!result1)
                return false;
            Hashtable aparam = new Hashtable();
            // The account change is the same as for refund, void and fraud.
            aparam.Add(Model.ARule.AccountInfo.出售类型, 1);
            aparam.Add(Model.ARule.AccountInfo.SortAndIndexID, -2);

            bool result2 = DAL.AccountManage.AccountUpdate(aparam, orderinfo.AccountInfoGuid);

            if (result1 && result2)
            {
                if (Common.RunAtForm)
                {
                    Trigger.AccountSaleOrderCall(EventType.Remove, null, orderinfo);

                    AccountOrderLog log = new AccountOrderLog();
                    log.CreateTime = DateTime.Now;
                    log.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    log.GuidOrder = orderinfo.Guid;
                    log.OrderStatus = 6;
                    if (args.Log != null && args.Log != string.Empty)
                        log.LogContent = "设置问题单。备注[" + args.Log + "]";
                    else
                        log.LogContent = "设置问题单。";
                    // operateuser must be non-null when Common.RunAtForm is set.
                    log.CreateUsername = operateuser.Username;

                    LogAdd(log);
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// 订单追踪
        /// </summary>
        /// <param name="query">订单追踪查询参数</param>
        /// <returns></returns>
        public static AccountOrderTrackingEntity AccountOrderTracking(AccountOrderTracingQuery query)
        {
            // A null query returns null. Any other query, even one with no criteria, returns an
            // entity.
            if (query == null)
                return null;

            // One typed dictionary carries the filters for both the sale-order and the stock-order
            // queries, so both use the same criteria.
            Dictionary<Model.ARule.AccountOrderTracking, object> hashtable = new Dictionary<Model.ARule.AccountOrderTracking, object>();
            if (!string.IsNullOrEmpty(query.AccountOrderCode))
                hashtable.Add(Model.ARule.AccountOrderTracking.SaleOrderCode, query.AccountOrderCode);
            if (!string.IsNullOrEmpty(query.Email))
                hashtable.Add(Model.ARule.AccountOrderTracking.Email, query.Email);
            // The status and site filters are added only when their lists are non-null and
            // non-empty.
            if (query.OrderStatus != null && query.OrderStatus.Count > 0)
                hashtable.Add(Model.ARule.AccountOrderTracking.OrderStatus, query.OrderStatus);
            if (query.WebSiteMarkList != null && query.WebSiteMarkList.Count > 0)
                hashtable.Add(Model.ARule.AccountOrderTracking.Websites, query.WebSiteMarkList);
            DataTable tablesaleOrder = DAL.AccountManage.AccountSaleOrderTracking(hashtable);

            IList<AccountSaleOrderInfo> saleOrderlist = new List<AccountSaleOrderInfo>();
            // No table or no rows leaves the list empty, so the entity never holds a null sale
            // list.
            if (tablesaleOrder != null && tablesaleOrder.Rows.Count > 0)
            {
                for (int i = 0; i < tablesaleOrder.Rows.Count; i++)
                {
                    AccountSaleOrderInfo info = new AccountSaleOrderInfo();
                    info.Guid = tablesaleOrder.Rows[i]["Guid"] != DBNull.Value ? (Guid)(tablesaleOrder.Rows[i]["Guid"]) : Guid.Empty;
                    info.AccountInfoGuid = tablesaleOrder.Rows[i]["AccountInfoGuid"] != DBNull.Value ? (Guid)(tablesaleOrder.Rows[i]["AccountInfoGuid"]) : Guid.Empty;
                    info.Address = tablesaleOrder.Rows[i]["Address"] != DBNull.Value ? tablesaleOrder.Rows[i]["Address"].ToString() : string.Empty;
                    info.Code = tablesaleOrder.Rows[i]["Code"] != DBNull.Value ? tablesaleOrder.Rows[i]["Code"].ToString() : string.Empty;
                    info.CouponCode = tablesaleOrder.Rows[i]["CouponCode"] != DBNull.Value ? tablesaleOrder.Rows[i]["CouponCode"].ToString() : string.Empty;
                    info.CouponStatus = tablesaleOrder.Rows[i]["CouponStatus"] != DBNull.Value ? (int)tablesaleOrder.Rows[i]["CouponStatus"] : 0;
                    info.CouponValue = tablesaleOrder.Rows[i]["CouponValue"] != DBNull.Value ? (decimal)tablesaleOrder.Rows[i]["CouponValue"] : 0;
                    info.CreateTime = tablesaleOrder.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)tablesaleOrder.Rows[i]["CreateTime"] : DateTime.MinValue;
                    info.FullName = tablesaleOrder.Rows[i]["FullName"] != DBNull.Value ? tablesaleOrder.Rows[i]["FullName"].ToString() : string.Empty;
                    info.GameServerCode = tablesaleOrder.Rows[i]["GameServerCode"] != DBNull.Value ? tablesaleOrder.Rows[i]["GameServerCode"].ToString() : string.Empty;
                    info.IP = tablesaleOrder.Rows[i]["IP"] != DBNull.Value ? tablesaleOrder.Rows[i]["IP"].ToString() : string.Empty;
                    info.OrderType = tablesaleOrder.Rows[i]["OrderType"] != DBNull.Value ? (int)tablesaleOrder.Rows[i]["OrderType"] : 0;
                    info.PayMethod = tablesaleOrder.Rows[i]["PayMethod"] != DBNull.Value ? tablesaleOrder.Rows[i]["PayMethod"].ToString() : string.Empty;
                    info.PaypalEmail = tablesaleOrder.Rows[i]["PaypalEmail"] != DBNull.Value ? tablesaleOrder.Rows[i]["PaypalEmail"].ToString() : string.Empty;
                    info.Phone = tablesaleOrder.Rows[i]["Phone"] != DBNull.Value ? tablesaleOrder.Rows[i]["Phone"].ToString() : string.Empty;
                    info.Remark = tablesaleOrder.Rows[i]["Remark"] != DBNull.Value ? tablesaleOrder.Rows[i]["Remark"].ToString() : string.Empty;
                    info.SaleTotalPrice = tablesaleOrder.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)tablesaleOrder.Rows[i]["SaleTotalPrice"] : 0;
                    info.SaleTotalValue = tablesaleOrder.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)tablesaleOrder.Rows[i]["SaleTotalValue"] : 0;
                    info.Status = tablesaleOrder.Rows[i]["Status"] != DBNull.Value ? (int)tablesaleOrder.Rows[i]["Status"] : 0;
                    info.WebSiteMark = tablesaleOrder.Rows[i]["WebSiteMark"] != DBNull.Value ? tablesaleOrder.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                    saleOrderlist.Add(info);
                }
            }

            // Stock orders are read with the same filter dictionary. Again, no table gives an
            // empty list.
            DataTable tablestockOrder = DAL.AccountManage.AccountStockOrderTracking(hashtable);
            IList<AccountStockOrderInfo> stockOrderList = new List<AccountStockOrderInfo>();
            if (tablestockOrder != null && tablestockOrder.Rows.Count > 0)
            {
                for (int i = 0; i < tablestockOrder.Rows.Count; i++)
                {
                    AccountStockOrderInfo info = new AccountStockOrderInfo();
                    info.AccountInfoGuid = tablestockOrder.Rows[i]["AccountInfoGuid"] != DBNull.Value ? (Guid)(tablestockOrder.Rows[i]["AccountInfoGuid"]) : Guid.Empty;
                    info.Address = tablestockOrder.Rows[i]["Address"] != DBNull.Value ? tablestockOrder.Rows[i]["Address"].ToString() : string.Empty;
                    info.AskingPrice = tablestockOrder.Rows[i]["AskingPrice"] != DBNull.Value ? (decimal)tablestockOrder.Rows[i]["AskingPrice"] : 0;
                    info.Code = tablestockOrder.Rows[i]["Code"] != DBNull.Value ? tablestockOrder.Rows[i]["Code"].ToString() : string.Empty;
                    info.CreateTime = tablestockOrder.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)tablestockOrder.Rows[i]["CreateTime"] : DateTime.MinValue;
                    info.FullName = tablestockOrder.Rows[i]["FullName"] != DBNull.Value ? tablestockOrder.Rows[i]["FullName"].ToString() : string.Empty;
                    info.GameServerCode = tablestockOrder.Rows[i]["GameServerCode"] != DBNull.Value ? tablestockOrder.Rows[i]["GameServerCode"].ToString() : string.Empty;
                    info.GivingPrice = tablestockOrder.Rows[i]["GivingPrice"] != DBNull.Value ? (decimal)tablestockOrder.Rows[i]["GivingPrice"] : 0;
                    info.Guid = tablestockOrder.Rows[i]["Guid"] != DBNull.Value ? (Guid)(tablestockOrder.Rows[i]["Guid"]) : Guid.Empty;
                    info.IP = tablestockOrder.Rows[i]["IP"] != DBNull.Value ? tablestockOrder.Rows[i]["IP"].ToString() : string.Empty;
                    info.OrderType = tablestockOrder.Rows[i]["OrderType"] != DBNull.Value ? (int)tablestockOrder.Rows[i]["OrderType"] : 0;
                    info.PayMethod = tablestockOrder.Rows[i]["PayMethod"] != DBNull.Value ? tablestockOrder.Rows[i]["PayMethod"].ToString() : string.Empty;
                    // Stock rows keep the buyer's address in an Email column, and it is copied
                    // into PaypalEmail.
                    info.PaypalEmail = tablestockOrder.Rows[i]["Email"] != DBNull.Value ? tablestockOrder.Rows[i]["Email"].ToString() : string.Empty;
                    info.Phone = tablestockOrder.Rows[i]["Phone"] != DBNull.Value ? tablestockOrder.Rows[i]["Phone"].ToString() : string.Empty;
                    info.Status = tablestockOrder.Rows[i]["Status"] != DBNull.Value ? (int)tablestockOrder.Rows[i]["Status"] : 0;
                    info.StockTotalValue = tablestockOrder.Rows[i]["StockTotalValue"] != DBNull.Value ? (decimal)tablestockOrder.Rows[i]["StockTotalValue"] : 0;
                    info.WebSiteMark = tablestockOrder.Rows[i]["WebSiteMark"] != DBNull.Value ? tablestockOrder.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                    stockOrderList.Add(info);
                }
            }
            // The entity always carries two lists, either of which may be empty.
            AccountOrderTrackingEntity entity = new AccountOrderTrackingEntity();
            entity.SaleAccountOrderList = saleOrderlist;
            entity.StockOrderList = stockOrderList;

            return entity;
        }
    }
}
