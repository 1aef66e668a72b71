/*
 * Members take implicit values: VIP is 0, the default, and Normal is 1.
 */
namespace Arguments.CRM
{
    public enum PlayerLevel
    {
        VIP,
        Normal,
    }
}
