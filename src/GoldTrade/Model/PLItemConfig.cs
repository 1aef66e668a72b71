/*
 * Links an item Guid into a config with an integer index and type.
 */
using System;

namespace Model
{
    public class PLItemConfig
    {
        public Guid Guid { get; set; }
        public Guid GuidItem { get; set; }
        public int ItemIndex { get; set; }
        public int ItemType { get; set; }
    }
}
