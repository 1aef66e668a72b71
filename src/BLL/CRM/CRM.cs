/*
 * Player status records and CRM order events pass through here between callers and the data layer.
 * PlayerStatus rejects null or empty input with false or null before calling PlayerStatusManage or
 * SearchAccountManage. It turns the DataTable rows that come back into PlayerStatusInfo or
 * AccountServerEntity objects, replacing DBNull with Guid.Empty, string.Empty, DateTime.MinValue
 * or 0. CRMOrderCall first turns a GoldSaleOrder into a CRMOrderInfo with SaleOrderConvert; then
 * OrderAdd, OrderOperate or OrderUpdate wraps it in a CRMData with a CRMCmd value and hands it to
 * Trigger.CRMEventCall. Neither class keeps any state between calls.
 */
using System;
using System.Collections.Generic;
using static BLL.DAL;
using Model;
using System.Collections;
using System.Data;
using Entity;

namespace BLL.CRM
{
    /// <summary>
    /// CRM－玩家状态接服
    /// </summary>
    public class PlayerStatus
    {
        /// <summary>
        /// 添加玩家状态列表
        /// </summary>
        public static bool AddPlayerStatus(IList<PlayerStatusInfo> playerstatuslist)
        {
            // A null or empty list returns false without reaching the data layer, so a false
            // result can mean either rejected input or a failed insert.
            if (playerstatuslist == null || playerstatuslist.Count == 0)
                return false;

            // The result is whatever PlayerStatusManage.AddInfo reports for the whole list; no
            // per-item outcome is returned.
            return PlayerStatusManage.AddInfo(playerstatuslist);
        }

        /// <summary>
        /// 更新玩家状态列表
        /// </summary>
        public static bool UpdatePlayerStatus(IList<PlayerStatusInfo> playerstatuslist)
        {
            // Same guard as AddPlayerStatus: nothing is sent for a null or empty list.
            if (playerstatuslist == null || playerstatuslist.Count == 0)
                return false;

            // Goes to PlayerStatusManage.UpdateInfo, which is a different data-layer call from the
            // UpdatePlayerStatusInfo used by UpdatePlayerStatusList.
            return PlayerStatusManage.UpdateInfo(playerstatuslist);
        }
        /// <summary>
        /// 根据条件进行查询
        /// </summary>
        public static IList<PlayerStatusInfo> SearchPlayerStatusList(Hashtable ht)
        {
            // A null filter returns null, the same value as a search with no rows, so callers must
            // treat null as "nothing found".
            if (ht == null)
                return null;

            // The hashtable is passed through unchanged as the search criteria.
            DataTable dt = PlayerStatusManage.SearchPlayerStatusList(ht);

            // No rows gives null, not an empty list.
            if (dt == null || dt.Rows.Count == 0)
                return null;

            IList<PlayerStatusInfo> result = new List<PlayerStatusInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                PlayerStatusInfo info = new PlayerStatusInfo();
                // Each column falls back to a default on DBNull; the (Guid), (DateTime) and (int)
                // casts are unboxing conversions, so the column must hold exactly that type or an
                // InvalidCastException is thrown.
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.ManageGuid = dt.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ManageGuid"] : Guid.Empty;
                info.CharName = dt.Rows[i]["CharName"] != DBNull.Value ? dt.Rows[i]["CharName"].ToString() : string.Empty;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                info.ReceiveTime = dt.Rows[i]["ReceiveTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["ReceiveTime"] : DateTime.MinValue;
                info.Status = dt.Rows[i]["Status"] != DBNull.Value ? dt.Rows[i]["Status"].ToString() : string.Empty;
                info.StatusRemark = dt.Rows[i]["StatusRemark"] != DBNull.Value ? dt.Rows[i]["StatusRemark"].ToString() : string.Empty;
                // ServerExp is unboxed as int, so a column of any other numeric type, such as a
                // bigint that arrives as long, throws instead of converting.
                info.ServerExp = dt.Rows[i]["ServerExp"] != DBNull.Value ? (int)(dt.Rows[i]["ServerExp"]) : 0;
                result.Add(info);
            }

            return result;

        }
        /// <summary>
        /// 根据游戏服务器代码，搜索玩家状态列表
        /// </summary>
        public static IList<PlayerStatusInfo> SearchPlayerStatusList(string gameservercode, int count)
        {
            // This overload has no argument guard; gameservercode and count go straight to the
            // data layer.
            DataTable dt = PlayerStatusManage.SearchPlayerStatusList(gameservercode, count);

            if (dt == null || dt.Rows.Count == 0)
                return null;

            IList<PlayerStatusInfo> result = new List<PlayerStatusInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                PlayerStatusInfo info = new PlayerStatusInfo();
                // Only these three columns are read, so Guid, ReceiveTime, Status, StatusRemark
                // and ServerExp keep the values a new PlayerStatusInfo starts with.
                info.ManageGuid = dt.Rows[i]["ManageGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ManageGuid"] : Guid.Empty;
                info.CharName = dt.Rows[i]["CharName"] != DBNull.Value ? dt.Rows[i]["CharName"].ToString() : string.Empty;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                result.Add(info);
            }

