using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class PLProductManage
    {
        public bool AddPLItemSeriesInfo_JN(List<PLSeries> plItemSeriesList, List<PLItemType> plItemSecondTypeList, List<PLItemProperty> plItemProperty, List<PLItemName> plItemName, List<PLItemPriceInfo> plItemPriceInfo, string itemversguid)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool AddPLPackageAndItems_New(IList<Model.PLPackage> packages, List<PLPackageItem> items)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool AddPLPackageAndItems_TC(string guidss, IList<Model.PLPackage> packages, List<PLPackageItem> items)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool AddPLProductAndPrice_JS(IList<PLGameConfig> plGameConfig, IList<PLLevelConfig> plLevelConfig, IList<PLGameLevel> list)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool DeletePLGameConfig(Guid infoguid)
        {
            return Table.Delete<PLGameConfig>(infoguid);
        }

        public bool DeletePLItemName(Guid m_Guid)
        {
            return Table.Delete<PLItemName>(m_Guid);
        }

        public bool DeletePLItemProperty(Guid popertyguid)
        {
            return Table.Delete<PLItemProperty>(popertyguid);
        }

        public bool DeletePLItemSeries(Guid seriesguid)
        {
            return Table.Delete<PLItemSeries>(seriesguid);
        }

        public bool DeletePLItemType(Guid projectguid)
        {
            return Table.Delete<PLItemType>(projectguid);
        }

        public bool DeletePLLevelConfig(Guid infoguid)
        {
            return Table.Delete<PLLevelConfig>(infoguid);
        }

        public bool DeletePLPackage(Guid packageguid)
        {
            return Table.Delete<Model.PLPackage>(packageguid);
        }

        public bool DeletePLPackageItem(Guid packageitemguid)
        {
            return Table.Delete<PLPackageItem>(packageitemguid);
        }

        public DataSet GetConfigEntity(PLSeriesArgs args)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet GetLevelDescribe(string websitemark, string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public Dictionary<string, string> GetOrderPayEmail(List<string> _ordercodelist)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public IList<EmailTemplates> GetPLEmailTemplatesList()
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataTable GetPLItemConfigList(string old, string newWebsitMark)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataTable GetPLItemListNew(string websitemark)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool InsertPLGameConfig(PLGameConfig info)
        {
            return Table.Insert(info);
        }

        public bool InsertPLItemName(PLItemName m_PLItemName)
        {
            return Table.Insert(m_PLItemName);
        }

        public bool InsertPLItemProperty(PLItemProperty propertyinfo)
        {
            return Table.Insert(propertyinfo);
        }

        public bool InsertPLItemSeries(PLItemSeries seriesinfo)
        {
            return Table.Insert(seriesinfo);
        }

        public bool InsertPLItemType(PLItemType projectinfo)
        {
            return Table.Insert(projectinfo);
        }

        public bool InsertPLLevelConfig(PLLevelConfig info)
        {
            return Table.Insert(info);
        }

        public bool InsertPLPackage(Model.PLPackage package)
        {
            return Table.Insert(package);
        }

        public bool InsertPLPackageItem(PLPackageItem packageitem)
        {
            return Table.Insert(packageitem);
        }

        public bool LevelSet(string websitemark, string gamecode, Guid professionguid, IList<PLGameLevel> setlist)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool PLEmailTemplatesAdd(List<EmailTemplates> list)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool PLItemConfigListSet(IList<PLItemConfig> newlist, PLSeriesArgs oldelist)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool PLItemConfigSet(IList<PLItemConfig> newlist, PLSeriesArgs oldelist)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool PLItemPriceInfoInsert(IList<PLItemPriceInfo> pricelist, Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet PLSiteTypeSeriesList(PLSeriesArgs args)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet SelectPLGameConfigList(Hashtable ht)
        {
            return Table.List<PLGameConfig>(ht);
        }

        public DataSet SelectPLGameLevelList(Hashtable ht)
        {
            return Table.List<PLGameLevel>(ht);
        }

        public DataSet SelectPLItemNameList(Hashtable ht)
        {
            return Table.List<PLItemName>(ht);
        }

        public DataSet SelectPLItemPriceInfoList(Hashtable ht)
        {
            return Table.List<PLItemPriceInfo>(ht);
        }

        public DataSet SelectPLItemPriceInfoListForItemGuid(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet SelectPLItemPropertyList(Hashtable ht)
        {
            return Table.List<PLItemProperty>(ht);
        }

        public DataSet SelectPLItemSeriesList(Hashtable ht)
        {
            return Table.List<PLItemSeries>(ht);
        }

        public PLItemType SelectPLItemType(Guid serieGuids)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }
        public DataSet SelectPLItemType(string serieGuids)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet SelectPLItemTypeList(Hashtable ht)
        {
            return Table.List<PLItemType>(ht);
        }

        public DataSet SelectPLLevelConfigList(Hashtable ht)
        {
            return Table.List<PLLevelConfig>(ht);
        }

        public Model.PLPackage SelectPLPackage(Guid packageguid)
        {
            return Table.Select<Model.PLPackage>(packageguid);
        }

        public DataSet SelectPLPackageItemList(Hashtable ht)
        {
            return Table.List<PLPackageItem>(ht);
        }
        public DataSet SelectPLPackageItemList(string ht)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public DataSet SelectPLPackageList(Hashtable ht)
        {
            return Table.List<Model.PLPackage>(ht);
        }

        public DataTable SelectPLSaleList(PLOrderQuery m_PLQuery)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public List<DataSet> SelectPLSeriesCopy(string itemTypeGuids)
        {
            throw new NotImplementedException("GoldTrade step 2: PL");
        }

        public bool UpdatePLGameConfig(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLGameConfig>(ht, Guid);
        }

        public bool UpdatePLItemName(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLItemName>(ht, Guid);
        }

        public bool UpdatePLItemProperty(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLItemProperty>(ht, Guid);
        }

        public bool UpdatePLItemSeries(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLItemSeries>(ht, Guid);
        }

        public bool UpdatePLItemType(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLItemType>(ht, Guid);
        }

        public bool UpdatePLLevelConfig(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLLevelConfig>(ht, Guid);
        }

        public bool UpdatePLPackage(Hashtable ht, Guid Guid)
        {
            return Table.Update<Model.PLPackage>(ht, Guid);
        }

        public bool UpdatePLPackageItem(Hashtable ht, Guid Guid)
        {
            return Table.Update<PLPackageItem>(ht, Guid);
        }
    }
}
