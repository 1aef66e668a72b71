/*
 * A site's vote: title, VoteItem, type and status, keyed by Guid.
 */
using System;

namespace Model
{
    public class WebSiteVoteInfo
    {
        public Guid Guid { get; set; }
        public int Status { get; set; }
        public int VoteItem { get; set; }
        public string VoteTitle { get; set; }
        public int VoteType { get; set; }
        public string WebSiteMark { get; set; }
    }
}
