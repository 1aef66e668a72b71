using static Arguments.Named;

namespace BLL.Gold.Sale
{
    /// <summary>
    /// The shorter SentMail forms that Order.cs and Order.StatusListsAndPayments.cs call: no task name and no delay.
    /// </summary>
    public partial class Order
    {
        private static MailModel.MissionInfo SentMail(Model.SaleOrderInfo order, int oldStatus, int newStatus)
        {
            return SentMail(order, oldStatus, newStatus, null, 0);
        }

        private static MailModel.MissionInfo SentMail(Model.SaleOrderInfo order, int oldStatus, int newStatus, string taskName)
        {
            return SentMail(order, oldStatus, newStatus, taskName, 0);
        }

        private static MailModel.MissionInfo SentMail(Model.SaleOrderInfo order, int oldStatus, SaleOrderStatus newStatus, string taskName)
        {
            return SentMail(order, oldStatus, newStatus, taskName, 0);
        }
    }
}
