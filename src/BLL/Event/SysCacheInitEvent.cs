/*
 * Declares a parameterless void callback signature; handlers receive no data at all.
 */
namespace BLL.Event
{
    public delegate void SysCacheInitEventCallBack();
}
