using System;

namespace SQLDAL
{
    /// <summary>The periodic maintenance checks of the machines (t_dqCheck).</summary>
    public class CDqCheck
    {
        /// <summary>The checks due from today plus startDays to today plus endDays.</summary>
        public int SumDqChecks(int startDays, int endDays)
        {
            return CDue.Count("t_dqCheck", "checkDate", DateTime.Today.AddDays(startDays), DateTime.Today.AddDays(endDays));
        }
    }
}
