/*
 * One report row per site: a title, the date as text, the PL order count, the order price and the
 * paid price.
 */
using System;

namespace Entity
{
    public class SaleOrderReportEntity
    {
        public string DateTime { get; set; }
        public int PlOrderCount { get; set; }
        public decimal PlOrderPrice { get; set; }
        public decimal PlPayPrice { get; set; }
        public string Title { get; set; }
        public string WebSiteMark { get; set; }
    }
}
