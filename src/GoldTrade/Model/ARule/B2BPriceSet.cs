/*
 * Adds enum B2BPriceSet to ARule: GuidPayUser is 0 and GameCode is 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum B2BPriceSet
        {
            GuidPayUser,
            GameCode,
        }
    }
}
