/*
 * Gathers CRM analysis data for the player part of the business layer: each public static method
 * calls one DAL.CRMManager query and either returns its result or copies DataTable rows into
 * SaleOrderInfo or PlayerInfo objects. Invalid input or a missing result gives null rather than an
 * exception. Database nulls (DBNull) become defaults such as empty strings, Guid.Empty,
 * DateTime.MinValue or zero. The three player-list methods map rows the same way, so a column
 * change must be made in all of them. ContactCountAdd is the only method that writes: it reads a
 * player and then saves an updated contact count.
 */
#region
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments.CRM;
using DALFactory;
using Entity;
using IBusiness;
using IBusiness.CRM;
using IDAL.CRM;
using Model;
using Model.Factory;
#endregion
namespace BLL.CRM
{
    public partial class Player : RemotingObject, IPlayer
    {
        /// <summary>
        /// Turns a filter dictionary into a list of sale orders for one manager. Returns null when
        /// a key is missing, a value fails validation, or the query yields no rows, so callers
        /// cannot tell bad input from an empty result. Otherwise it returns one SaleOrderInfo per
        /// row, in the order the DAL returns them.
        /// </summary>
        public static IList<SaleOrderInfo> SaleDataanalysis(Dictionary<string, object> dic)
        {
            // All six keys must be present. A null or empty dictionary is rejected here before any
            // cast, so the casts below never throw KeyNotFoundException.
            if (dic == null || dic.Count == 0 || !dic.ContainsKey("OrderStart") || !dic.ContainsKey("OrderEnd") || !dic.ContainsKey("PlayerStart") || !dic.ContainsKey("PlayerEnd") || !dic.ContainsKey("Type") || !dic.ContainsKey("ManageGuid"))
            {
                return null;
            }
            DateTime start, end, playerstart, playerend;
            int type;
            Guid manageguid;
            // These are unboxing casts, so each value must be boxed as exactly that type. A
            // DateTime? works, but a string date, or a long stored under "Type", throws
            // InvalidCastException instead of returning null.
            start = (DateTime) dic["OrderStart"];
            end = (DateTime) dic["OrderEnd"];
            playerstart = (DateTime) dic["PlayerStart"];
            playerend = (DateTime) dic["PlayerEnd"];
            type = (int) dic["Type"];
            manageguid = (Guid) dic["ManageGuid"];
            // Both ranges must be strictly ordered: a start equal to its end, such as two
            // identical dates, is rejected. Type must be 1 or 2, and the manager Guid must be set.
            if (start >= end || playerstart >= playerend || manageguid == Guid.Empty || (type != 1 && type != 2))
            {
                return null;
            }

            // The validated order range, player range, type and manager Guid are passed on
            // unchanged. Only the first table of the result is read below.
            DataSet ds = DAL.CRMManager.SaleDataAnalysisByCrm(start, end, playerstart, playerend, type, manageguid);
            // No tables or zero rows both give null here, unlike the player-list methods below,
            // which return an empty list when the table has no rows.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            DataTable dt = ds.Tables[0];
            IList<SaleOrderInfo> ilist = new List<SaleOrderInfo>();
            // Each column is copied only when it is not DBNull. A null column leaves the
            // SaleOrderInfo property at whatever value its constructor gave it.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                SaleOrderInfo orderinfo = new SaleOrderInfo();
                if (dt.Rows[i]["Guid"] != DBNull.Value)
                    orderinfo.Guid = (Guid) dt.Rows[i]["Guid"];
                if (dt.Rows[i]["WebSiteMark"] != DBNull.Value)
                    orderinfo.WebSiteMark = (String) dt.Rows[i]["WebSiteMark"];
                if (dt.Rows[i]["Code"] != DBNull.Value)
                    orderinfo.Code = (String) dt.Rows[i]["Code"];
                if (dt.Rows[i]["PhoneOne"] != DBNull.Value)
                    orderinfo.PhoneOne = dt.Rows[i]["PhoneOne"].ToString();
                if (dt.Rows[i]["Fullname"] != DBNull.Value)
                    orderinfo.Fullname = dt.Rows[i]["Fullname"].ToString();
                if (dt.Rows[i]["PayMethod"] != DBNull.Value)
                    orderinfo.PayMethod = dt.Rows[i]["PayMethod"].ToString();
                if (dt.Rows[i]["priceEmail"] != DBNull.Value)
                    orderinfo.Comments = dt.Rows[i]["priceEmail"].ToString();
                if (dt.Rows[i]["Email"] != DBNull.Value)
                    orderinfo.Email = dt.Rows[i]["Email"].ToString();
                if (dt.Rows[i]["GameServerCode"] != DBNull.Value
                    && dt.Rows[i]["GameServerCode"] != DBNull.Value)
                    orderinfo.GameServerCode = (String) dt.Rows[i]["GameServerCode"];
                if (dt.Rows[i]["CharacterName"] != DBNull.Value)
                    orderinfo.CharacterName = dt.Rows[i]["CharacterName"].ToString();
                if (dt.Rows[i]["CreateIP"] != DBNull.Value)
                    orderinfo.CreateIP = dt.Rows[i]["CreateIP"].ToString();
                if (dt.Rows[i]["BrowserLanguage"] != DBNull.Value)
                    orderinfo.BrowserLanguage = dt.Rows[i]["BrowserLanguage"].ToString();
                if (dt.Rows[i]["FromUrl"] != DBNull.Value)
                    orderinfo.FromUrl = dt.Rows[i]["FromUrl"].ToString();
                // The monetary and count columns are unboxed as Decimal, so the database column
                // must come back as decimal. An int or float column would throw
                // InvalidCastException.
                if (dt.Rows[i]["SaleTotalValue"] != DBNull.Value)
                    orderinfo.SaleTotalValue = dt.Rows[i]["SaleTotalValue"] != DBNull.Value
                        ? (Decimal) dt.Rows[i]["SaleTotalValue"]
                        : 0;
                if (dt.Rows[i]["SaleTotalPrice"] != DBNull.Value)
                    orderinfo.SaleTotalPrice = dt.Rows[i]["SaleTotalPrice"] != DBNull.Value
                        ? (Decimal) dt.Rows[i]["SaleTotalPrice"]
                        : 0;
                if (dt.Rows[i]["BonusValue"] != DBNull.Value)
                    orderinfo.BonusValue = dt.Rows[i]["BonusValue"] != DBNull.Value
                        ? (Decimal) dt.Rows[i]["BonusValue"]
                        : 0;
                if (dt.Rows[i]["GivenValue"] != DBNull.Value)
                    orderinfo.GivenValue = dt.Rows[i]["GivenValue"] != DBNull.Value
                        ? (Decimal) dt.Rows[i]["GivenValue"]
                        : 0;
                if (dt.Rows[i]["ResendNumber"] != DBNull.Value)
                    orderinfo.ResendNumber = dt.Rows[i]["ResendNumber"] != DBNull.Value
                        ? (Decimal) dt.Rows[i]["ResendNumber"]
                        : 0;
                if (dt.Rows[i]["PhoneTwo"] != DBNull.Value)
                    orderinfo.PhoneTwo = dt.Rows[i]["PhoneTwo"].ToString();
                // The Int32 unboxes need the column to come back as int. A smallint or bigint
                // value would throw InvalidCastException rather than convert.
                if (dt.Rows[i]["ResendStatus"] != DBNull.Value)
                    orderinfo.ResendStatus = (Int32) dt.Rows[i]["ResendStatus"];
                if (dt.Rows[i]["LockStatus"] != DBNull.Value)
                    orderinfo.LockStatus = (Int32) dt.Rows[i]["LockStatus"];
                // The lock user code and name are copied with ToString, so any column type is
                // accepted here.
                if (dt.Rows[i]["LockUserCode"] != DBNull.Value)
                    orderinfo.LockUserCode = dt.Rows[i]["LockUserCode"] != DBNull.Value
                        ? dt.Rows[i]["LockUserCode"].ToString() : string.Empty;
                if (dt.Rows[i]["LockUserName"] != DBNull.Value)
                    orderinfo.LockUserName = dt.Rows[i]["LockUserName"] != DBNull.Value
                        ? dt.Rows[i]["LockUserName"].ToString() : string.Empty;
                if (dt.Rows[i]["OrderType"] != DBNull.Value)
                    orderinfo.OrderType = (Int32) dt.Rows[i]["OrderType"];
                if (dt.Rows[i]["OrderCheckStatus"] != DBNull.Value)
                    orderinfo.OrderCheckStatus = (Int32) dt.Rows[i]["OrderCheckStatus"];
                if (dt.Rows[i]["CreateTime"] != DBNull.Value)
                    orderinfo.CreateTime = (DateTime) dt.Rows[i]["CreateTime"];
                if (dt.Rows[i]["Status"] != DBNull.Value)
                    orderinfo.Status = (Int32) dt.Rows[i]["Status"];
                if (dt.Rows[i]["ResendGivenValue"] != DBNull.Value)
                    orderinfo.ResendGivenValue = dt.Rows[i]["ResendGivenValue"] != DBNull.Value
                        ? (Decimal) dt.Rows[i]["ResendGivenValue"]
                        : 0;
                // When PromotionGuid is DBNull the property is not assigned, so it keeps its
                // constructor value rather than being set to Guid.Empty.
                if (dt.Rows[i]["PromotionGuid"] != DBNull.Value)
                    orderinfo.PromotionGuid = dt.Rows[i]["PromotionGuid"] != DBNull.Value
                        ? (Guid) dt.Rows[i]["PromotionGuid"]
                        : Guid.Empty;
                if (dt.Rows[i]["PromotionType"] != DBNull.Value)
                    orderinfo.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value
                        ? (Int32) dt.Rows[i]["PromotionType"]
                        : 0;
                if (dt.Rows[i]["LocalPriceTime"] != DBNull.Value)
                    orderinfo.LocalPriceTime = (DateTime) dt.Rows[i]["LocalPriceTime"];
                if (dt.Rows[i]["TranStates"] != DBNull.Value)
                    orderinfo.TranStates = (Int32) dt.Rows[i]["TranStates"];
                // Prefixing "0" makes a null column parse as 0, because DBNull concatenates as an
                // empty string, while a stored 5 becomes "05" and parses as 5. A non-numeric or
                // negative text value (for example "-1" becomes "0-1") makes Int32.Parse throw
                // FormatException.
                orderinfo.ExtendFlags = Int32.Parse("0" + dt.Rows[i]["ExtendFlags"]);
                // Concatenating with string.Empty turns DBNull into "" and any other value into
                // its ToString text, so these two properties are never null.
                orderinfo.ExtendStatus = dt.Rows[i]["ExtendStatus"] + string.Empty;
                orderinfo.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                // Unlike the other columns, CouponCode is always assigned: it is the column value,
                // or an empty string when the column is null.
                orderinfo.CouponCode = dt.Rows[i]["CouponCode"] != DBNull.Value
                    ? dt.Rows[i]["CouponCode"].ToString() : string.Empty;
                ilist.Add(orderinfo);
            }

