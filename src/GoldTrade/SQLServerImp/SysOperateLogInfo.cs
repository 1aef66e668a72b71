using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SysOperateLogInfo
    {
        public bool InsertLogHandleInfo(LogHandleInfo logHandleInfo)
        {
            return Table.Insert(logHandleInfo);
        }

        public void InsertStockPriceHistory(IList<StockPriceHistory> lshlist)
        {
            foreach (StockPriceHistory history in lshlist) Table.Insert(history);
        }

        public DataSet SelectLogHandleInfoList(Hashtable ht, ref int pageCount, int pageSize, int pagePrve)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
