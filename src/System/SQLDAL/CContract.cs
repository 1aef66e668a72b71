using System;

namespace SQLDAL
{
    /// <summary>The maintenance contracts (t_contract).</summary>
    public class CContract
    {
        /// <summary>The contracts that end from start to end (both days counted).</summary>
        public int SumContractYCALLCNT(DateTime start, DateTime end)
        {
            return CDue.Count("t_contract", "endDate", start, end);
        }
    }
}
