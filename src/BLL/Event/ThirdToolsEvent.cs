/*
 * Declares a void callback receiving an event kind, target string and untyped data.
 */
namespace BLL.Event
{
    public delegate void ThirdToolsCallBack(EventType type, string target, object data);
}
