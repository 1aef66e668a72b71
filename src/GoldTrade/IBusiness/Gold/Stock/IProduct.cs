/*
 * Declares IProduct in IBusiness.Gold.Stock; it has no members, so implementing it demands
 * nothing.
 */
namespace IBusiness.Gold.Stock
{
    public interface IProduct
    {
    }
}
