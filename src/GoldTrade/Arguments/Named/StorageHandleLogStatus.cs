/*
 * Two outcomes: Refuse is 0, the default, and Agree is 1.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum StorageHandleLogStatus
        {
            Refuse,
            Agree,
        }
    }
}
