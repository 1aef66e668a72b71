/*
 * Adds enum AccountStockOrderInfo to ARule: 19 members valued 0 to 18 in declaration order.
 */
namespace Model
{
    public static partial class ARule
    {
        /// <summary>
        /// CreateTimeStart and CreateTimeEnd come last as 17 and 18; appending after them leaves
        /// existing values unchanged.
        /// </summary>
        public enum AccountStockOrderInfo
        {
            AccountInfoGuid,
            Address,
            AskingPrice,
            FullName,
            GameServerCode,
            GivingPrice,
            IP,
            OperateName,
            PayMethod,
            PaypalEmail,
            Phone,
            Remark,
            Status,
            StockTotalValue,
            WebSiteMark,
            OrderType,
            Code,
            CreateTimeStart,
            CreateTimeEnd,
        }
    }
}
