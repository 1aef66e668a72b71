/*
 * Declares a void callback receiving an event kind, target string and untyped data.
 */
namespace BLL.Event
{
    using PickGold.Message;

    public delegate void AccountSaleOrderCallback(EventType etype, string target, object edata);
}
