/*
 * Declares a stock-order record shaped like AccountSaleOrderInfo but with AskingPrice, GivingPrice
 * and StockTotalValue in place of the coupon and sale totals. It does not inherit from that class,
 * so code has to handle the two types separately.
 */
using System;

namespace Model
{
    public class AccountStockOrderInfo
    {
        public Guid AccountInfoGuid { get; set; }
        public string Address { get; set; }
        public decimal AskingPrice { get; set; }
        public string Code { get; set; }
        public DateTime CreateTime { get; set; }
        public string FromUrl { get; set; }
        public string FullName { get; set; }
        public string GameServerCode { get; set; }
        public decimal GivingPrice { get; set; }
        public Guid Guid { get; set; }
        public string IP { get; set; }
        public string OperateName { get; set; }
        public int OrderType { get; set; }
        public string PayMethod { get; set; }
        public string PaypalEmail { get; set; }
        public string Phone { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// Status is a plain int with no enum bound to it, so any integer is accepted.
        /// </summary>
        public int Status { get; set; }
        public decimal StockTotalValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
