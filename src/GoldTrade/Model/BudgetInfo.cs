/*
 * Declares a budget record of decimal amounts, a game code and a span from StartTiem to EndTiem,
 * both of which start at DateTime.MinValue.
 */
using System;

namespace Model
{
    public class BudgetInfo
    {
        public decimal Accrual { get; set; }
        public decimal AdRate { get; set; }
        public DateTime EndTiem { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public decimal InCome { get; set; }
        public decimal Proffer { get; set; }
        public DateTime StartTiem { get; set; }
    }
}
