using System;
using System.Collections.Generic;
using System.Data;
using DAL.Database;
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
            List<object> args = new List<object>();
            DataTable table = Connection.Query("SELECT GameServerCode, SUM(StockTotalValue) AS StockValue FROM StockOrderInfo WHERE "
                + Table.In("Status", state, args) + " GROUP BY GameServerCode", args.ToArray()).Tables[0];
            DataSet set = new DataSet();
            set.Tables.Add(Table.Decimal(table, "StockValue"));
            return set;
        }
    }
}
