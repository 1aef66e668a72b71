/*
 * Adds or updates an Itm_OrderPaymentInfo by passing it to Table.Insert or Table.Update and
 * returning their bool.
 */
using System;
using IOSS3.Item.Model;
using DAL.Database.SqlServe;

namespace IOSS3.Item.SQLServerDAL
{
    public class OrderPaymentInfo
    {
        public bool Add(Itm_OrderPaymentInfo model)
        {
            return Table.Insert(model);
        }

        public bool Update(Itm_OrderPaymentInfo paymentInfo)
        {
            return Table.Update(paymentInfo);
        }
    }
}
