/*
 * Adds enum GameAccountPartInfo to ARule: twelve members valued 0 to 11, CharacterName first,
 * GameServerCode last.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum GameAccountPartInfo
        {
            CharacterName,
            Comments,
            DisableReason,
            DisableTime,
            DisableUsername,
            PartStatus,
            StoragePriceAvg,
            IsB2B,
            /// <summary>
            /// Index is an ordinary member here, value 8, right after IsB2B at 7.
            /// </summary>
            Index,
            AccountEmail,
            GuidGameAccount,
            GameServerCode,
        }
    }
}
