/*
 * Declares IOrder in IBusiness.Gold.Sale; it has no members, so implementing it demands nothing.
 */
namespace IBusiness.Gold.Sale
{
    public interface IOrder
    {
    }
}
