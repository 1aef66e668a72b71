/*
 * Holds a special price and value for a server and site, with an int status.
 */
using System;

namespace Model
{
    public class SalePriceSpecial
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public decimal SpecialPrice { get; set; }
        public int SpecialStatus { get; set; }
        public decimal SpecialValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
