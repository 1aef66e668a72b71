/*
 * Thin business layer over DAL.GoldSaleStockConfigManage for automatic price configuration
 * entries. Each write first rejects a null model or an empty GUID, then delegates to the data
 * layer. Only adding checks that no entry already exists for the same GameServerCode and
 * WebSiteMark.
 */
using System;
using System.Collections.Generic;
using DAL;
using Model;
using Entity;
using System.Collections;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 金币库存订单自动价格配置类
    /// </summary>
    public class GoldSaleStockConfig
    {
        #region 自动价格配置
        /// <summary>
        /// 添加自动价格配置项
        /// </summary>
        /// <param name="model">配置数据</param>
        public static bool AddConfig(Model.GoldSaleStockConfig model)
        {
            if (model == null || model.Guid == Guid.Empty)
                return false;
            // Looks up existing entries with the same GameServerCode and WebSiteMark. Any match
            // makes AddConfig return false, so a second config for the same server and site is
            // refused even if its Guid differs.
            Hashtable conditions = new Hashtable();
            conditions.Add(Model.GoldSaleStockConfig.E_Member.GameServerCode, model.GameServerCode);
            conditions.Add(Model.GoldSaleStockConfig.E_Member.WebSiteMark, model.WebSiteMark);
            List<Model.GoldSaleStockConfig> tmp = DAL.GoldSaleStockConfigManage.GetConfigList(conditions);
            if (tmp != null && tmp.Count > 0)
                return false;
            return DAL.GoldSaleStockConfigManage.AddConfig(model);
        }
        /// <summary>
        /// 更新自动价格配置项
        /// </summary>
        /// <param name="model">配置数据</param>
        /// <returns><see cref="System.Boolean" /> 是否成功</returns>
        public static bool UpdateConfig(Model.GoldSaleStockConfig model)
        {
            // No server/site duplicate check is made here; the model goes straight to the data
            // layer.
            if (model == null || model.Guid == Guid.Empty)
                return false;
            return DAL.GoldSaleStockConfigManage.UpdateConfig(model);
        }
        /// <summary>
        /// 删除自动价格配置项
        /// </summary>
        /// <param name="guid">数据guid</param>
        /// <returns><see cref="System.Boolean" /> 是否成功</returns>
        public static bool DeleteConfig(Guid guid)
        {
            if (guid == Guid.Empty)
                return false;
            return DAL.GoldSaleStockConfigManage.DeleteConfig(guid);
        }
        /// <summary>
        /// 配置项数据列表
        /// </summary>
        /// <param name="where">条件</param>
        public static List<Model.GoldSaleStockConfig> GetConfigList(Hashtable where)
        {
            // The hashtable is forwarded unchanged; AddConfig builds its keys from
            // Model.GoldSaleStockConfig.E_Member values.
            return DAL.GoldSaleStockConfigManage.GetConfigList(where);
        }
        #endregion
    }
}
