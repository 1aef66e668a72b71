/*
 * An item type within a series (GuidSeries): name, comments, four description strings, a decimal
 * price and time, and integer index, status and type. PLItemConfigEnitiy repeats these fields with
 * series and config data added.
 */
using System;

namespace Model
{
    public class PLItemType
    {
        public string Comments { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidSeries { get; set; }
        public string ItemTypeDescribe1 { get; set; }
        public string ItemTypeDescribe2 { get; set; }
        public string ItemTypeDescribe3 { get; set; }
        public string ItemTypeDescribe4 { get; set; }
        public int ItemTypeIndex { get; set; }
        public string ItemTypeName { get; set; }
        public decimal ItemTypePrice { get; set; }
        public int ItemTypeStatus { get; set; }
        public decimal ItemTypeTime { get; set; }
        public int ItemTypeType { get; set; }
    }
}
