using System;
using System.Collections;
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class ItemSaleManage
    {
        public bool AddItemOrder(ItemOrderInfo order, IList<ItemOrderProduct> orderproduct)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool AddItemOrderLog(ItemOrderLog log)
        {
            return Table.Insert(log);
        }

        public bool AddItemProduct(ItemProductInfo info)
        {
            return Table.Insert(info);
        }

        public bool AddItemSaleConfig(ItemSaleConfig config)
        {
            return Table.Insert(config);
        }

        public ItemAdmin AdminLogin(string username, string password)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool DeleteItemOrder(Guid orderguid)
        {
            return Table.Delete<ItemOrderInfo>(orderguid);
        }

        public bool DeleteItemProduct(Guid itemguid)
        {
            return Table.Delete<ItemProductInfo>(itemguid);
        }

        public bool DeleteItemSaleConfig(Guid configguid)
        {
            return Table.Delete<ItemSaleConfig>(configguid);
        }

        public bool DeleteItemTypeInfo(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public ItemOrder GetItemOrderDetail(Guid orderguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public ItemProductInfo GetItemProductInfo(Guid productguid)
        {
            return Table.Select<ItemProductInfo>(productguid);
        }

        public IList<ItemProductInfo> GetItemProductList(string gameservercode, string websitemark)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public IList<ItemProductInfo> GetItemProductList(string gameservercode, string websitemark, Guid typeguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public ItemSaleConfig GetItemSaleConfigInfo(string gamecode, string websitemark)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public IList<ItemSaleConfig> GetItemSaleConfigList()
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public IList<ItemSaleConfig> GetItemSaleConfigList(string sitemark)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public ItemTypeInfo GetItemTypeInfo(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public IList<ItemTypeInfo> GetItemTypeList(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool InsertItemTypeInfo(ItemTypeInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public IList<ItemOrderInfo> SelectItemOrder(Hashtable hash, int PageSize, string PageNow, out int count)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool UpdataItemOrder(Hashtable hash, Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool UpdataItemOrder(Hashtable hash, IList<ItemOrderProduct> orderproduct, Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool UpdataItemProduct(Hashtable hash, Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool UpdataItemSaleConfig(Hashtable hash, Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public bool UpdateItemTypeInfo(ItemTypeInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }
    }
}
