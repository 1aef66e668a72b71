using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class SysStorageManage
    {
        public bool DeleteGameAccountInfo(GameAccountInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool DeleteGameAccountPartInfo(GameAccountPartInfo part)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool DeleteStorageCheckInfo(Guid checkguid)
        {
            return Table.Delete<StorageCheckInfo>(checkguid);
        }

        public bool DeleteWebSiteFlowStats(Guid guid)
        {
            return Table.Delete<WebSiteFlowStats>(guid);
        }

        public DataTable GetHeFeiStorageValue()
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet GetStocks(List<Guid> listGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public decimal[] GetStorageStat(string GameServerCode, int FormType)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public decimal[] GetStorageStat(string GameServerCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public GameAccountPartInfo GetStorageValueByServerCode(string gameservercode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataTable GetTotalStoreByAccount(GameAccountInfo act)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public int GoldCheckLogAdd(GoldCheckLog goldchecklog)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet GoldCheckLogSelect(DateTime datefrom, DateTime dateto)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool InsertGameAccountInfo(GameAccountInfo accountinfo)
        {
            return Table.Insert(accountinfo);
        }

        public bool InsertGameAccountPartInfo(GameAccountPartInfo partinfo)
        {
            return Table.Insert(partinfo);
        }

        public bool InsertOutINCheckInfo(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool InsertStorageCheckInfo(StorageCheckInfo checkinfo)
        {
            return Table.Insert(checkinfo);
        }

        public void InsertUserWebInfoStorageDB(UserWebInfoStorageDB userWebInfoStorageDB)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool InsertWebSiteFlowStats(WebSiteFlowStats flowStats)
        {
            return Table.Insert(flowStats);
        }

        public DataTable SearchGameAccountPartByServer(string gameservercode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataTable SearchGameAccountPratByGame(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet SelectGameAccountInfoList(Hashtable a)
        {
            return Table.List<GameAccountInfo>(a);
        }

        public GameAccountPartInfo SelectGameAccountPartInfo(Guid guidAccountgame, int FormType)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public GameAccountPartInfo SelectGameAccountPartInfo(Guid GuidGameAccountPart)
        {
            return Table.Select<GameAccountPartInfo>(GuidGameAccountPart);
        }
        public DataSet SelectGameAccountPartInfo(Hashtable GuidGameAccountPart)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet SelectGameAccountPartInfoByGameCode(string gamecode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet SelectGameAccountPartInfoList(Hashtable ht)
        {
            return Table.List<GameAccountPartInfo>(ht);
        }

        public IList<StorageCheckInfo> SelectStorageCheckInfoList(Hashtable ht)
        {
            return Table.Rows<StorageCheckInfo>(Table.List<StorageCheckInfo>(ht).Tables[0]);
        }

        public DataSet SelectStorageValueFromGameServerCode(string GameServerCode)
        {
            // The stock a server holds over all its game account parts.
            DataSet set = DAL.Database.Connection.Query("SELECT @p0 AS GameServerCode, IFNULL(SUM(StorageValue), 0) AS StorageValue FROM GameAccountPartInfo WHERE GameServerCode = @p0", GameServerCode);
            SaleSql.Typed(set.Tables[0], typeof(decimal), "StorageValue");
            return set;
        }

        public DataSet SelectStorageValueFromGameServerCode()
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectViewGameAccountPartInfo(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet SelectViewOutStorageListTable(Hashtable hash)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataSet SelectWebSiteFlowStats(Dictionary<string, object> select)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable StoragePartInfoSerach(Dictionary<string, object> _dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool UpdateGameAccountInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<GameAccountInfo>(ht, Guid);
        }

        public bool UpdateGameAccountPartInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<GameAccountPartInfo>(ht, Guid);
        }

        public bool UpdateStorageCheckInfo(Hashtable ht, Guid m_Guid)
        {
            return Table.Update<StorageCheckInfo>(ht, m_Guid);
        }

        public bool UpdateStorageCustomerPrice(IList<StorageOutInfo> _stroageoutlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool UpdateWebSiteFlowStats(WebSiteFlowStats flowStats)
        {
            return Table.Update(flowStats);
        }
    }
}
