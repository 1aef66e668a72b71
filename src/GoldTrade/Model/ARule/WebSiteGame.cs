/*
 * Adds a nested ARule enum of three members: GameSummary 0, WebSiteMark 1 and GameCode 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteGame
        {
            GameSummary,
            WebSiteMark,
            GameCode,
        }
    }
}
