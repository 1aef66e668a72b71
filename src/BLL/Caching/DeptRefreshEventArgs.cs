/*
 * Holds an EventType and an untyped payload, both set once by the constructor and exposed through
 * get-only properties. Callers must cast Data to whatever type the sender used.
 */
namespace BLL.Caching
{
    public class DeptRefreshEventArgs
    {
        private object data;
        private EventType eventType;
        public DeptRefreshEventArgs(EventType eventType, object data)
        {
            this.eventType = eventType;
            this.data = data;
        }
        public EventType EventType
        {
            get
            {
                return eventType;
            }
        }
        public object Data
        {
            get
            {
                return data;
            }
        }
    }
}
