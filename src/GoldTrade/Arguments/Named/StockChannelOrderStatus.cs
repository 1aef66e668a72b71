/*
 * Five channel order states numbered 0 to 4 in declared order; OrderProblem is first and the
 * default.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum StockChannelOrderStatus
        {
            OrderProblem,
            OrderSending,
            OrderComplete,
            OrderValid,
            OrderInvalid,
        }
    }
}
