/*
 * Pairs a coupon Guid with an integer coupon type.
 */
using System;

namespace Model
{
    public class PLOrderPromotion
    {
        public Guid CouponGuid { get; set; }
        public int CouponType { get; set; }
    }
}
