/*
 * Four payment actions with implicit values 0 to 3: Pay1, Pay2, Cancel1, Cancel2.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum PLOrderPaymentHandle
        {
            Pay1,
            Pay2,
            Cancel1,
            Cancel2,
        }
    }
}
