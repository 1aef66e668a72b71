/*
 * Declares a void callback signature taking an event kind and untyped data.
 */
namespace BLL.Event
{
    using BLL.Message;
    using PickGold.Message;

    public delegate void SysStockOrderValueEventCallBack(EventType etype, object edata);
}
