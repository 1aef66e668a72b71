/*
 * Query settings: a time range, an integer time type and a summary flag.
 */
using System;

namespace Model
{
    public class GoldSaleOrderAnalyes
    {
        public bool IsSummary { get; set; }
        public DateTime TimeBegin { get; set; }
        public DateTime TimeEnd { get; set; }
        public int TimeType { get; set; }
    }
}
