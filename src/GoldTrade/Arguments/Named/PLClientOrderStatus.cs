namespace Arguments
{
    public static partial class Named
    {
        public enum PLClientOrderStatus
        {
            Cancelled,
            Assign,
            Working,
            Problem,
            Completed,
            Success,
            invalid,
        }
    }
}
