/*
 * Turns CRM query results into player and gold-order statistics objects, and carries out batch
 * player assignment, take-back and owner changes. Each read method calls the data layer, returns
 * null when no DataSet or table comes back, and otherwise maps each row of the first table column
 * by column, replacing DBNull with a fixed default. Several methods first join caller values into
 * a comma-separated list of single-quoted items, doubling any embedded quote, before handing it to
 * the data layer. Assignment and take-back each pair a data-layer call with a batch PlayerLog
 * entry, but in opposite orders. The shown methods keep no state between calls.
 */
using System.Collections.Generic;
using Entity;
using Model;
using System;
using System.Data;
using IBusiness.CRM;
using Arguments.CRM;
using Common;
using SQLServerImp;
using static BLL.DAL;

namespace BLL.CRM
{
    /// <summary>
    /// 客户及访问逻辑对象
    /// </summary>
    public partial class Player:IBusiness.RemotingObject, IPlayer
    {
        #region 成员方法
        #region 玩家管理

        /// <summary>
        /// 创建日期为当天的玩家列表
        /// </summary>
        /// <returns></returns>
        public static IList<PlayerInfo> TodayPlayerGet(Guid manageguid)
        {
            // The manager Guid is passed straight to the data layer, and this method applies no
            // filtering of its own to the returned rows.
            DataSet dataSet = CRMManager.TodayPlayerGet(manageguid);
            // A DataSet whose first table has no rows also yields null rather than an empty list,
            // so callers must handle null as "no players today".
            if (dataSet == null || dataSet.Tables == null || dataSet.Tables[0].Rows.Count <= 0) return null;

            // Every row becomes one PlayerInfo in row order; rows are not de-duplicated or
            // re-sorted here.
            IList<PlayerInfo> result = new List<PlayerInfo>();
            DataTable dt = dataSet.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                PlayerInfo info = new PlayerInfo();
                // Appending string.Empty turns the column value into text and maps DBNull to an
                // empty string, because DBNull.ToString() returns empty; this idiom is used for
                // every plain text column.
                info.CharacterName = dt.Rows[i]["CharacterName"] + string.Empty;
                // Typed columns are unboxed with a direct cast, so the database column must hold
                // exactly int, DateTime, Guid or decimal as cast; another numeric type such as
                // bigint would throw InvalidCastException instead of converting.
                info.ContactCount = dt.Rows[i]["ContactCount"] != DBNull.Value ? (int)dt.Rows[i]["ContactCount"] : 0;
                info.Createtime = dt.Rows[i]["Createtime"] != DBNull.Value ? (DateTime)dt.Rows[i]["Createtime"] : DateTime.MinValue;
                info.Email = dt.Rows[i]["Email"] + string.Empty;
                info.FullName = dt.Rows[i]["FullName"] + string.Empty;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] + string.Empty;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.LastTime = dt.Rows[i]["LastTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LastTime"] : DateTime.MinValue;
                info.ManageGuid = dt.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ManageGuid"] : Guid.Empty;
                info.ManageName = dt.Rows[i]["ManageName"] + string.Empty;
                info.Phone = dt.Rows[i]["Phone"] + string.Empty;
                info.PlayerLevel = dt.Rows[i]["PlayerLevel"] + string.Empty;
                info.PlayerType = dt.Rows[i]["PlayerType"] != DBNull.Value ? (int)dt.Rows[i]["PlayerType"] : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] + string.Empty;
                info.PaypalEmail = dt.Rows[i]["PaypalEmail"] + string.Empty;
                info.FounderName = dt.Rows[i]["FounderName"] + string.Empty;
                // Status falls back to -1 rather than 0 when the column is DBNull, so a missing
                // status stays distinguishable from a stored zero.
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : -1;
                info.VisitCheckId = dt.Rows[i]["VisitCheckId"] != DBNull.Value ? (int)dt.Rows[i]["VisitCheckId"] : 0;
                info.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                info.TaskDay = dt.Rows[i]["TaskDay"] != DBNull.Value ? (int)dt.Rows[i]["TaskDay"] : 0;
                info.CharLevel = dt.Rows[i]["CharLevel"] != DBNull.Value ? (int)dt.Rows[i]["CharLevel"] : 0;
                // These text columns test for DBNull explicitly and call ToString, giving the same
                // empty-string result as the concatenation idiom used above.
                info.ItemDemand = dt.Rows[i]["ItemDemand"] != DBNull.Value ? dt.Rows[i]["ItemDemand"].ToString() : string.Empty;
                info.LastCoupon = dt.Rows[i]["LastCoupon"] != DBNull.Value ? dt.Rows[i]["LastCoupon"].ToString() : string.Empty;
                info.OtherDemand = dt.Rows[i]["OtherDemand"] != DBNull.Value ? dt.Rows[i]["OtherDemand"].ToString() : string.Empty;
                info.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                info.LastBuyTime = dt.Rows[i]["LastBuyTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LastBuyTime"] : DateTime.MinValue;
                // The lower-case "assigntime" name still finds a column cased differently, because
                // DataRow column lookup falls back to a case-insensitive match when no exact name
                // exists.
                info.AssignTime = dt.Rows[i]["assigntime"] != DBNull.Value ? (DateTime)dt.Rows[i]["assigntime"] : DateTime.MinValue;
                info.ADFrom = dt.Rows[i]["AdFrom"] != DBNull.Value ? dt.Rows[i]["AdFrom"].ToString() : string.Empty;
                info.GameProfession = dt.Rows[i]["GameProfession"] != DBNull.Value ? dt.Rows[i]["GameProfession"].ToString() : string.Empty;
                info.GKXFXG = dt.Rows[i]["GKXFXG"] != DBNull.Value ? dt.Rows[i]["GKXFXG"].ToString() : string.Empty;
                info.GKXGPD = dt.Rows[i]["GKXGPD"] != DBNull.Value ? dt.Rows[i]["GKXGPD"].ToString() : string.Empty;
                info.GMZBCP = dt.Rows[i]["GMZBCP"] != DBNull.Value ? dt.Rows[i]["GMZBCP"].ToString() : string.Empty;
                info.GMZBCPJE = dt.Rows[i]["GMZBCPJE"] != DBNull.Value ? (decimal)dt.Rows[i]["GMZBCPJE"] : 0.00M;
                info.GMZBCPQK = dt.Rows[i]["GMZBCPQK"] != DBNull.Value ? dt.Rows[i]["GMZBCPQK"].ToString() : string.Empty;
                info.PlayerContact = dt.Rows[i]["PlayerContact"] != DBNull.Value ? dt.Rows[i]["PlayerContact"].ToString() : string.Empty;
                info.PlayerIM = dt.Rows[i]["PlayerIM"] != DBNull.Value ? dt.Rows[i]["PlayerIM"].ToString() : string.Empty;
                info.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value ? dt.Rows[i]["PromotionType"].ToString() : string.Empty;
                info.Saler = dt.Rows[i]["Saler"] != DBNull.Value ? dt.Rows[i]["Saler"].ToString() : string.Empty;
                result.Add(info);
            }
            // Returns a list holding at least one entry, since the empty case returned null
            // earlier.
            return result;
        }

        /// <summary>
        /// 交易统计
        /// </summary>
        /// <param name="args"></param>
        /// <returns>返回逗号分隔的字符串中前N个paypal中成交过、其价格比当前个它更高的PayPal账户集合以及交易总额、最近成交时间、首次成交时间、成交量;
        /// 结果集索引： 1：前N个paypal中已存在的集合，2：交易统计数据</returns>
        public static Dictionary<string, GoldOrderStatEXT> GoldOrderStat(GoldOrderStatArgs args)
        {
            // Both the email list and the site mark are required; PromotionType is passed on
            // unchecked and may be null or empty.
            if (args == null || string.IsNullOrEmpty(args.PaymentEmails) || string.IsNullOrEmpty(args.Websitemark))
            {
                return null;
            }
            // The data layer is expected to return the statistics rows in the first table and,
            // optionally, per-email earlier transaction times in a second table.
            DataSet dataSet = CRMManager.GoldOrderStat(args.PaymentEmails, args.Websitemark, args.PromotionType);
            if (dataSet == null || dataSet.Tables == null || dataSet.Tables.Count <= 0)
            {
                return null;
            }
            // dict maps each PriceEmail to the earliest PrevTime seen for it in the second table;
            // it stays null when no second table is returned.
            Dictionary<string, DateTime> dict = null;
            if (dataSet.Tables.Count > 1)
            {
                DataTable tbPre = dataSet.Tables[1];
                dict = new Dictionary<string, DateTime>();
                foreach (DataRow dr in tbPre.Rows)
                {
                    // A DBNull PrevTime is held as DateTime.MaxValue, so it loses to any real time
                    // when rows are merged. Given rows for the same email with times T2, T1 and
                    // DBNull, where T1 is earlier than T2, the entry ends at T1.
                    DateTime prevTime = DateTime.MaxValue;
                    if (dr["PrevTime"] != null && dr["PrevTime"] != DBNull.Value)
                    {
                        prevTime = global::Common.Convert.DateTime(dr["PrevTime"]);
                    }
                    // Rows without a usable PriceEmail are ignored, since there is no key to store
                    // their time under.
                    if (dr["PriceEmail"] != null && dr["PriceEmail"] != DBNull.Value && !string.IsNullOrEmpty(dr["PriceEmail"].ToString()))
                    {
                        string promotionemail = dr["PriceEmail"].ToString();
                        // A converted value equal to DateTime.MinValue is skipped, so it never
                        // overwrites or creates an entry.
                        if (prevTime != DateTime.MinValue)
                        {
                            // When an email appears several times only the smaller time is kept;
                            // the first occurrence seeds the entry, even if that is MaxValue from
                            // a DBNull.
                            if (dict.ContainsKey(promotionemail))
                            {
                                if (prevTime < dict[promotionemail])
                                {
                                    dict[promotionemail] = prevTime;
                                }
                            }
                            else
                            {
                                dict.Add(promotionemail, prevTime);
                            }
                        }
                    }
                }
            }
            // The result is keyed by PriceEmail with the default case-sensitive string comparer,
            // so the same address in different casing gives separate entries.
            Dictionary<string, GoldOrderStatEXT> result = new Dictionary<string, GoldOrderStatEXT>();
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                GoldOrderStatEXT m = new GoldOrderStatEXT();
                // A DBNull PriceEmail becomes the empty-string key, so all such rows share one
                // result slot.
                m.PriceEmail = dr["PriceEmail"] != DBNull.Value ? dr["PriceEmail"].ToString() : string.Empty;
                m.BuyCount = dr["BuyCount"] != DBNull.Value ? (int)dr["BuyCount"] : 0;
                m.FirstTime = dr["FirstTime"] != DBNull.Value ? (DateTime)dr["FirstTime"] : DateTime.MinValue;
                m.LastTime = dr["LastTime"] != DBNull.Value ? (DateTime)dr["LastTime"] : DateTime.MinValue;
                m.PromotionCount = dr["PromotionCount"] != DBNull.Value ? (int)dr["PromotionCount"] : 0;
                m.SiteBuyCount = dr["SiteBuyCount"] != DBNull.Value ? (int)dr["SiteBuyCount"] : 0;
                m.TotalValue = dr["TotalValue"] != DBNull.Value ? (decimal)dr["TotalValue"] : 0.00M;
                m.LastCreateTime = dr["LastCreateTime"] != DBNull.Value ? (DateTime)dr["LastCreateTime"] : DateTime.MinValue;
                // PrevTime is copied only for emails found in the second table; for the others it
                // keeps whatever default the GoldOrderStatEXT object starts with.
                if (dict != null && dict.ContainsKey(m.PriceEmail))
                {
                    m.PrevTime = dict[m.PriceEmail];
                }
                // With duplicate PriceEmail rows the last row read replaces earlier ones, so the
                // dictionary holds one entry per distinct email.
                if (!result.ContainsKey(m.PriceEmail))
                {
                    result.Add(m.PriceEmail, m);
                }
                else
                {
                    result[m.PriceEmail] = m;
                }
            }
            // An empty first table yields an empty dictionary, not null; null is returned only for
            // missing arguments or a missing DataSet.
            return result;
        }

        /// <summary>
        /// 交易统计
        /// </summary>
        /// <param name="args">对象参数</param>
        /// <returns></returns>
        public static IList<GoldOrderStatEXT> GoldOrderStat(Arguments.GoldSaleOrderQuery args)
        {
            // At least one site mark is required; StartTime, EndTime and ExtendFlags are forwarded
            // as they are, without checks.
            if (args == null || args.WebSties == null || args.WebSties.Length <= 0)
            {
                return null;
            }

            // Builds a list like 'a','b''c' from the sites a and b'c: each item is wrapped in
            // single quotes, embedded quotes are doubled, and items are separated by commas with
            // none trailing.
            string webSites = string.Empty;
            for (int i = 0; i < args.WebSties.Length; i++)
            {
                if (i > 0) webSites += ",";
                // A null site entry becomes '' because appending string.Empty turns null into an
                // empty string.
                webSites += "'" + (args.WebSties[i] + string.Empty).Replace("'", "''") + "'";//转换成字符串
            }
            // Unlike the overload taking GoldOrderStatArgs, this one reads only the first table
            // and returns a list that keeps duplicate rows.
            DataSet dataSet = CRMManager.GoldOrderStat(webSites, args.StartTime, args.EndTime, args.ExtendFlags);
            if (dataSet == null || dataSet.Tables == null || dataSet.Tables.Count <= 0) return null;
            IList<GoldOrderStatEXT> result = new List<GoldOrderStatEXT>();
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                GoldOrderStatEXT m = new GoldOrderStatEXT();
                // Email and WebSiteMark are assigned only when not DBNull, so a null column leaves
                // the object's own default in place instead of an empty string.
                if (dr["Email"] != DBNull.Value)
                {
                    m.Email = dr["Email"].ToString();
                }
                if (dr["WebSiteMark"] != DBNull.Value)
                {
                    m.WebSiteMark = dr["WebSiteMark"].ToString();
                }
                // count is reused by the three parses below; each successful TryParse overwrites
                // it, and each failure sets it to zero anyway.
                int count = 0;
                // Parsing the text form accepts any integer-typed column, for example smallint or
                // bigint within int range, where a direct cast would throw; text such as "3.5" or
                // a value beyond int range fails the parse and stores 0.
                if (dr["InnerCount"] != DBNull.Value && int.TryParse(dr["InnerCount"].ToString(), out count))
                {
                    m.InnerCount = count;
                }
                else
                {
                    m.InnerCount = 0;
                }
                if (dr["OutCount"] != DBNull.Value && int.TryParse(dr["OutCount"].ToString(), out count))
                {
                    m.OutCount = count;
                }
                else
                {
                    m.OutCount = 0;
                }
                if (dr["Days"] != DBNull.Value && int.TryParse(dr["Days"].ToString(), out count))
                {
                    m.Days = count;
                }
                else
                {
                    m.Days = 0;
                }
                // These columns use direct casts, so unlike the three counters above they must
                // already arrive as int, DateTime and decimal.
                m.BuyCount = dr["BuyCount"] != DBNull.Value ? (int)dr["BuyCount"] : 0;
                m.LastTime = dr["LastTime"] != DBNull.Value ? (DateTime)dr["LastTime"] : DateTime.MinValue;
                m.TotalValue = dr["TotalValue"] != DBNull.Value ? (decimal)dr["TotalValue"] : 0.00M;
                m.FirstTime = dr["FirstTime"] != DBNull.Value ? (DateTime)dr["FirstTime"] : DateTime.MinValue;
                result.Add(m);
            }

            // An empty first table gives an empty list; null means missing arguments or no
            // DataSet.
            return result;
        }

        /// <summary>
        /// 搜索符合条件的玩家
        /// </summary>
        /// <param name="query">玩家查询参数</param>
        /// <returns>玩家列表</returns>
        public IList<PlayerInfo> SearchPlayer(PlayerQueryArgs query)
        {
            // Builds a filter dictionary containing only the criteria the caller actually set,
            // then hands it to the dictionary-based overload with the paging values.
            if (query == null) return null;
            // Each key is added at most once, so Dictionary.Add cannot hit a duplicate-key
            // exception here.
            Dictionary<Model.ARule.PlayerQueryArgs, object> queryargs = new Dictionary<Model.ARule.PlayerQueryArgs, object>();
            if (query.PaypalEmail != null && query.PaypalEmail != string.Empty) queryargs.Add(Model.ARule.PlayerQueryArgs.PaypalEmail, query.PaypalEmail);
            if (query.Email != null && query.Email != string.Empty) queryargs.Add(Model.ARule.PlayerQueryArgs.Email, query.Email);
            // PlayerType filters only when positive; zero or a negative value means no type
            // filter.
            if (query.PlayerType > 0) queryargs.Add(Model.ARule.PlayerQueryArgs.PlayerType, query.PlayerType);
            if (query.PlayerLevel != null && query.PlayerLevel != string.Empty) queryargs.Add(Model.ARule.PlayerQueryArgs.PlayerLevel, query.PlayerLevel);
            if (query.ManageGuid != Guid.Empty) queryargs.Add(Model.ARule.PlayerQueryArgs.ManageGuid, query.ManageGuid);
            // Date ranges are added only when both ends are set; a range with one end left at
            // DateTime.MinValue is dropped entirely rather than treated as open-ended.
            if (query.EndTime != DateTime.MinValue && query.StartTime != DateTime.MinValue)
            {
                queryargs.Add(Model.ARule.PlayerQueryArgs.StartTime, query.StartTime);
                queryargs.Add(Model.ARule.PlayerQueryArgs.EndTime, query.EndTime);
            }
            if (query.V_StartTime != DateTime.MinValue && query.V_EndTime != DateTime.MinValue)
            {
                queryargs.Add(Model.ARule.PlayerQueryArgs.V_StartTime, query.V_StartTime);
                queryargs.Add(Model.ARule.PlayerQueryArgs.V_EndTime, query.V_EndTime);
            }
            if (query.AssignStart != DateTime.MinValue && query.AssignEnd != DateTime.MinValue)
            {
                queryargs.Add(Model.ARule.PlayerQueryArgs.AssignStart, query.AssignStart);
                queryargs.Add(Model.ARule.PlayerQueryArgs.AssignEnd, query.AssignEnd);
            }
            // Site marks become one quoted, comma-separated string, for example 's1','s2' from s1
            // and s2, with embedded quotes doubled.
            if (query.WebSiteMark != null && query.WebSiteMark.Length > 0)
            {
                string sitereplace = string.Empty;
                // The ternary adds a trailing comma after every item except the last, so the list
                // never ends in a comma.
                for (int i = 0; i < query.WebSiteMark.Length; i++)
                    sitereplace += i == query.WebSiteMark.Length - 1 ? "'" + (query.WebSiteMark[i] + string.Empty).Replace("'", "''") + "'" : "'" + (query.WebSiteMark[i] + string.Empty).Replace("'", "''") + "',";
                queryargs.Add(Model.ARule.PlayerQueryArgs.WebSiteMark, sitereplace);
            }
            // -99 is the value meaning "any status"; every other value, including -1 and 0, is
            // applied as a filter.
            if (query.Status != -99)
                queryargs.Add(Model.ARule.PlayerQueryArgs.Status, query.Status);
            // Game server codes are joined into a quoted list by the same rule used for site
            // marks.
            if (query.GameServerCode != null && query.GameServerCode.Length > 0)
            {
                string sitereplace = string.Empty;
                for (int i = 0; i < query.GameServerCode.Length; i++)
                    sitereplace += i == query.GameServerCode.Length - 1 ? "'" + (query.GameServerCode[i] + string.Empty).Replace("'", "''") + "'" : "'" + (query.GameServerCode[i] + string.Empty).Replace("'", "''") + "',";
                // The joined server codes go under the ServerDivison key, not a key named after
                // GameServerCode.
                queryargs.Add(Model.ARule.PlayerQueryArgs.ServerDivison, sitereplace);
            }
            // The order-time range follows the same both-ends rule; only the order in which its
            // two keys are added differs.
            if (query.OrderEndTime != DateTime.MinValue && query.OrderStartTime != DateTime.MinValue)
            {
                queryargs.Add(Model.ARule.PlayerQueryArgs.OrderEndTime, query.OrderEndTime);
                queryargs.Add(Model.ARule.PlayerQueryArgs.OrderStartTime, query.OrderStartTime);
            }
            // Coupon filters only when non-empty.
            if (query.Coupon != null && query.Coupon != string.Empty) queryargs.Add(Model.ARule.PlayerQueryArgs.Coupon, query.Coupon);
            // PageIndex and PageSize are forwarded unchecked; how they are interpreted is left to
            // the data layer.
            return SearchPlayer(queryargs, query.PageIndex, query.PageSize);
        }

        /// <summary>
        /// 搜索玩家
        /// </summary>
        /// <param name="args">查询参数字典</param>
        /// <param name="pageIndex">页面索引</param>
        /// <param name="pageSize">每面大小</param>
        /// <returns>玩家列表</returns>
        public IList<Model.PlayerInfo> SearchPlayer(Dictionary<Model.ARule.PlayerQueryArgs, object> args, int pageIndex, int pageSize)
        {
            // Unlike the static readers, this calls CRMManage.Value from SQLServerImp directly
            // with the filter dictionary and paging values.
            DataSet dt = SQLServerImp.CRMManage.Value.SearchPlayer(args, pageIndex, pageSize);
            // Null means no DataSet or no table; a table with no rows gives an empty list.
            if (dt == null || dt.Tables == null || dt.Tables.Count <= 0) return null;
            DataTable tb = dt.Tables[0];
            IList<Model.PlayerInfo> list = new List<Model.PlayerInfo>();
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                Model.PlayerInfo info = new Model.PlayerInfo();
                info.CharacterName = tb.Rows[i]["CharacterName"] + string.Empty;
                info.ContactCount = tb.Rows[i]["ContactCount"] != DBNull.Value ? (int)tb.Rows[i]["ContactCount"] : 0;
                // AssignTime is first parsed from its text form and compared with
                // DateTime.MinValue; a value not later than MinValue gives MinValue, otherwise the
                // stored DateTime is unboxed. DateTime.Parse uses the current culture, so text it
                // cannot read throws FormatException.
                info.AssignTime = tb.Rows[i]["assigntime"] == DBNull.Value || DateTime.Parse(tb.Rows[i]["assigntime"].ToString()) <= DateTime.MinValue ? DateTime.MinValue : (DateTime)tb.Rows[i]["assigntime"];
                info.Createtime = tb.Rows[i]["Createtime"] != DBNull.Value ? (DateTime)tb.Rows[i]["Createtime"] : DateTime.MinValue;
                info.Email = tb.Rows[i]["Email"] + string.Empty;
                info.FullName = tb.Rows[i]["FullName"] + string.Empty;
                info.GameServerCode = tb.Rows[i]["GameServerCode"] + string.Empty;
                info.Guid = tb.Rows[i]["Guid"] != DBNull.Value ? (Guid)tb.Rows[i]["Guid"] : Guid.Empty;
                info.LastTime = tb.Rows[i]["LastTime"] != DBNull.Value ? (DateTime)tb.Rows[i]["LastTime"] : DateTime.MinValue;
                info.ManageGuid = tb.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)tb.Rows[i]["ManageGuid"] : Guid.Empty;
                info.ManageName = tb.Rows[i]["ManageName"] + string.Empty;
                info.Phone = tb.Rows[i]["Phone"] + string.Empty;
                info.PlayerLevel = tb.Rows[i]["PlayerLevel"] + string.Empty;
                info.PlayerType = tb.Rows[i]["PlayerType"] != DBNull.Value ? (int)tb.Rows[i]["PlayerType"] : 0;
                info.WebSiteMark = tb.Rows[i]["WebSiteMark"] + string.Empty;
                info.PaypalEmail = tb.Rows[i]["PaypalEmail"] + string.Empty;
                info.FounderName = tb.Rows[i]["FounderName"] + string.Empty;
                // The remaining columns map exactly as in TodayPlayerGet: text columns default to
                // empty, numbers to 0, dates to MinValue, Guids to Guid.Empty, and Status to -1.
                info.Status = tb.Rows[i]["Status"] != DBNull.Value ? (int)tb.Rows[i]["Status"] : -1;
                info.VisitCheckId = tb.Rows[i]["VisitCheckId"] != DBNull.Value ? (int)tb.Rows[i]["VisitCheckId"] : 0;
                info.OnlineInfo = tb.Rows[i]["OnlineInfo"] + string.Empty;
                info.TaskDay = tb.Rows[i]["TaskDay"] != DBNull.Value ? (int)tb.Rows[i]["TaskDay"] : 0;
                info.CharLevel = tb.Rows[i]["CharLevel"] != DBNull.Value ? (int)tb.Rows[i]["CharLevel"] : 0;
                info.ItemDemand = tb.Rows[i]["ItemDemand"] != DBNull.Value ? tb.Rows[i]["ItemDemand"].ToString() : string.Empty;
                info.LastCoupon = tb.Rows[i]["LastCoupon"] != DBNull.Value ? tb.Rows[i]["LastCoupon"].ToString() : string.Empty;
                info.OtherDemand = tb.Rows[i]["OtherDemand"] != DBNull.Value ? tb.Rows[i]["OtherDemand"].ToString() : string.Empty;
                info.Remark = tb.Rows[i]["Remark"] != DBNull.Value ? tb.Rows[i]["Remark"].ToString() : string.Empty;
                info.LastBuyTime = tb.Rows[i]["LastBuyTime"] != DBNull.Value ? (DateTime)tb.Rows[i]["LastBuyTime"] : DateTime.MinValue;
                info.ADFrom = tb.Rows[i]["AdFrom"] != DBNull.Value ? tb.Rows[i]["AdFrom"].ToString() : string.Empty;
                info.GameProfession = tb.Rows[i]["GameProfession"] != DBNull.Value ? tb.Rows[i]["GameProfession"].ToString() : string.Empty;
                info.GKXFXG = tb.Rows[i]["GKXFXG"] != DBNull.Value ? tb.Rows[i]["GKXFXG"].ToString() : string.Empty;
                info.GKXGPD = tb.Rows[i]["GKXGPD"] != DBNull.Value ? tb.Rows[i]["GKXGPD"].ToString() : string.Empty;
                info.GMZBCP = tb.Rows[i]["GMZBCP"] != DBNull.Value ? tb.Rows[i]["GMZBCP"].ToString() : string.Empty;
                info.GMZBCPJE = tb.Rows[i]["GMZBCPJE"] != DBNull.Value ? (decimal)tb.Rows[i]["GMZBCPJE"] : 0.00M;
                info.GMZBCPQK = tb.Rows[i]["GMZBCPQK"] != DBNull.Value ? tb.Rows[i]["GMZBCPQK"].ToString() : string.Empty;
                info.PlayerContact = tb.Rows[i]["PlayerContact"] != DBNull.Value ? tb.Rows[i]["PlayerContact"].ToString() : string.Empty;
                info.PlayerIM = tb.Rows[i]["PlayerIM"] != DBNull.Value ? tb.Rows[i]["PlayerIM"].ToString() : string.Empty;
                info.PromotionType = tb.Rows[i]["PromotionType"] != DBNull.Value ? tb.Rows[i]["PromotionType"].ToString() : string.Empty;
                info.Saler = tb.Rows[i]["Saler"] != DBNull.Value ? tb.Rows[i]["Saler"].ToString() : string.Empty;
                list.Add(info);
            }
            // The list keeps the row order of the page the data layer returned.
            return list;

        }

        /// <summary>
        /// 改变CRM玩家经理
        /// </summary>
        /// <param name="conditon"></param>
        /// <returns></returns>
        public int CrmPlayerOwnerChange(Dictionary<string, object> conditon)
        {
            // The dictionary must hold a "ManageGuid" entry and a "PlayerGuids" entry typed as
            // List<string>; a missing key throws KeyNotFoundException and any other type throws
            // InvalidCastException.
            string manageGuid = conditon["ManageGuid"].ToString();
            List<string> playerGuids = (List<string>)conditon["PlayerGuids"];
            string playerGuidstring = string.Empty;
            // Each player Guid is quoted with embedded quotes doubled and followed by a comma, so
            // x and y give 'x','y', before the trim below.
            foreach (string playerGuid in playerGuids)
            {
                playerGuidstring += "'" + (playerGuid + string.Empty).Replace("'", "''") + "',";
            }
            // Removes the final comma, giving 'x','y'. The list must not be empty: an empty string
            // here makes Substring(0, -1) throw ArgumentOutOfRangeException.
            playerGuidstring = playerGuidstring.Substring(0, playerGuidstring.Length - 1);
            // Returns the data layer's integer result unchanged.
            return CRMManage.Value.CrmOwnerChange(manageGuid, playerGuidstring);
        }



        /// <summary>
        /// 获取待分配客户列表，此数据已经做过排序，其实已经作了相应的权限控制
        /// </summary>
        /// <returns></returns>
        public static IList<PlayerInfo> GetWaitAssignPlayers()
        {
            // Reads the waiting-for-assignment players; row order and any permission filtering
            // come from the data layer, not from this method.
            DataSet dataSet = CRMManager.GetWaitAssignPlayers();
            // Unlike TodayPlayerGet, a first table with no rows returns an empty list rather than
            // null.
            if (dataSet == null || dataSet.Tables == null || dataSet.Tables.Count <= 0) return null;
            DataTable dt = dataSet.Tables[0];
            IList<PlayerInfo> result = new List<PlayerInfo>();
            // The mapping matches TodayPlayerGet column for column except that AssignTime is not
            // read, so it keeps the PlayerInfo default.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                PlayerInfo info = new PlayerInfo();
                info.CharacterName = dt.Rows[i]["CharacterName"] + string.Empty;
                info.ContactCount = dt.Rows[i]["ContactCount"] != DBNull.Value ? (int)dt.Rows[i]["ContactCount"] : 0;
                info.Createtime = dt.Rows[i]["Createtime"] != DBNull.Value ? (DateTime)dt.Rows[i]["Createtime"] : DateTime.MinValue;
                info.Email = dt.Rows[i]["Email"] + string.Empty;
                info.FullName = dt.Rows[i]["FullName"] + string.Empty;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] + string.Empty;
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.LastTime = dt.Rows[i]["LastTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LastTime"] : DateTime.MinValue;
                info.ManageGuid = dt.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ManageGuid"] : Guid.Empty;
                info.ManageName = dt.Rows[i]["ManageName"] + string.Empty;
                info.Phone = dt.Rows[i]["Phone"] + string.Empty;
                info.PlayerLevel = dt.Rows[i]["PlayerLevel"] + string.Empty;
                info.PlayerType = dt.Rows[i]["PlayerType"] != DBNull.Value ? (int)dt.Rows[i]["PlayerType"] : 0;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] + string.Empty;
                info.PaypalEmail = dt.Rows[i]["PaypalEmail"] + string.Empty;
                info.FounderName = dt.Rows[i]["FounderName"] + string.Empty;
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : -1;
                info.VisitCheckId = dt.Rows[i]["VisitCheckId"] != DBNull.Value ? (int)dt.Rows[i]["VisitCheckId"] : 0;
                info.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                info.TaskDay = dt.Rows[i]["TaskDay"] != DBNull.Value ? (int)dt.Rows[i]["TaskDay"] : 0;
                info.CharLevel = dt.Rows[i]["CharLevel"] != DBNull.Value ? (int)dt.Rows[i]["CharLevel"] : 0;
                info.ItemDemand = dt.Rows[i]["ItemDemand"] != DBNull.Value ? dt.Rows[i]["ItemDemand"].ToString() : string.Empty;
                info.LastCoupon = dt.Rows[i]["LastCoupon"] != DBNull.Value ? dt.Rows[i]["LastCoupon"].ToString() : string.Empty;
                info.OtherDemand = dt.Rows[i]["OtherDemand"] != DBNull.Value ? dt.Rows[i]["OtherDemand"].ToString() : string.Empty;
                info.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                info.LastBuyTime = dt.Rows[i]["LastBuyTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LastBuyTime"] : DateTime.MinValue;
                info.ADFrom = dt.Rows[i]["AdFrom"] != DBNull.Value ? dt.Rows[i]["AdFrom"].ToString() : string.Empty;
                info.GameProfession = dt.Rows[i]["GameProfession"] != DBNull.Value ? dt.Rows[i]["GameProfession"].ToString() : string.Empty;
                info.GKXFXG = dt.Rows[i]["GKXFXG"] != DBNull.Value ? dt.Rows[i]["GKXFXG"].ToString() : string.Empty;
                info.GKXGPD = dt.Rows[i]["GKXGPD"] != DBNull.Value ? dt.Rows[i]["GKXGPD"].ToString() : string.Empty;
                info.GMZBCP = dt.Rows[i]["GMZBCP"] != DBNull.Value ? dt.Rows[i]["GMZBCP"].ToString() : string.Empty;
                info.GMZBCPJE = dt.Rows[i]["GMZBCPJE"] != DBNull.Value ? (decimal)dt.Rows[i]["GMZBCPJE"] : 0.00M;
                info.GMZBCPQK = dt.Rows[i]["GMZBCPQK"] != DBNull.Value ? dt.Rows[i]["GMZBCPQK"].ToString() : string.Empty;
                info.PlayerContact = dt.Rows[i]["PlayerContact"] != DBNull.Value ? dt.Rows[i]["PlayerContact"].ToString() : string.Empty;
                info.PlayerIM = dt.Rows[i]["PlayerIM"] != DBNull.Value ? dt.Rows[i]["PlayerIM"].ToString() : string.Empty;
                info.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value ? dt.Rows[i]["PromotionType"].ToString() : string.Empty;
                info.Saler = dt.Rows[i]["Saler"] != DBNull.Value ? dt.Rows[i]["Saler"].ToString() : string.Empty;
                result.Add(info);
            }
            // Only a missing DataSet or table produces null here.
            return result;

        }

        /// <summary>
        /// 分配客户
        /// </summary>
        /// <param name="args">分配客户所需参数集合</param>
        /// <param name="user">当前操作人</param>
        /// <returns></returns>
        public static bool AssignPlayer(AssignPlayerArgs args, Entity.SysUser user)
        {
            // Rejects an empty Guid list, an empty operator Guid, an operator name equal to
            // string.Empty, or a null user before any database work is done.
            if (args == null || args.PlayerGuidList == null || args.PlayerGuidList.Count <= 0 ||
                args.OperatorGuid == Guid.Empty || args.OperatorName == string.Empty || user == null)
                return false;
            // All listed players are assigned to the operator in one data-layer call, which
            // reports success as a single bool.
            bool status = CRMManager.AssignPlayer(args.PlayerGuidList, args.OperatorGuid, args.OperatorName);

            // The log entry is written only after a successful assignment, so a failed assignment
            // leaves no log.
            if (status)
            {
                // The log records the batch as a whole, so GuidPlayer is Guid.Empty and the text
                // carries the player count and the operator name; CreateTime is UTC plus a fixed
                // eight hours, independent of the server's time zone. PlayerLog.Add's result is
                // ignored, so a failed log does not change the returned value.
                PlayerLog.Add(new Model.PlayerLog()
                {
                    Guid = Guid.NewGuid()
                    ,
                    GuidPlayer = Guid.Empty
                    ,
                    LogContent = "批量分配客户。共分配" + args.PlayerGuidList.Count.ToString() + "个客户给" + args.OperatorName + "。"
                    ,
                    LogType = 2
                    ,
                    ManageName = user != null ? ((Model.UserSystemInfo)user).Username : string.Empty
                    ,
                    CreateTime = DateTime.UtcNow.AddHours(8d)
                    ,
                    Status = 1
                }, ((Model.UserSystemInfo)user).Username);
            }
            // Reflects only the assignment outcome, not whether the log was written.
            return status;
        }

        /// <summary>
        /// 反分配客户
        /// </summary>
        /// <param name="playerguidlist">玩家主键标识</param>
        /// <param name="user">操作用户</param>
        /// <returns>成功则为true,其他为false</returns>
        public static bool TackBackPlayer(IList<Guid> playerguidlist, Entity.SysUser user)
        {
            // An empty or null list returns false without logging; a null user is allowed and logs
            // an empty manager name.
            if (playerguidlist == null || playerguidlist.Count <= 0) return false;
            // Here the log is written before the data change, the reverse of AssignPlayer: a
            // failed log stops the take-back, while a failed take-back still leaves the log entry.
            bool status = PlayerLog.Add(new Model.PlayerLog()
            {
                Guid = Guid.NewGuid()
                ,
                GuidPlayer = Guid.Empty
                ,
                LogContent = "收回客户。共收回" + playerguidlist.Count.ToString() + "个客户。"
                ,
                LogType = 2
                ,
                ManageName = user != null ? ((Model.UserSystemInfo)user).Username : string.Empty
                ,
                CreateTime = DateTime.UtcNow.AddHours(8d)
                ,
                Status = 1
            }, user != null ? ((Model.UserSystemInfo)user).Username : string.Empty);
            // The take-back runs only after the log entry succeeds.
            if (status)
            {
                // status is overwritten with the take-back result, so true means both the log and
                // the take-back succeeded.
                status = CRMManager.TackBackPlayer(playerguidlist);
            }
            // False covers an empty list, a failed log and a failed take-back alike; callers
            // cannot tell these cases apart.
            return status;

        }

        #endregion
        #endregion

    }
}
