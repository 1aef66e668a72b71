/*
 * A PL order's copied column values with its products and PayPal payment.
 */
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class PLOrder : PLOrderInfo
    {
        public PLOrder()
        {
        }
        public PLOrder(PLOrderInfo info, IList<PLOrderProduct> products, PaymentPaypal payment)
        {
            Table.Copy(info, this);
            Product = products;
            Payment = payment;
        }

        public IList<PLOrderProduct> Product { get; set; }
        /// <summary>
        /// Neither constructor sets this, so it stays null until a caller assigns it.
        /// </summary>
        public PLOrderPromotion Promotion { get; set; }
        public PaymentPaypal Payment { get; set; }
    }
}
