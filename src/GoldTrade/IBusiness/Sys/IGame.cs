/*
 * Declares IGame in IBusiness.Sys; it has no members, so implementing it demands nothing.
 */
namespace IBusiness.Sys
{
    public interface IGame
    {
    }
}
