/*
 * Price and value totals of one site at a given time.
 */
using System;

namespace Entity
{
    public class GoldSaleOrderAnalyseEntity
    {
        public DateTime CreateTime { get; set; }
        public decimal PrvPrice { get; set; }
        public decimal PrvValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
