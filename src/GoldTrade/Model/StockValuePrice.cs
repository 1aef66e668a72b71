/*
 * Holds stock value, set value, and hand and stock prices for a server and site, with int status
 * and type fields.
 */
using System;

namespace Model
{
    public class StockValuePrice
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public decimal HandPrice { get; set; }
        public decimal SetStockValue { get; set; }
        public decimal StockPrice { get; set; }
        public int StockStatus { get; set; }
        public int StockType { get; set; }
        public decimal StockValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
