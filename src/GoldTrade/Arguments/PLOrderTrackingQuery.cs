/*
 * Order tracking criteria: an email, an order code, and lists of statuses and site marks.
 */
using System.Collections.Generic;

namespace Arguments
{
    public class PLOrderTrackingQuery
    {
        public string Email { get; set; }
        public List<int> OrderStatus { get; set; }
        public string PLOrderCode { get; set; }
        public List<string> WebSiteMarkList { get; set; }
    }
}
