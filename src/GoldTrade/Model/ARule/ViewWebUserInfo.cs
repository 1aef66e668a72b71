/*
 * Adds a nested ARule enum of seventeen members numbered 0 to 16 in order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ViewWebUserInfo
        {
            WebSiteMark,
            Username,
            Email,
            UserLoginGuid,
            WebSite,
            Fullname,
            CommanyName,
            GameServerStorageGameCode,
            UserLevel,
            Province,
            Status,
            UserType,
            CreateTimeStart,
            CreateTimeEnd,
            Country,
            QQ,
            /// <summary>
            /// UserTypes is a separate member from UserType, valued 16 against 11.
            /// </summary>
            UserTypes,
        }
    }
}
