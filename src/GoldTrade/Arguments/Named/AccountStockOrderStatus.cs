/*
 * Six account stock order states numbered 0 to 5 in declared order, notlock first and cheat last.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum AccountStockOrderStatus
        {
            notlock,
            invalid,
            completed,
            problem,
            instock,
            cheat,
        }
    }
}
