/*
 * Same shape as DeptRefreshEventArgs: an EventType and an object payload fixed at construction and
 * read through get-only properties. Nothing checks the payload's type or nullity.
 */
namespace BLL.Caching
{
    public class GoldStockOrderNewRefreshEventArgs
    {
        private object data;
        private EventType eventType;
        public GoldStockOrderNewRefreshEventArgs(EventType eventType, object data)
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
