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
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool Update(Itm_OrderInfo epicorderinfo)
        {
            return Table.Update(epicorderinfo);
        }
    }
}
