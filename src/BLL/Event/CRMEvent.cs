/*
 * Declares a void callback signature that receives a single CRMData value.
 */
namespace BLL.Event
{
    using Entity;

    public delegate void CRMEventCallBack(CRMData data);
}
