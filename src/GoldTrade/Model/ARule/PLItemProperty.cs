/*
 * Adds enum PLItemProperty to ARule: propertylevel 0, propertyname 1, guiditemtype 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLItemProperty
        {
            propertylevel,
            propertyname,
            guiditemtype,
        }
    }
}
