/*
 * A page of peer-site prices together with a total record count.
 */
using System.Collections.Generic;

namespace Model
{
    public class PeerSaleQueryResult
    {
        /// <summary>
        /// Stores the list reference as passed; RecordCount is set separately, so it can be larger
        /// than List.Count.
        /// </summary>
        public PeerSaleQueryResult(List<PeerSiteSaleInfo> list, int RecordCount)
        {
            List = list;
            this.RecordCount = RecordCount;
        }

        public List<PeerSiteSaleInfo> List { get; set; }
        public int RecordCount { get; set; }
    }
}
