/*
 * A named property with an integer level, tied to an item type Guid.
 */
using System;

namespace Model
{
    public class PLItemProperty
    {
        public Guid Guid { get; set; }
        public Guid GuidItemType { get; set; }
        public int PropertyLevel { get; set; }
        public string PropertyName { get; set; }
    }
}
