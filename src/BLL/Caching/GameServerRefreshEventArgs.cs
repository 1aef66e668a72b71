/*
 * An immutable pair of an event type and an untyped payload, set once by the constructor and read
 * through get-only properties.
 */
namespace BLL.Caching
{
    public class GameServerRefreshEventArgs
    {
        private object data;
        private EventType eventType;

        public GameServerRefreshEventArgs(EventType eventType, object data)
        {
            this.eventType = eventType;
            this.data = data;
        }

        public EventType EventType
        {
            get { return eventType; }
        }

        public object Data
        {
            get { return data; }
        }
    }
}
