/*
 * Static business-layer methods for account listings and their operators, each passing work to
 * AccountPlayerManage after basic checks. Add, update and delete return false without touching the
 * data layer when the argument is null or its Guid is empty. SearchPlayer turns a query object
 * into a filter dictionary keyed by AccountPlayerInfo.Member, holding only the fields that are
 * set. It then fetches one page of rows plus a page count and converts each row into a model. The
 * class holds no state, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using static BLL.DAL;

namespace BLL.Account
{
    public class Player
    {
        #region 账户上架

        /// <summary>
        /// 添加账户上架信息
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public static bool AddPlayer(AccountPlayerInfo player)
        {
            // An empty Guid counts as invalid, so a listing with no key is never sent for
            // insertion.
            if (player == null || player.Guid == Guid.Empty) return false;
            return AccountPlayerManage.AddPlayerInfo(player);
        }

        /// <summary>
        /// 更新账户上架信息
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public static bool UpdatePlayer(AccountPlayerInfo player)
        {
            if (player == null || player.Guid == Guid.Empty) return false;
            return AccountPlayerManage.UpdatePlayerInfo(player);
        }

        /// <summary>
        /// 删除账户上架信息(将账户上架状态更改为已删除)
        /// </summary>
        /// <param name="playerguid"></param>
        /// <returns></returns>
        public static bool DeletePlayer(Guid playerguid)
        {
            // An empty Guid returns false before any data access, so it cannot match or alter a
            // record.
            if (playerguid == Guid.Empty) return false;
            return AccountPlayerManage.DeletePlayerInfo(playerguid);
        }

        /// <summary>
        /// 查询账户上架信息
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static Entity.AccountPlayerEntity SearchPlayer(Arguments.AccountPlayerQuery query)
        {
            if (query == null) return null;

            // A member missing from this dictionary applies no filter, so an empty query asks for
            // an unfiltered page.
            Dictionary<AccountPlayerInfo.Member, object> strDic = new Dictionary<AccountPlayerInfo.Member, object>();
            // Both date bounds go in together and only when start is strictly earlier than end; if
            // CreateST equals CreateET or is later, no date filter is applied at all.
            if (query.CreateST < query.CreateET)
            {
                strDic.Add(AccountPlayerInfo.Member.CreateET, query.CreateET);
                strDic.Add(AccountPlayerInfo.Member.CreateST, query.CreateST);
            }
            if (!string.IsNullOrEmpty(query.Email)) strDic.Add(AccountPlayerInfo.Member.Email, query.Email);
            if (!string.IsNullOrEmpty(query.FullName)) strDic.Add(AccountPlayerInfo.Member.FullName, query.FullName);
            // A null or empty list adds no filter, so it never restricts results to nothing.
            if (query.GameServerList != null && query.GameServerList.Count > 0) strDic.Add(AccountPlayerInfo.Member.GameServer, query.GameServerList);
            if (query.Guid != Guid.Empty) strDic.Add(AccountPlayerInfo.Member.Guid, query.Guid);
            if (query.Manageguid != Guid.Empty) strDic.Add(AccountPlayerInfo.Member.Manageguid, query.Manageguid);
            if (!string.IsNullOrEmpty(query.OrderCode)) strDic.Add(AccountPlayerInfo.Member.OrderCode, query.OrderCode);
            if (query.PlayerLevel != null && query.PlayerLevel.Count > 0) strDic.Add(AccountPlayerInfo.Member.PlayerLevel, query.PlayerLevel);
            if (query.PlayerStatus != null && query.PlayerStatus.Count > 0) strDic.Add(AccountPlayerInfo.Member.PlayerStatus, query.PlayerStatus);
            // A PlayerType of zero or less means no type filter.
            if (query.PlayerType > 0) strDic.Add(AccountPlayerInfo.Member.PlayerType, query.PlayerType);
            if (!string.IsNullOrEmpty(query.PriceEmail)) strDic.Add(AccountPlayerInfo.Member.PriceEmail, query.PriceEmail);
            if (query.WebSiteMark != null && query.WebSiteMark.Count > 0) strDic.Add(AccountPlayerInfo.Member.WebSiteMark, query.WebSiteMark);

            // SelectPlayerList fills pagecount through ref, and it is handed unchanged to the
            // result entity.
            int pagecount = 0;
            DataTable dt = AccountPlayerManage.SelectPlayerList(strDic, query.PageIndex, query.PageSize, ref pagecount);
            // Callers get null rather than an empty entity when nothing matches, and then no page
            // count is returned either.
            if (dt == null || dt.Rows.Count == 0) return null;

            IList<AccountPlayerInfo> list = new List<AccountPlayerInfo>();
            AccountPlayerInfo model;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each DataRow is converted by the model's own constructor, keeping the row order
                // the data layer returned.
                model = new AccountPlayerInfo(dt.Rows[i]);
                list.Add(model);
            }
            return new Entity.AccountPlayerEntity(list, pagecount);
        }
        #endregion

        #region 账户操作人
        /// <summary>
        /// 添加账户操作人
        /// </summary>
        /// <param name="manager"></param>
        /// <returns></returns>
        public static bool AddManager(AccountManageInfo manager)
        {
            // Applies the same null and empty-Guid check as AddPlayer before inserting.
            if (manager == null || manager.Guid == Guid.Empty) return false;
            return AccountPlayerManage.InsertManage(manager);
        }

        /// <summary>
        /// 更新账户操作人
        /// </summary>
        /// <param name="manager"></param>
        /// <returns></returns>
        public static bool UpdateManager(AccountManageInfo manager)
        {
            if (manager == null || manager.Guid == Guid.Empty) return false;
            return AccountPlayerManage.UpdateManager(manager);
        }

        /// <summary>
        /// 删除账户操作人
        /// </summary>
        /// <param name="managerguid"></param>
        /// <returns></returns>
        public static bool DeleteManager(Guid managerguid)
        {
            // An empty Guid returns false without calling the data layer.
            if (managerguid == Guid.Empty) return false;
            return AccountPlayerManage.DeleteManager(managerguid);
        }

        /// <summary>
        /// Returns every operator with no filter or paging, and null rather than an empty list when
        /// there are none.
        /// </summary>
        public static IList<AccountManageInfo> SearchManager()
        {
            DataTable dt = AccountPlayerManage.SelectManagerList();
            if (dt == null || dt.Rows.Count == 0) return null;

            IList<AccountManageInfo> list = new List<AccountManageInfo>();
            AccountManageInfo model;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                model = new AccountManageInfo(dt.Rows[i]);
                list.Add(model);
            }
            return list;
        }
        #endregion
    }
}
