/*
 * Coupon query criteria as plain settable properties. Nothing checks them, so strings may be null
 * and unset times hold DateTime.MinValue.
 */
using System;

namespace Arguments
{
    public class PLCouponQuery
    {
        public string CouponCode { get; set; }
        public int Coupontype { get; set; }
        public DateTime EndTime { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public DateTime StartTime { get; set; }
        public string Websitemark { get; set; }
    }
}
