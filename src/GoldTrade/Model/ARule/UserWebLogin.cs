/*
 * Adds enum UserWebLogin to ARule: eleven members, Password 0 through LastLoginTime 10, in
 * declaration order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum UserWebLogin
        {
            Password,
            Fullname,
            Status,
            UserLevel,
            UserType,
            Integral,
            WebSiteMark,
            Username,
            LastLoginIp,
            LoginCount,
            LastLoginTime,
        }
    }
}
