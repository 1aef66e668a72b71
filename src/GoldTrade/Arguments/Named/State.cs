/*
 * Two values: Valid is 0, the default, and the second member is 1.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum State
        {
            Valid,
            禁用,
        }
    }
}
