namespace Arguments
{
    public static partial class Named
    {
        public enum SaleOrderHandleStatus
        {
            AtypismParams,
            OutUpperLimit,
            Success,
        }
    }
}
