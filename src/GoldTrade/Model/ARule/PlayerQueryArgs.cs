/*
 * Adds enum PlayerQueryArgs to ARule: 22 members valued 0 to 21, PaypalEmail first and OrderGuid
 * last.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PlayerQueryArgs
        {
            PaypalEmail,
            Email,
            PlayerType,
            PlayerLevel,
            ManageGuid,
            StartTime,
            EndTime,
            V_StartTime,
            V_EndTime,
            AssignStart,
            AssignEnd,
            WebSiteMark,
            Status,
            ServerDivison,
            /// <summary>
            /// OrderEndTime, 14, comes before OrderStartTime, 15, unlike the StartTime 5 and
            /// EndTime 6 pair above.
            /// </summary>
            OrderEndTime,
            OrderStartTime,
            Coupon,
            FullName,
            CharacterName,
            GameServerCode,
            OrderFromTime,
            OrderGuid,
        }
    }
}
