/*
 * Nested in partial Named; its single member has the explicit value 2.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum AccountConfigType
        {
            密码 = 2,
        }
    }
}
