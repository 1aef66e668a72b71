using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class SalePriceConfigManage
    {
        public bool AddSaleGoldConfigGiftInfo(IList<SaleGoldConfigGiftInfo> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool DeleteGoldConfig(Guid _configguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet GetConfigPrice(string _websitemark, string[] _servers, Guid _configguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GetGiftListByConfigGuid(Guid _configguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GetGoldPriceBySiteAndServer(string _websitemark, string _gameserver, int _type)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable GetSaleProductList(List<string> sitelist, List<string> gamelist, Guid configguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool GoldConfigAdd(GoldPriceConfigEntity _entity)
        {
            return Table.Insert(_entity);
        }

        public bool GoldConfigUpdate(GoldPriceConfigEntity _entity)
        {
            return Table.Update(_entity);
        }

        public bool GoldPriceUpdate(DataTable _dt)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectViewSalePriceAndProduct_Config(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool UpdateGoldConfigGiftInfo(IList<SaleGoldConfigGiftInfo> giftlist)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }
    }
}
