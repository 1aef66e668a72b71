/*
 * Adds enum PLItemType to ARule: twelve lowercase members valued 0 to 11, comments first,
 * guidseries last.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum PLItemType
        {
            comments,
            /// <summary>
            /// itemtypedescribe1 to itemtypedescribe4 hold values 1 to 4.
            /// </summary>
            itemtypedescribe1,
            itemtypedescribe2,
            itemtypedescribe3,
            itemtypedescribe4,
            itemtypename,
            itemtypeprice,
            itemtypestatus,
            itemtypeindex,
            itemtypetime,
            itemtypetype,
            guidseries,
        }
    }
}
