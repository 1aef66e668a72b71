/*
 * Declares a void callback signature taking one GoldSaleOrderNewRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void GoldSaleOrderNewRefreshCallback(GoldSaleOrderNewRefreshEventArgs e);
}
