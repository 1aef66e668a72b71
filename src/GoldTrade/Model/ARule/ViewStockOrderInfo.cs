/*
 * Adds a nested ARule enum of seventeen members, valued from 0 for PageIndex up to 16 for
 * WebUserPayType.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ViewStockOrderInfo
        {
            /// <summary>
            /// Values are implicit, so inserting a member shifts every later one up by one.
            /// </summary>
            PageIndex,
            TimeStart,
            TimeEnd,
            KeyStatus,
            Code,
            AccountName,
            AccountCode,
            GuidUser,
            WebUserName,
            StartTime,
            EndTime,
            PayStartTime,
            PayEndTime,
            GameServerCode,
            Status,
            WebSiteMark,
            WebUserPayType,
        }
    }
}
