/*
 * Adds enum PlayerLog to ARule: LogType 0, GuidPlayer 1, LogContent 2, Status 3.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PlayerLog
        {
            LogType,
            GuidPlayer,
            LogContent,
            Status,
        }
    }
}
