using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class GameAutoBuyManage
    {
        public DataSet GetGameServerStock(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet GetStockOrder(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public GameServerAutoBuy SelectGameServerAutobuy(string gameServerCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectList(string gameCode)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SelectSaleOrderInfoList(Hashtable ht)
        {
            return Table.List<SaleOrderInfo>(ht);
        }

        public bool SetComplent(StockOrderInfo StockOrder, SysUser operater)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataSet SysGetStockOrder(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool Update(List<GameServerAutoBuy> mList)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool UpdateSaleOrder(Hashtable ht, Guid Guid)
        {
            return Table.Update<SaleOrderInfo>(ht, Guid);
        }
    }
}
