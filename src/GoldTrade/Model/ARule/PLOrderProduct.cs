/*
 * Adds enum PLOrderProduct to ARule: GuidOrder is 0 and Assigned 1.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLOrderProduct
        {
            GuidOrder,
            Assigned,
        }
    }
}
