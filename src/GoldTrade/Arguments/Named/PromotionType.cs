/*
 * Promotion kinds as distinct bits 1, 2, 4, 8 and 16, so they can be combined; no member is 0.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum PromotionType
        {
            促销规则 = 1,
            一口价 = 2,
            赠送 = 4,
            优惠券 = 8,
            活动 = 16,
        }
    }
}
