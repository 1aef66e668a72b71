/*
 * Item order states counted from 1: AlreadyMoney 1, Sending 2, Completed 3, Blankout 4.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum ItemOrderState
        {
            AlreadyMoney = 1,
            Sending,
            Completed,
            Blankout,
        }
    }
}
