/*
 * A generic paged result: the page's data of type T, its page count, index and size, and a Guid
 * named SqlGuid.
 */
using System;

namespace Arguments.Returns
{
    public class PagedQueryArgs<T>
    {
        public T Data { get; set; }
        public int PageCount { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public Guid SqlGuid { get; set; }
    }
}
