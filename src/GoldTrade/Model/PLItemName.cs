/*
 * An item name under a type Guid, with a sort order and a remark.
 */
using System;

namespace Model
{
    public class PLItemName
    {
        public Guid Guid { get; set; }
        public Guid GuidType { get; set; }
        public string ItemName { get; set; }
        public int ItemSort { get; set; }
        public string Remark { get; set; }
    }
}
