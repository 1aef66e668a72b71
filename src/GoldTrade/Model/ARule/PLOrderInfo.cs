/*
 * Adds enum PLOrderInfo to ARule: fifteen members, AccountPassword 0 through GradeTime 14, in
 * declaration order.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLOrderInfo
        {
            AccountPassword,
            Status,
            GameServerCode,
            WebSiteMark,
            SysUserCode,
            SysUserName,
            AccountUserCode,
            CharacterName,
            CharacterProfession,
            CharacterLevel,
            /// <summary>
            /// OrderFlag, 10, and Flag, 11, are separate members despite the shared word.
            /// </summary>
            OrderFlag,
            Flag,
            HandleName,
            HandleCode,
            GradeTime,
        }
    }
}
