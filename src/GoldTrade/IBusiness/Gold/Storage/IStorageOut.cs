/*
 * Declares IStorageOut in IBusiness.Gold.Storage; it has no members, so implementing it demands
 * nothing.
 */
namespace IBusiness.Gold.Storage
{
    public interface IStorageOut
    {
    }
}
