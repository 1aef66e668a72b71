/*
 * Adds enum PLItemName to ARule: guid 0, guidtype 1, itemname 2, remark 3.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLItemName
        {
            guid,
            guidtype,
            itemname,
            remark,
        }
    }
}
