/*
 * Static pass-through layer over SaleGoldPriceSetService for sale gold price configurations. It
 * adds, updates and deletes configuration entities, and reads them back as filtered lists, single
 * records, per-configuration price lists or a DataTable of details. Most methods forward their
 * argument unchanged. GetList first turns a query object into a filter dictionary keyed by the
 * model's Value enum. Several reads return null on null, empty or Guid.Empty input without calling
 * the service.
 */
using System;
using System.Collections.Generic;
using Entity;
using System.Data;
using static BLL.DAL;
using Arguments;
using Model;

namespace BLL.Gold.Sale
{
    public class SaleGoldPriceSet
    {
        /// <summary>
        /// 添加销售金币价格表配置信息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static bool AddSaleGoldPriceConfig(ConfigPriceSetEntity entity)
        {
            return SaleGoldPriceSetService.Add(entity);
        }

        /// <summary>
        /// 修改配置信息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static bool UpdateGoldPriceSet(ConfigPriceSetEntity entity)
        {
            return SaleGoldPriceSetService.Update(entity);
        }

        /// <summary>
        /// 删除配置信息
        /// </summary>
        /// <param name="guidconfig"></param>
        /// <returns></returns>
        public static bool DeleteGoldPriceSet(Guid guidconfig)
        {
            return SaleGoldPriceSetService.Delete(guidconfig);
        }

        /// <summary>
        /// 配置信息查询
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static IList<Model.SaleGoldPriceSet> GetList(SaleGoldPriceSetQuery query)
        {
            // A null query yields null rather than an empty list, so callers must check the result
            // before iterating.
            if (query == null)
                return null;

            // Only criteria that are actually set get a key; a query with nothing set sends an
            // empty dictionary to Search.
            Dictionary<Model.SaleGoldPriceSet.Value, object> d = new Dictionary<Model.SaleGoldPriceSet.Value, object>();

            // An empty list counts as unset, so GameServerCode = [] adds no server filter at all.
            if (query.GameServerCode != null && query.GameServerCode.Count > 0)
                d.Add(Model.SaleGoldPriceSet.Value.GameServerCode, query.GameServerCode);

            // Guid.Empty is read as "no Guid criterion", not as a search for the empty identifier.
            if (query.Guid != Guid.Empty)
                d.Add(Model.SaleGoldPriceSet.Value.Guid, query.Guid);

            if (query.Type != null && query.Type.Count > 0)
                d.Add(Model.SaleGoldPriceSet.Value.Type, query.Type);

            // The query's WebSiteMark list is stored under the enum key WebsiteMark.
            if (query.WebSiteMark != null && query.WebSiteMark.Count > 0)
                d.Add(Model.SaleGoldPriceSet.Value.WebsiteMark, query.WebSiteMark);

            return SaleGoldPriceSetService.Search(d);
        }

        /// <summary>
        /// 根据配置唯一标识
        /// 获取相应详细的配置列表
        /// </summary>
        /// <param name="guidconfig"></param>
        /// <returns></returns>
        public static IList<Model.SalePriceConfig> GetPriceList(Guid guidconfig)
        {
            return SaleGoldPriceSetService.GetProductPrice(guidconfig);
        }

        /// <summary>
        /// 根据网站与游戏编号,游戏区号列表查询
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static IList<Model.SalePrice> GetGoldPricebyWebAndGame(Dictionary<string, object> dic)
        {
            // A null or empty dictionary returns null without reaching the service.
            if (dic == null || dic.Count == 0) return null;
            return SaleGoldPriceSetService.GetGoldPriceByWebAndGame(dic);
        }

        /// <summary>
        /// 根据配置唯一标识,获取配置详细信息
        /// </summary>
        /// <param name="guidconfig"></param>
        /// <returns></returns>
        public static Model.SaleGoldPriceSet GetInfo(Guid guidconfig)
        {
            // Guid.Empty short-circuits to null; GetPriceList and DeleteGoldPriceSet pass any Guid
            // straight through.
            if (guidconfig == Guid.Empty)
                return null;

            return SaleGoldPriceSetService.Get(guidconfig);
        }
        /// <summary>
        /// 根据配置唯一标识,获取配置内的详细内容
        /// </summary>
        /// <param name="configguid"></param>
        /// <returns></returns>
        public static System.Data.DataTable ConfigPriceDetailsGet(Guid configguid)
        {
            if (configguid == Guid.Empty)
                return null;
            return SaleGoldPriceSetService.GetConfigPriceDetails(configguid);
        }
    }
}
