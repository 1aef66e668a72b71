/*
 * Declares a void callback signature taking a GoldSaleOrderProblemRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void GoldSaleOrderProblemRefreshCallback(GoldSaleOrderProblemRefreshEventArgs e);
}
