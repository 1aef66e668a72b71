using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Model;

namespace SQLServerImp
{
    public class DealerInfoManage
    {
        public bool Add(DealerInfo args)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool Delete(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool Edit(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataTable GetStockCollect(Dictionary<string, object> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet Select(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public string UserValidate(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
