/*
 * Declares a void callback signature taking a GoldSaleOrderSendingRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void GoldSaleOrderSendingRefreshCallback(GoldSaleOrderSendingRefreshEventArgs e);
}
