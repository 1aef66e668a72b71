/*
 * Figures for a game and site that take effect at EffectTime: ADRate, CBPrice, PLCost, REFUNDCost,
 * REFUNDPrice and Regulate, all decimal.
 */
using System;

namespace Model
{
    public class PLRecordData
    {
        public decimal ADRate { get; set; }
        public decimal CBPrice { get; set; }
        public DateTime EffectTime { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public decimal PLCost { get; set; }
        public decimal REFUNDCost { get; set; }
        public decimal REFUNDPrice { get; set; }
        public decimal Regulate { get; set; }
        public string WebSiteMark { get; set; }
    }
}
