/*
 * Adds enum AccountSaleOrderInfo to ARule: 26 members, English and Chinese names mixed, valued 0
 * to 25.
 */
namespace Model
{
    public static partial class ARule
    {
        /// <summary>
        /// WebSiteMark sits at 22, so inserting any member above it shifts its value and every
        /// later one.
        /// </summary>
        public enum AccountSaleOrderInfo
        {
            GameServerList,
            AccountInfoGuid,
            支付金额,
            收货地址,
            真实姓名,
            游戏服务器,
            操作用户名,
            销售类型,
            Paypal邮箱,
            电话,
            站点集合,
            订单状态,
            备注,
            付款方式,
            订单编号,
            优惠码,
            开始创建时间,
            结束创建时间,
            游戏英文简码,
            账号编号,
            站点列表,
            付款编号,
            WebSiteMark,
            GameCode,
            Status,
            OperateName,
        }
    }
}
