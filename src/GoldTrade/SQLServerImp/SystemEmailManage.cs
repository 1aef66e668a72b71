using System;
using System.Collections;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SystemEmailManage
    {
        public static readonly SystemEmailManage Value = new SystemEmailManage();

        public bool DeleteEmailTask(Guid mGuid)
        {
            return Table.Delete<EmailTask>(mGuid);
        }

        public bool InsertEmailTask(EmailTask m)
        {
            return Table.Insert(m);
        }

        public bool InsertSaleOrderEmailInfo(SaleOrderEmailInfo email)
        {
            return Table.Insert(email);
        }

        public EmailTask SelectEmailTask(string strIndex, string WebSiteMark)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectEmailTaskList(Hashtable ht)
        {
            return Table.List<EmailTask>(ht);
        }

        public bool UpdateEmailTask(Hashtable ht, Guid Guid)
        {
            return Table.Update<EmailTask>(ht, Guid);
        }

        public DataSet getSaleOrderEmail(string[] TaskMarks)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
