/*
 * Adds to the partial static class ARule a nested enum whose one member, Status, is valued 0.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ViewPLClientOrderInfo
        {
            Status,
        }
    }
}
