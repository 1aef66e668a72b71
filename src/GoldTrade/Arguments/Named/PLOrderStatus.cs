namespace Arguments
{
    public static partial class Named
    {
        public enum PLOrderStatus
        {
            Created,
            PayNeedCheck,
            PayChecked,
            Cancelled,
            ProblemCreated,
            Completed,
            Assigned,
            Finished,
        }
    }
}
