/*
 * Holds one product's sale price for a game server code and site mark.
 */
using System;

namespace Model
{
    public class SalePrice
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidProduct { get; set; }
        public decimal SaleProductPrice { get; set; }
        public string WebSiteMark { get; set; }
    }
}
