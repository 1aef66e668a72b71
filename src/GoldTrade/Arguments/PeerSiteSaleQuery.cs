/*
 * Paging numbers: a page index, a page size and a record count.
 */
namespace Arguments
{
    public class PeerSiteSaleQuery
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int RecordCount { get; set; }
    }
}
