/*
 * Adds enum UserSystemInfo to ARule: five members, Password 0 through GuidDept 4, in declaration
 * order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum UserSystemInfo
        {
            Password,
            Status,
            UserCode,
            Username,
            GuidDept,
        }
    }
}
