/*
 * Runs sale-order and sale-gold queries through CRMManager and converts what comes back for the
 * caller. Each method takes the first table of the returned DataSet and returns null when there is
 * no DataSet or it has no tables. CRMSaleOrderStatQuery, SaleGoldAnalyseByStatus and
 * SaleGoldStatistics copy every row of that table into a SaleOrderInfo with nearly the same column
 * mapping. CRMSaleGoldAnalyse and both PlayerCheckTimeGet overloads return the table as it is, and
 * CRMOrderPlayerSearch reduces a lookup to true or false. The methods are static, share no state
 * and can be called in any order.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using static BLL.DAL;
using Arguments.CRM;

namespace BLL.CRM
{
    public partial class Player : IBusiness.RemotingObject, IBusiness.CRM.IPlayer
    {
        /// <summary>
        /// Passes the condition dictionary to CRMManager unchanged, so its keys and values must
        /// suit that data call; the method adds no filtering of its own.
        /// </summary>
        public static IList<SaleOrderInfo> CRMSaleOrderStatQuery(Dictionary<string, object> condition)
        {
            DataSet dts = CRMManager.CRMSaleOrderStatQuery(condition);
            // A missing DataSet or one with no tables yields null, while a table with zero rows
            // yields an empty list, so callers can tell "no result set" from "no matching orders".
            if (dts == null || dts.Tables == null || dts.Tables.Count <= 0)
                return null;
            DataTable dt = dts.Tables[0];
            IList<SaleOrderInfo> liSaleOrderInfo = new List<SaleOrderInfo>();
            // Columns are read by name, so every column named below must exist in the result
            // table; the DataRow string indexer throws ArgumentException for an unknown column,
            // even if its value would be DBNull.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A fresh SaleOrderInfo per row; any column skipped for DBNull keeps whatever
                // default SaleOrderInfo gives that property.
                SaleOrderInfo salesOrderInfo = new SaleOrderInfo();
                // Direct casts such as (Guid) and (String) are unboxing conversions, so the stored
                // value must already be exactly that type or an InvalidCastException is thrown.
                if (dt.Rows[i]["Guid"] != DBNull.Value)
                    salesOrderInfo.Guid = (Guid)dt.Rows[i]["Guid"];
                if (dt.Rows[i]["WebSiteMark"] != DBNull.Value)
                    salesOrderInfo.WebSiteMark = (String)dt.Rows[i]["WebSiteMark"];
                if (dt.Rows[i]["Code"] != DBNull.Value)
                    salesOrderInfo.Code = (String)dt.Rows[i]["Code"];
                // These text fields go through ToString, so a non-null value of any type becomes
                // text instead of failing a cast.
                if (dt.Rows[i]["PhoneOne"] != DBNull.Value)
                    salesOrderInfo.PhoneOne = dt.Rows[i]["PhoneOne"].ToString();
                if (dt.Rows[i]["Fullname"] != DBNull.Value)
                    salesOrderInfo.Fullname = dt.Rows[i]["Fullname"].ToString();
                if (dt.Rows[i]["PayMethod"] != DBNull.Value)
                    salesOrderInfo.PayMethod = dt.Rows[i]["PayMethod"].ToString();
                if (dt.Rows[i]["Comments"] != DBNull.Value)
                    salesOrderInfo.Comments = dt.Rows[i]["Comments"].ToString();
                if (dt.Rows[i]["Email"] != DBNull.Value)
                    salesOrderInfo.Email = dt.Rows[i]["Email"].ToString();
                // GameServerCode uses a direct string cast, unlike the ToString reads around it,
                // so a non-string column type would throw here.
                if (dt.Rows[i]["GameServerCode"] != DBNull.Value)
                    if (dt.Rows[i]["GameServerCode"] != DBNull.Value)
                        salesOrderInfo.GameServerCode = (string)dt.Rows[i]["GameServerCode"];
                if (dt.Rows[i]["CharacterName"] != DBNull.Value)
                    salesOrderInfo.CharacterName = dt.Rows[i]["CharacterName"].ToString();
                if (dt.Rows[i]["CreateIP"] != DBNull.Value)
                    salesOrderInfo.CreateIP = dt.Rows[i]["CreateIP"].ToString();
                if (dt.Rows[i]["BrowserLanguage"] != DBNull.Value)
                    salesOrderInfo.BrowserLanguage = dt.Rows[i]["BrowserLanguage"].ToString();
                if (dt.Rows[i]["FromUrl"] != DBNull.Value)
                    salesOrderInfo.FromUrl = dt.Rows[i]["FromUrl"].ToString();
                // Money and quantity columns are unboxed as decimal; a column stored as int or
                // double would throw InvalidCastException rather than convert.
                if (dt.Rows[i]["SaleTotalValue"] != DBNull.Value)
                    salesOrderInfo.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalValue"] : 0;
                if (dt.Rows[i]["SaleTotalPrice"] != DBNull.Value)
                    salesOrderInfo.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalPrice"] : 0;
                if (dt.Rows[i]["BonusValue"] != DBNull.Value)
                    salesOrderInfo.BonusValue = dt.Rows[i]["BonusValue"] != DBNull.Value ? (decimal)dt.Rows[i]["BonusValue"] : 0;
                if (dt.Rows[i]["GivenValue"] != DBNull.Value)
                    salesOrderInfo.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value ? (decimal)dt.Rows[i]["GivenValue"] : 0;
                // ResendNumber is also read as decimal, so its column must be a decimal type even
                // though it holds a count.
                if (dt.Rows[i]["ResendNumber"] != DBNull.Value)
                    salesOrderInfo.ResendNumber = dt.Rows[i]["ResendNumber"] != DBNull.Value ? (decimal)dt.Rows[i]["ResendNumber"] : 0;
                if (dt.Rows[i]["PhoneTwo"] != DBNull.Value)
                    salesOrderInfo.PhoneTwo = dt.Rows[i]["PhoneTwo"].ToString();
                // Status-like fields are unboxed as Int32, so smallint, tinyint or bigint columns
                // would fail the cast.
                if (dt.Rows[i]["ResendStatus"] != DBNull.Value)
                    salesOrderInfo.ResendStatus = (int)dt.Rows[i]["ResendStatus"];
                if (dt.Rows[i]["LockStatus"] != DBNull.Value)
                    salesOrderInfo.LockStatus = (int)dt.Rows[i]["LockStatus"];
                if (dt.Rows[i]["LockUserCode"] != DBNull.Value)
                    salesOrderInfo.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;
                if (dt.Rows[i]["LockUserName"] != DBNull.Value)
                    salesOrderInfo.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;
                if (dt.Rows[i]["OrderType"] != DBNull.Value)
                    salesOrderInfo.OrderType = (int)dt.Rows[i]["OrderType"];
                if (dt.Rows[i]["OrderCheckStatus"] != DBNull.Value)
                    salesOrderInfo.OrderCheckStatus = (int)dt.Rows[i]["OrderCheckStatus"];
                if (dt.Rows[i]["CreateTime"] != DBNull.Value)
                    salesOrderInfo.CreateTime = (DateTime)dt.Rows[i]["CreateTime"];
                if (dt.Rows[i]["Status"] != DBNull.Value)
                    salesOrderInfo.Status = (int)dt.Rows[i]["Status"];
                if (dt.Rows[i]["ResendGivenValue"] != DBNull.Value)
                    salesOrderInfo.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != DBNull.Value ? (decimal)dt.Rows[i]["ResendGivenValue"] : 0;
                // PromotionGuid falls back to Guid.Empty only through the property default when
                // the column is DBNull, since the outer check skips the assignment.
                if (dt.Rows[i]["PromotionGuid"] != DBNull.Value)
                    salesOrderInfo.PromotionGuid = dt.Rows[i]["PromotionGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["PromotionGuid"] : Guid.Empty;
                if (dt.Rows[i]["PromotionType"] != DBNull.Value)
                    salesOrderInfo.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value ? (int)dt.Rows[i]["PromotionType"] : 0;
                if (dt.Rows[i]["LocalPriceTime"] != DBNull.Value)
                    salesOrderInfo.LocalPriceTime = (DateTime)dt.Rows[i]["LocalPriceTime"];
                if (dt.Rows[i]["TranStates"] != DBNull.Value)
                    salesOrderInfo.TranStates = (int)dt.Rows[i]["TranStates"];
                // Prefixing "0" makes DBNull, whose string form is empty, parse as 0; a stored 5
                // becomes "05" and parses as 5, while a negative value such as -3 becomes "0-3"
                // and Int32.Parse throws FormatException.
                salesOrderInfo.ExtendFlags = Int32.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                // Concatenating with string.Empty turns DBNull into "", so ExtendStatus and
                // OnlineInfo are never null after this.
                salesOrderInfo.ExtendStatus = dt.Rows[i]["ExtendStatus"] + string.Empty;
                salesOrderInfo.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                // CouponCode is always assigned, with string.Empty standing in for DBNull.
                salesOrderInfo.CouponCode = dt.Rows[i]["CouponCode"] != DBNull.Value ? dt.Rows[i]["CouponCode"].ToString() : string.Empty;
                // The cttime column feeds PlanTime; of the three row-mapping methods only this one
                // reads it, so its data call must return that column.
                if (dt.Rows[i]["cttime"] != DBNull.Value)
                    salesOrderInfo.PlanTime = (DateTime)dt.Rows[i]["cttime"];
                liSaleOrderInfo.Add(salesOrderInfo);
            }
            // The list keeps the row order of the table as returned by the data call.
            return liSaleOrderInfo;
        }
        /// <summary>
		/// 查询某段时间内,某个状态的出金统计
		/// </summary>
		/// <param name="query">查询条件</param>
		/// <returns>列表</returns>
		public static IList<SaleOrderInfo> SaleGoldAnalyseByStatus(AnalyseQuery query)
        {
            // An empty ManageGuid returns null before any data call is made.
            if (query.ManageGuid == Guid.Empty)
            {
                return null;
            }
            // DateTime.MinValue is treated as an unset bound, so either bound left at its default
            // returns null; no check is made that StartTime is before EndTime.
            if (query.StartTime == DateTime.MinValue || query.EndTime == DateTime.MinValue)
            {
                return null;
            }

            // Passes StatusCollection for several statuses at once, where SaleGoldStatistics
            // passes the single Status value.
            DataSet dts = CRMManager.SaleGoldAnalyse(query.StartTime, query.EndTime, query.ManageGuid, query.StatusCollection, query.CouponCode);
            // Same null-versus-empty-list rule as CRMSaleOrderStatQuery: null only when no table
            // comes back.
            if (dts == null || dts.Tables == null || dts.Tables.Count <= 0)
                return null;
            DataTable dt = dts.Tables[0];
            IList<SaleOrderInfo> liSaleOrderInfo = new List<SaleOrderInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SaleOrderInfo salesOrderInfo = new SaleOrderInfo();
                // Same column mapping and cast rules as CRMSaleOrderStatQuery, but without the
                // cttime to PlanTime step, so PlanTime keeps its default here.
                if (dt.Rows[i]["Guid"] != DBNull.Value)
                    salesOrderInfo.Guid = (Guid)dt.Rows[i]["Guid"];
                if (dt.Rows[i]["WebSiteMark"] != DBNull.Value)
                    salesOrderInfo.WebSiteMark = (String)dt.Rows[i]["WebSiteMark"];
                if (dt.Rows[i]["Code"] != DBNull.Value)
                    salesOrderInfo.Code = (String)dt.Rows[i]["Code"];
                if (dt.Rows[i]["PhoneOne"] != DBNull.Value)
                    salesOrderInfo.PhoneOne = dt.Rows[i]["PhoneOne"].ToString();
                if (dt.Rows[i]["Fullname"] != DBNull.Value)
                    salesOrderInfo.Fullname = dt.Rows[i]["Fullname"].ToString();
                if (dt.Rows[i]["PayMethod"] != DBNull.Value)
                    salesOrderInfo.PayMethod = dt.Rows[i]["PayMethod"].ToString();
                if (dt.Rows[i]["Comments"] != DBNull.Value)
                    salesOrderInfo.Comments = dt.Rows[i]["Comments"].ToString();
                if (dt.Rows[i]["Email"] != DBNull.Value)
                    salesOrderInfo.Email = dt.Rows[i]["Email"].ToString();
                if (dt.Rows[i]["GameServerCode"] != DBNull.Value)
                    if (dt.Rows[i]["GameServerCode"] != DBNull.Value)
                        salesOrderInfo.GameServerCode = (string)dt.Rows[i]["GameServerCode"];
                if (dt.Rows[i]["CharacterName"] != DBNull.Value)
                    salesOrderInfo.CharacterName = dt.Rows[i]["CharacterName"].ToString();
                if (dt.Rows[i]["CreateIP"] != DBNull.Value)
                    salesOrderInfo.CreateIP = dt.Rows[i]["CreateIP"].ToString();
                if (dt.Rows[i]["BrowserLanguage"] != DBNull.Value)
                    salesOrderInfo.BrowserLanguage = dt.Rows[i]["BrowserLanguage"].ToString();
                if (dt.Rows[i]["FromUrl"] != DBNull.Value)
                    salesOrderInfo.FromUrl = dt.Rows[i]["FromUrl"].ToString();
                if (dt.Rows[i]["SaleTotalValue"] != DBNull.Value)
                    salesOrderInfo.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalValue"] : 0;
                if (dt.Rows[i]["SaleTotalPrice"] != DBNull.Value)
                    salesOrderInfo.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalPrice"] : 0;
                if (dt.Rows[i]["BonusValue"] != DBNull.Value)
                    salesOrderInfo.BonusValue = dt.Rows[i]["BonusValue"] != DBNull.Value ? (decimal)dt.Rows[i]["BonusValue"] : 0;
                if (dt.Rows[i]["GivenValue"] != DBNull.Value)
                    salesOrderInfo.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value ? (decimal)dt.Rows[i]["GivenValue"] : 0;
                if (dt.Rows[i]["ResendNumber"] != DBNull.Value)
                    salesOrderInfo.ResendNumber = dt.Rows[i]["ResendNumber"] != DBNull.Value ? (decimal)dt.Rows[i]["ResendNumber"] : 0;
                if (dt.Rows[i]["PhoneTwo"] != DBNull.Value)
                    salesOrderInfo.PhoneTwo = dt.Rows[i]["PhoneTwo"].ToString();
                if (dt.Rows[i]["ResendStatus"] != DBNull.Value)
                    salesOrderInfo.ResendStatus = (int)dt.Rows[i]["ResendStatus"];
                if (dt.Rows[i]["LockStatus"] != DBNull.Value)
                    salesOrderInfo.LockStatus = (int)dt.Rows[i]["LockStatus"];
                if (dt.Rows[i]["LockUserCode"] != DBNull.Value)
                    salesOrderInfo.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;
                if (dt.Rows[i]["LockUserName"] != DBNull.Value)
                    salesOrderInfo.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;
                if (dt.Rows[i]["OrderType"] != DBNull.Value)
                    salesOrderInfo.OrderType = (int)dt.Rows[i]["OrderType"];
                if (dt.Rows[i]["OrderCheckStatus"] != DBNull.Value)
                    salesOrderInfo.OrderCheckStatus = (int)dt.Rows[i]["OrderCheckStatus"];
                if (dt.Rows[i]["CreateTime"] != DBNull.Value)
                    salesOrderInfo.CreateTime = (DateTime)dt.Rows[i]["CreateTime"];
                if (dt.Rows[i]["Status"] != DBNull.Value)
                    salesOrderInfo.Status = (int)dt.Rows[i]["Status"];
                if (dt.Rows[i]["ResendGivenValue"] != DBNull.Value)
                    salesOrderInfo.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != DBNull.Value ? (decimal)dt.Rows[i]["ResendGivenValue"] : 0;
                if (dt.Rows[i]["PromotionGuid"] != DBNull.Value)
                    salesOrderInfo.PromotionGuid = dt.Rows[i]["PromotionGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["PromotionGuid"] : Guid.Empty;
                if (dt.Rows[i]["PromotionType"] != DBNull.Value)
                    salesOrderInfo.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value ? (int)dt.Rows[i]["PromotionType"] : 0;
                if (dt.Rows[i]["LocalPriceTime"] != DBNull.Value)
                    salesOrderInfo.LocalPriceTime = (DateTime)dt.Rows[i]["LocalPriceTime"];
                if (dt.Rows[i]["TranStates"] != DBNull.Value)
                    salesOrderInfo.TranStates = (int)dt.Rows[i]["TranStates"];
                // Same "0" prefix parsing as above: DBNull gives 0 and a non-numeric or negative
                // value throws FormatException.
                salesOrderInfo.ExtendFlags = Int32.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                salesOrderInfo.ExtendStatus = dt.Rows[i]["ExtendStatus"] + string.Empty;
                salesOrderInfo.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                // CouponCode becomes string.Empty when the column is DBNull.
                salesOrderInfo.CouponCode = dt.Rows[i]["CouponCode"] != DBNull.Value ? dt.Rows[i]["CouponCode"].ToString() : string.Empty;
                liSaleOrderInfo.Add(salesOrderInfo);
            }
            return liSaleOrderInfo;
        }
        /// <summary>
        /// Does no validation of the query: default or MinValue times, Email and CouponCode go to
        /// the data call as they are, and the first table comes back unconverted.
        /// </summary>
        public static DataTable CRMSaleGoldAnalyse(AnalyseQuery query)
        {
            DataSet dts = CRMManager.CRMSaleGoldAnalyse(query.StartTime, query.EndTime, query.Email, query.CouponCode);
            if (dts == null || dts.Tables == null || dts.Tables.Count <= 0)
                return null;
            DataTable dt = dts.Tables[0];
            return dt;
        }
        /// <summary>
        /// Returns false when the dictionary is null or lacks either the "isold" or the "orderguid"
        /// key, before any data access.
        /// </summary>
        public static bool CRMOrderPlayerSearch(Dictionary<string, object> dic)
        {
            if (dic == null || !dic.ContainsKey("isold") || !dic.ContainsKey("orderguid"))
                return false;
            // The "orderguid" value is unboxed, so it must be a boxed Guid; a string holding a
            // Guid would throw InvalidCastException.
            Guid orderguid = (Guid)dic["orderguid"];
            // "isold" may be any object; only its ToString form is used to choose the branch.
            string isold = dic["isold"].ToString();
            // Only the exact lowercase text "false", after trimming, takes the order lookup
            // branch; "False", "0" or "true" all go to the else branch.
            if (isold.Trim().Equals("false"))
            {
                // The result is true only when the order is found and carries a non-empty
                // GuidPlayer.
                CRMOrderInfo orderInfo = CRMOrderInfoManage.GetInfo(orderguid);
                if (orderInfo == null || orderInfo.GuidPlayer == Guid.Empty)
                    return false;
                return true;
            }
            else
            {
                // The whole dictionary, including "isold" and "orderguid", is handed to this
                // CRMManager overload.
                DataSet dts = CRMManager.CRMSaleGoldAnalyse(dic);
                if (dts == null || dts.Tables == null || dts.Tables.Count <= 0)
                    return false;
                DataTable dt = dts.Tables[0];
                // Expects at least one row and reads its first cell as an Int32 count, with DBNull
                // counted as 0; a count of 3 gives true and 0 gives false.
                Int32 count = dt.Rows[0][0] != DBNull.Value ? (Int32)dt.Rows[0][0] : 0;
                return (count > 0) ? true : false;
            }
        }

        /// <summary>
        /// Returns the first table from CRMManager for the given list of Guids, or null when no
        /// table comes back.
        /// </summary>
        public static DataTable PlayerCheckTimeGet(List<Guid> guidlist)
        {
            DataSet dts = CRMManager.PlayerCheckTimeGet(guidlist);
            if (dts == null || dts.Tables == null || dts.Tables.Count <= 0)
                return null;
            return dts.Tables[0];
        }

        /// <summary>
        /// Single-Guid form of the previous method with the same null rule for a missing table.
        /// </summary>
        public static DataTable PlayerCheckTimeGet(Guid guid)
        {
            DataSet dts = CRMManager.PlayerCheckTimeGet(guid);
            if (dts == null || dts.Tables == null || dts.Tables.Count <= 0)
                return null;
            return dts.Tables[0];
        }

        /// <summary>
		/// 某些状态指定范围内的出金分析
		/// </summary>
		/// <param name="query">查询条件</param>
		/// <returns>列表</returns>
		public static IList<SaleOrderInfo> SaleGoldStatistics(AnalyseQuery query)
        {
            // Same guard as SaleGoldAnalyseByStatus: an empty ManageGuid stops the call with null.
            if (query.ManageGuid == Guid.Empty)
            {
                return null;
            }
            // Either time left at DateTime.MinValue counts as unset and returns null.
            if (query.StartTime == DateTime.MinValue || query.EndTime == DateTime.MinValue)
            {
                return null;
            }

            // Sends the single query.Status rather than StatusCollection, which is the main input
            // difference from SaleGoldAnalyseByStatus.
            DataSet dts = CRMManager.SaleGoldStatistics(query.StartTime, query.EndTime, query.ManageGuid, query.Status, query.CouponCode);
            // No DataSet or no tables gives null; an empty table still gives an empty list.
            if (dts == null || dts.Tables == null || dts.Tables.Count <= 0)
                return null;
            DataTable dt = dts.Tables[0];
            IList<SaleOrderInfo> liSaleOrderInfo = new List<SaleOrderInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SaleOrderInfo salesOrderInfo = new SaleOrderInfo();
                // Column reads follow the same DBNull checks and exact-type casts as the other two
                // mapping methods.
                if (dt.Rows[i]["Guid"] != DBNull.Value)
                    salesOrderInfo.Guid = (Guid)dt.Rows[i]["Guid"];
                if (dt.Rows[i]["WebSiteMark"] != DBNull.Value)
                    salesOrderInfo.WebSiteMark = (String)dt.Rows[i]["WebSiteMark"];
                if (dt.Rows[i]["Code"] != DBNull.Value)
                    salesOrderInfo.Code = (String)dt.Rows[i]["Code"];
                if (dt.Rows[i]["PhoneOne"] != DBNull.Value)
                    salesOrderInfo.PhoneOne = dt.Rows[i]["PhoneOne"].ToString();
                if (dt.Rows[i]["Fullname"] != DBNull.Value)
                    salesOrderInfo.Fullname = dt.Rows[i]["Fullname"].ToString();
                if (dt.Rows[i]["PayMethod"] != DBNull.Value)
                    salesOrderInfo.PayMethod = dt.Rows[i]["PayMethod"].ToString();
                // Comments is filled from the priceEmail column here, not from a Comments column,
                // so this result set needs priceEmail and the value ends up in Comments.
                if (dt.Rows[i]["priceEmail"] != DBNull.Value)
                    salesOrderInfo.Comments = dt.Rows[i]["priceEmail"].ToString();
                if (dt.Rows[i]["Email"] != DBNull.Value)
                    salesOrderInfo.Email = dt.Rows[i]["Email"].ToString();
                if (dt.Rows[i]["GameServerCode"] != DBNull.Value)
                    if (dt.Rows[i]["GameServerCode"] != DBNull.Value)
                        salesOrderInfo.GameServerCode = (string)dt.Rows[i]["GameServerCode"];
                if (dt.Rows[i]["CharacterName"] != DBNull.Value)
                    salesOrderInfo.CharacterName = dt.Rows[i]["CharacterName"].ToString();
                if (dt.Rows[i]["CreateIP"] != DBNull.Value)
                    salesOrderInfo.CreateIP = dt.Rows[i]["CreateIP"].ToString();
                if (dt.Rows[i]["BrowserLanguage"] != DBNull.Value)
                    salesOrderInfo.BrowserLanguage = dt.Rows[i]["BrowserLanguage"].ToString();
                if (dt.Rows[i]["FromUrl"] != DBNull.Value)
                    salesOrderInfo.FromUrl = dt.Rows[i]["FromUrl"].ToString();
                // Decimal unboxing again, so these columns must come back as decimal.
                if (dt.Rows[i]["SaleTotalValue"] != DBNull.Value)
                    salesOrderInfo.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalValue"] : 0;
                if (dt.Rows[i]["SaleTotalPrice"] != DBNull.Value)
                    salesOrderInfo.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalPrice"] : 0;
                if (dt.Rows[i]["BonusValue"] != DBNull.Value)
                    salesOrderInfo.BonusValue = dt.Rows[i]["BonusValue"] != DBNull.Value ? (decimal)dt.Rows[i]["BonusValue"] : 0;
                if (dt.Rows[i]["GivenValue"] != DBNull.Value)
                    salesOrderInfo.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value ? (decimal)dt.Rows[i]["GivenValue"] : 0;
                if (dt.Rows[i]["ResendNumber"] != DBNull.Value)
                    salesOrderInfo.ResendNumber = dt.Rows[i]["ResendNumber"] != DBNull.Value ? (decimal)dt.Rows[i]["ResendNumber"] : 0;
                if (dt.Rows[i]["PhoneTwo"] != DBNull.Value)
                    salesOrderInfo.PhoneTwo = dt.Rows[i]["PhoneTwo"].ToString();
                // Int32 unboxing for the status fields; other integer widths would throw.
                if (dt.Rows[i]["ResendStatus"] != DBNull.Value)
                    salesOrderInfo.ResendStatus = (int)dt.Rows[i]["ResendStatus"];
                if (dt.Rows[i]["LockStatus"] != DBNull.Value)
                    salesOrderInfo.LockStatus = (int)dt.Rows[i]["LockStatus"];
                if (dt.Rows[i]["LockUserCode"] != DBNull.Value)
                    salesOrderInfo.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;
                if (dt.Rows[i]["LockUserName"] != DBNull.Value)
                    salesOrderInfo.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;
                if (dt.Rows[i]["OrderType"] != DBNull.Value)
                    salesOrderInfo.OrderType = (int)dt.Rows[i]["OrderType"];
                if (dt.Rows[i]["OrderCheckStatus"] != DBNull.Value)
                    salesOrderInfo.OrderCheckStatus = (int)dt.Rows[i]["OrderCheckStatus"];
                if (dt.Rows[i]["CreateTime"] != DBNull.Value)
                    salesOrderInfo.CreateTime = (DateTime)dt.Rows[i]["CreateTime"];
                if (dt.Rows[i]["Status"] != DBNull.Value)
                    salesOrderInfo.Status = (int)dt.Rows[i]["Status"];
                if (dt.Rows[i]["ResendGivenValue"] != DBNull.Value)
                    salesOrderInfo.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != DBNull.Value ? (decimal)dt.Rows[i]["ResendGivenValue"] : 0;
                if (dt.Rows[i]["PromotionGuid"] != DBNull.Value)
                    salesOrderInfo.PromotionGuid = dt.Rows[i]["PromotionGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["PromotionGuid"] : Guid.Empty;
                if (dt.Rows[i]["PromotionType"] != DBNull.Value)
                    salesOrderInfo.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value ? (int)dt.Rows[i]["PromotionType"] : 0;
                if (dt.Rows[i]["LocalPriceTime"] != DBNull.Value)
                    salesOrderInfo.LocalPriceTime = (DateTime)dt.Rows[i]["LocalPriceTime"];
                if (dt.Rows[i]["TranStates"] != DBNull.Value)
                    salesOrderInfo.TranStates = (int)dt.Rows[i]["TranStates"];
                // DBNull parses as 0 through the "0" prefix; a negative stored value makes
                // Int32.Parse throw FormatException.
                salesOrderInfo.ExtendFlags = Int32.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                // DBNull becomes "" here, so ExtendStatus and OnlineInfo are never null.
                salesOrderInfo.ExtendStatus = dt.Rows[i]["ExtendStatus"] + string.Empty;
                salesOrderInfo.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                // CouponCode gets string.Empty for DBNull, and PlanTime is not read in this
                // method, so it keeps its default.
                salesOrderInfo.CouponCode = dt.Rows[i]["CouponCode"] != DBNull.Value ? dt.Rows[i]["CouponCode"].ToString() : string.Empty;
                liSaleOrderInfo.Add(salesOrderInfo);
            }
            return liSaleOrderInfo;
        }
    }
}
