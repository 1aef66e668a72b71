/*
 * Adds enum PLOrderClient to ARule: eighteen members valued 0 to 17.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLOrderClient
        {
            /// <summary>
            /// AccountPassword is 1 here but 0 in PLOrderInfo, so like-named members across these
            /// enums need not share values.
            /// </summary>
            AccountUserCode,
            AccountPassword,
            Status,
            ClientBeginTime,
            ClientComments,
            ClientReport,
            ClientLimitTime,
            ClientPrice,
            ClientTime,
            ClientUserName,
            GuidClient,
            ItemContent,
            OtherPrice,
            PaymentPrice,
            ClientEndTime,
            Grade,
            OrderCode,
            GuidOrder,
        }
    }
}
