using System;

namespace SQLDAL
{
    /// <summary>The machines of the customers (t_machine).</summary>
    public class CMachine
    {
        /// <summary>The machines whose warranty ends from today plus startDays to today plus endDays.</summary>
        public int SumBXEnd(int startDays, int endDays)
        {
            return CDue.Count("t_machine", "bxEndDate", DateTime.Today.AddDays(startDays), DateTime.Today.AddDays(endDays));
        }
    }
}
