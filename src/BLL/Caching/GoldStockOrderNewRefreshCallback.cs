/*
 * Declares a void callback signature taking one GoldStockOrderNewRefreshEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void GoldStockOrderNewRefreshCallback(GoldStockOrderNewRefreshEventArgs e);
}
