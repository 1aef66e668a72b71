/*
 * Admin-side business layer for gold price quotes and gold config plans. Each static method checks
 * its arguments, hands the work to SalePriceConfigManage (or once to DAL.SaleProductPrice), and
 * maps the DataTable rows it gets back into entity lists. The methods share no state and need no
 * call order. The only outside flag read is Common.RunAtForm, which decides whether products with
 * status 0 are hidden. Rejected arguments and empty query results come back as null, false or an
 * empty list, so callers must check the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static BLL.DAL;
using Entity;
using Model;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// 金币报价系统后台管理
    /// </summary>
    public class GoldPriceConfig
    {
        /// <summary>
        /// 以站点和游戏区服为依据获取金币报价（站点或区服为空时返回null）
        /// </summary>
        /// <param name="_websitemark">站点唯一标识</param>
        /// <param name="_gameserver">游戏区服唯一标识</param>
        /// <param name="_type">1-系统配置 2-计划配置</param>
        public static IList<SalePrice2> GetGoldPriceBySiteAndServer(string _websitemark, string _gameserver,int _type)
        {
            // An empty site, or a null or zero-length server, stops before any database call. The
            // caller gets null here and also when the query finds no rows, never an empty list.
            if (String.IsNullOrEmpty(_websitemark) || _gameserver == null || _gameserver.Length <= 0) return null;

            //根据站点、游戏、区服获取金币报价
            DataTable dt = SalePriceConfigManage.GetGoldPriceBySiteAndServer(_websitemark, _gameserver,_type);
            if (dt == null || dt.Rows.Count == 0) return null;

            IList<SalePrice2> goldpricelist = new List<SalePrice2>();
            SalePrice2 goldsaleprice;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                goldsaleprice = new SalePrice2();
                goldsaleprice.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : String.Empty;
                // These are unboxing casts, so the columns must hold exactly Guid or decimal
                // values. A DBNull becomes Guid.Empty, 0 or an empty string.
                goldsaleprice.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                goldsaleprice.GuidProduct = dt.Rows[i]["GuidProduct"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidProduct"] : Guid.Empty;
                goldsaleprice.SaleProductPrice = dt.Rows[i]["SaleProductPrice"] != DBNull.Value ? (decimal)dt.Rows[i]["SaleProductPrice"] : 0;
                goldsaleprice.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : String.Empty;
                // For _type 1 the ConfigGuid column is not read and the property keeps its
                // default. Any other _type value, not only 2, reads the column, so that column
                // must exist in the result.
                if (_type != 1)
                    goldsaleprice.ConfigGuid = dt.Rows[i]["ConfigGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ConfigGuid"] : Guid.Empty;
                goldpricelist.Add(goldsaleprice);
            }
            return goldpricelist;
        }

        /// <summary>
        /// 金币方案添加
        /// </summary>
        public static bool GoldConfigAdd(GoldPriceConfigEntity _entity)
        {
            // A Guid.Empty key is refused up front, so the plan's Guid must be set before adding.
            // A false result covers both this rejection and whatever SalePriceConfigManage
            // returns.
            if (_entity == null || _entity.Guid == Guid.Empty) return false;

            return SalePriceConfigManage.GoldConfigAdd(_entity);
        }

        /// <summary>
        /// 金币方案更新
        /// </summary>
        public static bool GoldConfigUpdate(GoldPriceConfigEntity _entity)
        {
            if (_entity == null || _entity.Guid == Guid.Empty) return false;
            return SalePriceConfigManage.GoldConfigUpdate(_entity);
        }

        /// <summary>
        /// 方案删除
        /// </summary>
        public static bool DeleteGoldConfig(Guid _configguid)
        {
            // An empty plan id returns false without calling the data layer.
            if (_configguid == Guid.Empty) return false;
            return SalePriceConfigManage.DeleteGoldConfig(_configguid);
        }

        public static DataSet GetConfigPrice(Dictionary<string, object> _dic)
        {
            // All three keys must be present. The values are then cast directly, so gameservers
            // must be a string[] and configguid a boxed Guid, or the casts throw. A null
            // websitemark value throws on ToString.
            if (_dic == null || _dic.Count == 0 || !_dic.ContainsKey("websitemark")||!_dic.ContainsKey ("gameservers")||!_dic.ContainsKey ("configguid")) return null;
            string _websitemark = _dic["websitemark"].ToString();
            string[] _servers = (string[])_dic["gameservers"];
            Guid _configguid = (Guid)_dic["configguid"]; 
            return SalePriceConfigManage.GetConfigPrice(_websitemark, _servers, _configguid);
        }

        /// <summary>
        /// 计划金币报价更新
        /// </summary>
        public static bool ConfigPriceUpdate(DataTable _dt)
        {
            // An empty or null table counts as nothing to update and reports false rather than
            // success.
            if (_dt == null || _dt.Rows.Count == 0) return false;
            return SalePriceConfigManage.GoldPriceUpdate(_dt);
        }

        /// <summary>
        /// 根据站点编号、游戏编号、区服编号、配置guid 搜索 ViewSalePriceAndProduct  
        /// 根据配置获取到的数据为空的时候，去 SaleProductPrice 里取数据
        /// </summary>
        public static List<ViewSalePriceAndProduct> GetViewList_Config(string websitemark, string gamecode, string gameservercode,Guid configguid)
        {
            List<ViewSalePriceAndProduct> list = new List<ViewSalePriceAndProduct>();

            // A null gamecode or gameservercode is left out of the filter entirely. Websitemark
            // and configguid are always added, even when empty, and the same table is reused by
            // the fallback query below.
            Hashtable ht = new Hashtable();
            if (gamecode != null) ht.Add(ARule.ViewSalePriceAndProduct.GAMECODE, gamecode);
            if (gameservercode != null) ht.Add(ARule.ViewSalePriceAndProduct.GAMESERVERCODE, gameservercode);
            ht.Add(ARule.ViewSalePriceAndProduct.WEBSITEMARK, websitemark);
            ht.Add(ARule.ViewSalePriceAndProduct.CONFIGGUID, configguid);

            DataSet ds = SalePriceConfigManage.SelectViewSalePriceAndProduct_Config(ht);
            if (ds == null || ds.Tables.Count <= 0) return list;

            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // When Common.RunAtForm is false, rows whose ProductStatus is 0 or DBNull are
                // skipped. When it is true, every status is kept.
                if (!Common.RunAtForm && 0 == (dt.Rows[i]["ProductStatus"] != DBNull.Value ? (int)dt.Rows[i]["ProductStatus"] : 0))//不在网站上显示
                {
                    continue;
                }
                ViewSalePriceAndProduct vspp = new ViewSalePriceAndProduct(dt.Rows[i]);
                // Zero-priced rows are dropped, so a config whose rows are all priced 0 counts as
                // empty and triggers the fallback.
                if (vspp.SaleProductPrice != 0.0M)
                    list.Add(vspp);
            }
            // Fallback: if the config query gave no usable row, the same filter is sent to
            // DAL.SaleProductPrice. For example, a config returning 3 rows all priced 0 leads
            // here. The fallback rows pass the same status and price checks.
            if (list.Count == 0)
            {
                ds = DAL.SaleProductPrice.SelectViewSalePriceAndProduct(ht);
                if (ds == null || ds.Tables.Count <= 0) return list;
                dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (!Common.RunAtForm && 0 == (dt.Rows[i]["ProductStatus"] != DBNull.Value ? (int)dt.Rows[i]["ProductStatus"] : 0))//不在网站上显示
                    {
                        continue;
                    }
                    ViewSalePriceAndProduct vspp = new ViewSalePriceAndProduct(dt.Rows[i]);
                    if (vspp.SaleProductPrice != 0.0M)
                        list.Add(vspp);
                }
            }
            // dt and ds refer to whichever query ran last, which is the fallback one if it ran.
            dt.Dispose();
            ds.Dispose();
            return list;
        }
        /// <summary>
        /// 批量增加金币计划配置方案赠送金币列表
        /// </summary>
        public static bool AddSaleGoldConfigGiftInfo(IList<SaleGoldConfigGiftInfo> list)
        {
            // A null or empty list returns false without a database call.
            if (list == null || list.Count == 0) return false;
            return SalePriceConfigManage.AddSaleGoldConfigGiftInfo(list);
 
        }

        /// <summary>
        /// 批量修改金币计划配置方案赠送金币列表
        /// </summary>
        public static bool UpdateGoldConfigGiftInfo(IList<SaleGoldConfigGiftInfo> giftlist)
        {
            // A null or empty list returns false without calling the data layer.
            if (giftlist == null || giftlist.Count == 0) return false;
            return SalePriceConfigManage.UpdateGoldConfigGiftInfo(giftlist);
 
        }

        /// <summary>
        /// 获取金币商品列表
        /// </summary>
        public static IList<SaleProductGiftEntity> GetSaleProductList(Dictionary<string, object> dic)
        {
            // The dictionary must hold site and gamecode as List<string> and configguid as a boxed
            // Guid. Other types make the casts below throw.
            if (dic == null || dic.Count == 0 || !dic.ContainsKey("site") || !dic.ContainsKey("gamecode") || !dic.ContainsKey("configguid")) return null;
            List<string> sitelist = (List<string>)dic["site"];
            List<string> gamelist = (List<string>)dic["gamecode"];
            Guid configguid = (Guid)dic["configguid"];

            //搜商品列表
            DataTable dt = SalePriceConfigManage.GetSaleProductList(sitelist, gamelist, configguid);
            // No rows gives null rather than an empty list, matching the argument check above.
            if (dt == null || dt.Rows.Count == 0) return null;

            IList<SaleProductGiftEntity> list = new List<SaleProductGiftEntity>();
            SaleProductGiftEntity saleproduct;
            int _count=dt.Rows.Count;
            for (int i = 0; i < _count; i++)
            {
                saleproduct = new SaleProductGiftEntity();
                // A row without ConfigGuid takes the requested configguid. Every other Guid column
                // here falls back to Guid.Empty instead.
                saleproduct.ConfigGuid = dt.Rows[i]["ConfigGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ConfigGuid"] : configguid;
                saleproduct.GiftValue = dt.Rows[i]["GiftValue"] != DBNull.Value ? (decimal)dt.Rows[i]["GiftValue"] : 0;
                saleproduct.ProductGuid = dt.Rows[i]["ProductGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ProductGuid"] : Guid.Empty;
                saleproduct.ProductName = dt.Rows[i]["ProductName"] != DBNull.Value ? dt.Rows[i]["ProductName"].ToString() : string.Empty;
                saleproduct.ProductValue = dt.Rows[i]["ProductValue"] != DBNull.Value ? (decimal)dt.Rows[i]["ProductValue"] : 0;
                saleproduct.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                saleproduct.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : string.Empty;
                list.Add(saleproduct);
            }
            return list;
        }
        /// <summary>
        /// 获取赠送金币列表
        /// </summary>
        public static IList<SaleGoldConfigGiftInfo> GetSaleGoldConfigGiftList(Guid _configguid)
        {
            // Guid.Empty is refused before querying. Both that and an empty result return null,
            // not an empty list.
            if (_configguid == Guid.Empty) return null;
            //搜赠送金币列表
            DataTable _dt = SalePriceConfigManage.GetGiftListByConfigGuid(_configguid);
            if (_dt == null || _dt.Rows.Count == 0) return null;

            IList<SaleGoldConfigGiftInfo> list = new List<SaleGoldConfigGiftInfo>();
            SaleGoldConfigGiftInfo saleproduct;
            int _count=_dt.Rows.Count;
            for (int i = 0; i < _count; i++)
            {
                saleproduct = new SaleGoldConfigGiftInfo();
                // Each DBNull column falls back to Guid.Empty or 0, so a returned entry may carry
                // an empty Guid or ProductGuid.
                saleproduct.ConfigGuid = _dt.Rows[i]["ConfigGuid"] != DBNull.Value ? (Guid)_dt.Rows[i]["ConfigGuid"] : Guid.Empty;
                saleproduct.GiftValue = _dt.Rows[i]["GiftValue"] != DBNull.Value ? (decimal)_dt.Rows[i]["GiftValue"] : 0;
                saleproduct.Guid = _dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)_dt.Rows[i]["Guid"] : Guid.Empty;
                saleproduct.ProductGuid = _dt.Rows[i]["ProductGuid"] != DBNull.Value ? (Guid)_dt.Rows[i]["ProductGuid"] : Guid.Empty;
                list.Add(saleproduct); 
            }
            return list;
 
        }
    }
}
