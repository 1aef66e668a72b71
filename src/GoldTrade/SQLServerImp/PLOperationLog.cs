/*
 * Inserts PL order log rows and lists them by a Hashtable filter, passing both calls straight to
 * the Table helper.
 */
using System.Collections;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class PLOperationLog
    {
        public bool InsertPLOrderLog(PLOrderLog orderlog)
        {
            return Table.Insert(orderlog);
        }

        public DataSet SelectPLOrderLogList(Hashtable ht)
        {
            return Table.List<PLOrderLog>(ht);
        }
    }
}