            return result;
        }
        /// <summary>
        /// 按游戏服务器分类，返回账号信息
        /// </summary>
        public static IList<AccountServerEntity> GetAccountByServer(string gamecode)
        {
            // A null or empty server code returns null without querying.
            if (string.IsNullOrEmpty(gamecode))
                return null;

            DataTable dt = SearchAccountManage.GetAccountByServerCode(gamecode);
            if (dt == null || dt.Rows.Count == 0)
                return null;

            IList<AccountServerEntity> list = new List<AccountServerEntity>();
            // Records each server code already emitted, so the result holds at most one account
            // per server code.
            IList<string> alist = new List<string>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // For rows with codes A, A, B (no surrounding spaces), the loop returns two
                // entities: the first A row and the B row; rows with an empty or DBNull code are
                // skipped.
                string serversub = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                if (alist.Contains(serversub.Trim()) || string.IsNullOrEmpty(serversub))
                    continue;

                alist.Add(serversub);

                //仓储
                AccountServerEntity item = new AccountServerEntity();
                item.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                item.AccountName = dt.Rows[i]["AccountName"] != DBNull.Value ? dt.Rows[i]["AccountName"].ToString() : string.Empty;
                item.AccountPassWord = dt.Rows[i]["AccountPassWord"] != DBNull.Value ? dt.Rows[i]["AccountPassWord"].ToString() : string.Empty;
                item.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 从账号列表里面找出相同区号的账号
        /// </summary>
        public static IList<AccountServerEntity> GetAccountBySameServer(IList<AccountServerEntity> list, string code)
        {
            // Returns an empty list, never null, when no item matches; list and each item's
            // GameServerCode must be non-null, or the loop throws NullReferenceException.
            IList<AccountServerEntity> result = new List<AccountServerEntity>();
            for (int i = 0; i < list.Count; i++)
            {
                // string.Equals is ordinal and case-sensitive, so "s1" does not match "S1".
                if (list[i].GameServerCode.Equals(code))
                    result.Add(list[i]);
            }
            return result;
        }

        /// <summary>
        /// 更新玩家状态列表
        /// </summary>
        /// <param name="list">玩家状态列表</param>
        public static bool UpdatePlayerStatusList(IList<PlayerStatusInfo> list)
        {
            // Null or empty input returns false before PlayerStatusManage.UpdatePlayerStatusInfo
            // is called.
            if (list == null || list.Count == 0)
                return false;

            return PlayerStatusManage.UpdatePlayerStatusInfo(list);

        }

        /// <summary>
        /// 删除指定玩家状态信息
        /// </summary>
        /// <param name="playerguid">玩家状态ID号</param>
        public static bool DeletePlayerStatus(Guid playerguid)
        {
            // An empty Guid is rejected with false, so no delete is attempted for it.
            if (playerguid == Guid.Empty)
                return false;

            return PlayerStatusManage.DeletePlayerStatusInfo(playerguid);
        }
    }
    /// <summary>
    /// CRM订单呼叫
    /// </summary>
    public class CRMOrderCall
    {
        /// <summary>
        /// 购金订单信息转换CRM订单信息
        /// </summary>
        public static Model.CRMOrderInfo SaleOrderConvert(Entity.GoldSaleOrder info, Guid playerguid)
        {
            // info must be non-null; every field except GuidPlayer and CouponCode is copied
            // straight across.
            Model.CRMOrderInfo orderinfo = new CRMOrderInfo();
            orderinfo.CharacterName = info.CharacterName;
            orderinfo.Code = info.Code;
            // Coupon choice: the order's own CouponCode if it is non-null and non-empty, else
            // Promotion.CouponCode if both are non-null, else string.Empty; e.g. CouponCode ""
            // with Promotion.CouponCode "X" gives "X".
            orderinfo.CouponCode = (info.CouponCode == null || info.CouponCode == string.Empty) ? ((info.Promotion != null && info.Promotion.CouponCode != null) ? info.Promotion.CouponCode : string.Empty) : info.CouponCode;
            orderinfo.CreateIP = info.CreateIP;
            orderinfo.CreateTime = info.CreateTime;
            orderinfo.Email = info.Email;
            orderinfo.ExtendFlags = info.ExtendFlags;
            orderinfo.Fullname = info.Fullname;
            orderinfo.GameServerCode = info.GameServerCode;
            orderinfo.GivenValue = info.GivenValue;
            orderinfo.Guid = info.Guid;
            // The player Guid comes from the argument, not from the order.
            orderinfo.GuidPlayer = playerguid;
            orderinfo.OrderType = info.OrderType;
            orderinfo.PayMethod = info.PayMethod;
            orderinfo.PhoneOne = info.PhoneOne;
            orderinfo.PhoneTwo = info.PhoneTwo;
            orderinfo.SaleTotalPrice = info.SaleTotalPrice;
            orderinfo.SaleTotalValue = info.SaleTotalValue;
            orderinfo.Status = info.Status;
            orderinfo.WebSiteMark = info.WebSiteMark;
            return orderinfo;
        }
        /// <summary>
        /// 购金订单接服
        /// </summary>
        public static bool OrderAdd(Model.CRMOrderInfo info)
        {
            // An empty order Guid returns false and sends nothing; a null info throws
            // NullReferenceException here.
            if (info.Guid == Guid.Empty)
                return false;

            Entity.CRMData data = new CRMData();
            // Cmd tells the CRM event handler which action to take for this order: a new order.
            data.Cmd = CRMCmd.OrderNew;
            data.Info = info;
            Trigger.CRMEventCall(data);

            // true only means CRMEventCall returned without throwing; its outcome is not
            // inspected.
            return true;
        }
        /// <summary>
        /// 操作订单状态
        /// </summary>
        public static bool OrderOperate(Model.CRMOrderInfo info)
        {
            // Same guard as OrderAdd: no event is raised for an empty order Guid.
            if (info.Guid == Guid.Empty)
                return false;

            Entity.CRMData data = new CRMData();
            // Marks the event as a change of order status.
            data.Cmd = CRMCmd.OrderOperate;
            data.Info = info;
            Trigger.CRMEventCall(data);

            return true;
        }
        /// <summary>
        /// 订单修改
        /// </summary>
        public static bool OrderUpdate(Model.CRMOrderInfo info)
        {
            // Same guard as OrderAdd and OrderOperate.
            if (info.Guid == Guid.Empty)
                return false;

            Entity.CRMData data = new CRMData();
            // Marks the event as a change to the order's details.
            data.Cmd = CRMCmd.OrderDetailUpdate;
            data.Info = info;
            Trigger.CRMEventCall(data);

            return true;
        }
    }
}
