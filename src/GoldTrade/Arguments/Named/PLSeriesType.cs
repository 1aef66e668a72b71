/*
 * An enum with no named members; its default value is 0.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum PLSeriesType
        {
        }
    }
}
