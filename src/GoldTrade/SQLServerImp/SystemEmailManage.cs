/*
 * Stores mail tasks and records of mails sent for sale orders, and finds the orders that are still
 * due a payment mail.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class SystemEmailManage
    {
        /// <summary>
        /// A shared instance: the class holds no state, so callers can use Value instead of
        /// creating their own.
        /// </summary>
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
            // the site's task of that name
            DataTable table = Table.List<EmailTask>(new Hashtable { { "MailTaskName", strIndex }, { "WebSiteMark", WebSiteMark } }).Tables[0];
            // Only the first matching row is returned, and null when the site has no task of that
            // name.
            return table.Rows.Count == 0 ? null : Table.Fill(new EmailTask(), table.Rows[0]);
        }

        public DataSet SelectEmailTaskList(Hashtable ht)
        {
            return Table.List<EmailTask>(ht);
        }

        public bool UpdateEmailTask(Hashtable ht, Guid Guid)
        {
            return Table.Update<EmailTask>(ht, Guid);
        }

        /// <summary>
        /// The IS NOT NULL filter matters, because NOT IN against a list that holds a null matches
        /// no rows at all.
        /// </summary>
        public DataSet getSaleOrderEmail(string[] TaskMarks)
        {
            // the sites' orders still waiting for payment that have had no mail yet
            return new Sql().In("WebSiteMark", TaskMarks).And("Status = {0}", Arguments.Named.SaleOrderStatus.WaitPayment)
                .And("Guid NOT IN (SELECT OrderGuid FROM SaleOrderEmailInfo WHERE OrderGuid IS NOT NULL)").Set("SELECT * FROM SaleOrderInfo");
        }
    }
}
