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
            SysSql sql = new SysSql().Equal(ht);
            int count = Convert.ToInt32(sql.Table("SELECT COUNT(*) FROM LogHandleInfo").Rows[0][0]);
            pageCount = pageSize <= 0 ? 1 : (count + pageSize - 1) / pageSize;
            return pageSize <= 0 ? sql.Set("SELECT * FROM LogHandleInfo", "ORDER BY CreateTime DESC")
                : sql.Set("SELECT * FROM LogHandleInfo", "ORDER BY CreateTime DESC LIMIT " + pageSize + " OFFSET " + (Math.Max(pagePrve, 1) - 1) * pageSize);
        }
    }
}
