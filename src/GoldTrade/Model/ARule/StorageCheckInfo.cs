/*
 * Adds enum StorageCheckInfo to ARule: seven members, CheckTime 0 through CreateTime2 6, with
 * CreateTime1 at 5.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum StorageCheckInfo
        {
            CheckTime,
            CheckUser,
            CreateUser,
            GameServerCode,
            CheckStatus,
            CreateTime1,
            CreateTime2,
        }
    }
}
