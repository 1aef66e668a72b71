/*
 * Declares OrderType with one member, Sale, which is value 0 and the default.
 */
namespace MailModel
{
    public enum OrderType
    {
        Sale,
    }
}
