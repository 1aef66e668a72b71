/*
 * Stores and lists dealers, checks whether values are already taken, and totals each dealer's
 * stock orders over a period.
 */
using System;
using DAL.Database;
using DAL.Database.SqlServe;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Model;

namespace SQLServerImp
{
    public class DealerInfoManage
    {
        public bool Add(DealerInfo args)
        {
            return Table.Insert(args);
        }

        public bool Delete(Guid guid)
        {
            return Table.Delete<DealerInfo>(guid);
        }

        public bool Edit(Hashtable ht)
        {
            // the row named by the "Guid" entry gets the other entries
            Hashtable values = (Hashtable)ht.Clone();
            // Removing the key from a clone leaves the caller's table unchanged and keeps Guid out
            // of the written values. A missing or non-Guid entry gives false with no update.
            values.Remove("Guid");
            return ht["Guid"] is Guid && Table.Update<DealerInfo>(values, (Guid)ht["Guid"]);
        }

        /// <summary>
        /// The inner join leaves out dealers with no stock orders in the range, and TOTAL returns
        /// its sums as floating point.
        /// </summary>
        public DataTable GetStockCollect(Dictionary<string, object> d)
        {
            // each dealer's stock orders in the time range: count, value and price
            return new Sql().AndIf("o.CreateTime >= {0}", Report.Get(d, "StartTime")).AndIf("o.CreateTime < {0}", Report.Get(d, "EndTime"))
                .AndIf("d.Username = {0}", Report.Get(d, "Username")).Table("SELECT d.Guid, d.Username, d.Fullname, COUNT(o.Guid) AS OrderCount,"
                + " TOTAL(o.StockTotalValue) AS StockTotalValue, TOTAL(o.StockTotalPrice) AS StockTotalPrice"
                + " FROM DealerInfo d JOIN StockOrderInfo o ON o.GuidUser = d.Guid", "GROUP BY d.Guid, d.Username, d.Fullname ORDER BY d.Username");
        }

        public DataSet Select(Hashtable ht)
        {
            return new Sql().Equal(ht).Set("SELECT * FROM DealerInfo");
        }

        /// <summary>
        /// The table's enumeration order decides which value is reported when several are taken.
        /// Each key is written into the SQL as a column name.
        /// </summary>
        public string UserValidate(Hashtable ht)
        {
            // "0" when no dealer holds any of the values, else the first value found
            foreach (DictionaryEntry e in ht)
                if (Convert.ToInt32(Connection.Scalar("SELECT COUNT(*) FROM DealerInfo WHERE [" + e.Key + "] = @p0", e.Value)) > 0)
                    return e.Value.ToString();
            return "0";
        }
    }
}
