/*
 * Adds enum OldSaleOrderInfo to ARule: PageSize is 0 and PageCount 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum OldSaleOrderInfo
        {
            PageSize,
            PageCount,
        }
    }
}
