/*
 * Two discount kinds: Price is 0, the default, and Number is 1.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum LPDiscountType
        {
            Price,
            Number,
        }
    }
}
