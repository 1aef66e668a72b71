/*
 * Adds a nested ARule enum of five members, running from VoteItem at 0 to VoteTitle at 4.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteVoteInfo
        {
            VoteItem,
            WebSiteMark,
            Status,
            VoteType,
            VoteTitle,
        }
    }
}
