using System;
using System.Collections.Generic;
using System.Data;
using Arguments;
using Model;

namespace SQLServerImp
{
    public class GameAdvertisingManage
    {
        public bool Add(GameAdvertisingInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public Dictionary<string, DataTable> AdvertisingAnalyse(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public Dictionary<string, DataTable> AdvertisingAnalyseBySite(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable AdvertisingSearch(Dictionary<GameAdvertisingInfo.Values, object> newdic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool Delete(Guid infoguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public GameAdvertisingInfo Get(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GoldSaleProfitAnalyse(GoldSaleProfitQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GoldSaleProfitAnalyseNew(GoldSaleProfitQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable Search(Dictionary<GameAdvertisingInfo.Values, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool Update(GameAdvertisingInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }
    }
}
