/*
 * Immutable carrier for a refresh notification: the constructor stores an EventType and an untyped
 * data object, and read-only properties expose both.
 */
namespace BLL.Caching
{
    public class WebSiteRefreshEventArgs
    {
        private EventType eventType;
        private object data;

        public WebSiteRefreshEventArgs(EventType eventType, object data)
        {
            this.eventType = eventType;
            this.data = data;
        }

        public EventType EventType
        {
            get { return this.eventType; }
        }

        public object Data
        {
            get { return this.data; }
        }
    }
}
