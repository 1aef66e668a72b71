/*
 * One page of sale orders from a search, with the page count.
 */
using System.Collections.Generic;
using Model;

namespace Entity
{
    public class GoldSaleOrderSearchEntity
    {
        public int PageSumCount { get; set; }
        public IList<SaleOrderInfo> SaleOrderList { get; set; }
    }
}
