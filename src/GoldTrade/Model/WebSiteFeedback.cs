/*
 * One feedback message left on a site: the writer's names and post, the content, IP and time, and
 * the web user's key and name.
 */
using System;

namespace Model
{
    public class WebSiteFeedback
    {
        public string CreateIP { get; set; }
        public DateTime CreateTime { get; set; }
        public string FeedbackContent { get; set; }
        public string FeedbackName { get; set; }
        public string FeedbackPost { get; set; }
        public string FeedbackUsername { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidUserWeb { get; set; }
        public string WebSiteMark { get; set; }
        public string WebUserName { get; set; }
    }
}
