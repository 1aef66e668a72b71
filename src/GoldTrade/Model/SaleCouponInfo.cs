/*
 * A sale coupon for a game server and site: code and check code, decimal percent and value,
 * discount type, access mode, integer enable and status fields, a validity window and a creation
 * time. Unlike IsUsed in PLCouponInfo, Used here is a Boolean.
 */
using System;

namespace Model
{
    public class SaleCouponInfo
    {
        public int AccessMode { get; set; }
        public string CouponCheckCode { get; set; }
        public string CouponCode { get; set; }
        public int CouponEnable { get; set; }
        public decimal CouponPercent { get; set; }
        public int CouponStatus { get; set; }
        public DateTime CouponTimeEnd { get; set; }
        public DateTime CouponTimeStart { get; set; }
        public decimal CouponValue { get; set; }
        public DateTime CreateTime { get; set; }
        public int DiscountType { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public bool Used { get; set; }
        public string WebSiteMark { get; set; }
    }
}
