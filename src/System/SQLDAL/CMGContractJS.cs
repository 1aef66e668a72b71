using System;

namespace SQLDAL
{
    /// <summary>The settlements of the contracts (t_mgContract).</summary>
    public class CMGContractJS
    {
        /// <summary>The settlements due from today plus startDays to today plus endDays.</summary>
        public int SumMGContractJS(int startDays, int endDays)
        {
            return CDue.Count("t_mgContract", "jsDate", DateTime.Today.AddDays(startDays), DateTime.Today.AddDays(endDays));
        }
    }
}
