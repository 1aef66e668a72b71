/*
 * Adds enum PaymentPaypal to ARule; names are case-sensitive, so GuidOrder 0 and GUIDORDER 1 are
 * separate members.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PaymentPaypal
        {
            GuidOrder,
            GUIDORDER,
            MIND,
            PRICE,
            PriceStatus,
            Handing,
        }
    }
}
