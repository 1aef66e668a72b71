/*
 * Stock order states with explicit values from -3 to 4, listed out of numeric order; NewOrder is 0
 * and so the default.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum StockOrderStatus
        {
            WrongOrder = -3,
            ProblemOrder = -1,
            NewOrder = 0,
            RelationOrder = 1,
            InvalidOrder = -2,
            PaymentCheck = 4,
            OutOfOrder = 2,
            Payment = 3,
        }
    }
}
