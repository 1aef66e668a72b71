/*
 * Names an item type for a game code, with a Guid.
 */
using System;

namespace Model
{
    public class ItemTypeInfo
    {
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public string TypeName { get; set; }
    }
}
