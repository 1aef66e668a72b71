using System;
using System.Collections;
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class GoldSaleStockConfigManage
    {
        public bool AddConfig(GoldSaleStockConfig model)
        {
            return Table.Insert(model);
        }

        public bool DeleteConfig(Guid guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public List<GoldSaleStockConfig> GetConfigList(Hashtable conditions)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool UpdateConfig(GoldSaleStockConfig model)
        {
            return Table.Update(model);
        }
    }
}
