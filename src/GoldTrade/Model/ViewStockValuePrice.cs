/*
 * Holds the stock figures of one server on one site: hand and stock prices; saved, set, current
 * and safe storage values; the unsent sale-order value; and stock type and status. Counts are int
 * and amounts decimal.
 */
using System;

namespace Model
{
    public class ViewStockValuePrice
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public decimal HandPrice { get; set; }
        public int SaleOrderValueNoSended { get; set; }
        public decimal SaveValue { get; set; }
        public decimal SetStockValue { get; set; }
        public int StockOrderValueNow { get; set; }
        public decimal StockPrice { get; set; }
        public int StockStatus { get; set; }
        public int StockType { get; set; }
        public decimal StockValue { get; set; }
        public int StorageValueNow { get; set; }
        public decimal StorageValueSafe { get; set; }
        public string WebSiteMark { get; set; }
    }
}
