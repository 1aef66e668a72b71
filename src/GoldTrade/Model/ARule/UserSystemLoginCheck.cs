/*
 * Adds enum UserSystemLoginCheck to ARule: five members, UserInfoGuid 0 through LoginIP 4, in
 * declaration order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum UserSystemLoginCheck
        {
            UserInfoGuid,
            LatestUpdatePwdTime,
            LoginCount,
            LastLoginTime,
            LoginIP,
        }
    }
}
