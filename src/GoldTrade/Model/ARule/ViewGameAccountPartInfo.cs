/*
 * Adds enum ViewGameAccountPartInfo to ARule: GameServerCode 0, PartStatus 1, IsB2B 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ViewGameAccountPartInfo
        {
            GameServerCode,
            PartStatus,
            IsB2B,
        }
    }
}
