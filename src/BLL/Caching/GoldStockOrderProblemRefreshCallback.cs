/*
 * Declares a void callback signature taking a GoldStockOrderProblemRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void GoldStockOrderProblemRefreshCallback(GoldStockOrderProblemRefreshEventArgs e);
}
