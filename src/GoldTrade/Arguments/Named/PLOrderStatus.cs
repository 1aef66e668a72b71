namespace Arguments
{
    public static partial class Named
    {
        /// <summary>
        /// Power-leveling order status. Cancelled is -1 and PayChecked 2: the studio sending list
        /// asks for those two (BLL.PL.Order.GetClientOrderSendingList).
        /// </summary>
        public enum PLOrderStatus
        {
            Cancelled = -1,
            Created = 0,
            PayNeedCheck = 1,
            PayChecked = 2,
            ProblemCreated = 3,
            Assigned = 4,
            Completed = 5,
            Finished = 6,
        }
    }
}
