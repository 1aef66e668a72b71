using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace SQLServerImp
{
    public class SystemStatistics
    {
        public DataTable GetB2BCanOutStorage(Dictionary<string, object> _dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetGoldOrderInfoByStorageOutOperate(Hashtable where)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetGoldSaleStatisticsBySite(Hashtable where)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetSaoHuoStockData(DateTime time, DateTime time2)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageInTendsData(DateTime time, DateTime time2)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageOutValueAndPrice(DateTime time, DateTime time2)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStorageValueAndPricAvg(DateTime time, DateTime time2)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool SaveB2bAdjustedData(Dictionary<string, decimal> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
