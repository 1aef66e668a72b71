/*
 * Adds enum PLOrderTracking to ARule: PLCusEmail 0, PLOrderCode 1, OrderStatus 2, PLWebSite 3.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLOrderTracking
        {
            PLCusEmail,
            PLOrderCode,
            OrderStatus,
            PLWebSite,
        }
    }
}
