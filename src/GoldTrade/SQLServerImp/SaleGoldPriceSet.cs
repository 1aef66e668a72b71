using System;
using System.Collections.Generic;
using System.Data;
using Entity;
using Model;

namespace SQLServerImp
{
    public class SaleGoldPriceSet
    {
        public bool Add(ConfigPriceSetEntity entity)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool Delete(Guid guidconfig)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public Model.SaleGoldPriceSet Get(Guid guidconfig)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GetConfigPriceDetails(Guid configguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public IList<SalePrice> GetGoldPriceByWebAndGame(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public IList<SalePriceConfig> GetProductPrice(Guid guidconfig)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GoldPriceUpdateAnalysis(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool GoldPriceUpdateLog(GoldSalePriceUpdateLog log)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public IList<Model.SaleGoldPriceSet> Search(Dictionary<Model.SaleGoldPriceSet.Value, object> d)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool Update(ConfigPriceSetEntity entity)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }
    }
}
