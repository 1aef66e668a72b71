/*
 * A budget for one span from StartTime to EndTime: decimal income, accrual, proffer and ad rate,
 * with a Guid.
 */
using System;

namespace Model
{
    public class PLBudgetInfo
    {
        public decimal Accrual { get; set; }
        public decimal AdRate { get; set; }
        public DateTime EndTime { get; set; }
        public Guid Guid { get; set; }
        public decimal InCome { get; set; }
        public decimal Proffer { get; set; }
        public DateTime StartTime { get; set; }
    }
}
