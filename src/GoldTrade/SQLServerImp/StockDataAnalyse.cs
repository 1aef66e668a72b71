using System;
using System.Data;
using DAL.Database.SqlServe;

namespace SQLServerImp
{
    public class StockDataAnalyse
    {
        /// <summary>
        /// The gold of the stock orders in the given statuses, summed per game server (StockValue).
        /// </summary>
        public DataSet SelectStockOrderValueFromServerCode(int[] state)
        {
            DataSet set = new Sql().In("Status", state).Query("SELECT GameServerCode, SUM(StockTotalValue) AS StockValue FROM StockOrderInfo", "GROUP BY GameServerCode");
            Sql.Typed(set.Tables[0], typeof(decimal), "StockValue");
            return set;
        }
    }
}
