using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SaleProductPriceSet
    {
        public bool BatSet(IList<SalePrice> sprice, bool RunAtForm)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }
        public bool BatSet(List<SalePrice> sprice, bool RunAtForm)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public void CopyProduct(string SiteFather, string site, string gameCode, bool flag)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool DeleteSaleCouponInfo(Guid infoguid)
        {
            return Table.Delete<SaleCouponInfo>(infoguid);
        }

        public bool DeleteSalePriceRelation(Guid relationguid)
        {
            return Table.Delete<SalePriceRelation>(relationguid);
        }

        public bool DeleteSalePriceSpecial(Guid infoguid)
        {
            return Table.Delete<SalePriceSpecial>(infoguid);
        }

        public bool DeleteSaleProductBonus(Guid infoguid)
        {
            return Table.Delete<SaleProductBonus>(infoguid);
        }

        public bool DeleteSaleProductInfo(Guid productguid)
        {
            return Table.Delete<SaleProductInfo>(productguid);
        }

        public bool InsertGoldProductAndPrice(IList<SaleProductInfo> _productlist, IList<SalePrice> _pricelist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool InsertSaleConfig(SaleConfig info)
        {
            return Table.Insert(info);
        }

        public bool InsertSaleCouponInfo(SaleCouponInfo saleCouponInfo)
        {
            return Table.Insert(saleCouponInfo);
        }

        public bool InsertSalePriceSpecial(SalePriceSpecial info)
        {
            return Table.Insert(info);
        }

        public bool InsertSaleProductBonus(SaleProductBonus info)
        {
            return Table.Insert(info);
        }

        public bool InsertSaleProductInfo(SaleProductInfo productinfo)
        {
            return Table.Insert(productinfo);
        }

        public bool PriceConfigDelete(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet PriceConfigGet(List<string> siteguidlist)
        {
            // the sites' price settings (all of them for no sites)
            return new SysSql().In("WebSiteMark", siteguidlist.Count == 0 ? null : siteguidlist).Set("SELECT * FROM SaleGoldPriceConfig");
        }

        public int PriceConfigSave(List<SaleGoldPriceConfig> data)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public int SaveSalePriceRelation(SalePriceRelation relation)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectSaleConfigList(Hashtable ht)
        {
            return Table.List<SaleConfig>(ht);
        }

        public SaleCouponInfo SelectSaleCouponInfo(string CouponCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectSaleCouponInfoList(Hashtable h)
        {
            return Table.List<SaleCouponInfo>(h);
        }

        public DataSet SelectSalePriceList(Hashtable ht)
        {
            return Table.List<SalePrice>(ht);
        }

        public DataSet SelectSalePriceRelationList(Hashtable ht)
        {
            return Table.List<SalePriceRelation>(ht);
        }

        public DataSet SelectSalePriceSpecialList(Hashtable ht)
        {
            return Table.List<SalePriceSpecial>(ht);
        }

        public DataSet SelectSaleProductBonusList(Hashtable ht)
        {
            return Table.List<SaleProductBonus>(ht);
        }

        public DataSet SelectSaleProductInfoList(Hashtable ht)
        {
            return Table.List<SaleProductInfo>(ht);
        }

        public DataSet SelectSiteSaleCouponInfoList(Hashtable h)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectViewSalePriceAndProduct(Hashtable childht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectViewSalePriceAndProduct_Peer(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool UpdateSaleConfig(Hashtable ht, Guid guid)
        {
            return Table.Update<SaleConfig>(ht, guid);
        }

        public bool UpdateSaleCouponInfo(Hashtable h, Guid Guid)
        {
            return Table.Update<SaleCouponInfo>(h, Guid);
        }

        public bool UpdateSalePriceRelation(Hashtable ht, Guid Guid)
        {
            return Table.Update<SalePriceRelation>(ht, Guid);
        }

        public bool UpdateSalePriceSpecial(Hashtable ht, Guid Guid)
        {
            return Table.Update<SalePriceSpecial>(ht, Guid);
        }

        public bool UpdateSaleProductBonus(SaleProductBonus info)
        {
            return Table.Update(info);
        }

        public bool UpdateSaleProductInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<SaleProductInfo>(ht, Guid);
        }
    }
}
