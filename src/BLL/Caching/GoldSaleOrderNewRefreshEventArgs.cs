/*
 * An immutable pair of an EventType and an untyped payload, both set once in the constructor and
 * read through getter-only properties.
 */
namespace BLL.Caching
{
    public class GoldSaleOrderNewRefreshEventArgs
    {
        private object data;
        private EventType eventType;
        public GoldSaleOrderNewRefreshEventArgs(EventType eventType, object data)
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
