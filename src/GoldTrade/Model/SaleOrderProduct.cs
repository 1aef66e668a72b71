/*
 * Holds one product line of an order, linked by GuidOrder, with name, decimal quantity, price and
 * bonus link.
 */
using System;

namespace Model
{
    public class SaleOrderProduct
    {
        public Guid BonusGuid { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidOrder { get; set; }
        public string ProductName { get; set; }
        public decimal ProductNumber { get; set; }
        public decimal ProductPrice { get; set; }
    }
}
