/*
 * Two explicit values, Vip 1 and FirstOrder 2; no member is 0.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum SaleOrderType
        {
            Vip = 1,
            FirstOrder = 2,
        }
    }
}
