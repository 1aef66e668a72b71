/*
 * Adds enum PLPackageItem to ARule: five members, guidpackage 0 through itemtimelimit 4.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLPackageItem
        {
            guidpackage,
            itemcontent,
            itemname,
            itemprice,
            itemtimelimit,
        }
    }
}
