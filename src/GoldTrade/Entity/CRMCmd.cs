/*
 * Commands a CRMData message can carry about a CRM order.
 */
namespace Entity
{
    public enum CRMCmd
    {
        /// <summary>
        /// Value 0, so also a new CRMData's default Cmd.
        /// </summary>
        OrderNew,
        OrderOperate,
        OrderDetailUpdate,
    }
}
