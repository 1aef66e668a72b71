/*
 * A site's flow value at one point in time, with the operator who recorded it.
 */
using System;

namespace Model
{
    public class WebSiteFlowStats
    {
        public decimal FlowValue { get; set; }
        public Guid Guid { get; set; }
        public string OperatorName { get; set; }
        public DateTime TimePoint { get; set; }
        public string WebSiteMark { get; set; }
    }
}
