/*
 * Report criteria: a start and end time and one site mark.
 */
using System;

namespace Arguments
{
    public class SaleWebOrderReportArgs
    {
        public DateTime TimeEnd { get; set; }
        public DateTime TimeStart { get; set; }
        public string WebSiteMark { get; set; }
    }
}
