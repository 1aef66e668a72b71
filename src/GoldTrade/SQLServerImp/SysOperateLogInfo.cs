/*
 * Stores operation log entries and stock price history through the generic Table helper, and reads
 * the log back one page at a time, newest first, filtered by the equality conditions in a
 * hashtable.
 */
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
            // one page (pagePrve counts from 1) of the newest entries; pageCount is the number of pages
            int count;
            DataSet set = new Sql().Equal(ht).Page("SELECT *", "FROM LogHandleInfo", "CreateTime DESC", pageSize, pagePrve - 1, out count);
            // A pageSize of zero or less reports a single page; otherwise Sql.Pages turns the row
            // count from the page query into a page count.
            pageCount = pageSize <= 0 ? 1 : Sql.Pages(count, pageSize);
            Sql.Typed(set.Tables[0]);
            return set;
        }
    }
}
