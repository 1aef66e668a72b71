/*
 * Adds enum GameServerExtendConfig to ARule: GameServerCode is 0 and GameCode 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum GameServerExtendConfig
        {
            GameServerCode,
            GameCode,
        }
    }
}