            // Every row produces one entry, so the list has the same count as the DataTable.
            return ilist;
        }

        /// <summary>
        /// Passes straight through to the DAL. Any null or empty handling is left to the caller.
        /// </summary>
        public static DataTable PlayerCountAnalyse()
        {
            return DAL.CRMManager.PlayerCountAnalyse();
        }

        /// <summary>
        /// Runs the revert analysis for the query object and hands back its first table. A null
        /// DataSet, a null Tables collection or a table with no rows gives null.
        /// </summary>
        public static DataTable PlayerRevertAnalyse(PlayerSynthesizeQuery query)
        {
            DataSet ds = DAL.CRMManager.PlayerRevertAnalyse(query);
            // The row-count test is what lets callers treat null as "nothing found". A table with
            // zero rows is never returned.
            if (ds == null || ds.Tables == null || ds.Tables[0].Rows.Count <= 0)
                return null;

            return ds.Tables[0];
        }

        /// <summary>
        /// Records one more contact with a player: it stamps the latest contact time with the local
        /// DateTime.Now and raises ContactCount by one, based on the value just read.
        /// </summary>
        public static void ContactCountAdd(Guid playerguid)
        {
            var info = DAL.CRMManager.PlayerInfoGet(playerguid);
            // An unknown player Guid is ignored silently. No update is attempted and nothing tells
            // the caller it failed.
            if (info == null)
                return;

            // The Hashtable maps Model.ARule.PlayerInfo column keys to new values, so only these
            // two fields are passed to PlayerInfoUpdate.
            var dic = new Hashtable();
            dic.Add(Model.ARule.PlayerInfo.LatestContactTime, DateTime.Now);
            // The increment uses the count read above. For example, a player with ContactCount 3
            // is saved with 4.
            dic.Add(Model.ARule.PlayerInfo.ContactCount, (info.ContactCount + 1));

            // The update is keyed by the same player Guid used for the read.
            DAL.CRMManager.PlayerInfoUpdate(dic, playerguid);
        }


