using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class StockProductManage
    {
        public void DeleteStockAccountPart(string CharacterName, string GameServerCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool DeleteStockGameInfo(Guid guid)
        {
            return Table.Delete<StockGameInfo>(guid);
        }

        public bool GameServerSet(string websitemark, string gamecode, IList<StockGameServerInfo> infolist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool InsertMissionGameServerConfig(IList<MissionGameServerConfig> configlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool InsertStockAccountPartInfo(StockAccountPartInfo info)
        {
            return Table.Insert(info);
        }

        public bool InsertStockGameInfo(StockGameInfo info)
        {
            return Table.Insert(info);
        }

        public IList<MissionGameServerConfig> SelectMissionGameServerConfig(string websitemark, string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public StockAccountPartInfo SelectStockAccountPartInfo(string partname)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public IList<string> SelectStockAccountPartNameList(string websitemark, string gameservercode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public IList<string> SelectStockAccountUsingWebsite(string partname, string gameservercode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet SelectStockAvgPrice(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet SelectStockGameInfoList(Hashtable ht)
        {
            return Table.List<StockGameInfo>(ht);
        }

        public DataSet SelectStockGameServerInfoList(Hashtable ht)
        {
            return Table.List<StockGameServerInfo>(ht);
        }

        public DataSet SelectStockPriceList(Dictionary<string, List<string>> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet SelectStockValuePriceList(Hashtable ht)
        {
            return Table.List<StockValuePrice>(ht);
        }

        public void StockUpdateValue(string websitemark, string gameservercode, decimal value)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet StockValuePriceListSelect(string websitemark, string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool StockValuePricerSet(string websitemark, string gamecode, IList<StockValuePrice> datalist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public decimal StockValueUpdate(string websitemark, string gameservercode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool UpdateStockAccountPartInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<StockAccountPartInfo>(ht, Guid);
        }

        public bool UpdateStockGameInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<StockGameInfo>(ht, Guid);
        }

        public bool UpdateStockValuePrice(Hashtable ht, Guid Guid)
        {
            return Table.Update<StockValuePrice>(ht, Guid);
        }
    }
}
