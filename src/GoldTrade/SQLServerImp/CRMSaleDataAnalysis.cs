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
            List<object> args = new List<object>();
            string where = SaleSql.Where(ht, args, "BeginTime", "a.AdjustedDate >= {0}", "EndTime", "a.AdjustedDate < {0}", "WebSiteMark", "a.WebSiteMark IN ({0})");
            args.Add((int)Arguments.Named.SaleOrderStatus.Complete);
            DataTable table = SaleSql.Table("SELECT a.*, (SELECT IFNULL(SUM(o.SaleTotalPrice), 0) FROM SaleOrderInfo o WHERE o.WebSiteMark = a.WebSiteMark AND o.Status = @p" + (args.Count - 1)
                + " AND substr(o.CreateTime, 1, 10) = substr(a.AdjustedDate, 1, 10)) AS OrderValue FROM AdjustedDataInfo a" + where + " ORDER BY a.AdjustedDate", args);
            return Table.Rows<CRMAdjustedEntity>(SaleSql.Typed(table, typeof(decimal), "OrderValue"));
        }

        public bool UpdateAdjustedInfo(AdjustedDataInfo info)
        {
            return Table.Update(info);
        }
    }
}
