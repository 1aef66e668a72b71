/*
 * Adds enum SaleOrderLog to ARule; GuidOrder 1 and GUIDORDER 3 differ only in case yet are
 * separate members.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SaleOrderLog
        {
            SaleOrderGuid,
            GuidOrder,
            OrderTime,
            GUIDORDER,
            ORDERTIME,
            STATE,
        }
    }
}
