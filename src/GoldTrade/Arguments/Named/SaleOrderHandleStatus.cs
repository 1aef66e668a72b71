/*
 * Handling results: Success is 0, AtypismParams -1 and OutUpperLimit -2.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum SaleOrderHandleStatus
        {
            AtypismParams = -1,
            OutUpperLimit = -2,
            Success = 0,
        }
    }
}
