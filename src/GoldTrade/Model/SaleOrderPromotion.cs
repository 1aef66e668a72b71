/*
 * Holds bonus, coupon and special-price amounts for one promotion record, each as a decimal, with
 * the coupon's code and int status.
 */
using System;

namespace Model
{
    public class SaleOrderPromotion
    {
        public decimal BonusEnjoy { get; set; }
        public decimal BonusValues { get; set; }
        public string CouponCode { get; set; }
        public decimal CouponEnjoy { get; set; }
        public int CouponStatus { get; set; }
        public decimal CouponValue { get; set; }
        public Guid Guid { get; set; }
        public decimal SpecialEnjoy { get; set; }
        public decimal SpecialPrice { get; set; }
        public decimal SpecialValue { get; set; }
    }
}
