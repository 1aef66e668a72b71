/*
 * Builds order-search conditions from a GoldSaleOrderQuery as a Hashtable keyed by SaleOrderInfo
 * constants, sends them to SQLServerImp.SaleOrderOperation, and maps the first returned table into
 * SaleOrderModel objects. GetList is the paged instance path: it copies page size, index, count
 * and SqlGuid into the request, then takes SqlGuid and PageCount from the response. OldSearch and
 * Search are static and build a plain Hashtable. OldSearch reports totals through two ref counters
 * and accepts a Guid-shaped order code, while Search adds value bounds. In GetList and Search,
 * when Common.RunAtForm is set, game servers and web sites are narrowed through the operator's
 * lists; OldSearch does not check Common.RunAtForm, and GetOrderGuidList forwards straight to the
 * data layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using IBusiness;
using IBusiness.Gold.Sale;
using Model;
using Entity;
using Arguments;
using Arguments.Returns;
using SaleOrderInfo = Model.ARule.SaleOrderInfo;
using SaleOrderModel = Model.SaleOrderInfo;

namespace BLL.Gold.Sale
{
    public partial class Order : RemotingObject, IOrder
    {
        #region IGoldSaleOrder 成员

        /// <summary>
        /// A filter key is added only when its field is set: non-empty strings, non-empty arrays,
        /// non-zero numbers, and dates other than DateTime.MinValue. An unset field therefore
        /// leaves its key out of the Hashtable entirely. The result takes PageSize and PageIndex
        /// from the request, and SqlGuid and PageCount from the data layer's response.
        /// </summary>
        public PagedQueryArgs<SaleOrderModel[]> GetList(GoldSaleOrderQuery args, SysUser operater)
        {
            // A null query returns the default value of PagedQueryArgs rather than an empty page,
            // so callers must handle that case themselves.
            if (args == null)
                return default(PagedQueryArgs<SaleOrderModel[]>);
            // Holds the GameServer entry read back as a string array; it is only assigned inside
            // the form-host branch.
            string[] tempServers;

            // Collects one model per row. When no table comes back, it is returned as an empty
            // array, never null.
            var infos = new List<SaleOrderModel>();
            //transfer arguments
            PagedQueryArgs<Hashtable> arg = new PagedQueryArgs<Hashtable>();
            // Hashtable.Add throws on a duplicate key. Along every path in this method each key is
            // added at most once; GameServer is removed before the separate GameServerCode key is
            // added.
            arg.Data = new Hashtable();

            if (args.CharName != null && args.CharName != string.Empty)
                arg.Data.Add(SaleOrderInfo.CharacterName, args.CharName);

            if (args.Email != null && args.Email != string.Empty)
                arg.Data.Add(SaleOrderInfo.Email, args.Email);

            // DateTime.MinValue acts as "not set". For example, an EndTime left at its default
            // adds no upper bound on creation time.
            if (args.EndTime != DateTime.MinValue)
                arg.Data.Add(SaleOrderInfo.CreateTime_End, args.EndTime);

            if (args.OrderCode != null && args.OrderCode != string.Empty)
                arg.Data.Add(SaleOrderInfo.Code, args.OrderCode);

            if (args.StartTime != DateTime.MinValue)
                arg.Data.Add(SaleOrderInfo.CreateTime_Start, args.StartTime);

            // Status is an array of values and is passed only when it holds at least one element.
            if (args.Status != null && args.Status.Length > 0)
                arg.Data.Add(SaleOrderInfo.OrderStatus, args.Status);

            if (args.ListIp != null && args.ListIp.Length > 0)
                arg.Data.Add(SaleOrderInfo.ListIp, args.ListIp);

            if (args.FindStartTime != DateTime.MinValue)
                arg.Data.Add(SaleOrderInfo.FindTime_Start, args.FindStartTime);

            if (args.FindEndTime != DateTime.MinValue)
                arg.Data.Add(SaleOrderInfo.FindTime_End, args.FindEndTime);

            if (args.PriceId != null && args.PriceId != string.Empty)
                arg.Data.Add(SaleOrderInfo.FindPriceId, args.PriceId);

            //暂时使用优惠券编号来保存搜代付的关联编号

            if (args.CouponCode != null && args.CouponCode != string.Empty)
                arg.Data.Add(SaleOrderInfo.CouponCode, args.CouponCode);

            // Zero means no flag filter. Any other value, including a negative one, is passed
            // through unchanged.
            if (args.ExtendFlags != 0)
                arg.Data.Add(SaleOrderInfo.ExtendFlags, args.ExtendFlags);


            if (Common.RunAtForm)
            {
                // With a null list and an operator, Common.UserGameServerFilter gets null plus the
                // operator's GameAndServerList, and its result decides the servers. With no
                // operator, a null value is stored under GameServer. Hashtable accepts null
                // values, and the later cast of null yields null, so that null entry stays in
                // place.
                if (args.GameServers == null)
                    arg.Data.Add(SaleOrderInfo.GameServer, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
                else
                {
                    // With an operator, every requested list goes through the operator filter.
                    // Without one, a single requested server is added as given.
                    if (args.GameServers.Length != 1 || operater != null)
                        arg.Data.Add(SaleOrderInfo.GameServer, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
                    else
                        arg.Data.Add(SaleOrderInfo.GameServer, args.GameServers[0]);
                }
                // Server names only become numeric ItemIDs when the filter holds a string array. A
                // single server added without an operator is stored as a plain string, so the cast
                // gives null and that one name stays under the GameServer key as a name.
                tempServers = arg.Data[SaleOrderInfo.GameServer] as string[];
                // This branch runs for a filtered list, or for a multi-server list given without
                // an operator. In those cases each server name is replaced by its cached ItemID.
                if (tempServers != null)
                {
                    int[] tempServersid = new int[tempServers.Length];
                    for (int tempIndex = 0; tempIndex < tempServers.Length; tempIndex++)
                    {
                        // The name is resolved through CacheManager.GameServerInfo, so only
                        // servers present in that cache get a real ItemID.
                        GameServerInfo tempServer = CacheManager.GameServerInfo.GetServer(tempServers[tempIndex]);
                        if (tempServer == null)
                        {
                            // An unknown name becomes -1, which keeps the id array the same length
                            // and order as the names. For example, ["A","X"] with X missing from
                            // the cache becomes [ItemID of A, -1].
                            tempServersid[tempIndex] = -1;
                        }
                        else
                        {
                            tempServersid[tempIndex] = tempServer.ItemID;
                        }
                    }
                    // The name entry is removed first, so the data layer receives the numeric ids
                    // under GameServerCode and no longer sees the names.
                    arg.Data.Remove(SaleOrderInfo.GameServer);
                    arg.Data.Add(SaleOrderInfo.GameServerCode, tempServersid);
                }
            }
            else
            {
                // Outside the form host there is no operator filtering or id lookup. One server is
                // stored as a plain string, several are stored as the array, and none adds no key.
                if (args.GameServers != null && args.GameServers.Length > 0)
                {
                    if (args.GameServers.Length > 1)
                        arg.Data.Add(SaleOrderInfo.GameServer, args.GameServers);
                    else
                        arg.Data.Add(SaleOrderInfo.GameServer, args.GameServers[0]);
                }
            }

            //网站条件
            if (Common.RunAtForm)
                arg.Data.Add(SaleOrderInfo.WebSite, operater != null ? Common.UserWebSiteFilter(args.WebSties, operater.WebSiteMarkList).ToArray() : args.WebSties);
            else
            {
                // Here web sites are passed only when the list is non-empty. In the form-host
                // branch just above, the WebSite key is always added, even when args.WebSties is
                // null and no operator is given.
                if (args.WebSties != null && args.WebSties.Length > 0)
                    arg.Data.Add(SaleOrderInfo.WebSite, args.WebSties);
            }

            // A PromotionType of 0 is treated as "any promotion" and adds no key.
            if (args.PromotionType != 0)
                arg.Data.Add(SaleOrderInfo.PromotionType, args.PromotionType);

            // The result echoes the requested page position; the total page count and SqlGuid are
            // filled in only after a successful read.
            PagedQueryArgs<SaleOrderModel[]> result = new PagedQueryArgs<SaleOrderModel[]>();
            result.PageSize = args.PageSize;
            result.PageIndex = args.PageIndex;

            // The caller's PageCount and SqlGuid travel with the request, so the data layer
            // receives whatever values the caller got from an earlier page.
            arg.PageSize = args.PageSize;
            arg.PageIndex = args.PageIndex;
            arg.PageCount = args.PageCount;

            arg.SqlGuid = args.SqlGuid;
            // The response's Data property holds the tables that are read below, and its SqlGuid
            // and PageCount are copied onto the result at the end.
            var data = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfoLists(arg);

            // On this early return, the result keeps the request's PageSize and PageIndex, but
            // SqlGuid and PageCount are not copied from the response.
            if (data.Data == null || data.Data.Tables.Count == 0)
            {

                result.Data = infos.ToArray();
                return result;
            }

            // Only the first table is mapped; any further tables in the set are ignored.
            DataTable table = data.Data.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                SaleOrderModel info = new SaleOrderModel();

                // Decimal columns go through ToString and then Convert.ToDecimal, which parses
                // using the current culture. A DBNull value gives 0.
                info.BonusValue = table.Rows[i]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["BonusValue"].ToString()) : 0;

                info.BrowserLanguage = table.Rows[i]["BrowserLanguage"] != DBNull.Value ? table.Rows[i]["BrowserLanguage"].ToString() : "";

                info.CharacterName = table.Rows[i]["CharacterName"] != DBNull.Value ? table.Rows[i]["CharacterName"].ToString() : "";

                info.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : "";

                info.Comments = table.Rows[i]["Comments"] != DBNull.Value ? table.Rows[i]["Comments"].ToString() : "";

                info.CreateIP = table.Rows[i]["CreateIP"] != DBNull.Value ? table.Rows[i]["CreateIP"].ToString() : "";

                // The direct cast unboxes, so the column must hold a DateTime value. DBNull maps
                // to DateTime.MinValue.
                info.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue;

                info.Email = table.Rows[i]["Email"] != DBNull.Value ? table.Rows[i]["Email"].ToString() : "";

                info.FromUrl = table.Rows[i]["FromUrl"] != DBNull.Value ? table.Rows[i]["FromUrl"].ToString() : "";

                info.Fullname = table.Rows[i]["Fullname"] != DBNull.Value ? table.Rows[i]["Fullname"].ToString() : "";

                info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : "";

                info.GivenValue = table.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["GivenValue"].ToString()) : 0;

                // The Guid column is unboxed directly; DBNull maps to Guid.Empty.
                info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)table.Rows[i]["Guid"] : Guid.Empty;

                // The (int) cast unboxes, so the column value must be boxed as exactly Int32, or
                // InvalidCastException is thrown. DBNull gives 0.
                info.LockStatus = table.Rows[i]["LockStatus"] != DBNull.Value ? (int)table.Rows[i]["LockStatus"] : 0;

                info.LockUserCode = table.Rows[i]["LockUserCode"] != DBNull.Value ? table.Rows[i]["LockUserCode"].ToString() : "";

                info.LockUserName = table.Rows[i]["LockUserName"] != DBNull.Value ? table.Rows[i]["LockUserName"].ToString() : "";

                info.OrderCheckStatus = table.Rows[i]["OrderCheckStatus"] != DBNull.Value ? (int)table.Rows[i]["OrderCheckStatus"] : 0;

                info.OrderRate = table.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OrderRate"].ToString()) : 0;

                info.OrderRateName = table.Rows[i]["OrderRateName"] != DBNull.Value ? table.Rows[i]["OrderRateName"].ToString() : "";

                info.OrderType = table.Rows[i]["OrderType"] != DBNull.Value ? (int)table.Rows[i]["OrderType"] : 0;

                info.PayMethod = table.Rows[i]["PayMethod"] != DBNull.Value ? table.Rows[i]["PayMethod"].ToString() : "";

                info.PhoneOne = table.Rows[i]["PhoneOne"] != DBNull.Value ? table.Rows[i]["PhoneOne"].ToString() : "";

                info.PhoneTwo = table.Rows[i]["PhoneTwo"] != DBNull.Value ? table.Rows[i]["PhoneTwo"].ToString() : "";

                info.ResendNumber = table.Rows[i]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["ResendNumber"].ToString()) : 0;

                info.ResendGivenValue = table.Rows[i]["ResendGivenValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["ResendGivenValue"].ToString()) : 0;

                info.ResendStatus = table.Rows[i]["ResendStatus"] != DBNull.Value ? (int)table.Rows[i]["ResendStatus"] : 0;

                info.SaleTotalPrice = table.Rows[i]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["SaleTotalPrice"].ToString()) : 0;

                info.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["SaleTotalValue"].ToString()) : 0;

                info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;

                info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : "";

                info.PromotionType = table.Rows[i]["PromotionType"] != DBNull.Value ? (int)table.Rows[i]["PromotionType"] : 0;

                info.LocalPriceTime = table.Rows[i]["LocalPriceTime"] != DBNull.Value ? (DateTime)table.Rows[i]["LocalPriceTime"] : DateTime.MinValue;

                info.TranStates = table.Rows[i]["TranStates"] != DBNull.Value ? (int)table.Rows[i]["TranStates"] : 0;

                // Prefixing "0" lets a DBNull value, whose text is empty, parse as "0", which is
                // 0. A stored 12 becomes "012", which parses as 12.
                info.ExtendFlags = int.Parse("0" + table.Rows[i]["ExtendFlags"]);

                // Concatenating with string.Empty turns DBNull into "", because its ToString is
                // empty. Other values keep their ToString text.
                info.ExtendStatus = table.Rows[i]["ExtendStatus"] + string.Empty;

                info.OnlineInfo = table.Rows[i]["OnlineInfo"] + string.Empty;
                info.IntroducerEmail = table.Rows[i]["IntroducerEmail"] + string.Empty;
                info.RelationShip = table.Rows[i]["RelationShip"] + string.Empty;

                //添加差评记录
                info.Evaluation = table.Rows[i]["Evaluation"] + string.Empty;

                // Rows are appended in table order, so the array keeps the order the data layer
                // returned.
                infos.Add(info);
            }
            // The models hold only values read from the rows, so the table and DataSet can be
            // disposed before returning.
            table.Dispose();
            data.Data.Dispose();
            // The response's SqlGuid and PageCount replace the request values. A caller asking for
            // the next page passes them back through args.
            result.SqlGuid = data.SqlGuid;
            result.PageCount = data.PageCount;
            result.Data = infos.ToArray();
            return result;
        }

        /// <summary>
        /// Unpaged through the Hashtable but paged by the data layer: recordcount and count start
        /// at 0 and are then passed by ref to OldSaleOrderInfoList. A null query returns null with
        /// both counters left at 0.
        /// </summary>
        public static IList<SaleOrderModel> OldSearch(GoldSaleOrderQuery args, SysUser operater, out int recordcount, out int count)
        {
            recordcount = 0;
            count = 0;
            if (args == null)
                return null;

            IList<SaleOrderModel> infos = new List<SaleOrderModel>();
            //transfer arguments
            Hashtable arg = new Hashtable();

            if (args.CharName != null && args.CharName != string.Empty)
                arg.Add(SaleOrderInfo.CharacterName, args.CharName);

            if (args.Email != null && args.Email != string.Empty)
                arg.Add(SaleOrderInfo.Email, args.Email);

            if (args.EndTime != DateTime.MinValue)
                arg.Add(SaleOrderInfo.CreateTime_End, args.EndTime);

            // Servers are passed as given, with no cache lookup and no filtering through operater.
            if (args.GameServers != null && args.GameServers.Length > 0)
            {
                if (args.GameServers.Length > 1)
                    arg.Add(SaleOrderInfo.GameServer, args.GameServers);
                else
                    arg.Add(SaleOrderInfo.GameServer, args.GameServers[0]);
            }

            if (args.OrderCode != null && args.OrderCode != string.Empty)
            {
                // The unanchored pattern accepts any text containing 8-4-4-4-12 groups of word
                // characters. new Guid then parses the whole string, so input that matches the
                // pattern but is not a valid Guid format throws FormatException. A well-formed
                // Guid filters by the Guid key; anything else filters by Code.
                Regex regex = new Regex(@"\w{8}\-\w{4}\-\w{4}\-\w{4}\-\w{12}");
                if (regex.IsMatch(args.OrderCode))
                    arg.Add(SaleOrderInfo.Guid, new Guid(args.OrderCode));
                else
                    arg.Add(SaleOrderInfo.Code, args.OrderCode);
            }

            if (args.PriceId != null && args.PriceId != string.Empty)
                arg.Add(SaleOrderInfo.FindPriceId, args.PriceId);

            if (args.StartTime != DateTime.MinValue)
                arg.Add(SaleOrderInfo.CreateTime_Start, args.StartTime);

            if (args.Status != null && args.Status.Length > 0)
                arg.Add(SaleOrderInfo.OrderStatus, args.Status);

            if (args.ListIp != null && args.ListIp.Length > 0)
                arg.Add(SaleOrderInfo.ListIp, args.ListIp);


            // These two are added without any check, so their values reach the data layer even
            // when null or at default.
            arg.Add(SaleOrderInfo.BonusValue, args.BonusValues);
            arg.Add(SaleOrderInfo.ResendStatus, args.ResendStatus);

            // Only the empty string is excluded. A null IsVip passes this test and is stored as a
            // null value.
            if (args.IsVip != string.Empty)
                arg.Add(SaleOrderInfo.IsVip, args.IsVip);


            //网站条件

            if (args.WebSties != null && args.WebSties.Length > 0)
                arg.Add(SaleOrderInfo.WebSite, args.WebSties);

            if (args.PromotionType != 0)
                arg.Add(SaleOrderInfo.PromotionType, args.PromotionType);

            // The two counters are filled by the data layer through ref, alongside the requested
            // PageSize and PageIndex.
            DataSet data = SQLServerImp.SaleOrderOperation.Value.OldSaleOrderInfoList(arg, ref recordcount, ref count, args.PageSize, args.PageIndex);
            // An empty list, not null, is returned when no table comes back; the counters keep
            // whatever the call left in them.
            if (data == null || data.Tables.Count <= 0)
                return infos;
            DataTable table = data.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                SaleOrderModel info = new SaleOrderModel();

                info.BonusValue = table.Rows[i]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["BonusValue"].ToString()) : 0;

                info.BrowserLanguage = table.Rows[i]["BrowserLanguage"] != DBNull.Value ? table.Rows[i]["BrowserLanguage"].ToString() : "";

                info.CharacterName = table.Rows[i]["CharacterName"] != DBNull.Value ? table.Rows[i]["CharacterName"].ToString() : "";

                info.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : "";

                info.Comments = table.Rows[i]["Comments"] != DBNull.Value ? table.Rows[i]["Comments"].ToString() : "";

                info.CreateIP = table.Rows[i]["CreateIP"] != DBNull.Value ? table.Rows[i]["CreateIP"].ToString() : "";

                info.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue;

                info.Email = table.Rows[i]["Email"] != DBNull.Value ? table.Rows[i]["Email"].ToString() : "";

                info.FromUrl = table.Rows[i]["FromUrl"] != DBNull.Value ? table.Rows[i]["FromUrl"].ToString() : "";

                info.Fullname = table.Rows[i]["Fullname"] != DBNull.Value ? table.Rows[i]["Fullname"].ToString() : "";

                info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : "";

                info.GivenValue = table.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["GivenValue"].ToString()) : 0;

                info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)table.Rows[i]["Guid"] : Guid.Empty;

                info.LockStatus = table.Rows[i]["LockStatus"] != DBNull.Value ? (int)table.Rows[i]["LockStatus"] : 0;

                info.LockUserCode = table.Rows[i]["LockUserCode"] != DBNull.Value ? table.Rows[i]["LockUserCode"].ToString() : "";

                info.LockUserName = table.Rows[i]["LockUserName"] != DBNull.Value ? table.Rows[i]["LockUserName"].ToString() : "";

                info.OrderCheckStatus = table.Rows[i]["OrderCheckStatus"] != DBNull.Value ? (int)table.Rows[i]["OrderCheckStatus"] : 0;

                info.OrderRate = table.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OrderRate"].ToString()) : 0;

                info.OrderRateName = table.Rows[i]["OrderRateName"] != DBNull.Value ? table.Rows[i]["OrderRateName"].ToString() : "";

                info.OrderType = table.Rows[i]["OrderType"] != DBNull.Value ? (int)table.Rows[i]["OrderType"] : 0;

                info.PayMethod = table.Rows[i]["PayMethod"] != DBNull.Value ? table.Rows[i]["PayMethod"].ToString() : "";

                info.PhoneOne = table.Rows[i]["PhoneOne"] != DBNull.Value ? table.Rows[i]["PhoneOne"].ToString() : "";

                info.PhoneTwo = table.Rows[i]["PhoneTwo"] != DBNull.Value ? table.Rows[i]["PhoneTwo"].ToString() : "";

                // ResendGivenValue is not read in this method, so it keeps the model's default
                // value.
                info.ResendNumber = table.Rows[i]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["ResendNumber"].ToString()) : 0;

                info.ResendStatus = table.Rows[i]["ResendStatus"] != DBNull.Value ? (int)table.Rows[i]["ResendStatus"] : 0;

                info.SaleTotalPrice = table.Rows[i]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["SaleTotalPrice"].ToString()) : 0;

                info.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["SaleTotalValue"].ToString()) : 0;

                info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;

                info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : "";

                info.PromotionType = table.Rows[i]["PromotionType"] != DBNull.Value ? (int)table.Rows[i]["PromotionType"] : 0;

                info.LocalPriceTime = table.Rows[i]["LocalPriceTime"] != DBNull.Value ? (DateTime)table.Rows[i]["LocalPriceTime"] : DateTime.MinValue;

                info.TranStates = table.Rows[i]["TranStates"] != DBNull.Value ? (int)table.Rows[i]["TranStates"] : 0;

                info.ExtendFlags = int.Parse("0" + table.Rows[i]["ExtendFlags"]);

                info.ExtendStatus = table.Rows[i]["ExtendStatus"] + string.Empty;

                info.OnlineInfo = table.Rows[i]["OnlineInfo"] + string.Empty;
                info.IntroducerEmail = table.Rows[i]["IntroducerEmail"] + string.Empty;
                info.RelationShip = table.Rows[i]["RelationShip"] + string.Empty;

                //添加差评记录
                info.Evaluation = table.Rows[i]["Evaluation"] + string.Empty;

                infos.Add(info);
            }
            // Both the table and the DataSet are disposed once the values have been copied into
            // models.
            table.Dispose();
            data.Dispose();
            return infos;
        }

        /// <summary>
        /// Unpaged static search that returns every matching row as a list. It adds MaxValue and
        /// MinValue bounds and passes server names as strings, with no ItemID lookup. A null query
        /// returns null; no table returns an empty list.
        /// </summary>
        public static IList<SaleOrderModel> Search(GoldSaleOrderQuery args, SysUser operater)
        {
            if (args == null)
                return null;

            IList<SaleOrderModel> infos = new List<SaleOrderModel>();
            //transfer arguments
            Hashtable arg = new Hashtable();

            if (args.CharName != null && args.CharName != string.Empty)
                arg.Add(SaleOrderInfo.CharacterName, args.CharName);

            if (args.Email != null && args.Email != string.Empty)
                arg.Add(SaleOrderInfo.Email, args.Email);

            if (args.EndTime != DateTime.MinValue)
                arg.Add(SaleOrderInfo.CreateTime_End, args.EndTime);

            if (args.OrderCode != null && args.OrderCode != string.Empty)
                arg.Add(SaleOrderInfo.Code, args.OrderCode);

            if (args.StartTime != DateTime.MinValue)
                arg.Add(SaleOrderInfo.CreateTime_Start, args.StartTime);

            if (args.Status != null && args.Status.Length > 0)
                arg.Add(SaleOrderInfo.OrderStatus, args.Status);
            // Each bound is added only when positive. For example, MinValue 0 with MaxValue 100
            // sends only an upper bound of 100.
            if (args.MaxValue > 0)
                arg.Add(SaleOrderInfo.MaxValue, args.MaxValue);
            if (args.MinValue > 0)
                arg.Add(SaleOrderInfo.MinValue, args.MinValue);

            // In the form host, a requested list is narrowed to the operator's allowed servers.
            // Without an operator, a single requested server is used as is. With a null list, the
            // operator's own server list is applied through the filter.
            if (Common.RunAtForm)
            {
                if (args.GameServers != null)
                {
                    if (args.GameServers.Length != 1 || operater != null)
                        arg.Add(SaleOrderInfo.GameServer, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
                    else
                        arg.Add(SaleOrderInfo.GameServer, args.GameServers[0]);
                }
                else
                    arg.Add(SaleOrderInfo.GameServer, operater != null ? Common.UserGameServerFilter(args.GameServers, operater.GameAndServerList).ToArray() : args.GameServers);
            }
            else
            {
                // Outside the form host, one server is stored as a string and several as the
                // array; an empty or null list adds no key.
                if (args.GameServers != null && args.GameServers.Length > 0)
                    if (args.GameServers.Length > 1)
                        arg.Add(SaleOrderInfo.GameServer, args.GameServers);
                    else
                        arg.Add(SaleOrderInfo.GameServer, args.GameServers[0]);
            }

            //网站条件
            if (Common.RunAtForm)
                arg.Add(SaleOrderInfo.WebSite, operater != null ? Common.UserWebSiteFilter(args.WebSties, operater.WebSiteMarkList).ToArray() : args.WebSties);
            else
            {
                if (args.WebSties != null && args.WebSties.Length > 0)
                    arg.Add(SaleOrderInfo.WebSite, args.WebSties);
            }
            // Uses SelectSaleOrderInfoList with the plain Hashtable, unlike GetList, which calls
            // SelectSaleOrderInfoLists with paging fields.
            DataSet data = SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderInfoList(arg);
            if (data == null || data.Tables.Count <= 0)
                return infos;
            DataTable table = data.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                SaleOrderModel info = new SaleOrderModel();

                info.BonusValue = table.Rows[i]["BonusValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["BonusValue"].ToString()) : 0;

                info.BrowserLanguage = table.Rows[i]["BrowserLanguage"] != DBNull.Value ? table.Rows[i]["BrowserLanguage"].ToString() : "";

                info.CharacterName = table.Rows[i]["CharacterName"] != DBNull.Value ? table.Rows[i]["CharacterName"].ToString() : "";

                info.Code = table.Rows[i]["Code"] != DBNull.Value ? table.Rows[i]["Code"].ToString() : "";

                info.Comments = table.Rows[i]["Comments"] != DBNull.Value ? table.Rows[i]["Comments"].ToString() : "";

                info.CreateIP = table.Rows[i]["CreateIP"] != DBNull.Value ? table.Rows[i]["CreateIP"].ToString() : "";

                info.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue;

                info.Email = table.Rows[i]["Email"] != DBNull.Value ? table.Rows[i]["Email"].ToString() : "";

                info.FromUrl = table.Rows[i]["FromUrl"] != DBNull.Value ? table.Rows[i]["FromUrl"].ToString() : "";

                info.Fullname = table.Rows[i]["Fullname"] != DBNull.Value ? table.Rows[i]["Fullname"].ToString() : "";

                info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : "";

                info.GivenValue = table.Rows[i]["GivenValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["GivenValue"].ToString()) : 0;

                info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)table.Rows[i]["Guid"] : Guid.Empty;

                // This mapping does not read LockUserCode, LockUserName or PromotionType, so those
                // fields keep the model's defaults.
                info.LockStatus = table.Rows[i]["LockStatus"] != DBNull.Value ? (int)table.Rows[i]["LockStatus"] : 0;

                info.OrderCheckStatus = table.Rows[i]["OrderCheckStatus"] != DBNull.Value ? (int)table.Rows[i]["OrderCheckStatus"] : 0;

                info.OrderRate = table.Rows[i]["OrderRate"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["OrderRate"].ToString()) : 0;

                info.OrderRateName = table.Rows[i]["OrderRateName"] != DBNull.Value ? table.Rows[i]["OrderRateName"].ToString() : "";

                info.OrderType = table.Rows[i]["OrderType"] != DBNull.Value ? (int)table.Rows[i]["OrderType"] : 0;

                info.PayMethod = table.Rows[i]["PayMethod"] != DBNull.Value ? table.Rows[i]["PayMethod"].ToString() : "";

                info.PhoneOne = table.Rows[i]["PhoneOne"] != DBNull.Value ? table.Rows[i]["PhoneOne"].ToString() : "";

                info.PhoneTwo = table.Rows[i]["PhoneTwo"] != DBNull.Value ? table.Rows[i]["PhoneTwo"].ToString() : "";

                info.ResendNumber = table.Rows[i]["ResendNumber"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["ResendNumber"].ToString()) : 0;

                info.ResendGivenValue = table.Rows[i]["ResendGivenValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["ResendGivenValue"].ToString()) : 0;

                info.ResendStatus = table.Rows[i]["ResendStatus"] != DBNull.Value ? (int)table.Rows[i]["ResendStatus"] : 0;

                info.SaleTotalPrice = table.Rows[i]["SaleTotalPrice"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["SaleTotalPrice"].ToString()) : 0;

                info.SaleTotalValue = table.Rows[i]["SaleTotalValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["SaleTotalValue"].ToString()) : 0;

                info.Status = table.Rows[i]["Status"] != DBNull.Value ? (int)table.Rows[i]["Status"] : 0;

                info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : "";

                info.LocalPriceTime = table.Rows[i]["LocalPriceTime"] != DBNull.Value ? (DateTime)table.Rows[i]["LocalPriceTime"] : DateTime.MinValue;

                info.TranStates = table.Rows[i]["TranStates"] != DBNull.Value ? (int)table.Rows[i]["TranStates"] : 0;

                info.ExtendFlags = int.Parse("0" + table.Rows[i]["ExtendFlags"]);

                info.ExtendStatus = table.Rows[i]["ExtendStatus"] + string.Empty;

                info.OnlineInfo = table.Rows[i]["OnlineInfo"] + string.Empty;
                info.IntroducerEmail = table.Rows[i]["IntroducerEmail"] + string.Empty;
                info.RelationShip = table.Rows[i]["RelationShip"] + string.Empty;

                //添加差评记录
                info.Evaluation = table.Rows[i]["Evaluation"] + string.Empty;

                infos.Add(info);
            }
            // Both the table and the DataSet are disposed once the rows have been mapped.
            table.Dispose();
            data.Dispose();
            return infos;
        }

        #endregion

        /// <summary>
        /// Passes the user, status and time range unchanged to SelectSaleOrderGuidList; no
        /// conditions are built here.
        /// </summary>
        public List<Guid> GetOrderGuidList(SysUser user, int status, DateTime start, DateTime end)
        {
            return SQLServerImp.SaleOrderOperation.Value.SelectSaleOrderGuidList(user, status, start, end);
        }

     
    }
}
