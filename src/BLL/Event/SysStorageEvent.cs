/*
 * Declares a void callback signature taking an event kind and untyped data.
 */
namespace BLL.Event
{
    public delegate void SysStorageEventCallBack(EventType type, object data);
}
