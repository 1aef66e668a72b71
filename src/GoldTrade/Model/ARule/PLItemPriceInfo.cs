/*
 * Adds enum PLItemPriceInfo to ARule with one member, guiditemname, valued 0.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLItemPriceInfo
        {
            guiditemname,
        }
    }
}
