/*
 * Loads and saves Itm_OrderInfo rows through Table, and builds a two-table DataSet of the orders
 * and payments under one payment id, running SQL with paymentId passed for @p0.
 */
using System;
using System.Data;
using IOSS3.Item.Model;
using DAL.Database.SqlServe;

namespace IOSS3.Item.SQLServerDAL
{
    public class OrderInfo
    {
        public Itm_OrderInfo GetInfo(Itm_OrderInfo itm_OrderInfo, Guid GuidOrder)
        {
            return Table.Select<Itm_OrderInfo>(GuidOrder);
        }

        public DataSet GetOrderInfoByPaymentId(string paymentId)
        {
            // Table 0: the item orders paid under the payment id; table 1: those payments.
            DataSet set = new DataSet();
            // IN lists an order once even when several matching payments point to it; Copy
            // detaches the result, since a DataTable held by one DataSet cannot be added to
            // another.
            DataTable orders = DAL.Database.Connection.Query("SELECT * FROM Itm_OrderInfo WHERE Guid IN (SELECT OrderGuid FROM Itm_OrderPaymentInfo WHERE PaymentID = @p0) ORDER BY CreateTime", paymentId).Tables[0].Copy();
            // Each table gets its own name because a DataSet rejects two tables with the same
            // name.
            orders.TableName = "Orders";
            DataTable payments = DAL.Database.Connection.Query("SELECT * FROM Itm_OrderPaymentInfo WHERE PaymentID = @p0 ORDER BY PayTime", paymentId).Tables[0].Copy();
            payments.TableName = "Payments";
            set.Tables.Add(orders);
            set.Tables.Add(payments);
            return set;
        }

        public bool Update(Itm_OrderInfo epicorderinfo)
        {
            return Table.Update(epicorderinfo);
        }
    }
}
