/*
 * Declares IPlayer in IBusiness.CRM; it has no members, so implementing it demands nothing.
 */
namespace IBusiness.CRM
{
    public interface IPlayer
    {
    }
}
