/*
 * Holds just a start and end time, both unchecked.
 */
using System;

namespace Arguments
{
    public class GoldSaleProfitQuery
    {
        public DateTime EndTime { get; set; }
        public DateTime StartTime { get; set; }
    }
}
