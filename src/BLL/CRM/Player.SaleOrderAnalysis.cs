/*
 * Turns order rows from DAL.CRMManager queries into Model.SaleOrderInfo objects for four static
 * order-analysis methods on the Player partial class. SaleGoldAnalyse and CRMSaleOrderQuery each
 * run one query and return a flat list, or null when there is no result table.
 * CrmSaleOrderAnalysis and CrmChangeWebSiteOrderSearch take a parameter dictionary that holds an
 * array of guid strings. They run one query per guid, with that guid written into the same
 * dictionary under "crmguid", and group the lists under the manager name looked up for each guid.
 * Each method has its own copy of the column-by-column row mapping, and CRMSaleOrderQuery also
 * reads CouponCode, so a new column must be added to every copy that should carry it.
 */
using System;
using System.Collections.Generic;
using IBusiness.CRM;
using Arguments.CRM;
using System.Data;

namespace BLL.CRM
{
    public partial class Player : IBusiness.RemotingObject,IPlayer
    {
        /// <summary>
        /// 订单统计分析
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static IList<Model.SaleOrderInfo> SaleGoldAnalyse(AnalyseQuery query)
        {
            // An empty manager guid returns null rather than an empty list. Null means the input
            // was rejected or no table came back, while an empty list means the query ran and
            // matched nothing.
            if (query.ManageGuid == Guid.Empty)
                return null;

            // DateTime.MinValue is the default of an unset DateTime, so leaving either bound unset
            // rejects the call with null. The range itself, such as a start after the end, is not
            // checked here.
            if (query.StartTime == DateTime.MinValue || query.EndTime == DateTime.MinValue)
                return null;

            // The bounds, manager guid and Status go to the data layer in this order. Status is
            // passed through without any check.
            DataSet ds = DAL.CRMManager.SaleGoldAnalyse(query.StartTime,query.EndTime,query.ManageGuid,query.Status);

            // Only the first table is read. A DataSet with no tables gives null, while a table
            // with zero rows skips the loop and returns an empty list.
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return null;

            DataTable dt = ds.Tables[0];
            // A new list is built on each call, so callers share no state through it.
            IList<Model.SaleOrderInfo> ilist = new List<Model.SaleOrderInfo>();

            // Each row becomes one SaleOrderInfo, in the order the query returned the rows. Every
            // column named below must exist in the table, because the DataRow indexer throws for
            // an unknown column name before the DBNull test runs.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.SaleOrderInfo si = new Model.SaleOrderInfo();

                // A DBNull column is skipped, so the property keeps whatever default SaleOrderInfo
                // gives it. Direct casts such as (Guid) and (String) unbox, so the stored type
                // must match exactly or InvalidCastException is thrown.
                if (dt.Rows[i]["Guid"] != System.DBNull.Value)
                    si.Guid = (Guid)dt.Rows[i]["Guid"];

                // WebSiteMark and Code use a (String) cast, so a non-string column type throws
                // here instead of being converted.
                if (dt.Rows[i]["WebSiteMark"] != System.DBNull.Value)
                    si.WebSiteMark = (String)dt.Rows[i]["WebSiteMark"];

                if (dt.Rows[i]["Code"] != System.DBNull.Value)
                    si.Code = (String)dt.Rows[i]["Code"];

                // ToString() accepts any non-null column type, unlike the direct casts used for
                // WebSiteMark, Code and GameServerCode.
                if (dt.Rows[i]["PhoneOne"] != System.DBNull.Value)
                    si.PhoneOne = dt.Rows[i]["PhoneOne"].ToString();

                if (dt.Rows[i]["Fullname"] != System.DBNull.Value)
                    si.Fullname = dt.Rows[i]["Fullname"].ToString();

                if (dt.Rows[i]["PayMethod"] != System.DBNull.Value)
                    si.PayMethod = dt.Rows[i]["PayMethod"].ToString();

                if (dt.Rows[i]["Comments"] != System.DBNull.Value)
                    si.Comments = dt.Rows[i]["Comments"].ToString();

                if (dt.Rows[i]["Email"] != System.DBNull.Value)
                    si.Email = dt.Rows[i]["Email"].ToString();

                // GameServerCode is cast to String like WebSiteMark, so the column must be a text
                // type.
                if (dt.Rows[i]["GameServerCode"] != System.DBNull.Value)
                    if (dt.Rows[i]["GameServerCode"] != System.DBNull.Value)
                        si.GameServerCode = (String)dt.Rows[i]["GameServerCode"];

                if (dt.Rows[i]["CharacterName"] != System.DBNull.Value)
                    si.CharacterName = dt.Rows[i]["CharacterName"].ToString();

                if (dt.Rows[i]["CreateIP"] != System.DBNull.Value)
                    si.CreateIP = dt.Rows[i]["CreateIP"].ToString();

                if (dt.Rows[i]["BrowserLanguage"] != System.DBNull.Value)
                    si.BrowserLanguage = dt.Rows[i]["BrowserLanguage"].ToString();

                if (dt.Rows[i]["FromUrl"] != System.DBNull.Value)
                    si.FromUrl = dt.Rows[i]["FromUrl"].ToString();

                // The outer DBNull test decides the outcome. When it passes, the conditional
                // always takes the decimal branch. A DBNull SaleTotalValue leaves the property at
                // its default rather than setting it through the 0 branch.
                if (dt.Rows[i]["SaleTotalValue"] != System.DBNull.Value)
                    si.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != System.DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalValue"] : 0;

                if (dt.Rows[i]["SaleTotalPrice"] != System.DBNull.Value)
                    si.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != System.DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalPrice"] : 0;

                if (dt.Rows[i]["BonusValue"] != System.DBNull.Value)
                    si.BonusValue = dt.Rows[i]["BonusValue"] != System.DBNull.Value ? (decimal)dt.Rows[i]["BonusValue"] : 0;

                if (dt.Rows[i]["GivenValue"] != System.DBNull.Value)
                    si.GivenValue = dt.Rows[i]["GivenValue"] != System.DBNull.Value ? (decimal)dt.Rows[i]["GivenValue"] : 0;

                // ResendNumber is unboxed as decimal, so the column must hold a decimal. An
                // integer column would make the unbox throw.
                if (dt.Rows[i]["ResendNumber"] != System.DBNull.Value)
                    si.ResendNumber = dt.Rows[i]["ResendNumber"] != System.DBNull.Value ? (decimal)dt.Rows[i]["ResendNumber"] : 0;

                if (dt.Rows[i]["PhoneTwo"] != System.DBNull.Value)
                    si.PhoneTwo = dt.Rows[i]["PhoneTwo"].ToString();

                // The (int) casts need a 32-bit integer column. A smallint or bigint value would
                // throw InvalidCastException rather than being converted.
                if (dt.Rows[i]["ResendStatus"] != System.DBNull.Value)
                    si.ResendStatus = (int)dt.Rows[i]["ResendStatus"];

                if (dt.Rows[i]["LockStatus"] != System.DBNull.Value)
                    si.LockStatus = (int)dt.Rows[i]["LockStatus"];

                // LockUserCode and LockUserName use ToString(), so any non-null column type is
                // accepted. A DBNull value leaves the property at its default.
                if (dt.Rows[i]["LockUserCode"] != System.DBNull.Value)
                    si.LockUserCode = dt.Rows[i]["LockUserCode"] != System.DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;

                if (dt.Rows[i]["LockUserName"] != System.DBNull.Value)
                    si.LockUserName = dt.Rows[i]["LockUserName"] != System.DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;

                if (dt.Rows[i]["OrderType"] != System.DBNull.Value)
                    si.OrderType = (int)dt.Rows[i]["OrderType"];

                if (dt.Rows[i]["OrderCheckStatus"] != System.DBNull.Value)
                    si.OrderCheckStatus = (int)dt.Rows[i]["OrderCheckStatus"];

                // CreateTime and LocalPriceTime unbox as DateTime, so the columns must be
                // date/time types.
                if (dt.Rows[i]["CreateTime"] != System.DBNull.Value)
                    si.CreateTime = (DateTime)dt.Rows[i]["CreateTime"];

                if (dt.Rows[i]["Status"] != System.DBNull.Value)
                    si.Status = (int)dt.Rows[i]["Status"];

                if (dt.Rows[i]["ResendGivenValue"] != System.DBNull.Value)
                    si.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != System.DBNull.Value ? (decimal)dt.Rows[i]["ResendGivenValue"] : 0;

                // A DBNull PromotionGuid leaves the property at SaleOrderInfo's default.
                // Guid.Empty is assigned only if the branch is reached with DBNull, which the
                // outer test rules out.
                if (dt.Rows[i]["PromotionGuid"] != System.DBNull.Value)
                    si.PromotionGuid = dt.Rows[i]["PromotionGuid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["PromotionGuid"] : Guid.Empty;

                if (dt.Rows[i]["PromotionType"] != System.DBNull.Value)
                    si.PromotionType = dt.Rows[i]["PromotionType"] != System.DBNull.Value ? (int)dt.Rows[i]["PromotionType"] : 0;

                if (dt.Rows[i]["LocalPriceTime"] != System.DBNull.Value)
                    si.LocalPriceTime = (DateTime)dt.Rows[i]["LocalPriceTime"];

                if (dt.Rows[i]["TranStates"] != System.DBNull.Value)
                    si.TranStates = (int)dt.Rows[i]["TranStates"];


                // Prefixing "0" turns a DBNull or empty value into "0", which parses to 0, and
                // keeps the value of plain digits: "12" becomes "012" and parses as 12. A sign or
                // any non-digit text, such as "-3" becoming "0-3", makes int.Parse throw
                // FormatException, and the whole call fails.
                si.ExtendFlags = int.Parse("0" + dt.Rows[i]["ExtendFlags"]);

                // Concatenating with string.Empty turns DBNull into "" and any other value into
                // its ToString() text, so ExtendStatus is never null.
                si.ExtendStatus = dt.Rows[i]["ExtendStatus"] + string.Empty;

                // OnlineInfo follows the same rule as ExtendStatus: DBNull gives "" and never
                // null.
                si.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                 
                ilist.Add(si);
            }
            // The result holds one entry per table row and may be empty.
            return ilist;
        }

