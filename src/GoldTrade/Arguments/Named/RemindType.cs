/*
 * A single member with the value 0, the enum's default.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum RemindType
        {
            客户付款,
        }
    }
}
