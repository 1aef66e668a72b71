/*
 * Holds one coupon's data as plain settable properties with no logic: its code and percent, the
 * start and end of its validity, enable and status codes, a used flag, and its game and site.
 */
using System;

namespace Entity
{
    public class AccountCouponInfo
    {
        public string CouponCode { get; set; }
        public int CouponEnable { get; set; }
        public decimal CouponPercent { get; set; }
        public int CouponStatus { get; set; }
        public DateTime CouponTimeEnd { get; set; }
        public DateTime CouponTimeStart { get; set; }
        public DateTime CreateTime { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public int RateType { get; set; }
        public bool Used { get; set; }
        public string WebSiteMark { get; set; }
    }
}