        #region CRM订单统计分析
        /// <summary>
        /// CRM订单统计分析
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static IList<Model.SaleOrderInfo> CRMSaleOrderQuery(Dictionary<string, object> condition)
        {
            // The condition dictionary goes to the data layer as it is. No key is checked or added
            // here, so which filters apply depends entirely on DAL.CRMManager.CRMSaleOrderQuery.
            DataSet ds = DAL.CRMManager.CRMSaleOrderQuery(condition);

            // Unlike SaleGoldAnalyse, there is no input check, so null here only means no result
            // table came back.
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return null;

            DataTable dt = ds.Tables[0];
            IList<Model.SaleOrderInfo> ilist = new List<Model.SaleOrderInfo>();

            // The row mapping matches SaleGoldAnalyse, with CouponCode read at the end.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.SaleOrderInfo si = new Model.SaleOrderInfo();

                if (dt.Rows[i]["Guid"] != System.DBNull.Value)
                    si.Guid = (Guid)dt.Rows[i]["Guid"];

                if (dt.Rows[i]["WebSiteMark"] != System.DBNull.Value)
                    si.WebSiteMark = (String)dt.Rows[i]["WebSiteMark"];

                if (dt.Rows[i]["Code"] != System.DBNull.Value)
                    si.Code = (String)dt.Rows[i]["Code"];

                if (dt.Rows[i]["PhoneOne"] != System.DBNull.Value)
                    si.PhoneOne = dt.Rows[i]["PhoneOne"].ToString();

                if (dt.Rows[i]["Fullname"] != System.DBNull.Value)
                    si.Fullname = dt.Rows[i]["Fullname"].ToString();

                if (dt.Rows[i]["PayMethod"] != System.DBNull.Value)
                    si.PayMethod = dt.Rows[i]["PayMethod"].ToString();

                if (dt.Rows[i]["Comments"] != System.DBNull.Value)
                    si.Comments = dt.Rows[i]["Comments"].ToString();

                if (dt.Rows[i]["Email"] != System.DBNull.Value)
                    si.Email = dt.Rows[i]["Email"].ToString();

                if (dt.Rows[i]["GameServerCode"] != System.DBNull.Value)
                    if (dt.Rows[i]["GameServerCode"] != System.DBNull.Value)
                        si.GameServerCode = (String)dt.Rows[i]["GameServerCode"];

                if (dt.Rows[i]["CharacterName"] != System.DBNull.Value)
                    si.CharacterName = dt.Rows[i]["CharacterName"].ToString();

                if (dt.Rows[i]["CreateIP"] != System.DBNull.Value)
                    si.CreateIP = dt.Rows[i]["CreateIP"].ToString();

                if (dt.Rows[i]["BrowserLanguage"] != System.DBNull.Value)
                    si.BrowserLanguage = dt.Rows[i]["BrowserLanguage"].ToString();

                if (dt.Rows[i]["FromUrl"] != System.DBNull.Value)
                    si.FromUrl = dt.Rows[i]["FromUrl"].ToString();

                if (dt.Rows[i]["SaleTotalValue"] != System.DBNull.Value)
                    si.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != System.DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalValue"] : 0;

                if (dt.Rows[i]["SaleTotalPrice"] != System.DBNull.Value)
                    si.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != System.DBNull.Value ? (decimal)dt.Rows[i]["SaleTotalPrice"] : 0;

                if (dt.Rows[i]["BonusValue"] != System.DBNull.Value)
                    si.BonusValue = dt.Rows[i]["BonusValue"] != System.DBNull.Value ? (decimal)dt.Rows[i]["BonusValue"] : 0;

                if (dt.Rows[i]["GivenValue"] != System.DBNull.Value)
                    si.GivenValue = dt.Rows[i]["GivenValue"] != System.DBNull.Value ? (decimal)dt.Rows[i]["GivenValue"] : 0;

                if (dt.Rows[i]["ResendNumber"] != System.DBNull.Value)
                    si.ResendNumber = dt.Rows[i]["ResendNumber"] != System.DBNull.Value ? (decimal)dt.Rows[i]["ResendNumber"] : 0;

                if (dt.Rows[i]["PhoneTwo"] != System.DBNull.Value)
                    si.PhoneTwo = dt.Rows[i]["PhoneTwo"].ToString();

                if (dt.Rows[i]["ResendStatus"] != System.DBNull.Value)
                    si.ResendStatus = (int)dt.Rows[i]["ResendStatus"];

                if (dt.Rows[i]["LockStatus"] != System.DBNull.Value)
                    si.LockStatus = (int)dt.Rows[i]["LockStatus"];

                if (dt.Rows[i]["LockUserCode"] != System.DBNull.Value)
                    si.LockUserCode = dt.Rows[i]["LockUserCode"] != System.DBNull.Value ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;

                if (dt.Rows[i]["LockUserName"] != System.DBNull.Value)
                    si.LockUserName = dt.Rows[i]["LockUserName"] != System.DBNull.Value ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;

                if (dt.Rows[i]["OrderType"] != System.DBNull.Value)
                    si.OrderType = (int)dt.Rows[i]["OrderType"];

                if (dt.Rows[i]["OrderCheckStatus"] != System.DBNull.Value)
                    si.OrderCheckStatus = (int)dt.Rows[i]["OrderCheckStatus"];

                if (dt.Rows[i]["CreateTime"] != System.DBNull.Value)
                    si.CreateTime = (DateTime)dt.Rows[i]["CreateTime"];

                if (dt.Rows[i]["Status"] != System.DBNull.Value)
                    si.Status = (int)dt.Rows[i]["Status"];

                if (dt.Rows[i]["ResendGivenValue"] != System.DBNull.Value)
                    si.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != System.DBNull.Value ? (decimal)dt.Rows[i]["ResendGivenValue"] : 0;

                if (dt.Rows[i]["PromotionGuid"] != System.DBNull.Value)
                    si.PromotionGuid = dt.Rows[i]["PromotionGuid"] != System.DBNull.Value ? (Guid)dt.Rows[i]["PromotionGuid"] : Guid.Empty;

                if (dt.Rows[i]["PromotionType"] != System.DBNull.Value)
                    si.PromotionType = dt.Rows[i]["PromotionType"] != System.DBNull.Value ? (int)dt.Rows[i]["PromotionType"] : 0;

                if (dt.Rows[i]["LocalPriceTime"] != System.DBNull.Value)
                    si.LocalPriceTime = (DateTime)dt.Rows[i]["LocalPriceTime"];

                if (dt.Rows[i]["TranStates"] != System.DBNull.Value)
                    si.TranStates = (int)dt.Rows[i]["TranStates"];


                // ExtendFlags uses the same "0"-prefix parse: DBNull gives 0, digits keep their
                // value, and a sign or non-digit text throws FormatException.
                si.ExtendFlags = int.Parse("0" + dt.Rows[i]["ExtendFlags"]);

                si.ExtendStatus = dt.Rows[i]["ExtendStatus"] + string.Empty;

                si.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                
                // CouponCode is read only by this method. The query behind it must return this
                // column, or the indexer throws. DBNull gives an empty string.
                si.CouponCode = dt.Rows[i]["CouponCode"] != System.DBNull.Value ? dt.Rows[i]["CouponCode"].ToString() :string.Empty;                

                ilist.Add(si);
            }
            // The result holds one entry per row of the first table and may be empty.
            return ilist;
        }
        /// <summary>
        /// crm订单统计分析
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static Dictionary<string, object> CrmSaleOrderAnalysis(Dictionary<string, object> dic)
        {
            /*
             crmlist CRM权限对应的Guid列表
             orderstart 时间起
             orderend 时间止
             orderstatus 订单状态
             */
            if (dic == null || dic.Count == 0 || !dic.ContainsKey("orderstart") || !dic.ContainsKey("orderend")
                || !dic.ContainsKey("crmlist") || !dic.ContainsKey("orderstatus"))
            {
                // Null is returned if any of the four required keys is missing. Extra keys are
                // kept and reach the data layer unchanged.
                return null;
            }
            // The "crmlist" value must be a string[]. Any other type, such as a List<string> or a
            // Guid[], makes the cast throw InvalidCastException. A null value passes the cast and
            // leads to null below.
            String[] crmlistTemp = (string[])dic["crmlist"];
            if (crmlistTemp == null || crmlistTemp.Length == 0)
            {
                // An empty guid array returns null, the same as missing keys, before the caller's
                // dictionary is touched.
                return null;
            }
            // The result maps each manager name to a List<SaleOrderInfo> stored as object. Once
            // past this point the return value is never null, but it can be empty if every guid is
            // skipped.
            Dictionary<string, object> dicResult = new Dictionary<string, object>();
            //追加crmguid字段
            dic.Add("crmguid", "");
            // Just before this loop the caller's dictionary gains a "crmguid" key. If it already
            // has one, Add throws ArgumentException. After the call the key still holds the last
            // guid set, so the same dictionary cannot be passed in again unless that key is
            // removed.
            for (int i = 0; i < crmlistTemp.Length; i++)
            {
                // Each guid string is parsed here and again for ManageInfoGet. A string that is
                // not a valid Guid throws FormatException and ends the whole call, losing results
                // already gathered. The value is stored as a Guid, while
                // CrmChangeWebSiteOrderSearch stores the raw string.
                dic["crmguid"] = new Guid(crmlistTemp[i]);
                //名称
                Model.ManageInfo managetemp = DAL.CRMManager.ManageInfoGet(Guid.Empty, new Guid(crmlistTemp[i]));
                // A guid whose manager record is missing or has an empty name is skipped before
                // its orders are queried, because the name is the result key.
                if (managetemp == null || string.IsNullOrEmpty(managetemp.ManageName))
                {
                    continue;
                }
                // The shared dictionary, now holding this guid under "crmguid" plus the caller's
                // bounds and status, is the whole parameter set for this query.
                DataSet ds = DAL.CRMManager.CrmSaleOrderAnalysis(dic);
                // A guid with no matching rows adds nothing, so a manager appears in the result
                // only with at least one order.
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    continue;
                }
                DataTable dt = ds.Tables[0];
                // The list is created as a List so that the cast in the merge step after this loop
                // succeeds.
                IList<Model.SaleOrderInfo> ilist = new List<Model.SaleOrderInfo>();

                // The row mapping matches SaleGoldAnalyse, with no CouponCode.
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    Model.SaleOrderInfo si = new Model.SaleOrderInfo();

                    if (dt.Rows[j]["Guid"] != System.DBNull.Value)
                        si.Guid = (Guid)dt.Rows[j]["Guid"];

                    if (dt.Rows[j]["WebSiteMark"] != System.DBNull.Value)
                        si.WebSiteMark = (String)dt.Rows[j]["WebSiteMark"];

                    if (dt.Rows[j]["Code"] != System.DBNull.Value)
                        si.Code = (String)dt.Rows[j]["Code"];

                    if (dt.Rows[j]["PhoneOne"] != System.DBNull.Value)
                        si.PhoneOne = dt.Rows[j]["PhoneOne"].ToString();

                    if (dt.Rows[j]["Fullname"] != System.DBNull.Value)
                        si.Fullname = dt.Rows[j]["Fullname"].ToString();

                    if (dt.Rows[j]["PayMethod"] != System.DBNull.Value)
                        si.PayMethod = dt.Rows[j]["PayMethod"].ToString();

                    if (dt.Rows[j]["Comments"] != System.DBNull.Value)
                        si.Comments = dt.Rows[j]["Comments"].ToString();

                    if (dt.Rows[j]["Email"] != System.DBNull.Value)
                        si.Email = dt.Rows[j]["Email"].ToString();

                    if (dt.Rows[j]["GameServerCode"] != System.DBNull.Value)
                        if (dt.Rows[j]["GameServerCode"] != System.DBNull.Value)
                            si.GameServerCode = (String)dt.Rows[j]["GameServerCode"];

                    if (dt.Rows[j]["CharacterName"] != System.DBNull.Value)
                        si.CharacterName = dt.Rows[j]["CharacterName"].ToString();

                    if (dt.Rows[j]["CreateIP"] != System.DBNull.Value)
                        si.CreateIP = dt.Rows[j]["CreateIP"].ToString();

                    if (dt.Rows[j]["BrowserLanguage"] != System.DBNull.Value)
                        si.BrowserLanguage = dt.Rows[j]["BrowserLanguage"].ToString();

                    if (dt.Rows[j]["FromUrl"] != System.DBNull.Value)
                        si.FromUrl = dt.Rows[j]["FromUrl"].ToString();

                    if (dt.Rows[j]["SaleTotalValue"] != System.DBNull.Value)
                        si.SaleTotalValue = dt.Rows[j]["SaleTotalValue"] != System.DBNull.Value ? (decimal)dt.Rows[j]["SaleTotalValue"] : 0;

                    if (dt.Rows[j]["SaleTotalPrice"] != System.DBNull.Value)
                        si.SaleTotalPrice = dt.Rows[j]["SaleTotalPrice"] != System.DBNull.Value ? (decimal)dt.Rows[j]["SaleTotalPrice"] : 0;

                    if (dt.Rows[j]["BonusValue"] != System.DBNull.Value)
                        si.BonusValue = dt.Rows[j]["BonusValue"] != System.DBNull.Value ? (decimal)dt.Rows[j]["BonusValue"] : 0;

                    if (dt.Rows[j]["GivenValue"] != System.DBNull.Value)
                        si.GivenValue = dt.Rows[j]["GivenValue"] != System.DBNull.Value ? (decimal)dt.Rows[j]["GivenValue"] : 0;

                    if (dt.Rows[j]["ResendNumber"] != System.DBNull.Value)
                        si.ResendNumber = dt.Rows[j]["ResendNumber"] != System.DBNull.Value ? (decimal)dt.Rows[j]["ResendNumber"] : 0;

                    if (dt.Rows[j]["PhoneTwo"] != System.DBNull.Value)
                        si.PhoneTwo = dt.Rows[j]["PhoneTwo"].ToString();

                    if (dt.Rows[j]["ResendStatus"] != System.DBNull.Value)
                        si.ResendStatus = (int)dt.Rows[j]["ResendStatus"];

                    if (dt.Rows[j]["LockStatus"] != System.DBNull.Value)
                        si.LockStatus = (int)dt.Rows[j]["LockStatus"];

                    if (dt.Rows[j]["LockUserCode"] != System.DBNull.Value)
                        si.LockUserCode = dt.Rows[j]["LockUserCode"] != System.DBNull.Value ? dt.Rows[j]["LockUserCode"].ToString() : string.Empty;

                    if (dt.Rows[j]["LockUserName"] != System.DBNull.Value)
                        si.LockUserName = dt.Rows[j]["LockUserName"] != System.DBNull.Value ? dt.Rows[j]["LockUserName"].ToString() : string.Empty;

                    if (dt.Rows[j]["OrderType"] != System.DBNull.Value)
                        si.OrderType = (int)dt.Rows[j]["OrderType"];

                    if (dt.Rows[j]["OrderCheckStatus"] != System.DBNull.Value)
                        si.OrderCheckStatus = (int)dt.Rows[j]["OrderCheckStatus"];

                    if (dt.Rows[j]["CreateTime"] != System.DBNull.Value)
                        si.CreateTime = (DateTime)dt.Rows[j]["CreateTime"];

                    if (dt.Rows[j]["Status"] != System.DBNull.Value)
                        si.Status = (int)dt.Rows[j]["Status"];

                    if (dt.Rows[j]["ResendGivenValue"] != System.DBNull.Value)
                        si.ResendGivenValue = dt.Rows[j]["ResendGivenValue"] != System.DBNull.Value ? (decimal)dt.Rows[j]["ResendGivenValue"] : 0;

                    if (dt.Rows[j]["PromotionGuid"] != System.DBNull.Value)
                        si.PromotionGuid = dt.Rows[j]["PromotionGuid"] != System.DBNull.Value ? (Guid)dt.Rows[j]["PromotionGuid"] : Guid.Empty;

                    if (dt.Rows[j]["PromotionType"] != System.DBNull.Value)
                        si.PromotionType = dt.Rows[j]["PromotionType"] != System.DBNull.Value ? (int)dt.Rows[j]["PromotionType"] : 0;

                    if (dt.Rows[j]["LocalPriceTime"] != System.DBNull.Value)
                        si.LocalPriceTime = (DateTime)dt.Rows[j]["LocalPriceTime"];

                    if (dt.Rows[j]["TranStates"] != System.DBNull.Value)
                        si.TranStates = (int)dt.Rows[j]["TranStates"];


                    // ExtendFlags: DBNull gives 0 and digits keep their value; a sign or non-digit
                    // text throws FormatException.
                    si.ExtendFlags = int.Parse("0" + dt.Rows[j]["ExtendFlags"]);

                    si.ExtendStatus = dt.Rows[j]["ExtendStatus"] + string.Empty;

                    // OnlineInfo and ExtendStatus become "" for DBNull, so they are never null.
                    si.OnlineInfo = dt.Rows[j]["OnlineInfo"] + string.Empty;

                    ilist.Add(si);
                }
                //放入结果字典
                if (dicResult.ContainsKey(managetemp.ManageName))
                    ((List<Model.SaleOrderInfo>)dicResult[managetemp.ManageName]).AddRange(ilist);
                else
                    dicResult.Add(managetemp.ManageName, ilist);
            }
            // Guids whose managers share a name end up under one key, with later lists appended by
            // AddRange. For example, guid A with 3 orders and guid B with 2, both under the same
            // name, give one entry of 5 orders with A's first.
            return dicResult;
        }

        /// <summary>
        /// Uses the same per-guid loop as CrmSaleOrderAnalysis, but reads the guid array from
        /// "crguidlist" and queries DAL.CRMManager.CrmChangeWebSiteOrderSearch. It returns null for
        /// missing keys or an empty array, and otherwise a name-to-list dictionary that may be
        /// empty.
        /// </summary>
        public static Dictionary<string, object> CrmChangeWebSiteOrderSearch(Dictionary<string, object> dic)
        {
            /*
             crguidlist CRM权限对应的Guid列表
             orderstart 时间起
             orderend 时间止
             orderstatus 订单状态
             */
            if (dic == null || dic.Count == 0 || !dic.ContainsKey("orderstart") || !dic.ContainsKey("orderend")
                || !dic.ContainsKey("crguidlist") || !dic.ContainsKey("orderstatus"))
            {
                // Null is returned if any of the four keys is missing. Unlike
                // CrmSaleOrderAnalysis, this method looks for "crguidlist", not "crmlist".
                return null;
            }
            // The value must be a string[], or the cast throws InvalidCastException. A null value
            // returns null below.
            String[] crmlistTemp = (string[])dic["crguidlist"];
            if (crmlistTemp == null || crmlistTemp.Length == 0)
            {
                return null;
            }
            // Manager names map to List<SaleOrderInfo> values stored as object. The result can be
            // empty but is not null from here on.
            Dictionary<string, object> dicResult = new Dictionary<string, object>();
            //追加crmguid字段
            dic.Add("crmguid", "");
            // The Add just above throws ArgumentException if the caller's dictionary already
            // contains "crmguid". After return the key keeps the last guid string written.
            for (int i = 0; i < crmlistTemp.Length; i++)
            {
                // The raw string is stored, not a Guid, so the data layer receives text here. An
                // invalid string is still caught by the Guid parse on the next statement, which
                // throws FormatException and ends the call.
                dic["crmguid"] = crmlistTemp[i];
                //名称
                Model.ManageInfo managetemp = DAL.CRMManager.ManageInfoGet(Guid.Empty, new Guid(crmlistTemp[i]));
                // Guids without a named manager record are skipped before any order query, since
                // the name is needed as the key.
                if (managetemp == null || string.IsNullOrEmpty(managetemp.ManageName))
                {
                    continue;
                }
                // The query reads all its parameters from the shared dictionary, including this
                // iteration's "crmguid".
                DataSet ds = DAL.CRMManager.CrmChangeWebSiteOrderSearch(dic);
                // Guids with no rows add no key to the result.
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    continue;
                }
                DataTable dt = ds.Tables[0];
                // The list is created as a List so the merge cast after the loop succeeds.
                IList<Model.SaleOrderInfo> ilist = new List<Model.SaleOrderInfo>();

                // The row mapping matches the other methods, without CouponCode.
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    Model.SaleOrderInfo si = new Model.SaleOrderInfo();

                    if (dt.Rows[j]["Guid"] != System.DBNull.Value)
                        si.Guid = (Guid)dt.Rows[j]["Guid"];

                    if (dt.Rows[j]["WebSiteMark"] != System.DBNull.Value)
                        si.WebSiteMark = (String)dt.Rows[j]["WebSiteMark"];

                    if (dt.Rows[j]["Code"] != System.DBNull.Value)
                        si.Code = (String)dt.Rows[j]["Code"];

                    if (dt.Rows[j]["PhoneOne"] != System.DBNull.Value)
                        si.PhoneOne = dt.Rows[j]["PhoneOne"].ToString();

                    if (dt.Rows[j]["Fullname"] != System.DBNull.Value)
                        si.Fullname = dt.Rows[j]["Fullname"].ToString();

                    if (dt.Rows[j]["PayMethod"] != System.DBNull.Value)
                        si.PayMethod = dt.Rows[j]["PayMethod"].ToString();

                    if (dt.Rows[j]["Comments"] != System.DBNull.Value)
                        si.Comments = dt.Rows[j]["Comments"].ToString();

                    if (dt.Rows[j]["Email"] != System.DBNull.Value)
                        si.Email = dt.Rows[j]["Email"].ToString();

                    if (dt.Rows[j]["GameServerCode"] != System.DBNull.Value)
                        if (dt.Rows[j]["GameServerCode"] != System.DBNull.Value)
                            si.GameServerCode = (String)dt.Rows[j]["GameServerCode"];

                    if (dt.Rows[j]["CharacterName"] != System.DBNull.Value)
                        si.CharacterName = dt.Rows[j]["CharacterName"].ToString();

                    if (dt.Rows[j]["CreateIP"] != System.DBNull.Value)
                        si.CreateIP = dt.Rows[j]["CreateIP"].ToString();

                    if (dt.Rows[j]["BrowserLanguage"] != System.DBNull.Value)
                        si.BrowserLanguage = dt.Rows[j]["BrowserLanguage"].ToString();

                    if (dt.Rows[j]["FromUrl"] != System.DBNull.Value)
                        si.FromUrl = dt.Rows[j]["FromUrl"].ToString();

                    if (dt.Rows[j]["SaleTotalValue"] != System.DBNull.Value)
                        si.SaleTotalValue = dt.Rows[j]["SaleTotalValue"] != System.DBNull.Value ? (decimal)dt.Rows[j]["SaleTotalValue"] : 0;

                    if (dt.Rows[j]["SaleTotalPrice"] != System.DBNull.Value)
                        si.SaleTotalPrice = dt.Rows[j]["SaleTotalPrice"] != System.DBNull.Value ? (decimal)dt.Rows[j]["SaleTotalPrice"] : 0;

                    if (dt.Rows[j]["BonusValue"] != System.DBNull.Value)
                        si.BonusValue = dt.Rows[j]["BonusValue"] != System.DBNull.Value ? (decimal)dt.Rows[j]["BonusValue"] : 0;

                    if (dt.Rows[j]["GivenValue"] != System.DBNull.Value)
                        si.GivenValue = dt.Rows[j]["GivenValue"] != System.DBNull.Value ? (decimal)dt.Rows[j]["GivenValue"] : 0;

                    if (dt.Rows[j]["ResendNumber"] != System.DBNull.Value)
                        si.ResendNumber = dt.Rows[j]["ResendNumber"] != System.DBNull.Value ? (decimal)dt.Rows[j]["ResendNumber"] : 0;

                    if (dt.Rows[j]["PhoneTwo"] != System.DBNull.Value)
                        si.PhoneTwo = dt.Rows[j]["PhoneTwo"].ToString();

                    if (dt.Rows[j]["ResendStatus"] != System.DBNull.Value)
                        si.ResendStatus = (int)dt.Rows[j]["ResendStatus"];

                    if (dt.Rows[j]["LockStatus"] != System.DBNull.Value)
                        si.LockStatus = (int)dt.Rows[j]["LockStatus"];

                    if (dt.Rows[j]["LockUserCode"] != System.DBNull.Value)
                        si.LockUserCode = dt.Rows[j]["LockUserCode"] != System.DBNull.Value ? dt.Rows[j]["LockUserCode"].ToString() : string.Empty;

                    if (dt.Rows[j]["LockUserName"] != System.DBNull.Value)
                        si.LockUserName = dt.Rows[j]["LockUserName"] != System.DBNull.Value ? dt.Rows[j]["LockUserName"].ToString() : string.Empty;

                    if (dt.Rows[j]["OrderType"] != System.DBNull.Value)
                        si.OrderType = (int)dt.Rows[j]["OrderType"];

                    if (dt.Rows[j]["OrderCheckStatus"] != System.DBNull.Value)
                        si.OrderCheckStatus = (int)dt.Rows[j]["OrderCheckStatus"];

                    if (dt.Rows[j]["CreateTime"] != System.DBNull.Value)
                        si.CreateTime = (DateTime)dt.Rows[j]["CreateTime"];

                    if (dt.Rows[j]["Status"] != System.DBNull.Value)
                        si.Status = (int)dt.Rows[j]["Status"];

                    if (dt.Rows[j]["ResendGivenValue"] != System.DBNull.Value)
                        si.ResendGivenValue = dt.Rows[j]["ResendGivenValue"] != System.DBNull.Value ? (decimal)dt.Rows[j]["ResendGivenValue"] : 0;

                    if (dt.Rows[j]["PromotionGuid"] != System.DBNull.Value)
                        si.PromotionGuid = dt.Rows[j]["PromotionGuid"] != System.DBNull.Value ? (Guid)dt.Rows[j]["PromotionGuid"] : Guid.Empty;

                    if (dt.Rows[j]["PromotionType"] != System.DBNull.Value)
                        si.PromotionType = dt.Rows[j]["PromotionType"] != System.DBNull.Value ? (int)dt.Rows[j]["PromotionType"] : 0;

                    if (dt.Rows[j]["LocalPriceTime"] != System.DBNull.Value)
                        si.LocalPriceTime = (DateTime)dt.Rows[j]["LocalPriceTime"];

                    if (dt.Rows[j]["TranStates"] != System.DBNull.Value)
                        si.TranStates = (int)dt.Rows[j]["TranStates"];


                    // ExtendFlags: DBNull gives 0 and "7" becomes "07", which parses as 7. A sign
                    // or non-digit text throws FormatException.
                    si.ExtendFlags = int.Parse("0" + dt.Rows[j]["ExtendFlags"]);

                    // ExtendStatus and OnlineInfo are "" for DBNull and never null.
                    si.ExtendStatus = dt.Rows[j]["ExtendStatus"] + string.Empty;

                    si.OnlineInfo = dt.Rows[j]["OnlineInfo"] + string.Empty;

                    ilist.Add(si);
                }
                //放入结果字典
                if (dicResult.ContainsKey(managetemp.ManageName))
                    ((List<Model.SaleOrderInfo>)dicResult[managetemp.ManageName]).AddRange(ilist);
                else
                    dicResult.Add(managetemp.ManageName, ilist);
            }
            // Managers that share a name are merged under one key in guid order, as in
            // CrmSaleOrderAnalysis.
            return dicResult;
        }

        #endregion
        
    }
}
