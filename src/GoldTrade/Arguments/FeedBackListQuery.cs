/*
 * Settable values; GuidUserWeb reads Guid.Empty and both times DateTime.MinValue until set.
 */
using System;

namespace Arguments
{
    public class FeedBackListQuery
    {
        public Guid GuidUserWeb { get; set; }
        public DateTime TimeEnd { get; set; }
        public DateTime TimeStart { get; set; }
        public string Username { get; set; }
        public string WebSiteMark { get; set; }
    }
}
