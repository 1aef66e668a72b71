namespace Arguments
{
    public static partial class Named
    {
        public enum PromotionType
        {
            促销规则,
            一口价,
            赠送,
            优惠券,
            活动,
        }
    }
}
