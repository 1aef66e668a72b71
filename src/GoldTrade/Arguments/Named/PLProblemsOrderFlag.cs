/*
 * Values follow declaration order, not the names: Flag6 is 3, Flag7 4, Flag4 5 and Flag5 6.
 */
namespace Arguments
{
    public static partial class Named
    {
        public enum PLProblemsOrderFlag
        {
            Flag1,
            Flag2,
            Flag3,
            Flag6,
            Flag7,
            Flag4,
            Flag5,
        }
    }
}
