/*
 * Adds enum SaleOrderProduct to ARule: SaleOrderGuid is 0 and GUIDORDER 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SaleOrderProduct
        {
            SaleOrderGuid,
            GUIDORDER,
        }
    }
}
