namespace Arguments
{
    public static partial class Named
    {
        public enum ItemOrderState
        {
            AlreadyMoney,
            Sending,
            Completed,
            Blankout,
        }
    }
}
