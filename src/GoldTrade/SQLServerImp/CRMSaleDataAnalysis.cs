/*
 * Stores, reads, changes and deletes day adjustment records through one Table call each, keyed by
 * Guid, and lists a period's adjustments with the sales each one can be set against.
 */
using DAL.Database;
using System;
using System.Collections;
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Entity;
using Model;
using System.Data;

namespace SQLServerImp
{
    public class CRMSaleDataAnalysis
    {
        public bool AddAdjustedInfo(AdjustedDataInfo info)
        {
            return Table.Insert(info);
        }

        public bool DeleteAdjustedInfo(Guid guid)
        {
            return Table.Delete<AdjustedDataInfo>(guid);
        }

        public AdjustedDataInfo GetAdjustedInfo(Guid guid)
        {
            return Table.Select<AdjustedDataInfo>(guid);
        }

        public IList<CRMAdjustedEntity> SearchAdjustedList(Hashtable ht)
        {
            // Each adjustment of the period with the completed orders' total of its site and day.
            Sql sql = new Sql().Equal(ht, "BeginTime", "a.AdjustedDate >= {0}", "EndTime", "a.AdjustedDate < {0}", "WebSiteMark", "a.WebSiteMark IN ({0})");
            // OrderValue sums the completed orders of the adjustment's site whose CreateTime
            // shares its first ten characters with AdjustedDate, which is the day part of a text
            // timestamp. A day with no such orders gives 0 through IFNULL rather than null.
            DataTable table = sql.Query("SELECT a.*, (SELECT IFNULL(SUM(o.SaleTotalPrice), 0) FROM SaleOrderInfo o WHERE o.WebSiteMark = a.WebSiteMark AND o.Status = " + sql.Param((int)Arguments.Named.SaleOrderStatus.Complete)
                + " AND substr(o.CreateTime, 1, 10) = substr(a.AdjustedDate, 1, 10)) AS OrderValue FROM AdjustedDataInfo a", "ORDER BY a.AdjustedDate").Tables[0];
            return Table.Rows<CRMAdjustedEntity>(Sql.Typed(table, typeof(decimal), "OrderValue"));
        }

        public bool UpdateAdjustedInfo(AdjustedDataInfo info)
        {
            return Table.Update(info);
        }
    }
}
