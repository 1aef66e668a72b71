/*
 * A sale order's copied column values together with its PayPal payment, products, logs and
 * promotion. The full constructor copies columns with Table.Copy and stores the other four
 * references as given; the parameterless one leaves all four null.
 */
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class GoldSaleOrder : SaleOrderInfo
    {
        public GoldSaleOrder()
        {
        }
        public GoldSaleOrder(SaleOrderInfo sInfo, PaymentPaypal paypal, IList<SaleOrderProduct> productlist, IList<SaleOrderLog> logList, SaleOrderPromotion promotion)
        {
            Table.Copy(sInfo, this);
            PaymentInfo = paypal;
            Product = productlist;
            LogList = logList;
            Promotion = promotion;
        }

        public IList<SaleOrderLog> LogList { get; set; }
        public PaymentPaypal PaymentInfo { get; set; }
        public IList<SaleOrderProduct> Product { get; set; }
        public SaleOrderPromotion Promotion { get; set; }
    }
}
