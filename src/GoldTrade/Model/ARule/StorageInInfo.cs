/*
 * Adds enum StorageInInfo to ARule: TimeEnd is 0 and TimeStart 1, end before start.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum StorageInInfo
        {
            TimeEnd,
            TimeStart,
        }
    }
}
