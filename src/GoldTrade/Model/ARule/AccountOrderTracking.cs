/*
 * Adds enum AccountOrderTracking to ARule: SaleOrderCode 0, Email 1, OrderStatus 2, Websites 3.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum AccountOrderTracking
        {
            SaleOrderCode,
            Email,
            OrderStatus,
            Websites,
        }
    }
}
