/*
 * Adds a nested ARule enum of three members: GuidVote 0, voteContent 1 and VoteResult 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteVoteResult
        {
            GuidVote,
            voteContent,
            VoteResult,
        }
    }
}
