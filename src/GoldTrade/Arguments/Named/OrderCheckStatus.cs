/*
 * One value, No_Check, which is 0 and the enum's default.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum OrderCheckStatus
        {
            No_Check,
        }
    }
}
