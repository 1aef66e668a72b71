/*
 * Adds a nested ARule enum of ten members valued 0 to 9 by position, with TimeEnd at 6 placed
 * before TimeStart at 7.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum WebSiteFeedback
        {
            WebSiteMark,
            CreateTime,
            FeedbackContent,
            FeedbackReturn,
            FeedbackReturnContent,
            GuidUserWeb,
            TimeEnd,
            TimeStart,
            Username,
            FeedbackPost,
        }
    }
}
