using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// The servers a site runs bonus, special-price and coupon promotions on.
    /// </summary>
    public class SitePromotion
    {
        public SitePromotion(List<string> bonusServers, List<string> specialServers, List<string> couponServers)
        {
            BonusServers = bonusServers;
            SpecialServers = specialServers;
            CouponServers = couponServers;
        }

        public List<string> BonusServers { get; set; }
        public List<string> SpecialServers { get; set; }
        public List<string> CouponServers { get; set; }
    }
}
