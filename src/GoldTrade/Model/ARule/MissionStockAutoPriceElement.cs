/*
 * Adds enum MissionStockAutoPriceElement to ARule: Summary 0, Name 1, Code 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum MissionStockAutoPriceElement
        {
            Summary,
            Name,
            Code,
        }
    }
}
