using System;
using System.Data;

namespace SQLServerImp
{
    public class StockDataAnalyse
    {
        public DataSet SelectStockOrderValueFromServerCode(int[] state)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
