/*
 * Settable values only; both lists start null rather than empty, and nothing fills them here.
 */
using System.Collections.Generic;

namespace Arguments
{
    public class AccountOrderTracingQuery
    {
        public string AccountOrderCode { get; set; }
        public string Email { get; set; }
        public List<int> OrderStatus { get; set; }
        public List<string> WebSiteMarkList { get; set; }
    }
}
