/*
 * Static pass-through from competitor-site operations to DAL.PeerSiteService. Each method except
 * AddSite first rejects a null argument or an empty Guid and answers 0 or null without calling the
 * data layer, so a 0 or null result can mean either refused input or whatever the service
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Model;

namespace BLL.Gold.Peer
{
    /// <summary>
    /// 竞争对手网站操作类
    /// </summary>
    public class PeerWebSite
    {
        /// <summary>
        /// 添加竞争网站
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int AddSite(Model.PeerWebSite model)
        {
            // No argument check here; the model goes to the service as is.
            return DAL.PeerSiteService.AddSite(model);
        }

        /// <summary>
        /// 更新竞争网站
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int UpdateSite(Model.PeerWebSite model)
        {
            // A model with an empty PGuid cannot name a row to update, so it is refused with 0.
            if (model == null || model.PGuid == Guid.Empty)
            {
                return 0;
            }
            return DAL.PeerSiteService.UpdateSite(model);
        }

        /// <summary>
        /// 删除竞争网站
        /// </summary>
        /// <param name="PGuid"></param>
        /// <returns></returns>
        public static int DeleteSite(Guid PGuid)
        {
            if (PGuid == Guid.Empty)
            {
                return 0;
            }
            return DAL.PeerSiteService.DeleteSite(PGuid);
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="PGuid"></param>
        /// <returns></returns>
        public static Model.PeerWebSite GetModel(Guid PGuid)
        {
            if (PGuid == Guid.Empty)
            {
                return null;
            }
            return DAL.PeerSiteService.GetModel(PGuid);
        }


        /// <summary>
        /// 获取竞争网站列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static List<Model.PeerWebSite> GetList(Arguments.PeerSiteQuery query)
        {
            // A null query yields null, not an empty list.
            if (query == null)
            {
                return null;
            }
            return DAL.PeerSiteService.GetList(query);
        }
    }
}
