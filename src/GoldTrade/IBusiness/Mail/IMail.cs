/*
 * Declares IMail in IBusiness.Mail; it has no members, so implementing it demands nothing.
 */
namespace IBusiness.Mail
{
    public interface IMail
    {
    }
}
