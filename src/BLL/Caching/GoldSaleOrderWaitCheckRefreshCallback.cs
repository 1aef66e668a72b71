/*
 * Declares a void callback signature taking a GoldSaleOrderWaitCheckRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void GoldSaleOrderWaitCheckRefreshCallback(GoldSaleOrderWaitCheckRefreshEventArgs e);
}
