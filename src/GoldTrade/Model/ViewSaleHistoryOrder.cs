/*
 * Plain data holder for a sale order as history shows it: order code, buyer contacts and IP,
 * server code, rate, unit price and sale totals. It has no behaviour.
 */
using System;

namespace Model
{
    public class ViewSaleHistoryOrder
    {
        public string BrowserLanguage { get; set; }
        public string Code { get; set; }
        public string CreateIP { get; set; }
        public string Email { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public decimal OrderRate { get; set; }
        public string PhoneOne { get; set; }
        public decimal Price { get; set; }
        public decimal SaleTotalPrice { get; set; }
        public int SaleTotalValue { get; set; }
    }
}
