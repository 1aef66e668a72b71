/*
 * Adds enum StorageOutInfo to ARule with one member, StorageAvg, valued 0.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum StorageOutInfo
        {
            StorageAvg,
        }
    }
}
