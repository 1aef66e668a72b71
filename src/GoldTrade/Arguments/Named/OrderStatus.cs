/*
 * Four order states numbered 0 to 3 in declared order, ToBePayment first.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum OrderStatus
        {
            ToBePayment,
            ToBeQA,
            WaitAssign,
            WaitProcess,
        }
    }
}
