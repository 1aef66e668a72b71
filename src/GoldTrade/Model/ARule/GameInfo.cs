/*
 * Adds enum GameInfo to ARule: seven members, GameCoinMark 0 through GameStatus 6.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum GameInfo
        {
            GameCoinMark,
            GameCoinUnit,
            GameIndex,
            GameNameMain,
            GameNameMicro,
            GameNameOther,
            GameStatus,
        }
    }
}
