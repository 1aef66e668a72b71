/*
 * Declares a void callback signature taking one GoldPriceConfigByUrlEventArgs argument.
 */
namespace BLL.Caching
{
    public delegate void GoldPriceConfigByUrlCallback(GoldPriceConfigByUrlEventArgs e);
}
