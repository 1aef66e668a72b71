namespace Arguments
{
    public static partial class Named
    {
        /// <summary>
        /// Status of a studio's client order. Assign is 0: a client order is stored as handed out
        /// without its status being set (BLL.PL.Order.SetAssign).
        /// </summary>
        public enum PLClientOrderStatus
        {
            Cancelled = -1,
            Assign = 0,
            Working = 1,
            Problem = 2,
            Completed = 3,
            Success = 4,
            invalid = 5,
        }
    }
}
