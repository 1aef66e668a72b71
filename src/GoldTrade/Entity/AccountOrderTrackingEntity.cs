/*
 * Pairs a list of account sale orders with a list of account stock orders.
 */
using System.Collections.Generic;
using Model;

namespace Entity
{
    public class AccountOrderTrackingEntity
    {
        public IList<AccountSaleOrderInfo> SaleAccountOrderList { get; set; }
        public IList<AccountStockOrderInfo> StockOrderList { get; set; }
    }
}
