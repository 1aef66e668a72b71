using System;
using System.Data;

namespace SQLServerImp
{
    public class StockDataAnalyse
    {
        public DataSet SelectStockOrderValueFromServerCode(int[] state)
        {
            // the coin of the stock orders in those states, a server
            return new SysSql().In("Status", state).Set("SELECT GameServerCode, TOTAL(StockTotalValue) AS StockValue FROM StockOrderInfo", "GROUP BY GameServerCode");
        }
    }
}
