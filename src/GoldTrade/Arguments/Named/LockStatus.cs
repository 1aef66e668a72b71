/*
 * No_Lock and Normal share the value 0, so they compare equal; Locked is 1.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum LockStatus
        {
            No_Lock = 0,
            Normal = 0,
            Locked = 1,
        }
    }
}
