/*
 * Carries a Count and an ItemOrderInfo list; the constructor stores both unchecked, so Count need
 * not match List.Count.
 */
using System.Collections.Generic;
using Model;

namespace Entity
{
    public class SearchResult
    {
        public SearchResult(int count, IList<ItemOrderInfo> list)
        {
            Count = count;
            List = list;
        }

        public int Count { get; set; }
        public IList<ItemOrderInfo> List { get; set; }
    }
}
