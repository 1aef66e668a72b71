/*
 * Adds enum StockOrderLog to ARule with a single member, GuidOrder, valued 0.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum StockOrderLog
        {
            GuidOrder,
        }
    }
}
