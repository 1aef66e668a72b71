/*
 * Declares an adjustment record of a date, a decimal value, a remark and a site mark, with a
 * nested enum AdjustedDataInfos of BeginTime 0, EndTime 1 and WebSiteMark 2.
 */
using System;

namespace Model
{
    public class AdjustedDataInfo
    {
        public enum AdjustedDataInfos
        {
            BeginTime,
            EndTime,
            WebSiteMark,
        }
        public Guid Guid { get; set; }
        public DateTime AdjustedDate { get; set; }
        public decimal AdjustedValue { get; set; }
        public string Remark { get; set; }
        public string WebSiteMark { get; set; }
    }
}
