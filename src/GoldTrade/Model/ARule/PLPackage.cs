/*
 * Adds enum PLPackage to ARule: six lowercase members, packagecomtent 0 through gamecode 5.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLPackage
        {
            packagecomtent,
            packagename,
            packagestatus,
            packageindex,
            websitemark,
            gamecode,
        }
    }
}
