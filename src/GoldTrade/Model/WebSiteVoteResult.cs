/*
 * One vote answer, tied to its vote by GuidVote, with its result number and text.
 */
using System;

namespace Model
{
    public class WebSiteVoteResult
    {
        public Guid Guid { get; set; }
        public Guid GuidVote { get; set; }
        public int VoteResult { get; set; }
        public string voteContent { get; set; }
    }
}
