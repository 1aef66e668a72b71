/*
 * Holds a product price keyed by ConfigGuid and GuidProduct, without server or site fields.
 */
using System;

namespace Model
{
    public class SalePriceConfig
    {
        public Guid ConfigGuid { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidProduct { get; set; }
        public decimal SaleProductPrice { get; set; }
    }
}
