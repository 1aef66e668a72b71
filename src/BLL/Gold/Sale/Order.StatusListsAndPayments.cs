/*
 * Serves the gold sale order back office: operator-filtered views of the cached order lists, a
 * count of orders per status, a paged order search, stock-out of an order across its game account
 * parts, sync updates, and recording payments. The list methods read CacheManager lists. In the
 * form host, when an operator is given, they keep only the orders on sites and servers that
 * operator may see. OutStorage checks the requested amount against what the order still owes and
 * adjusts the storage handle log. It then writes one stock-out per part through
 * SaleOrderOperation. After that it sends mail, notifies CRM, refreshes the sending cache and
 * fires the storage and sale value triggers. PaymentPaypalSet tries the order guid against the
 * gold, PL, account and epic order stores in turn, then records the payment, moves the order out
 * of WaitAssign and logs it. Common.RunAtForm and Common.RunAtCrm decide which cache, trigger and
 * CRM side effects run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Net;
using Arguments;
using static Arguments.Named;
using BLL.CRM;
using static BLL.DAL;
using Entity;
using IOSS3.Item.Model;
using IOSS3.Item.SQLServerDAL;
using Model;
using PickGold.Database;
using SQLServerImp;
using BLL.Event;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 订单管理
    /// </summary>
    public partial class Order : IBusiness.RemotingObject, IBusiness.Gold.Sale.IOrder
    {
        /// <summary>
        /// 金币订单信息发货列表【包括状态16】
        /// </summary>
        /// <returns></returns>
        public IList<SaleOrderInfo> GetSendingList(SysUser operater)
        {
            // Outside the form host, the whole cached sending list is returned as is, with no
            // per-operator filter. A null operator gets the same result, so callers get the shared
            // cache list itself rather than a copy.
            if (!Common.RunAtForm)
                return CacheManager.GoldSaleOrderSendingList;
            if (operater == null)
                return CacheManager.GoldSaleOrderSendingList;

            // An order is kept only when both checks pass: its WebSiteMark, lower-cased, must be
            // in the operator's site list, and its GameServerCode must be in the operator's
            // game/server list. Because only the order side is lower-cased, the site list matches
            // only lower-case entries, while server codes must match exactly.
            IList<SaleOrderInfo> allneworders = CacheManager.GoldSaleOrderSendingList;
            IList<SaleOrderInfo> neworders = new List<SaleOrderInfo>();
            for (int i = 0; i < allneworders.Count; ++i)
            {
                if (operater.WebSiteMarkList.Contains(allneworders[i].WebSiteMark.ToLower()) && operater.GameAndServerList.Contains(allneworders[i].GameServerCode))
                    neworders.Add(allneworders[i]);
            }
            // The filtered result is a new list, so adding or removing items in it leaves the
            // cache alone. An operator with no matching rights gets an empty list, not null.
            return neworders;
        }
        public static IList<SaleOrderInfo> GetWaitCheckList(SysUser operater)
        {
            // These early returns give the whole wait-check list with no filtering.
            if (!Common.RunAtForm)
                return CacheManager.GoldSaleOrderWaitCheckList;
            if (operater == null)
                return CacheManager.GoldSaleOrderWaitCheckList;
            // Applies the same site and server filter as the sending list, here to the wait-check
            // cache.
            IList<SaleOrderInfo> allneworders = CacheManager.GoldSaleOrderWaitCheckList;
            IList<SaleOrderInfo> neworders = new List<SaleOrderInfo>();
            for (int i = 0; i < allneworders.Count; ++i)
            {
                if (operater.WebSiteMarkList.Contains(allneworders[i].WebSiteMark.ToLower()) && operater.GameAndServerList.Contains(allneworders[i].GameServerCode))
                    neworders.Add(allneworders[i]);
            }
            return neworders;
        }

        /// <summary>
        /// 金币订单新订单列表【包括状态1】
        /// </summary>
        /// <returns></returns>
        public static IList<SaleOrderInfo> GetNewList(SysUser operater)
        {
            // Outside the form host, or with no operator, the new-order cache is returned
            // unfiltered.
            if (!Common.RunAtForm)
                return CacheManager.GoldSaleOrderNewList;
            if (operater == null)
                return CacheManager.GoldSaleOrderNewList;
            // Keeps only the new orders whose lower-cased site mark and exact server code are both
            // in the operator's lists.
            IList<SaleOrderInfo> allneworders = CacheManager.GoldSaleOrderNewList;
            IList<SaleOrderInfo> neworders = new List<SaleOrderInfo>();
            for (int i = 0; i < allneworders.Count; ++i)
            {
                if (operater.WebSiteMarkList.Contains(allneworders[i].WebSiteMark.ToLower()) && operater.GameAndServerList.Contains(allneworders[i].GameServerCode))
                    neworders.Add(allneworders[i]);
            }
            return neworders;
        }

        /// <summary>
        /// 金币订单发货异常列表【包括状态20和21】
        /// </summary>
        /// <returns></returns>
        public static IList<SaleOrderInfo> GetProblemList(SysUser operater)
        {
            // These early returns give the whole problem list with no filtering.
            if (!Common.RunAtForm)
                return CacheManager.GoldSaleOrderProblemList;
            if (operater == null)
                return CacheManager.GoldSaleOrderProblemList;
            // Filters the problem-order cache by the operator's sites and game servers, the same
            // way as the other lists.
            IList<SaleOrderInfo> allneworders = CacheManager.GoldSaleOrderProblemList;
            IList<SaleOrderInfo> neworders = new List<SaleOrderInfo>();
            for (int i = 0; i < allneworders.Count; ++i)
            {
                if (operater.WebSiteMarkList.Contains(allneworders[i].WebSiteMark.ToLower()) && operater.GameAndServerList.Contains(allneworders[i].GameServerCode))
                    neworders.Add(allneworders[i]);
            }
            return neworders;
        }

        /// <summary>
        /// 获取金币订单按状态的统计结果
        /// </summary>
        /// <param name="args"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static Dictionary<int, int> OrderStatByStatus(GoldSaleOrderQuery args, User operater)
        {
            // A null query gives null, not an empty dictionary, so callers must check before
            // reading counts.
            if (args == null)
                return null;
            // Only criteria that are actually set are passed on. Strings that are null or empty,
            // times equal to DateTime.MinValue, and null or empty arrays are left out, so the DAL
            // gets no key for them and applies no filter. Keys are the column rule names in
            // Model.ARule.SaleOrderInfo.
            Hashtable hashargs = new Hashtable();
            if (args.CharName != null && args.CharName != string.Empty)
                hashargs.Add(Model.ARule.SaleOrderInfo.CharName, args.CharName);
            if (args.Email != null && args.Email != string.Empty)
                hashargs.Add(Model.ARule.SaleOrderInfo.Email, args.Email);
            if (args.EndTime != DateTime.MinValue)
                hashargs.Add(Model.ARule.SaleOrderInfo.EndTime, args.EndTime);
            if (args.GameServers != null && args.GameServers.Length > 0)
                hashargs.Add(Model.ARule.SaleOrderInfo.GameServerCode, args.GameServers);
            if (args.OrderCode != null && args.OrderCode != string.Empty)
                hashargs.Add(Model.ARule.SaleOrderInfo.Code, args.OrderCode);
            if (args.StartTime != DateTime.MinValue)
                hashargs.Add(Model.ARule.SaleOrderInfo.StartTime, args.StartTime);
            if (args.Status != null && args.Status.Length > 0)
                hashargs.Add(Model.ARule.SaleOrderInfo.Status, args.Status);
            if (args.WebSties != null && args.WebSties.Length > 0)
                hashargs.Add(Model.ARule.SaleOrderInfo.WebSiteMark, args.WebSties);

            // Returns null when the DAL gives no DataSet or a DataSet with no tables.
            DataSet ds = SaleOrderOperation.Value.OrderStatByStatus(hashargs);
            if (ds == null || ds.Tables.Count <= 0)
                return null;
            DataTable orderStatusTable = ds.Tables[0];
            Dictionary<int, int> statusResults = new Dictionary<int, int>();
            // Each row maps its status to its totalcount, and DBNull in either column becomes 0.
            // Both columns are cast straight to int. Dictionary.Add rejects repeated keys, so the
            // query must return one row per status.
            for (int i = 0; i < orderStatusTable.Rows.Count; ++i)
                statusResults.Add(orderStatusTable.Rows[i]["status"] != DBNull.Value ? (int)orderStatusTable.Rows[i]["status"] : 0, orderStatusTable.Rows[i]["totalcount"] != DBNull.Value ? (int)orderStatusTable.Rows[i]["totalcount"] : 0);
            // The table and DataSet are disposed once their values are copied into the plain
            // dictionary that is returned.
            orderStatusTable.Dispose();
            ds.Dispose();
            return statusResults;
        }

        public static GoldSaleOrderSearchEntity GoldSaleOrderSearch(GoldSaleOrderQueryArgs args)
        {
            // A null query returns null before any database work.
            if (args == null)
                return null;

            // This search keys its criteria by SaleOrderInfo.Member rather than the ARule names
            // used above. OrderTime is added on every call, even when the caller left it unset.
            Hashtable hashargs = new Hashtable();
            if (!string.IsNullOrEmpty(args.GameServerCode))
                hashargs.Add(SaleOrderInfo.Member.GameServerCode, args.GameServerCode);
            if (args.WebSites != null && args.WebSites.Count > 0)
                hashargs.Add(SaleOrderInfo.Member.WebSiteMark, args.WebSites);
            hashargs.Add(SaleOrderInfo.Member.OrderTime, args.OrderTime);

            //结果集总数
            int sumCount = 0;
            // sumCount comes back by ref as the number of matching rows across all pages. The
            // table holds only the page at PageIndex, with up to PageSize rows.
            DataTable table = SaleOrderOperation.Value.SaleOrderSearch(hashargs, ref sumCount, args.PageSize, args.PageIndex);
            // An empty page returns null rather than an entity with zero pages or an empty list.
            if (table == null || table.Rows.Count == 0)
                return null;

            IList<SaleOrderInfo> itemList = new List<SaleOrderInfo>();

            for (int i = 0; i < table.Rows.Count; i++)
            {
                SaleOrderInfo item = new SaleOrderInfo();

                // Only Code, Fullname, CreateTime and SaleTotalValue are filled in; every other
                // SaleOrderInfo field keeps its default. DBNull strings become empty, a DBNull
                // total becomes 0, and a DBNull CreateTime becomes the fixed 1990-01-01 8:00:00.
                item.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : string.Empty;
                item.Fullname = table.Rows[i]["Fullname"] != DBNull.Value ? table.Rows[i]["Fullname"].ToString() : string.Empty;
                item.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.Parse("1990-01-01 8:00:00");
                item.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)table.Rows[i]["SaleTotalValue"] : 0;

                itemList.Add(item);
            }

            // The page count is sumCount divided by PageSize, rounded up. For example, 45 rows at
            // PageSize 20 gives num 2 with remainder 5, so 3 pages, while 40 rows gives exactly 2.
            // PageSize must be nonzero, since integer division by zero throws.
            int num = sumCount / args.PageSize;
            int pageSumCount = (sumCount % args.PageSize == 0) ? num : num + 1;
            GoldSaleOrderSearchEntity list = new GoldSaleOrderSearchEntity();
            list.PageSumCount = pageSumCount;
            list.SaleOrderList = itemList;

            return list;
        }

        /// <summary>
        /// 进行订单出库处理
        /// </summary>
        /// <param name="handleargs">订单处理参数对象</param>
        public SaleOrderHandleStatus OutStorage(GoldSaleOrderHandleArgs handleargs, SysUser operater)
        {
            // OtherData must be a list of dictionaries, one per game account part. Each carries
            // OrderGuid and PartGuid (Guid), OutValue (decimal), BonusResend, IsStorageCheck
            // (bool), GameServerCode, and StorageValue (decimal) when a stock check is asked for.
            // The casts below throw if a value has another type.
            if (handleargs == null || handleargs.OtherData == null || !(handleargs.OtherData is IList<Dictionary<string, object>>))
                return SaleOrderHandleStatus.AtypismParams;
            IList<Dictionary<string, object>> partitems = (IList<Dictionary<string, object>>)handleargs.OtherData;
            if (!(partitems.Count > 0))
                return SaleOrderHandleStatus.AtypismParams;
            //取得订单信息
            Model.SaleOrderInfo orderinfo = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo((Guid)partitems[0]["OrderGuid"]);
            // The order, and the limits checked below, come from the first part's OrderGuid alone.
            // Each part's own OrderGuid is still the one passed to the DAL and CRM.
            if (orderinfo == null)
                return SaleOrderHandleStatus.AtypismParams;

            bool usableorder = false;
            decimal outAllValue = 0;
            // Adds up OutValue over all parts; a total of zero or less is rejected as bad
            // parameters.
            for (int i = 0; i < partitems.Count; ++i)
                outAllValue += (decimal)partitems[i]["OutValue"];//本次申请出库总数
            if (outAllValue <= 0)
                return SaleOrderHandleStatus.AtypismParams;

            // This is what the order still has to ship: sold plus bonus plus resend, minus what
            // was already given and resend-given. For example, 1000 + 50 + 0 − (300 + 0) = 750. A
            // request of 800 returns OutUpperLimit, 750 sets usableorder because this call ships
            // everything left, and 500 leaves the order partly shipped.
            decimal usabledecimal = orderinfo.SaleTotalValue + orderinfo.BonusValue + orderinfo.ResendNumber - (orderinfo.GivenValue + orderinfo.ResendGivenValue);
            if (outAllValue > usabledecimal)
                return SaleOrderHandleStatus.OutUpperLimit;
            if (usabledecimal == outAllValue)
                usableorder = true;

            int rtnint = 0;
            //出库操作中，生成一张出库单，进行订单、游戏账号、明细表三者的更新
            int oldstatus = orderinfo.Status;
            try
            {
                // The empty catch swallows any exception from reading or updating the storage
                // handle log, so a failure there never stops the stock-out.
                Model.StorageHandleLog storagHandleLog = Gold.Storage.StorageHandle.GetOrderHandleInfo(orderinfo.Guid);
                if (storagHandleLog != null)
                {
                    // The log status is set from the order status and whether this call ships
                    // everything. CheckError becomes Refuse. WaitProcess fully shipped becomes
                    // Refuse. WaitCheck fully shipped becomes Agree. WaitCheck partly shipped
                    // becomes Agree and also switches the order status to CheckError. Any other
                    // combination keeps the log's status but still calls Update.
                    if (oldstatus == (int)Arguments.Named.SaleOrderStatus.CheckError)//复核异常
                    {
                        storagHandleLog.Status = (int)Arguments.Named.StorageHandleLogStatus.Refuse;
                    }
                    else if (oldstatus == (int)Arguments.Named.SaleOrderStatus.WaitProcess && usableorder)//待处理，全部副本都已出库
                    {
                        storagHandleLog.Status = (int)Arguments.Named.StorageHandleLogStatus.Refuse;
                    }
                    else if (oldstatus == (int)Arguments.Named.SaleOrderStatus.WaitCheck && usableorder)//待复核，全部副本都已出库
                    {
                        storagHandleLog.Status = (int)Arguments.Named.StorageHandleLogStatus.Agree;
                    }
                    else if (oldstatus == (int)Arguments.Named.SaleOrderStatus.WaitCheck && !usableorder)//待复核，未全部副本都已出库
                    {
                        // usableorder is false on this path, so the Done override below does not
                        // apply, and every part's stock-out carries CheckError.
                        oldstatus = (int)Arguments.Named.SaleOrderStatus.CheckError;
                        storagHandleLog.Status = (int)Arguments.Named.StorageHandleLogStatus.Agree;
                    }
                    Gold.Storage.StorageHandle.Update(storagHandleLog, operater);//进行库存操作记录更改
                }
            }
            catch
            { }
            //更改订单状态
            if (usableorder)
                oldstatus = (int)Arguments.Named.SaleOrderStatus.Done;

            // By here oldstatus is Done when this request ships the whole remainder. Each part is
            // then written as its own stock-out with that status, in list order.
            for (int i = 0; i < partitems.Count; ++i)
            {
                // The DAL fills both values by ref. valueOutP is compared below with the stock the
                // caller reported, and valueOutP_Given goes to CRM as GivenValue.
                decimal valueOutP = 0;
                decimal valueOutP_Given = 0;//出库赠品数
                Guid calltureOrderGuid = (Guid)partitems[i]["OrderGuid"];
                Guid callturePartGuid = (Guid)partitems[i]["PartGuid"];
                decimal calltureOutValue = (decimal)partitems[i]["OutValue"];
                //生成出库单
                rtnint = SaleOrderOperation.Value.OutStorage(calltureOrderGuid, callturePartGuid, calltureOutValue, handleargs.HandleLog,
                    operater == null ? "System" : operater.Username, operater == null ? "System" : operater.UserCode,
                              ref valueOutP, oldstatus, partitems[i]["BonusResend"].ToString(), ref valueOutP_Given);
                //51币盘点，更新出库表的时时库存均价
                try
                {
                    // The stock-average adjustment runs only for the two listed site marks on
                    // servers whose code starts with "013", and only for parts whose character
                    // name is not "kucun". Any exception in this block is discarded.
                    if ((orderinfo.WebSiteMark == "51游戏币" || orderinfo.WebSiteMark == "GD") && orderinfo.GameServerCode.StartsWith("013"))
                    {
                        string gamename = SaleOrderOperation.Value.GetCharacterNameByGuid(callturePartGuid);
                        if (gamename != "kucun")
                        {
                            // The site script must split on '◎' into exactly two fields, a decimal
                            // and a date-time. Any other shape skips the adjustment, and a parse
                            // failure is caught below.
                            string[] b2bscript = BLL.Sys.WebSite.GetScript("B2B出库用", "999999").Split('◎');
                            if (b2bscript != null && b2bscript.Length == 2)
                            {
                                decimal newstoragemony = decimal.Parse(b2bscript[0]);
                                DateTime newstortime = DateTime.Parse(b2bscript[1]);
                                DataSet outsds = SaleOrderOperation.Value.GetOutByOrder(orderinfo.Guid);
                                if (outsds != null && outsds.Tables != null && outsds.Tables.Count > 0)
                                {
                                    // Only the first row of the order's stock-out records is read.
                                    // Its StorageAvg is raised to the configured value when the
                                    // record was created at or after the configured time and the
                                    // configured value is higher. For example, configured 5.2 over
                                    // a stored 4.8 is written; configured 4.5 leaves it unchanged.
                                    DateTime createtime = (DateTime)outsds.Tables[0].Rows[0]["CreateTime"];
                                    decimal storageavg = (decimal)outsds.Tables[0].Rows[0]["StorageAvg"];
                                    if (createtime >= newstortime && newstoragemony > storageavg)
                                    {
                                        Hashtable hss = new Hashtable();
                                        hss.Add(Model.ARule.StorageOutInfo.StorageAvg, newstoragemony);
                                        SaleOrderOperation.Value.UpdateStorageOutInfo(hss, (Guid)outsds.Tables[0].Rows[0]["Guid"]);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                { }
                // The first part whose result isn't Success ends the method with that code. Later
                // parts are not processed, and the mail, cache, triggers and log below are
                // skipped.
                if (rtnint != (int)Arguments.Named.SaleOrderHandleStatus.Success)
                {
                    return (Arguments.Named.SaleOrderHandleStatus)rtnint;
                }
                bool isStorageCheck = false;
                // The stock check runs only when the caller asked for it for this part.
                if ((bool)partitems[i]["IsStorageCheck"])
                {
                    Hashtable hs = new Hashtable();
                    // A StorageCheckInfo is written when the caller's real stock differs from
                    // valueOutP. It takes the stored part's StorageValue as the old value and the
                    // caller's figure as the real one. A part that can't be found ends the method
                    // with AtypismParams, midway through the loop.
                    if ((decimal)partitems[i]["StorageValue"] != valueOutP)//出库时的真实库存不等于系统记录的库存，则需要进行盘点补漏处理
                    {
                        StorageCheckInfo storageCheckInfo = new StorageCheckInfo();
                        GameAccountPartInfo part = DAL.Storage.SelectGameAccountPartInfo(callturePartGuid);
                        if (part == null)
                            return SaleOrderHandleStatus.AtypismParams;
                        storageCheckInfo.vCharacterName = part.CharacterName;
                        storageCheckInfo.Comments = "出库盘点";
                        storageCheckInfo.CreateTime = DateTime.Now;
                        storageCheckInfo.CreateUsername = operater != null ? operater.Username : "System";
                        storageCheckInfo.GameServerCode = part.GameServerCode;
                        // The record's key comes from NewDateCombine, like the other log keys in
                        // this file.
                        storageCheckInfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        storageCheckInfo.GuidGameAccountPart = part.Guid;
                        storageCheckInfo.vCharacterName = part.CharacterName;
                        storageCheckInfo.Status = 1;
                        storageCheckInfo.StorageOldValue = part.StorageValue;
                        storageCheckInfo.StorageRealValue = (decimal)partitems[i]["StorageValue"];
                        isStorageCheck = DAL.Storage.InsertStorageCheckInfo(storageCheckInfo);
                    }
                }

                // In the CRM host each part reports the status decided above, so every part of one
                // order sends the same Status, each with its own given amount.
                if (Common.RunAtCrm)
                {
                    CRMOrderInfo cinfo = new CRMOrderInfo();
                    cinfo.Guid = (Guid)partitems[i]["OrderGuid"];
                    cinfo.Status = oldstatus;
                    cinfo.GivenValue = valueOutP_Given;
                    CRMOrderCall.OrderOperate(cinfo);
                }
            }
            // This point is reached only when every part returned Success. The mail gets the
            // status read before processing and the new status.
            SentMail(orderinfo, orderinfo.Status, (SaleOrderStatus)oldstatus, null);
            // rtnint is Success here, so outside the form host the method returns Success at this
            // point. The notification, cache, trigger and log steps run only in the form host.
            if (rtnint != (int)Arguments.Named.SaleOrderHandleStatus.Success || !Common.RunAtForm)
                return (Arguments.Named.SaleOrderHandleStatus)rtnint;
            else
            {
                //赋值,判断是否是51币平台，记入B2B出库日志，不用去B2B出库日志中读取出库类型
                int outtype = 0;
                // The remote notice is sent only for site mark "51游戏币" when HandleLog contains the
                // trade-type marker. Remove drops the first marker-length characters whatever
                // their content, so a number is found only when HandleLog is the marker followed
                // by just an integer, e.g. "[交易类型]:3" gives 3. Any other text fails TryParse, and
                // nothing is sent.
                if (orderinfo.WebSiteMark == "51游戏币" && !string.IsNullOrEmpty(handleargs.HandleLog) && handleargs.HandleLog.Contains("[交易类型]:"))
                {
                    try
                    {
                        if (Int32.TryParse(handleargs.HandleLog.Remove(0, "[交易类型]:".Length), out outtype))
                        {
                            // The URL comes from the sendurl app setting, and the notice is a GET
                            // with the query string appended. The response is ignored, and any
                            // exception, including a missing setting, is swallowed.
                            string httpurl = System.Configuration.ConfigurationManager.AppSettings["sendurl"].ToString();
                            WebClient wc = new WebClient();
                            string strparameter = "OrderId=" + orderinfo.Code + "&SendTime=" + System.DateTime.Now.ToString() + "&OutValue=" + outAllValue.ToString() + "&Type=" + outtype.ToString() + "&Comments=";
                            wc.DownloadString(httpurl + "?" + strparameter);
                        }
                    }
                    catch
                    { }
                }
                // Tells the stock product logic that values changed for this order's game server.
                BLL.Gold.Stock.Product.ValueChange("15995", orderinfo.GameServerCode);
                #region 更新相关策略--库存信息
                // Reads the current stock for the first part's game server. If no table comes
                // back, the method returns Success without updating the sending cache, firing
                // triggers or writing the log. A DBNull stock counts as 0.
                DataSet ssds = DAL.Storage.SelectStorageValueFromGameServerCode(partitems[0]["GameServerCode"].ToString());
                if (ssds == null || ssds.Tables.Count == 0)
                    return (Arguments.Named.SaleOrderHandleStatus)rtnint;
                DataTable ssdt = ssds.Tables[0];
                decimal setstorage = ssdt.Rows[0]["StorageValue"] != DBNull.Value ? (decimal)ssdt.Rows[0]["StorageValue"] : 0;
                Dictionary<string, object> ssdic = new Dictionary<string, object>();
                ssdic.Add("GameServerCode", partitems[0]["GameServerCode"].ToString());
                ssdic.Add("StorageValue", setstorage);
                // A fully shipped order leaves the sending list. A partly shipped one is reloaded
                // from the database so the cache sees the amounts the DAL just changed, and its
                // lock fields are cleared before the cache entry is replaced.
                if (usableorder)//全部完成出库，则从发货列表中移除
                {
                    CacheManager.GoldSaleOrderSendingRemove(orderinfo.Guid);
                }
                else//将订单更改发货状态标志
                {
                    orderinfo = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(orderinfo.Guid);
                    orderinfo.LockStatus = 0;
                    orderinfo.LockUserCode = string.Empty;
                    orderinfo.LockUserName = string.Empty;
                    CacheManager.GoldSaleOrderSendingUpdate(orderinfo);
                }
                //库存改变策略
                Trigger.SysStorageChanageCall(EventType.Edit, ssdic);

                //订单出库策略
                Dictionary<string, object> dicordervalue = new Dictionary<string, object>();
                // The sale value trigger gets the shipped total as a negative number, e.g. 750
                // shipped gives −750, for the order's game server.
                dicordervalue.Add("GameServerCode", orderinfo.GameServerCode);
                dicordervalue.Add("SaleValue", -outAllValue);
                Trigger.SysSaleOrderValueCall(EventType.Add, dicordervalue);
                #endregion 

                // The order log is written only when an operator is given; system calls leave no
                // order log entry here.
                if (operater != null)
                {
                    SaleOrderLog outLog = new SaleOrderLog();
                    outLog.CreateTime = System.DateTime.Now;
                    outLog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    outLog.GuidOrder = orderinfo.Guid;
                    outLog.OrderTime = orderinfo.CreateTime;
                    outLog.OrderStatus = oldstatus;
                    // The log text shows the shipped total and the enum name of the status decided
                    // above.
                    outLog.LogConetent = "订单出库：" + outAllValue + "[订单状态:" + ((SaleOrderStatus)oldstatus).ToString() + "]";
                    outLog.State = 0;
                    LogAdd(outLog, operater);
                }
                return (Arguments.Named.SaleOrderHandleStatus)rtnint;
            }
        }

        /// <summary>
        /// 接受来自同步服务器上的订单状态改变的信息
        /// </summary>
        /// <param name="args">订单同步参数---出库订单修改</param>
        public bool SynchroGoldOrderOutStorageUpdate(SynchroGoldOrderOutStorageUpdate args)
        {
            // Copies the six synced values into a hashtable keyed by column rule name and updates
            // the order found by GuidOrder. Returns the DAL's result, with no status checks of its
            // own.
            Hashtable hs = new Hashtable();
            hs.Add(Model.ARule.SaleOrderInfo.BonusValue, args.BonusValue);
            hs.Add(Model.ARule.SaleOrderInfo.GivenValue, args.GivenValue);
            hs.Add(Model.ARule.SaleOrderInfo.ResendGivenValue, args.ResendGivenValue);
            hs.Add(Model.ARule.SaleOrderInfo.ResendNumber, args.ResendNumber);
            hs.Add(Model.ARule.SaleOrderInfo.ResendStatus, args.ResendStatus);
            hs.Add(Model.ARule.SaleOrderInfo.Status, args.Status);
            return SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hs, args.GuidOrder);
        }

        /// <summary>
        /// 订单付款，并把订单的状态设置为已付款
        /// </summary>
        /// <param name="paymentinfo">订单付款信息项</param>
        /// <returns></returns>
        public bool PaymentPaypalSet(PaymentPaypal paymentinfo, SysUser operateuser)
        {
            // With an operator, the payment records that operator's name; otherwise the name the
            // caller set is kept.
            if (operateuser != null)
                paymentinfo.OperateUserName = operateuser.Username;
            // The current time is UTC shifted by a fixed 8 hours. It is used as PayTime and as the
            // time on every log written below.
            DateTime currentTime = DateTime.UtcNow.AddHours(8);
            // The guid is tried against gold orders, then PL orders, then account orders, then
            // epic orders. The first store that returns a record with a nonempty Code handles the
            // payment.
            Model.SaleOrderInfo orderinfo = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfo(paymentinfo.GuidOrder, true);
            // In this branch the payment row is inserted before the WaitAssign check. For an order
            // in another status, the payment stays recorded while the method returns false.
            if (orderinfo != null && !string.IsNullOrEmpty(orderinfo.Code))//金币订单
            {
                //订单付款信息添加
                if (!SQLServerImp.SaleOrderOperation.Value.InsertPaymentPaypal(paymentinfo))
                    return false;

                //处理订单状态更改
                if (orderinfo.Status != (int)Arguments.Named.SaleOrderStatus.WaitAssign)//非待分配则不能更改为已付款
                    return false;
                // Marks the order with status 1, clears the handler guid, name and code, and
                // stamps PayTime.
                Hashtable hut = new Hashtable();
                hut.Add(Model.ARule.SaleOrderInfo.Status, 1);
                hut.Add(Model.ARule.SaleOrderInfo.HandleUserGuid, 0);
                hut.Add(Model.ARule.SaleOrderInfo.HandleUserName, string.Empty);
                hut.Add(Model.ARule.SaleOrderInfo.HandleUserCode, string.Empty);
                hut.Add(Model.ARule.SaleOrderInfo.PayTime, currentTime);
                if (!SQLServerImp.SaleOrderOperation.Value.UpdateSaleOrderInfo(hut, paymentinfo.GuidOrder))
                    return false;

                // Mail goes out only for a positive price. It is given the status read before this
                // update as the old status.
                if (paymentinfo.Price > 0)
                    SentMail(orderinfo, orderinfo.Status, SaleOrderStatus.WaitProcess, "订单付款");

                // While AutoCheck runs, payments skip the third-party trigger, the CRM player
                // lookup and the CRM update.
                if (AutoCheck.Running)
                {
                    // An automatic payment, with no operator, is queued for AutoCheck and returns
                    // at once, with no cache insert or log here.
                    if (operateuser == null)//自动收款，会进行复核操作
                    {
                        AutoCheck.AddCheck(paymentinfo.GuidOrder);
                        return true;
                    }
                    else//手工收款，跳过复核操作
                    {
                        // A manual payment goes straight into the new-order cache with its lock
                        // cleared, and is logged as a manual receipt.
                        orderinfo.LockStatus = 0;
                        orderinfo.LockUserCode = string.Empty;
                        orderinfo.LockUserName = string.Empty;
                        CacheManager.GoldSaleOrderNewInsert(orderinfo);

                        SaleOrderLog paylog = new SaleOrderLog();
                        paylog.CreateTime = currentTime;
                        paylog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        paylog.GuidOrder = paymentinfo.GuidOrder;
                        paylog.OrderStatus = 1;
                        paylog.LogConetent = "手工收款";
                        paylog.State = 0;
                        LogAdd(paylog, operateuser);
                        return true;
                    }
                }
                else if (!Common.RunAtForm)
                {
                    // Outside the form host, with AutoCheck stopped, only the payment row and the
                    // status change are saved.
                    return true;
                }
                else
                {
                    // In the form host the order is cached as new with its lock cleared. The
                    // third-party tools are then told about the payment.
                    orderinfo.LockStatus = 0;
                    orderinfo.LockUserCode = string.Empty;
                    orderinfo.LockUserName = string.Empty;
                    CacheManager.GoldSaleOrderNewInsert(orderinfo);
                    Trigger.ThirdToolsCall(EventType.Add, "payment", paymentinfo);

                    SaleOrderLog paylog = new SaleOrderLog();
                    paylog.CreateTime = currentTime;
                    paylog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                    paylog.GuidOrder = paymentinfo.GuidOrder;
                    paylog.OrderStatus = 1;
                    // The log marks the payment as manual when an operator is given, otherwise as
                    // an interface payment.
                    paylog.LogConetent = operateuser != null ? "手工收款" : "接口付款";
                    paylog.State = 0;
                    LogAdd(paylog, operateuser);

                    // Null emails are turned into empty strings so the check and the lookup below
                    // always get strings.
                    orderinfo.Email = orderinfo.Email == null ? string.Empty : orderinfo.Email;
                    paymentinfo.PriceEmail = paymentinfo.PriceEmail == null ? string.Empty : paymentinfo.PriceEmail;
                    Guid guidPlayer = Guid.Empty;
                    // The CRM player lookup runs only when either email is present, and it returns
                    // the player guid by ref. When no player is found, the CRM order-add trigger
                    // is raised with PriceEmail in Comments and Status 1.
                    if (orderinfo.Email != string.Empty || paymentinfo.PriceEmail != string.Empty)
                    {
                        Dictionary<string, object> playdic = BLL.CRM.Player.UserGuidGetByEmail(orderinfo.Email, paymentinfo.PriceEmail, ref guidPlayer);
                        if (playdic == null || playdic.Count <= 0)//没获取到用户信息,通过CRM订单添加策略进行用户添加操作
                        {
                            orderinfo.Comments = paymentinfo.PriceEmail;
                            orderinfo.Status = 1;
                            Trigger.SaleOrderCall(BLL.Event.EventType.Add, "crmorderadd", orderinfo);
                        }
                    }
                    // GuidPlayer is sent only when the lookup found a player; otherwise that field
                    // is left at its default.
                    if (Common.RunAtCrm)
                    {
                        CRMOrderInfo info = new CRMOrderInfo();
                        info.Guid = paymentinfo.GuidOrder;
                        info.Status = 1;
                        info.Handing = paymentinfo.Handing;
                        info.Price = paymentinfo.Price;
                        info.PriceEmail = paymentinfo.PriceEmail;
                        info.PriceTime = paymentinfo.PriceTime;
                        if (guidPlayer != Guid.Empty)
                            info.GuidPlayer = guidPlayer;
                        CRMOrderCall.OrderUpdate(info);
                    }
                    return true;
                }
            }
            else
            { //点券订单
                // This branch handles a PL order. It uses the same payment store and the same
                // order of steps as the gold branch, but updates the PL order table.
                PLOrderInfo orderpl = DAL.PLGameUserSale.SelectPLOrderInfo(paymentinfo.GuidOrder);
                if (orderpl != null && !string.IsNullOrEmpty(orderpl.Code))
                {
                    //订单付款信息添加
                    if (!SQLServerImp.SaleOrderOperation.Value.InsertPaymentPaypal(paymentinfo))
                        return false;

                    //处理订单状态更改
                    if (orderpl.Status != (int)Arguments.Named.SaleOrderStatus.WaitAssign)//非待分配则不能更改为已付款
                        return false;
                    // Sets status 1, clears the handler name and code, and stamps GradeTime with
                    // the current time.
                    Hashtable hut = new Hashtable();
                    hut.Add(Model.ARule.PLOrderInfo.Status, 1);
                    hut.Add(Model.ARule.PLOrderInfo.HandleName, string.Empty);
                    hut.Add(Model.ARule.PLOrderInfo.HandleCode, string.Empty);
                    hut.Add(Model.ARule.PLOrderInfo.GradeTime, currentTime);
                    if (!DAL.PLGameUserSale.UpdatePLOrderInfo(hut, paymentinfo.GuidOrder))
                        return false;
                    // Outside the form host the PL order is saved without a trigger or log, and
                    // the method still returns true.
                    if (Common.RunAtForm)
                    {
                        //点券完成操作
                        if (orderpl.Status == (int)Arguments.Named.SaleOrderStatus.WaitAssign)
                        {
                            // The database already holds the new status, but this object was read
                            // earlier and still shows WaitAssign. It is set to 1 so the "new"
                            // trigger sees a paid order.
                            orderpl.Status = 1;
                            //点券订单付款触发器
                            Trigger.PLOrderCall(EventType.Add, "new", orderpl);
                        }
                        //点券订单操作日志
                        PLOrderLog pllog = new PLOrderLog();
                        pllog.CreateTime = currentTime;
                        pllog.Guid = PickGold.Database.Common.NewDateCombine().Value;
                        pllog.GuidOrder = paymentinfo.GuidOrder;
                        pllog.Status = 1;
                        pllog.LogContent = operateuser != null ? "手工收款" : "接口付款";
                        BLL.PL.Order.LogAdd(pllog, operateuser);
                    }
                    return true;
                }
                else
                {
                    //账号订单付款
                    AccountSaleOrderInfo accountorder = DAL.AccountManage.AccountSaleOrderSelect(paymentinfo.GuidOrder);
                    // Account orders store their payment through AccountManage rather than
                    // SaleOrderOperation.
                    if (accountorder != null && !string.IsNullOrEmpty(accountorder.Code))
                    {
                        // Both the payment guid and the order guid must be nonempty. Only the
                        // account and epic branches check this.
                        if (paymentinfo.Guid == Guid.Empty || paymentinfo.GuidOrder == Guid.Empty)
                            return false;

                        if (operateuser != null)
                            paymentinfo.OperateUserName = operateuser.Username;
                        bool addrtn = DAL.AccountManage.InsertPaymentPaypal(paymentinfo);
                        if (!addrtn)
                            return false;

                        //处理订单状态更改
                        if (accountorder == null || accountorder.Status != (int)Arguments.Named.SaleOrderStatus.WaitAssign)//非待分配则不能更改为已付款
                            return false;
                        // Sets the account order to status 1 and clears its operator name.
                        Hashtable hut = new Hashtable();
                        hut.Add(Model.ARule.AccountSaleOrderInfo.Status, 1);
                        hut.Add(Model.ARule.AccountSaleOrderInfo.OperateName, string.Empty);
                        bool upordertrn = DAL.AccountManage.AccountSaleOrderUpdate(hut, paymentinfo.GuidOrder);
                        if (!upordertrn)
                            return false;

                        //处理账号状态更改
                        bool UpAccountResult = true;
                        // AccountListSearch uses htAccount both ways. Guid and Number go in, and
                        // after the call Detail holds the DataSet read here and Number is read
                        // back as an int.
                        Hashtable htAccount = new Hashtable();
                        htAccount[Model.ARule.AccountInfo.Guid] = accountorder.AccountInfoGuid;
                        htAccount[Model.ARule.AccountInfo.Number] = 0;
                        DAL.AccountManage.AccountListSearch(htAccount, false, false);
                        DataSet ho = htAccount[Model.ARule.AccountInfo.Detail] as DataSet;
                        int AccountCount = (int)htAccount[Model.ARule.AccountInfo.Number];
                        DataTable table = null;
                        if (ho != null && ho.Tables.Count > 0)
                        {
                            table = ho.Tables[0];
                        }
                        if (table != null && table.Rows.Count > 0)
                        {
                            // A DBNull sale type reads as −1. A BestSelling account keeps its
                            // status and only gets Revision 1; every other account also gets
                            // Status 2.
                            int accountsaletype = table.Rows[0]["AccountSaleType"] == DBNull.Value ? -1 : (int)table.Rows[0]["AccountSaleType"];
                            if (accountsaletype != -1 && accountsaletype == (int)AccountSaleType.BestSelling)
                            {
                                UpAccountResult = false;
                            }
                        }
                        Hashtable ahutAccount = new Hashtable();
                        if (UpAccountResult)
                            ahutAccount.Add(Model.ARule.AccountInfo.Status, 2);
                        ahutAccount.Add(Model.ARule.AccountInfo.Revision, 1);
                        bool upAccounttrn = DAL.AccountManage.AccountUpdate(ahutAccount, accountorder.AccountInfoGuid);
                        if (!upAccounttrn)
                            return false;
                        // Both flags are true here because failures returned earlier. The
                        // in-memory order is brought in line with the database before the trigger,
                        // and the log records "system" as creator when there is no operator.
                        if (upordertrn && upAccounttrn)
                        {
                            accountorder.Status = 1;
                            accountorder.OperateName = string.Empty;
                            Trigger.AccountSaleOrderCall(EventType.Add, null, accountorder);

                            AccountOrderLog addloginfo = new AccountOrderLog();
                            addloginfo.CreateTime = currentTime;
                            addloginfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
                            addloginfo.GuidOrder = paymentinfo.GuidOrder;
                            addloginfo.OrderStatus = 1;
                            addloginfo.LogContent = operateuser != null ? "手工收款" : "接口付款";
                            addloginfo.CreateUsername = operateuser == null ? "system" : operateuser.Username;
                            DAL.AccountManage.AccountOrderLogAdd(addloginfo);
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        // epic订单
                        IOSS3.Item.SQLServerDAL.OrderInfo sqldal = new IOSS3.Item.SQLServerDAL.OrderInfo();
                        // Epic orders come from a separate store, looked up with a fresh model
                        // instance.
                        IOSS3.Item.Model.Itm_OrderInfo model = sqldal.GetInfo(new IOSS3.Item.Model.Itm_OrderInfo(), paymentinfo.GuidOrder);

                        if (model != null && !string.IsNullOrEmpty(model.Code))
                        {
                            // Returns false when either guid is empty, the same check as the
                            // account branch.
                            if (paymentinfo.Guid == Guid.Empty || paymentinfo.GuidOrder == Guid.Empty)
                                return false;

                            if (operateuser != null)
                            {
                                paymentinfo.OperateUserName = operateuser.Username;
                                model.SupporterName = operateuser.UserCode;
                                model.OperatorName = operateuser.Username;
                            }

                            // The epic status is nullable, and a missing status returns false. The
                            // check uses OrderStatus, not SaleOrderStatus.
                            if (!model.Status.HasValue)
                                return false;

                            if (model.Status.Value != (int)OrderStatus.WaitAssign)
                                return false;

                            // The prior status is kept for the log. In this branch the order is
                            // updated first, and the payment is stored only after that update
                            // succeeds.
                            int oldstatus = model.Status.Value;
                            model.Status = (int)OrderStatus.WaitProcess;
                            if (sqldal.Update(model))
                            {
                                AddPaymentToEpic(paymentinfo);

                                // The log text is the interface-payment tag even when an operator
                                // is given. The operator name comes from the payment record.
                                AddEpicPayLog(model.Guid, "[接口付款]", oldstatus, paymentinfo.OperateUserName);
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        // A guid that matches none of the four order stores returns false, and
                        // nothing is written.
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// 获取PayPal支付信息
        /// </summary>
        /// <param name="userEmail"></param>
        /// <param name="orderCode"></param>
        /// <returns></returns>
        public DataSet AlphaPaymentInfoGet(string userEmail, string orderCode)
        {
            // Either an email or an order code is enough to run the query; only when both are
            // empty does it return null without a query.
            if (String.IsNullOrEmpty(userEmail) && String.IsNullOrEmpty(orderCode))
                return null;
            return SaleOrderOperation.Value.AlphaPaymentInfoGet(userEmail, orderCode);
        }

        #region epic订单
        /// <summary>
        /// 添加EPIC订单日志
        /// </summary>
        /// <param name="orderguid"></param>
        /// <param name="description"></param>
        /// <param name="orderstatus"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        private bool AddEpicPayLog(Guid orderguid, string description, int orderstatus, string username)
        {
            // The log gets a random Guid rather than the NewDateCombine keys used by the other
            // logs.
            IOSS3.Item.Model.Itm_OrderLogInfo model = new IOSS3.Item.Model.Itm_OrderLogInfo();
            model.Guid = Guid.NewGuid();

            model.CreateTime = DateTime.Now;
            // An empty description leaves LogContent at its default, and an empty user name is
            // recorded as "System".
            if (!string.IsNullOrEmpty(description))
            {
                model.LogContent = description;
            }
            if (!string.IsNullOrEmpty(username))
            {
                model.OperatorName = username;
            }
            else
            {
                model.OperatorName = "System";
            }

            model.OrderGuid = orderguid;
            // The status stored is whatever the caller passes; the payment path passes the status
            // from before payment.
            model.OrderStatus = orderstatus;

            IOSS3.Item.SQLServerDAL.OrderLogInfo sqldal = new IOSS3.Item.SQLServerDAL.OrderLogInfo();
            return sqldal.Add(model);
        }
        #endregion
    }

}
