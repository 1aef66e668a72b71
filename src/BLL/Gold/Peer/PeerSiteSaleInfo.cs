/*
 * Static business-layer entry points for partner-site orders and the gold prices tied to them,
 * each forwarding to PeerSiteSaleService. Most methods first reject empty input and return a
 * neutral value without calling the service: 0 for int results, null for objects and tables, and
 * false for bool results. Empty input here means a null model, Guid.Empty, a null or empty
 * dictionary or list, or non-positive paging values. GetLastOrderAfterTimeByGameServer,
 * GoldMinAndMaxPriceSet and GoldMinAndMaxPriceGet pass their dictionary on unchecked. GetList is
 * the only method that reshapes a result, wrapping the rows and the total count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using static BLL.DAL;
using Arguments;
using Entity;

namespace BLL.Gold.Peer
{
    /// <summary>
    /// 合作网站订单Bll类
    /// </summary>
    public class PeerSiteSaleInfo
    {
        /// <summary>
        /// 新增合作网站订单
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int AddSaleInfo(Model.PeerSiteSaleInfo model)
        {
            // A null model returns 0 without touching the service, so callers cannot tell it apart
            // from a service result of 0.
            if (model == null) return 0;
            return PeerSiteSaleService.AddSaleInfo(model);
        }
        /// <summary>
        /// 更新合作网站订单
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int UpdateSaleInfo(Model.PeerSiteSaleInfo model)
        {
            // An update needs a Guid to find its row, so a model with Guid.Empty is refused with
            // 0, just like a null model.
            if (model == null || model.Guid == Guid.Empty) return 0;
            return PeerSiteSaleService.UpdateSaleInfo(model);
        }
        /// <summary>
        /// 根据GUID删除订单
        /// </summary>
        /// <param name="Guid"></param>
        /// <returns></returns>
        public static int DeleteSaleInfo(Guid Guid)
        {
            // Guid.Empty is refused with 0 before any delete reaches the service.
            if (Guid == Guid.Empty) return 0;
            return PeerSiteSaleService.DeleteSaleInfo(Guid);
        }

        /// <summary>
        /// 根据GUID获取合作网站订单实体
        /// </summary>
        /// <param name="Guid"></param>
        /// <returns></returns>
        public static Model.PeerSiteSaleInfo GetModel(Guid Guid)
        {
            // Guid.Empty returns null without a lookup, the same result a caller gets for an
            // unmatched Guid if the service returns null.
            if (Guid == Guid.Empty) return null;
            return PeerSiteSaleService.GetModel(Guid);
        }

        /// <summary>
        /// Paging must be positive: for example, PageIndex 0 or PageSize 0 returns null before any
        /// query runs. The query is passed by ref so the service can set RecordCount. That count is
        /// read after the call and stored next to the page of rows.
        /// </summary>
        public static PeerSaleQueryResult GetList(PeerSiteSaleQuery query)
        {
            if (query == null || query.PageSize <= 0 || query.PageIndex <= 0) return null;
            List<Model.PeerSiteSaleInfo> list = PeerSiteSaleService.GetList(ref query);
            PeerSaleQueryResult result = new PeerSaleQueryResult(list, query.RecordCount);
            return result;
        }

        /// <summary>
        /// 合作网站金币订单统计分析
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static Dictionary<string, object> PeerAnalyse(Dictionary<string, object> dic)
        {
            // Analysis needs at least one condition, so a null or empty dictionary returns null
            // instead of running an unfiltered query.
            if (dic == null || dic.Count == 0) return null;
            return PeerSiteSaleService.PeerAanlyse(dic);
        }

        /// <summary>
        /// 按网站,日期,游戏 分组求订单日期,GameCode,WebSite,游戏名，网站名
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static IList<SaleProductInfo> GetProductGuidList(Dictionary<string, object> dic)
        {
            // A null or empty condition set returns null and no grouping query is made.
            if (dic == null || dic.Count == 0) return null;
            return PeerSiteSaleService.GetProductGuid(dic);
        }
        /// <summary>
        /// 设置合作网站金币商品价格
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool GoldSetPriceByPeet(IList<SalePrice> list)
        {
            // An empty or null price list returns false, so no call reaches the service for
            // nothing.
            if (list == null || list.Count == 0) return false;
            return PeerSiteSaleService.SetGoldSalePriceByPeer(list);
        }

        /// <summary>
        /// 设置合作网站金币超期时间
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static DataTable GoldSaleOutTimeGet(Dictionary<string, object> dic)
        {
            // Returns the service's table for the given conditions, or null when there are none.
            if (dic == null || dic.Count == 0) return null;
            return PeerSiteSaleService.GetGoldOutTime(dic);
        }

        /// <summary>
        /// 设置超期金币价格
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool GoldSetPriceByOutTime(IList<SalePrice> list)
        {
            // As with GoldSetPriceByPeet, an empty or null list returns false without a service
            // call.
            if (list == null || list.Count == 0) return false;
            return PeerSiteSaleService.SetGoldSalePriceByOutTime(list);
        }

        /// <summary>
        /// Returns the service's current-price table, or null for a null or empty condition set.
        /// </summary>
        public static DataTable GetWebSiteCurrentPrice(Dictionary<string, object> dic)
        {
            if (dic == null || dic.Count == 0) return null;
            return PeerSiteSaleService.GetWebSiteCurrentPrice(dic);
        }

        /// <summary>
        /// 获取游戏最近一次新增订单的时间(网站判断是否来自API)
        /// </summary>
        /// <param name="dic">条件集合</param>
        /// <returns>列表集合</returns>
        public static DataTable GetLastOrderAfterTimeByGameServer(Dictionary<string, object> dic)
        {
            // The dictionary goes to the service unchanged, even when it is null or empty.
            return PeerSiteSaleService.GetLastOrderAfterTimeByGameServer(dic);
        }

        /// <summary>
        /// 采购网金币卡片价格设置
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static bool GoldMinAndMaxPriceSet(Dictionary<string, object> dic)
        {
            // No input check: the result is whatever the service returns for this dictionary.
            return PeerSiteSaleService.GoldMinAndMaxPriceSet(dic);
        }

        /// <summary>
        /// 采购网获取金币卡片价格设置列表
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static DataTable GoldMinAndMaxPriceGet(Dictionary<string, object> dic)
        {
            // Forwards the conditions unchecked and returns the service's table.
            return PeerSiteSaleService.GoldMinAndMaxPriceGet(dic);
        }
    }
}