        /// <summary>
        /// Lists every player row the DAL returns for one manager Guid. Returns null for Guid.Empty
        /// or a missing result, and an empty list when the table has no rows.
        /// </summary>
        public static IList<PlayerInfo> GetPlayerByManager(Guid manageguid)
        {
            // Guid.Empty is treated as "no manager" and rejected before any database call.
            if (manageguid == Guid.Empty)
                return null;

            DataSet ds = DAL.CRMManager.GetPlayerbyManageGuid(manageguid);
            // Only the presence of a table is checked, not its row count, so zero rows give an
            // empty list rather than null.
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return null;

            DataTable dt = ds.Tables[0];
            IList<PlayerInfo> ilist = new List<PlayerInfo>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                PlayerInfo p = new PlayerInfo();
                // Text columns use "+ string.Empty", so DBNull becomes "" and other values become
                // their ToString text. Value columns use explicit DBNull tests with a fallback
                // such as 0, Guid.Empty or DateTime.MinValue.
                p.CharacterName = dt.Rows[i]["CharacterName"] + string.Empty;
                // The Int32, Guid and DateTime casts are unboxing casts and need the columns to
                // come back as exactly those types. For example, a bigint ContactCount would
                // throw.
                p.ContactCount = dt.Rows[i]["ContactCount"] != DBNull.Value ? (Int32) dt.Rows[i]["ContactCount"] : 0;
                p.Createtime = dt.Rows[i]["Createtime"] != DBNull.Value
                    ? (DateTime) dt.Rows[i]["Createtime"]
                    : DateTime.MinValue;
                p.Email = dt.Rows[i]["Email"] + string.Empty;
                p.FullName = dt.Rows[i]["FullName"] + string.Empty;
                p.GameServerCode = dt.Rows[i]["GameServerCode"] + string.Empty;
                p.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid) dt.Rows[i]["Guid"] : Guid.Empty;
                p.LastTime = dt.Rows[i]["LastTime"] != DBNull.Value ? (DateTime) dt.Rows[i]["LastTime"] : DateTime.MinValue;
                p.ManageGuid = dt.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid) dt.Rows[i]["ManageGuid"] : Guid.Empty;
                p.ManageName = dt.Rows[i]["ManageName"] + string.Empty;
                p.Phone = dt.Rows[i]["Phone"] + string.Empty;
                p.PlayerLevel = dt.Rows[i]["PlayerLevel"] + string.Empty;
                p.PlayerType = dt.Rows[i]["PlayerType"] != DBNull.Value ? (Int32) dt.Rows[i]["PlayerType"] : 0;
                p.WebSiteMark = dt.Rows[i]["WebSiteMark"] + string.Empty;
                p.PaypalEmail = dt.Rows[i]["PaypalEmail"] + string.Empty;
                p.FounderName = dt.Rows[i]["FounderName"] + string.Empty;
                // Status falls back to -1, not 0, when the column is null, so 0 stays distinct
                // from "no status".
                p.Status = dt.Rows[i]["Status"] != DBNull.Value ? (Int32) dt.Rows[i]["Status"] : -1;
                p.VisitCheckId = dt.Rows[i]["VisitCheckId"] != DBNull.Value ? (Int32) dt.Rows[i]["VisitCheckId"] : 0;
                p.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                p.TaskDay = dt.Rows[i]["TaskDay"] != DBNull.Value ? (Int32) dt.Rows[i]["TaskDay"] : 0;
                p.CharLevel = dt.Rows[i]["CharLevel"] != DBNull.Value ? (Int32) dt.Rows[i]["CharLevel"] : 0;
                p.ItemDemand = dt.Rows[i]["ItemDemand"] != DBNull.Value ? dt.Rows[i]["ItemDemand"].ToString() : string.Empty;
                p.LastCoupon = dt.Rows[i]["LastCoupon"] != DBNull.Value ? dt.Rows[i]["LastCoupon"].ToString() : string.Empty;
                p.OtherDemand = dt.Rows[i]["OtherDemand"] != DBNull.Value ? dt.Rows[i]["OtherDemand"].ToString() : string.Empty;
                p.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                p.LastBuyTime = dt.Rows[i]["LastBuyTime"] != DBNull.Value ? (DateTime) dt.Rows[i]["LastBuyTime"] : DateTime.MinValue;
                // This column is read as "assigntime" in lower case. DataRow column lookup by name
                // is case-insensitive, so it still matches an AssignTime column.
                p.AssignTime = dt.Rows[i]["assigntime"] != DBNull.Value ? (DateTime) dt.Rows[i]["assigntime"] : DateTime.MinValue;
                p.ADFrom = dt.Rows[i]["AdFrom"] != DBNull.Value ? dt.Rows[i]["AdFrom"].ToString() : string.Empty;
                p.GameProfession = dt.Rows[i]["GameProfession"] != DBNull.Value ? dt.Rows[i]["GameProfession"].ToString() : string.Empty;
                p.GKXFXG = dt.Rows[i]["GKXFXG"] != DBNull.Value ? dt.Rows[i]["GKXFXG"].ToString() : string.Empty;
                p.GKXGPD = dt.Rows[i]["GKXGPD"] != DBNull.Value ? dt.Rows[i]["GKXGPD"].ToString() : string.Empty;
                p.GMZBCP = dt.Rows[i]["GMZBCP"] != DBNull.Value ? dt.Rows[i]["GMZBCP"].ToString() : string.Empty;
                // The fallback is zero with a scale of two, that is 0.00, so it prints with two
                // decimal places like a money amount.
                p.GMZBCPJE = dt.Rows[i]["GMZBCPJE"] != DBNull.Value ? (Decimal) dt.Rows[i]["GMZBCPJE"] : new Decimal(0, 0, 0, false, 2);
                p.GMZBCPQK = dt.Rows[i]["GMZBCPQK"] != DBNull.Value ? dt.Rows[i]["GMZBCPQK"].ToString() : string.Empty;
                p.PlayerContact = dt.Rows[i]["PlayerContact"] != DBNull.Value ? dt.Rows[i]["PlayerContact"].ToString() : string.Empty;
                p.PlayerIM = dt.Rows[i]["PlayerIM"] != DBNull.Value ? dt.Rows[i]["PlayerIM"].ToString() : string.Empty;
                p.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value ? dt.Rows[i]["PromotionType"].ToString() : string.Empty;
                p.Saler = dt.Rows[i]["Saler"] != DBNull.Value ? dt.Rows[i]["Saler"].ToString() : string.Empty;

                ilist.Add(p);
            }

            return ilist;
        }


        /// <summary>
        /// 查询
        /// </summary>
        public static IList<PlayerInfo> GetPlayerByManager(PlayerQueryArgs args)
        {
            // Returns null for null args or an unset manager Guid. Otherwise it builds a filter
            // dictionary and maps rows exactly as the Guid overload above does.
            if (args == null || args.ManageGuid == Guid.Empty)
                return null;

            // Keys are Model.ARule.PlayerQueryArgs values. ManageGuid is always added, and each
            // other filter is added only when it has a value, so an unset filter is absent from
            // the dictionary.
            Dictionary<Model.ARule.PlayerQueryArgs, object> dic = new Dictionary<Model.ARule.PlayerQueryArgs, object>();
            dic.Add(Model.ARule.PlayerQueryArgs.ManageGuid, args.ManageGuid);
            if (!string.IsNullOrEmpty(args.Email))
                dic.Add(Model.ARule.PlayerQueryArgs.Email, args.Email);
            if (!string.IsNullOrEmpty(args.PaypalEmail))
                dic.Add(Model.ARule.PlayerQueryArgs.PaypalEmail, args.PaypalEmail);
            if (!string.IsNullOrEmpty(args.FullName))
                dic.Add(Model.ARule.PlayerQueryArgs.FullName, args.FullName);
            if (!string.IsNullOrEmpty(args.CharacterName))
                dic.Add(Model.ARule.PlayerQueryArgs.CharacterName, args.CharacterName);
            // The entries are joined into one quoted, comma-separated list with each single quote
            // doubled. For example, entries x and o'k become 'x','o''k'.
            if (args.WebSiteMark != null && args.WebSiteMark != null)
            {
                string web = string.Empty;
                // The last index gets no trailing comma. An empty array yields an empty string,
                // and that empty string is still added to the dictionary.
                for (int i = 0; i < args.WebSiteMark.Length; i++)
                    web += args.WebSiteMark.Length - 1 == i ? "'" + (args.WebSiteMark[i] + string.Empty).Replace("'", "''") + "'" : "'" + (args.WebSiteMark[i] + string.Empty).Replace("'", "''") + "',";
                dic.Add(Model.ARule.PlayerQueryArgs.WebSiteMark, web);
            }

            // Game/server codes are joined with the same quoting and doubling rule as the website
            // marks.
            if (args.GameServerCode != null && args.GameServerCode != null)
            {
                string game = string.Empty;
                for (int i = 0; i < args.GameServerCode.Length; i++)
                    game += args.GameServerCode.Length - 1 == i ? "'" + (args.GameServerCode[i] + string.Empty).Replace("'", "''") + "'" : "'" + (args.GameServerCode[i] + string.Empty).Replace("'", "''") + "',";
                dic.Add(Model.ARule.PlayerQueryArgs.GameServerCode, game);
            }

            // DateTime.MinValue means "not set", so only explicitly chosen order dates become
            // filters.
            if (args.OrderStartTime != DateTime.MinValue)
                dic.Add(Model.ARule.PlayerQueryArgs.OrderFromTime, args.OrderStartTime);

            if (args.OrderEndTime != DateTime.MinValue)
                dic.Add(Model.ARule.PlayerQueryArgs.OrderEndTime, args.OrderEndTime);

            // PlayerLevel is passed as a single unquoted string, unlike the two list filters
            // above.
            if (!string.IsNullOrEmpty(args.PlayerLevel))
                dic.Add(Model.ARule.PlayerQueryArgs.PlayerLevel, args.PlayerLevel);
            // This overload of GetPlayerbyManageGuid takes the filter dictionary instead of a bare
            // Guid.
            DataSet ds = DAL.CRMManager.GetPlayerbyManageGuid(dic);
            // As in the Guid overload, only a missing table gives null. Zero matching rows give an
            // empty list.
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return null;

            DataTable dt = ds.Tables[0];
            IList<PlayerInfo> ilist = new List<PlayerInfo>();

            // The row mapping is identical to the Guid overload, including the -1 Status fallback
            // and the 0.00 decimal default.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                PlayerInfo p = new PlayerInfo();
                p.CharacterName = dt.Rows[i]["CharacterName"] + string.Empty;
                p.ContactCount = dt.Rows[i]["ContactCount"] != DBNull.Value ? (Int32)dt.Rows[i]["ContactCount"] : 0;
                p.Createtime = dt.Rows[i]["Createtime"] != DBNull.Value
                    ? (DateTime)dt.Rows[i]["Createtime"]
                    : DateTime.MinValue;
                p.Email = dt.Rows[i]["Email"] + string.Empty;
                p.FullName = dt.Rows[i]["FullName"] + string.Empty;
                p.GameServerCode = dt.Rows[i]["GameServerCode"] + string.Empty;
                p.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                p.LastTime = dt.Rows[i]["LastTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LastTime"] : DateTime.MinValue;
                p.ManageGuid = dt.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ManageGuid"] : Guid.Empty;
                p.ManageName = dt.Rows[i]["ManageName"] + string.Empty;
                p.Phone = dt.Rows[i]["Phone"] + string.Empty;
                p.PlayerLevel = dt.Rows[i]["PlayerLevel"] + string.Empty;
                p.PlayerType = dt.Rows[i]["PlayerType"] != DBNull.Value ? (Int32)dt.Rows[i]["PlayerType"] : 0;
                p.WebSiteMark = dt.Rows[i]["WebSiteMark"] + string.Empty;
                p.PaypalEmail = dt.Rows[i]["PaypalEmail"] + string.Empty;
                p.FounderName = dt.Rows[i]["FounderName"] + string.Empty;
                p.Status = dt.Rows[i]["Status"] != DBNull.Value ? (Int32)dt.Rows[i]["Status"] : -1;
                p.VisitCheckId = dt.Rows[i]["VisitCheckId"] != DBNull.Value ? (Int32)dt.Rows[i]["VisitCheckId"] : 0;
                p.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                p.TaskDay = dt.Rows[i]["TaskDay"] != DBNull.Value ? (Int32)dt.Rows[i]["TaskDay"] : 0;
                p.CharLevel = dt.Rows[i]["CharLevel"] != DBNull.Value ? (Int32)dt.Rows[i]["CharLevel"] : 0;
                p.ItemDemand = dt.Rows[i]["ItemDemand"] != DBNull.Value ? dt.Rows[i]["ItemDemand"].ToString() : string.Empty;
                p.LastCoupon = dt.Rows[i]["LastCoupon"] != DBNull.Value ? dt.Rows[i]["LastCoupon"].ToString() : string.Empty;
                p.OtherDemand = dt.Rows[i]["OtherDemand"] != DBNull.Value ? dt.Rows[i]["OtherDemand"].ToString() : string.Empty;
                p.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                p.LastBuyTime = dt.Rows[i]["LastBuyTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LastBuyTime"] : DateTime.MinValue;
                p.AssignTime = dt.Rows[i]["assigntime"] != DBNull.Value ? (DateTime)dt.Rows[i]["assigntime"] : DateTime.MinValue;
                p.ADFrom = dt.Rows[i]["AdFrom"] != DBNull.Value ? dt.Rows[i]["AdFrom"].ToString() : string.Empty;
                p.GameProfession = dt.Rows[i]["GameProfession"] != DBNull.Value ? dt.Rows[i]["GameProfession"].ToString() : string.Empty;
                p.GKXFXG = dt.Rows[i]["GKXFXG"] != DBNull.Value ? dt.Rows[i]["GKXFXG"].ToString() : string.Empty;
                p.GKXGPD = dt.Rows[i]["GKXGPD"] != DBNull.Value ? dt.Rows[i]["GKXGPD"].ToString() : string.Empty;
                p.GMZBCP = dt.Rows[i]["GMZBCP"] != DBNull.Value ? dt.Rows[i]["GMZBCP"].ToString() : string.Empty;
                p.GMZBCPJE = dt.Rows[i]["GMZBCPJE"] != DBNull.Value ? (Decimal)dt.Rows[i]["GMZBCPJE"] : new Decimal(0, 0, 0, false, 2);
                p.GMZBCPQK = dt.Rows[i]["GMZBCPQK"] != DBNull.Value ? dt.Rows[i]["GMZBCPQK"].ToString() : string.Empty;
                p.PlayerContact = dt.Rows[i]["PlayerContact"] != DBNull.Value ? dt.Rows[i]["PlayerContact"].ToString() : string.Empty;
                p.PlayerIM = dt.Rows[i]["PlayerIM"] != DBNull.Value ? dt.Rows[i]["PlayerIM"].ToString() : string.Empty;
                p.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value ? dt.Rows[i]["PromotionType"].ToString() : string.Empty;
                p.Saler = dt.Rows[i]["Saler"] != DBNull.Value ? dt.Rows[i]["Saler"].ToString() : string.Empty;

                ilist.Add(p);
            }
            return ilist;
        }

        /// <summary>
        /// Lists players in the given check status, then keeps only those the user may see: the
        /// row's website mark (lower-cased) must be in user.WebSiteMarkList and its game/server
        /// code in user.GameAndServerList.
        /// </summary>
        public static IList<PlayerInfo> GetWaitCheckPlayerList(int status, SysUser user)
        {
            // The query is filtered only by status. User access is applied per row below, after
            // the database returns every matching player.
            DataSet ds = DAL.CRMManager.GetWaitCheckPlayers(status);
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return null;

            DataTable dt = ds.Tables[0];
            IList<PlayerInfo> ilist = new List<PlayerInfo>();

            // The mapping matches the other two player lists, except that AssignTime is not read
            // here and keeps the value PlayerInfo gives it.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                PlayerInfo p = new PlayerInfo();
                p.CharacterName = dt.Rows[i]["CharacterName"] + string.Empty;
                p.ContactCount = dt.Rows[i]["ContactCount"] != DBNull.Value ? (Int32)dt.Rows[i]["ContactCount"] : 0;
                p.Createtime = dt.Rows[i]["Createtime"] != DBNull.Value
                    ? (DateTime)dt.Rows[i]["Createtime"]
                    : DateTime.MinValue;
                p.Email = dt.Rows[i]["Email"] + string.Empty;
                p.FullName = dt.Rows[i]["FullName"] + string.Empty;
                p.GameServerCode = dt.Rows[i]["GameServerCode"] + string.Empty;
                p.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                p.LastTime = dt.Rows[i]["LastTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LastTime"] : DateTime.MinValue;
                p.ManageGuid = dt.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ManageGuid"] : Guid.Empty;
                p.ManageName = dt.Rows[i]["ManageName"] + string.Empty;
                p.Phone = dt.Rows[i]["Phone"] + string.Empty;
                p.PlayerLevel = dt.Rows[i]["PlayerLevel"] + string.Empty;
                p.PlayerType = dt.Rows[i]["PlayerType"] != DBNull.Value ? (Int32)dt.Rows[i]["PlayerType"] : 0;
                p.WebSiteMark = dt.Rows[i]["WebSiteMark"] + string.Empty;
                p.PaypalEmail = dt.Rows[i]["PaypalEmail"] + string.Empty;
                p.FounderName = dt.Rows[i]["FounderName"] + string.Empty;
                p.Status = dt.Rows[i]["Status"] != DBNull.Value ? (Int32)dt.Rows[i]["Status"] : -1;
                p.VisitCheckId = dt.Rows[i]["VisitCheckId"] != DBNull.Value ? (Int32)dt.Rows[i]["VisitCheckId"] : 0;
                p.OnlineInfo = dt.Rows[i]["OnlineInfo"] + string.Empty;
                p.TaskDay = dt.Rows[i]["TaskDay"] != DBNull.Value ? (Int32)dt.Rows[i]["TaskDay"] : 0;
                p.CharLevel = dt.Rows[i]["CharLevel"] != DBNull.Value ? (Int32)dt.Rows[i]["CharLevel"] : 0;
                p.ItemDemand = dt.Rows[i]["ItemDemand"] != DBNull.Value ? dt.Rows[i]["ItemDemand"].ToString() : string.Empty;
                p.LastCoupon = dt.Rows[i]["LastCoupon"] != DBNull.Value ? dt.Rows[i]["LastCoupon"].ToString() : string.Empty;
                p.OtherDemand = dt.Rows[i]["OtherDemand"] != DBNull.Value ? dt.Rows[i]["OtherDemand"].ToString() : string.Empty;
                p.Remark = dt.Rows[i]["Remark"] != DBNull.Value ? dt.Rows[i]["Remark"].ToString() : string.Empty;
                p.LastBuyTime = dt.Rows[i]["LastBuyTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["LastBuyTime"] : DateTime.MinValue;
                p.ADFrom = dt.Rows[i]["AdFrom"] != DBNull.Value ? dt.Rows[i]["AdFrom"].ToString() : string.Empty;
                p.GameProfession = dt.Rows[i]["GameProfession"] != DBNull.Value ? dt.Rows[i]["GameProfession"].ToString() : string.Empty;
                p.GKXFXG = dt.Rows[i]["GKXFXG"] != DBNull.Value ? dt.Rows[i]["GKXFXG"].ToString() : string.Empty;
                p.GKXGPD = dt.Rows[i]["GKXGPD"] != DBNull.Value ? dt.Rows[i]["GKXGPD"].ToString() : string.Empty;
                p.GMZBCP = dt.Rows[i]["GMZBCP"] != DBNull.Value ? dt.Rows[i]["GMZBCP"].ToString() : string.Empty;
                p.GMZBCPJE = dt.Rows[i]["GMZBCPJE"] != DBNull.Value ? (Decimal)dt.Rows[i]["GMZBCPJE"] : new Decimal(0, 0, 0, false, 2);
                p.GMZBCPQK = dt.Rows[i]["GMZBCPQK"] != DBNull.Value ? dt.Rows[i]["GMZBCPQK"].ToString() : string.Empty;
                p.PlayerContact = dt.Rows[i]["PlayerContact"] != DBNull.Value ? dt.Rows[i]["PlayerContact"].ToString() : string.Empty;
                p.PlayerIM = dt.Rows[i]["PlayerIM"] != DBNull.Value ? dt.Rows[i]["PlayerIM"].ToString() : string.Empty;
                p.PromotionType = dt.Rows[i]["PromotionType"] != DBNull.Value ? dt.Rows[i]["PromotionType"].ToString() : string.Empty;
                p.Saler = dt.Rows[i]["Saler"] != DBNull.Value ? dt.Rows[i]["Saler"].ToString() : string.Empty;
                // The website mark is lower-cased before the lookup, so WebSiteMarkList must hold
                // lower-case marks. The game/server code is compared exactly as stored, so a row
                // whose code differs only in case is dropped.
                if (user.WebSiteMarkList.Contains(p.WebSiteMark.ToLower()) && user.GameAndServerList.Contains(p.GameServerCode))
                    ilist.Add(p);
            }

            // The result can be empty even when the table has rows, if the user's lists match none
            // of them.
            return ilist;
        }
    }
}
